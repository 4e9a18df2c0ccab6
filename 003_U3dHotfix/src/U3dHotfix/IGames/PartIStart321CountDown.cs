/*
 * Runs the start sequence that precedes a game's playback: a first-run headset notice, a
 * once-a-day tuner, start tips (voice guide, MP3 or timed text), then a numbered count-in.
 * SetIsPlay enters this chain, and each stage hands off to the next through callbacks while
 * reporting progress with EStartWait values. Per-game state lives in a Game321Data stored in
 * gameData.dataDic and fetched with Get321Data. The view, the two CDelay timers and the count
 * state in data belong to this part and are shared by whichever game it drives. With isPlay false,
 * tips and countdown are stopped and both end stages reported.
 */
using U3dUtils;
using CSUtils;
using CSXLua;
using UnityEngine;
using UnityEngine.UI;
using U3dComm;
using System;
using UI00;

namespace U3dHotfix.IGames
{
    public class PartIStart321CountDown
    {

        public RectTransform rootRt { get; private set; }
        public RectTransform showNumBgRt;

        public RectTransform m_pointArrRt;
        Text m_showNumText;
        Text m_tipsText;
        /// <summary>
        /// Four count sounds, found as audio0 to audio3 under showNumBg. _RefreshDownTime triggers
        /// one by activating its GameObject, and CountDownEnd deactivates all of them so they can
        /// be triggered again.
        /// </summary>
        AudioSource[] audioSourceArr = new AudioSource[4];

        const string _tag = "PartIStart321CountDown";

        /// <summary>
        /// Loads the countdown prefab under parent and binds its controls; the view starts hidden.
        /// </summary>
        public static PartIStart321CountDown GetObj(UnityEngine.Transform parent)
        {
            GameObject rootGo = MainAssetsManager.LoadGo("MusicInteract/Games/GSimple1001_InteractGameManage/Part/PartIStart321CountDown.prefab", parent, true);

            var obj = new PartIStart321CountDown();

            obj.InitUI(rootGo);

            return obj;
        }

        void InitUI(GameObject rootGo)
        {
            rootRt = UITools.GetControl<RectTransform>(rootGo, "");
            showNumBgRt = UITools.GetControl<RectTransform>(rootGo, "showNumBg");
            m_showNumText = UITools.GetControl<Text>(rootRt, "showNumBg/m_showNumText");
            m_tipsText = UITools.GetControl<Text>(rootRt, "m_tipsText");
            m_pointArrRt = UITools.GetControl<RectTransform>(rootRt, "m_tipsText/ainmParent/m_pointArrRt");
            for (int i = 0; i < audioSourceArr.Length; i++)
            {
                var audio = UITools.GetControl<AudioSource>(showNumBgRt, string.Format("audio{0}", i));
                audio.gameObject.SetActive(false);
                audioSourceArr[i] = audio;
            }

            rootRt.gameObject.SetActive(false);
            showNumBgRt.gameObject.SetActive(false);
            m_tipsText.gameObject.SetActive(false);
        }


        public Action<VoiceGuideManager.VoiceGuideEventModel> voiceGuideEvent = null;

