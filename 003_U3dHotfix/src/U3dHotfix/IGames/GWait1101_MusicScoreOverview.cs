/*
 * Runs an interactive music-score lesson screen that is driven by a voice guide and can have a
 * looping background video. In overview mode (isOverview == 1), a chord/rhythm preview panel and a
 * scrolling score layer are filled together. In other modes, one of chords, rhythm or score is
 * shown, plus the video when a file exists. The expected order is: _BranchInitUI binds the
 * controls, _BranchSetData stores the init data and opens the video, _BranchSetIsShow fills the
 * panels, and _BranchSetIsPlay starts or pauses the guide, video and auto-scroll together. Guide
 * events arrive in VoiceGuideCallback, which highlights or moves the score and ends the game once
 * VoiceGuideManager.Next returns -1.
 */
using CSUtils;
using DG.Tweening;
using HoloAudioProcess;
using MidiPlayerTK;
using CSimpleJSON;
using System.Collections.Generic;
using System.IO;
using MultiScore;
using U3dComm;
using U3dUtils;
using U3dHotfix.EDU.MusicResControl;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using RenderHeads.Media.AVProVideo;

namespace U3dHotfix.IGames
{
    ///乐谱总览
    public class GWait1101_MusicScoreOverview : InteractGameBase
    {
        RectTransform m_root = null;
        private ScorePreviewPanel _scorePreviewScript;
        private MultiScoreLayer _multiScoreLayerScript;
        private MediaPlayer _mediaPlayer = null;
        private DisplayUGUI _displayUgui = null;
        private GWait1101_InitData _initData = null;
        /// <summary>
        /// needShowPreview is a one-shot flag set when a video is opened. isPlaying records the
        /// last play state. isScrollToBottom and scrollToBottomSpeed remember an active
        /// scroll-to-end so that pause and resume can stop and restart it.
        /// </summary>
        private bool needShowPreview = false;
        private bool isPlaying = false;
        private bool isScrollToBottom = false;
        private float scrollToBottomSpeed = 0;
        /// <summary>
        /// Supplies the init data type this game expects; _BranchSetData casts its argument to this
        /// type.
        /// </summary>
        public override IGInitData GetNewInitData()
        {
            return new GWait1101_InitData();
        }

        /// <summary>
        /// This game uses no play data, so null is returned.
        /// </summary>
        public override IGPlayData GetNewPlayData()
        {
            return null;
        }

        /// <summary>
        /// Answers only the "tag_getIsShowSkipTopBtn" query, writing is_skip into the dictionary.
        /// Any other event name returns the dictionary unchanged, or an empty one when null was
        /// passed. _initData must already be set.
        /// </summary>
        public override Dictionary<string, object> BranchSendEvent(string eventName, Dictionary<string, object> paraDic)
        {
            if (paraDic == null)
            {
                paraDic = new Dictionary<string, object>();
            }
            switch (eventName)
            {
                case "tag_getIsShowSkipTopBtn":
                    paraDic["tag_getIsShowSkipTopBtn"] = _initData.is_skip;
                    break;
            }
            return paraDic;
        }

        protected override void _BranchInitUI(string callLog = "")
        {
            m_root = root as RectTransform;
            _scorePreviewScript = m_root.GetControl<ScorePreviewPanel>("ScorePreviewPanel");

            _multiScoreLayerScript = m_root.GetControl<MultiScoreLayer>("MultiScoreLayer");
            // On devices where PlatformUtil.isiPhoneX reports true, the score layer gets a left
            // margin of 88.
            if (PlatformUtil.isiPhoneX())
            {
                _multiScoreLayerScript.LeftMargin = 88;
            }

            _mediaPlayer = m_root.GetControl<MediaPlayer>("");
            _displayUgui = m_root.GetControl<DisplayUGUI>("DisplayUI");
            // MVideoPlayer.GetObj may supply or replace the player and display through the ref
            // parameters, so the listener is attached only after this call.
            MVideoPlayer.GetObj(ref _mediaPlayer, ref _displayUgui, true, true);
            // Removing before adding keeps exactly one OnVideoEvent subscription if init runs more
            // than once.
            _mediaPlayer.Events.RemoveListener(OnVideoEvent);
            _mediaPlayer.Events.AddListener(OnVideoEvent);
            _displayUgui.ScaleMode = ScaleMode.StretchToFill;
            // The first event argument is a guide index: the current guide is stopped and playback
            // jumps to that index. _BranchBack removes this registration.
            CEventManager.Instance.Register("OnIGListViewSelect", this, (objects) =>
            {
                int index = objects[0].ToInt();
                VoiceGuideManager.Stop();
                VoiceGuideManager.PlayWithIndex(index);
                UnityEngine.Debug.LogError("OnTestLessonResultNew=====");
            });

            isCanShowProgressbar = false;
            isCalcCourseProgress = false;
            clickViewIsCanPause = false;
        }

