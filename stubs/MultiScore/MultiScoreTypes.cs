// Stand-in for the maker's multi-track score renderer (namespace MultiScore): its modes and the per-layer options.
using com.jaltavex.BGT;

namespace MultiScore
{
    // How the score moves while playing: the content scrolls under a fixed cursor, or the cursor runs along the line.
    public enum PlayMode
    {
        STAVE = 0,
        LINE = 1,
    }

    public enum ShowMode
    {
        SIMPLE = 0,
        MEDIUM = 1,
        Practice = 2,
        ScreenScroll = 3,
    }

    // What the tracks are drawn as.
    public enum ScoreType
    {
        MUSIC_NOTATION = 0,
        NUMNER_SIGN = 1,
        Rhythm = 2,
        RhythmGuitar = 3,
    }

    public enum NotationType
    {
        SANZU = 0,
    }

    public enum TrackType
    {
        Staff = 0,
        NumberNotation = 1,
    }

    // A track as shown: which track of the render, drawn as what.
    public class TrackInfor
    {
        public int trackIndex;
        public TrackType trackType;
    }

    // Layout options handed to the layout engine.
    public class MSStyleConfig
    {
        public RenderInfor renderInfor;
    }
}
