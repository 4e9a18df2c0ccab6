// Stand-in for the maker's staff notation beat node (com.immusician.MusicalNotation): its drawing constants.
namespace com.immusician.MusicalNotation
{
    public class MNBeatNode
    {
        // Width of a note stem, in view units.
        public static float stemWidth = 2f;
    }
}
