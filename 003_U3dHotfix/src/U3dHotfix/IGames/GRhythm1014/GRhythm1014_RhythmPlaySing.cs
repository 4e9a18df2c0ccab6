/*
 * Drives the play-and-sing branch of a rhythm game. It builds the scrolling beat roll, lyrics,
 * chord cards, speed control and error-return checking for each session, then starts audio
 * recognition and marks each beat correct or wrong from the recognition callback. When an error
 * return fires, it works out the scroll position of the target measure and configures low-speed
 * data. It then either scrolls back and restarts with a 3-2-1 countdown, moves on to the next
 * measure, or ends the game. A static _instance lets the static onPrepareErrorReturn reach the
 * active object. The isReturning and isDraging flags gate per-frame updates and recognition
 * results.
 */
using CSUtils;
using DG.Tweening;
using com.jaltavex.Audio;
using System;
using System.Collections.Generic;
using System.Linq;
using U3dUtils;
using U3dXLua;
using XLua;
using UnityEngine;
using UnityEngine.UI;

namespace U3dHotfix.IGames.GRhythm1014 {
    public class GRhythm1014_RhythmPlaySing : GRhythm1014_PlaySingBase, InteractGameDrag
    {
        /// <summary>
        /// Log tag used by CallbackLibJudge; other methods build an identical local string instead.
        /// </summary>
        const string _tag = "GRhythm1014_RhythmPlaySing";

        /// <summary>
        /// Set in _InitUI, in _BranchSetData when null, and in _BranchSetIsShow(true); cleared in
        /// _BranchBack and on hide. Static callers go through it, so it must point at the shown
        /// instance.
        /// </summary>
        public static GRhythm1014_RhythmPlaySing _instance = null;

        internal GR1014UIRollComp uiRollComp = new GR1014UIRollComp();
        internal BeatRenderCommData beatCommData = new BeatRenderCommData();
        internal RhythmVariableSpeed rhythmVariableSpeed = new RhythmVariableSpeed();
        internal GRhythmErrorReturnCheck errorReturn = new GRhythmErrorReturnCheck();
        internal LyricsKTVPart lyricsPart = new LyricsKTVPart();
        internal TestView testView = new TestView();
        internal BgAudio bgAudio = new BgAudio();
        internal bool isEnd = false;
        /// <summary>
        /// True from onPrepareErrorReturn until play resumes; while set, IsPlaying is false, so
        /// speed and lyrics updates stop.
        /// </summary>
        internal bool isReturning = false;
        /// <summary>
        /// Records whether the last _BranchSetIsPlay call was a pause, so ErrorReturnEndStartPlay
        /// can stay paused instead of counting down.
        /// </summary>
        internal bool isReturningMidIsPause = false;
        /// <summary>
        /// Set on finger Down and cleared on Up; blocks IsPlaying and makes CallbackLibJudge drop
        /// results.
        /// </summary>
        internal bool isDraging = false;
        internal StringData stringData;
        /// <summary>
        /// Number of ErrorReturn calls since the last _BranchSetData; errorReturn reads it live
        /// through the onErrorReturnTotalCount delegate, not as a copied value.
        /// </summary>
        internal int errorReturnTotalCount;
        /// <summary>
        /// Not reset in _BranchSetData, so the volume tip appears at most once per instance.
        /// </summary>
        private bool _audioVolumeTipShowed = false;

