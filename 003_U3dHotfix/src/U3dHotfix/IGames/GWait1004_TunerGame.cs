/*
 * Runs an instrument tuning step inside the InteractGameBase lifecycle, built around
 * TunerScene1004. _BranchInitUI finds the tuner layer, video and tip controls, wires the close and
 * skip buttons and hands Back to the scene as its exit callback. _BranchSetData picks guitar or
 * ukulele, starts the scene along one of two paths depending on the manager type or isInClassOpen,
 * sets the target pitches and, when a video URL is given, opens the video and shrinks the tuner
 * layer. The step can end through voice recognition, which AllElasticCorrectBack restarts until
 * the result is Right, through the skip button, the Q key or the scene's own callback. Each of
 * these ends in Back, which tears down the scene, may submit an extra score, hides the view and
 * reports the end.
 */
using System;
using CSUtils;
using UnityEngine;
using UnityEngine.UI;
using U3dUtils;
using U3dComm;
using U3dHotfix.IGames.IG_BaseGame;
using RenderHeads.Media.AVProVideo;
using com.jaltavex.Audio;
using Random = UnityEngine.Random;

namespace U3dHotfix.IGames
{
    public class GWait1004_TunerGame : InteractGameBase, IAudioRecognize
    {
        public const int typeId_1004 = 1004;
        public string _tag = "GWait_TunerGame";
        private RectTransform m_root;
        private GWait1004_InitData _initData;
        MediaPlayer _mediaPlayer; //MediaPlayer 组件是处理所有媒体播放的核心组件，可以处理文件，流，带或不带 Alpha 传输，360° 立体视频，自适应码率流媒体等等。
        DisplayUGUI _displayUgui; //DisplayUGUI 组件是由 MediaPlayer 组件控制视频播放的用户界面。

        private Image layerImg;
        private Button closeBtn, skipBtn;
        private Sprite narrowBgSprite;
        private RectTransform tipRt, layerRt, videoRt;
        private GameObject layerObj, toggleObj, askAreaObj, toggleSwitchObj;
        private float width, height;
        private TunerScene1004 _tunerScene = new TunerScene1004();
        /// <summary>
        /// Target pitches passed to AudioLib.StartRecognize; SetPitchData fills six values for
        /// guitar and four for ukulele.
        /// </summary>
        private int[] pitchArr;
        private GSimple1001_InteractGameManage interactGameManage;

        public override IGInitData GetNewInitData()
        {
            return new GWait1004_InitData();
        }

        public override IGPlayData GetNewPlayData()
        {
            return null;
        }

        protected override void _BranchInitUI(string callLog = "")
        {
            m_root = this.root as RectTransform;
            _mediaPlayer = UITools.GetControl<MediaPlayer>(m_root);
            _displayUgui = UITools.GetControl<DisplayUGUI>(m_root, "Video");
            layerObj = PanelExtends.getChildByName(m_root.gameObject, "Layer");
            toggleObj = PanelExtends.getChildByName(layerObj, "Toggle");
            askAreaObj = PanelExtends.getChildByName(layerObj, "AskArea");
            toggleSwitchObj = PanelExtends.getChildByName(layerObj, "TunerH/ToggleSwitch");
            layerRt = layerObj.GetComponent<RectTransform>();
            layerImg = layerObj.GetComponent<Image>();
            narrowBgSprite = UITools.GetControl<Image>(layerRt, "narrowBg").sprite;
            videoRt = UITools.GetControl<RectTransform>(m_root, "Video");
            tipRt = UITools.GetControl<RectTransform>(m_root, "Layer/tipBg");
            closeBtn = UITools.GetControl<Button>(tipRt, "Image/close");
            skipBtn = UITools.GetControl<Button>(tipRt, "Image/skip");
            width = m_root.rect.width;
            height = m_root.rect.height;
            MVideoPlayer.GetObj(ref _mediaPlayer, ref _displayUgui);
            _mediaPlayer.Events.RemoveListener(OnVideoEvent);
            _mediaPlayer.Events.AddListener(OnVideoEvent);

            isCalcCourseProgress = false;
            // The scene gets Back as its exit callback and drives the UI under layerObj.
            _tunerScene.Awake(Back, layerObj);
            closeBtn.onClick.AddListener(() => { tipRt.gameObject.SetActive(false); });
            // Skip ends the step as completed, while the close button only hides the tip.
            skipBtn.onClick.AddListener(delegate { Back(true); });

            // 调音 不显示进度条
            isCanShowProgressbar = false;
            clickViewIsCanPause = false;
        }

