/*
 * Runs a rhythm practice screen: a stave layer renders and scores the piece while this component
 * keeps video, audio, recording and UI in step with it. InitUI must run first: it resolves the
 * child nodes, creates the stave layer and hooks its callbacks. SetData then resets the shared
 * singletons, loads the stave and its background audio, parses the video-anchor tables, and picks
 * either one video player or two alternating MediaPlayers before GoStart resets everything to the
 * start. Play and Pause drive stave and video together. Stave callbacks for scroll, end, score,
 * game over, measure change and chord change update progress, results, clip switching and chord
 * pictures, while video progress ticks fire the anchor events.
 */
using System;
using System.Collections.Generic;
using System.Text;
using AIMusic;
using com.jaltavex.Audio;
using com.jaltavex.BGT;
using com.jaltavex.BGT.structs;
using com.jaltavex.Midi;
using com.jaltavex.Video;
using DG.Tweening;
using RenderHeads.Media.AVProVideo;
using U3dHotfix.IGames;
using U3dHotfix.IGames.GRhythm1014;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UtilX;
using XLua;
using CMusic;


/// <summary>
/// Attached to the screen's root object. Many fields are written from several paths (buttons, stave
/// callbacks, video callbacks and delayed callbacks), so isPlaying, playingProgress,
/// hasMultipleVideo and time_repeatStart can change between a call and its delayed continuation.
/// </summary>
public class GRhythm1014_StavePractice : MonoBehaviour
{
    /// <summary>
    /// Owning scene. Its own employer receives BranchSendEventToManageObj messages from this class,
    /// such as tag_NeedPause, tag_setIsShowSpeedSegement and the tag_play321CountDown request used
    /// by anchor practice.
    /// </summary>
    public GRhythm1014_StavePracticeScene employer;
    
    //---------- 初始化的入参数据 start ----------
    private U3dHotfix.IGames.GRhythm1014_InitData initData;
    private string cid;
    /// <summary>
    /// When true, GoStart skips its lights, layout, play-track and mode setup, and Free leaves the
    /// stave alone. Background audio is granted without VIP, and back, close and Hidden hide this
    /// object instead of leaving the scene.
    /// </summary>
    bool inBranchTimeline = false; //是Branch分支使用，不是主TIMELINE主使用
    private bool inClassPractice = false; //是否在课程练习
    //---------- 初始化的入参数据 end ----------
    
    //-------------------------
    public CSVideoPlayer videoPlayer;
    //-------------------------
    internal CCStaveLayer1014 _staveLayer;
    /// <summary>
    /// Optional. The chord-click handler set in GoStart checks it before showing a chord.
    /// </summary>
    public ChordAlertPanel _chordAlertPanel;

    /// <summary>
    /// Hidden whenever Play or Pause runs.
    /// </summary>
    public GameObject _verticalModeButton;
    //--------branch timeline--------
    private BIT.OnBranchBackCallBack onBranchBackCallBack;
    /// <summary>
    /// Receives false when the result panel closes inside a branch timeline.
    /// </summary>
    public OnBranchBackCallBackFlag onBranchPlayStatesChange;
    public delegate void OnBranchBackCallBackFlag(bool flag);

    //--------branch timeline--------

    private GameObject m_videoPlayer;
    
    private GameObject _staveContentNode;
    private static GameObject _videoRecordDispalyNode;
    private static GameObject _videoRecordDot;
    private static GameObject _videoRecordDisplayBg;
    private static RawImage _videoRecordDispalyImage;
    private static RawImage _videoRecordDisplayBgImage;
    private static Texture2D videoRecordTexture = null;

    private GameObject _scoreContentNode;
    private Text _scoreText;

    private GameObject _controlContentNode;
    private GameObject _topContentNode;
    private Text _titleText;

    //bottom
    private UIButton _videoRecordButton;
    private UIButton _modeChangeButton;
    private UIButton _moreButton;
    private UIButton _cycleButton;
    private UIButton _expandButton;
    //
    private GameObject _playButtonNode;

    private GameObject _videoGameButtonObj;
    private GameObject _modeChangeButtonObj;
    private GameObject _cycleGameButtonObj;
    private GameObject _moreGameButtonObj;
    private GameObject _bluetoothGameButtonObj;
    private GameObject _expandGameButtonObj;

    private GameObject _recordTimeNode;
    private Text _recordTimeText;
    //
    private GameObject _trackDropdownObj;
    private Dropdown _trackDropdown;
    //
    private GameObject _vipVideoNode;

    //mode settingPanel
    private GameObject _modeSettingPanel;
    private GameObject _passTipsPanel;
    private UIButton _modeLianxiButton;
    private UIButton _modeScoreButton;
    private UIButton _modeListenButton;
    private UIButton _lastModeButton;

    //moreSettingPanel
    private GameObject _moreSettingPanel;
    private Slider _speedSlider;
    private UIButton _metronomeButton;
    private UIButton _bgAudioButton;
    
    //cycleSettingPanel
    private GameObject _cycleSettingPanel;
    private Toggle _cycleEnableToggle;
    private NumberInput _cycleStartNumberInput;
    private NumberInput _cycleEndNumberInput;
    
    //
    private GameObject _playTrackTextObj;
    private GameObject _playTrackTipsTextObj;
    private GameObject _playTrackButtonObj;
    private GameObject _playTrackLeftImageObj;
    private GameObject _playTrackRightImageObj;

    //游戏模式
    private GameMode _curGameMode;
    /// <summary>
    /// Total stave time in seconds, cached together with its formatted text by updateTopTimeText.
    /// Zero means it has not been read yet, so it is fetched again on each call until the stave
    /// reports a non-zero total.
    /// </summary>
    private float staveDuration;
    private string staveDurationStr;
    internal bool videoIsExists;
    internal bool hasBgAudio;

    /// <summary>
    /// isVideoRecordEnable means the native video process and preview texture exist.
    /// isVideoRecording means a capture file is open, possibly paused. createVideoProcess sets the
    /// first and clears the second, and stopVideoProcess clears both.
    /// </summary>
    private bool isVideoRecordEnable;
    private bool isVideoRecording;
    private bool isExpand;

    private bool isPlaying;
    private bool isGameOver;

    /// <summary>
    /// Horizontal scroll fraction of the stave. onStaveScrollCallback writes it (clamped at 0),
    /// Pause writes it from the stave, and Reset sets it to 0. Play compares it against 0.0001f to
    /// choose between starting from time 0 and resuming.
    /// </summary>
    private float playingProgress;
    private float playingTime;
    
    /// <summary>
    /// These recording fields are static, as are the preview nodes and texture above, because the
    /// native frame callback updateCallBack is static and must reach the preview without an
    /// instance. recordFileId is the millisecond timestamp used as the capture file name.
    /// </summary>
    private static string recordFileId;
    private static string recordFileDirectory;
    private static string wavFilePath;
    private static string mp3FilePath;
    
    public static string bgtPath;
    private string lessonId;
    
    //-----练习模式专用数据------
    private bool isombine = false; //掌握度
    private int[] ruleArr;
    /// <summary>
    /// lockMode and practicePassed are passed to the branch-back callback in OnBackButtonClick, as
    /// lockMode &gt; 0 and as is.
    /// </summary>
    private int lockMode;
    private int passTimes;
    private int passLevel;
    private bool practicePassed = false; //成曲播放是否获取练习资格
    private string _titleStr;
    public string _videoUrl;
    public string _bgtName;
    private string _bgtPath;
    private string _recordVideoPath;
    
	private string id;

    private BIT.BITResource _curBITResource;

	private AIDelegate.StavePracticeResultCallback resultCallback;
	private AIDelegate.StavePracticeApiCallback apiDataCallback;

    /// <summary>
    /// goNextPractice runs when the result panel closes and bInTransfer is set. retryPractice plays
    /// the same role for the play-again button.
    /// </summary>
    private System.Action goNextPractice; //跳转下一练习

    private System.Action retryPractice; //重玩练习

    //结果提示模态显示回调
    private System.Action onResultPanelShow;
    
    //整体的点击识别 
    Button m_clickViewBtn;

    //--------videoAnochor-------
    public bool isVideoAnchorGame = false;
    public bool isVideoAnchorGameHasPractice = false;
    //--------videoAnochor-------

    //------child game-------
    internal float videoOffsetTime { get; set; } // 子游戏视频偏移量
    //------child game-------

    //--------双视频-------
    DisplayUGUI _displayUgui;
    /// <summary>
    /// The two players alternate. _displayUgui shows one while the other is paused and preloaded
    /// with the next measure's clip, so a measure change only swaps which player is displayed.
    /// </summary>
    MediaPlayer _mediaPlayer1;
    MediaPlayer _mediaPlayer2;

    GameObject video_ImgDivideLine;
    GameObject chordImgContentObj1;
    GameObject chordImgContentObj2;
    Image chordImage1;
    Image chordImage2;
    /// <summary>
    /// Leading measures that have no entry in the rhythm clip array. Per-measure lookups subtract
    /// it, so with a value of 1, measure 3 reads clip entry 2.
    /// </summary>
    int head_empty_measure_num = 0;//留白空小节数量
    //--------end-------

    float _anchorVideoSpeed = 1f;
    
    /// <summary>
    /// 0 or 1: which of the first two tracks is active. It drives the two indicator images and is
    /// passed on to the vertical stave scene.
    /// </summary>
    private int playTrackType = 0;
    
    private bool isPaused = false; //暂停标记  用于switchVideoLine

    /// <summary>
    /// History of anchor events already fired: each list entry is a dictionary from one anchor time
    /// to the modes run at that time. CheckVideoAnchorEventIsRpeat reads and extends it, and
    /// ClearVideoAnchorEventArr empties it on start, reset and new data.
    /// </summary>
    private List<Dictionary<float, List<VideoAnchorEventMode>>> videoEventTimesArr = new List<Dictionary<float, List<VideoAnchorEventMode>>>(); //右上角按钮队列
    ScreenOrientation lastOrientation;
    
    private void OnEnable()
    {
        // Paired with the unsubscribe in OnDisable, so a disabled or hidden screen stops reacting
        // to the device's play button.
        BLEHelper.instance.onDevicePlayButtonPressed += OnDevicePlayButtonPressed;
    }

    private void DelayCheckAudio()
    {
        // Runs one second after SetData, and only when there is no video. At 80% system volume or
        // more it opens TipTimePanel through Lua with time 2, the volume warning text and no end
        // action.
        float curVol = NativeBridgeHelper.getCurrentVolumePercent();
        if (curVol >= 0.8f)
        {
            var luaEnv = U3dSingleton<LuaManager>.Instance.GetLuaEnv();
            var luaParam = luaEnv.NewTable();
            luaParam.Set<string, int>("time", 2);
            luaParam.Set<string, string>("tipStr", ApplicationData.AppVolumeTooLarger);
            luaParam.Set<string, LuaFunction>("endAct", null);
            Singleton<PanelManager>.Instance.ShowView("TipTimePanel", transform.gameObject.transform,
                                                      luaParam);
        }
    }
    private void OnDisable()
    {
        // Cancels a still-pending volume check, so it cannot fire after the screen has been
        // disabled.
        if (IsInvoking("DelayCheckAudio")) 
        {
            CancelInvoke("DelayCheckAudio");
        }  
        
        BLEHelper.instance.onDevicePlayButtonPressed -= OnDevicePlayButtonPressed;

        // Page tracking ends only outside a branch timeline, matching GoStart, which only begins
        // it there.
        if(!inBranchTimeline)
            GA.PageEnd("四线谱页");
    }

    private void OnDevicePlayButtonPressed()
    {
        // Toggles on the stored isPlaying flag, which Play and Pause keep up to date.
        if (isPlaying)
        {
            this.Pause();
        }
        else
        {
            this.Play();
        }
    }

    public void InitUI(GRhythm1014_StavePracticeScene employer)
    { 
        this.employer = employer;

		BLEHelper.instance.TurnAllLight(false);
        _initUI();

        // The stave layer is created once and reused on later InitUI calls. The listener resets
        // below keep reuse from stacking duplicate handlers.
        if(_staveLayer == null)
        {
            _staveLayer = CCStaveLayer1014.Create(this);
        }
        
        _staveLayer.gameObject.SetActive(true);
        _staveLayer.enableSelectBeat = true;

        _staveLayer.gameObject.setParent(_staveContentNode);
        _staveLayer.transform.localPosition = Vector3.forward * 2;
        _staveLayer.initAudioWarp();
        // End and scroll callbacks are registered here. Score and game-over handlers go through
        // UnityEvents below.
        _staveLayer.registerEndCallback(onStaveEndCallBack);
        _staveLayer.registerScrollCallback(onStaveScrollCallback);

        // RemoveAllListeners before AddListener, so repeated InitUI calls leave exactly one
        // handler each.
        _staveLayer.onGameScoreChanged.RemoveAllListeners();
        _staveLayer.onGameScoreChanged.AddListener(onStaveGameScoreChanged);

        _staveLayer.onStaveGameOverEvent.RemoveAllListeners();
        _staveLayer.onStaveGameOverEvent.AddListener(onStaveGameOver);
    }

    public void SetData(U3dHotfix.IGames.GRhythm1014_InitData initData, CCStaveLayer1014.OnStaveGameOverEvent onGameOverEvent)
    {
        this.initData = initData;

        // Replaces the event object that InitUI filled. onStaveGameOver stays attached only if the
        // caller's event object carries it.
        _staveLayer.onStaveGameOverEvent = onGameOverEvent;

        head_empty_measure_num = initData.data_rhythmPlay.head_empty_measure_num;
        
        //--------- 初始化对象 start -----------
        GRhythm1014_RhythmPlaySing._instance = null;
        hasMultipleVideo = false;
        isEmptyOfPreMeasure = false;
        isFirstPlay = true;
        
        var scoreId = initData.id;
        Singleton<ResultData>.Instance.scoreId = scoreId;
        Singleton<ResultData>.Instance.staveName = initData.name;
        Singleton<ResultData>.Instance.singer = null;
        Singleton<ResultData>.Instance.thumb = null;
        Singleton<PlayData>.Instance.bgt_src = null;
        Singleton<StavePracticeData>.Instance.jsonNode = null;
        Singleton<StavePracticeData>.Instance.scoreId = scoreId;
        Singleton<StavePracticeData>.Instance.scoreName = null;
        Singleton<StavePracticeData>.Instance.diff = 0;
        Singleton<StavePracticeData>.Instance.bgt_url = null;
        // The mp3 is registered only when the rhythm data asks for background audio and a URL
        // exists. SetStave later checks the file on disk to decide hasBgAudio.
        if (initData.data_rhythmPlay.is_play_bg_audio && !string.IsNullOrEmpty(initData.bgt_mp3_url))
        {
            Singleton<StavePracticeData>.Instance.mp3_url1 = U3dComm.CUrlPathUtil.URLToPath(initData.bgt_mp3_url);
        }
        else
        {
            Singleton<StavePracticeData>.Instance.mp3_url1 = null;
        }
        Singleton<StavePracticeData>.Instance.mp3_url2 = null;
        Singleton<StavePracticeData>.Instance.video_url = initData.bgt_video_url;
        Singleton<StavePracticeData>.Instance.cover_url = null;
        Singleton<PlayData>.Instance.type = 1;
        Singleton<PlayData>.Instance.id = scoreId;
        Singleton<PlayData>.Instance.title = initData.name;
        Singleton<PlayData>.Instance.diff = Singleton<StavePracticeData>.Instance.diff;
        Singleton<PlayData>.Instance.tempo = 0;
        Singleton<PlayData>.Instance.beats_count = 0;
        Singleton<PlayData>.Instance.instrument = 0;
        //--------- 初始化对象 end -----------

        _bgtName = initData.name;
        _bgtPath = initData.bgt_ms_url;

        // SetStave runs before SetVideoAnchorData, so the isVideoAnchorGame check at its end sees
        // the value from before this call.
        SetStave();
        SetVideoAnchorData();

        // Data shorter than 10 characters counts as no double-video data; for example "[[],[]]" (7
        // characters) falls back to the single video. The video path must be set up before
        // GoStart, because GoStart reaches Reset through changeGameMode, and Reset reads
        // hasMultipleVideo and re-parses the JSON.
        if (string.IsNullOrEmpty(initData.multiple_videos_data) || initData.multiple_videos_data.Length < 10 )
        {
            initVideo(Singleton<StavePracticeData>.Instance.video_url);
        }else{
            initMultipleVideo();
        }

        // The full-screen tap overlay is shown only when the data enables it. Each tap calls
        // AudioLibRhythm.ClickScreenRecognize.
        m_clickViewBtn.gameObject.SetActive(initData.data_rhythmPlay.is_click_screen_recognize);
        GoStart();
        if (initData.enterType == U3dHotfix.IGames.IGInitData.EnterType.subsection)
        {
            // In subsection entry, a multi-track score whose lyrics track is not track 0 gets that
            // track switched on.
            if (_staveLayer.musicScoreRender.trackNum > 1 && _staveLayer.musicScoreRender.lyricsTrackIndex != 0)
            {
                _staveLayer.SetIsTurnOnTrack(true,_staveLayer.musicScoreRender.lyricsTrackIndex);
            }

            int[] instrumentArr = _staveLayer.bgtInfor.Value.instrumentArr;
            int instrumentArrLength = instrumentArr.Length;
            int trackNumIndex = 0;
            // When a second instrument exists and its code lies in 72..75,
            // MidiPlayer.midi_changeTrackInstrument(1, 0, 0) is called.
            if (instrumentArrLength > 1 && instrumentArr[1] >= 72 && instrumentArr[1] <= 75)
            {
                MidiPlayer.midi_changeTrackInstrument(1, trackNumIndex, 0);
            }

            // With no notation track in the data (see SetStave), MIDI track 1 is switched off.
            if (_staveLayer._hiddenJianpu)
            {
                MidiPlayer.turnOffTrack(1, -1);
            }
        }
        if (initData.enterType == U3dHotfix.IGames.IGInitData.EnterType.subsection ||
            !videoIsExists)
        {
            // Speed-segment buttons are wired only in subsection mode or without a video file.
            // Play and SetIsShow use the same condition to show and hide them.
            U3dHotfix.IGames.PartIGameBtn.GetPartIGameBtn().SetSpeedSegementCallback(OnSpeedSegementClickCallback);
        }
        //视频不存在时 检查音量是否过大
        if (!videoIsExists)
        {
            Invoke("DelayCheckAudio", 1f);
        }
        
    }