        /// <summary>
        /// Looks up named children under rootRt and hands them to the subparts; the FPS panel is
        /// visible only when AppConfig.isShowTestUI is set.
        /// </summary>
        protected override void _InitUI(string callLog = "") {
            _instance = this;

            RectTransform m_rhythmView = U3dUtils.UITools.GetControl<RectTransform>(rootRt, "m_rhythmView");
            uiRollComp.InitUI(employer, m_rhythmView);
            Text componentInChildren = U3dUtils.UITools.GetControl<Text>(rootRt, "m_lyricsBoxText");
            lyricsPart.InitUI(componentInChildren);
            RectTransform m_testView = U3dUtils.UITools.GetControl<RectTransform>(rootRt, "m_testView");
            Button m_testBtn = U3dUtils.UITools.GetControl<Button>(rootRt, "m_testBtn");
            testView.Init(this, m_testView, m_testBtn);
            bgAudio.Init(this);

            RectTransform m_testFPS = U3dUtils.UITools.GetControl<RectTransform>(rootRt, "m_testFPS");
            m_testFPS.gameObject.SetActive(AppConfig.isShowTestUI);
        }
        /// <summary>
        /// 设置显示隐藏状态
        /// </summary>
        protected override void _SetIsShow(bool isShow) {
            // Only on show does it point the employer's shared parent and list references at this
            // branch's roll component; hiding leaves them in place.
            if (isShow) {
                employer.m_beatParent = uiRollComp.m_beatParent;
                employer.m_chordParent = uiRollComp.m_chordParent;
                employer.m_stringParent = uiRollComp.m_stringParent;
                employer.rhythmRollList = uiRollComp.rhythmRollList;
            }
        }
        /// <summary>
        /// 设置数据
        /// </summary>
        protected override void _BranchSetData(IGInitData _initData, string callLog = "") {
            Debug.Log($"设置数据....{employer.initData}");
            if (_instance == null) _instance = this;

            errorReturnTotalCount = 0;
            // Order matters: SetData yields beatRenderHeight for StringData.CalcData, stringData
            // feeds BeatRenderCommData, and lyrics and errorReturn both read
            // beatCommData.currBeatDataArr.
            uiRollComp.SetData();
            uiRollComp.ClearVideoAnchorEventArr();
            uiRollComp.ClearAllHighlightBeats();
            stringData = StringData.CalcData(employer, employer.m_currUIScreenSize.x, uiRollComp.beatRenderHeight);
            beatCommData = BeatRenderCommData.InitData_BeatRender(employer, uiRollComp, stringData);
            stringData.AddStringCardData(employer, uiRollComp.totalLen);
            lyricsPart.SetData(this, beatCommData);
            // Chord cards are reset and started in every mode except singleToneWait.
            if (employer.initData.mode != EGRhythm1014_Mode.singleToneWait) {
                var chordCardTool = ChordCardTool.ResetData(employer);
                chordCardTool.StartRhythm();
            }

            rhythmVariableSpeed.InitSetData(this);
            errorReturn.InitSetData(new GRhythmErrorReturnCheck.CParameter {
                initData = employer.initData,
                igame = this.employer,
                measureDataArr = CMeasureData.measureIndex_measureDataDic.Values.ToArray(),
                onGetMeasureData = (int index) => {
                    // TryGetValue leaves tt null when the index is missing, so the delegate
                    // returns null rather than throwing.
                    CMeasureData.measureIndex_measureDataDic.TryGetValue(index, out CMeasureData tt);
                    return tt;
                },
                currBeatDataArr = beatCommData.currBeatDataArr,
                onErrorReturn = this.ErrorReturn,
                onErrorReturnTotalCount = () => {
                    return errorReturnTotalCount;
                },
            });
            Dictionary<int, LyricsData> dic = GRhythm1014_Tools.CaculAllLyricsInfo(beatCommData.currBeatDataArr);

            // Rewinds the session: clears the end flag, puts the roll at x = 0 and sets speed
            // progress to 0 before the subparts reinitialise.
            isEnd = false;
            uiRollComp.m_bottom.localPosition = Vector3.zero;
            rhythmVariableSpeed.SetDargProgress(0);

            testView.InitSetData();
            bgAudio.InitSetData();

            uiRollComp.rhythmRollList.UpdateCard();

            if (uiRollComp.isVideoAnchorGame) {
                uiRollComp.ClearPracticeMeasureIndex();
                uiRollComp.ClearAllHighlightBeats();
                bgAudio.StopMidiPlayer();
            }
            // Runs last, after bgAudio.InitSetData, so it sees the current mp3IsExists.
            DelayCheckAudio();
        }
        public override Midi321CountDownData Get321Data() {
            Midi321CountDownData midi321Data = new Midi321CountDownData();
            midi321Data.Init(employer.midiData.musicScoreRender, employer.midiData.trackRender);
            midi321Data.isSpeak = false;
            // The low-speed factor is copied only in stavePractice and strokeRhythm modes; other
            // modes keep the default in Midi321CountDownData.
            if (employer.initData.mode == EGRhythm1014_Mode.stavePractice || employer.initData.mode == EGRhythm1014_Mode.strokeRhythm) {
                midi321Data.lowSpeed = errorReturn.lsData.lowSpeed;
            }
            return midi321Data;
        }