        protected override void _BranchSetData(IGInitData para, string callLog = "")
        {
            _initData = para as GWait1004_InitData;
            if (_initData.isLevelTest)
            {
                _initData.isShowPlayManageClickView = false;
            }

            // instrument_type is always overwritten from the app's current instrument, whatever
            // the incoming data held.
            if (ApplicationData.isGuitarOrEGuitar())
            {
                _initData.instrument_type = "guitar";
            }
            else
            {
                _initData.instrument_type = "ukulele";
            }

            interactGameManage = igManage as GSimple1001_InteractGameManage;
            if (_initData.isGuidance)
            {
                //只有在首次课时引导才有意义
            }
            else
            {
                // Outside guidance the play control overlay is hidden; a video URL later turns it
                // back on.
                _initData.isShowPlayManageClickView = false;
            }


            // The single-string mode flag is true only for InstrumentType.ukuleleSinglehordMode.
            bool is3orxMode = Singleton<ApplicationData>.Instance.instrumentType ==
                              InstrumentType.ukuleleSinglehordMode;
            // On this path the scene's completion callback either ends a guidance run with
            // Back(true) or sets up single-string audio and starts the recognition loop.
            if (interactGameManage != null || _initData.isInClassOpen)
            {
                _tunerScene.Start(_initData, _initData.instrument_type, _initData.alone, () =>
                {
                    if (_initData.isGuidance)
                    {
                        Back(true);
                    }
                    else
                    {
                        AudioLib.InitSinglehord();
                        AllElasticCorrectBack();
                    }
                }, _initData.isGuidance, _initData.ruleArr, _initData.isToolsOpen, is3orxMode);
            }
            else
            {
                // On the other path the scene gets no completion callback; when a skip button is
                // wanted, skip ends the step through ig2Manage._ClickEnd(false).
                var ig2Manage = igManage as GSimple1002_InteractGamePlayer;


                if (_initData.isShowSkipBtn)
                {
                    _tunerScene.tuner.onSkipEvent = delegate { ig2Manage._ClickEnd(false); };
                }

                _tunerScene.Start(_initData, _initData.instrument_type, _initData.alone, null,
                    _initData.isGuidance, _initData.ruleArr, _initData.isToolsOpen, is3orxMode);
            }

            // pitchArr is filled after the scene has started; the recognition path reads it only
            // when the completion callback runs.
            SetPitchData();
            m_root.gameObject.SetActive(true);
            _tunerScene.OnEnable();
            if (!string.IsNullOrEmpty(_initData.video_url))
            {
                // A video forces the play control overlay on, overriding the earlier settings that
                // hid it.
                _initData.isShowPlayManageClickView = true;
                string videoPath = _initData.video_url.URLToPath();
                _mediaPlayer.OpenMedia(MediaPathType.RelativeToDataFolder, videoPath, false);
                // The narrow layout is applied after a 0.1 s delay.
                CDelay.Delay(0.1f).onCallback = delegate { SetNarrowState(); };
            }
            else
            {
                layerImg.sprite = null;
            }
        }

        private void SetPitchData()
        {
            //吉他 E A D G B E
            if (ApplicationData.isGuitarOrEGuitar())
            {
                pitchArr = new[] { 64, 59, 55, 50, 45, 40 };
            }
            else
            {
                // 尤克里里 G C E A
                pitchArr = new[] { 69, 64, 60, 67 };
            }
        }

        private void SetNarrowState()
        {
            layerImg.sprite = narrowBgSprite;
            toggleSwitchObj.SetActive(false);
            askAreaObj.SetActive(false);
            toggleObj.SetActive(false);
            // Half-size layer moved to (300, 150), without the switch, ask area and toggle, so the
            // video stays visible beside the tuner.
            layerObj.setScale(0.5f, 0.5f);
            layerObj.setPosition(300, 150);
        }

        protected override void _BranchSetIsPlay(bool isPlay, IGPlayData para, string callLog = "")
        {
            // When the app runs in the background neither the video nor the tuner audio is
            // changed.
            if (para.appIsBackRun)
            {
                CLog.E(_tag, "设置后台运行.......");
                return;
            }

            if (isPlay)
            {
                _mediaPlayer.Play();
                _tunerScene.PlayAudio();
            }
            else
            {
                _mediaPlayer.Pause();
                _tunerScene.stopAudio();
            }
        }

        protected override void _BranchUpdate(float deltaTime, string callLog = "")
        {
            //实现退出游戏功能 Q键
            if (Input.GetKeyDown(KeyCode.Q))
            {
                // The Q key fakes a Right result, which ends the step through Back(true).
                RecognizeCallBack(EAuidoJudgeType.Right, null);
            }
        }