        protected override void _BranchSetData(IGInitData para, string callLog = "")
        {
            // Cleared for each new data set so a scroll-to-end from a previous round is not
            // resumed by _BranchSetIsPlay.
            isScrollToBottom = false;
            this._initData = para as GWait1101_InitData;
            if (_initData.isLevelTest)
            {
                _initData.isShowPlayManageClickView = false;
            }
            if (_initData.isOverview == 1)
            {
                U3dHotfix.IGames.PartIGameBtn.GetPartIGameBtn().SetBackBtnColor(Color.black);
            }
            // Registers VoiceGuideCallback as the receiver of every guide event for this rule set.
            VoiceGuideManager.InitData(_initData.rule, VoiceGuideCallback);
            // The video display stays hidden unless a local video file is found below.
            _displayUgui.gameObject.SetActive(false);
            if (_initData.isOverview == 0)
            {
                string filePath = CUrlPathUtil.URLToPath(_initData.video_url);
                if (System.IO.File.Exists(filePath))
                {
                    _mediaPlayer.OpenMedia(MediaPathType.RelativeToDataFolder, filePath, false);
                    _mediaPlayer.Loop = true;
                    _mediaPlayer.Control.MuteAudio(_initData.mute == 1);
                    needShowPreview = true;
                    // Play is deferred two frames after opening. The MetaDataReady handler then
                    // pauses at time 0 unless the game is already playing, so a still first frame
                    // is shown as a preview.
                    CDelay delay = CDelay.DelayFrame(2);
                    delay.onCallback = (d) =>
                    {
                        _mediaPlayer.Play();
                    };
                    _displayUgui.gameObject.SetActive(true);
                }
            }
        }
        /// <summary>
        /// Handles player events. Only MetaDataReady and Error have effects; the other listed cases
        /// just fall through to the log.
        /// </summary>
        void OnVideoEvent(MediaPlayer mp, MediaPlayerEvent.EventType et, ErrorCode errorCode)
        {
            UnityEngine.Debug.LogError(string.Format("视频回调.......{0}", et));
            switch (et)
            {
                case MediaPlayerEvent.EventType.MetaDataReady: // Fires when we know video resolution etc
                    {
                        Texture texture = _displayUgui.DefaultTexture;
                        Vector2 videoSize = new Vector2(texture.width, texture.height);
                        // The canvas size is the default, so any adapt value not matched below is
                        // shown full screen.
                        Vector2 size = CCanvas.uiScreenSize;
                        switch (_initData.video_adapt)
                        {
                            // The first two adapt modes both fit the video to the screen from its
                            // texture size, passing true and false respectively to
                            // GetUIFullScreenSize.
                            case EVideoAdapt.e0_短边适配:
                                size = CImage.GetUIFullScreenSize(videoSize, true);
                                break;
                            case EVideoAdapt.Cut:
                                size = CImage.GetUIFullScreenSize(videoSize, false);
                                break;
                            case EVideoAdapt.full:
                                size = CCanvas.uiScreenSize;
                                break;
                        }
                        _displayUgui.rectTransform.sizeDelta = size;
                        // Runs only for the first metadata event after opening. If the game has
                        // not started playing, the video is paused and rewound to 0.
                        if (needShowPreview)
                        {
                            needShowPreview = false;
                            if (!isPlaying)
                            {
                                _mediaPlayer.Pause();
                                _mediaPlayer.Control.Seek(0d);
                            }
                        }
                        break;
                    }
                case MediaPlayerEvent.EventType.ReadyToPlay:      // Pre-buffering complete, ready to play
                    break;
                case MediaPlayerEvent.EventType.Started:          // Playback has begun
                    break;
                case MediaPlayerEvent.EventType.FirstFrameReady:  // First frame now ready
                    break;
                case MediaPlayerEvent.EventType.FinishedPlaying:  // Reached end of video (does not fire when looping)
                    break;
                case MediaPlayerEvent.EventType.Error: // Some kind of error occurred.
                    // Shows the player's error code to the user as a toast.
                    U3dUtils.SystemTipsUI.Toast("视频播放失败 errorCode=" + errorCode.ToString());
                    break;
            }
            UnityEngine.Debug.Log("OnVideoEvent: " + et.ToString());
        }