        /// <summary>
        /// Answers query events by writing a value into paraDic under the event's own name; null
        /// input gets a fresh dictionary. Unknown names, or unmet conditions, return the dictionary
        /// without that key.
        /// </summary>
        protected internal override System.Collections.Generic.Dictionary<string, object> BranchSendEvent(string eventName, System.Collections.Generic.Dictionary<string, object> paraDic) {
            if (paraDic == null) {
                paraDic = new Dictionary<string, object>();
            }
            if (eventName == "tag_gameSwitchShowType") {
                if ( employer.initData.mode == EGRhythm1014_Mode.strokeRhythm 
                    || employer.initData.mode == EGRhythm1014_Mode.singleToneRhythm) {
                    if (employer.initData.is_can_switch)
                    {
                        paraDic["tag_gameSwitchShowType"] = EGameSwitchShowType.e01_game;
                    }
                }
            } else if (eventName == "tag_isShowAuditionBtn") {
                if (string.IsNullOrEmpty(employer.initData.helpVideo_url) && employer.initData.data_rhythmPlay.is_has_audition) {
                    // The audition button is offered only when no help video is set, audition is
                    // enabled, and the current low-speed factor equals 1.
                    if (errorReturn.lsData.lowSpeed.Equal(1)) {
                        paraDic["tag_isShowAuditionBtn"] = true;
                    }
                }
            } else if (eventName == "tag_isCanSkipCountDown") {
                paraDic["tag_isCanSkipCountDown"] = uiRollComp.isVideoAnchorGame;
            } else if (eventName == "tag_getIsShowSkipTopBtn") {
                paraDic["tag_getIsShowSkipTopBtn"] = employer.initData.is_skip;
            }
            return paraDic;
        }
        protected override void _BranchSetIsPlay(bool isPlay, IGPlayData para, string callLog = "") {
            // A pause records isReturningMidIsPause = true; onPrepareErrorReturn overwrites it
            // afterwards.
            isReturningMidIsPause = !isPlay;
            uiRollComp.SetPlay(isPlay);
            // Once ended, any play request is turned into a stop.
            if (isEnd) {
                rhythmVariableSpeed.SetMideIsPlay(false);
                AudioLib.Stop();
            } else {
                if (isPlay) {
                    isReturning = false;
                    RefreshPalyLowSpeed();
                    GRhythm1014_MIDIData midiData = employer.midiData;
                    if (uiRollComp.isVideoAnchorGame) {
                        if (uiRollComp.isVideoAnochorStavePlaying) {
                            AudioProcess.playTrack(0);
                        }
                    }
                    // Starts the recognition process with the beat data, track, string count,
                    // whether backing audio exists (mp3 or video), and CallbackLibJudge as the
                    // result handler.
                    AudioLibRhythm.startAudioProcess(midiData.beatRenderArr, midiData.trackRender, midiData.stringNum, bgAudio.mp3IsExists || BgAudio.videoIsExists, 
                        employer.initData.data_rhythmPlay.is_click_screen_recognize, this.CallbackLibJudge);

                    if (uiRollComp.isVideoAnchorGame) {
                        if (uiRollComp.isVideoAnochorStavePlaying) {
                            // The roll moves left as progress grows, so progress is the negated x;
                            // for example x = -250 gives progress 250. In video-anchor games this
                            // sync happens only while the stave is playing.
                            float offsetx = -uiRollComp.m_bottom.localPosition.x;
                            rhythmVariableSpeed.SetDargProgress(offsetx);
                        }
                    } else {
                        float offsetx = -uiRollComp.m_bottom.localPosition.x;
                        rhythmVariableSpeed.SetDargProgress(offsetx);
                    }
                    rhythmVariableSpeed.SetMideIsPlay(true);
                    rhythmVariableSpeed.CheckVideoIsMuteAudio();
                    // Lyrics are reset to beat 0 only on the first play call of the session.
                    if (employer.currCallPlayCount == 0) {
                        lyricsPart.Collision(0, 0);
                    }
                } else {
                    rhythmVariableSpeed.SetMideIsPlay(false);
                    AudioLib.Stop();
                }
            }
        }

