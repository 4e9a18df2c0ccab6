/// <summary>
/// 应用的全局状态：当前乐器、审核状态、介绍视频地址等
/// </summary>
public class ApplicationData : Singleton<ApplicationData>
{
    public const string AppVolumeTooLarger = "当前音量过大，可能影响识别效果，请调低音量";

    /// <summary>调音器帮助视频的地址(宿主设置)</summary>
    public static string tuner_url = "";
    /// <summary>调音器帮助网页的地址，后面接乐器名(宿主设置)</summary>
    public static string tunerHelpUrl = "";

    public InstrumentType instrumentType = InstrumentType.GUITAR;
    public string introduceStandardCourseVideoUrl = "";
    public bool in_review;
    public bool isShowChoicePanel;
    public float android_audio_delay;
    public int points_completed_lesson;
    /// <summary>得分换积分的比例，0 为不给积分</summary>
    public float points_rate_map;

    /// <summary>
    /// Gives the numeric enum value, e.g. ElectricGuitar gives 3.
    /// </summary>
    public int instrumentTypeInt
    {
        get { return (int)instrumentType; }
    }

    public string instrumentTypeString
    {
        // Several enum names share one value, so for such values the returned name can be any one
        // of the aliases.
        get { return instrumentType.ToString(); }
    }

    /// <summary>
    /// 当前乐器是吉他或电吉他
    /// </summary>
    public static bool isGuitarOrEGuitar()
    {
        // Reads the shared singleton; the aliases Electric_Guitar and GUITAR_ELECTRIC compare
        // equal to ElectricGuitar, so they also count.
        var type = Instance.instrumentType;
        return type == InstrumentType.GUITAR || type == InstrumentType.ElectricGuitar;
    }
}
