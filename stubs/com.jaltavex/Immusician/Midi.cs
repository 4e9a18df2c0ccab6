// Stand-in for the maker's native MIDI engine under its other name (com.immusician.Midi): the same player and toolbox as com.jaltavex.Midi
// (their static members, reached through these names), for the files that import or alias this namespace.
namespace com.immusician.Midi
{
    public abstract class MidiPlayer : com.jaltavex.Midi.MidiPlayer
    {
    }

    public abstract class MidiToolbox : com.jaltavex.Midi.MidiToolbox
    {
    }
}
