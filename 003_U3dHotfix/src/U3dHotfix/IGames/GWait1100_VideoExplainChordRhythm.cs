/*
 * Plays a lesson video through an AVProVideo MediaPlayer and shows chord diagrams, chord-switch
 * groups and rhythm staves beside it. If a rule is present, the timing comes from
 * VoiceGuideManager events. _BranchInitUI must run first: it finds the child objects by name and
 * wires up the listeners. _BranchSetData then loads the video, subtitles and chord panels, and
 * _BranchSetIsPlay starts or pauses both the video and the guide. Mode 0 shows a chord panel over
 * the video and allows drag seeking. Mode 1 shows a bottom chord or switch strip. Mode 2 first
 * downloads any missing files and keeps the bottom strip hidden until guide events choose a
 * content. The guide callbacks and MoveContent share positionList, currMoveIndex and isPlaying,
 * and use delays under one tag to page the visible strip.
 */
using com.jaltavex.BGT;
using com.jaltavex.BGT.structs;
using com.jaltavex.common;
using DG.Tweening;
using RenderHeads.Media.AVProVideo;
using CSimpleJSON;
using System;
using System.Collections.Generic;
using U3dUtils;
using U3dComm;
using UnityEngine;
using UnityEngine.UI;
using U3dHotfix.IGames;
using CSUtils;
using static UIWarpContent;

namespace U3dHotfix.IGames
{

    /// <summary>
    /// Interaction type 1100. It implements the base game hooks, and through InteractGameDrag it
    /// also answers the drag-bar queries and drag events used in mode 0.
    /// </summary>
    public class GWait1100_VideoExplainChordRhythm : InteractGameBase,InteractGameDrag
    {
        public const string _tag = "VideoExplainChordRhythm";
        public const int typeId_1100 = 1100;
        /// <summary>
        /// Pairs one chord's fret data with a highlight flag. Highlight_Chord guide events change
        /// the flag, and SetChordData reads it whenever a chord cell is built or recoloured.
        /// </summary>
        public class ChordItemData
        {
            public ChordNodeInfor infor;
            public bool isHightlight = false;
        }
        /// <summary>
        /// Set in _BranchSetData when a guide rule exists. The MetaDataReady handler reads it once,
        /// and if playback has not begun it pauses on the first frame so a still image shows.
        /// </summary>
        private bool needShowPreview = false;
        /// <summary>
        /// Assigned 29 in _BranchInitUI; the chord cell configs below set their own name font
        /// sizes.
        /// </summary>
        private int CHORD_NAME_FONT_SIZE = 0;
        /// <summary>
        /// Finger dot size for the large chord cells in the mode-0 panel; the bottom-strip cells
        /// use 18 instead.
        /// </summary>
        private float FINGER_DOT_WIDTH = 25f;
        private RectTransform m_root;
        private Image m_pauseImg;
        private Image m_bg;
        private Button m_skipBtn;
        private Text m_subtitle;
        private MediaPlayer _mediaPlayer;
        private DisplayUGUI _displayUgui;
        private GameObject m_chordPaenl;
        private GameObject m_bottomChordPanelObj;
        private GameObject m_waitDownloadObj;
        private Text m_chordCountText;
        private GameObject rightTitleObj;
        private GameObject _chordNodeItem;
        private GameObject _chordsScrollObj;
        private UIWarpContent m_warpContent;
        private GameObject _chordScrollItem;
        private GameObject _chordSwitchScrollObj;
        private GameObject _chordSwitchItem;
        private GameObject _switchContent;
        private GameObject _rhythmItemPanel;
        private GameObject _rhythmScrollObj;
        private GameObject _rhythmContent;
        /// <summary>
        /// FINGER_COLOR, FINGER_TEXT_COLOR, OOXX_COLOR and BORDER_COLOR hold hex strings set in
        /// _BranchInitUI. They are turned into Colors each time a bottom-strip chord cell is
        /// configured.
        /// </summary>
        private string FINGER_COLOR;
        private string FINGER_TEXT_COLOR;
        private string OOXX_COLOR;
        private string BORDER_COLOR;
        /// <summary>
        /// Taken from the first bottom chord: more than five fret entries counts as guitar. It sets
        /// the lower border margin of the chord cells.
        /// </summary>
        private bool isGuitar = true;
        private Color highlightColor;
        private Color defultColor;
        /// <summary>
        /// Bottom-strip chords, drawn five per warp page by OnBottomChordsPanelInitializeItem. Null
        /// until initBottomChords runs, so the highlight handler checks for null.
        /// </summary>
        private ChordItemData[] _chordNodeInfors;
        /// <summary>
        /// One array per chord-switch group. Each group fills one screen-wide page of
        /// _switchContent, and the child order matches this list.
        /// </summary>
        private List<ChordItemData[]> chordSwitchList;
        public override IGInitData GetNewInitData()
        {
            return new GWait1100_InitData();
        }
        /// <summary>
        /// This interaction uses no play data; _BranchSetIsPlay ignores its para argument.
        /// </summary>
        public override IGPlayData GetNewPlayData()
        {
            return null;
        }
        /// <summary>
        /// Assigned in _BranchSetData. BranchSendEvent, isShowDragBar, the video callbacks and the
        /// guide callbacks all read it, so they depend on SetData having run first.
        /// </summary>
        GWait1100_InitData _initData;
        /// <summary>
        /// Answers queries from the managing object. A null paraDic is replaced with a new
        /// dictionary. For the skip-button query it writes the config's is_skip value under the
        /// same key. Any other event name returns the dictionary unchanged.
        /// </summary>
        public override Dictionary<string, object> BranchSendEvent(string eventName, Dictionary<string, object> paraDic)
        {
            if (paraDic == null) { paraDic = new Dictionary<string, object>(); }
            switch (eventName)
            {
                case "tag_getIsShowSkipTopBtn":
                    {
                        paraDic["tag_getIsShowSkipTopBtn"] = _initData.is_skip;
                    }
                    break;
            }

            return paraDic;
        }

