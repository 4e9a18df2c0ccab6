// Stand-in for the maker's native audio engine types (com.jaltavex.Audio): session modes, callback kinds and signatures, and the data
// the recognition callbacks carry.
namespace com.jaltavex.Audio
{
    public enum APMode
    {
        AP_TUNE = 0,
        AP_RECOGNIZE = 1,
    }

    public enum APCallbackType
    {
        // TuneCallBackDelegate: the frequency heard, while tune calculation is on.
        kTunerFreCallBack = 0,
        // CallBackDelegate: the result of each beat sent with audioDispatch.
        strict_result_dispatch = 1,
        // ChordToneCallBackDelegate: the tones of each analysed frame, while chord calculation is on.
        kChordToneCallBack = 2,
    }

    public delegate void TuneCallBackDelegate(float fre, float amp);

    // status: 0 missed or wrong, 5 right (getNewStatus turns it into 1 early / 4 late by offsetTime); reserve: the beat index of the
    // event; offsetTime: ms from the event's timeStamp to the sound.
    public delegate void CallBackDelegate(int status, int reserve, int isExistEndPoint, int offsetTime, int packageLength, int collisionIndex);

    // toneDataArrPtr is read with AudioProcess.convertToneDataArr during the call.
    public delegate void ChordToneCallBackDelegate(System.IntPtr toneDataArrPtr, int length);

    public struct ToneData
    {
        // The main frequency heard and its amplitude (0..1).
        public float fre;
        public float freAmp;
        // Every frequency heard in the frame.
        public float[] chord_freArr;
        // 1 when every pitch class of setChordPitchArr is heard; chord_validStatus 0 when nothing else is.
        public int chord_status;
        public int chord_validStatus;
    }

    // One beat to judge: the engine listens around timeStamp (ms, getTimeStamp's clock) for duration seconds.
    public struct AudioEvent
    {
        public int beatIndex;
        public int[] soundArr;
        public float duration;
        public ulong timeStamp;
        public int sfftFlag;
        public int sfft_isFirst;
        public int sfft_isBeforeSame;
        public int sfft_enableDetectEndPoint;
        // The frequencies the beat wants (none: any sound counts), the tied ones still ringing, and further accepted ones.
        public float[] sfft_referFreArr;
        public float[] sfft_tieFreArr;
        public float[] sfft_validFreArr;
        public byte[] _tuneArr;
        public int _adKey;
    }
}
