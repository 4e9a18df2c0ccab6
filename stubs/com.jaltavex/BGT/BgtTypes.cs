// Stand-in for the maker's native score parser types (com.jaltavex.BGT): the parse options, what a parse reports, and the layout request.
namespace com.jaltavex.BGT
{
    public struct BgtConfig
    {
        // Empty count-in measures put in front of the score.
        public int headNum;

        public BgtConfig(int headNum)
        {
            this.headNum = headNum;
        }
    }

    public struct BgtInfor
    {
        public int trackNum;
        public int measureNum;
        // The track that carries the lyrics, -1 when none does.
        public int lyricsTrackIndex;
        // The MIDI program of each track.
        public int[] instrumentArr;
    }

    public struct RenderInfor
    {
        public enum TYPE
        {
            MusicScore = 0,
        }

        // Width of a quarter note.
        public float baseNoteWidth;
        public float spaceHeight;
        public float viewWidth;
        public float viewHeight;
        public float margin;
        public int type;
    }

    public static class RenderType
    {
        public const int MusicScore = 0;
        public const int CENTER = 1;
    }

    // Named by the code (using aliases) and never used.
    public static class PlaySong
    {
    }

    public static class PlaySong0
    {
    }
}