    /// <summary>
    /// Speed-segment tap: pause through the manager, click sound, wait 0.3 s, reset, change the
    /// low-speed data, then resume through the manager. The type maps to lowSpeedIndex in reverse:
    /// type 2 gives 0, type 0 gives 2, type 1 gives 1. For example, type 0 picks low_speed_arr[0],
    /// stores index 2 and turns CBeatData0.isLowSpeedMode on; type 2 turns it off.
    /// </summary>
    private void OnSpeedSegementClickCallback(int type)
    {
        employer.employer.BranchSendEventToManageObj("tag_NeedPause", "isPlay",false);
        U3dSingleton<AudioManager>.Instance.PlayOpenSound();
        U3dUtils.CDelay.Delay(0.3f, false).onCallback = delegate(U3dUtils.CDelay delay) { 
            // 如果gameobject被删除 直接跳出回调
            if (gameObject == null)
            {
                return;
            }
            // Reset runs before the speed fields change, so progress, anchor history and any
            // capture are cleared first.
            Reset();
            var speed = judgeRhythm.lsData.data.low_speed_arr[type];
            judgeRhythm.lsData.lowSpeedIndex_last = type;
            judgeRhythm.lsData.lowSpeed = speed;
            // Sets originMeasureIndex to the end position of the last check window. With no error
            // return there are no check windows.
            if (judgeRhythm.checkDataArr != null)
            {
                judgeRhythm.lsData.para.originMeasureIndex = judgeRhythm.checkDataArr[judgeRhythm.checkDataArr.Length - 1].checkEndPos;
            }
            if (type == 2)
            {
                judgeRhythm.lsData.lowSpeedIndex = 0;
            }
            else if (type == 0)
            {
                judgeRhythm.lsData.lowSpeedIndex = 2;
            }
            else
            {
                judgeRhythm.lsData.lowSpeedIndex = 1;
            }
            CBeatData0.isLowSpeedMode = judgeRhythm.lsData.lowSpeedIndex != 0;
            // A voice guide that is playing with an end callback is stopped and its callback
            // dropped, so its end action does not fire after the speed change.
            if (Singleton<VoiceGuideManager>.Instance.endAudioEventCallback != null && VoiceGuideManager.IsPlaying())
            {
                Singleton<VoiceGuideManager>.Instance.endAudioEventCallback = null;
                VoiceGuideManager.Stop();
            }
            employer.employer.BranchSendEventToManageObj("tag_NeedPause", "isPlay",true);
        };
    }

    /// <summary>
    /// Decides whether this is a video-anchor lesson and, if so, clears the stave's practice range
    /// and highlights, empties the event history and parses the three anchor tables that
    /// OnVideoAnchorEvent scans on each progress tick. A table whose string is empty keeps its
    /// previous contents. isVideoAnchorGameHasPractice is only ever set to true in this class.
    /// </summary>
    private void SetVideoAnchorData()
    {
        isVideoAnchorGame = GetIsVideoAnchorGame();
        if (isVideoAnchorGame)
        {
            if (_staveLayer != null)
            {
                _staveLayer.ClearPracticeMeasureIndex();
                _staveLayer.ClearAllHighlightBeats();
            }

            ClearVideoAnchorEventArr();
            if (!string.IsNullOrEmpty(initData.data_rhythmPlay.duration_skip_index))
            {
                durationSkipIndexArr = SimpleJSON.JSON.Parse(initData.data_rhythmPlay.duration_skip_index).AsArray;
            }
            if (!string.IsNullOrEmpty(initData.data_rhythmPlay.duration_play_index))
            {
                durationPlayIndexArr = SimpleJSON.JSON.Parse(initData.data_rhythmPlay.duration_play_index).AsArray;
                if (durationPlayIndexArr != null)
                {
                    for (var i = 0; i < durationPlayIndexArr.Count; i++)
                    {
                        SimpleJSON.JSONNode info = durationPlayIndexArr[i];
                        // A single play entry with need_practise equal to 1 is enough to mark the
                        // lesson as having a countdown practice.
                        var need_practise = info["need_practise"].AsInt;
                        if (need_practise == 1)
                        {
                            isVideoAnchorGameHasPractice = true;
                            break;
                        }
                    }
                }
            }
            if (!string.IsNullOrEmpty(initData.data_rhythmPlay.duration_highlight_index))
            {
                durationHighlightIndexArr = SimpleJSON.JSON.Parse(initData.data_rhythmPlay.duration_highlight_index).AsArray;
            }
        }
    }

    /// <summary>
    /// Resolves every child node by name path and hooks the listeners. Later methods assume all
    /// these lookups succeeded. Because the recording preview fields are static, calling this on
    /// another instance rebinds them to that instance's nodes.
    /// </summary>
    private void _initUI()
    {
        Singleton<BITSpriteSet>.Instance.setOnParent(this.gameObject);
        
        _vipVideoNode = this.gameObject.getChildByName("vipVideoNode");
        
        _staveContentNode = this.gameObject.getChildByName("staveContentNode");
        _videoRecordDisplayBg = this.gameObject.getChildByName("videoRecordDisplayBg");
        _videoRecordDispalyNode = this.gameObject.getChildByName("videoRecordDispalyNode");
        _videoRecordDot = _videoRecordDispalyNode.getChildByName("Dot");
        _videoRecordDispalyImage = _videoRecordDispalyNode.GetComponent<RawImage>();
        _videoRecordDisplayBgImage = _videoRecordDisplayBg.GetComponent<RawImage>();
        
        _controlContentNode = this.gameObject.getChildByName("controlContentNode");
        
        _scoreContentNode = this.gameObject.getChildByName("scoreContentNode");
        _playButtonNode = this.gameObject.getChildByName("playButton");
        _playButtonNode.gameObject.SetActive(false);
        
        _scoreText = _scoreContentNode.getChildByName("scoreText").GetComponent<Text>();

        _recordTimeNode = this.gameObject.getChildByName("recordTimeNode");
        _recordTimeText = _recordTimeNode.getChildByName("Text").GetComponent<Text>();
        
        _topContentNode = _controlContentNode.getChildByName("topContentNode");
        _titleText = _topContentNode.getChildByName("titleText").GetComponent<Text>();

        // right
        _videoGameButtonObj = _topContentNode.getChildByName("buttons/videoRecordButton");
        _modeChangeButtonObj = _topContentNode.getChildByName("buttons/modeChangeButton");
        _cycleGameButtonObj = _topContentNode.getChildByName("buttons/cycleButton");
        _moreGameButtonObj = _topContentNode.getChildByName("buttons/moreButton");
        _bluetoothGameButtonObj = _topContentNode.getChildByName("buttons/bluetoothButton");
        _expandGameButtonObj = _topContentNode.getChildByName("buttons/expandButton");
        
        _expandButton = _expandGameButtonObj.GetComponent<UIButton>();
        _videoRecordButton = _videoGameButtonObj.GetComponent<UIButton>();
        _moreButton = _moreGameButtonObj.GetComponent<UIButton>();
        _modeChangeButton = _modeChangeButtonObj.GetComponent<UIButton>();
        _cycleButton = _cycleGameButtonObj.GetComponent<UIButton>();
        //--------
        GameObject _bottomContentNode = _controlContentNode.getChildByName("settingContentNode");
        
        //mode settingPanel
        _modeSettingPanel = _bottomContentNode.getChildByName("modeSettingPanel");
        _passTipsPanel = _modeSettingPanel.getChildByName("passTipsPanel");
        _modeLianxiButton = _modeSettingPanel.getChildByName("lianxiButton").GetComponent<UIButton>();
        _modeScoreButton  = _modeSettingPanel.getChildByName("scoreButton").GetComponent<UIButton>();
        _modeListenButton = _modeSettingPanel.getChildByName("listenButton").GetComponent<UIButton>();
        // Starts on the practice button. GoStart then moves the highlight to the score button.
        _lastModeButton = _modeLianxiButton;

        //moreSettingPanel
        _moreSettingPanel = _bottomContentNode.getChildByName("moreSettingPanel");
        _speedSlider = _moreSettingPanel.getChildByName("speedSlider").GetComponent<Slider>();
        _metronomeButton = _moreSettingPanel.getChildByName("metronomeButton").GetComponent<UIButton>();
        _bgAudioButton = _moreSettingPanel.getChildByName("bgAudioButton").GetComponent<UIButton>();
        _trackDropdownObj = _moreSettingPanel.getChildByName("trackListDown");
        _playTrackTextObj = _moreSettingPanel.getChildByName("playTrackText");
        _playTrackTipsTextObj = _moreSettingPanel.getChildByName("text5");
        _playTrackButtonObj = _moreSettingPanel.getChildByName("playTrackButton");
        _playTrackLeftImageObj = _playTrackButtonObj.getChildByName("leftImage");
        _playTrackRightImageObj = _playTrackButtonObj.getChildByName("rightImage");
        
        _playTrackButtonObj.GetComponent<Button>().onClick.AddListener(OnPlayTrackClick);

        //cycleSettingPanel
        _cycleSettingPanel = _bottomContentNode.getChildByName("cycleSettingPanel");
        _cycleEnableToggle = _cycleSettingPanel.getChildByName("cycleToggle").GetComponent<Toggle>();
        _cycleStartNumberInput = _cycleSettingPanel.getChildByName("cycleStartNumberInput").GetComponent<NumberInput>();
        _cycleEndNumberInput = _cycleSettingPanel.getChildByName("cycleEndNumberInput").GetComponent<NumberInput>();
        
        m_clickViewBtn = U3dUtils.UITools.GetControl<Button>(transform, "m_clickView");
        

        m_videoPlayer = gameObject.getChildByName("m_videoPlayer");

        // Wraps the child video object. On reaching its end the player uses
        // CSVideoPlayer.PalyEnd.PalyEnd.
        videoPlayer = CSVideoPlayer.GetObj(m_videoPlayer);
        videoPlayer.para.palyEnd = CSVideoPlayer.PalyEnd.PalyEnd;
        // Speed changes apply on pointer release only. Pointer down merely warns when the slider
        // is locked.
        EventTriggerListener.Get(_speedSlider.gameObject).onPointerUp = OnSpeedSliderPointUp;
        EventTriggerListener.Get(_speedSlider.gameObject).onPointerDown = OnSpeedSliderPointDown;
        EventTriggerListener.Get(_cycleGameButtonObj).onClick = OnCycleButtonObjClick;

        // The dropdown starts hidden. Tapping the play-track label toggles it, and a picked option
        // index is passed directly to ChangeTrack as the track index.
        if (_trackDropdownObj != null)
        {
            _trackDropdownObj.SetActive(false);
            _trackDropdown = _trackDropdownObj.GetComponent<Dropdown>();
            _trackDropdown.onValueChanged.AddListener((value) => {
                _staveLayer.ChangeTrack(value);
            });

            EventTriggerListener.Get(_playTrackTextObj).onClick = OnHiddenTrackButtonObjClick;
        }

        m_clickViewBtn.onClick.AddListener(()=> { 
            Singleton<AudioLibRhythm>.Instance.ClickScreenRecognize();
        });
        // The double-video nodes live under the parent object, so they are resolved after the
        // local UI.
        initDoubleVideoUI();

    }
    
    /// <summary>
    /// Single-video setup: hides every double-video element, maps the URL to a local path and loads
    /// it only if that file exists, seeking to videoOffsetTime. Without a file the player is hidden
    /// and the expand button disabled, so the screen stays in the stave-only layout.
    /// </summary>
    private void initVideo(string videoUrl = null)
    {
        _displayUgui.gameObject.SetActive(false);
        _mediaPlayer2.gameObject.SetActive(false);
        chordImgContentObj1.SetActive(false);
        chordImgContentObj2.SetActive(false);
        video_ImgDivideLine.SetActive(false);

        if (!string.IsNullOrEmpty(videoUrl)) {
		    _videoUrl = U3dComm.CUrlPathUtil.URLToPath(videoUrl);
        }else{
            _videoUrl = "";
            videoIsExists = false;
        }

        // File.Exists returns false for an empty path, so a missing URL ends with videoIsExists
        // false.
        videoIsExists = System.IO.File.Exists(_videoUrl);
        if (videoIsExists)
        {
            m_videoPlayer.SetActive(true);
            videoPlayer.Load(_videoUrl, "", OnVideoEvent2, isVideoAnchorGame);
            videoPlayer.Seek(videoOffsetTime);
        }
        else
        {
            m_videoPlayer.SetActive(false);
            _expandButton.setDisable(true);
        }
    }
    
    /// <summary>
    /// Loads the score into the stave layer in Practice mode, builds the track dropdown, then
    /// decides background audio and the metronome.
    /// </summary>
    private void SetStave()
    {
        _staveLayer.clearAllTracks(); //重置

        string scoreKeyName = null; //客户端自定义的Filter的key
        // A custom filter key is passed only for customized scores that provide one. Otherwise
        // null is passed.
        if (initData.is_customization == 1 && !string.IsNullOrEmpty(initData.score_key))
        {
            scoreKeyName = initData.score_key;
        }
        
        //客户端生成的结构没有JianPu轨道索引为1的数据，这里加个隐藏参数（为 true 隐藏）
        _staveLayer._hiddenJianpu = initData.has_notation == 0;

        _staveLayer.InitData(_bgtName, _bgtPath, scoreKeyName);
        _staveLayer.setStaveShowStyle(StaveShowStyle.Expand);
        _staveLayer.setGameMode(GameMode.Practice);
        
        initTrackDropdown();//必须在轨道渲染完之后初始化Dropdown，不然Dropdown的初始化就会缺少轨道

        string mp3_1 = Singleton<StavePracticeData>.Instance.mp3_url1;
        string mp3_2 = Singleton<StavePracticeData>.Instance.mp3_url2;
        // Background audio is first looked for at the given local paths. Failing that, it is
        // looked for under persistentDataPath/audio/ with LessonUtil.getLastPath of each URL
        // appended. The paths that passed the check are the ones added as tracks.
        if (System.IO.File.Exists(mp3_1) || System.IO.File.Exists(mp3_2))
        {
            hasBgAudio = true;
        }
        else
        {
            mp3_1 = Application.persistentDataPath + "/audio/" + LessonUtil.getLastPath(Singleton<StavePracticeData>.Instance.mp3_url1);
            mp3_2 = Application.persistentDataPath + "/audio/" + LessonUtil.getLastPath(Singleton<StavePracticeData>.Instance.mp3_url2);

            if (System.IO.File.Exists(mp3_1) || System.IO.File.Exists(mp3_2))
            {
                hasBgAudio = true;
            }
        }
        
        if(hasBgAudio)
        {
            
            // Tracks are added only for VIP users or inside a branch timeline. Otherwise
            // background audio exists but stays off, with the button unselected.
            if (inBranchTimeline || Singleton<MyUserData>.Instance.userData.isVIP)
            {
                _staveLayer.addAudioTrackName(mp3_1, TrackAudioType.Accompanyment);
                _staveLayer.addAudioTrackName(mp3_2, TrackAudioType.GuitarTrack);

                _bgAudioButton.setSelected(true);
                _staveLayer.setBackAudioEnable(true);
            }
            else
            {
                _bgAudioButton.setSelected(false);
                _staveLayer.setBackAudioEnable(false);
            }
            // These button states are only visual. The metronome itself is switched by the block
            // below.
            _metronomeButton.setSelected(false);
        }
        else
        {
            _bgAudioButton.setDisable(true);
            _bgAudioButton.setSelected(false);
            _staveLayer.setBackAudioEnable(false);
            _metronomeButton.setSelected(true);
        }

        // Customized scores follow isOpenMetronome alone. Other scores also need is_play_bg_audio;
        // for example, a requested metronome without background audio stays off.
        if (initData.is_customization == 1)
        {
            if (initData.data_rhythmPlay.isOpenMetronome)
            {
                _staveLayer.turnOnMetronome();   
            }   
            else
            {
                _staveLayer.turnOffMetronome();
            }
        }
        else
        {
            if (initData.data_rhythmPlay.isOpenMetronome && initData.data_rhythmPlay.is_play_bg_audio)       
            {
                _staveLayer.turnOnMetronome(); 
            }
            else
            {
                _staveLayer.turnOffMetronome();
            }
        }
        

        _staveLayer.setRecognizeEnable(true);

        // Anchor lessons start without a practice range; play anchors set one later.
        if (isVideoAnchorGame)
        {
            _staveLayer.ClearPracticeMeasureIndex();
        }
    }
    
