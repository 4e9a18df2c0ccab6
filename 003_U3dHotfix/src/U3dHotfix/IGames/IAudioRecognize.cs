namespace U3dHotfix.IGames
{
    /// <summary>
    /// 带声音识别的游戏
    /// </summary>
    public interface IAudioRecognize
    {
        /// <summary>
        /// 节奏模式(否则是单音/和弦等待)
        /// </summary>
        bool IsRhythmMode();

        /// <summary>
        /// 播放时是否录音(AudioRecorderUtils)
        /// </summary>
        bool IsAudioRecorder();

        /// <summary>
        /// 开始前是否做每天一次的调音校准
        /// </summary>
        bool IsEveryDayOnTuner();
    }
}
