// The maker's engine is imported under two names (com.jaltavex.* and com.immusician.*); its types live once under com.jaltavex.*,
// and these lines make their simple names resolve in every file, whichever name the file imports (AudioProcess is also used where
// neither is imported). com.jaltavex.Midi stays out: com.immusician.Midi names its player and toolbox itself.
global using com.jaltavex.Audio;
global using com.jaltavex.BGT;
global using com.jaltavex.BGT.structs;