    private void initTrackDropdown()
    {
        if(_trackDropdownObj == null)
        {
            return;
        }

        //轨道切换的下拉选项
        int trackLength = _staveLayer.musicScoreRender.trackRenderArr.Length;
        List<Dropdown.OptionData> optionList = new List<Dropdown.OptionData>();
        for (int j = 0; j < trackLength; j++)
        {
            Dropdown.OptionData optionData = new Dropdown.OptionData();
            optionData.text = (j + 1).ToString() + "-" + _staveLayer.musicScoreRender.trackRenderArr[j].name;
            optionList.Add(optionData);
        }
        _trackDropdown.ClearOptions();
        _trackDropdown.AddOptions(optionList);
    }

    /// <summary>
    /// Prepares the first display. Anchor history is cleared. Outside a branch timeline it also
    /// sets lights, layout, play-track toggle, mode, page tracking and chord taps, then refreshes
    /// the title and time text.
    /// </summary>
    private void GoStart()
    {
        ClearVideoAnchorEventArr(); 
        if(!inBranchTimeline)
        {
            BLEHelper.instance.TurnOffAllLight();
            resetStaveAndVideoUI();

            initPlayTypeViewStatus();
            // changeGameMode ends in Reset, so GoStart leaves stave and video at the start.
            changeGameMode(GameMode.Practice);

            // The highlight moves to the score button while the mode set is Practice.
            _lastModeButton.setSelected(false);
            _lastModeButton = _modeScoreButton;
            _lastModeButton.setSelected(true);

            GA.Event("stave-100");
            GA.PageBegin("四线谱页");
            // Chord taps open the chord panel only while stopped.
            _staveLayer.onChordClickEvent = (infor)=> {
                if(!isPlaying && _chordAlertPanel)
                {
                    _chordAlertPanel.ShowChord( infor );
                }
            };

            _staveLayer.changeScrollViewSize();
        }
        
        _titleText.text = _titleStr;
        updateTopTimeText();
    }

    /// <summary>
    /// A single-track score, or a second track whose string count does not fit the instrument (4
    /// for ukulele, 6 for guitar), hides the toggle and shows the tip text. For a single track the
    /// right-hand image is left showing, while playTrackType is returned to 0.
    /// </summary>
    private void initPlayTypeViewStatus()
    {
        if (_staveLayer.musicScoreRender.trackNum == 1)
        {
            playTrackType = 1;
            changeButtonType();
            playTrackType = 0;
            _playTrackButtonObj.SetActive(false);
            _playTrackTipsTextObj.SetActive(true);
        }
        else if ((Singleton<ApplicationData>.Instance.instrumentType == InstrumentType.Ukulele && _staveLayer.musicScoreRender.trackRenderArr[1].stringNum != 4)
                 || (ApplicationData.isGuitarOrEGuitar() && _staveLayer.musicScoreRender.trackRenderArr[1].stringNum != 6))
        {
            playTrackType = 0;
            changeButtonType();

            _playTrackButtonObj.SetActive(false);
            _playTrackTipsTextObj.SetActive(true);
        }
        else
        {
            playTrackType = 0;
            changeButtonType();

            _playTrackTipsTextObj.SetActive(false);
        }
    }

    /// <summary>
    /// Switches between track 0 and track 1 and mirrors the choice in the two indicator images.
    /// </summary>
    private void OnPlayTrackClick()
    {
        if (playTrackType == 0)
        {
            _staveLayer.ChangeTrack(1);
            playTrackType = 1;
        }
        else
        {
            _staveLayer.ChangeTrack(0);
            playTrackType = 0;
        }
        changeButtonType();
    }

    private void changeButtonType()
    {
        _playTrackLeftImageObj.gameObject.SetActive(playTrackType == 0);
        _playTrackRightImageObj.gameObject.SetActive(playTrackType == 1);
    }

    //小屏的相关初始化都提取到这个方法
    private void resetStaveAndVideoUI()
    {
        // Setting isExpand to true first makes OnExpandButtonClick apply the large-video layout
        // (when a video exists) and leave isExpand false.
        isExpand = true;
        OnExpandButtonClick();
    }
    
    /// <summary>
    /// Clears the stave only outside a branch timeline. It also drops the result panel's close
    /// callback so the panel no longer calls back into this screen.
    /// </summary>
    public void Free()
    {
        Debug.Log("_____________stavePractice OnDestroy");
        if(!inBranchTimeline)
            _staveLayer.Clear();

        Singleton<ResultData>.Instance.onClosePanelCallback = null;
    }

    public void SetIsShow(bool isShow)
    {
        if (isShow) //开启的时候，还原播放的片段一些
        {
            // On show, the single video is played and then paused straight away, leaving it paused
            // at its position.
            if(this.videoIsExists) //有视频的情况
            {
                if (!hasMultipleVideo)
                {
                    //因为视频有自动播放，这里主动暂停
                    videoPlayer.Play();
                    videoPlayer.Pause();
                }
            }
        }
        else
        {
            // On hide, the speed-segment buttons are hidden under the same condition Play uses to
            // show them, and beat node status is cleared.
            if (initData.enterType == U3dHotfix.IGames.IGInitData.EnterType.subsection || 
                !videoIsExists)
            {
                employer.employer.BranchSendEventToManageObj("tag_setIsShowSpeedSegement", "isShow",false);
            }
             _staveLayer.clearBeatNodeStatus();
        }
    }

    /// <summary>
    /// Starts or resumes stave and video together. A finished game is reset first. An anchor speed
    /// other than 1 is pushed to both stave and video; otherwise the stave reapplies its low-speed
    /// setting.
    /// </summary>
    public void Play()
    {
        if (initData.enterType == U3dHotfix.IGames.IGInitData.EnterType.subsection ||
                !videoIsExists)
        {
            employer.employer.BranchSendEventToManageObj("tag_setIsShowSpeedSegement", "isShow",true);
        }
        if (_verticalModeButton != null)
        {
            _verticalModeButton.setVisible(false);
        }


        if (isGameOver)
        {
            Reset();
            isGameOver = false;
        }

        if (!Mathf.Approximately(_anchorVideoSpeed, 1f)) // 视频锚点课速度
        {
            _staveLayer.setSpeed(_anchorVideoSpeed);
            videoPlayer.SetSpeed(_anchorVideoSpeed);
        }
        else
        {
            _staveLayer.RefreshPalyLowSpeed();   
        }
        
        // Reset stores 0, not 0.0001f, so after Reset this test fails and the resume branch below
        // is used.
        if (playingProgress.Equals(0.0001f))
        {
            if (videoIsExists)
            {
                //------------------ 双视频 ------------------
                if (hasMultipleVideo)
                {
                    _displayUgui.CurrentMediaPlayer.Play();
                }
                else
                {
                    //------------------ 双视频end ------------------
                    videoPlayer.Play();
                    videoPlayer.Seek(0);
                    _staveLayer.CheckVideoIsMuteAudio();
                }
            }
            _staveLayer.Play(0);
        }
        else
        {
            if (videoIsExists)
            {
                //------------------ 双视频 ------------------
                if (hasMultipleVideo)
                {
                    _displayUgui.CurrentMediaPlayer.Play();
                }
                else
                {
                    //------------------ 双视频end ------------------
                    videoPlayer.Play();
                    _staveLayer.CheckVideoIsMuteAudio();
                }
            }
            // In anchor lessons the video resumes, but the stave resumes only while a play anchor
            // owns it. Otherwise the stave waits for the next anchor event.
            if (isVideoAnchorGame)
            {
                if (isVideoAnochorStavePlaying) _staveLayer.Play();
            }
            else
            {
                _staveLayer.Play();
            }
        }

        // Controls are hidden while playing; Pause shows them again.
        isPlaying = true;
        _resetTopButtonsStatus();
        _controlContentNode.SetActive(false);

    }

    /// <summary>
    /// Pauses whichever video is active and the stave, and stores stave progress for the next Play.
    /// isStop is true when called from the stave end callback, which ends the capture itself, so
    /// capture is not paused in that case.
    /// </summary>
    public void Pause(bool isStop = false)
    {
        _verticalModeButton.setVisible(false);

        //------------------ 双视频 ------------------
        if (hasMultipleVideo)
        {
            _displayUgui.CurrentMediaPlayer.Pause();
        }
        else
        {
            
            videoPlayer.Pause();
        }
        _staveLayer.Pause();
        playingProgress = _staveLayer.getPlayProgress();

        isPlaying = false;

        if (isVideoRecordEnable == true)
        {
            if (isStop == false)
            {
                pauseVideoCapture();             
            }
        }
        _controlContentNode.SetActive(true);
    }