        protected override void _BranchBack(string callLog = "")
        {
            m_root.gameObject.SetActive(false);
            AudioProcess.enableTuneCal(0);

            // The audio process is freed only for a standalone run outside the GSimple1001
            // manager.
            if (interactGameManage == null && _initData.alone)
            {
                AudioLib.freeAudioProcess();
            }

            if (_tunerScene.tuner.checkTunerSuccess())
            {
                // 调音成功额外加分
                submitUpScoreExtra(0, 1);
            }
        }

        protected override void _BranchSetIsShow(bool isShow, string callLog = "")
        {
        }

        void AllElasticCorrectBack()
        {
            // The result callback is dropped when the game view is gone or inactive; otherwise it
            // goes to RecognizeCallBack.
            AudioLib.StartRecognize(pitchArr, null, 10f, root.gameObject,
                (result, dataArr, tonesRepeatCount) =>
                {
                    CLog.E(_tag,
                        $"开始声音识别....listererStart....结束....result={result}");
                    if (rootRt.gameObject == null ||
                        !rootRt.gameObject
                            .activeInHierarchy) //游戏视图不存在了 或者 游戏视图没有激活显示 直接返回回调
                    {
                        return;
                    }

                    RecognizeCallBack(result, dataArr);
                });
        }

        void RecognizeCallBack(EAuidoJudgeType result, float[][] dataArr)
        {
            Debug.LogError("调音器..RecognizeCallBack()....结束");
            // NotSound starts another recognition round and Right ends the step; any other result
            // is ignored here.
            if (result == EAuidoJudgeType.NotSound)
            {
                AllElasticCorrectBack();
            }
            else if (result == EAuidoJudgeType.Right)
            {
                Back(true);
            }
        }

        public void Back(bool isPlayComplete)
        {
            Debug.LogError($"调音器..Back()....{isPlayComplete}");
            // Guidance runs keep the tuner scene alive; every other run destroys and disables it
            // before ending.
            if (!_initData.isGuidance)
            {
                _tunerScene.OnDestroy();
                _tunerScene.OnDisable();
            }
            if (_tunerScene.tuner.checkTunerSuccess())
            {
                // 调音成功额外加分
                submitUpScoreExtra(0, 1);

            }
            m_root.gameObject.SetActive(false);
            IGameResultData iGameResultData = new IGameResultData(true, isPlayComplete);
            BranchIGameEnd(iGameResultData);
        }

        private void submitUpScoreExtra(int type, int score)
        {
            // Posts the instrument type number, type and score to scores/up_score_extra; the
            // response is not used.
            var paramts = new System.Collections.Generic.Dictionary<string, string>();
            paramts["instrument_type"] = Singleton<ApplicationData>.Instance.instrumentTypeInt.ToString();
            paramts["type"] = type.ToString();
            paramts["score"] = score.ToString();
            // 发送请求
            APIRequest.Create("")
                .Send(BestHTTP.HTTPMethods.Post, "scores/up_score_extra",
                    paramts, (request, success, text) =>
                    {
                    });
        }

        private void OnVideoEvent(MediaPlayer mp, MediaPlayerEvent.EventType et, ErrorCode errorCode)
        {
            Debug.LogError(string.Format("视频回调.......{0}", et));
            switch (et)
            {
                case MediaPlayerEvent.EventType.ReadyToPlay:
                    break;
                case MediaPlayerEvent.EventType.Started:
                    break;
                case MediaPlayerEvent.EventType.FirstFrameReady:
                    break;
                case MediaPlayerEvent.EventType.FinishedPlaying:
                    break;
                case MediaPlayerEvent.EventType.MetaDataReady:
                    Texture texture = _displayUgui.DefaultTexture;
                    Vector2 videoUISize = new Vector2(texture.width, texture.height);
                    // The video is always sized with GetUIFullScreenSize(..., true); this step has
                    // no adapt modes.
                    Vector2 showVideoSize = CImage.GetUIFullScreenSize(videoUISize, true);
                    _displayUgui.rectTransform.sizeDelta = showVideoSize;

                    break;
                case MediaPlayerEvent.EventType.Error:
                    SystemTipsUI.Toast("视频播放失败 errorCode=" + errorCode.ToString());
                    break;
            }

            Debug.Log("OnVideoEvent: " + et.ToString());
        }

        /*** 声音识别是否使用节奏评测 ***/
        public bool IsRhythmMode()
        {
            // These three fixed answers set up recognition: no rhythm evaluation, recorder mode
            // on, no whole-run evaluation.
            return false;
        }

        /*** 声音识别是否使用录音模式 ***/
        public bool IsAudioRecorder()
        {
            return true;
        }

        /*** 声音识别是否使用全程评测 ***/
        public bool IsEveryDayOnTuner()
        {
            return false;
        }
    }
}