        /// <summary>
        /// 倒计时开始设置
        /// </summary>
        /// <param name="callback">EStartWait|EndCallbackType</param>
        public void SetIsPlay(InteractGameBase iGame, bool isPlay, bool isHeadsetTipsPanel, bool isEveryDaySoundCalibration, Action<EStartWait> callback)
        {
            currIGame = iGame;
            // In custom courses the headset notice depends only on whether this is a level test,
            // replacing the caller's flag.
            if(currIGame.currInitData.is_customization == 1)
            {
                isHeadsetTipsPanel = !currIGame.currInitData.isLevelTest; //自定义课程只有非测试模式才启用
            }
            var _321Data = iGame.Get321Data();

            // Stops any countdown still running from an earlier call before the new sequence
            // begins.
            if (countDown != null)
            {
                countDown.isStopDelay = true;
            }

            // Makes sure the game is visible before any panel or tip appears over it.
            if (!iGame.rootRt.gameObject.activeSelf)
            {
                iGame.BranchSetIsShow(true);
            }
            // The headset notice is considered only when starting; stopping goes straight to
            // CheckTuner.
            if (isHeadsetTipsPanel && isPlay)
            {
                CheckHeadsetTipsPanel(iGame, () => {
                    CheckTuner(iGame, isPlay, isEveryDaySoundCalibration, callback);
                });
            }
            else
            {
                CheckTuner(iGame, isPlay, isEveryDaySoundCalibration, callback);
            }
        }
        /// <summary>
        /// The tuner-end stage is reported even when no tuner runs, so the caller always sees e02
        /// before the tips stage.
        /// </summary>
        void CheckTuner(InteractGameBase iGame, bool isPlay, bool isEveryDaySoundCalibration, Action<EStartWait> callback)
        {
            if (isPlay && isEveryDaySoundCalibration)
            {
                EveryDaySoundCalibration(iGame, () => {
                    callback(EStartWait.e02_tunerEnd);
                    _SetIsPlay_TipsAndCountDown(iGame, isPlay, callback);
                });
            }
            else
            {
                callback(EStartWait.e02_tunerEnd);
                _SetIsPlay_TipsAndCountDown(iGame, isPlay, callback);
            }
        }
        void _SetIsPlay_TipsAndCountDown(InteractGameBase iGame, bool isPlay, Action<EStartWait> callback)
        {
            var _321Data = iGame.Get321Data();

            CSUtils.CLog.i(_tag, string.Format("倒计时设置....index={0}......isPlay={1}/currIsCountDowning={2}", iGame.currInitData.index, isPlay, currIsCountDowning));
            
            if (isPlay)
            {
                // In custom courses the voice guide replaces the normal tips when it has models
                // and either start audio or a Rhythm_AI game. GS1001, GS1002 and GS1004 games are
                // excluded.
                if (igArrData != null && igArrData.data != null && igArrData.data.is_customization == 1)
                {
                    if (VoiceGuideManager.Instance._models != null &&
                        (VoiceGuideManager.Instance.hasStartAudio || iGame.currInitData.interact_type == _GAME_ID_GRhythm.Rhythm_AI) &&
                        iGame.gameData.typeId != EInteractGid.GS1001 &&
                        iGame.gameData.typeId != EInteractGid.GS1002 &&
                        iGame.gameData.typeId != EInteractGid.GS1004)
                    {
                        // Hides the manager's play/pause sub-button, clears hasStartAudio, reports
                        // the tips end and moves on to the countdown.
                        Action __callback = () =>
                        {
                            iGame.BranchSendEventToManageObj("tag_hidePlayPauseSubBtn", "isShow", false);
                            VoiceGuideManager.Instance.hasStartAudio = false;
                            callback(EStartWait.e03_starTipsEnd);
                            _StartCountDown(iGame, callback);
                        };

                        if (VoiceGuideManager.Instance.hasCapoAnimation && VoiceGuideManager.Instance._models == null)
                        {
                            __callback();
                        }
                        else
                        {
                            // tipsIsEnd is reset so TipsIsEnd treats tips as running. The
                            // continuation is stored on VoiceGuideManager, and
                            // voiceGuideEventCallback runs and clears it.
                            _321Data.tipsIsEnd = false;
                            VoiceGuideManager.Instance.endAudioEventCallback = __callback;
                            VoiceGuideManager.Start();
                        }

                        // Returning here skips the normal tips path.
                        return;
                    }
                }
                
                if (TipsIsEnd(iGame, _321Data))
                {//提示已经播放完成
                    callback(EStartWait.e03_starTipsEnd);
                    _StartCountDown(iGame, callback);
                }
                else
                {
                    StartTips(iGame, () =>
                    {
                        callback(EStartWait.e03_starTipsEnd);
                        _StartCountDown(iGame, callback);
                    });
                }
            }
            else
            {
                // When stopping a non-GS1001/GS1002 game whose voice guide audio is still playing
                // with tips unfinished, only the voice guide is stopped. No EStartWait is reported
                // in that case.
                if (VoiceGuideManager.Instance.hasStartAudio && iGame.currInitData.interact_type != EInteractGid.GS1001 && iGame.currInitData.interact_type != EInteractGid.GS1002 && !_321Data.tipsIsEnd && VoiceGuideManager.IsPlaying())
                {
                    VoiceGuideManager.Stop();
                }
                else
                {
                    // Otherwise unfinished tips are marked done, the tip MP3 is stopped and the
                    // text timer is cancelled.
                    if (!_321Data.tipsIsEnd)
                    {
                        _321Data.tipsIsEnd = true;
                        U3dSingleton<AudioManager>.Instance.StopMp3();
                        if (tipsDelay != null)
                        {
                            tipsDelay.isStopDelay = true;
                        }
                    }
                    // A countdown in progress ends with countDownIsEnd false; with none running,
                    // countDownIsEnd becomes true.
                    if (currIsCountDowning)
                    {
                        CountDownEnd(iGame, false);
                    }
                    else
                    {
                        CountDownEnd(iGame, true);
                    }

                    // Both remaining stages are reported so the caller does not wait on a stopped
                    // sequence.
                    callback(EStartWait.e03_starTipsEnd);
                    callback(EStartWait.e04_countDownEnd);
                }
            }
        }


