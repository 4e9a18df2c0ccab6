/// <summary>
/// 分支时间轴(Branch Interactive Timeline)的资源与事件数据：时间轴上挂的资源(调音器、曲谱...)用 BITResource 描述，
/// 时间轴按时间把 BITEvent 派发给资源对象；资源对象用这里的回调把用户操作报回时间轴
/// </summary>
public static class BIT
{
    /// <summary>
    /// 时间轴上的资源对象(调音器、曲谱层...)，回调里用它指明是哪个资源报上来的
    /// </summary>
    public interface IBITResourceObject
    {
    }

    /// <summary>
    /// 资源显示方式：Delay/Normal 显示后先不识别，等事件打开；NoDelay 显示即开始识别
    /// </summary>
    public enum BITShowMode
    {
        Normal = 0,
        Delay = 1,
        NoDelay = 2,
    }

    public enum BITEventType
    {
        /// <summary>
        /// obj 为 BITEvent_SetIndex：选中第 index 根弦
        /// </summary>
        SetIndex = 0,

        /// <summary>
        /// obj 为 BITEvent_SetRecognize：打开/关闭识别
        /// </summary>
        SetRecognize = 1,
    }

    /// <summary>
    /// 资源来源：OutSide 为时间轴外挂的资源(带移除、识别按钮的操作条)
    /// </summary>
    public enum ResourceType
    {
        OutSide = 0,
    }

    /// <summary>
    /// 调音数据里的乐器(TunerData.type)；非 guitar 按尤克里里
    /// </summary>
    public enum InstrumentType
    {
        guitar = 0,
    }

    /// <summary>
    /// 时间轴事件：absoluteTime 为事件在时间轴上的起点(毫秒)，obj 的类型由 type 决定
    /// </summary>
    public struct BITEvent
    {
        public BITEventType type;
        public object obj;
        public int absoluteTime;
    }

    /// <summary>
    /// 时间轴资源：id 区分资源，data 为资源数据(调音器为 TunerData)
    /// </summary>
    public class BITResource
    {
        public int id;
        public object data;
    }

    /// <summary>
    /// 一种调弦：keys 为各弦音名，values 为各弦 midi 音高，freArr 为各弦频率(Hz)，三者按弦序一一对应(第1弦在前)
    /// </summary>
    public class TunerInfo
    {
        public string name;
        public string[] keys;
        public int[] values;
        public float[] freArr;
    }

    /// <summary>
    /// 调音器资源数据
    /// type：乐器(InstrumentType)；guideType：1 为视频引导；
    /// voiceArr：引导语音；stringVoiceArr：各弦提示语音；
    /// videoArr：各弦引导视频；durArr/offArr：[弦][提示状态] 的视频片段时长/起点(毫秒)
    /// </summary>
    public struct TunerData
    {
        public int type;
        public int guideType;
        public TunerInfo tunerInfo;
        public string[] voiceArr;
        public string[] stringVoiceArr;
        public string[] videoArr;
        public int[][] durArr;
        public int[][] offArr;
    }

    /// <summary>
    /// 录下的调音过程：children 按时间先后，每条的 time 为距上一条的毫秒数
    /// </summary>
    public class BITEvent_TunerData
    {
        public BITEventData_TunerData[] children;
    }

    /// <summary>
    /// 一条录下的音高：fre 频率(Hz)，time 距上一条的毫秒数
    /// </summary>
    public class BITEventData_TunerData
    {
        public float fre;
        public int time;
    }

    public class BITEvent_SetIndex
    {
        public int index;
    }

    /// <summary>
    /// isTurn：1 打开识别，其余关闭
    /// </summary>
    public class BITEvent_SetRecognize
    {
        public int isTurn;
    }

    /// <summary>
    /// 识别到一个有效音高(Hz)
    /// </summary>
    public delegate void onTunerDataCallBack(IBITResourceObject resObject, float fre);

    /// <summary>
    /// 选中的弦变了：index 为弦索引(-1 为回到自动)，subIndex 未用时为 -1
    /// </summary>
    public delegate void onSetIndexCallBack(IBITResourceObject resObject, int index, int subIndex);

    /// <summary>
    /// 资源被移除(关闭)
    /// </summary>
    public delegate void onResRemoveCallBack(IBITResourceObject resObject);

    /// <summary>
    /// 点了操作条上的识别按钮：mode 为资源当前的识别模式
    /// </summary>
    public delegate void onRecognizeClickCallback(IBITResourceObject resObject, ResourceType resourceType, int mode);

    /// <summary>
    /// 分支练习返回时间轴：isLock 是否锁定，isPassed 是否通过，isTimelineClick 是否由时间轴点击触发，code 附加值
    /// </summary>
    public delegate void OnBranchBackCallBack(bool isLock, bool isPassed, bool isTimelineClick, int code);
}
