/*
 * Reacts to failed pitch recognition while the player waits on a note or a chord. ErrorTipsAudio
 * counts each error on a WaitPlaySingTipsData. At set total counts it pauses the sub game to play
 * an error prompt, and on the first card it offers a tuner dialog at most once per day. It then
 * decides whether to show the skip buttons. A separate check shows the skip buttons once the
 * waiting time passes a threshold. A static method cancels the delayed check by tag and hides the
 * buttons. Chords get higher error thresholds than single notes.
 */
using System;

using UnityEngine;
using UnityEngine.EventSystems;

using U3dUtils;
using NestedU3dNamespace;
using UI00;

using CSUtils;
using com.jaltavex.BGT.structs;
using CSimpleJSON;
using U3dAudioProcess;
using jaltavexc;
using BestHTTP.Forms;
using UnityEngine.SocialPlatforms;
using JaltaVexCommon;
using CSXLua;
using yy;
using PlaySong0 = com.jaltavex.BGT.PlaySong0;
using PlaySong = com.jaltavex.BGT.PlaySong;

namespace U3dHotfix.IGames.GRhythm1014
{
    public class WaitPlaySingTips
    {
        public const string _tag = "WaitPlaySingTips";
        public class CParameter
        {
            public RectTransform rootRt;
            public AudioClip audio_openTuner;
            public AudioClip audio_recognizeError;
            public string audio_recognizeErrorMp3;
            public string audio_openTunerMp3;
            public InteractGameBase iGame;
        }
        /// <summary>
        /// The audio pool is parented under the root given to Init, so Init must run before any
        /// prompt plays.
        /// </summary>
        CAudioPool m_audioPool = new CAudioPool();
        public CParameter para;
        public void Init(CParameter para)
        {
            this.para = para;
            m_audioPool.Init(para.rootRt);
        }
        public void ErrorTipsAudio(WaitPlaySingTipsData data, bool isChord, int cardIndex)
        {
            // Prompt thresholds on the total error count are 3, then 6, with a 1.2 s delay for
            // chords, and 2, then 4, with a 0.5 s delay for single notes.
            int nums; float delayTime = 0.5f;
            int zhiyin_nums; int benzhi_nums; int baojin_nums;
            if (isChord) { zhiyin_nums = 3; benzhi_nums = 6; baojin_nums = 9; delayTime = 1.2f; }
            else { zhiyin_nums = 2; benzhi_nums = 4; baojin_nums = 6; }
            var _para = new IGPlayData() { isOnlySubGame = true };
            // recognizeErrorCount gates the skip buttons and is reset by the tuner dialog;
            // recognizeErrorTotalCount drives the prompts and is not reset in this class.
            data.recognizeErrorCount++;
            data.recognizeErrorTotalCount++;
            var errorMgs = $"序号={cardIndex}/{(isChord ? "和弦" : "单音")}...错误次数={data.recognizeErrorCount}";
            if (AppConfig.isShowTestUI)
            {
                var card = U3dUtils.SystemTipsUI.Toast(errorMgs, EToastType.Center);
            }
            else
            {
                CLog.E(_tag, $"当前音节错误检测....isChord={isChord}/cardIndex={cardIndex}/errorCount={data.recognizeErrorCount}..");
            }
            // The check is exact equality, so each prompt fires only on that exact count; for
            // single notes the first prompt plays on the 2nd error only.
            if (data.recognizeErrorTotalCount == zhiyin_nums)
            {
                // The sub game is paused here and resumed from the clip's or the MP3's end
                // callback; the MP3 path is used when it is set.
                para.iGame.SubSetIsPlay(false, _para);
                if (string.IsNullOrEmpty(para.audio_recognizeErrorMp3))
                {
                    m_audioPool.playAudio(para.audio_recognizeError, "tag_errorTipsAudio", -1, () => { para.iGame.SubSetIsPlay(true, _para); }, false, delayTime);
                }
                else
                {
                    U3dSingleton<AudioManager>.Instance.PlayMp3(para.audio_recognizeErrorMp3, endAction: (type) => { para.iGame.SubSetIsPlay(true, _para); });
                }
            }
            else if (cardIndex == 0)
            {
                if (data.recognizeErrorTotalCount == benzhi_nums)
                {
                    // A yyyyMMdd stamp is stored in PlayerPrefs when the player accepts, which
                    // limits the dialog to once per day. The early return also skips the
                    // skip-button check.
                    string everyDay = System.DateTime.Now.ToString("yyyyMMdd");
                    if (PlayerPrefs.HasKey("tag_SingleToneWaitTuner"))
                    {
                        string _everyDay = PlayerPrefs.GetString("tag_SingleToneWaitTuner");
                        if (_everyDay == everyDay)
                        {
                            return;
                        }
                    }
                    // The branch is paused for the dialog and resumed on either answer, after the
                    // tuner closes when accepted. Either way the per-card error count and the wait
                    // time start over.
                    para.iGame.BranchSetIsPlay(false, _para);
                    if (string.IsNullOrEmpty(para.audio_openTunerMp3))
                    {
                        m_audioPool.playAudio(para.audio_openTuner, "tag_errorTipsAudio", -1, null, false, -1);
                    }
                    else
                    {
                        U3dSingleton<AudioManager>.Instance.PlayMp3(para.audio_openTunerMp3);
                    }
                    U3dUtils.SystemTipsUI.SetFilterRepeat();
                    U3dUtils.SystemTipsUI.TipsView2(
                                              "调音提醒", "音不准，建议去调下音吧！", "确认", "取消", isOk =>
                                          {
                                              if (isOk)
                                              {
                                                  PlayerPrefs.SetString("tag_SingleToneWaitTuner", everyDay);
                                                  PartIStart321CountDown.OpenTuner(() =>
                                                  {
                                                      data.recognizeErrorCount = 0;
                                                      data.currWiatTime = 0;
                                                      para.iGame.BranchSetIsPlay(true, _para);
                                                  }, false, true);
                                              }
                                              else
                                              {
                                                  data.recognizeErrorCount = 0;
                                                  data.currWiatTime = 0;
                                                  para.iGame.BranchSetIsPlay(true, _para);
                                              }
                                          });
                }
            }
            else
            {
                // On later cards only single notes get the second prompt; chords get just the
                // first.
                if (!isChord)
                {
                    if (data.recognizeErrorTotalCount == benzhi_nums)
                    {
                        para.iGame.SubSetIsPlay(false, _para);
                        if (string.IsNullOrEmpty(para.audio_recognizeErrorMp3))
                        {
                            m_audioPool.playAudio(para.audio_recognizeError, "tag_errorTipsAudio", -1, () => { para.iGame.SubSetIsPlay(true, _para); }, false, delayTime);
                        }
                        else
                        {
                            U3dSingleton<AudioManager>.Instance.PlayMp3(para.audio_recognizeErrorMp3, endAction: (type) => { para.iGame.SubSetIsPlay(true, _para); });
                        }
                    }
                }
            }
            CheckIsShowSkipBtn(data, isChord, cardIndex);
        }
        /// <summary>
        /// Both skip buttons show once recognizeErrorCount reaches the limit, 12 for chords and 10
        /// for single notes, and are hidden below it, so a reset count hides them again.
        /// </summary>
        void CheckIsShowSkipBtn(WaitPlaySingTipsData data, bool isChord, int cardIndex)
        {
            MaxDiff(isChord, out var maxErrorCount, out var maxWaitTime);
            if (data.recognizeErrorCount < maxErrorCount)
            {
                data.iGame.BranchSendEventToManageObj("tag_setIsShowSkipBtn", "isShow", false);
                data.iGame.BranchSendEventToManageObj("tag_setIsShowSkipCurrBtn", "isShow", false);
            }
            else
            {
                if (AppConfig.isShowTestUI)
                {
                    U3dUtils.SystemTipsUI.SetFilterRepeat();
                    var card = U3dUtils.SystemTipsUI.Toast($"大于 {maxErrorCount}次 显示跳过", EToastType.Center);
                    card?.SetFontColor(Color.magenta);
                }
                data.iGame.BranchSendEventToManageObj("tag_setIsShowSkipBtn", "isShow", true, "showText", "跳过整条练习");
                data.iGame.BranchSendEventToManageObj("tag_setIsShowSkipCurrBtn", "isShow", true);
            }
        }
        /// <summary>
        /// Once data.currWiatTime passes 30 seconds for either kind, both skip buttons are shown
        /// and the wait time is reset to 0, so a full wait is needed again before the next trigger.
        /// </summary>
        public void CheckWaitTimeIsShowSkipBtn(WaitPlaySingTipsData data, bool isChord, int cardIndex)
        {
            InteractGameBase iGame = data.iGame;
            MaxDiff(isChord, out var maxErrorCount, out var maxWaitTime);
            if (data.currWiatTime > maxWaitTime)
            {
                if (AppConfig.isShowTestUI)
                {
                    U3dUtils.SystemTipsUI.SetFilterRepeat();
                    var card = U3dUtils.SystemTipsUI.Toast($"大于 {maxWaitTime}秒 显示跳过", EToastType.Center);
                    card?.SetFontColor(Color.red);
                }
                var log = $"isChord={isChord}/index={cardIndex}/startTime={data.currWiatTime}";
                iGame.BranchSendEventToManageObj("tag_setIsShowSkipBtn", "isShow", true, "showText", "跳过整条练习", "log", log);
                iGame.BranchSendEventToManageObj("tag_setIsShowSkipCurrBtn", "isShow", true);
                data.currWiatTime = 0;
            }
        }
        /// <summary>
        /// Cancels the delayed check registered under tag_CheckWaitTimeIsShowSkipBtn and hides both
        /// skip buttons.
        /// </summary>
        public static void RemoveCheckWaitTimeIsShowSkipBtn(InteractGameBase iGame)
        {
            CDelay.RemoveDelay(tag_CheckWaitTimeIsShowSkipBtn);
            iGame.BranchSendEventToManageObj("tag_setIsShowSkipBtn", "isShow", false);
            iGame.BranchSendEventToManageObj("tag_setIsShowSkipCurrBtn", "isShow", false);
        }
        /// <summary>
        /// 显示跳过按钮的阈值：maxErrorCount是错误次数，maxDiff是等待秒数
        /// </summary>
        static void MaxDiff(bool isChord, out int maxErrorCount, out float maxDiff)
        {
            // Both kinds allow 30 seconds; chords allow 12 errors and single notes 10.
            if (isChord)
            {
                maxDiff = 30;
                maxErrorCount = 12;
            }
            else
            {
                maxDiff = 30;
                maxErrorCount = 10;
            }
        }
        public const string tag_CheckWaitTimeIsShowSkipBtn = "tag_CheckWaitTimeIsShowSkipBtn";
    }
    /// <summary>
    /// Per-card error and waiting state, shared between ErrorTipsAudio and the wait-time check.
    /// </summary>
    public class WaitPlaySingTipsData
    {
        public int index;
        public int recognizeErrorCount;//错误次数
        public int recognizeErrorTotalCount;
        public EPlaySingState eResultType;
        public InteractGameBase iGame;
        private float _currWiatTime;
        private float lastWiatTime;
        public float totalWiatTime;
        public float currWiatTime
        {
            get { return _currWiatTime; }
            set
            {
                _currWiatTime = value;
                // It logs only when the value has moved more than 1 from the last logged value.
                // For example, 0.4, 0.9, 1.5 logs once, at 1.5, and a later reset to 0 logs again.
                if (Math.Abs(_currWiatTime - lastWiatTime) > 1)
                {
                    lastWiatTime = _currWiatTime;
                    CLog.E("WaitPlaySingTipsData测试时间33d44", $"{iGame}.....{GetHashCode()}......{_currWiatTime}");
                }
            }
        }
    }
}