        /// <summary>
        /// Opern_Start and Animation_Capo each run the stored callback once and clear it, so
        /// whichever arrives first runs it.
        /// </summary>
        public void voiceGuideEventCallback(VoiceGuideManager.VoiceGuideEventModel model)
        {
            switch (model.eventType)
            {
                case VoiceGuideManager.VoiceGuideEventType.Opern_Start:
                    if (VoiceGuideManager.Instance.endAudioEventCallback != null)
                    {
                        VoiceGuideManager.Instance.endAudioEventCallback();
                        VoiceGuideManager.Instance.endAudioEventCallback = null;
                    }
                    break;
                case VoiceGuideManager.VoiceGuideEventType.Animation_Capo:
                    if (VoiceGuideManager.Instance.endAudioEventCallback != null)
                    {
                        VoiceGuideManager.Instance.endAudioEventCallback();
                        VoiceGuideManager.Instance.endAudioEventCallback = null;
                    }
                    break;
            }
        }

        /// <summary>
        /// Count state for the running countdown. Example: Init(1f, 3, -1) sets currIndex to 3.
        /// StartCountDown shows 3, then ticks show 2, 1 and 0, and the fourth tick reaches -1 and
        /// ends the count.
        /// </summary>
        class My321Data
        {
            public float waitTime;//时间
            public int maxCount;//总个数
            public float maxTime;//总时间
            public float nextMaxTime;
            public int currIndex;//当前倒计时时间点
            public float currCountDownTime;//当前倒计时
            public int endTime;
            public void Init(float waitTime, int maxCount, int endTime)
            {
                this.waitTime = waitTime;
                this.maxCount = maxCount;
                this.endTime = endTime;

                maxTime = (maxCount - 0.2f) * waitTime;
                nextMaxTime = (maxCount - 1) * waitTime;
                currIndex = maxCount;
                currCountDownTime = maxTime;
            }
        }

        public void Update(float deltaTime)
        {
        }
        private My321Data data = new My321Data();
        /// <summary>
        /// Shows currIndex. Without MIDI data it activates the sound at the same index when that
        /// index is within 0 to 3, so 0 uses audio0. With MIDI data it plays the MIDI sound for the
        /// index and fires clockAction.
        /// </summary>
        void _RefreshDownTime(Game321Data _321Data)
        {
            m_showNumText.text = data.currIndex + "";
            rootRt.gameObject.SetActive(true);
            currIsCountDowning = true;
            //计算数字应该显示几个
            CLog.i(_tag, string.Format("倒计时........{0}/{1}.....{2}", data.currIndex, data.maxCount, _321Data.midiData), false);
            if(_321Data.midiData == null)
            {
                if (data.currIndex < audioSourceArr.Length && data.currIndex >= 0)
                {
                    audioSourceArr[data.currIndex].gameObject.SetActive(true);
                }
            }
            else
            {
                _321Data.midiData.PlayAudio(data.currIndex);
                if (_321Data.midiData.clockAction != null)
                {
                    _321Data.midiData.clockAction();
                }
            }
        }

