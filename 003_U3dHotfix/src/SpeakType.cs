/// <summary>
/// AITTSPlayer 的播报方式：TTS 文字合成，MP3 单个音频，MP3_GROUP 一组音频连着播
/// </summary>
public enum SpeakType
{
    TTS,
    MP3,
    MP3_GROUP,
}
