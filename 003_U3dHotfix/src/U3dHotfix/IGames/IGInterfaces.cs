/*
 * Sets out the contracts between interactive games and their host. IGManage takes a game's event
 * as a name and a parameter dictionary and answers with a dictionary. The other interfaces are
 * optional abilities a game can offer: audio recognition settings, a draggable progress bar with
 * its label text, and MIDI count-in data.
 */
using System.Collections.Generic;
using U3dUtils;

namespace U3dHotfix.IGames
{
    /// <summary>
    /// 互动游戏管理器:子游戏的事件由 BranchSendEventToManage 发到这里
    /// </summary>
    public interface IGManage
    {
        Dictionary<string, object> SendEventToManage(string eventName, Dictionary<string, object> paraDic);
    }

    /// <summary>
    /// 需要收音识别的互动游戏
    /// </summary>
    public interface IAudioRecognize
    {
        /// <summary>是否节奏模式</summary>
        bool IsRhythmMode();
        /// <summary>播放时是否录音</summary>
        bool IsAudioRecorder();
        /// <summary>开始前是否每日调音</summary>
        bool IsEveryDayOnTuner();
    }

    /// <summary>
    /// 可拖动进度条的互动游戏
    /// </summary>
    public interface InteractGameDrag
    {
        bool isShowDragBar { get; }
        float dragCurrProgress(out string progressTxt);
        void DragEvent(EFingerEvent eventType, float progress, out string progressTxt);
    }

    /// <summary>
    /// 按小节拍数做 MIDI 倒数的互动游戏
    /// </summary>
    public interface Midi321CountDown
    {
        Midi321CountDownData Get321Data();
    }
}