        /// <summary>
        /// Kept so that a later SetIsPlay or a stop can cancel them through isStopDelay.
        /// </summary>
        CDelay tipsDelay;
        CDelay countDown;
        void StartTips(InteractGameBase _iGame, Action _callback)
        {
            Game321Data _321Data = _iGame.Get321Data();
            _321Data.tipsIsEnd = false;
            rootRt.gameObject.SetActive(true);
            showNumBgRt.gameObject.SetActive(false);
            m_tipsText.gameObject.SetActive(true);
            m_tipsText.text = _iGame.currInitData.tipsText_start;
            // The pointer arrow appears only in the editor.
            m_pointArrRt.gameObject.SetActive(UnityEngine.Application.isEditor);

            string mp3Path = CUrlPathUtil.URLToPath(_iGame.currInitData.tipsMp3Url_start);
            CLog.i(_tag, "StartTips..开始..音频文字..." + _iGame.rootRt.name + "...." + _iGame.currInitData.tipsText_start + "\\" + mp3Path);
            // With an MP3 URL the tips end when the audio ends; with only text they end after 1.5
            // seconds; with neither they end at once.
            if ( !string.IsNullOrEmpty( _iGame.currInitData.tipsMp3Url_start ))//提示音效不为空
            {
                U3dSingleton<AudioManager>.Instance.PlayMp3(mp3Path, null, (endType) => {
                    // The audio callback is dropped when this part's root is gone or the game is
                    // no longer active in the hierarchy.
                    if (this.rootRt == null || !_iGame.rootRt.gameObject.activeInHierarchy)
                    {
                        return;
                    }

                    CLog.i(_tag, "StartTips..结束..开始音频播放结束......" + _iGame.rootRt.name + "......" + mp3Path);
                    // Interrupted or destroyed audio still marks the tips done but does not
                    // continue the sequence. The two log lines only record whether the game was
                    // still the current one.
                    if(endType == EAudioEndType.e5_Break || endType == EAudioEndType.e4_Destroy)
                    {
                        if(igArrData.currGameIndex == _iGame.currInitData.index)
                        {
                            CLog.E(_tag, string.Format("提示语音..被迫中断....回调继续..{0}", _iGame.currInitData.index));
                        }
                        else
                        {
                            CLog.E(_tag, string.Format("提示语音..被迫中断...回调中断...{0}/{1}", igArrData.currGameIndex, _iGame.currInitData.index));
                        }
                        _TipsCompleteFun(false);
                    }
                    else
                    {
                        _TipsCompleteFun(true);
                    }
                });
            }
            else
            {
                if (string.IsNullOrEmpty(_iGame.currInitData.tipsText_start))
                {
                    _TipsCompleteFun(true);//完成
                    return;
                }
                if (tipsDelay != null)
                {
                    tipsDelay.isStopDelay = true;
                }
                // Any earlier text timer is cancelled before a new 1.5 second timer is bound to
                // rootRt.
                tipsDelay = CDelay.Delay(1.5f, false, null).SetCallGo(rootRt);
                tipsDelay.onCallback = (delay) => {
                    CLog.i(_tag, "StartTips..结束..开始文字..播放结束......" + _iGame.rootRt.name + "......" + _iGame.currInitData.tipsText_start);
                    // The text timer continues the sequence only if this game is still igArrData's
                    // current game.
                    _TipsCompleteFun(igArrData.currGameIndex == _iGame.currInitData.index);
                };
            }

            // Always marks tips done and hides the tip view; isCanCallback decides whether the
            // rest of the sequence runs.
            void _TipsCompleteFun(bool isCanCallback)
            {
                _321Data.tipsIsEnd = true;
                rootRt.gameObject.SetActive(false);
                m_tipsText.gameObject.SetActive(false);
                Debug.LogError("语音提示结束......."+ isCanCallback);
                if (isCanCallback)
                {
                    _callback();
                }

            }
        }


        public bool currIsCountDowning = false;
        InteractGameBase currIGame;
        internal IGListData igArrData;
        void _StartCountDown(InteractGameBase iGame, Action<EStartWait> callback)
        {
            var _321Data = iGame.Get321Data();
            // Audition play forces a skip. The flag is cleared when used, so each skip applies to
            // one countdown only.
            if (!_321Data.isCanSkipCountDown)
            {
                _321Data.isCanSkipCountDown = InteractGameBase.isAuditionPlay;
            }
            // The game itself can request a skip by answering tag_isCanSkipCountDown with true.
            bool isCan = CSUtils.FieldGet_DictionarySO.GetBool(iGame.BranchSendEvent("tag_isCanSkipCountDown"), "tag_isCanSkipCountDown", false, false);
            if (!iGame.currInitData.isHasCountDown || _321Data.isCanSkipCountDown || isCan)
            {
                _321Data.isCanSkipCountDown = false;
                callback(EStartWait.e04_countDownEnd);
            }
            else//倒计时
            {
                rootRt.gameObject.SetActive(true);

                // The count starts after 1 frame, or after 10 frames on Android.
                var newTime = 1;
                if (PlatformUtil.isAndroid())
                {
                    newTime = 10;
                }
                CDelay.DelayFrame(newTime).SetCallGo(rootRt).onCallback = (delay) =>
                {
                    StartCountDown(iGame, callback);
                };
            }
        }