        /// <summary>
        /// 设置乐谱预览页面数据
        /// </summary>
        private void SetScorePreviewData()
        {
            ChordNodeInfor[] chordNodeInforArr = GetChordsData(_initData.chords);

            JSONArray rsNodeDataArr = JSONNode.Parse(_initData.rs_data).AsArray;

            ScorePreviewPanel.ScoreInfor scoreInfor = new ScorePreviewPanel.ScoreInfor();
            scoreInfor.keyName = _initData.key;
            scoreInfor.tempo = 80;
            scoreInfor.capo = 0;

            _scorePreviewScript.setData(scoreInfor, chordNodeInforArr, rsNodeDataArr);

            // The score layer receives the same chord array instance that the preview panel got.
            this._multiScoreLayerScript.chordNodeInforArr = chordNodeInforArr;
        }

        /// <summary>
        /// 设置谱子数据
        /// </summary>
        private void SetMultiScoreLayerData()
        {
            _multiScoreLayerScript.initScoreStr(_initData.ms);
            _multiScoreLayerScript.EnableSelectBeat = false;
            _multiScoreLayerScript.ShowJudgeLineNode = false;

            _multiScoreLayerScript.SetTopPanel(_scorePreviewScript.gameObject);

            ScorePreviewPanel.ScoreInfor inforData = new ScorePreviewPanel.ScoreInfor();
            inforData.keyName = _initData.key;
            // Capo comes from the first track and tempo from that track's first measure, so the
            // parsed score must have at least one track with one measure.
            inforData.capo = _multiScoreLayerScript.MusicScoreRender.trackRenderArr[0].capo;
            inforData.tempo = _multiScoreLayerScript.MusicScoreRender.trackRenderArr[0].measureRenderArr[0].tempo;
            _scorePreviewScript.setInforData(inforData, true);
        }

        /// <summary>
        /// 根据和弦json得到和弦列表
        /// </summary>
        private ChordNodeInfor[] GetChordsData(string data)
        {
            var chords = SimpleJSON.JSON.Parse(data).AsArray;
            ChordNodeInfor[] chordNodeInforArr = new ChordNodeInfor[chords.Count];
            for (int i = 0; i < chords.Count; i++)
            {
                var json = chords[i].AsObject;

                string chordName = json["name"];
                int[] fretArr = UtilTools.jsonArrToIntArr(json["fret"].AsArray);
                int[] fingerArr = UtilTools.jsonArrToIntArr(json["finger"].AsArray);

                ChordNodeInfor chordInfor = new ChordNodeInfor();
                chordInfor.name = chordName;
                // baseFret is always 1; only the fret and finger arrays vary per chord.
                chordInfor.baseFret = 1;
                chordInfor.fretArr = fretArr;
                chordInfor.fingerArr = fingerArr;
                // When is_fix is 1, up_data holds a nested JSON string whose finger array replaces
                // the fingering. The fret array is kept from the outer object.
                if (json["is_fix"].AsInt == 1)
                {
                    string upData = json["up_data"];
                    JSONNode upjson = JSON.Parse(upData);
                    fingerArr = UtilTools.jsonArrToIntArr(upjson["finger"].AsArray);
                    chordInfor.fingerArr = fingerArr;
                }
                chordNodeInforArr[i] = chordInfor;
            }
            return chordNodeInforArr;
        }




