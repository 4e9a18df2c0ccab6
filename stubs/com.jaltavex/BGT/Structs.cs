// Stand-in for the maker's native score model (com.jaltavex.BGT.structs): the laid-out score as plain data, filled by BGTParse.render.
// Times are in seconds, widths in view units; a beat's *Time / *Width is its length, *OffsetTime / *OffsetWidth where it starts in its track.
namespace com.jaltavex.BGT.structs
{
    public struct MusicScoreRender
    {
        public int trackNum;
        public TrackRender[] trackRenderArr;
        // Where the lyrics track sits in trackRenderArr, -1 when it was not rendered.
        public int lyricsTrackIndex;
        public float totalTime;
        public int measureNum;
    }

    public struct TrackRender
    {
        public string name;
        public int stringNum;
        public sbyte capo;
        // The open-string MIDI pitch of each string, string 1 first.
        public byte[] tuneArr;
        public int _adKey;
        public int instrument;
        public int hasChord;
        public BeatRender[] beatRenderArr;
        public int beatRenderLength;
        public int microBeatRenderLength;
        public MeasureRender[] measureRenderArr;
        public int measureRenderLength;
        public ChordRender[] chordRenderArr;
        public int chordRenderLength;
        public VibratoRender[] vibratoRenderArr;
        public int vibratoRenderLength;
    }

    public struct MeasureRender
    {
        public int measureRenderIndex;
        public int tempo;
        public int numerator;
        public int denominator;
        // The first beat of the measure in its track's beatRenderArr, and how many beats it has.
        public int beatOffsetLength;
        public int length;
        public float measureTime;
        public float measureOffsetTime;
        public float measureWidth;
        public float measureOffsetWidth;
        // Strum direction per beat of the measure (0 down, 1 up), null when the score gives none.
        public int[] directionArr;
    }

    public struct BeatRender
    {
        public int beatRenderIndex;
        public int measureRenderIndex;
        public int beatInMeasureIndex;
        // Note value: 1 whole, 2 half, 4 quarter, 8 eighth ...
        public int duration;
        public int isDotted;
        public int isDoubleDotted;
        public float beatTime;
        public float beatOffsetTime;
        public float beatWidth;
        public float beatOffsetWidth;
        // 1 for a rest.
        public int isEmpty;
        // How many notes the beat has.
        public int length;
        public NoteRender[] noteRenderArr;
        public NoteRender[] noteRenderLinearArr;
        // MIDI pitch of each note, in note order.
        public int[] pitchArr;
        // (string number, fret) pairs, string 1 = the highest string.
        public int[] soundArr;
        // Fret per string, string 1 first; -1 where the string is not played.
        public sbyte[] fretArr;
        // The chord sounding at this beat, and the chord mark written on it (empty when none starts here).
        public string chordName;
        public string markName;
        public string lyrics;
        public string text;
        public int direction;
        public int upStroke;
        public int downStroke;
        public int upArpeggio;
        public int downArpeggio;
        public TremoloBarRender tremoloBarRender;
    }

    public struct NoteRender
    {
        // String index, 0 = string 1.
        public int index;
        public int fret;
        public int pitch;
        public int octave;
        // Numbered-notation degree 1..7 in C (0 for none).
        public int numbered;
        public int isTied;
        public int isDead;
        public int isStaccato;
        public int isHammerOnOrPullOff;
        public int slide;
        public BendRender bendRender;
    }

    public struct ChordRender
    {
        public int chordRenderIndex;
        public int beatRenderIndex;
        public float chordOffsetWidth;
        public float chordWidth;
        public string markName;
        // Fret and finger per string, string 1 first; fret -1 = not played.
        public sbyte[] fretArr;
        public sbyte[] fingerArr;
        public int baseFret;
    }

    public struct VibratoRender
    {
        public int beatRenderStartIndex;
        public int value;
    }

    public struct BendRender
    {
        public char type;
    }

    public struct TremoloBarRender
    {
        public char type;
    }
}