        /// <summary>
        /// Looks up every control by child name, hides the chord, download and skip UI, and
        /// attaches the skip, video and warp callbacks. Renaming a child in the prefab breaks the
        /// lookup here.
        /// </summary>
        protected override void _BranchInitUI(string callLog = "")
        {
            CHORD_NAME_FONT_SIZE = 29;
            FINGER_COLOR = "FFFFFFFF";
            OOXX_COLOR = "000000FF";
            BORDER_COLOR = "FFFFFFFF";
            FINGER_TEXT_COLOR = "000000FF";
            highlightColor = UtilTools.hexToColor("9E43ED");
            defultColor = Color.white;
            // The interaction's root is cast to a RectTransform, and all child lookups go through
            // it.
            m_root = root as RectTransform;
            _mediaPlayer = m_root.GetControl<MediaPlayer>();
            _displayUgui = m_root.GetControl<DisplayUGUI>("DisplayUI");
            m_pauseImg = m_root.GetControl<Image>("m_pauseImg");
            m_bg = m_root.GetControl<Image>("m_bg");
            m_skipBtn = m_root.GetControl<Button>("m_skipBtn");
            m_subtitle = m_root.GetControl<Text>("m_subtitle");

            m_chordPaenl = m_root.gameObject.getChildByName("ChordsPanel");
            m_bottomChordPanelObj = m_root.gameObject.getChildByName("BottomChordsPanel");
            // ChordNodeItem, ChordsScrollItem and ChordSwitchItem are inactive templates. Each
            // displayed cell or page is a clone made with clone() and then activated.
            _chordNodeItem = m_bottomChordPanelObj.getChildByName("ChordNodeItem");
            m_chordCountText = m_bottomChordPanelObj.getChildByName("Text").GetComponent<Text>();
            _chordsScrollObj = m_bottomChordPanelObj.getChildByName("ChordsScrollPanel");
            m_warpContent = _chordsScrollObj.GetComponent<UIWarpContent>();
            _chordScrollItem = m_bottomChordPanelObj.getChildByName("ChordsScrollItem");
            _chordSwitchScrollObj = m_bottomChordPanelObj.getChildByName("ChordSwitchScrollPanel");
            _chordSwitchItem = _chordSwitchScrollObj.getChildByName("ChordSwitchItem");
            _switchContent = _chordSwitchScrollObj.getChildByName("Content");
            rightTitleObj = m_bottomChordPanelObj.getChildByName("RightTitle");
            rightTitleObj.SetActive(false);
            m_bottomChordPanelObj.SetActive(false);
            m_waitDownloadObj = m_root.gameObject.getChildByName("waitDownload");
            m_waitDownloadObj.SetActive(false);
            rhythmStaveManager = m_root.GetControl<RhythmStaveManager>();
            _rhythmItemPanel = m_bottomChordPanelObj.getChildByName("RhythmPanel");
            _rhythmScrollObj = m_bottomChordPanelObj.getChildByName("RhyThmScorllPanel");
            _rhythmContent = m_bottomChordPanelObj.getChildByName("RhyThmScorllPanel/Content");
            // On iPhone X layouts the count label moves to x = 80 to keep clear of the screen
            // edge.
            if (PlatformUtil.isiPhoneX())
            {
                m_chordCountText.gameObject.setPositionX(80f);
            }

            // The warp list builds its pages lazily through this callback, once per visible page
            // index and again on each refresh().
            m_warpContent.onInitializeItem = OnBottomChordsPanelInitializeItem;

            // The player and display are passed by ref, so this call may reassign both. Listeners
            // are attached after it so they go to whichever player it leaves in _mediaPlayer.
            MVideoPlayer.GetObj(ref _mediaPlayer, ref _displayUgui);

            // Skipping ends the interaction with isPlayEnd false, while natural completion
            // elsewhere passes true.
            m_skipBtn.onClick.AddListener(() =>
            {
                _SetPlayEnd(false);
            });
            // Removing the handler before adding it keeps a single subscription if this init runs
            // more than once on the same player.
            _mediaPlayer.Events.RemoveListener(OnVideoEvent);
            _mediaPlayer.Events.AddListener(OnVideoEvent);

            m_pauseImg.gameObject.SetActive(false);
            m_skipBtn.gameObject.SetActive(false);
            // Switches off the base class progress bar, course-progress tracking and tap-to-pause
            // for this interaction.
            isCanShowProgressbar = false;
            isCalcCourseProgress = false;
            clickViewIsCanPause = false;
            m_bg.color = UnityEngine.Color.black;
        }
        /// <summary>
        /// Used in mode 2 only. It collects the video URL and every mp3_list URL in each rule group
        /// whose local file is missing. If any are missing it shows a waiting tip, downloads them,
        /// and returns false so the caller stops. Example: video present, two groups of two mp3s,
        /// one mp3 missing → a list of one URL and a return of false. When nothing is missing it
        /// returns true and setup goes on at once.
        /// </summary>
        bool _dealSummaryResources(GWait1100_InitData initData)
        {
            //检查视频文件
            List<string> downLoadList = new List<string>();
            String _videoPath = CUrlPathUtil.URLToPath(initData.video_url);
            if (!System.IO.File.Exists(_videoPath))
            {
                downLoadList.Add(initData.video_url);
            }

            // A rule string of ten characters or fewer counts as "no rule". The same length test
            // is used across this class for every JSON field.
            if (!string.IsNullOrEmpty(initData.rule) && initData.rule.Length > 10)
            {
                JSONArray rule = JSONNode.Parse(initData.rule).AsArray;
                for (int j = 0, size = rule.Count; j < size; j++)
                {
                    JSONNode ruleJson = rule[j];
                    JSONArray mp3Arr = ruleJson["mp3_list"].AsArray;
                    for (int i = 0, length = mp3Arr.Count; i < length; i++)
                    {
                        String url = (string)mp3Arr[i];
                        _videoPath = CUrlPathUtil.URLToPath(url);
                        if (!System.IO.File.Exists(_videoPath))
                        {
                            downLoadList.Add(url);
                        }
                    }
                }
            }

            if (downLoadList.Count > 0)
            {
                Debug.LogError($"_dealSummaryResources ERROR!!! 确实文件没有下载！ " + ConvertUtil.listToString<string>(downLoadList));
                SystemTipsUI.WaitOpen("老师正在点评，请稍后");

                // After the download finishes, the callback clears the waiting UI, marks init as
                // done, runs _BranchSetData again to re-check the files, and forces playback on.
                CJsonFileDownloadManager.Instance.DownloadFileArr(downLoadList.ToArray(), null, (result) =>
                {
                    SystemTipsUI.WaitClose();
                    m_waitDownloadObj.SetActive(false);
                    dataInitState = EInitState.endInit;
                    _BranchSetData(initData, "");
                    _BranchSetIsPlay(true, null);
                }, false);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Resets paging state and cancels any pending MoveContent delay before reading the new
        /// config. In mode 2 it may stop early to wait for downloads. Then it opens the video, sets
        /// up the guide and subtitles, and builds the chord UI.
        /// </summary>
        protected override void _BranchSetData(IGInitData para, string callLog = "")
        {
            // Page 0 is already on screen at offset 0, so the first automatic move goes to
            // positionList[1].
            currMoveIndex = 1;
            positionList.Clear();
            U3dUtils.CDelay.RemoveDelay(DelayTag_MoveContent);
            _initData = para as GWait1100_InitData;
            // Level tests hide the play-manager click view whatever the config says.
            if (_initData.isLevelTest)
            {
                _initData.isShowPlayManageClickView = false;
            }
            _displayUgui.ScaleMode = ScaleMode.ScaleAndCrop;

            string path = _initData.video_url;
            String videoPath = CUrlPathUtil.URLToPath(_initData.video_url);

            // Mode 2 needs every file local before anything is built. While the download runs, the
            // overlay stays on and dataInitState is noInit.
            if (_initData.mode == 2)
            {
                if (!_dealSummaryResources(_initData))
                {
                    m_waitDownloadObj.SetActive(true);
                    dataInitState = EInitState.noInit;
                    return;
                }
            }

            // With no local video the method returns before subtitles or chord panels are set up.
            if (!System.IO.File.Exists(videoPath))
            {
                U3dUtils.SystemTipsUI.Toast("视频文件不存在，无法播放视频, path: " + videoPath);
                UnityEngine.Debug.LogError($"视频文件不存在，无法播放视频 , videoUrl={path}  videoPath={videoPath}");
                return;
            }

            if (!string.IsNullOrEmpty(_initData.bg_color))
            {
                m_bg.color = CColor.SetColor(Color.black, _initData.bg_color);
            }

            _displayUgui.SetPositionY(0, true);
            _mediaPlayer.CloseMedia();
            // Opened without autoplay. Playback starts from _BranchSetIsPlay or from the two-frame
            // delay below.
            _mediaPlayer.OpenMedia(MediaPathType.RelativeToDataFolder, videoPath, false);
            // mute == 1 silences the video's own audio track.
            _mediaPlayer.Control.MuteAudio(_initData.mute == 1);

            // With a guide rule, the guide's EndGroup event decides when the lesson ends. So modes
            // 1 and 2 loop the video, and in those modes FinishedPlaying does not end anything.
            if (!string.IsNullOrEmpty(_initData.rule) && _initData.rule.Length > 10)
            {
                VoiceGuideManager.InitData(_initData.rule, VoiceGuideEventCallback);
                if ((_initData.mode == 1) || (_initData.mode == 2))
                {
                    _mediaPlayer.Loop = true;
                }
                needShowPreview = true;
                // Playback starts two frames later. needShowPreview lets the MetaDataReady handler
                // pause on frame 0 again if _BranchSetIsPlay has not turned playing on by then.
                U3dUtils.CDelay.DelayFrame(2, false, null).onCallback = (delay) =>
                {
                    _mediaPlayer.Play();

                };
            }

            // Subtitles can be given inline or as a .srt path. An http .srt URL is mapped to its
            // local cached path before reading. With no subtitle, _subtitle is null and the
            // per-frame update skips subtitle work.
            if (string.IsNullOrEmpty(_initData.video_subtitle))
            {
                _subtitle = null;
            }
            else
            {
                string str = _initData.video_subtitle;
                if (_initData.video_subtitle.EndsWith(".srt"))
                {
                    string srtPath = _initData.video_subtitle;
                    if (_initData.video_subtitle.StartsWith("http"))
                    {
                        srtPath = CUrlPathUtil.URLToPath(_initData.video_subtitle);
                    }
                    str = CFile.ReadAllText(srtPath, "");
                }
                _subtitle = CSubtitle.Parse(str);
            }
            // The chord panels are built last, after the video opens, so a missing video file
            // leaves them unbuilt.
            initChordPanle();
        }
        /// <summary>
        /// isPlaying mirrors the last _BranchSetIsPlay call. Paging callbacks check it so no moves
        /// start while paused.
        /// </summary>
        bool isPlaying = false;
        /// <summary>
        /// Left offsets, one per page of whichever bottom content is showing. MoveContent moves
        /// that content to the negated offset.
        /// </summary>
        List<float> positionList = new List<float>();
        /// <summary>
        /// Index into positionList of the next page to move to. It restarts at 1 whenever the
        /// content or its offsets are rebuilt.
        /// </summary>
        int currMoveIndex = 1;
        /// <summary>
        /// Set once a Move_Content event starts automatic paging. MoveContent clears it when it
        /// runs off the end, and resuming playback restarts paging only while it is set.
        /// </summary>
        bool isMovingContent = false;
        /// <summary>
        /// Seconds to wait between automatic page moves, taken from the Move_Content event's
        /// duration.
        /// </summary>
        float moveWaitTime = 0f;
        /// <summary>
        /// Starts or pauses the video, and in modes 1 and 2 the voice guide along with it. On
        /// resume it restarts automatic paging where it stopped.
        /// </summary>
        protected override void _BranchSetIsPlay(bool isPlay, IGPlayData para, string callLog = "")
        {
            isPlaying = isPlay;
            if (isPlay)
            {
                // Asks the managing object to show the "not learned yet" button with its label.
                if (_initData.show_notyet_button)
                {
                    BranchSendEventToManageObj(new object[] { "tag_setIsShowFailedToLearnBtn", "isShow", true, "showText", "还不会" });
                }
                _mediaPlayer.Play();
                if ((_initData.mode == 1) || (_initData.mode == 2))
                {
                    VoiceGuideManager.Play();
                    // After moveWaitTime the callback checks isPlaying again, because the lesson
                    // may be paused during the wait. Example: moveWaitTime 3 and currMoveIndex 2 →
                    // after 3 s the content moves to page 2, if still playing.
                    if (isMovingContent)
                    {
                        if (positionList.Count > 0)
                        {
                            U3dUtils.CDelay.Delay(moveWaitTime, false, null).onCallback = (delay) =>
                            {
                                if (isPlaying)
                                {
                                    MoveContent(currMoveIndex, positionList, moveWaitTime);
                                }
                            };

                        }
                    }
                }

            }
            else
            {

                _mediaPlayer.Pause();
                if ((_initData.mode == 1) || (_initData.mode == 2))
                {
                    VoiceGuideManager.Pause();
                }
            }

        }
        CSubtitle _subtitle;
        double video_currTime;
        double video_duration;
        /// <summary>
        /// Each frame, the subtitle text is matched to the video's current time. Nothing happens
        /// when there are no subtitles.
        /// </summary>
        protected override void _BranchUpdate(float deltaTime, string callLog = "")
        {

            if (_subtitle != null)
            {
                video_currTime = _mediaPlayer.Control.GetCurrentTime();
                _subtitle.IUpdate(m_subtitle, video_currTime);
            }


        }
        /// <summary>
        /// Leaving the interaction stops the voice guide so its events no longer arrive.
        /// </summary>
        protected override void _BranchBack(string callLog = "")
        {
            VoiceGuideManager.Stop();
        }
        protected override void _BranchSetIsShow(bool isShow, string callLog = "")
        {

        }
        /// <summary>
        /// The drag bar is only offered in mode 0, where no voice guide drives the UI.
        /// </summary>
        public bool isShowDragBar
        {
            get
            {
                return _initData.mode == 0;
            }
        }

        #region 和弦转换
        /// <summary>
        /// Mode 0 builds large chord diagrams in a row over the video. Other modes hide that panel
        /// and build the bottom-strip contents instead.
        /// </summary>
        public void initChordPanle()
        {

            if (_initData.mode == 0)//中间和弦
            {
                m_chordPaenl.gameObject.SetActive(true);
                m_chordPaenl.removeAllChildren();
                // Places the panel toward the right edge. Example: screen width 1920, panel width
                // 600, margin_h 40 → cx = 960 − 300 − 40 = 620. With pos_left_or_right 0 it
                // becomes −620 with left alignment. cy = −margin_v moves the panel down from its
                // anchor.
                float cx = ScreenResolution.width / 2 - m_chordPaenl.getContentRectSize().x / 2 - _initData.margin_h;
                float cy = -_initData.margin_v;

                var component = m_chordPaenl.GetComponent<HorizontalLayoutGroup>();
                component.childAlignment = TextAnchor.MiddleRight;

                if (_initData.pos_left_or_right == 0)
                {
                    cx = -cx;
                    component.childAlignment = TextAnchor.MiddleLeft;
                }
                m_chordPaenl.setPosition(cx, cy);

                // In this mode the chords string is parsed without the length check used
                // elsewhere.
                JSONArray chordInforArr = JSONNode.Parse(_initData.chords).AsArray;
                ChordNodeInfor[] chordArr = ConvertChordInforArr(chordInforArr);

                int typeInstrument = chordArr[0].fretArr.Length > 5 ? 0 : 1;
                string prefabPath = typeInstrument == 0 ? "Prefabs/Chords/ChordNew" : "Prefabs/Chords/UkuleleChordNew";


                // The root-level template is anchored at its centre and zeroed first, so every
                // clone starts from that layout before the layout group arranges it.
                GameObject createItem = m_root.gameObject.getChildByName("ChordNodeItem");
                createItem.setAnchorsPoint(new Vector2(0.5f, 0.5f));
                createItem.setPosition(new Vector2(0, 0));

                for (int j = 0; j < chordArr.Length; j++)
                {
                    GameObject nodeItme = createItem.clone();
                    nodeItme.SetActive(true);
                    nodeItme.setParent(m_chordPaenl);

                    ChordNodeInfor chordNodeInfor = chordArr[j];
                    var controller = nodeItme.GetComponent<ChordNodeItem>();
                    // Large black-on-white cells, 188 × 230, with finger numbers and tone names
                    // shown.
                    controller.configUI(delegate (ChordNodeItem item)
                    {
                        item.CHORD_DIRECTION = ChordNodeItem.ChordDirection.horizontal;
                        item.CHORD_SIZE = new Vector2(188f, 230f);
                        item.SHOW_CHORD_NAME = true;
                        item.SHOW_FINGER_NUM = true;
                        item.SHOW_TONE_NAME = true;
                        item.CHORD_NAME_FONT_SIZE = 34;
                        item.SHOW_CHORD_NAME_ONLY = false;
                        item.BORDER_MARGIN_LEFT = 32;
                        item.BORDER_MARGIN_RIGHT = 32;
                        item.BORDER_MARGIN_TOP = 70f;
                        item.BORDER_MARGIN_BOTTOM = isGuitar ? 36 : 30;
                        item.FINGER_DOT_WIDTH = FINGER_DOT_WIDTH;
                        item.OOXX_WIDTH = 15;
                        item.CHORD_NAME_ANCHOR = TextAnchor.MiddleCenter;
                        item.TONE_NAME_SIZE = 10;
                        item.BORDER_COLOR = Color.black;
                        item.BORDER_BG_COLOR = UtilTools.hexToColor("ffffffff");
                        item.CHORD_BG_COLOR = Color.white;
                        item.TEXT_COLOR = Color.black;
                        item.OOXX_COLOR = UtilTools.hexToColor(OOXX_COLOR);
                        item.FINGER_COLOR = Color.black;
                        item.FINGER_TEXT_COLOR = Color.white;
                        item.EXTEND_BUTTON_SIZE = new Vector2(30f, 30f);
                    }
                    );
                    controller.showOutLine(false);
                    controller.setChordData(chordNodeInfor);
                    controller.SetBaseFretTextAlignment(TextAnchor.MiddleCenter);
                    controller.SetChordNameTextTop(4f);
                }
            }
            else
            {
                // Every bottom content starts hidden, and the mode branches below turn on what
                // they need.
                rightTitleObj.SetActive(false);
                m_chordPaenl.SetActive(false);
                _rhythmScrollObj.SetActive(false);
                _chordsScrollObj.SetActive(false);
                _chordSwitchScrollObj.SetActive(false);

                // In mode 2 all three contents are built up front while the strip stays hidden.
                // The Change_UI guide events later only toggle which one is visible and rebuild
                // positionList for it.
                if (_initData.mode == 2)
                {
                    m_bottomChordPanelObj.SetActive(false);
                    if (!string.IsNullOrEmpty(_initData.chords) && _initData.chords.Length > 10)
                    {
                        initBottomChords();
                    }
                    if (!string.IsNullOrEmpty(_initData.chords_switch) && _initData.chords_switch.Length > 10)
                    {
                        initChordsSwitch();
                        if (_chordSwitchScrollObj.activeSelf)
                        {
                            m_chordCountText.text = "共" + chordSwitchList.Count + "组";
                        }

                    }

                    if (!string.IsNullOrEmpty(_initData.ms_data_list) && _initData.ms_data_list.Length > 10)
                    {
                        // One rhythm page per entry in ms_data_list, each a full screen wide.
                        // Example: 3 entries on a 1920-wide screen → content width 5760, pages at
                        // x = 0, 1920, 3840. These offsets are appended to positionList as the
                        // pages are placed.
                        JSONArray rhythmArr = JSONNode.Parse(_initData.ms_data_list).AsArray;
                        _rhythmContent.setContentSizeX(rhythmArr.Count * ScreenResolution.width);
                        BgtConfig config = new BgtConfig(_initData.musicScore_headNum);
                        _rhythmItemPanel.setContentSizeX(ScreenResolution.width);
                        for (int j = 0; j < rhythmArr.Count; j++)
                        {
                            JSONNode rhythmItem = rhythmArr[j];
                            string ms = (string)rhythmItem["ms"];
                            int studyStatus = rhythmItem["study_status"].AsInt;
                            float x = j * ScreenResolution.width;
                            GameObject rhythmItemPanel = _rhythmItemPanel.clone();
                            rhythmItemPanel.SetActive(true);
                            GameObject rhythmItemObj = rhythmItemPanel.getChildByName("rhythmItemObj");
                            rhythmItemPanel.setParent(_rhythmContent);
                            rhythmItemPanel.setPositionX(x);
                            positionList.Add(x);

                            // Staff height is 161 for guitar or electric guitar and 128 otherwise.
                            float w = 100;
                            if (ApplicationData.isGuitarOrEGuitar())
                            {
                                w = 161;
                            }
                            else
                            {
                                w = 128;
                            }

                            rhythmItemObj.setContentSizeY(w);
                            // SetRender stores its result in msRender, which ShowRhytmStave uses a
                            // few lines below. So each entry must be rendered before its stave is
                            // shown.
                            SetRender(ms, config);
                            Text timeSignatureText = rhythmItemPanel.getChildByName("timeSignatureText").GetComponent<Text>();
                            GameObject studyStateText = rhythmItemPanel.getChildByName("studyStateText");
                            if (PlatformUtil.isiPhoneX())
                            {
                                timeSignatureText.gameObject.setPositionX(80);
                            }

                            rhythmStaveManager.cursorOffsetWidth = cursorOffsetWidth;
                            rhythmStaveManager.ShowRhytmStave(rhythmItemObj, msRender, _initData.musicScore_track, true, ColorUtil.hexToColor("0xFFFFFF8A"));
                            rhythmStaveManager.showHightlight(rhythmItemObj, true, false, ColorUtil.hexToColor("0xFFFFFFE5"));
                        }
                        // The template is hidden only after every page has been cloned from it.
                        _rhythmItemPanel.SetActive(false);
                    }
                }
                else if (_initData.mode == 1)
                {
                    // Mode 1 shows the strip right away. A chords list takes priority over switch
                    // groups, and with neither the strip is hidden again.
                    m_bottomChordPanelObj.SetActive(true);
                    if (string.IsNullOrEmpty(_initData.chords) || _initData.chords.Length < 10)
                    {
                        _chordsScrollObj.SetActive(false);
                        if (string.IsNullOrEmpty(_initData.chords_switch) || _initData.chords_switch.Length < 10)
                        {
                            m_bottomChordPanelObj.SetActive(false);
                        }
                        else
                        {
                            _chordSwitchScrollObj.SetActive(true);
                            rightTitleObj.SetActive(true);
                            initChordsSwitch();
                        }
                    }
                    else
                    {
                        _chordsScrollObj.SetActive(true);
                        _chordSwitchScrollObj.SetActive(false);
                        initBottomChords();
                    }
                }
            }
        }

        MusicScoreRender msRender;
        RhythmStaveManager rhythmStaveManager;
        public float cursorOffsetWidth = 50f;
        /// <summary>
        /// Clears the BGT parser, parses one measure string, and renders it to fit the template
        /// width minus the cursor offset. Example: template 1800 wide, offset 50 → maxViewWidth
        /// 1750. The result goes into msRender.
        /// </summary>
        void SetRender(string ms, BgtConfig config)
        {
            BGTParse.bgt_free();
            BGTParse.parseStr(ms, config);
            RenderInfor render = new RenderInfor();
            render.baseNoteWidth = _initData.musicScore_baseNoteWidth;
            render.viewWidth = ScreenResolution.width;
            render.type = 0;
            float maxViewWidth = 0;
            GameObject targetParent = _rhythmItemPanel.getChildByName("rhythmItemObj");
            maxViewWidth = targetParent.getContentSize().x - cursorOffsetWidth;

            msRender = BGTParse.render(render, new int[1], null, maxViewWidth, 1);
        }

        /// <summary>
        /// Builds one screen-wide page per switch group, each holding that group's chord cells.
        /// Page offsets are recorded only when the groups add up to more than one screen plus 50.
        /// Example: 3 groups at 1920 → 5760 wide → offsets 0, 1920, 3840. A single group gives
        /// 1920, which is not above 1970, so the list stays empty and nothing pages.
        /// </summary>
        private void initChordsSwitch()
        {
            // Old pages are removed and the content is scrolled back to 0, so a rebuild starts
            // from the first group.
            _switchContent.removeAllChildren();
            _switchContent.setPositionX(0);
            JSONArray chordInforArr = JSONNode.Parse(_initData.chords_switch).AsArray;
            chordSwitchList = new List<ChordItemData[]>();


            for (int j = 0; j < chordInforArr.Count; j++)
            {
                ChordItemData[] chordArr = ConvertChordNodeInforArr(chordInforArr[j].AsArray);
                chordSwitchList.Add(chordArr);
            }
            float switchWidth = chordSwitchList.Count * ScreenResolution.width;
            _switchContent.setContentSizeX(switchWidth);

            // Clearing positionList here drops any offsets initBottomChords recorded earlier,
            // leaving offsets for the switch pages only.
            positionList.Clear();
            if (switchWidth > ScreenResolution.width + 50)
            {
                int page = Mathf.CeilToInt(switchWidth / ScreenResolution.width);
                for (int i = 0; i < page; i++)
                {
                    positionList.Add(i * ScreenResolution.width);
                }
            }


            for (int j = 0; j < chordSwitchList.Count; j++)
            {
                //switchItem
                ChordItemData[] chordItemDatas = chordSwitchList[j];
                GameObject switchItemPanel = _chordSwitchItem.clone();
                switchItemPanel.SetActive(true);
                switchItemPanel.setContentSizeX(ScreenResolution.width);
                switchItemPanel.setParent(_switchContent);
                for (int k = 0; k < chordItemDatas.Length; k++)
                {
                    ChordItemData data = chordItemDatas[k];
                    GameObject chordNode = _chordNodeItem.clone();
                    chordNode.SetActive(true);
                    chordNode.setParent(switchItemPanel);
                    ChordNodeItem chordNodeItem = chordNode.GetComponent<ChordNodeItem>();
                    SetChordData(chordNodeItem, data);
                }
            }

        }
        /// <summary>
        /// Resizes the video to the full UI width and 95% of the UI height, then shifts it up to
        /// leave room for the bottom strip. Example: UI height 1080 → height 1026 and y = 333 − 54
        /// = 279. z is set to 150.
        /// </summary>
        private void ResetVideoPosition()
        {
            //视频行定位
            float videoHeight = ScreenResolution.m_currUIScreenSize.y * 0.95f;
            _displayUgui.gameObject.setContentSizeX(ScreenResolution.m_currUIScreenSize.x);
            _displayUgui.gameObject.setContentSizeY(videoHeight);
            _displayUgui.gameObject.setPositionY(333f - (ScreenResolution.m_currUIScreenSize.y * 0.05f));
            _displayUgui.gameObject.setPositionZ(150f);
        }
        /// <summary>
        /// Fills the warp list with pages of five chords and records page offsets for automatic
        /// paging. Example: 12 chords → ceil(12 / 5) = 3 pages.
        /// </summary>
        private void initBottomChords()
        {
            if (_initData.mode == 1)
            {
                ResetVideoPosition();
            }

            JSONArray chordInforArr = JSONNode.Parse(_initData.chords).AsArray;
            _chordNodeInfors = ConvertChordNodeInforArr(chordInforArr);
            // Only the first chord's fret count is checked to decide between guitar and ukulele
            // margins.
            isGuitar = _chordNodeInfors[0].infor.fretArr.Length > 5;
            m_chordCountText.text = "共" + _chordNodeInfors.Length + "个";

            m_warpContent.ClearWarpItem();
            m_warpContent.cellWidth = ScreenResolution.width;
            // Resets the scroll to the first page before Init rebuilds the pages.
            m_warpContent.content.SetPositionX(0, true);
            int page = Mathf.CeilToInt(_chordNodeInfors.Length / 5.0f);
            m_warpContent.Init(page);
            float width = m_warpContent.content.gameObject.getContentSize().x;
            // Offsets are recorded only when the laid-out content is wider than one screen. Every
            // offset after the first subtracts cellWidthSpace. Example: width 1920 and space 20 →
            // 0, 1900, 3820.
            if (width > ScreenResolution.width)
            {
                int page2 = Mathf.CeilToInt(width / ScreenResolution.width);
                positionList.Clear();
                for (int i = 0; i < page2; i++)
                {
                    float x = i * ScreenResolution.width;
                    if (i > 0)
                    {
                        x -= m_warpContent.cellWidthSpace;
                    }
                    positionList.Add(x);
                }
            }
        }
        /// <summary>
        /// Builds warp page dataindex from chords 5·dataindex up to 5·dataindex + 4, stopping at
        /// the end of the list. Example: 12 chords, dataindex 2 → chords 10 and 11. The old
        /// children are removed first, so refresh() redraws cells with the current highlight flags.
        /// </summary>
        private void OnBottomChordsPanelInitializeItem(GameObject go, int dataindex)
        {
            go.SetActive(true);
            go.removeAllChildren();
            go.setContentSizeX(ScreenResolution.width);

            int nodeStart = dataindex * 5;
            int nodeEnd = (dataindex + 1) * 5;
            for (int i = nodeStart; i < nodeEnd; i++)
            {
                if (i >= _chordNodeInfors.Length) { break; }
                ChordItemData chordNodeInfor = _chordNodeInfors[i];
                GameObject nodeItme = _chordNodeItem.clone();
                nodeItme.SetActive(true);
                nodeItme.setParent(go);
                ChordNodeItem nodeItemCon = nodeItme.GetComponent<ChordNodeItem>();
                SetChordData(nodeItemCon, chordNodeInfor);
            }
        }
        /// <summary>
        /// Sets up a small 152 × 180 cell with transparent background and white text, then loads
        /// its chord. Highlighting is always turned on, using highlightColor for a flagged chord
        /// and defultColor otherwise, so clearing a highlight means drawing it in the default
        /// colour.
        /// </summary>
        private void SetChordData(ChordNodeItem chordNodeItem, ChordItemData data)
        {
            chordNodeItem.configUI(delegate (ChordNodeItem item)
            {
                item.CHORD_DIRECTION = ChordNodeItem.ChordDirection.horizontal;
                item.CHORD_SIZE = new Vector2(152f, 180f);
                item.SHOW_CHORD_NAME = true;
                item.SHOW_FINGER_NUM = true;
                item.SHOW_TONE_NAME = true;
                item.SHOW_CHORD_NAME_ONLY = false;
                item.CHORD_NAME_FONT_SIZE = 30;
                item.BORDER_MARGIN_LEFT = 23;
                item.BORDER_MARGIN_RIGHT = 23;
                item.BORDER_MARGIN_TOP = 53f;
                item.BORDER_MARGIN_BOTTOM = isGuitar ? 22 : 18;
                item.FINGER_DOT_WIDTH = 18;
                item.OOXX_WIDTH = 12;
                item.CHORD_NAME_ANCHOR = TextAnchor.MiddleCenter;
                item.TONE_NAME_SIZE = 10;
                item.BORDER_COLOR = UtilTools.hexToColor(BORDER_COLOR);
                item.BORDER_BG_COLOR = UnityEngine.Color.clear;
                item.CHORD_BG_COLOR = UnityEngine.Color.clear;
                item.TEXT_COLOR = UtilTools.hexToColor("FFFFFF");
                item.OOXX_COLOR = UtilTools.hexToColor(OOXX_COLOR);
                item.FINGER_COLOR = UtilTools.hexToColor(FINGER_COLOR);
                item.FINGER_TEXT_COLOR = UtilTools.hexToColor(FINGER_TEXT_COLOR);
                item.EXTEND_BUTTON_SIZE = new Vector2(30f, 30f);

            }
            );
            chordNodeItem.showOutLine(false);
            chordNodeItem.setChordData(data.infor);
            chordNodeItem.SetChordNameTextTop(6f);
            if (data.isHightlight)
            {
                chordNodeItem.showHightlight(true,highlightColor);
            }
            else
            {
                chordNodeItem.showHightlight(true, defultColor);
            }
        }
        /// <summary>
        /// Maps each JSON chord's name, fretArr and fingerArr into a ChordNodeInfor with baseFret
        /// fixed at 1. The result has one element per JSON element, in order.
        /// </summary>
        private ChordNodeInfor[] ConvertChordInforArr(JSONArray jsonArray)
        {
            int size = jsonArray.Count;
            ChordNodeInfor[] dataArr = new ChordNodeInfor[size];
            for (int i = 0; i < size; i++)
            {
                ChordNodeInfor nodeInfor = new ChordNodeInfor();
                nodeInfor.name = (string)(jsonArray[i]["name"]);
                nodeInfor.baseFret = 1;
                nodeInfor.fretArr = JSONUtil.ConvertIntArr(jsonArray[i]["fretArr"].AsArray);
                nodeInfor.fingerArr = JSONUtil.ConvertIntArr(jsonArray[i]["fingerArr"].AsArray);
                dataArr[i] = nodeInfor;
            }
            return dataArr;
        }
        /// <summary>
        /// Same mapping as ConvertChordInforArr, but each chord is wrapped in a ChordItemData that
        /// starts unhighlighted.
        /// </summary>
        private ChordItemData[] ConvertChordNodeInforArr(JSONArray jsonArray)
        {
            int size = jsonArray.Count;
            ChordItemData[] dataArr = new ChordItemData[size];
            for (int i = 0; i < size; i++)
            {
                ChordItemData itemData = new ChordItemData();

                ChordNodeInfor nodeInfor = new ChordNodeInfor();
                nodeInfor.name = (string)(jsonArray[i]["name"]);
                nodeInfor.baseFret = 1;
                nodeInfor.fretArr = JSONUtil.ConvertIntArr(jsonArray[i]["fretArr"].AsArray);
                nodeInfor.fingerArr = JSONUtil.ConvertIntArr(jsonArray[i]["fingerArr"].AsArray);
                itemData.infor = nodeInfor;
                itemData.isHightlight = false;
                dataArr[i] = itemData;
            }
            return dataArr;
        }
        #endregion
        /// <summary>
        /// Handles voice-guide events. They highlight chords, scroll the strip, switch which bottom
        /// content is visible, and end the lesson when the guide runs out of groups.
        /// </summary>
        private void VoiceGuideEventCallback(VoiceGuideManager.VoiceGuideEventModel model)
        {
            switch (model.eventType)
            {
                case VoiceGuideManager.VoiceGuideEventType.Highlight_Chord:
                    // The "index" array means chord positions when the chords strip is visible,
                    // and group indices when the switch strip is visible. Every flag is cleared
                    // before the listed ones are set.
                    JSONArray highlightIndexArr = model.data["index"].AsArray;
                    int[] hightIndexArr = UtilTools.jsonArrToIntArr(highlightIndexArr);
                    if (_chordNodeInfors != null && _chordsScrollObj.activeSelf)
                    {
                        for (int i = 0; i < _chordNodeInfors.Length; i++)
                        {
                            _chordNodeInfors[i].isHightlight = false;
                        }
                        for (int i = 0; i < hightIndexArr.Length; i++)
                        {
                            int index = hightIndexArr[i];
                            _chordNodeInfors[index].isHightlight = true;
                        }
                        // refresh() re-runs OnBottomChordsPanelInitializeItem for each visible
                        // page, which rebuilds the cells with the new flags.
                        m_warpContent.refresh();
                    }
                    if (chordSwitchList != null && _chordSwitchScrollObj.activeSelf)
                    {
                        for (int i = 0; i < chordSwitchList.Count; i++)
                        {
                            ChordItemData[] chordItemDatas = chordSwitchList[i];
                            for (int j = 0; j < chordItemDatas.Length; j++)
                            {
                                chordItemDatas[j].isHightlight = false;
                            }
                        }
                        for (int i = 0; i < hightIndexArr.Length; i++)
                        {
                            int switchIndex = hightIndexArr[i];
                            ChordItemData[] switchData = chordSwitchList[switchIndex];
                            for (int j = 0; j < switchData.Length; j++)
                            {
                                switchData[j].isHightlight = true;
                            }
                        }

                        // Switch pages are recoloured in place. Child i of _switchContent is taken
                        // as group i, and its j-th child as chord j, which matches the creation
                        // order in initChordsSwitch.
                        for (int i = 0; i < _switchContent.getChildrenCount(); i++)
                        {
                            ChordItemData[] switchData = chordSwitchList[i];
                            GameObject switchItem = _switchContent.getChildren()[i];
                            for (int j = 0; j < switchItem.getChildrenCount(); j++)
                            {
                                ChordNodeItem chordItem = switchItem.getChildren()[j].GetComponent<ChordNodeItem>();
                                if (switchData[j].isHightlight)
                                {
                                    chordItem.showHightlight(true, highlightColor);
                                }
                                else
                                {
                                    chordItem.showHightlight(true, defultColor);
                                }
                            }
                        }
                    }
                    break;
                case VoiceGuideManager.VoiceGuideEventType.Move_Measure:
                    // Scrolls the chord warp list to page index over 0.25 s. Example: index 2,
                    // cellWidth 1920, space 20 → x = 3880, so the content moves to −3880.
                    int index2 = model.data["index"].AsInt;
                    float x = index2 * m_warpContent.cellWidth + m_warpContent.cellWidthSpace * index2;
                    m_warpContent.content.DOLocalMoveX(-x, 0.25f).SetAutoKill();
                    break;
                case VoiceGuideManager.VoiceGuideEventType.Move_Content:
                    // Starts automatic paging after the given duration. The delay uses the shared
                    // tag so a content switch or new data can cancel it.
                    moveWaitTime = model.data["duration"].AsFloat;
                    if (positionList.Count > 0)
                    {
                        isMovingContent = true;
                        U3dUtils.CDelay.Delay(moveWaitTime, false, DelayTag_MoveContent).onCallback = (delay) =>
                        {
                            U3dUtils.CDelay.RemoveDelay(DelayTag_MoveContent);
                            MoveContent(currMoveIndex, positionList, moveWaitTime);
                        };
                    }
                    break;
                case VoiceGuideManager.VoiceGuideEventType.Change_UI_1100:
                case VoiceGuideManager.VoiceGuideEventType.Change_UI_1100_chords_switch:
                    // Only mode 2 builds switch groups up front, so other modes ignore this event.
                    // Paging restarts at page 1 with offsets rebuilt as in initChordsSwitch.
                    if (_initData.mode != 2) break;
                    m_bottomChordPanelObj.SetActive(true);
                    ResetVideoPosition();
                    U3dUtils.CDelay.RemoveDelay(DelayTag_MoveContent);
                    _chordsScrollObj.SetActive(false);
                    _chordSwitchScrollObj.SetActive(true);
                    rightTitleObj.SetActive(true);
                    rightTitleObj.GetComponent<Text>().text = "和弦切换";
                    m_chordCountText.text = "共" + chordSwitchList.Count + "组";
                    currMoveIndex = 1;
                    float switchWidth = chordSwitchList.Count * ScreenResolution.width;
                    positionList.Clear();
                    if (switchWidth > ScreenResolution.width + 50)
                    {
                        int page = Mathf.CeilToInt(switchWidth / ScreenResolution.width);
                        for (int i = 0; i < page; i++)
                        {
                            positionList.Add(i * ScreenResolution.width);
                        }
                    }
                    break;
                case VoiceGuideManager.VoiceGuideEventType.Change_UI_1100_chord:
                    // Shows the chord warp list and rebuilds offsets as plain multiples of the
                    // screen width for its current content width. Example: width 3860 on a 1920
                    // screen → 3 pages at 0, 1920, 3840.
                    ResetVideoPosition();
                    U3dUtils.CDelay.RemoveDelay(DelayTag_MoveContent);
                    currMoveIndex = 1;
                    _chordSwitchScrollObj.SetActive(false);
                    m_chordPaenl.SetActive(false);
                    _rhythmScrollObj.SetActive(false);
                    _chordsScrollObj.SetActive(true);
                    m_bottomChordPanelObj.SetActive(true);
                    rightTitleObj.SetActive(true);
                    rightTitleObj.GetComponent<Text>().text = "和弦";
                    float chordWidth = m_warpContent.content.gameObject.getContentSize().x;
                    positionList.Clear();
                    if (chordWidth > ScreenResolution.width)
                    {
                        int page = Mathf.CeilToInt(chordWidth / ScreenResolution.width);
                        for (int i = 0; i < page; i++)
                        {
                            float x2 = i * ScreenResolution.width;
                            positionList.Add(x2);
                        }
                    }
                    break;
                case VoiceGuideManager.VoiceGuideEventType.Change_UI_1100_rhythm:
                    // Shows the rhythm strip and records one offset per rhythm entry when there is
                    // more than one. The ms_data_list string is parsed again here only to count
                    // the entries.
                    if (_initData.mode != 2) break;

                    ResetVideoPosition();
                    U3dUtils.CDelay.RemoveDelay(DelayTag_MoveContent);
                    m_bottomChordPanelObj.SetActive(true);
                    _chordsScrollObj.SetActive(false);
                    _chordSwitchScrollObj.SetActive(false);
                    rightTitleObj.SetActive(true);
                    _rhythmScrollObj.SetActive(true);
                    rightTitleObj.GetComponent<Text>().text = "节奏型";
                    currMoveIndex = 1;
                    JSONArray rhythmArr = JSONNode.Parse(_initData.ms_data_list).AsArray;
                    float rhythmWidth = rhythmArr.Count * ScreenResolution.width;
                    positionList.Clear();
                    if (rhythmWidth > ScreenResolution.width + 50)
                    {
                        for (int j = 0; j < rhythmArr.Count; j++)
                        {
                            float x3 = j * ScreenResolution.width;
                            positionList.Add(x3);
                        }
                    }
                    break;
                case VoiceGuideManager.VoiceGuideEventType.Move_Content_Next_1100:
                    // Manual step used only in mode 2, and it moves _switchContent. currMoveIndex
                    // goes up only after the 0.25 s tween completes.
                    if (_initData.mode != 2) break;
                    if (currMoveIndex < positionList.Count)
                    {
                        _switchContent.GetComponent<RectTransform>().DOLocalMoveX(-positionList[currMoveIndex], 0.25f).SetAutoKill().OnComplete(() =>
                        {
                            currMoveIndex++;
                        });
                    }
                    break;
                case VoiceGuideManager.VoiceGuideEventType.EndGroup:
                    // When the guide has no next group (Next returns −1), the lesson ends as
                    // completed. Otherwise the guide goes on with the next group.
                    bool hasNext = VoiceGuideManager.Next() != -1;
                    if (!hasNext)
                    {
                        _SetPlayEnd(true);
                    }
                    break;

                case VoiceGuideManager.VoiceGuideEventType.Opern_Start:
                    // The opern start event is passed to the part game button's countdown part.
                    PartIGameBtn.GetPartIGameBtn().startCountDownPart.voiceGuideEventCallback(model);

                    break;

            }
        }
        /// <summary>
        /// Shared tag for every paging delay, so one RemoveDelay cancels whichever move is pending.
        /// </summary>
        const string DelayTag_MoveContent = "MoveContent";

        /// <summary>
        /// Player callback. Finishing ends mode 0, metadata sizes the display and may hold a
        /// preview frame, and errors show a toast.
        /// </summary>
        void OnVideoEvent(MediaPlayer mp, MediaPlayerEvent.EventType et, ErrorCode errorCode)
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
                    // Only mode 0 ends when the video finishes. Modes 1 and 2 end through the
                    // guide's EndGroup event.
                    if (_initData.mode == 0)
                    {
                        _SetPlayEnd(true);
                    }

                    break;
                //加载视频动态比例适配
                case MediaPlayerEvent.EventType.MetaDataReady:
                    // The display is sized from the decoded frame size taken from the display's
                    // default texture.
                    Texture texture = _displayUgui.DefaultTexture;
                    Vector2 videoSize = new Vector2(texture.width, texture.height);
                    Vector2 uiSize = CCanvas.uiScreenSize;
                    // e0_短边适配 and Cut size the display from the video's own size, while full
                    // keeps the UI screen size.
                    switch (_initData.video_adapt)
                    {
                        case EVideoAdapt.e0_短边适配:
                            uiSize = videoSize.GetUIFullScreenSize();
                            break;
                        case EVideoAdapt.Cut:
                            uiSize = videoSize.GetUIFullScreenSize(false);
                            break;
                        case EVideoAdapt.full:
                            uiSize = CCanvas.uiScreenSize;
                            break;
                    }
                    _displayUgui.rectTransform.sizeDelta = uiSize;
                    //显示预览截图
                    if (needShowPreview)
                    {
                        // The preview runs once per data load. If play has not been requested yet,
                        // the player is paused and sought back to 0 ms so the first frame shows.
                        needShowPreview = false;
                        if (!isPlaying)
                        {
                            mp.Pause();
                            mp.Control.SeekMS(0);
                        }

                    }
                    break;
                case MediaPlayerEvent.EventType.Error:

                    // Playback errors only show a toast with the error code, and the interaction
                    // stays open.
                    SystemTipsUI.Toast($"视频播放失败 errorCode={errorCode.ToString()}");

                    break;
            }
        }
        //拖动条接口
        public float dragCurrProgress(out string progressTxt)
        {

            // Progress is the current time divided by the duration. Example: 30 s of 120 s → 0.25.
            video_currTime = _mediaPlayer.Control.GetCurrentTime();
            video_duration = _mediaPlayer.Info.GetDuration();
            double currProgress = video_currTime / video_duration;
            progressTxt = $"{video_currTime.ToString("0.00")}/{video_duration.ToString("0.00")}";
            progressTxt = "";
            return (float)currProgress;
        }