        /// <summary>
        /// Shows a volume warning for mp3-backed, non-video games when system volume is at least
        /// 0.8. For example, 0.85 shows it and 0.79 does not. The tip is opened 0.5 s later through
        /// a Lua table, but the flag is set at once, so it is never scheduled twice.
        /// </summary>
        private void DelayCheckAudio()
        {
            if(uiRollComp.isVideoAnchorGame)
            {
                return;
            }
            if(!bgAudio.mp3IsExists)
            {
                return;
            }
            var tempVolumePercent = NativeBridgeHelper.getCurrentVolumePercent();
            if (tempVolumePercent >= 0.8f&&!_audioVolumeTipShowed)
            {
                CDelay delay = U3dUtils.CDelay.Delay(0.5f, false, null);
                delay.onCallback = delegate (CDelay tDelay) {
                    LuaEnv luaEnv = U3dSingleton<LuaManager>.Instance.GetLuaEnv();
                    LuaTable tTipTable = luaEnv.NewTable();
                    tTipTable.Set("time", 2);
                    tTipTable.Set("tipStr", ApplicationData.AppVolumeTooLarger);
                    tTipTable.Set<string, LuaFunction>("endAct", null);
                    Singleton<PanelManager>.Instance.ShowView("TipTimePanel", rootRt, tTipTable);
                };
                _audioVolumeTipShowed = true;
            }
        }
        protected override void _BranchUpdate(float deltaTime, float realtimeSinceStartup, string callLog = "") {
            // The roll updates every frame; speed and lyrics advance only while IsPlaying.
            uiRollComp.IUpdate(realtimeSinceStartup);
            if (IsPlaying()) {
                rhythmVariableSpeed.IUpdate(deltaTime, realtimeSinceStartup);
                lyricsPart.IUPdate();
            }
        }
        public bool IsPlaying() {
            // True only when the employer is playing and no error return or drag is in progress; a
            // drag during play gives false.
            return ((employer.currIsPlay) && (!isReturning && !isDraging));
        }
        protected override void _BranchBack(string callLog = "") {
            _instance = null;
            // Stops the speed controller's playback state after _instance is cleared.
            rhythmVariableSpeed.SetMideIsPlay(false);
        }

        protected override void _BranchSetIsShow(bool isShow, string callLog = "") {
            testView.BranchSetIsShow(isShow, "");

            // Hiding clears _instance, so static calls such as onPrepareErrorReturn do nothing
            // while hidden.
            if (this != null) {
                _instance = isShow ? this : null;
            }
        }

        public override bool isShowDragBar {
            // Hidden during audition playback; otherwise shown only for video-anchor games.
            get {
                if (InteractGameBase.isAuditionPlay) {
                    return false;
                }
                if (uiRollComp.isVideoAnchorGame) {
                    return true;
                }
                return false;
            }
        }
        public void setVideoAnchorSpeed(float speed) {
            rhythmVariableSpeed.playSpeed = speed;
            bgAudio.SetSpeed(speed);
        }

        /// <summary>
        /// The explicit interface members report full progress (1) with empty text; the drag bar
        /// uses the override members below.
        /// </summary>
        float InteractGameDrag.dragCurrProgress(out string progressTxt) {
            progressTxt = "";
            return 1;
        }
        public void DragEvent(EFingerEvent eventType, float progress, out string progressTxt) {
            progressTxt = "";
        }
        public override float dragCurrProgress {
            // Returns a 0–1 fraction. Video-anchor games use video time over video length; others
            // use scroll progress over totalLen, for example 500 / 2000 = 0.25.
            get {
                if (uiRollComp.isVideoAnchorGame) {
                    return uiRollComp.videoPlayer.currTime() / (float)uiRollComp.videoPlayer.videoTotalLen;
                }
                return rhythmVariableSpeed.currProgress / uiRollComp.totalLen;
            }
        }
        /// <summary>
        /// Down freezes updates. Move maps the fraction to pixels: 0.25 × 2000 = 500 moves the roll
        /// to x = -500. Up commits the position through SetDargProgress before releasing the flag.
        /// </summary>
        public override void DragEvent(EFingerEvent eventType, float progress) {
            switch (eventType) {
                case EFingerEvent.Down:
                    isDraging = true;
                    break;
                case EFingerEvent.Move:
                    rhythmVariableSpeed.currProgress = uiRollComp.totalLen * progress;
                    uiRollComp.m_bottom.localPosition = Vector3.right * -rhythmVariableSpeed.currProgress;
                    break;
                case EFingerEvent.Up:
                    rhythmVariableSpeed.SetDargProgress(rhythmVariableSpeed.currProgress);
                    isDraging = false;
                    break;
            }
        }