        /// <summary>
        /// A Midi321CountDown game with data gets waitTime / lowSpeed per tick and counts from
        /// numerator down to 0. For example, waitTime 1 and lowSpeed 0.5 give 2 seconds per tick,
        /// and numerator 4 shows 4, 3, 2, 1, ending on the fourth tick. Other games count 3, 2, 1,
        /// 0 at one second each.
        /// </summary>
        public void StartCountDown(InteractGameBase iGame, Action<EStartWait> callback, Action breakCallback = null)
        {
            var _321Data = iGame.Get321Data();

            var midi321 = iGame as Midi321CountDown;
            Action _lateAction = null;
            if(midi321 != null)
            {
                _321Data.midiData = midi321.Get321Data();
                if(_321Data.midiData != null)
                {
                    _lateAction = _321Data.midiData.startAction;
                    data.Init(_321Data.midiData.waitTime / _321Data.midiData.lowSpeed, _321Data.midiData.numerator, 0);
                }
                else
                {
                    data.Init(1f, 3, -1);
                }
            }else
            {
                data.Init(1f, 3, -1);
            }

            if(_lateAction != null)
            {
                _lateAction();
            }

            CLog.i(_tag, "开始倒计时..........");

            countDown = CDelay.Delay(data.waitTime, data.maxCount + 2, _tag).SetCallGo(iGame.rootRt,"倒计时等待");

            rootRt.gameObject.SetActive(true);
            _321Data.countDownIsEnd = false;
            showNumBgRt.gameObject.SetActive(true);
            currIsCountDowning = true;
            // The first number and its sound appear immediately, before the first tick.
            _RefreshDownTime(_321Data);
            // Each tick lowers currIndex. Reaching endTime closes the view with success, reports
            // e04_countDownEnd and stops the delay.
            countDown.onCallback = (delay) =>
            {
                data.currIndex--;
                if (data.currIndex <= data.endTime)
                {
                    CountDownEnd(iGame, true);
                    callback(EStartWait.e04_countDownEnd);
                    delay.isStopDelay = true;
                }
                else
                {
                    _RefreshDownTime(_321Data);
                }
            };
            // On interruption the optional breakCallback runs. If the game still exists, the view
            // closes with countDownIsEnd true, but no EStartWait is reported.
            countDown.onBreakCallback = (delay) => {
                if(breakCallback != null)
                {
                    breakCallback();
                }
                if (iGame.rootRt != null)
                {
                    CLog.E(_tag, "倒计时.被中断......");
                    CountDownEnd(iGame, true);
                }
            };
        }

        /// <summary>
        /// Closes the view, records whether the count completed, and deactivates every count sound.
        /// </summary>
        void CountDownEnd(InteractGameBase iGame, bool isSuccess)
        {
            var _321Data = iGame.Get321Data();
            currIsCountDowning = false;
            rootRt.gameObject.SetActive( false );
            _321Data.countDownIsEnd = isSuccess;
            for (int i = 0; i < audioSourceArr.Length; i++)
            {
                audioSourceArr[i].gameObject.SetActive(false);
            }
        }
        
        /// <summary>
        /// currIsCountDowning belongs to this part, not to a game, so the countdown half applies to
        /// whatever this part last ran.
        /// </summary>
        public bool CurrTipsAnd321CountDownIsEnd(InteractGameBase iGame)
        {
            bool tipsIsEnd = TipsIsEnd(iGame);
            bool is321CountDownIsEnd = !currIsCountDowning;
            return tipsIsEnd && is321CountDownIsEnd;
        }
        /// <summary>
        /// Audition play always counts as finished. Otherwise tipsIsEnd is set true when the game
        /// has no tip text or MP3 and the voice guide is idle, or when it is entered as kehou with
        /// an interact_type other than 1020. It stays true until StartTips, the voice guide path or
        /// Clear resets it.
        /// </summary>
        public bool TipsIsEnd(InteractGameBase iGame, Game321Data _321data = null)
        {
            if(InteractGameBase.isAuditionPlay)
            {
                return true;
            }
            if(_321data == null)
            {
                _321data = iGame.Get321Data();
            }
            if (_321data.tipsIsEnd)
            {
                return true;
            }
            if (string.IsNullOrEmpty(iGame.currInitData.tipsText_start) && string.IsNullOrEmpty(iGame.currInitData.tipsMp3Url_start) && !VoiceGuideManager.IsPlaying())
            {//关卡结束没有内容
                _321data.tipsIsEnd = true;
            }
            if (iGame.currInitData.enterType == IGInitData.EnterType.kehou && iGame.currInitData.interact_type != 1020
                )
            {
                _321data.tipsIsEnd = true;
            }
            return _321data.tipsIsEnd;
        }
        #region 02.调音器
        const string tag_HeadsetTipsPanel = "HeadsetTipsPanel";
        /// <summary>
        /// 耳机设备检测面板
        /// </summary>
        void CheckHeadsetTipsPanel(InteractGameBase iGame, Action callback)
        {
            var recognize = iGame as IAudioRecognize;
            if (recognize == null || iGame.currInitData.interact_type == EInteractGid.GS1004)
            {//不是语音识别模块
                callback();
                return;
            }
            if (PlayerPrefs.HasKey(tag_HeadsetTipsPanel))
            {//不是第一次
                callback();
            }
            else
            {
                PlayerPrefs.SetInt(tag_HeadsetTipsPanel, 1);
                UIManage.OpenObj(tag_HeadsetTipsPanel, "callback", callback);
            }
        }