        /// <summary>
        /// DragStart takes a snapshot of the duration. DragStop seeks to progress × that duration
        /// (for example 0.5 × 120 = 60 s) and updates the subtitle at once instead of waiting for
        /// the next frame.
        /// </summary>
        public void DragEvent(EFingerEvent eventType, float progress, out string progressTxt)
        {
            progressTxt = "";
            switch (eventType)
            {
                case EFingerEvent.Drag:
                    break;
                case EFingerEvent.DragStart:
                    video_currTime = _mediaPlayer.Control.GetCurrentTime();
                    video_duration = _mediaPlayer.Info.GetDuration();
                    break;
                case EFingerEvent.DragStop:
                    video_currTime = progress * video_duration;
                    _mediaPlayer.Control.Seek(video_currTime);
                    _subtitle?.IUpdate(m_subtitle, video_currTime);
                    break;
                case EFingerEvent.DragCancel:
                    break;
                case EFingerEvent.KeyDown_N:
                    break;
            }
            progressTxt = $"{video_currTime.ToString("0.00")}/{video_duration.ToString("0.00")}";
            progressTxt = "";
        }

        /// <summary>
        /// Closes the media before reporting the result. isPlayEnd is true for natural completion
        /// and false for the skip button.
        /// </summary>
        void _SetPlayEnd(bool isPlayEnd)
        {
            _mediaPlayer.CloseMedia();
            IGameResultData para = new IGameResultData(true, isPlayEnd);
            para.completeIsHasGetPastAnim = true;
            BranchIGameEnd(para);
        }