    /// <summary>
    /// Recording teardown runs in this order: stop capture, delete the recorded file, then stop the
    /// native process, which also destroys the preview texture. All tracks are then turned off. In
    /// a branch timeline the stave is paused and hidden and this object deactivated.
    /// </summary>
    private void close()
    {
		BLEHelper.instance.TurnAllLight(false);

        if (isVideoRecordEnable == true)
        {
            _videoRecordDispalyNode.SetActive(false);
            _videoRecordDisplayBg.SetActive(false);

            _videoRecordButton.setSelected(false);
            if (isVideoRecording == true)
            {
                stopVideoCapture();
                deleteRecordVideoFile();
            }

            stopVideoProcess();
        }

        _staveLayer.TurnOffAllTrack();
        
        if (inBranchTimeline)
        {
            _staveLayer.BITPause(null, true);
            _staveLayer.Hidden();
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns stave and video to the start: clears anchor history, zeroes progress, seeks the
    /// single video to videoOffsetTime and resets the stave. In double-video mode it reopens the
    /// first clip or clips and the first chord pictures. If a clip file is missing it returns early
    /// and skips the lights, capture and score resets below.
    /// </summary>
    private void Reset()
    {
        ClearVideoAnchorEventArr();
        playingProgress = 0;

        videoPlayer.Seek(videoOffsetTime);
        _staveLayer.Reset();
        
        //------------------ 双视频 ------------------
        if (hasMultipleVideo)
        {
            //多视频情况要主动指向对应小节进行后续视频处理
            multipleArr = SimpleJSON.JSONNode.Parse(initData.multiple_videos_data).AsArray;
            var rhythmVideoArr = multipleArr[0].AsArray;
            string rhythmVideoUrl = "";

            // New-rhythm data plays one continuous clip in player 1 from the first play-index
            // time. The older layout uses one clip per measure, with player 2 preloaded for the
            // second measure.
            if (initData.is_new_rhythm)
            {
                rhythmVideoUrl = rhythmVideoArr[0]["rhythm_video_url"];
                if (rhythmVideoArr[0]["duration_play_index"] != null)
                {
                    // For example, a first duration_play_index video_duration of 1.5 parks the
                    // clip at 1.5 s.
                    time_repeatStart = rhythmVideoArr[0]["duration_play_index"][0]["video_duration"].AsFloat;
                }

                var videoPath = U3dComm.CUrlPathUtil.URLToPath(rhythmVideoUrl);
                if (!System.IO.File.Exists(videoPath))
                {
                    U3dUtils.SystemTipsUI.Toast("视频文件不存在，无法播放视频, path: " + videoPath);
                    UnityEngine.Debug.LogError("视频文件不存在，无法播放视频 , videoUrl="+ rhythmVideoUrl + "  videoPath="+ videoPath);
                    return;
                }
                _displayUgui.CurrentMediaPlayer = _mediaPlayer1;
                _displayUgui.CurrentMediaPlayer.Pause();
                MultipleVideoOpenMedia(_mediaPlayer1, videoPath);
                needShowPreview = true;
                SeekVideo(_mediaPlayer1, time_repeatStart);
                if (_mediaPlayer1.Control != null)
                {
                    _mediaPlayer1.Pause();
                }
                
                MuteAudio(_mediaPlayer1);
            }
            else
            {
                
                // An all-empty first measure uses the filler clip from [2], starting at 0.
                if (_staveLayer.measureDataArr[0].isAllEmpty)
                {
                    rhythmVideoUrl = multipleArr[2]["rhythm_video_url"];
                    time_repeatStart = 0;
                }
                else
                {
                    rhythmVideoUrl = rhythmVideoArr[0]["rhythm_video_url"];
                    if (rhythmVideoArr[0]["duration_play_index"] != null)
                    {
                        time_repeatStart = rhythmVideoArr[0]["duration_play_index"][0]["video_duration"].AsFloat;
                    }
                }

                var videoPath = U3dComm.CUrlPathUtil.URLToPath(rhythmVideoUrl);
                if (!System.IO.File.Exists(videoPath))
                {
                    U3dUtils.SystemTipsUI.Toast("视频文件不存在，无法播放视频, path: " + videoPath);
                    UnityEngine.Debug.LogError("视频文件不存在，无法播放视频 , videoUrl="+ rhythmVideoUrl + "  videoPath="+ videoPath);
                    return;
                }
                
                _displayUgui.CurrentMediaPlayer = _mediaPlayer1;
                MultipleVideoOpenMedia(_mediaPlayer1, videoPath);
                needShowPreview = true;
                SeekVideo(_mediaPlayer1, time_repeatStart);
                if (_mediaPlayer1.Control != null)
                {
                    _mediaPlayer1.Pause();
                }
                
                if (_mediaPlayer2.Control != null)
                {
                    _mediaPlayer2.Pause();
                }
                
                if (_staveLayer.measureDataArr[1].isAllEmpty)
                {
                    rhythmVideoUrl = multipleArr[2]["rhythm_video_url"];
                    time_repeatStart = 0;
                }
                else
                {
                    rhythmVideoUrl = rhythmVideoArr[1]["rhythm_video_url"];
                    if (rhythmVideoArr[1]["duration_play_index"] != null)
                    {
                        time_repeatStart = rhythmVideoArr[1]["duration_play_index"][0]["video_duration"].AsFloat;
                    }
                }

                videoPath = U3dComm.CUrlPathUtil.URLToPath(rhythmVideoUrl);
                if (!System.IO.File.Exists(videoPath))
                {
                    U3dUtils.SystemTipsUI.Toast("视频文件不存在，无法播放视频, path: " + videoPath);
                    UnityEngine.Debug.LogError("视频文件不存在，无法播放视频 , videoUrl="+ rhythmVideoUrl + "  videoPath="+ videoPath);
                    return;
                }

                // Player 2 is opened and seeked after a 10-frame delay.
                U3dUtils.CDelay.DelayFrame(10, false).onCallback = delegate(U3dUtils.CDelay delay) {
                    MultipleVideoOpenMedia(_mediaPlayer2, videoPath);
                    SeekVideo(_mediaPlayer2, time_repeatStart);
                };
                MuteAudio(_mediaPlayer1);
                MuteAudio(_mediaPlayer2);
            }
            
            
            // 这里判断和弦的显示

            var i = 0;
            // Finds the first measure with chords. The current chord is its first entry. The next
            // chord is its second entry, or, with only one entry, the first entry of the following
            // measure. For example, lists [], [C], [G, Am] give C then G.
            List<Dictionary<string, string>> curMeasureChordName = chordNameList[i];
            if (curMeasureChordName.Count == 0)
            {
                i++;
                for(var searchIndex = i; searchIndex<chordNameList.Count;searchIndex++)  
                {
                    i = searchIndex;
                    curMeasureChordName = chordNameList[searchIndex];
                    if (curMeasureChordName.Count > 0)
                    {
                        break;
                    }
                }
            }
            var chordImgUrl = "";
            var currChordName = "";
            var nextChordName = "";
            if (curMeasureChordName.Count > 0)
            {
                currChordName = curMeasureChordName[0]["chord_name"];
                if (curMeasureChordName.Count > 1)
                {
                    nextChordName = curMeasureChordName[1]["chord_name"];
                }
                else
                {
                    i++;
                    if (i < chordNameList.Count)
                    {
                        curMeasureChordName = chordNameList[i];
                        if (curMeasureChordName.Count > 0)
                        {
                            nextChordName = curMeasureChordName[0]["chord_name"];
                        }
                    }
                }
            }
            // MultipleLoadImg skips empty URLs, so a chord without a matching image entry leaves
            // the previous picture in place.
            chordImgUrl = MultipleVideo_GetChordImgUrl(currChordName);
            MultipleLoadImg(chordImgUrl, chordImage1);
            chordImgUrl = MultipleVideo_GetChordImgUrl(nextChordName);
            MultipleLoadImg(chordImgUrl, chordImage2);
            //------------------ 双视频end ------------------
        }
        BLEHelper.instance.TurnOffAllLight();
        // A reset discards any capture: it is stopped, its file deleted and the audio record file
        // reset.
        if (isVideoRecording)
        {
            stopVideoCapture();
            deleteRecordVideoFile();
            AudioProcess.resetWriteRecordFile();
        }

        updateTopTimeText();
        // Score is cleared after the mode-independent resets, for every reset path that reaches
        // here.
        Singleton<PlayData>.Instance.play_score = 0;
    }

    /// <summary>
    /// Applies the per-mode UI rules, pushes the mode to the stave, turns off recording and cycle
    /// selection, resets, and zeroes the per-run play data. The cycle button is enabled only in the
    /// two personal modes. Score mode also hides the cycle, mode, more and bluetooth buttons and
    /// toggles recording through OnVideoRecordButtonClick.
    /// </summary>
    private void changeGameMode(GameMode mode)
    {
        _curGameMode = mode;
        switch (mode)
        {
            case GameMode.PersonalOut:
                _recordTimeNode.SetActive(false);
                _scoreContentNode.SetActive(false);
                _videoRecordButton.setDisable(true);
                _cycleButton.setDisable(false);
                _speedSlider.interactable = true;
                break;
            case GameMode.Practice:
                // Practice and Score force speed 1 and lock the slider. The game_speed write at
                // the end picks that value up.
                _speedSlider.value = 1;
                _recordTimeNode.SetActive(false);
                _videoRecordButton.setDisable(false);
                _cycleButton.setDisable(true);
                _speedSlider.interactable = false;
                updateTopTimeText();
                break;
            case GameMode.Score:
                _speedSlider.value = 1;
                _recordTimeNode.SetActive(false);
                _videoRecordButton.setDisable(false);
                _cycleButton.setDisable(true);
                _speedSlider.interactable = false;
                _cycleGameButtonObj.SetActive(false);
                _modeChangeButtonObj.SetActive(false);
                _moreGameButtonObj.SetActive(false);
                _bluetoothGameButtonObj.SetActive(false);
                
                OnVideoRecordButtonClick();
                updateTopTimeText();
                break;
            case GameMode.PersonalIn:
                _recordTimeNode.SetActive(false);
                _scoreContentNode.SetActive(false);
                _videoRecordButton.setDisable(true);
                _cycleButton.setDisable(false);
                _speedSlider.interactable = true;
                break;
            case GameMode.Button:
                _recordTimeNode.SetActive(false);
                _scoreContentNode.SetActive(false);
                _videoRecordButton.setDisable(true);
                _cycleButton.setDisable(true);
                _speedSlider.interactable = false;
                break;
            case GameMode.Replay:
                _recordTimeNode.SetActive(false);
                _scoreContentNode.SetActive(false);
                _videoRecordButton.setDisable(true);
                break;
        }
        _modeChangeButton.setDisable(false);
        
        _staveLayer.setGameMode(mode);

        //切换模式的时候，非评分模式 录制状态，需要关掉
        if (mode != GameMode.Practice && _videoRecordButton != null && _videoRecordButton.isSelected)
        {
            OnVideoRecordButtonClick();
            _videoRecordButton.setSelected(false);
        }

        // Any active cycle range is cleared so the new mode starts without a loop.
        if (_cycleEnableToggle != null && _cycleEnableToggle.isOn)
        {
            _staveLayer.clearCycleSelect();
            _cycleEnableToggle.isOn = false;
        }
        
        Reset();

        Singleton<PlayData>.Instance.game_speed = _speedSlider.value;
        Singleton<PlayData>.Instance.play_score = 0;
        Singleton<PlayData>.Instance.play_duration = 0;
        Singleton<PlayData>.Instance.play_level = "";
    }

    private void updateTopTimeText()
    {
        // The total is read once and cached while non-zero. Both times are truncated to whole
        // seconds before formatting; for example, 65.9 s of 125.4 s formats 65 and 125.
        if (staveDuration == 0)
        {
            staveDuration = _staveLayer.totalTime;
            staveDurationStr = TimeUtil.secToMmSs((int)(staveDuration));
        }

        var currTime = _staveLayer.curPlayTime;
        // A new StringBuilder replaces the field's instance on each call.
        stringBuilder = new System.Text.StringBuilder();
        _recordTimeText.text = stringBuilder.Append(TimeUtil.secToMmSs((int)currTime)).Append(" / ").Append(staveDurationStr).ToString();
    }

    /// <summary>
    /// Single-player callback. Each progress tick passes the current video time to the anchor scan.
    /// When loading ends in an anchor lesson, the stave is ended.
    /// </summary>
    public void OnVideoEvent2(EVideoPlayerState state, string msg)
    {
        switch (state)
        {
            case EVideoPlayerState.PlayProger://逐帧检测视频锚点事件
                OnVideoAnchorEvent(videoPlayer.currTime());
                break;
            case EVideoPlayerState.PlayLoading_End:
                if (isVideoAnchorGame)
                {
                    _staveLayer.EndStavelayer();
                }
                break;
        }
    }

    /// <summary>
    /// Creates the native video process with type 1 and 25, registers the Android frame and finish
    /// callbacks, and starts it. The returned texture id is wrapped as a 1280x720 BGRA external
    /// texture shown in both preview images. The preview node is sized 355x200 at (20, -20).
    /// </summary>
    private void createVideoProcess()
    {
        Debug.Log("createVideoProcess");

        int type = 1; //1:上下颠倒 0:正常
        
        isVideoRecording = false;
        isVideoRecordEnable = true;
        int textureId = VideoProcess.create(type, 25);
        AndroidVideoProcessCallbackHandler frameAvaliableCallback = new AndroidVideoProcessCallbackHandler();
        frameAvaliableCallback.setOnFrameAvaliableDelegate(androidUpdateCallback);
        frameAvaliableCallback.setOnAndroidRecordFinish((b) =>
        {
            // The Android finish flag is forwarded as "1" or "0". The ?. skips the call when no
            // handler is set.
            NativeBridgeHelper.Instance.onAndroidRecordFinish?.Invoke(b? "1": "0");
        });
        VideoProcess.Android_setOnFrameAvaliableCallback(frameAvaliableCallback);
        VideoProcess.start();

        System.IntPtr texturePtr = (System.IntPtr)textureId;
        
        videoRecordTexture = Texture2D.CreateExternalTexture(1280,720, TextureFormat.BGRA32 , false, false, texturePtr);
        _videoRecordDispalyImage.texture = videoRecordTexture;
        _videoRecordDisplayBgImage.texture = videoRecordTexture;

        _videoRecordDispalyNode.setContentSize(new Vector2(355, 200));
        _videoRecordDispalyNode.setPosition(new Vector2(20f, -20f));

        isVideoRecordEnable = true;
    }

    /// <summary>
    /// Clears both flags and the preview textures before stopping and clearing the native process,
    /// then destroys the external texture. Nulling the static lets updateCallBack build a new one.
    /// </summary>
    private void stopVideoProcess()
    {
        Debug.Log("stopVideoProcess");

        isVideoRecording = false;
        isVideoRecordEnable = false;

        _videoRecordDispalyImage.texture = null;
        _videoRecordDisplayBgImage.texture = null;

        VideoProcess.stop();
        VideoProcess.clear();
        UnityEngine.GameObject.Destroy(videoRecordTexture);
        videoRecordTexture = null;
    }

    /// <summary>
    /// Unlike stopVideoProcess, this only calls VideoProcess.stop: it does not clear the process
    /// and leaves the flags and texture untouched.
    /// </summary>
    private void pauseVideoProcess()
    {
        Debug.Log("pauseVideoProcess");
        VideoProcess.stop();
    }

    private void resumeVideoProcess()
    {
        Debug.Log("resumeVideoProcess");
        VideoProcess.resume();
    }

    /// <summary>
    /// Native frame callback. It must be static for AOT marshaling, which is why the preview
    /// texture and images are static fields. On Metal, with a texture already created, it re-points
    /// that texture at the new native pointer. In every other case it creates a new 1280x720
    /// external texture and assigns it to both previews. Exceptions are logged so they do not reach
    /// native code.
    /// </summary>
    [AOT.MonoPInvokeCallback(typeof(VideoProcessUpdateCallback))]
    private static void updateCallBack(System.IntPtr texPtr, int flag)
    {
        try
        {
            if (videoRecordTexture != null && SystemInfo.graphicsDeviceType == UnityEngine.Rendering.GraphicsDeviceType.Metal)
            {
                videoRecordTexture.UpdateExternalTexture(texPtr);
            }
            else
            {
                Debug.Log("TextureId Update Create is " + texPtr);
                videoRecordTexture = Texture2D.CreateExternalTexture(1280,720, TextureFormat.BGRA32 , false, false, texPtr);
                _videoRecordDispalyImage.texture = videoRecordTexture;
                _videoRecordDisplayBgImage.texture = videoRecordTexture;
            }
        }
        catch (System.Exception e)
        {
            CSUtils.CLog.Ex("", "c回调.程序处理出错", e);
        }
    }

    private void androidUpdateCallback()
    {
        // Tells Unity its cached GL state may have changed, since native code renders on the same
        // context.
        GL.InvalidateState();
    }

    /// <summary>
    /// Resumes a paused capture into the same file, or starts a new one at
    /// persistentDataPath/VideoRecord/&lt;UID&gt;/&lt;milliseconds&gt;.mp4, creating the folder if
    /// needed. In both cases the record dot then fades between full and zero alpha over 1 s in an
    /// endless yoyo loop.
    /// </summary>
    private void startVideoCapture()
    {
        if (isVideoRecording)
        {
            VideoProcess.resumeCapture();
            Debug.Log("videoProcessResumeCapture: " + _recordVideoPath);
        }
        else
        {
            recordFileId = TimeUtil.currentMillisecond().ToString();
            recordFileDirectory = Application.persistentDataPath + "/VideoRecord/" + Singleton<UserHelper>.Instance.UID + "/";
            if (!System.IO.Directory.Exists(recordFileDirectory))
            {
                System.IO.Directory.CreateDirectory(recordFileDirectory);
            }
            _recordVideoPath = recordFileDirectory + recordFileId + ".mp4";
            VideoProcess.startCaptureWithPath(_recordVideoPath);
            
            isVideoRecording = true;
            Debug.Log("startVideoCapture: " + _recordVideoPath);
        }

        _videoRecordDot.GetComponent<Image>().DOFade(0, 1).SetLoops(-1, LoopType.Yoyo).SetAutoKill(true);
    }

    /// <summary>
    /// Pauses capture only while a file is open. In every case the dot tween is killed with
    /// completion and the dot set back to solid red.
    /// </summary>
    private void pauseVideoCapture()
    {
        if (isVideoRecording)
        {
            Debug.Log("pauseVideoCapture");
            VideoProcess.pauseCapture();
        }
        _videoRecordDot.GetComponent<Image>().DOKill(true);
        _videoRecordDot.GetComponent<Image>().color = Color.red;
    }

    /// <summary>
    /// Ends capture and marks no file as open. Callers that discard the recording call
    /// deleteRecordVideoFile afterwards.
    /// </summary>
    private void stopVideoCapture()
    {
        Debug.Log("stopVideoCapture: " + _recordVideoPath);
        isVideoRecording = false;
        
        VideoProcess.endCapture();

        _videoRecordDot.GetComponent<Image>().DOKill(true);
        _videoRecordDot.GetComponent<Image>().color = Color.red;
    }

    private void deleteRecordVideoFile()
    {
        Debug.Log("deleteRecordVideoFile: " + _recordVideoPath);
        // _recordVideoPath keeps the last capture's path, so this deletes that file if it is still
        // there.
        if(System.IO.File.Exists(_recordVideoPath))
        {
            System.IO.File.Delete(_recordVideoPath);
        }
    }

    public void OnStaveVerticalClick()
    {
        // Requires login; otherwise it opens the login panel with a toast and stays here.
        if (!Singleton<UserHelper>.Instance.isLogin)
        {
            Singleton<PanelManager>.Instance.ShowPanel("LoginPanel", transform.parent);
            Singleton<PanelManager>.Instance.ShowToast(1, "登录后才可使用竖版曲谱哦～", transform.parent.gameObject);
            return;
        }

        U3dSingleton<AISceneManager>.Instance.BackScene();
        // Leaves this scene and opens the loader with a query such as
        // redirect=StaveVertical&scoreId=42&playTrackType=1, carrying the current track choice.
        U3dSingleton<AISceneManager>.Instance.Open("LoadResourceScene", "redirect=" + "StaveVertical" + "&scoreId=" + Singleton<StavePracticeData>.Instance.scoreId + "&playTrackType=" + playTrackType);
    }
    
    public void OnBackButtonClick(bool timelineClick = false)
    {
		BLEHelper.instance.TurnAllLight(false);
        
        // Same recording teardown as close: stop capture, delete the file, then stop the process.
        if (isVideoRecordEnable == true)
        {
            _videoRecordDispalyNode.SetActive(false);
            _videoRecordDisplayBg.SetActive(false);

            _videoRecordButton.setSelected(false);
            if (isVideoRecording == true)
            {
                stopVideoCapture();
                deleteRecordVideoFile();
            }

            stopVideoProcess();
        }

        if (inBranchTimeline)
        {
            _staveLayer.BITPause(null, true);
            _staveLayer.Hidden();
            this.gameObject.SetActive(false);

            // Reports lockMode > 0, practicePassed, whether the timeline triggered the back, and
            // 0.
            onBranchBackCallBack?.Invoke(lockMode > 0, practicePassed, timelineClick, 0);
        }
        else
        {
            // A one-shot PlayerPrefs flag returns to the MIDITest scene and is deleted so later
            // backs go to the previous scene.
            if (PlayerPrefs.GetInt("fromMIDITest") == 1)
            {
                PlayerPrefs.DeleteKey("fromMIDITest");
                AIMusic.AISceneManager.LoadScene("MIDITest");
            }
            else
            {
                U3dSingleton<AISceneManager>.Instance.BackScene();
            }
        }
    }

    /// <summary>
    /// Acts only inside a branch timeline, where it pauses the stave, hides this object and
    /// force-removes the result panel. Lights are switched off in every case.
    /// </summary>
    public void Hidden() 
    {
		BLEHelper.instance.TurnAllLight(false);
        if (inBranchTimeline)
        {
            _staveLayer.BITPause(null, true);
            this.gameObject.SetActive(false);
            Singleton<PanelManager>.Instance.ForceRemovePanel(resultPanelName, true);
        }
    }

    /// <summary>
    /// Closes open panels, pauses, then resets to the start. Playback does not resume until Play.
    /// </summary>
    public void OnReplayButtonClick()
    {
        _resetTopButtonsStatus();
        Pause();
        Reset();
        GA.Event("stave-101");
    }

    /// <summary>
    /// Toggles recording by the preview node's visibility. If it is hidden, the node is shown and
    /// the native process created. If it is shown, the previews are hidden, any open capture
    /// discarded and the process stopped. Expand is enabled when recording starts, and afterwards
    /// only if a video exists. It ends with Reset and the expanded layout, so toggling restarts the
    /// piece.
    /// </summary>
    public void OnVideoRecordButtonClick()
    {
        _resetTopButtonsStatus();
        if (!_videoRecordDispalyNode.activeSelf)
        {
            _videoRecordDispalyNode.SetActive(true);

            createVideoProcess();

            _expandButton.setDisable(false);
        }
        else
        {
            _videoRecordDispalyNode.SetActive(false);
            _videoRecordDisplayBg.SetActive(false);

            if (isVideoRecording == true)
            {
                stopVideoCapture();
                deleteRecordVideoFile();
            }

            stopVideoProcess();

            if (videoIsExists)
            {
                _expandButton.setDisable(false);
            }
            else
            {
                _expandButton.setDisable(true);
            }
        }
        
        Reset();
        resetStaveAndVideoUI();
    }

    public void OnModeChangeButtonClick()
    {
        _moreSettingPanel.SetActive(false);
        _cycleSettingPanel.SetActive(false);

        _moreButton.setSelected(false);
        _cycleButton.setSelected(false);

        // The mode panel opens when the mode button does not read as selected, and closes the
        // other two panels. Playback pauses either way.
        _modeSettingPanel.SetActive(!_modeChangeButton.isSelected);
        Pause();
        
        GA.Event("stave-102");
    }

    public void OnPassTipsOKButtonClick()
    {
        _passTipsPanel.SetActive(false);
        Play();
    }

    public void OnCycleButtonClick()
    {
        _moreSettingPanel.SetActive(false);
        _modeSettingPanel.SetActive(false);

        _moreButton.setSelected(false);
        _modeChangeButton.setSelected(false);

        // Same open rule as the mode panel. When open, both measure inputs are capped at measure
        // count minus one; for example, 16 measures cap both at 15.
        _cycleSettingPanel.SetActive(!_cycleButton.isSelected);
        Pause();

        if (_cycleSettingPanel.activeSelf)
        {
            int measureLength = _staveLayer.getMeasureCount();
            _cycleStartNumberInput.maxNumber = measureLength - 1;
            _cycleEndNumberInput.maxNumber = measureLength - 1;
        }
        
        GA.Event("stave-103");
    }

    private void OnCycleButtonObjClick(GameObject obj,PointerEventData eventData)
    {
        // The cycle button is disabled in Practice, Score and Button modes; tapping it then shows
        // a warning instead.
        if (_cycleButton.isDisable)
        {
            Singleton<Tipsmanager>.Instance.ShowTips(TipType.Warn, gameObject, "评分模式不可开启重复，请切换到练习模式！");
        }
    }

    private void OnHiddenTrackButtonObjClick(GameObject obj,PointerEventData eventData)
    {
        _trackDropdownObj.SetActive(!_trackDropdownObj.activeSelf);
    }

    public void OnMoreSettingButtonClick()
    {
        _modeSettingPanel.SetActive(false);
        _cycleSettingPanel.SetActive(false);

        _modeChangeButton.setSelected(false);
        _cycleButton.setSelected(false);

        _moreSettingPanel.SetActive(!_moreButton.isSelected);
        Pause();
        
        GA.Event("stave-104");
    }

    public void OnTunerButtonClick()
    {
        _resetTopButtonsStatus();
        string str = Singleton<ApplicationData>.Instance.instrumentTypeString;
        // Opens the tuner through XLuaUtils after closing the setting panels.
        XLuaUtils.lua_OpenTuner(null, null, false, true);
        GA.Event("stave-105");
    }

    public void OnBluetoothButtonClick()
    {
        _resetTopButtonsStatus();
        Singleton<PanelManager>.Instance.ShowPanel("BluePanel", gameObject.transform);
    }

    /// <summary>
    /// Switches between the large-video layout (isExpand true with a video present: stave shrunk
    /// and video placed above it) and the small one (video 400x200 at the top left of the stave
    /// content, stave expanded), then inverts isExpand.
    /// </summary>
    public void OnExpandButtonClick()
    {
        _resetTopButtonsStatus();
        //调整视频及曲谱位置大小
        if (isExpand && videoIsExists)
        {
            Vector2 vedioSize = this.gameObject.getContentRectSize();
            _staveLayer.setStaveShowStyle(StaveShowStyle.Shrink);

            // 双视频
            if (hasMultipleVideo)
            {
                //双视频情况下
                var decW = ScreenResolution.m_currUIScreenSize.x / 2 - 5;
                var standardW = 960f;
                var standardH = 720f;
                var ImgH = decW / (standardW / standardH);
                var placeHeight = _staveLayer.gameObject.getContentRectSize().y - (ScreenResolution.m_currUIScreenSize.y - ImgH) + (40);
                if (PlatformUtil.isIpad())
                {
                    placeHeight = 40;
                }

                _displayUgui.gameObject.setContentSizeX(decW);
                _displayUgui.gameObject.setContentSizeY(ImgH);
                _displayUgui.gameObject.setPosition(new Vector3(0, placeHeight, 0));

                video_ImgDivideLine.setPositionX(0);
                video_ImgDivideLine.setPositionY(placeHeight);
                video_ImgDivideLine.setContentSizeY(ImgH);

                chordImgContentObj1.GetComponent<RectTransform>().sizeDelta = new Vector2(decW, ImgH);
                // Chord panels sit right of the video with a 10-unit gap, at x = decW + 10.
                chordImgContentObj1.setPosition(new Vector3(decW + 10, placeHeight, 0));
                chordImgContentObj2.GetComponent<RectTransform>().sizeDelta = new Vector2(decW, ImgH);
                chordImgContentObj2.setPosition(new Vector3(decW + 10, placeHeight, 0));
            }
            else
            {
                //单视频情况下
                m_videoPlayer.transform.SetSiblingIndex(0);
                m_videoPlayer.setAnchorsPoint(new Vector2(0.5f, 0));
                m_videoPlayer.setAnchorPoint(new Vector2(0.5f, 0));
                // The single video is bottom-anchored at y 300, 320 for guitar, or 400 on iPad
                // (the iPad check runs last, so it wins). It is full width and 720 high, or 750 on
                // iOS.
                var height = 300;
                if (ApplicationData.isGuitarOrEGuitar())
                {
                    height = 320;
                }
                if (PlatformUtil.isIpad())
                {
                    height = 400;
                }
                m_videoPlayer.setPosition(new Vector2(0, height));
                var ImgH = PlatformUtil.isIOS() ? 750 : 720;
                m_videoPlayer.setContentSize(new Vector2(vedioSize.x, ImgH));
            }
        }
        else
        {
            m_videoPlayer.setParent(_staveContentNode);
            m_videoPlayer.setAnchorsPoint(new Vector2(0, 1));
            m_videoPlayer.setAnchorPoint(new Vector2(0, 1));
            m_videoPlayer.setPosition(new Vector2(20, -20));
            m_videoPlayer.setContentSize(new Vector2(400, 200));
            _staveLayer.setStaveShowStyle(StaveShowStyle.Expand);
        }

        // With recording on, the preview stays top left in the large layout. In the small layout
        // it moves to x 400 beside the small video, or stays at x 20 without a video.
        if (isVideoRecordEnable == true)
        {
            if (isExpand == true)
            {
                _videoRecordDispalyNode.setPosition(new Vector2(20f, -20f));
                if (videoIsExists)
                {
                    _staveLayer.setStaveShowStyle(StaveShowStyle.Shrink);
                }
                else
                {
                    _staveLayer.setStaveShowStyle(StaveShowStyle.Expand);
                }
            }
            else
            {
                _videoRecordDisplayBg.SetActive(false);
                if (videoIsExists)
                {
                    _videoRecordDispalyNode.setPosition(new Vector2(400f, -20f));
                }
                else
                {
                    _videoRecordDispalyNode.setPosition(new Vector2(20f, -20f));
                }

                _staveLayer.setStaveShowStyle(StaveShowStyle.Expand);
            }
        }

        isExpand = !isExpand;
    }

    private void _resetTopButtonsStatus()
    {
        _moreSettingPanel.SetActive(false);
        _modeSettingPanel.SetActive(false);
        _cycleSettingPanel.SetActive(false);

        _modeChangeButton.setSelected(false);
        _moreButton.setSelected(false);
        _cycleButton.setSelected(false);
    }

    private void OnSpeedSliderPointUp(GameObject obj,PointerEventData eventData)
    {
        Debug.Log("OnSpeedSliderPointUp");

        // The value is read only on release, then stored both in the stave and in
        // PlayData.game_speed.
        float speed = _speedSlider.value;
        _staveLayer.setSpeed(speed);
        Debug.Log("setSpeed=" + speed);

        Singleton<PlayData>.Instance.game_speed = speed;
        GA.Event("stave-115");
    }

    private void OnSpeedSliderPointDown(GameObject obj,PointerEventData eventData)
    {
        if (!_speedSlider.interactable)
        {
            Singleton<Tipsmanager>.Instance.ShowTips(TipType.Warn, gameObject, "评分模式不可调速，请切换到练习模式！");
        }
    }

    public void OnMetronomeButtonClick()
    {
        // Acts on the state before the tap: selected means the metronome is on, so it is turned
        // off. PlayData stores the inverse of that state as the new setting.
        if (_metronomeButton.isSelected)
        {
            _staveLayer.turnOffMetronome();
            
            GA.Event("stave-118");
        }
        else
        {
            _staveLayer.turnOnMetronome();
            
            GA.Event("stave-119");
        }

        Singleton<PlayData>.Instance.game_metronome_on = !_metronomeButton.isSelected;
    }

    public void OnBgAudioButtonClick()
    {
        // Same rule as the metronome: selected before the tap means background audio goes off, and
        // PlayData stores the new setting.
        if (_bgAudioButton.isSelected)
        {
            _staveLayer.setBackAudioEnable(false);
            GA.Event("stave-116");
        }
        else
        {
            _staveLayer.setBackAudioEnable(true);
            GA.Event("stave-117");
        }

        Singleton<PlayData>.Instance.game_music_on = !_bgAudioButton.isSelected;
    }

    public void OnCycleEnableValueChanged(bool enable)
    {
        Debug.Log("OnCycleEnableValueChanged = "+enable);
        
        // Enabling sends the two inputs as the cycle range; disabling clears it.
        // PlayData.game_repeat_on records the choice either way.
        if (enable)
        {
            var from = _cycleStartNumberInput.GetNumer();
            var to = _cycleEndNumberInput.GetNumer();
            _staveLayer.setCycleSelectFromTo(from, to);
            GA.Event("stave-114");
        }
        else
        {
            _staveLayer.clearCycleSelect();
        }

        Singleton<PlayData>.Instance.game_repeat_on = enable;
    }

    public void OnCycleBeginNumberChanged(int num)
    {
        Debug.Log("OnCycleBeginNumberChanged = " + num);
        // Keeps end ≥ start. For example, raising the start to 8 while the end is 5 moves the end
        // to 8. An active cycle is then reapplied with the new range.
        if (_cycleEndNumberInput.GetNumer() < num)
        {
            _cycleEndNumberInput.SetNumber(num);
        }

        if (_cycleEnableToggle.isOn)
        {
            OnCycleEnableValueChanged(true);
        }
    }

    public void OnCycleEndNumberChanged(int num)
    {
        Debug.Log("OnCycleEndNumberChanged = " + num);
        // Mirror rule: lowering the end below the start pulls the start down to the end.
        if (_cycleStartNumberInput.GetNumer() > num)
        {
            _cycleStartNumberInput.SetNumber(num);
        }
        
        if (_cycleEnableToggle.isOn)
        {
            OnCycleEnableValueChanged(true);
        }
    }

    /// <summary>
    /// Double video positions the players by measure. Single video seeks to the given time, or asks
    /// the stave when the time is negative. The time is stored in videoOffsetTime, so later Reset
    /// calls seek back to it.
    /// </summary>
    public void SetVideoSeek(float videoOffsetTime = -1, int measureIndex = 0)
    {
        if (hasMultipleVideo)
        {
            setMultipleRhythmVideoWithMeasureIndex(measureIndex);
        }
        else
        {
            if (videoOffsetTime < 0)
            {
                videoOffsetTime = _staveLayer.GetVideoPlayTime();
            }

            this.videoOffsetTime = videoOffsetTime;
            Debug.Log("-------- videoSeek: " + videoOffsetTime);
            videoPlayer.Seek(videoOffsetTime);
        }
    }

    private void onStaveEndCallBack(BIT.IBITResourceObject resObject)
    {
        // At the end of the stave the game pauses with isStop true, and any open capture is ended
        // here rather than paused. The file stays in place.
        if (isPlaying)
        {
            Pause(true);
        }

        if (isVideoRecording)
        {
            stopVideoCapture();
        }
    }
    
    private void onStaveScrollCallback(BIT.IBITResourceObject resObject, float xPercent, float yPercent)
    {
        // Stores the clamped fraction and the matching video time: offset + total × fraction. For
        // example, offset 2 s, total 60 s and fraction 0.25 give 17 s.
        playingProgress = Mathf.Max(0, xPercent);
        float offsetTime = 0;
        float videoTime = videoOffsetTime;

        playingTime = videoTime + _staveLayer.totalTime * playingProgress + offsetTime;
    }

    private void onStaveGameScoreChanged(GameScore gameScore)
    {
        _scoreText.text = gameScore.curTotalScore.ToString();
    }

    /// <summary>
    /// Runs once per game: isGameOver blocks repeats until Play resets. Replay mode just leaves.
    /// Practice and Score compute early, later and perfect rates from statusExclusiveCountArr
    /// indices 0, 1 and 2 over involveCount, and hand them, with the four result callbacks, to
    /// ResultData.
    /// </summary>
    private void onStaveGameOver(GameScore gameScore)
    {
        if (isGameOver)
        {
            return;
        }

        isGameOver = true;
        if (_curGameMode == GameMode.Replay)
        {
            OnBackButtonClick();
        }
        else if (_curGameMode == GameMode.Practice || _curGameMode == GameMode.Score)
        {
            float later, early;
            float involve = gameScore.involveCount;
            // For example, involveCount 20 and counts [2, 3, 12] give early 0.1, later 0.15,
            // perfect 0.6, sum 0.85 and error rate 0.15. With involveCount 0 the float divisions
            // yield NaN or infinity rather than throwing.
            float perfect = gameScore.statusExclusiveCountArr[2] / involve;
            later = gameScore.statusExclusiveCountArr[1] / involve;
            early = gameScore.statusExclusiveCountArr[0] / involve;

            var percent = perfect + later + early;
            int levelIndex = 0;
            string level = GameScoreClass.CalGameLevel((percent), perfect, ref levelIndex);
            var score = (int)gameScore.curTotalScore;
            string str = string.Format("onStaveGameOver statusExclusiveCountArr.length={7}, score={6}, levelIndex={0},level={1}, perfect={2},later={3},early={4},totalCount={5}", levelIndex, level, perfect, later, early, involve, score, gameScore.statusExclusiveCountArr.Length);
            Debug.Log(str);
            
            Singleton<ResultData>.Instance.rankInt = -1;
            Singleton<ResultData>.Instance.total_time = _staveLayer.totalTime;
            Singleton<ResultData>.Instance.resultTypeInt = 1;
            Singleton<ResultData>.Instance.leve = levelIndex;
            Singleton<ResultData>.Instance.levelStr = level;
            Singleton<ResultData>.Instance.scoreInt = score;
            Singleton<ResultData>.Instance.playAgainButtonCallback = OnGameResultPlayAgainClick;
            Singleton<ResultData>.Instance.getHelpButtonCallback = OnGetHelpClick;
            Singleton<ResultData>.Instance.onClosePanelCallback = OnGameResultCloseClick;
            Singleton<ResultData>.Instance.sendTeacherButtonCallback = OnSubmitWorkClick;
            Singleton<ResultData>.Instance.earlyRateFloat = early;
            Singleton<ResultData>.Instance.laterRateFloat = later;
            Singleton<ResultData>.Instance.perfectRateFloat = perfect;
            Singleton<ResultData>.Instance.errorRateFloat = 1 - percent;
        }
    }

    private void OnSubmitWorkClick()
    {
        
    }

    private void OnGameResultCloseClick()
    {
        U3dSingleton<AudioManager>.Instance.PlaySoundEffect(AudioManager.SoundEffect.CLICK);

        // In a transfer flow it moves to the next practice. Otherwise it resumes the recording
        // process if one exists and tells a branch timeline that playback has stopped.
        if (bInTransfer == true)
        {
            goNextPractice?.Invoke();
        }
        else
        {
            if (isVideoRecordEnable == true)
            {
                resumeVideoProcess();
            }

            if (inBranchTimeline == true)
            {
                onBranchPlayStatesChange?.Invoke(false);
            }

            GA.Event("stave-121");
        }
    }

    private void OnGameResultPlayAgainClick()
    {
        U3dSingleton<AudioManager>.Instance.PlaySoundEffect(AudioManager.SoundEffect.CLICK);
        // Removes the result panel and resumes recording first. A transfer flow then hands off to
        // retryPractice; otherwise the game resets and plays again.
        Singleton<PanelManager>.Instance.ForceRemovePanel(resultPanelName, true);
        if (isVideoRecordEnable == true)
        {
            resumeVideoProcess();
        }

        if (bInTransfer == true)
        {
            retryPractice?.Invoke();
        }
        else
        {
            Reset();
            Play();

            if (inBranchTimeline == true)
            {
                GA.Event("course-407");
            }
            else
            {
                GA.Event("stave-120");
            }
        }
    }

    private void OnGetHelpClick()
    {
        U3dSingleton<AudioManager>.Instance.PlaySoundEffect(AudioManager.SoundEffect.CLICK);

        GA.Event("course-409");
    }

    /// <summary>
    /// Entry points for the outer game host, forwarding to Play, Pause and OnReplayButtonClick.
    /// </summary>
    public void PlayGame()
    {
        isPlaying = true;
        Play();
    }

    public void PauseGame()
    {
        isPlaying = false;
        Pause();
    }

    public void RePlay()
    {
        OnReplayButtonClick();
    }

    /// <summary>
    /// Teardown order: stop audio, then close (recording and tracks), then Free (stave and result
    /// callback).
    /// </summary>
    public  void Dispose()
    {
        AudioLib.Stop();
        this.close();
        this.Free();
    }

    StringBuilder stringBuilder = new StringBuilder();
    bool alwaysCountdown = false;
    int resourceId = 0;
    int passedTimes = 0;
    int practiceMode = 0;

    /// <summary>
    /// Its low-speed data and check windows are rewritten by the speed-segment handler.
    /// </summary>
    public GRhythmErrorReturnCheck judgeRhythm = new GRhythmErrorReturnCheck();
	
    /// <summary>
    /// Panel removed by name in Hidden and in the play-again handler.
    /// </summary>
    private string resultPanelName = "ResultRankPanel";
    /// <summary>
    /// Selects the transfer callbacks in the result handlers.
    /// </summary>
    private bool bInTransfer = false;
    private bool bInTestlesson = false;

    /// <summary>
    /// Anchor tables parsed from the rhythm data. Null means no entries of that kind, and the
    /// matching scan is skipped.
    /// </summary>
    private SimpleJSON.JSONArray durationSkipIndexArr = null;
    private SimpleJSON.JSONArray durationPlayIndexArr = null;
    private SimpleJSON.JSONArray durationHighlightIndexArr = null;
    /// <summary>
    /// True while a play anchor owns the stave. Play resumes the stave in anchor lessons only when
    /// it is set.
    /// </summary>
    public bool isVideoAnochorStavePlaying = false;
    
    /// <summary>
    /// An anchor fires when the video time is within 0.05 s of its video_duration, so anchor 12.00
    /// matches frames at 11.96 or 12.04, and each (time, mode) pair fires once until the history is
    /// cleared. Jump stops the stave and moves to a measure. Highlight marks the listed beats. Play
    /// runs a measure range either freely or as a countdown practice.
    /// </summary>
    private void OnVideoAnchorEventCal(float realTime, SimpleJSON.JSONNode node, VideoAnchorEventMode mode)
    {
        var anchorTime = node["video_duration"].AsFloat;
        if (Mathf.Abs(anchorTime - realTime) <= 0.05)
        {// 允许±50ms的误差
            switch (mode)
            {
                case VideoAnchorEventMode.Stave_Jump:
                    if (CheckVideoAnchorEventIsRpeat(mode, anchorTime))
                    {
                        return;
                    }
                    isVideoAnochorStavePlaying = false;
                    _staveLayer.Pause();
                    // For a jump, index is a single measure number.
                    var index = node["index"].AsInt; //待做视频快进的小节位置
                    _staveLayer.MoveWithMeasureIndex(index);
                    _staveLayer.ClearAllHighlightBeats();
                    break;
                case VideoAnchorEventMode.Stave_Play:
                    if (CheckVideoAnchorEventIsRpeat(mode, anchorTime))
                    {
                        return;
                    }
                    // For a play anchor, index holds [start, end] measure numbers.
                    int m_start_index = (int)node["index"][0];
                    int m_end_index = (int)node["index"][1];
                    isVideoAnochorStavePlaying = true;
                    _staveLayer.ClearAllHighlightBeats();
                    // 清空之前的识别颜色
                    _staveLayer.ClearAllBeatNodeRecognizeColor();
                    Pause();
                    // Free segment: move to the start measure, show the range background and play.
                    // When the end measure finishes, hide the background, pause the stave and
                    // release it from the anchor.
                    if (node["need_practise"].AsInt == 0)//free-不需要练习
                    {
                        _staveLayer.MoveWithMeasureIndex(m_start_index, ()=>{
                            _staveLayer.SetMeasureBgActive(m_start_index, m_end_index, true);
                            Play();  
                            _staveLayer.CheckMeasureEndEvent(m_end_index, ()=>{
                                _staveLayer.SetMeasureBgActive(m_start_index, m_end_index, false);
                                _staveLayer.Pause();
                                isVideoAnochorStavePlaying = false;
                            });
                        });
                    }
                    else //倒计时完成进行节奏的练习
                    {
                        // Practice segment: move to the start measure, seek the video to
                        // video_practise_duration and request a 3-2-1 countdown through the
                        // manager; its callback marks the stave as owned and plays. When
                        // SetPracticeMeasureIndex calls back, the stave pauses, the video jumps to
                        // video_end_duration and the practice markers and recognition colors are
                        // cleared.
                        var video_practice_time = node["video_practise_duration"].AsFloat;
                        var video_end_time = node["video_end_duration"].AsFloat;
                        _staveLayer.MoveWithMeasureIndex(m_start_index, ()=>{
                            _staveLayer.SetPracticeMeasureIndex(m_start_index, m_end_index, video_practice_time, ()=>{
                                isVideoAnochorStavePlaying = false;
                                _staveLayer.Pause();
                                SetVideoSeek(video_end_time);
                                _staveLayer.ClearPracticeMeasureIndex();
                                _staveLayer.CheckVideoIsMuteAudio();//静音播放必须放再SetVideoSeek之后
                                // 清掉自动匹配颜色的记录
                                _staveLayer.ClearAllBeatNodeRecognizeColor();
                            });
                            SetVideoSeek(video_practice_time); //防止视频当前位置会落在曲谱实际播放的素材开头若干秒
                            Action<U3dHotfix.IGames.EStartWait> action = delegate(U3dHotfix.IGames.EStartWait a) {
                                    isVideoAnochorStavePlaying = true;
                                    Play();
                            };
                            employer.employer.BranchSendEventToManageObj("tag_play321CountDown", "iGame",employer.employer,"callback", action);
                        });
                    }
                    break;
                case VideoAnchorEventMode.Stave_Highlight://高亮指定的节拍
                    if (CheckVideoAnchorEventIsRpeat(mode, anchorTime))
                    {
                        return;
                    }
                    _staveLayer.ClearAllHighlightBeats();
                    // Beat indices are copied as ints from the JSON array.
                    SimpleJSON.JSONArray indexArr = node["index"].AsArray;
                    List<int> highlightBeatIndexArr = new List<int>();
                    for (int i = 0; i < indexArr.Count; i++)
                    {
                        highlightBeatIndexArr.Add((int)indexArr[i]);
                    }
                    _staveLayer.EnableHighlightBeats(highlightBeatIndexArr);
                    break;
            }
        }
    }

    /// <summary>
    /// Returns true when this mode already ran at this anchor time. Otherwise it records the mode
    /// and returns false. Keys are float times compared exactly, so identical values from the JSON
    /// share one key. A time not yet seen adds a new one-entry dictionary to the list.
    /// </summary>
    private bool CheckVideoAnchorEventIsRpeat(VideoAnchorEventMode mode, float anchorTime)
    {
        bool flag = false;
        for (int i = 0; i < videoEventTimesArr.Count; i++)
        {
            Dictionary<float, List<VideoAnchorEventMode>> dic = videoEventTimesArr[i];
            if (dic.ContainsKey(anchorTime))
            {
                flag = true;
                List<VideoAnchorEventMode> modeList = dic[anchorTime];
                if (modeList.Contains(mode))
                {
                    return true;
                }
                modeList.Add(mode);
                dic[anchorTime] = modeList;
                videoEventTimesArr[i] = dic;
            }
        }

        if (!flag)
        {
            Dictionary<float, List<VideoAnchorEventMode>> newDic = new Dictionary<float, List<VideoAnchorEventMode>>();
            List<VideoAnchorEventMode> list = new List<VideoAnchorEventMode>();
            list.Add(mode);
            newDic.Add(anchorTime, list);
            videoEventTimesArr.Add(newDic);
        }

        return false;
    }

    /// <summary>
    /// Called on each video progress tick, and skipped entirely in audition play. Jumps are checked
    /// before plays and highlights, so anchors of several kinds at one time apply in that order.
    /// </summary>
    private void OnVideoAnchorEvent(float realTime)
    {
        if (InteractGameBase.isAuditionPlay) return; //试听模式
        VideoAnchorEvent_Jump(realTime); //跳转
        VideoAnchorEvent_Play(realTime); //播放
        VideoAnchorEvent_Highlight(realTime); //高亮
    }

    private void VideoAnchorEvent_Jump(float realTime)
    {
        if (durationSkipIndexArr == null)
        {
            return;
        }
        for (var i = 0; i < durationSkipIndexArr.Count; i++)
        {
            SimpleJSON.JSONNode info = durationSkipIndexArr[i];
            OnVideoAnchorEventCal(realTime, info , VideoAnchorEventMode.Stave_Jump);
        }
    }

    private void VideoAnchorEvent_Play(float realTime)
    {
        if (durationPlayIndexArr == null)
        {
            return;
        }
        for (var i = 0; i < durationPlayIndexArr.Count; i++)
        {
            SimpleJSON.JSONNode info = durationPlayIndexArr[i];
            OnVideoAnchorEventCal(realTime, info , VideoAnchorEventMode.Stave_Play);
        }
    }
    
    private void VideoAnchorEvent_Highlight(float realTime)
    {
        if (durationHighlightIndexArr == null)
        {
            return;
        }
        for (var i = 0; i < durationHighlightIndexArr.Count; i++)
        {
            SimpleJSON.JSONNode info = durationHighlightIndexArr[i];
            OnVideoAnchorEventCal(realTime, info , VideoAnchorEventMode.Stave_Highlight);
        }
    }
    
    private void ClearVideoAnchorEventArr()
    {
        // Also releases the stave from any play anchor, so in an anchor lesson Play will not
        // resume the stave until a play anchor fires again.
        isVideoAnochorStavePlaying = false;
        videoEventTimesArr.Clear();
    }
    
    /// 作为视频锚点课判断是否包含对应时间
    public bool GetIsVideoAnchorGame()
    {
        // Anchor mode needs at least one anchor string longer than 5 characters; for example, "[]"
        // in all three fields counts as none. Audition play is never anchor mode.
        if (InteractGameBase.isAuditionPlay) return false; //试听模式
        var skipIndex = initData.data_rhythmPlay.duration_skip_index;
        var playIndex = initData.data_rhythmPlay.duration_play_index;
        var highlightIndex = initData.data_rhythmPlay.duration_highlight_index;
        if (string.IsNullOrEmpty(skipIndex) && string.IsNullOrEmpty(playIndex) && string.IsNullOrEmpty(highlightIndex) ||
            ((skipIndex?.Length ?? 0) <= 5 && (playIndex?.Length ?? 0) <= 5 && (highlightIndex?.Length ?? 0) <= 5)){
            return false;
        }
        return true;
    }
    
    //--------------双视频逻辑---------------

    private bool needShowPreview = false;
    private bool needShowPreview3 = false;
    /// <summary>
    /// Seek target for the clip being opened. The MetaDataReady handler also seeks to it, using
    /// whatever value it holds when the metadata arrives.
    /// </summary>
    private float time_repeatStart = 0;
    private float time_repeatStart_chord = 0;
    private int curRhythmVideoIndex = 0;
    private int curChordVideoIndex = 0;
    /// <summary>
    /// Set by initMultipleVideo and cleared in SetData. It routes Play, Pause, Reset, SetVideoSeek,
    /// the expand layout and CloseMedia to the two MediaPlayers.
    /// </summary>
    public bool hasMultipleVideo = false;
    /// <summary>
    /// Parsed from multiple_videos_data in initMultipleVideo and again in each Reset.
    /// </summary>
    private SimpleJSON.JSONArray multipleArr = null;
    private SimpleJSON.JSONArray rhythmVideoArr  = null;
    private SimpleJSON.JSONNode chordVideo  = null;
    /// <summary>
    /// One list per measure of {beatInMeasureIndex, chord_name} for beats that carry frets.
    /// Measures without such beats have an empty list.
    /// </summary>
    List<List<Dictionary<string, string>>>  chordNameList = new List<List<Dictionary<string, string>>>();
    private bool isEmptyOfPreMeasure = false;
    private bool isFirstPlay = true;
    /// <summary>
    /// oriVideoSpeed is the base rate, the first measure's tempo / 60; for example, tempo 90 gives
    /// 1.5. curVideoSpeed is that base times the user speed.
    /// </summary>
    private float oriVideoSpeed = 1;
    private float curVideoSpeed = 1;

    /// <summary>
    /// Shared event handler for both MediaPlayers. Ready and metadata events apply curVideoSpeed.
    /// Metadata also pauses, mutes and seeks to time_repeatStart, so a freshly opened clip is
    /// parked at its start point. In new-rhythm mode a finished seek pauses the player again.
    /// </summary>
    private void OnVideoEvent(MediaPlayer mp, MediaPlayerEvent.EventType et, ErrorCode errorCode)
    {
        string mpIndex = mp == _mediaPlayer1? "1":"0";
        switch (et)
        {
            case MediaPlayerEvent.EventType.ReadyToPlay: //文件读取完毕，处于可播放状态。
                mp.Control.SetPlaybackRate(curVideoSpeed);
                break;
            case MediaPlayerEvent.EventType.MetaDataReady://视频元数据就绪
                mp.Control.SetPlaybackRate(curVideoSpeed);
                Debug.LogError(string.Format("[AVProVideo] 视频回调.......{0} , is mediaPlayer1: ",et)+mpIndex);
                mp.Pause();
                MuteAudio(mp);
                SeekVideo(mp, time_repeatStart);
                break;
            case MediaPlayerEvent.EventType.FinishedSeeking://视频播放完成跳转。
                Debug.LogError(string.Format("[AVProVideo] 视频回调.......{0} , FinishedSeeking mpTime: ",et)+mp.Control.GetCurrentTime().ToString());
                if (hasMultipleVideo && initData.is_new_rhythm)
                {
                    mp.Pause();
                }
                break;
            case MediaPlayerEvent.EventType.Error:
                U3dUtils.SystemTipsUI.Toast("视频播放失败 errorCode=" + errorCode);
                break;
        }
    }
    
    // 双视频手动时播放时额外需要的inti逻辑
    private void initDoubleVideoUI()
    {
        // Both players and the chord panels are siblings under the parent object. Listeners are
        // removed before being added, so repeated setup leaves one subscription each.
        _displayUgui = U3dUtils.UITools.GetControl<DisplayUGUI>(this.transform.parent.gameObject, "DisplayUI1");
        _mediaPlayer1 = U3dUtils.UITools.GetControl<MediaPlayer>(_displayUgui.gameObject);

        _displayUgui.ScaleMode = ScaleMode.ScaleAndCrop;
        _mediaPlayer1.Events.RemoveListener(OnVideoEvent);
        _mediaPlayer1.Events.AddListener(OnVideoEvent);

        _mediaPlayer2 = U3dUtils.UITools.GetControl<MediaPlayer>(this.transform.parent.gameObject.getChildByName("DisplayUI2"));
        _mediaPlayer2.Events.RemoveListener(OnVideoEvent);
        _mediaPlayer2.Events.AddListener(OnVideoEvent);
        
        video_ImgDivideLine = this.transform.parent.gameObject.getChildByName("ChordLine");
        video_ImgDivideLine.SetActive(true);
        
        chordImgContentObj1 = this.transform.parent.gameObject.getChildByName("ChordImage1");
        chordImgContentObj2 = this.transform.parent.gameObject.getChildByName("ChordImage2");
        chordImgContentObj1.SetActive(true);
        chordImgContentObj2.SetActive(false);

        chordImage1 = chordImgContentObj1.getChildByName("Image").GetComponent<Image>();
        chordImage2 = chordImgContentObj2.getChildByName("Image").GetComponent<Image>();
    }

    /// <summary>
    /// Rebuilds chordNameList from the stave's measures. Beats marked empty or without fret data
    /// are skipped. Each remaining beat is named by its markName if set, else by its chordName.
    /// </summary>
    private void calPlayChordNameList()
    {
        chordNameList = new List<List<Dictionary<string, string>>>();
        for (var i = 0; i < _staveLayer.measureDataArr.Length; i++)
        {
            List<Dictionary<string, string>> curMeasureChordNameList = new List<Dictionary<string, string>>();
            CBeatData0[] beatArr = _staveLayer.measureDataArr[i].beatArr;
            for (var j = 0; j < beatArr.Length; j++)
            {
                BeatRender beatRender = beatArr[j].beatRender;
                if ( beatRender.isEmpty == 1)
                {
                        //空拍
                } else if (beatRender.fretArr == null || beatRender.fretArr.Length == 0){ 
                        //休止符 //空拍
                }else {
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    dic["beatInMeasureIndex"] = beatRender.beatInMeasureIndex.ToString() ?? "";
                    if (!string.IsNullOrEmpty(beatRender.markName))
                    {
                        dic["chord_name"] = beatRender.markName;
                    }
                    else
                    {
                        dic["chord_name"] = beatRender.chordName;
                    }
                    
                    curMeasureChordNameList.Add(dic);
                }
            }
            chordNameList.Add(curMeasureChordNameList);
        }
    }

    /// <summary>
    /// Switches to two-player mode: mutes initData, hides the single player, builds the chord list,
    /// installs stave callbacks for errors, measure changes and chord changes, sets the base rate,
    /// lays out the video and chord panels, opens the first clip or clips and shows the first
    /// chords.
    /// </summary>
    private void initMultipleVideo()
    {
        initData.mute = 1;
        m_videoPlayer.SetActive(false);
        needShowPreview = true;
        needShowPreview3 = true;
        curRhythmVideoIndex = 0;
        curChordVideoIndex = 0;
        
        calPlayChordNameList();
        
        videoIsExists = true;
        hasMultipleVideo = true;
        // On a stave error both players pause and the chord pictures go back to the first chords,
        // with panel 1 visible.
        _staveLayer.errorCallback = delegate(int index)
        {
            _mediaPlayer1.Pause();
            _mediaPlayer2.Pause();
            if (hasMultipleVideo)
            {
                var i = 0;
                List<Dictionary<string, string>> curMeasureChordName = chordNameList[i];
                if (curMeasureChordName.Count == 0)
                {
                    i++;
                    for(var searchIndex = i; searchIndex<chordNameList.Count;searchIndex++)  
                    {
                        i = searchIndex;
                        curMeasureChordName = chordNameList[searchIndex];
                        if (curMeasureChordName.Count > 0)
                        {
                            break;
                        }
                    }
                }
                var chordImgUrl = "";
                var currChordName = "";
                var nextChordName = "";
                if (curMeasureChordName.Count > 0)
                {
                    currChordName = curMeasureChordName[0]["chord_name"];
                    if (curMeasureChordName.Count > 1)
                    {
                        nextChordName = curMeasureChordName[1]["chord_name"];
                    }
                    else
                    {
                        i++;
                        if (i < chordNameList.Count)
                        {
                            curMeasureChordName = chordNameList[i];
                            if (curMeasureChordName.Count > 0)
                            {
                                nextChordName = curMeasureChordName[0]["chord_name"];
                            }
                        }
                    }
                }
                chordImgUrl = MultipleVideo_GetChordImgUrl(currChordName);
                MultipleLoadImg(chordImgUrl, chordImage1);
                chordImgUrl = MultipleVideo_GetChordImgUrl(nextChordName);
                MultipleLoadImg(chordImgUrl, chordImage2);

                chordImgContentObj2.SetActive(false);
                chordImgContentObj1.SetActive(true);
            }
        };
        _staveLayer.measureIndexChangeedCallback = OnMeasureIndexChangeedCallback;
        _staveLayer.chordChangedCallback = OnChordChangedCallback;
        // Only track 0's first measure tempo is used for the base rate.
        oriVideoSpeed = _staveLayer.musicScoreRender.trackRenderArr[0].measureRenderArr[0].tempo / 60f;
        curVideoSpeed = oriVideoSpeed;
        
        // For a 1920x1080 UI this gives video height 746, width 955 (half minus 5) and y 279 (333
        // − 54). The chord panels start at x 965.
        var ImgH = ScreenResolution.m_currUIScreenSize.y - 334;
        
        var decW = ScreenResolution.m_currUIScreenSize.x;
        var placeHeight = 333 - ScreenResolution.m_currUIScreenSize.y * 0.05f;
        if (!string.IsNullOrEmpty(initData.multiple_videos_data))
        {
            decW = decW / 2 - 5;
        }
        //分割线 动态计算位置以及大小
        video_ImgDivideLine.setPositionX(0);
        video_ImgDivideLine.setPositionY(0);
        video_ImgDivideLine.setContentSizeY( ImgH );
        // 动态计算视频大小，位置
        _displayUgui.gameObject.setContentSizeX(decW);
        _displayUgui.gameObject.setContentSizeY(ImgH);
        _displayUgui.gameObject.setPosition(new Vector3(0, placeHeight, 0));
        
        // 动态计算和弦图片大小，位置
        chordImgContentObj1.gameObject.setContentSizeX(decW);
        chordImgContentObj1.gameObject.setContentSizeY(ImgH);
        chordImgContentObj1.setPosition(new Vector3(decW + 10, placeHeight, 0));
        
        chordImgContentObj2.gameObject.setContentSizeX(decW);
        chordImgContentObj2.gameObject.setContentSizeY(ImgH);
        chordImgContentObj2.setPosition(new Vector3(decW + 10, placeHeight, 0));

        _displayUgui.CurrentMediaPlayer = _mediaPlayer1;
        multipleArr = SimpleJSON.JSONNode.Parse(initData.multiple_videos_data).AsArray;
        
        var rhythmVideoArr = multipleArr[0].AsArray;
        string rhythmVideoUrl = "";
        if (initData.is_new_rhythm)
        {
            _mediaPlayer1.Pause();
            // On Android, new-rhythm clips use the ExoPlayer API and per-measure clips the
            // MediaPlayer API. Both players are switched together.
            if (PlatformUtil.isAndroid ())
            {
                if (_mediaPlayer1.PlatformOptionsAndroid.videoApi != Android.VideoApi.ExoPlayer)
                {
                    _mediaPlayer1.PlatformOptionsAndroid.videoApi = Android.VideoApi.ExoPlayer;
                    _mediaPlayer2.PlatformOptionsAndroid.videoApi = Android.VideoApi.ExoPlayer;
                }
            }
            rhythmVideoUrl = rhythmVideoArr[0]["rhythm_video_url"];
            if (rhythmVideoArr[0]["duration_play_index"] != null)
            {
                time_repeatStart = rhythmVideoArr[0]["duration_play_index"][0]["video_duration"].AsFloat;
            }
            
            var videoPath = U3dComm.CUrlPathUtil.URLToPath(rhythmVideoUrl);
            if (!System.IO.File.Exists(videoPath))
            {
                U3dUtils.SystemTipsUI.Toast("视频文件不存在，无法播放视频, path: " + videoPath);
                UnityEngine.Debug.LogError("视频文件不存在，无法播放视频 , videoUrl="+ rhythmVideoUrl + "  videoPath="+ videoPath);
                return;
            }
            MultipleVideoOpenMedia(_mediaPlayer1, videoPath);
            needShowPreview = true;
            SeekVideo(_mediaPlayer1, time_repeatStart);
        }
        else
        {
            if (PlatformUtil.isAndroid ())
            {
                if (_mediaPlayer2.PlatformOptionsAndroid.videoApi != Android.VideoApi.MediaPlayer)
                {
                    _mediaPlayer1.PlatformOptionsAndroid.videoApi = Android.VideoApi.MediaPlayer;
                    _mediaPlayer2.PlatformOptionsAndroid.videoApi = Android.VideoApi.MediaPlayer;
                }
            }
            if (_staveLayer.measureDataArr[0].isAllEmpty)
            {
                rhythmVideoUrl = multipleArr[2]["rhythm_video_url"];
                time_repeatStart = 0;
            }
            else
            {
                rhythmVideoUrl = rhythmVideoArr[0]["rhythm_video_url"];
                if (rhythmVideoArr[0]["duration_play_index"] != null)
                {
                    time_repeatStart = rhythmVideoArr[0]["duration_play_index"][0]["video_duration"].AsFloat;
                }
            }
            var videoPath = U3dComm.CUrlPathUtil.URLToPath(rhythmVideoUrl);
            if (!System.IO.File.Exists(videoPath))
            {
                U3dUtils.SystemTipsUI.Toast("视频文件不存在，无法播放视频, path: " + videoPath);
                UnityEngine.Debug.LogError("视频文件不存在，无法播放视频 , videoUrl="+ rhythmVideoUrl + "  videoPath="+ videoPath);
                return;
            }
            MultipleVideoOpenMedia(_mediaPlayer1, videoPath);
            needShowPreview = true;
            SeekVideo(_mediaPlayer1, time_repeatStart);

            if (_staveLayer.measureDataArr[1].isAllEmpty)
            {
                rhythmVideoUrl = multipleArr[2]["rhythm_video_url"];
                time_repeatStart = 0;
            }
            else
            {
                rhythmVideoUrl = rhythmVideoArr[1]["rhythm_video_url"];
                if (rhythmVideoArr[1]["duration_play_index"] != null)
                {
                    time_repeatStart = rhythmVideoArr[1]["duration_play_index"][0]["video_duration"].AsFloat;
                }
            }
            
            videoPath = U3dComm.CUrlPathUtil.URLToPath(rhythmVideoUrl);

            // Player 2 gets the second measure's clip after 10 frames. A separate 10-frame delay
            // applies user speed 1, giving curVideoSpeed = oriVideoSpeed.
            U3dUtils.CDelay.DelayFrame(10, false).onCallback = delegate(U3dUtils.CDelay delay) { 
                MultipleVideoOpenMedia(_mediaPlayer2, videoPath);
                SeekVideo(_mediaPlayer2, time_repeatStart);
                MuteAudio(_mediaPlayer2);
            };
            MuteAudio(_mediaPlayer1);


            U3dUtils.CDelay.DelayFrame(10, false).onCallback = delegate(U3dUtils.CDelay delay) {SetMultipleVideoSpeed(1);};
        }
        
        // 这里判断和弦的显示

        var i = 0;
        // Same first-chord and next-chord search as in Reset.
        List<Dictionary<string, string>> curMeasureChordName = chordNameList[i];
        if (curMeasureChordName.Count == 0)
        {
            i++;
            for(var searchIndex = i; searchIndex<chordNameList.Count;searchIndex++)  
            {
                i = searchIndex;
                curMeasureChordName = chordNameList[searchIndex];
                if (curMeasureChordName.Count > 0)
                {
                    break;
                }
            }
        }
        var chordImgUrl = "";
        var currChordName = "";
        var nextChordName = "";
        if (curMeasureChordName.Count > 0)
        {
            currChordName = curMeasureChordName[0]["chord_name"];
            if (curMeasureChordName.Count > 1)
            {
                nextChordName = curMeasureChordName[1]["chord_name"];
            }
            else
            {
                i++;
                if (i < chordNameList.Count)
                {
                    curMeasureChordName = chordNameList[i];
                    if (curMeasureChordName.Count > 0)
                    {
                        nextChordName = curMeasureChordName[0]["chord_name"];
                    }
                }
            }
        }
        chordImgUrl = MultipleVideo_GetChordImgUrl(currChordName);
        MultipleLoadImg(chordImgUrl, chordImage1);
        chordImgUrl = MultipleVideo_GetChordImgUrl(nextChordName);
        MultipleLoadImg(chordImgUrl, chordImage2);
    }
    
    
    public void SetMultipleVideoSpeed(float speed)
    {
        // For example, base 1.5 and speed 0.5 give 0.75. The rate is pushed only to players whose
        // Control exists; the others pick up curVideoSpeed in their ReadyToPlay or MetaDataReady
        // event.
        curVideoSpeed = speed * oriVideoSpeed;
        if (_mediaPlayer1.Control != null)
        {
            _mediaPlayer1.Control.SetPlaybackRate(curVideoSpeed);
        }
        
        if (_mediaPlayer2.Control != null)
        {
            _mediaPlayer2.Control.SetPlaybackRate(curVideoSpeed);
        }
    }
    
    /// <summary>
    /// Stores the anchor speed that Play reads, stops and resets, applies the speed to stave and
    /// video, then plays and tells the manager to resume. On Android the restart waits 1 s.
    /// </summary>
    public void setVideoAnchorSpeed(float speed)
    {
        _anchorVideoSpeed = speed;
        Pause(true);
        Reset();
        _staveLayer.setSpeed(speed);
        videoPlayer.SetSpeed(speed);
        if (PlatformUtil.isAndroid())
        {
            U3dUtils.CDelay.Delay(1, false).onCallback = delegate(U3dUtils.CDelay delay) {
                Play();
                employer.employer.BranchSendEventToManageObj("tag_NeedPause", "isPlay",true);
            };
        }
        else
        {
            Play();
            employer.employer.BranchSendEventToManageObj("tag_NeedPause", "isPlay",true);
        }
    }
    
    /// <summary>
    /// The two chord panels act as a double buffer. Normally they swap visibility and the panel
    /// just hidden gets the chord after this beat. Right after an all-empty measure at beat 0 there
    /// is no swap; only the hidden panel's image is refreshed with the next chord. Measures with no
    /// chords are ignored.
    /// </summary>
    private void OnChordChangedCallback(int measureIndex, int beatInMeasureIndex)
    {
        List<Dictionary<string, string>> curMeasureChordName = chordNameList[measureIndex];
        if (curMeasureChordName.Count == 0)
        {
            return;
        }
        string chordId = "";
        string nextChordUrl = "";

        
        nextChordUrl = MultipleVideo_GetChordImgUrlWithIndex(measureIndex, beatInMeasureIndex, true);
        var isEmpty = false;
        if (measureIndex > 0)
        {
            isEmpty = _staveLayer.measureDataArr[measureIndex - 1].isAllEmpty;
        }
        
        if (isEmpty && beatInMeasureIndex == 0)
        {
            if (chordImgContentObj1.activeSelf)
            {
                MultipleLoadImg(nextChordUrl, chordImage2);
                chordImgContentObj2.SetActive(false);
            }
            else
            {
                chordImgContentObj2.SetActive(true);
                MultipleLoadImg(nextChordUrl, chordImage1);
                chordImgContentObj1.SetActive(false);
            }
        }
        else
        {
            if (chordImgContentObj1.activeSelf)
            {
                chordImgContentObj2.SetActive(true);
                MultipleLoadImg(nextChordUrl, chordImage1);
                chordImgContentObj1.SetActive(false);
            }
            else
            {
                chordImgContentObj1.SetActive(true);
                MultipleLoadImg(nextChordUrl, chordImage2);
                chordImgContentObj2.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Per-measure clip switching for the older layout. It works out the clip for the next measure
    /// (the filler clip from [2] for all-empty measures or after the last measure) and its start
    /// time, then swaps players. The first call only plays the current player and preloads the
    /// other. Later calls show the preloaded player and load the next clip into the one just
    /// hidden. New-rhythm data returns after setting the empty flag.
    /// </summary>
    private void OnMeasureIndexChangeedCallback(int measureIndex)
    {
        Debug.LogError("OnMeasureIndexChangeedCallback = " + measureIndex);

        if (_staveLayer.measureDataArr[measureIndex].isAllEmpty)
        {
            isEmptyOfPreMeasure = true;
        }
        else
        {
            isEmptyOfPreMeasure = false;
        }

        if (initData.is_new_rhythm)
        {
            return;
        }
        SimpleJSON.JSONNode rhythmVideoArr = multipleArr[0];
        SimpleJSON.JSONNode rhythmVideoInfo = null;
        var rhythmNeedRepeat = false;
        var rhythmVideoUrl = "";
        // With head_empty_measure_num 1 and 8 clips, measure 6 preloads clip 6 and measure 7
        // preloads clip 7. At measure 8 the test 8 < 8 fails, and only the last measure falls back
        // to the filler clip.
        if (measureIndex + 1 - head_empty_measure_num < rhythmVideoArr.Count)
        {
            var nextMeasureIndex = measureIndex + 1;
            var tempVideoUrl = "";
            if (_staveLayer.measureDataArr[nextMeasureIndex].isAllEmpty)
            {
                tempVideoUrl = multipleArr[2]["rhythm_video_url"];
                   time_repeatStart = 0;
            }
            else
            {
                rhythmVideoInfo = rhythmVideoArr[nextMeasureIndex - head_empty_measure_num];
                tempVideoUrl = rhythmVideoInfo["rhythm_video_url"];
                if ( rhythmVideoInfo["duration_play_index"] != null)
                {
                    time_repeatStart = rhythmVideoInfo["duration_play_index"][0]["video_duration"].AsFloat;
                }
            }
            rhythmVideoUrl = U3dComm.CUrlPathUtil.URLToPath(tempVideoUrl);
        }

        if (measureIndex == _staveLayer.measureDataArr.Length - 1)
        {
            if (string.IsNullOrEmpty(rhythmVideoUrl))
            {
                var tempVideoUrl = multipleArr[2]["rhythm_video_url"];
                rhythmVideoUrl = U3dComm.CUrlPathUtil.URLToPath(tempVideoUrl);
                
                time_repeatStart = 0;
            }
        }
        
        // The first measure change only starts the displayed player; the other receives the next
        // clip.
        if (isFirstPlay)
        {
            isFirstPlay = false;
            _displayUgui.CurrentMediaPlayer.Play();
                
            if (_displayUgui.CurrentMediaPlayer == _mediaPlayer1)
            {
                Debug.Log("[AVProVideo] cs__ _displayUgui.CurrentMediaPlayer = _mediaPlayer2; -- "+_mediaPlayer2.Control.CanPlay());
                _mediaPlayer2.Pause();
                MultipleVideoOpenMedia(_mediaPlayer2, rhythmVideoUrl);
                SeekVideo(_mediaPlayer2, time_repeatStart);
            }
            else
            {
                Debug.Log("[AVProVideo] cs__ _displayUgui.CurrentMediaPlayer = _mediaPlayer1;");
                _mediaPlayer1.Pause();
                    
                MultipleVideoOpenMedia(_mediaPlayer1, rhythmVideoUrl);
                SeekVideo(_mediaPlayer1, time_repeatStart);
            }
        }
        else
        {
            // Later changes show the preloaded player and reuse the hidden one for the next clip.
            if (_displayUgui.CurrentMediaPlayer == _mediaPlayer1)
            {
                Debug.Log("[AVProVideo] cs__ _displayUgui.CurrentMediaPlayer = _mediaPlayer2; -- "+_mediaPlayer2.Control.CanPlay());

                _displayUgui.CurrentMediaPlayer = _mediaPlayer2;
                _displayUgui.CurrentMediaPlayer.Play();
                _mediaPlayer1.Pause();
                    
                MultipleVideoOpenMedia(_mediaPlayer1, rhythmVideoUrl);
                SeekVideo(_mediaPlayer1, time_repeatStart);
            }
            else
            {
                Debug.Log("[AVProVideo] cs__ _displayUgui.CurrentMediaPlayer = _mediaPlayer1;");
                _displayUgui.CurrentMediaPlayer = _mediaPlayer1;
                _displayUgui.CurrentMediaPlayer.Play();
                _mediaPlayer2.Pause();

                MultipleVideoOpenMedia(_mediaPlayer2, rhythmVideoUrl);
                SeekVideo(_mediaPlayer2, time_repeatStart);
            }
        }
        MuteAudio(_mediaPlayer1);
        MuteAudio(_mediaPlayer2);
    }

    /// <summary>
    /// Repositions video after a jump to a measure. New-rhythm: seek player 1 to the clip start
    /// plus that measure's offset, for example 1.2 + 8.0 = 9.2 s. Older layout: load the measure's
    /// clip into one player and, 10 frames later, the next measure's clip into the other, then
    /// refresh the chord pictures. A measure past the clip array returns without change.
    /// </summary>
    private void setMultipleRhythmVideoWithMeasureIndex(int measureIndex)
    {
        SimpleJSON.JSONNode rhythmVideoArr = multipleArr[0];
        if (initData.is_new_rhythm)
        {
            _mediaPlayer1.Pause();
            
            var info = rhythmVideoArr[0];
            if (info["duration_play_index"] != null)
            {
                time_repeatStart = info["duration_play_index"][0]["video_duration"].AsFloat;
            }

            time_repeatStart += _staveLayer.musicScoreRender.trackRenderArr[0].measureRenderArr[measureIndex].measureOffsetTime;
            SeekVideo(_mediaPlayer1, time_repeatStart);
        }
        else
        {
            if (measureIndex - head_empty_measure_num >= rhythmVideoArr.Count)
            {
                return;
            }
            SimpleJSON.JSONNode rhythmVideoInfo = null;
            var rhythmVideoUrl = "";
        
            if (_staveLayer.measureDataArr[measureIndex].isAllEmpty)
            {
                rhythmVideoUrl = multipleArr[2]["rhythm_video_url"];
                time_repeatStart = 0;
            }
            else
            {
                SimpleJSON.JSONNode rhythmVideoObj = rhythmVideoArr[measureIndex - head_empty_measure_num];
                rhythmVideoUrl = rhythmVideoObj["rhythm_video_url"];
                if ( rhythmVideoObj["duration_play_index"] != null)
                {
                    time_repeatStart = rhythmVideoObj["duration_play_index"][0]["video_duration"].AsFloat;
                }
            }
            var videoPath = U3dComm.CUrlPathUtil.URLToPath(rhythmVideoUrl);
            // The measure's clip goes into player 1 when player 2 is displayed, and into player 2
            // otherwise. The displayed player itself is not switched here.
            if (_displayUgui.CurrentMediaPlayer != _mediaPlayer1)
            {
                Debug.Log("[AVProVideo] cs__ _displayUgui.CurrentMediaPlayer = _mediaPlayer2; -- "+_mediaPlayer2.Control.CanPlay());
                MultipleVideoOpenMedia(_mediaPlayer1, videoPath);
                SeekVideo(_mediaPlayer1, time_repeatStart);
                _mediaPlayer2.Pause();

                if (measureIndex + 1 - head_empty_measure_num < rhythmVideoArr.Count)
                {
                    var nextMeasureIndex = measureIndex + 1;
                    if (_staveLayer.measureDataArr[nextMeasureIndex].isAllEmpty)
                    {
                        rhythmVideoUrl = multipleArr[2]["rhythm_video_url"];
                        time_repeatStart = 0;
                    }
                    else
                    {
                        rhythmVideoInfo = rhythmVideoArr[nextMeasureIndex - head_empty_measure_num];
                        rhythmVideoUrl = rhythmVideoInfo["rhythm_video_url"];
                        if (rhythmVideoInfo["duration_play_index"] != null)
                        {
                            time_repeatStart = rhythmVideoInfo["duration_play_index"][0]["video_duration"].AsFloat;
                        }
                    }
                    videoPath = U3dComm.CUrlPathUtil.URLToPath(rhythmVideoUrl);

                    U3dUtils.CDelay.DelayFrame(10, false).onCallback = delegate(U3dUtils.CDelay delay) { 
                        MultipleVideoOpenMedia(_mediaPlayer2, videoPath);
                        SeekVideo(_mediaPlayer2, time_repeatStart);
                    };
                }
            }
            else
            {
                Debug.Log("[AVProVideo] cs__ _displayUgui.CurrentMediaPlayer = _mediaPlayer1;");
                MultipleVideoOpenMedia(_mediaPlayer2, videoPath);
                SeekVideo(_mediaPlayer2, time_repeatStart);
                _mediaPlayer1.Pause();
                    
                if (measureIndex + 1 - head_empty_measure_num < rhythmVideoArr.Count)
                {
                    var nextMeasureIndex = measureIndex + 1;
                    if (_staveLayer.measureDataArr[nextMeasureIndex].isAllEmpty)
                    {
                        rhythmVideoUrl = multipleArr[2]["rhythm_video_url"];
                        time_repeatStart = 0;
                    }
                    else
                    {
                        rhythmVideoInfo = rhythmVideoArr[nextMeasureIndex - head_empty_measure_num];
                        rhythmVideoUrl = rhythmVideoInfo["rhythm_video_url"];
                        if (rhythmVideoInfo["duration_play_index"] != null)
                        {
                            time_repeatStart = rhythmVideoInfo["duration_play_index"][0]["video_duration"].AsFloat;
                        }
                    }
                    videoPath = U3dComm.CUrlPathUtil.URLToPath(rhythmVideoUrl);

                    U3dUtils.CDelay.DelayFrame(10, false).onCallback = delegate(U3dUtils.CDelay delay) { 
                        MultipleVideoOpenMedia(_mediaPlayer1, videoPath);
                        SeekVideo(_mediaPlayer1, time_repeatStart);
                    };
                }
            }
            MuteAudio(_mediaPlayer1);
            MuteAudio(_mediaPlayer2);
            SetMultipleChordVideoWithMeasuerIndex(measureIndex);
        }
    }

    /// <summary>
    /// Skips forward past all-empty measures, finds the first beat carrying frets and loads that
    /// beat's chord and the one after it into the two chord images. Which image gets which depends
    /// on the visible panel. With no fretted beat, the beat index stays -1.
    /// </summary>
    private void SetMultipleChordVideoWithMeasuerIndex(int measureIndex)
    {
        if (_staveLayer.measureDataArr[measureIndex].isAllEmpty)
        {
            var tempIndex = measureIndex + 1;
            for(var searchIndex = tempIndex; searchIndex<_staveLayer.measureDataArr.Length;searchIndex++)  
            {
                if (!_staveLayer.measureDataArr[searchIndex].isAllEmpty)
                {
                    measureIndex = searchIndex;
                    break;
                }
            }
        }
        
        List<Dictionary<string, string>> curMeasureChordName = chordNameList[measureIndex];
        
        CBeatData0[] beatArr = _staveLayer.measureDataArr[measureIndex].beatArr;
        var emptyIndex = -1;
        
        for (var j = 0; j < beatArr.Length; j++)
        {
            BeatRender beatRender = beatArr[j].beatRender;
            if ( beatRender.isEmpty == 1)
            {
                //空拍
            } else if (beatRender.fretArr == null || beatRender.fretArr.Length == 0){ 
                //休止符 //空拍
            }else {
                if (emptyIndex == -1)
                {
                    emptyIndex = beatRender.beatInMeasureIndex;
                    break;
                }
            }
        }

        var chordImgUrl = "";

        chordImgUrl = MultipleVideo_GetChordImgUrlWithIndex(measureIndex, emptyIndex, false);
        if (chordImgContentObj1.activeSelf)
        {
            MultipleLoadImg(chordImgUrl, chordImage1);
            chordImgUrl = MultipleVideo_GetChordImgUrlWithIndex(measureIndex, emptyIndex, true);
            MultipleLoadImg(chordImgUrl, chordImage2);

            chordImgContentObj2.SetActive(false);
            
        }
        else
        {
            chordImgContentObj2.SetActive(true);
            MultipleLoadImg(chordImgUrl, chordImage2);
            chordImgUrl = MultipleVideo_GetChordImgUrlWithIndex(measureIndex, emptyIndex, true);
            MultipleLoadImg(chordImgUrl, chordImage1);
        }
    }

    /// <summary>
    /// Skips empty URLs. After loading, the image is sized to panel 1's width at 4:3; for example,
    /// 955 wide gives 716.25 high.
    /// </summary>
    private void MultipleLoadImg(string url, Image img)
    {
        if (string.IsNullOrEmpty(url))
        {
            return;
        }
        Singleton<ImageLoader>.Instance.LoadImage(url,
                                                  img,
                                                  false, () => {
                                                      var standardW = 960f;
                                                      var standardH = 720f;
                                                      var decW = chordImgContentObj1.getContentRectSize().x;
                                                      var ImgH = decW / (standardW / standardH);
                                                      img.gameObject.setContentSize(decW, ImgH);
                                                  }, true);
    }

    /// <summary>
    /// Activates the player and opens the file only when its current path differs, so asking for
    /// the clip already loaded does not reload it. Paths are relative to the persistent data
    /// folder, and auto play is off.
    /// </summary>
    private void MultipleVideoOpenMedia(MediaPlayer player, string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return;
        }
        player.isForceAutoPlay = false;
        player.gameObject.SetActive(true);
        if (string.IsNullOrEmpty(player.MediaPath.Path))
        {
            player.OpenMedia(MediaPathType.RelativeToPersistentDataFolder, path, false);
        }
        else
        {
            if (!player.MediaPath.Path.Equals(path))
            {
                player.OpenMedia(MediaPathType.RelativeToPersistentDataFolder, path, false);
            }
        }
    }
    

    /// <summary>
    /// Returns the chord at a beat (isNext false) or the chord after it (isNext true). A measure
    /// with no chords is replaced by the following one. When the next chord lies past the measure
    /// end, it recurses into the next measure looking for the entry at beat 0. For example, entries
    /// at beats 0 and 2 with beat 2 and isNext move to the next measure. With no matching beat,
    /// isNext returns the measure's first chord.
    /// </summary>
    private string MultipleVideo_GetChordImgUrlWithIndex(int measureIndex, int beatIndex, bool isNext)
    {
        if (measureIndex >= chordNameList.Count)
        {
            return "";
        }
        var chordName = "";
        List<Dictionary<string, string>> curMeasureChordName = chordNameList[measureIndex];
        if (curMeasureChordName.Count == 0)
        {
            measureIndex = measureIndex + 1;
            if (measureIndex >= chordNameList.Count)
            {
                    return "";
            }
            
            curMeasureChordName = chordNameList[measureIndex];
        }

        var foundIndex = 0;
        for (var j = 0; j < curMeasureChordName.Count; j++)
        {
            if (int.Parse(curMeasureChordName[j]["beatInMeasureIndex"]) == beatIndex)
            {
                foundIndex = j;
                if (isNext)
                {
                    foundIndex = foundIndex + 1;
                }
                else
                {
                    
                    chordName = curMeasureChordName[j]["chord_name"];
                }

                break;
            }
        }

        if (isNext)
        {
            if (foundIndex >= curMeasureChordName.Count)
            {
                measureIndex++;
                return MultipleVideo_GetChordImgUrlWithIndex(measureIndex, 0, false);
            }
            
            chordName = curMeasureChordName[foundIndex]["chord_name"];
        }
        
        return MultipleVideo_GetChordImgUrl(chordName);
    }

    /// <summary>
    /// Linear search of the [1] chord entries by exact name. It returns the first matching
    /// chord_img_url, or an empty string when none matches.
    /// </summary>
    private string MultipleVideo_GetChordImgUrl(string chordName)
    {
        SimpleJSON.JSONArray chordArr = multipleArr[1].AsArray;
        var chordUrl = "";
        for (var i = 0; i < chordArr.Count; i++)
        {
            var chord = chordArr[i];
            var name = (string) chord["chord_name"];
            if (name.Equals(chordName))
            {
                chordUrl = (string) chord["chord_img_url"];
                break;
            }
        }

        return chordUrl;
    }

    /// <summary>
    /// No-op for a player without media. Otherwise it seeks after a 3-frame delay, using the time
    /// passed in now.
    /// </summary>
    private void SeekVideo(MediaPlayer mp, float time)
    {
        if (string.IsNullOrEmpty(mp.MediaPath.Path))
        {
            return;
        }
        U3dUtils.CDelay.DelayFrame(3, false).onCallback = delegate(U3dUtils.CDelay cDelay) {
            mp.Control.Seek(time);
        };
    }

    /// <summary>
    /// Mutes only players that have a media path.
    /// </summary>
    private void MuteAudio(MediaPlayer mp)
    {
        if (string.IsNullOrEmpty(mp.MediaPath.Path))
        {
            return;
        }
        mp.Control.MuteAudio(true);
    }

    /// <summary>
    /// Closes both players in double-video mode, or stops the single player.
    /// </summary>
    public void CloseMedia()
    {
        if (hasMultipleVideo)
        {
            _mediaPlayer1.CloseMedia();
            _mediaPlayer2.CloseMedia();
        }
        else
        {
            videoPlayer.Stop();
        }
    }
}
