/*
 * Declares the contract a tuner component must meet to sit on a branch timeline: a MonoBehaviour
 * that is also a BIT resource object. Callers configure tuning through it (which strings to tune,
 * automatic string choice, recognition on or off, success callback). They drive it from the
 * timeline with Show, ShowEvent and Hidden plus time-stamped BITPlay, BITPause, Move, PlaybackData
 * and DoEvent calls. They wire timeline UI and data listeners through the register methods. Every
 * member is abstract, so all behaviour comes from the subclass.
 */
using UnityEngine;
using RenderHeads.Media.AVProVideo;

/// <summary>
/// 分支时间轴上的调音器：时间轴经 BITBranchTimelineLayer.onCreateTunerEvent 创建它，
/// 用 Show/Hidden 显示隐藏，按时间派发 BITEvent(DoEvent/PlaybackData/Move/BITPlay/BITPause)，
/// 用 register*Callback 收用户操作
/// </summary>
public abstract class ITunerLand : MonoBehaviour, BIT.IBITResourceObject
{
    /// <summary>
    /// 引导方式：0 无，1 视频，2 语音，3 课中无语音，4 课中语音
    /// </summary>
    public abstract int getGuideType();

    public abstract void setRecognizeMode(int mode);

    /// <summary>
    /// 打开/关闭音高识别
    /// </summary>
    public abstract void setRecognizeEnable(bool enable);

    public abstract GameObject GetGameObject();

    /// <summary>
    /// 自动模式：按听到的频率自动选弦
    /// </summary>
    public abstract void setAutoMode(bool bAuto);

    /// <summary>
    /// 所有弦调准后回调
    /// </summary>
    public abstract void setSuccessCallback(AIDelegate.VoidCallback callback);

    /// <summary>
    /// 每根弦是否要调：1 要调，0 不调；null 取消
    /// </summary>
    public abstract void setPracticeRuleArr(int[] tunerRuleArr);

    public abstract bool isShowing();

    public abstract BIT.BITResource GetBITResource();

    public abstract void registerTunerDataCallback(BIT.onTunerDataCallBack callback);

    public abstract void registerSetIndexCallback(BIT.onSetIndexCallBack callback);

    /// <summary>
    /// 挂上时间轴的操作条(移除、识别按钮)
    /// </summary>
    public abstract void registerOpreateCallback(GameObject oprateObj, ItemOperate itemOperate, BIT.onResRemoveCallBack callback, BIT.onRecognizeClickCallback callback1);

    public abstract void registerRemoveCallback(GameObject closeObj, BIT.onResRemoveCallBack callback);

    public abstract void onClose();

    public abstract void ShowEvent(GameObject parent, BIT.BITResource bitResource, BIT.BITShowMode mode, BIT.BITEvent showEvent);

    public abstract void Show(GameObject parent, BIT.BITResource bitResource, BIT.BITShowMode mode);

    public abstract void Hidden();

    /// <summary>
    /// Default argument values come from the type the call is made through, so calls via ITunerLand
    /// pass speed 1.0 whatever an override declares.
    /// </summary>
    public abstract void BITPlay(BIT.BITEvent bitEvent, int curTime, bool isPlay, float bitSpeed = 1.0f);

    public abstract void BITPause(BIT.BITEvent? bitEvent, bool userPaused);

    /// <summary>
    /// 拖动时间轴
    /// </summary>
    public abstract void Move(BIT.BITEvent bitEvent, int curTime, bool isPlay);

    /// <summary>
    /// 回放录下的调音过程(bitEvent.obj 为 BITEvent_TunerData)
    /// </summary>
    public abstract void PlaybackData(BIT.BITEvent bitEvent, int curTime, bool isPlay);

    public abstract void DoEvent(BIT.BITEvent bitEvent, int curTime);

    public abstract void playVideoGuide();

    public abstract void pauseVideo();

    public abstract void playTipsVoice();

    /// <summary>
    /// The same compile-time rule applies: calls through this type pass false when bAudio is
    /// omitted.
    /// </summary>
    public abstract void playInClassAudioGuide(bool bAudio = false);

    public abstract void setMediaPlayer(MediaPlayer mp);
}
