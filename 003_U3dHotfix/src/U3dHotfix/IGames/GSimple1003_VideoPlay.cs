/*
 * Shows a full-screen video lesson step inside the InteractGameBase lifecycle. _BranchInitUI finds
 * the UI parts, takes the shared player from MVideoPlayer.GetObj and registers OnVideoEvent.
 * _BranchSetData then opens the local video file, sets mute and background colour, loads subtitles
 * and, when a rule is given, starts a voice guide that loops the video. _BranchSetIsPlay starts
 * and pauses video and guide together, and _BranchUpdate moves the subtitle line along with the
 * current play time. The step ends through _SetPlayEnd from the skip button, the end of the video
 * or the end of the last voice guide group, and InteractGameDrag lets a drag bar seek the video.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using U3dHotfix.IGames;
using BestHTTP;
using U3dHotfix.IGames.IG_BaseGame;
using UnityEngine.Networking;
using System;
using U3dHotfix.IGames.Player;
using System.IO;
using RenderHeads.Media.AVProVideo;
using U3dUtils;
using CSUtils;
using U3dComm;

namespace U3dHotfix.IGames
{
    public class GSimple1003_VideoPlay : InteractGameBase, InteractGameDrag
    {
        public const string _tag = "VideoPlay";
        public const int typeId_1003 = 1003;
        RectTransform m_root;
        Image m_pauseImg, m_bg;
        Button m_skipBtn;
        Text m_subtitle;

        GSimple1003_InitData _initData;
        MediaPlayer _mediaPlayer;  //MediaPlayer 组件是处理所有媒体播放的核心组件，可以处理文件，流，带或不带 Alpha 传输，360° 立体视频，自适应码率流媒体等等。
        DisplayUGUI _displayUgui;  //DisplayUGUI 组件是由 MediaPlayer 组件控制视频播放的用户界面。
        CSubtitle _subtitle;
        /// <summary>
        /// Play position and length in seconds, shared by the update loop and the drag handlers;
        /// Move relies on the duration cached at Start.
        /// </summary>
        double video_currTime;
        double video_duration;


        public override IGInitData GetNewInitData()
        {
            return new GSimple1003_InitData();
        }

        public override IGPlayData GetNewPlayData()
        {
            return null;
        }

        public override Dictionary<string, object> BranchSendEvent(
            string eventName,
            Dictionary<string, object> paraDic
        )
        {
            if (paraDic == null)
            {
                paraDic = new Dictionary<string, object>();
            }

            switch (eventName)
            {
                case "tag_getIsShowSkipTopBtn":
                    // Answers the base class's query about showing the top skip button from
                    // is_skip; any other event returns the dictionary unchanged.
                    paraDic["tag_getIsShowSkipTopBtn"] = _initData.is_skip;
                    break;
            }

            return paraDic;
        }

        protected override void _BranchInitUI(string callLog = "")
        {
            m_root = this.root as RectTransform;
            _mediaPlayer = UITools.GetControl<MediaPlayer>(m_root, "");
            _displayUgui = UITools.GetControl<DisplayUGUI>(m_root, "DisplayUI");
            m_pauseImg = UITools.GetControl<Image>(m_root, "m_pauseImg");
            m_bg = UITools.GetControl<Image>(m_root, "m_bg");

            m_skipBtn = UITools.GetControl<Button>(m_root, "m_skipBtn");
            m_subtitle = UITools.GetControl<Text>(m_root, "m_subtitle");           

            // The player and display are passed by reference, so the components found above may be
            // swapped for the shared player objects.
            MVideoPlayer.GetObj(ref _mediaPlayer, ref _displayUgui); //视频播放器

            m_skipBtn.onClick.AddListener(delegate
            {
                _SetPlayEnd(false);
            });


            // Removing the handler before adding it keeps a repeated init from registering
            // OnVideoEvent twice.
            _mediaPlayer.Events.RemoveListener(OnVideoEvent);
            _mediaPlayer.Events.AddListener(OnVideoEvent);

            m_pauseImg.gameObject.SetActive(false);
            m_skipBtn.gameObject.SetActive(false);
            // Turns off the base progress bar, course progress counting and pause-on-click for
            // this step.
            isCanShowProgressbar = false;
            isCalcCourseProgress = false;
            clickViewIsCanPause = false;

            m_bg.color = Color.black;
        }

        protected override void _BranchSetData(IGInitData para, string callLog = "")
        {
            _initData = para as GSimple1003_InitData;
            // 视频讲解时播放指示提示音频
            if (!string.IsNullOrEmpty(_initData.rule) && _initData.rule.Length > 10)
            {
                VoiceGuideManager.InitData(_initData.rule, VoiceGuideEventCallback);
                _mediaPlayer.Loop = true;
            }
            if (_initData.isLevelTest)
            {
                // Level tests never show the play control overlay.
                _initData.isShowPlayManageClickView = false;
            }
            _displayUgui.ScaleMode = ScaleMode.StretchToFill;
            var videoPath = _initData.video_url.URLToPath();
            // A missing file only shows a toast and logs; no media is opened and the subtitle and
            // mute setup below does not run.
            if (!File.Exists(videoPath))
            {
                U3dUtils.SystemTipsUI.Toast("视频文件不存在，无法播放视频, path: " + videoPath);
                Debug.LogError("视频文件不存在，无法播放视频 , _initData.video_url=" + _initData.video_url + "  videoPath=" + videoPath);
                return;
            }

            if (!string.IsNullOrEmpty(_initData.bg_color))
            {
                m_bg.color = CColor.SetColor(Color.black, _initData.bg_color);
            }

            // The last argument keeps the player from starting on its own; playback begins when
            // _BranchSetIsPlay(true) is called.
            _mediaPlayer.OpenMedia(MediaPathType.RelativeToDataFolder, videoPath, false);

            _mediaPlayer.Control.Seek(0);
            _mediaPlayer.Control.MuteAudio(_initData.mute == 1);
            if (string.IsNullOrEmpty(_initData.video_subtitle))
            {
                _subtitle = null;
                m_subtitle.text = "";
            }
            else
            {
                string sub = _initData.video_subtitle;
                // A value ending in .srt is read as a file, with http URLs mapped to a local path
                // first; any other value is parsed as the subtitle text itself.
                if (_initData.video_subtitle.EndsWith(".srt"))
                {
                    var subUrlPath = _initData.video_subtitle;
                    if (_initData.video_subtitle.StartsWith("http"))
                    {
                        subUrlPath = _initData.video_subtitle.URLToPath();
                    }
                    sub = CFile.ReadAllText(subUrlPath);
                }
                _subtitle = CSubtitle.Parse(sub); //解析字幕
            }

        }

        protected override void _BranchSetIsPlay(bool isPlay, IGPlayData para, string callLog = "")
        {
            if (isPlay)
            {
                if (!string.IsNullOrEmpty(_initData.rule) && _initData.rule.Length > 10)
                {
                    VoiceGuideManager.Play();
                }
                _mediaPlayer.Play();
            }
            else
            {
                if (!string.IsNullOrEmpty(_initData.rule) && _initData.rule.Length > 10)
                {
                    VoiceGuideManager.Pause();
                }
                // Unity's object check skips the pause when the player component is missing or
                // destroyed.
                if (_mediaPlayer)
                {
                    _mediaPlayer.Pause();
                }
            }
        }

        protected override void _BranchUpdate(float deltaTime, string callLog = "")
        {
            // Subtitles are redrawn each frame from the player's time only when a subtitle set was
            // parsed.
            if (_subtitle != null)
            {
                video_currTime = _mediaPlayer.Control.GetCurrentTime();
                _subtitle.IUpdate(m_subtitle, video_currTime);
            }
        }

        protected override void _BranchBack(string callLog = "")
        {

        }

        protected override void _BranchSetIsShow(bool isShow, string callLog = "")
        {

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
                    // Without a rule the step ends when the video ends; with a rule it ends here
                    // only if VoiceGuideManager.Instance.isOnlyOpernStartAndOpernEnd() returns
                    // true.
                    if (string.IsNullOrEmpty(_initData.rule) || VoiceGuideManager.Instance.isOnlyOpernStartAndOpernEnd())
                    {
                        _SetPlayEnd(true);
                    }

                    break;
                case MediaPlayerEvent.EventType.MetaDataReady:
                    // The display is sized from the video texture once its metadata is known.
                    Texture texture = _displayUgui.DefaultTexture;
                    Vector2 videoUISize = new Vector2(texture.width, texture.height);
                    Vector2 showVideoSize = CCanvas.uiScreenSize;

                    // On a pad, e0_短边适配 is changed to Cut, and the change is written back into
                    // _initData.
                    if (PlatformUtil.isPad() && _initData.video_adapt == EVideoAdapt.e0_短边适配)
                    {
                        _initData.video_adapt = EVideoAdapt.Cut;
                    }

                    // e0_短边适配 calls GetUIFullScreenSize with true and Cut with false; full, and
                    // any other value, use the UI screen size.
                    switch (_initData.video_adapt)
                    {
                        case EVideoAdapt.e0_短边适配:
                            showVideoSize = CImage.GetUIFullScreenSize(videoUISize, true);
                            break;
                        case EVideoAdapt.Cut:
                            showVideoSize = CImage.GetUIFullScreenSize(videoUISize, false);
                            break;
                        case EVideoAdapt.full:
                            showVideoSize = CCanvas.uiScreenSize;
                            break;
                    }

                    _displayUgui.rectTransform.sizeDelta = showVideoSize;
                    break;
                case MediaPlayerEvent.EventType.Error:
                    SystemTipsUI.Toast("视频播放失败 errorCode=" + errorCode.ToString());
                    break;
            }

            Debug.Log("OnVideoEvent: " + et.ToString());
        }

        private void _SetPlayEnd(bool isPlayEnd)
        {
            // The second argument is true when the video or guide finished and false when the skip
            // button was used.
            IGameResultData iGameResultData = new IGameResultData(true, isPlayEnd);
            iGameResultData.completeIsHasGetPastAnim = true;
            // The media is closed before the base class is told the step ended.
            _mediaPlayer.CloseMedia();
            BranchIGameEnd(iGameResultData);

        }

        /*********** 实现拖拽条 ************/
        public bool isShowDragBar => !_mediaPlayer.Loop;

        public float dragCurrProgress(out string progressTxt)
        {
            video_currTime = _mediaPlayer.Control.GetCurrentTime();
            video_duration = _mediaPlayer.Info.GetDuration();

            // Fraction of the video played; for example 30 s of a 120 s video gives 0.25.
            double progress = video_currTime / video_duration;
            progressTxt = video_currTime.ToString("0.00") + "/" + video_duration.ToString("0.00");
            progressTxt = "";
            return (float)progress;
        }

        public void setPlaySpeed(float speed)
        {
            (_mediaPlayer as MVideoPlayer).setSpeed(speed);
        }

        /**
         * 拖拽条拖拽事件
         */
        public void DragEvent(U3dUtils.EFingerEvent eventType, float progress, out string progressTxt)
        {
            progressTxt = "";
            switch (eventType)
            {
                case U3dUtils.EFingerEvent.Tap:
                    break;
                case U3dUtils.EFingerEvent.Start:
                    // The duration is cached here so that Move can turn the bar fraction into
                    // seconds without asking the player again.
                    video_currTime = _mediaPlayer.Control.GetCurrentTime();
                    video_duration = _mediaPlayer.Info.GetDuration();

                    break;
                case U3dUtils.EFingerEvent.Move:
                    // A bar fraction of 0.5 on a 120 s video seeks to 60 s, and the subtitle is
                    // updated at once so its text matches the new position.
                    video_currTime = progress * video_duration;
                    _mediaPlayer.Control.Seek(video_currTime);
                    _subtitle?.IUpdate(m_subtitle, video_currTime);
                    break;
                case U3dUtils.EFingerEvent.End:
                    break;
                default:
                    break;
            }

            progressTxt = video_currTime.ToString("0.00") + "/" + video_duration.ToString("0.00");
            progressTxt = "";
        }

        /// <summary>
        /// 视频讲解时播放指示提示音频结束回调
        /// </summary>
        private void VoiceGuideEventCallback(VoiceGuideManager.VoiceGuideEventModel model)
        {
            switch (model.eventType)
            {
                case VoiceGuideManager.VoiceGuideEventType.EndGroup:
                    // Next returns -1 when no group is left, and only then does the step end as
                    // completed.
                    bool isEnd = VoiceGuideManager.Next() == -1;
                    if (isEnd)
                    {
                        _SetPlayEnd(true);
                    }
                    break;
            }
        }


    }
}