        /// <summary>
        /// 每天本地调音
        /// </summary>
        void EveryDaySoundCalibration(InteractGameBase iGame, Action callback)
        {
            // The tuner runs only for IAudioRecognize games that ask for daily tuning, and only
            // when isGuitarOrEGuitar() holds or the instrument is Bass_GuitarType.
            var recognize = iGame as IAudioRecognize;
            if (recognize == null || (!recognize.IsEveryDayOnTuner()))
            {//不是语音识别模块
                callback();
                return;
            }
            else if (!ApplicationData.isGuitarOrEGuitar() && ApplicationData.Instance.instrumentType != InstrumentType.Bass_GuitarType)
            {
                callback();
                return;
            }

            // The key is the local date in yyyyMMdd form. It is saved before the tuner opens, so
            // the tuner appears at most once per calendar day even if closed early.
            string strPar = DateTime.Now.ToString("yyyyMMdd");
            if (PlayerPrefs.HasKey("tag_EveryDaySoundCalibration"))
            {
                string backKey = PlayerPrefs.GetString("tag_EveryDaySoundCalibration");

                if (backKey == strPar)
                {//已经调音
                    callback();
                    return;
                }
            }
            PlayerPrefs.SetString("tag_EveryDaySoundCalibration", strPar);

            var path = MainAssetsManager.GetZipDirPath("Assets/Art/fileZipDir/everyDaySoundCalibration.mp3");
            // A non-empty tuner audio URL from LessonData replaces the bundled MP3.
            if (LessonData.Instance.everyDayTunerAudioUrl != null && LessonData.Instance.everyDayTunerAudioUrl.Length > 0)
            {
                path = LessonData.Instance.everyDayTunerAudioUrl;
            }
            U3dSingleton<AudioManager>.Instance.PlayMp3(path);

            OpenTuner(callback, true, true);
        }
        /// <summary>
        /// Opens the tuner through Lua, passing callback as its continuation.
        /// </summary>
        public static void OpenTuner(Action callback, bool isShowSkipBtn = false, bool isRequestTunerData = false)
        {
            Action<IGameResultData> _onEnd = (resultData) =>
            {
                callback();
            };
            XLuaUtils.lua_OpenTuner(null, callback, isShowSkipBtn, isRequestTunerData);
        }
        #endregion
    }
    /// <summary>
    /// Start state kept per game. Clear resets the two end flags and leaves midiData and
    /// isCanSkipCountDown as they are.
    /// </summary>
    public class Game321Data
    {
        public bool tipsIsEnd;
        public bool countDownIsEnd;
        public Midi321CountDownData midiData;
        public bool isCanSkipCountDown;
        public void Clear()
        {
            tipsIsEnd = false;
            countDownIsEnd = false;
        }
    }
    public static class Game321Data_Extend
    {
        /// <summary>
        /// Creates and stores the state on first access, so later calls for the same game return
        /// the same object.
        /// </summary>
        public static Game321Data Get321Data(this InteractGameBase iGame)
        {
            var _321data = iGame.gameData.dataDic.GetObj<Game321Data>("Game321Data");
            if (_321data == null)
            {
                _321data = new Game321Data();
                iGame.gameData.dataDic["Game321Data"] = _321data;
            }
            return _321data;
        }
    }
}