        /// <summary>
        /// Moves whichever strip is visible to −positionList[page] over 0.25 s. The strips are
        /// checked in the order chords, switch, rhythm. After waiting, it advances currMoveIndex
        /// and calls itself for the next page. Example: offsets [0, 1920, 3840] starting at 1 →
        /// −1920, wait, −3840, wait, then index 3 reaches the end and paging stops.
        /// </summary>
        private void MoveContent(int page, List<float> positionList, float time)
        {
            // With no offsets list or rootRt, paging stops and isMovingContent is cleared.
            if (positionList == null || rootRt == null)
            {
                isMovingContent = false;
                return;
            }
            // Past the last page, paging stops and isMovingContent is cleared, so resuming
            // playback does not restart it.
            if (page >= positionList.Count)
            {
                isMovingContent = false;
                return;
            }
            if (_chordsScrollObj.activeSelf)
            {
                if (m_warpContent == null) { return; }
                // When paused, the method returns with isMovingContent still set, so
                // _BranchSetIsPlay restarts paging at the same currMoveIndex on resume.
                if (!isPlaying) { return; }

                m_warpContent.content.DOLocalMoveX(-positionList[page], 0.25f).SetAutoKill().OnComplete(() =>
                {
                    // The wait between pages starts only after the tween completes, so each page
                    // stays on screen for the full wait.
                    U3dUtils.CDelay.Delay(time, false, DelayTag_MoveContent).onCallback = (delay) =>
                    {
                        currMoveIndex++;
                        MoveContent(currMoveIndex, positionList, time);
                        U3dUtils.CDelay.RemoveDelay(DelayTag_MoveContent);
                    };
                });
            }
            else if (_chordSwitchScrollObj.activeSelf)
            {
                if (_switchContent == null) { return; }
                if (!isPlaying) { return; }

                _switchContent.GetComponent<RectTransform>().DOLocalMoveX(-positionList[page], 0.25f).SetAutoKill().OnComplete(() =>
                {
                    U3dUtils.CDelay.Delay(time, false, DelayTag_MoveContent).onCallback = (delay) =>
                    {
                        currMoveIndex++;
                        MoveContent(currMoveIndex, positionList, time);
                        U3dUtils.CDelay.RemoveDelay(DelayTag_MoveContent);
                    };
                });
            }
            else if (_rhythmScrollObj.activeSelf)
            {
                if (_rhythmContent == null) return;
                if (!isPlaying) return;
                _rhythmContent.GetComponent<RectTransform>().DOLocalMoveX(-positionList[page], 0.25f).SetAutoKill().OnComplete(() =>
                {
                    U3dUtils.CDelay.Delay(moveWaitTime, false, DelayTag_MoveContent).onCallback = (delay) =>
                    {
                        U3dUtils.CDelay.RemoveDelay(DelayTag_MoveContent);
                        currMoveIndex++;
                        MoveContent(currMoveIndex, positionList, time);
                    };
                });

            }
        }
    }
}