        // 上下滑动滚动条前需要先抛一个事件
        public static void onPrepareErrorReturn() {
            if(null != _instance) {
                _instance.BranchSetIsPlay(false, null, "");

                _instance.isReturning = true;
                _instance.isReturningMidIsPause = false;
                _instance.rhythmVariableSpeed.SetMideIsPlay(false);
            }
        }
        /// <summary>
        /// Called by errorReturn with the measure that failed and the measure to go back to. The
        /// dictionary indexer throws if returnMeasureIndex is missing. The target progress is the
        /// first beat's card start minus the cursor offset: 1200 - 200 = 1000 scrolls the roll to x
        /// = -1000.
        /// </summary>
        internal void ErrorReturn(int originMeasureIndex, int returnMeasureIndex, int errorReturnRepeatCount) {
            errorReturnTotalCount++;
            Action onMoveEvent = null;
            Action onMoveEndEvent = null;
            CMeasureData measureData = CMeasureData.measureIndex_measureDataDic[returnMeasureIndex];
            BeatRenderData data = measureData.firstBeatData;
            int returnIndex = data.index;
            float newProgress = data.cardOffsetStartPos - employer.initData.cursorOffsetX;

            string tag = "GRhythm1014_RhythmPlaySing";
            CLog.E(tag, $"错误退回进度.11.......returnIndex={returnIndex}/{returnMeasureIndex}.....newProgress={newProgress}");

            // Fills the shared low-speed parameters and records state. The onLowSpeed callback
            // below is only stored here; it runs later when a speed choice is made.
            LowSpeedData lsData = errorReturn.lsData;
            LowSpeedPara para = lsData.para;
            para.igame = employer;
            para.initData = employer.initData;
            para.originMeasureIndex = originMeasureIndex;
            para.returnMeasureIndex = returnMeasureIndex;
            para.errorReturnRepeatCount = errorReturnRepeatCount;
            para.judgeRhythm = errorReturn;
            para.measureDataArr = CMeasureData.measureDataArr;
            lsData.CheckRecordData();
            // isErrorReturn true tweens back to the return measure for 0.5 s, restores the
            // recorded beat states, then restarts. False advances to the next measure, or ends the
            // game when none remains.
            lsData.para.onLowSpeed = (isErrorReturn, lowSpeed) => {
                errorReturn.resultDataLog.SetCurrState(!isErrorReturn);
                RefreshPalyLowSpeed();
                if (isErrorReturn) {
                    uiRollComp.m_bottom.DOLocalMove(Vector3.right * -newProgress, 0.5f).onComplete = () => {
                        // Array slot i maps to beat _startBeatIndex + i, so both arrays need at
                        // least _endBeatIndex - _startBeatIndex entries.
                        for (int i = 0; i < (lsData._endBeatIndex - lsData._startBeatIndex); i++) {
                            beatCommData.SetUserPlaySingIsCorrect(lsData._startBeatIndex + i, lsData._beatStateArr[i], lsData._beatScoreArr[i], false, true);
                        }
                        rhythmVariableSpeed.SetDargProgress(newProgress);
                        ErrorReturnEndStartPlay(returnIndex, returnMeasureIndex, newProgress);
                    };
                } else {
                    // With 10 measures, origin 4 advances to 5; origin 9 gives 10, which is not
                    // below 10, so it takes the end branch.
                    int nextMeasureIndex = originMeasureIndex + 1;
                    if (nextMeasureIndex < CMeasureData.measureIndex_measureDataDic.Count) {
                        measureData = CMeasureData.measureIndex_measureDataDic[nextMeasureIndex];
                    } else {
                        if (uiRollComp.isVideoAnchorGame) {
                            float v = (float)uiRollComp.videoPlayer.videoTotalLen - uiRollComp.videoPlayer.currTime();
                            // With more than 1 of video length left, the current measure is
                            // repeated with video audio unmuted instead of ending.
                            if (v > 1) {
                                measureData = CMeasureData.measureIndex_measureDataDic[originMeasureIndex];
                                uiRollComp.videoPlayer.SetMuteAudio(false);
                                isReturning = true;
                            } else {
                                isReturning = false;
                                CLog.E(tag, $"游戏结束......onLowSpeed");
                                rhythmVariableSpeed._EndCall();
                                return;
                            }
                        } else {
                            isReturning = false;
                            CLog.E(tag, $"游戏结束......onLowSpeed");
                            rhythmVariableSpeed._EndCall();
                            return;
                        }
                    }

                    data = measureData.firstBeatData;
                    returnIndex = data.index;
                    newProgress = data.cardOffsetStartPos - employer.initData.cursorOffsetX;
                    if (uiRollComp.isVideoAnchorGame) {
                        // Video-anchor games stay at the current scroll position instead of
                        // jumping to the measure start.
                        newProgress = -uiRollComp.m_bottom.localPosition.x;
                    }

                    // The lambdas capture the variables, not their values. Replacing
                    // onMoveEndEvent here means the onMoveEvent defined further down now calls
                    // this handler, with the updated newProgress.
                    onMoveEndEvent = () => {
                        bool isPracticeCallback = false;
                        if (null != uiRollComp.endPracticeCallback) {
                            isPracticeCallback = true;
                            uiRollComp.endPracticeCallback();
                            uiRollComp.ClearPracticeMeasureIndex();
                        }
                        // Restores the recorded states for the beat range before playback
                        // restarts, as in the error branch.
                        for (int i = 0; i < (lsData._endBeatIndex - lsData._startBeatIndex); i++) {
                            beatCommData.SetUserPlaySingIsCorrect(lsData._startBeatIndex + i, lsData._beatStateArr[i], lsData._beatScoreArr[i], false, true);
                        }
                        ErrorReturnEndStartPlay(returnIndex, returnMeasureIndex, newProgress, isPracticeCallback);
                    };

                    employer.BranchSendEventToManageObj(new object[] { "tag_setIsShowSkipBtn", "isShow", false });
                    onMoveEvent?.Invoke();
                }

                // After three or more repeated errors, the skip button is shown with its skip
                // text; otherwise it is hidden.
                if (lsData.repeatErrorCount >= 3) {
                    employer.BranchSendEventToManageObj(new object[] { "tag_setIsShowSkipBtn", "isShow", true, "showText", "跳过整条练习" });
                } else {
                    employer.BranchSendEventToManageObj(new object[] { "tag_setIsShowSkipBtn", "isShow", false });
                }

                // The speed indicator shows whenever lowSpeedIndex is not 0.
                bool isShowSpeed = lsData.lowSpeedIndex != 0;
                employer.BranchSendEventToManageObj(new object[] { "tag_lowSpeedSetIsShow", "isLowSpeed", isShowSpeed, "lowSpeed", lsData.lowSpeed });
            };

            // If the low-speed view will appear, the mp3 is stopped one frame later.
            if(GRhythmLowSpeed.GetObj().CheckIsShowLowSpeedView(errorReturn.lsData)){
                CDelay.DelayFrame(1)
                    .onCallback = delegate (CDelay delay) {
                        U3dSingleton<AudioManager>.Instance.StopMp3();
                    };
            }

            // Default end action: seek the backing audio to the MIDI time minus the head time
            // (12.5 - 2.5 = 10), then open the low-speed selection.
            onMoveEndEvent = () => {
                float t = rhythmVariableSpeed.GetCurrMidiPlayTime();
                if (!uiRollComp.isVideoAnchorGame) {
                    bgAudio.Seek(t - employer.midiData.bgtHeadTime);
                }
                GRhythmLowSpeed.GetObj().ErrorReturnSelect(errorReturn.lsData);
            };

            // Sets the progress, then runs whatever onMoveEndEvent currently holds.
            onMoveEvent = () => {
                rhythmVariableSpeed.SetDargProgress(newProgress);
                onMoveEndEvent();
            };

            // Either open the low-speed popup directly or pass onMoveEvent to the manager.
            if(GRhythmLowSpeed.GetObj().CheckIsShowLowSpeedView(errorReturn.lsData)) {
                GRhythmLowSpeed.GetObj().ErrorReturnSelectPop();
            } else
            // 这里是把错误回调传给Manage显示根上
            employer.BranchSendEventToManageObj(new object[] { "tag_showRrrorReturnImage", "callback", onMoveEvent });
            
        }
        /// <summary>
        /// Restarts play after a return. It leaves early if beat data, measure data or the roll
        /// component is null. It clears every beat from returnIndex to the end, resets the jump
        /// ball, then either stays paused, resumes at once, or resumes after a 3-2-1 countdown.
        /// </summary>
        private void ErrorReturnEndStartPlay(int returnIndex, int returnMeasureIndex, float newProgress, bool isPracticeCallback = false) {
            if (null == beatCommData || null == beatCommData.currBeatDataArr) {
                return;
            }
            if (null == CMeasureData.measureDataArr || null == uiRollComp) {
                return;
            }
            for (int i = returnIndex; i < beatCommData.currBeatDataArr.Length; i++) {
                beatCommData.SetUserPlaySingIsCorrect(i, EPlaySingState.e00_null, 0, false, true);
            }

            string tag = "GRhythm1014_RhythmPlaySing";
            CLog.E(tag, $"错误退回进度.22.......returnIndex={returnIndex}/{returnMeasureIndex}.....newProgress={newProgress}");

            CMeasureData measureData = beatCommData.currBeatDataArr[returnIndex].measureData;
            // Per-card jump balls are destroyed and the shared one shown, unless the return
            // measure is the last one and is all empty.
            if (measureData.index < CMeasureData.measureDataArr.Length - 1) {
                for (int i = 0; i < beatCommData.currBeatDataArr.Length; i++) {
                    BeatRenderData tarData = beatCommData.currBeatDataArr[i];
                    if (null != tarData && null != tarData.m_cardObj && (null != tarData.m_cardObj.m_jumpBallRt)) {
                        GameObject.Destroy(tarData.m_cardObj.m_jumpBallRt.gameObject);
                    }
                }
                uiRollComp.m_jumpBallRt.gameObject.SetActive(true);
            } else {
                if (!measureData.isAllEmpty) {
                    for (int i = 0; i < beatCommData.currBeatDataArr.Length; i++) {
                        BeatRenderData tarData = beatCommData.currBeatDataArr[i];
                        if (null != tarData && null != tarData.m_cardObj && (null != tarData.m_cardObj.m_jumpBallRt)) {
                            GameObject.Destroy(tarData.m_cardObj.m_jumpBallRt.gameObject);
                        }
                    }
                    uiRollComp.m_jumpBallRt.gameObject.SetActive(true);
                }
            }

            isEnd = false;
            // Setting lastBeatIndex to returnIndex - 1 (16 gives 15) makes the next processed beat
            // the return beat.
            rhythmVariableSpeed.returnIndex = returnIndex;
            rhythmVariableSpeed.SetDargProgress(newProgress);
            lyricsPart.Collision(returnIndex, 0);
            // The user had paused during the return, so the game stays paused instead of resuming;
            // video-anchor games skip this branch.
            if (isReturningMidIsPause && !uiRollComp.isVideoAnchorGame) {
                isReturning = false;
                _instance.BranchSetIsPlay(false, null, "");
                rhythmVariableSpeed.lastBeatIndex = returnIndex - 1;
            } else {
                // A skipped empty measure, or one that cannot be recognised, resumes at once and
                // clears both skip flags; any other measure waits for the countdown.
                if (((GRhythmLowSpeed._instance.lsData.isSkip && measureData.isAllEmpty) || !measureData.isCanRecognize)) {
                    employer._rhythmPlay.errorReturn.lsData.isSkip = false;
                    GRhythmLowSpeed._instance.lsData.isSkip = false;
                    // A videoSeekTime of -1 means no seek; the seek is also skipped when the
                    // practice callback has already run.
                    if(!isPracticeCallback
                        && !(uiRollComp.videoSeekTime == -1)) {
                        uiRollComp.videoPlayer.Seek(uiRollComp.videoSeekTime);
                    }

                    isReturning = false;
                    rhythmVariableSpeed.SetDargProgress(newProgress);
                    rhythmVariableSpeed.SetMideIsPlay(true);
                    rhythmVariableSpeed.lastBeatIndex = returnIndex - 1;
                    rhythmVariableSpeed.CheckVideoIsMuteAudio();
                } else {
                    Action<EStartWait> go = (EStartWait a) => {
                        isReturning = false;
                        rhythmVariableSpeed.SetDargProgress(newProgress);
                        rhythmVariableSpeed.SetMideIsPlay(true);
                        rhythmVariableSpeed.lastBeatIndex = returnIndex - 1;
                        rhythmVariableSpeed.CheckVideoIsMuteAudio();
                    };

                    if (!isPracticeCallback
                        && !(uiRollComp.videoSeekTime == -1)) {
                        uiRollComp.videoPlayer.Seek(uiRollComp.videoSeekTime);
                    }
                    // The manager plays the countdown, and go resumes play from its callback.
                    employer.BranchSendEventToManageObj(new object[] { "tag_play321CountDown", "iGame", employer, "callback", go });
                }
            }
        }
        /// <summary>
        /// Applies errorReturn's low-speed factor to scrolling, backing audio and the speed button.
        /// It assumes igManage is a GSimple1001_InteractGameManage; any other type makes the
        /// as-cast null and the member access throws.
        /// </summary>
        public void RefreshPalyLowSpeed() {
            float lowSpeed = errorReturn.lsData.lowSpeed;
            rhythmVariableSpeed.playSpeed = lowSpeed;
            bgAudio.SetSpeed(lowSpeed);
            (employer.igManage as GSimple1001_InteractGameManage).iGameBtnPart.SetSpeedButtonText(lowSpeed);
        }
        /// <summary>
        /// Decides how a beat reached by the cursor is scored. Empty beats pass with score -1, and
        /// audition or unrecognisable measures pass with 60. Otherwise video audio is muted, the
        /// beat is reset, and recognition is requested with the test view's recognize type.
        /// </summary>
        public void Collision(int currBeatIndex) {
            string tag = "GRhythm1014_RhythmPlaySing";
            if ((currBeatIndex < 0) || (currBeatIndex >= beatCommData.currBeatDataArr.Length)) {
                CLog.Ex(tag, $"数据错误....currBeatIndex={currBeatIndex}/Length={beatCommData.currBeatDataArr.Length}");
                return;
            }
            BeatRenderData data = beatCommData.currBeatDataArr[currBeatIndex];
            if (data.beatRender.isEmpty == 1) {
                beatCommData.SetUserPlaySingIsCorrect(currBeatIndex, EPlaySingState.e01_correct, -1, false, true);
            } else if (InteractGameBase.isAuditionPlay) {
                beatCommData.SetUserPlaySingIsCorrect(currBeatIndex, EPlaySingState.e01_correct, 60, false, true);
            } else if (!data.measureData.isCanRecognize) {
                beatCommData.SetUserPlaySingIsCorrect(currBeatIndex, EPlaySingState.e01_correct, 60, true, true);
                uiRollComp.videoPlayer.SetMuteAudio(false);    //手动将mute设置为false，不然后面小节无法识别
            } else {
                uiRollComp.videoPlayer.SetMuteAudio(true);
                beatCommData.SetUserPlaySingIsCorrect(currBeatIndex, EPlaySingState.e00_null, 0, false, true);
                AudioLibRhythm.Collision(testView.recognizeType, currBeatIndex, rootRt.gameObject);
            }
        }
        /// <summary>
        /// Result handler passed to startAudioProcess. Results are dropped while dragging or when
        /// the index is out of range; success maps to e01_correct, failure to e02_error, and the
        /// score is passed through.
        /// </summary>
        private void CallbackLibJudge(bool isSuccess, int state, int currBeatIndex, int score) {


            if (isDraging) {
                CLog.E(_tag, $"识别回调..正在退回动画...isSuccess={isSuccess}..state={state}....currBeatIndex={currBeatIndex}");
                return;
            }
            if ((currBeatIndex < 0) || (currBeatIndex >= beatCommData.currBeatDataArr.Length)) {
                CLog.Ex(_tag, $"识别回调..程序错误..索引越界.......{currBeatIndex}/{beatCommData.currBeatDataArr.Length}");
                return;
            }

            beatCommData.SetUserPlaySingIsCorrect(currBeatIndex, (isSuccess ? EPlaySingState.e01_correct : EPlaySingState.e02_error), score, true, true);
        }

    }
}