        /// <summary>
        /// 指导语回调
        /// </summary>
        private void VoiceGuideCallback(VoiceGuideManager.VoiceGuideEventModel model)
        {
            switch (model.eventType)
            {
                case VoiceGuideManager.VoiceGuideEventType.Highlight_Chord:
                    {
                        // The score is scrolled with line -1 before the chords in the preview
                        // panel are selected.
                        _multiScoreLayerScript.scrollToLine(-1);
                        var json = model.data["index"].AsArray;
                        int[] indexArr = UtilTools.jsonArrToIntArr(json);
                        _scorePreviewScript.selectChordArr(indexArr);
                        break;
                    }
                case VoiceGuideManager.VoiceGuideEventType.Highlight_Rhythm:
                    {
                        var json = model.data["index"].AsArray;
                        int[] indexArr = UtilTools.jsonArrToIntArr(json);
                        _scorePreviewScript.selectRhythmArr(indexArr);
                        break;
                    }
                case VoiceGuideManager.VoiceGuideEventType.Highlight_Beat:
                    {
                        var json = model.data["index"].AsArray;
                        int[] indexArr = UtilTools.jsonArrToIntArr(json);
                        _multiScoreLayerScript.setBeatHighlight(indexArr);
                        break;
                    }
                case VoiceGuideManager.VoiceGuideEventType.Highlight_Measure:
                    {
                        // Measure highlights are cleared first, so each event replaces the
                        // previous set. Beat highlights are not cleared until EndGroup.
                        _multiScoreLayerScript.clearMeasureHighlight();
                        var json = model.data["index"].AsArray;
                        int[] indexArr = UtilTools.jsonArrToIntArr(json);
                        _multiScoreLayerScript.setMeasureHighlight(indexArr);
                        break;
                    }
                case VoiceGuideManager.VoiceGuideEventType.Move_Measure:
                    {
                        int index = model.data["index"].AsInt;
                        _multiScoreLayerScript.scrollToMeasure(index);
                        break;
                    }
                    case VoiceGuideManager.VoiceGuideEventType.Animation_Capo:
                    {
                        int capo = model.data["capo"].AsInt;
                        // Shows the capo alert for the given capo value; its two callbacks pause
                        // and resume the voice guide.
                        CustomizationAlertPanel.ShowCapoAlertPanel(capo, null, ()=>
                        {
                            VoiceGuideManager.Pause();
                        },()=>
                        {
                            VoiceGuideManager.Play();
                        });
                        break;
                    }
                case VoiceGuideManager.VoiceGuideEventType.Move_To_End_1101:
                    {
                        float speed = model.data["speed"].AsFloat;
                        // The speed and flag are stored so _BranchSetIsPlay can stop the scroll
                        // (speed 0) on pause and restart it at this speed on resume.
                        scrollToBottomSpeed = speed;
                        _multiScoreLayerScript.scrollToBottom(speed);
                        isScrollToBottom = true;
                        break;
                    }

                case VoiceGuideManager.VoiceGuideEventType.EndGroup:
                    {
                        // Highlights are reset only on panels that are currently active.
                        if (_scorePreviewScript != null && _scorePreviewScript.gameObject.activeSelf)
                        {
                            _scorePreviewScript.selectChordArr(null);
                            _scorePreviewScript.selectRhythmArr(null);
                        }
                        if (_multiScoreLayerScript != null && _multiScoreLayerScript.gameObject.activeSelf)
                        {
                            _multiScoreLayerScript.setBeatHighlight(null);
                            _multiScoreLayerScript.setMeasureHighlight(null);
                        }
                        // Next advances to the next guide group; a return of -1 means none is
                        // left, so the alert is hidden and the game finishes.
                        bool isGameEnd = VoiceGuideManager.Next() == -1;
                        if(isGameEnd)
                        {
                            CustomizationAlertPanel.Hide();
                            GameEnd(true);
                        }
                        break;
                    }
                // These event types are received but ignored here.
                case VoiceGuideManager.VoiceGuideEventType.Move_Content:// 不用
                case VoiceGuideManager.VoiceGuideEventType.Change_UI_1100:// 不用
                case VoiceGuideManager.VoiceGuideEventType.Change_UI_1100_chord:// 不用
                case VoiceGuideManager.VoiceGuideEventType.Change_UI_1100_chords_switch:// 不用
                case VoiceGuideManager.VoiceGuideEventType.Change_UI_1100_rhythm:// 不用
                case VoiceGuideManager.VoiceGuideEventType.Move_Content_Next_1100:// 不用
                    break;
            }
        }
        /// <summary>
        /// Stops the video and reports completion with the pass animation already counted and no
        /// settlement panel.
        /// </summary>
        private void GameEnd(bool isPlayEnd)
        {
            _mediaPlayer.Stop();
            IGameResultData resultData = new IGameResultData(true, isPlayEnd);
            resultData.completeIsHasGetPastAnim = true;
            resultData.isShowSettlementPanel = false;
            BranchIGameEnd(resultData);
        }
        /// <summary>
        /// Keeps the guide, video and auto-scroll in step with the play state. Manual scrolling is
        /// locked while playing and unlocked while paused.
        /// </summary>
        protected override void _BranchSetIsPlay(bool isPlay, IGPlayData para, string callLog = "")
        {
            isPlaying = isPlay;
            if (isPlay)
            {
                _multiScoreLayerScript.setEnableScroll(false);
                VoiceGuideManager.Play();
                // The video is driven only when a URL is set. The player may have nothing open if
                // the file was missing or the game is in overview mode.
                if (!string.IsNullOrEmpty(_initData.video_url))
                {
                    _mediaPlayer.Play();
                }
                if (isScrollToBottom)
                {
                    _multiScoreLayerScript.scrollToBottom(scrollToBottomSpeed);
                }
            }
            else
            {
                _multiScoreLayerScript.setEnableScroll(true);
                VoiceGuideManager.Pause();
                if (!string.IsNullOrEmpty(_initData.video_url))
                {
                    _mediaPlayer.Pause();
                }
                if (isScrollToBottom)
                {
                    _multiScoreLayerScript.scrollToBottom(0);
                }
            }
        }

