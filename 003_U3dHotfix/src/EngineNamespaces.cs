// Namespaces the score and recognition code only imports.
namespace RhythmCommon { }
namespace U3dHotfix.MidiScore { }
namespace U3dHotfix.MidiSyn { }
