/// <summary>
/// 应用的全局状态：当前乐器、审核状态、介绍视频地址等
/// </summary>
public class ApplicationData : Singleton<ApplicationData>
{
    public InstrumentType instrumentType = InstrumentType.GUITAR;
    public string introduceStandardCourseVideoUrl = "";
    public bool in_review;
    public bool isShowChoicePanel;
    public float android_audio_delay;
    public int points_completed_lesson;

    public int instrumentTypeInt
    {
        get { return (int)instrumentType; }
    }

    public string instrumentTypeString
    {
        get { return instrumentType.ToString(); }
    }

    /// <summary>
    /// 当前乐器是吉他或电吉他
    /// </summary>
    public static bool isGuitarOrEGuitar()
    {
        var type = Instance.instrumentType;
        return type == InstrumentType.GUITAR || type == InstrumentType.ElectricGuitar;
    }
}