        protected override void _BranchUpdate(float deltaTime, string callLog = "")
        {
        }

        /// <summary>
        /// Removes the list-selection handler registered in _BranchInitUI.
        /// </summary>
        protected override void _BranchBack(string callLog = "")
        {
            CEventManager.Instance.UnRegister("OnIGListViewSelect");
        }

        /// <summary>
        /// Fills the panels when shown; hiding does nothing here.
        /// </summary>
        protected override void _BranchSetIsShow(bool isShow, string callLog = "")
        {
            if (isShow)
            {
                // The numbered-notation line is hidden when has_notation is 0.
                _multiScoreLayerScript._hiddenJianpu = _initData.has_notation == 0;
                if (_initData.isOverview == 1)
                {
                    this.SetScorePreviewData();
                    this.SetMultiScoreLayerData();
                }
                else
                {
                    // Outside overview mode, both panels are hidden first and then only the first
                    // non-empty source is shown, in order chords, rs_data, ms. For example, with
                    // chords and ms both set, only the chord preview appears.
                    _scorePreviewScript.gameObject.SetActive(false);
                    _multiScoreLayerScript.gameObject.SetActive(false);
                    if (!string.IsNullOrEmpty(_initData.chords))
                    {
                        _scorePreviewScript.gameObject.SetActive(true);
                        _scorePreviewScript.setChordData(GetChordsData(_initData.chords));
                    }
                    else if (!string.IsNullOrEmpty(_initData.rs_data))
                    {
                        _scorePreviewScript.gameObject.SetActive(true);
                        var json = SimpleJSON.JSON.Parse(_initData.rs_data).AsArray;
                        _scorePreviewScript.setRhythmData(json);
                    }
                    else if (!string.IsNullOrEmpty(_initData.ms))
                    {
                        _multiScoreLayerScript.gameObject.SetActive(true);
                        _multiScoreLayerScript.initScoreStr(_initData.ms);
                        // A score shown alone uses screen-scroll mode with a rhythm-guitar layout.
                        _multiScoreLayerScript.initUI(ShowMode.ScreenScroll, ScoreType.RhythmGuitar, -1, true);
                        _multiScoreLayerScript.EnableSelectBeat = false;
                        _multiScoreLayerScript.ShowJudgeLineNode = false;
                    }
                    if (!string.IsNullOrEmpty(_initData.video_url))
                    {
                        _displayUgui.gameObject.SetActive(true);
                        // Making the display the first sibling draws the video behind the other UI
                        // under this parent.
                        _displayUgui.transform.SetAsFirstSibling();
                    }
                }
            }
        }
    }
}
