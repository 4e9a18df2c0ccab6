/*
 * Drives a piano practice screen that renders a score as staff or numbered notation, plays it with
 * optional video and backing audio, judges what the learner plays and reports a score. _InitUI
 * binds the controls, _BranchSetData reads the exercise config, _BranchSetIsShow builds the score,
 * the keyboard layout, the error-return segments and the input routing, and _BranchSetIsPlay
 * starts or stops play through _Play and _Pause. Each micro-beat reaches
 * OnMicroBeatCollisionDelegate: in wait mode (PlayAndMove, or after a measure rewind) it holds on
 * the beat until playSuccess or playError, and in MoveContent mode it sends the beat to audio or
 * key recognition, whose result returns through dealAudioCallBack. Results collect in
 * _recognizeResultList, which feeds measure rewinds, segment error returns with low-speed replay,
 * and the final score passed to employer.End. Video anchor exercises instead fire score events at
 * the times listed in JSON arrays as the video plays.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AOT;
using com.immusician;
using com.immusician.BGT;
using com.immusician.BGT.structs;
using com.immusician.Midi;
using com.immusician.MusicalNotation;
using com.immusician.Audio;
using com.immusician.common;
using U3dHotfix.IGames;
using U3dHotfix.IGames.GRhythm1014;
using CSUtils;
using DG.Tweening;
using CSimpleJSON;
using U3dComm;
using U3dUtils;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Common.AudioRecorder;
using RhythmCommon;
using XLua;
using static AudioLib;


/// <summary>
/// Game layer whose lifecycle entry points are the overrides _InitUI, _BranchSetData,
/// _BranchSetIsShow, _BranchSetIsPlay and _BranchBack, called by the base class and its employer.
/// The InteractGameDrag members near the middle of the class return fixed values and do nothing
/// else.
/// </summary>
public class MusicNotationLayer1014 : GRhythm1014_PlaySingBase, InteractGameDrag
{

    /// <summary>
    /// Cast from employer.igManage in _InitUI. iPartIGameBtn is taken from it and supplies the
    /// speed-segment, hands and pause buttons that the rest of the class drives.
    /// </summary>
    private GSimple1001_InteractGameManage interactGameManage;
    private PartIGameBtn iPartIGameBtn;

    /// <summary>
    /// Static because the native audio callbacks (audioCallBack, chordTuneCallback) are static and
    /// reach the live layer through it. It is set to this when the layer is shown and cleared to
    /// null when it is hidden. audioCallBack drops results while it is null.
    /// </summary>
    private static MusicNotationLayer1014 _instance = null;

    /**
     * 
     * user gameForm data
     * 
     */
    private GRhythm1014_InitData initData;

    /**
     * 
     * user gameForm data
     * 
     */
    private MultiScorePractice _msPractice;
    /// <summary>
    /// Both this and _msPractice are components found on the same "MultiScoreLayer" object.
    /// _msLyaer renders the score and answers beat, measure and track queries. _msPractice loads
    /// the data and drives playback, speed, tracks and the metronome.
    /// </summary>
    private MultiScore.MultiScoreLayer _msLyaer;
    /// <summary>
    /// Set in _BranchSetData when the local video file exists. While it is true the video panel
    /// takes the bottom of the screen, no keyboard is activated, and keyboard highlighting is
    /// skipped.
    /// </summary>
    private bool _hasVideo = false;
    /// <summary>
    /// Set in _BranchSetIsShow once the backing mp3 exists and has been added as an audio track.
    /// resetBgAudioIsPlay and resetAudioES consult it.
    /// </summary>
    private bool _hasBackAudioFile = false; //是否有伴奏音频

    /**
     * 
     *  anchor video
     * 
     */
    public SimpleJSON.JSONArray durationSkipIndexArr = null;
    /// <summary>
    /// Video anchor play segments. Each node holds "video_duration" (the trigger time), "index" as
    /// a two-element array of the start and end measure, and "need_practise", where 1 means the
    /// segment is judged rather than only shown.
    /// </summary>
    public SimpleJSON.JSONArray durationPlayIndexArr = null;
    /// <summary>
    /// Video anchor highlight events. Each node holds "video_duration", "track" (-1 highlights by
    /// micro-beat across tracks, otherwise a shown-track position) and "index".
    /// </summary>
    public SimpleJSON.JSONArray durationHighlightIndexArr = null;
    /// <summary>
    /// True while the score plays along a video play segment. OnMicroBeatCollisionDelegate uses it
    /// to stop once a beat lies past playEndOfMeasureIndex, and dealAudioCallBack is bypassed with
    /// a fixed result unless the segment is also being recognized.
    /// </summary>
    public bool isVideoAnochorStavePlaying = false;
    /// <summary>
    /// True while a need_practise segment is both playing and being judged. _Play then runs a
    /// countdown before restarting, and SetVideoSeek seeks back to the segment's start time.
    /// </summary>
    public bool isVideoAnochorStavePlayingAndRecognize = false;
    /// <summary>
    /// Set by lowSpeedAndPlay during a judged anchor segment, so the next _Play restarts video and
    /// score without a second countdown and clears the flag.
    /// </summary>
    public bool isVideoAnochorStavePlayingAndRecognizeErrorReturn = false;
    /// <summary>
    /// Video time at which the current judged anchor segment fired. It starts at -1, and
    /// SetVideoSeek uses it instead of the measure's offset time once it has been set.
    /// </summary>
    public float isVideoAnochorStavePlayingAndRecognizeTime = -1;
    /// <summary>
    /// Record of anchor events that have already fired. Each entry is a one-key dictionary from an
    /// anchor time to the modes fired at that time, which stops an anchor from firing again on
    /// every playing tick until ClearVideoAnchorEventArr empties it.
    /// </summary>
    private List<Dictionary<float, List<VideoAnchorEventMode>>> videoEventTimesArr = new List<Dictionary<float, List<VideoAnchorEventMode>>>();
    /// <summary>
    /// Measure after which the current anchor play segment ends. It is -1 when no end is pending,
    /// and CheckMeasureEndEvent sets it together with playEndOfMeasureCallback.
    /// </summary>
    private int playEndOfMeasureIndex = -1;
    /// <summary>
    /// Run once by OnMicroBeatCollisionDelegate when a played beat lies past playEndOfMeasureIndex.
    /// </summary>
    private Action playEndOfMeasureCallback = null;
    public float videoSeekTime = -1;
    public Action endPracticeCallback = null;
    /// <summary>
    /// Computed by GetIsVideoAnchorGame in _BranchSetData. It switches play, pause and game over to
    /// the video-driven flow, and it is false during audition play.
    /// </summary>
    public bool isVideoAnchorGame = false;
    /// <summary>
    /// True when any anchor play segment has need_practise equal to 1. It hides the drag bar and
    /// sets completeIsHasGetPastAnim when the video completes.
    /// </summary>
    public bool isVideoAnchorGameHasPractice = false;


    /**
     * 
     * video player
     * 
     */
    private RectTransform m_videoPlayer;
    /// <summary>
    /// Wrapper obtained from the m_videoPlayer panel. It loads, plays, seeks, mutes and changes the
    /// speed of the exercise video, and reports its state to OnVideoEvent2.
    /// </summary>
    private CSVideoPlayer videoPlayer;
    /// <summary>
    /// The background image and raw image of the video panel are both switched off when the learner
    /// collapses the video with the close button.
    /// </summary>
    private Image m_videoPlayerBgImg;
    /// <summary>
    /// The video frame image, disabled together with m_videoPlayerBgImg when the panel is
    /// collapsed. resetProgressSliderPosition reads its enabled flag to place the slider.
    /// </summary>
    private RawImage m_videoPlayerImg;
    /// <summary>
    /// Collapse toggle shown only when the config asks for the keyboard; it is rotated 180 degrees
    /// while the video is hidden.
    /// </summary>
    private RectTransform m_videoCloseBtn;




    /**
     * 
     * 钢琴键盘
     * 
     */

    private RectTransform m_keyboard;
    /// <summary>
    /// Small on-screen keyboard, used for highlighting the next keys while the learner plays a real
    /// instrument (audio or USB recognition).
    /// </summary>
    private PianoKeyboard _pianoKeyboard;


    /// <summary>
    /// Container of the large on-screen keyboard, which the learner plays directly; choosing it
    /// switches recognition to VirtualKeyboard.
    /// </summary>
    private RectTransform m_keyboard_big;
    /// <summary>
    /// The large keyboard component. reCenterKeyboard on it shifts the visible key range to fit the
    /// pitches in use.
    /// </summary>
    private PianoKeyboard _pianoKeyboardBig;

    /// <summary>
    /// Whichever of the two keyboards is active. It is assigned only on the no-video path, and many
    /// call sites test it with Unity's implicit bool before using it.
    /// </summary>
    private PianoKeyboard _curPianoKeyboard;

    /// <summary>
    /// Swaps between the small and big keyboards. It is only shown when the config opens the big
    /// keyboard.
    /// </summary>
    private RectTransform _changeKeyboardBtn;


    /// <summary>
    /// Error tip overlay. The left and right brackets slide around the beat the learner must play,
    /// and the text image floats under it during a measure rewind.
    /// </summary>
    private RectTransform m_errorTipObj;
    private RectTransform m_errorTip_left;
    private RectTransform m_errorTip_right;
    private RectTransform m_errorTip_text_obj;
    private Image m_errorTip_text;
    //右侧 进度条
    private Slider _progressSlider;

    /**
     * 右侧更多入口界面
     */
    private GRhythmMoreViewData _rhythmMoreViewData;

    /**
     * 
     * 播放乐谱，系列控制数据
     * 
     */
    private HandsMode _curHandsMode = HandsMode.AllHand;
    /// <summary>
    /// Taken from initData.music_notation_mode unless _forceSetGameMode is set by the wait-mode
    /// switch in the more panel. MoveContent scrolls the score in time, PlayAndMove waits on each
    /// beat, and MoveJudgeLineNode moves a judge line.
    /// </summary>
    private GameMode _curGameMode = GameMode.MoveJudgeLineNode;

    /// <summary>
    /// Chosen by resetRecognizeMode and the keyboard swap button. Audio listens through the
    /// microphone, USB takes MIDI key events, and VirtualKeyboard takes taps on the big on-screen
    /// keyboard.
    /// </summary>
    private RecognizeMode _curRecognizeMode = RecognizeMode.Audio;

    /// <summary>
    /// Set from initData.data_rhythmPlay.notation_type each time the layer is shown, and passed to
    /// _msLyaer.setNotationType.
    /// </summary>
    private MultiScore.NotationType _curNotationType = MultiScore.NotationType.SANZU;

    /// <summary>
    /// True once the learner turns on wait mode in the more panel. It keeps _curGameMode at
    /// PlayAndMove when _BranchSetData runs again.
    /// </summary>
    private bool _forceSetGameMode = false;
    private bool _forceSetMetronome = false;
    /// <summary>
    /// Gate for measure rewinds in checkMeasureErrorReturn. It starts true, is turned off for
    /// "kehou" entries before the more panel has been opened, and the more panel's toggle sets it
    /// after that.
    /// </summary>
    private bool _forceSetErrorReturn = true;


    /// <summary>
    /// Track indices of the shown tracks matching the mode: Staff tracks for musicNotation,
    /// NumberNotation tracks for musicNotationJian. A track's position in this list is its hand
    /// slot: position 0 is judged unless the hands mode is LeftHand, position 1 unless it is
    /// RightHand, so AllHand judges both.
    /// </summary>
    private List<int> _pianoTrackList = new List<int>();


    /// <summary>
    /// Holds key presses from the USB keyboard and the big on-screen keyboard. Wait mode compares
    /// the held keys with _curWaitPitchArr, and MoveContent mode checks timestamped presses against
    /// each beat.
    /// </summary>
    private PitchRecorder _pitchRecorder = new PitchRecorder();


    /// <summary>
    /// Measure index mapped to its first non-empty micro-beat among the judged tracks.
    /// measureErrorReturn rewinds to that micro-beat.
    /// </summary>
    private Dictionary<int, int> _measureFirstMBeatDict = new Dictionary<int, int>();
    /// <summary>
    /// Measure index mapped to the last micro-beat of that measure among the judged tracks, empty
    /// beats included. _checkIsLastBeatOfMeasure uses it to find where a measure ends.
    /// </summary>
    private Dictionary<int, int> _measureLastMBeatDict = new Dictionary<int, int>();

    /// <summary>
    /// Number of distinct judged micro-beats counted by initMeasureLastMBeatDict.
    /// </summary>
    private int _needRecognizeCount = 0;


    /// <summary>
    /// Micro-beat the learner is on. Wait mode advances it one beat at a time, Reset returns it to
    /// 0, and a measure rewind moves it to the measure's first beat.
    /// </summary>
    private int _curMicroBeatIndex = 0;
    /// <summary>
    /// Set only by measureErrorReturn; goNextMeasure skips to the measure after it.
    /// </summary>
    private int _curMeasureIndex = 0;

    /// <summary>
    /// Micro-beat of the first non-empty beat reached in wait mode, or -1 before then.
    /// forced_tips_voice_arr is indexed by a beat's distance from it.
    /// </summary>
    private int firstBeatIndexOffset = -1;
    /// <summary>
    /// Local paths of forced tip voices as [beat offset][type], where blank entries stay null. The
    /// callers use type 0 on reaching a beat, type 1 after a timeout and type 2 after a success or
    /// skip.
    /// </summary>
    private string[][] forced_tips_voice_arr = null;


    /// <summary>
    /// playError calls since the last success, skip or Reset. Voices play at 3 and 6, and the skip
    /// buttons appear at 3 during a measure rewind or at 8 otherwise.
    /// </summary>
    private int waitModeErrorTimes = 0;

    /// <summary>
    /// Filled in for each judged beat in MoveContent mode and either passed to
    /// AudioProcess.audioDispatch or used for the pitch recorder check.
    /// </summary>
    private AudioEvent audioEvent;

    /// <summary>
    /// 智能演唱fft相关
    /// </summary>
    private float[] lastFreArr;
    /// <summary>
    /// Pitches the wait mode is expecting for the current beat; null when nothing is awaited. Key
    /// handlers only judge presses while it is set.
    /// </summary>
    private int[] _curWaitPitchArr;
    /// <summary>
    /// Tracks the collapse state of the video panel. It is reset to false in _BranchSetData and
    /// flipped by the close button.
    /// </summary>
    private bool isVideoHidden;

    /// <summary>
    /// Local paths of the voices played on the 3rd error (index 0) and the 6th error (index 1, only
    /// if present) in wait mode.
    /// </summary>
    private string[] error_wait_voice_arr;


    private string[] score_skip_voice;
    /// <summary>
    /// Voice clips grouped by score band. PlayMeasureEndAudio picks a band using
    /// score_voice_dividing and then plays a random clip from that band.
    /// </summary>
    private string[][] score_voice2;
    /// <summary>
    /// Right-rate thresholds checked in order. PlayMeasureEndAudio only uses them when there are
    /// exactly three.
    /// </summary>
    private float[] score_voice_dividing;

    /// <summary>
    /// One entry per judged micro-beat, built by initMeasureLastMBeatDict with result 0 and updated
    /// by logRecognizeResult. clearRecognizeResultList and deleteRecognizeResultOfMeasure set
    /// result -1 and score 0 to mark an entry as unjudged. Measure rewinds, segment error returns
    /// and the final score are all computed from it.
    /// </summary>
    private List<PianoRecognizeResult> _recognizeResultList = new List<PianoRecognizeResult>();
    /// <summary>
    /// Micro-beat of the most recent logRecognizeResult call, or -1 after Reset. A fully tied beat
    /// copies that beat's result.
    /// </summary>
    private int _lastLogRecognizeResultIndex = -1;

    /// <summary>
    /// Copied from the config in initErrorReturnData. e02_noBack turns off segment error returns,
    /// and e01_fixedBack cuts the score into fixed-size segments when no positions are given.
    /// </summary>
    private EErrorBackType error_back_type;
    /// <summary>
    /// Measures per segment for e01_fixedBack, forced to at least 1.
    /// </summary>
    private int errorCheckPreCount;
    /// <summary>
    /// Error-return segments, each a start and end measure, built by initErrorReturnData or
    /// replaced by a single segment for an anchor practice segment. It is null for e02_noBack.
    /// </summary>
    private GRhythmErrorReturnCheck.CheckData[] checkDataArr;
    /// <summary>
    /// Segment currently being checked; it moves forward when a segment passes or is skipped.
    /// </summary>
    private int curCheckDataIndex;

    /// <summary>
    /// MIDI track used to sound on-screen key presses and audition notes; set to 1 when the layer
    /// is shown.
    /// </summary>
    private int pianoMidiTrackIndex;

    /// <summary>
    /// Number of rewinds to the current segment, reset when the segment passes.
    /// </summary>
    private int errorReturnRepeatCount;

    /// <summary>
    /// Low-speed state shared with GRhythmLowSpeed; it is created in initErrorReturnData unless the
    /// error-back type is e02_noBack. Its lowSpeedIndex uses the opposite order to the speed
    /// segment buttons.
    /// </summary>
    private LowSpeedData lsData;

    /// <summary>
    /// Set when a fully tied beat needs the result of the beat before it and that beat has no
    /// result yet. The next dealAudioCallBack then also applies its status to the following
    /// micro-beat.
    /// </summary>
    private bool _waitForTieResult = false;
    /// <summary>
    /// True during the 1.5 s rewind animation of measureErrorReturn, so checkMeasureErrorReturn
    /// does not start a second rewind in that time.
    /// </summary>
    private bool _isMeasureErrorReturing = false;
    /// <summary>
    /// Set by reCenterKeyboardKeys when the whole piece's pitch range does not fit on the big
    /// keyboard. The keyboard is then re-centred at the start of each measure.
    /// </summary>
    private bool needReCenterVituralKeyboard;
    /// <summary>
    /// Set when a single measure's range does not fit either, so the big keyboard is also
    /// re-centred on each beat inside the measure.
    /// </summary>
    private bool needReCenterVituralKeyboardWithBeat;

    /// <summary>
    /// Speed segment last chosen, 0 to 2, or -1 for none; without lsData (e02_noBack) it stays
    /// -1. It maps to lsData.lowSpeedIndex as 2 minus the segment: segment 2 gives index 0, and
    /// segment 0 gives index 2.
    /// </summary>
    private int _lastSetSpeedType = -1;

    /// <summary>
    /// Playback speed chosen for a video anchor exercise. It is reset to 1 when the layer is shown
    /// and displayed on the speed button.
    /// </summary>
    private float _anchorVideoSpeed = 1;
    /// <summary>
    /// Parsed ms_config. It can override measure_error_return_ratio and the layout values
    /// mn_space_height, mn_base_note_width, ns_space_height, ns_base_note_width and ns_beat_scale.
    /// </summary>
    private JSONObject _serverMsConfig = null;

    /// <summary>
    /// True while a measure rewind waits for the learner to play the measure's first beat correctly
    /// before normal playback resumes. While it is set, the wait-mode code paths run even in
    /// MoveContent mode.
    /// </summary>
    private bool _waitForFirstBeat = false;
    /// <summary>
    /// A measure is rewound when its error ratio, as computed in checkMeasureErrorReturn, exceeds
    /// this value; it defaults to 0.5 and the server config can override it.
    /// </summary>
    private float _measureErrorReturnRatio = 0.5f;

    /// <summary>
    /// Pitch classes the learner was heard or seen playing, rebuilt by each showErrorBeatShake
    /// call. Notes of the beat in this set flash rightBeatColor, and the other notes flash
    /// wrongBeatColor.
    /// </summary>
    private List<int> showErrorBeatShakeHasPitchList = new List<int>();
    private Color wrongBeatColor = ColorUtil.hexToColor("0xC40101");
    private Color rightBeatColor = ColorUtil.hexToColor("0x008A46");




    /**
     * 
     * 噪音引擎
     * 
     */
    private static bool useAIModel = true;
    /// <summary>
    /// Makes the loud-volume tip appear at most once for this layer instance.
    /// </summary>
    private bool _audioVolumeTipShowed = false;

    /**
     * 
     * usb相关
     * 
     */
    private List<int> lightPitchArr = new List<int>();

    /**
    * ***************游戏界面底部
    **/
    private const float BOTTOM_VIDEO_HEIGHT = 350;
    /// <summary>
    /// Bottom offsets of the score for each layout. The staff modes subtract STAVE_VIDEO_OFFSET, so
    /// with the small keyboard a staff score sits at 142 - 90 = 52 and a numbered score at 142;
    /// with video the values are 260 and 350.
    /// </summary>
    private const float BOTTOM_KEYBOARD_HEIGHT = 142;
    private const float BOTTOM_BIG_KEYBOARD_HEIGHT = 220;
    private const float STAVE_VIDEO_OFFSET = 90;

    /// <summary>
    /// ***********life cycle*************
    /// </summary>
    /// <param name="callLog"></param>
    protected override void _InitUI(string callLog = "")
    {
        // The root is enabled first, before the child controls are looked up and configured.
        rootRt.gameObject.SetActive(true);

        Debug.LogError("MusicNotationLayer1014 _InitUI");
        //获取控件
        _msLyaer = UITools.GetControl<MultiScore.MultiScoreLayer>(rootRt, "MultiScoreLayer");
        // Looked up on the same object as _msLyaer; it supplies the practice API over the same
        // score.
        _msPractice = UITools.GetControl<MultiScorePractice>(rootRt, "MultiScoreLayer");
        _msLyaer.gameObject.SetActive(true);
        //--------------------

        m_videoPlayer = UITools.GetControl<RectTransform>(rootRt, "m_videoPlayer");
        // The video panel is sized and placed at the bottom and kept hidden here. _BranchSetIsShow
        // loads the video into it later.
        videoPlayer = CSVideoPlayer.GetObj(m_videoPlayer);
        m_videoPlayer.gameObject.setContentSizeY(750);
        m_videoPlayer.gameObject.setPositionY(BOTTOM_VIDEO_HEIGHT);
        m_videoPlayer.gameObject.SetActive(false);

        m_videoPlayerBgImg = UITools.GetControl<Image>(rootRt, "m_videoPlayer");
        m_videoPlayerImg = UITools.GetControl<RawImage>(m_videoPlayer, "videoPlayer");

        m_videoCloseBtn = UITools.GetControl<RectTransform>(m_videoPlayer, "closeButton");
        // The close button sits just below the top edge of the panel. Its rotation, set later,
        // shows whether the video is collapsed.
        m_videoCloseBtn.gameObject.setPositionY(-85);

        m_keyboard = UITools.GetControl<RectTransform>(rootRt, "m_keyboard");
        // Both keyboards start hidden; _BranchSetIsShow activates at most one of them, and only
        // when there is no video.
        m_keyboard.gameObject.SetActive(false);
        _pianoKeyboard = m_keyboard.GetComponent<PianoKeyboard>();

        m_keyboard_big = UITools.GetControl<RectTransform>(rootRt, "m_keyboard_big");
        m_keyboard_big.gameObject.SetActive(false);
        _pianoKeyboardBig = m_keyboard_big.GetComponent<PianoKeyboard>();

        _changeKeyboardBtn = UITools.GetControl<RectTransform>(rootRt, "changeKeyboardBtn");
        _changeKeyboardBtn.gameObject.SetActive(false);
        // The swap button is wired once here. _BranchSetIsShow and
        // onBigSmaillKeyboardChangeBtnClick decide whether it is visible.
        _changeKeyboardBtn.GetComponent<Button>().onClick.AddListener(onBigSmaillKeyboardChangeBtnClick);

        m_errorTipObj = UITools.GetControl<RectTransform>(rootRt, "errorTipObj");
        m_errorTip_left = UITools.GetControl<RectTransform>(m_errorTipObj, "left");
        m_errorTip_right = UITools.GetControl<RectTransform>(m_errorTipObj, "right");
        m_errorTip_text_obj = UITools.GetControl<RectTransform>(m_errorTipObj, "text");
        m_errorTip_text = UITools.GetControl<Image>(m_errorTipObj, "text");

        // The tip starts hidden; showTimeoutTip shows it, and playSuccess, playErrorAndGoNext and
        // hiddenTimeoutTip hide it.
        m_errorTipObj.gameObject.SetActive(false);


        //右侧 进度条
        _progressSlider = UITools.GetControl<Slider>(rootRt, "progressSlider");


        // The manager must be a GSimple1001_InteractGameManage, since its iGameBtnPart is used
        // later for every button call.
        interactGameManage = employer.igManage as GSimple1001_InteractGameManage;
        iPartIGameBtn = interactGameManage.iGameBtnPart;

    }

    protected override void _SetIsShow(bool isShow)
    {
        Debug.LogError("MusicNotationLayer1014 _SetIsShow = " + isShow);

        //点击
        if (isShow)
        {
            // Assigning onClick replaces any earlier handler, so showing the layer again does not
            // stack tap handlers. A tap toggles the pause panel in OnMSClick.
            ClickListener.Get(rootRt.gameObject).onClick = (go) =>
            {
                OnMSClick();
            };
        }
    }


    protected override void _BranchSetData(IGInitData _initData, string callLog = "")
    {
        // Stores the cast config. The rest of the class reads it as GRhythm1014_InitData.
        initData = _initData as GRhythm1014_InitData;
        initData.isShowPlayManageClickView = false;

        // The top skip button is offered in normal play and withheld during audition play.
        initData.is_skip = !InteractGameBase.isAuditionPlay;

        string tempStr = string.Format("{0} MusicNotationLayer1014 _BranchSetData  initData.mode={1}", initData.id, initData.mode);
        Debug.LogError(tempStr);

        //url path
        string url_bgt = CUrlPathUtil.URLToPath(employer.initData.bgt_ms_url);
        // Remote URLs are mapped to local cache paths, and only the existence of the video file is
        // checked here.
        string url_video = CUrlPathUtil.URLToPath(employer.initData.bgt_video_url);
        string url_bgtMp3 = CUrlPathUtil.URLToPath(employer.initData.bgt_mp3_url);


        // Per-run wait and rewind flags are cleared so a reused layer starts outside any rewind.
        isVideoHidden = false;
        _waitForFirstBeat = false;
        _waitForTieResult = false;
        _isMeasureErrorReturing = false;

        if (File.Exists(url_video))
        {
            _hasVideo = true;
        }


        // set_hand maps 0 to AllHand and 1 to LeftHand, and any other value to RightHand.
        if (initData.set_hand == 0)
        {
            _curHandsMode = HandsMode.AllHand;
        }
        else if (initData.set_hand == 1)
        {
            _curHandsMode = HandsMode.LeftHand;
        }
        else
        {
            _curHandsMode = HandsMode.RightHand;
        }


        // A wait mode chosen in the more panel survives a reload of the data; otherwise the config
        // decides the game mode.
        if (!_forceSetGameMode)
        {
            _curGameMode = (GameMode)initData.music_notation_mode;
        }

        // After-class ("kehou") entries start with measure rewinds off unless the more panel
        // already exists from an earlier run.
        if (_rhythmMoreViewData == null && initData.enterType == IGInitData.EnterType.kehou)
        {
            _forceSetErrorReturn = false;
        }



        // Decides whether the video drives the score. The anchor arrays are parsed only in that
        // case, and the old fired-event record is cleared.
        isVideoAnchorGame = GetIsVideoAnchorGame();
        isVideoAnchorGameHasPractice = false;
        if (isVideoAnchorGame)
        {
            if (!System.String.IsNullOrEmpty(employer.initData.data_rhythmPlay.duration_skip_index))
            {
                durationSkipIndexArr = JSON.Parse(employer.initData.data_rhythmPlay.duration_skip_index).AsArray;
            }
            if (!System.String.IsNullOrEmpty(employer.initData.data_rhythmPlay.duration_play_index))
            {
                durationPlayIndexArr = JSON.Parse(employer.initData.data_rhythmPlay.duration_play_index).AsArray;
                if (durationPlayIndexArr != null)
                {
                    // Stops at the first play segment with need_practise 1. A single judged
                    // segment is enough to count the exercise as having practice.
                    for (int i = 0, max = durationPlayIndexArr.Count; i < max; i++)
                    {
                        JSONNode node = durationPlayIndexArr[i];
                        if (node["need_practise"].AsInt == 1)
                        {
                            isVideoAnchorGameHasPractice = true;
                            break;
                        }
                    }
                }
            }
            if (!System.String.IsNullOrEmpty(employer.initData.data_rhythmPlay.duration_highlight_index))
            {
                durationHighlightIndexArr = JSON.Parse(employer.initData.data_rhythmPlay.duration_highlight_index).AsArray;
            }
            ClearVideoAnchorEventArr();
        }




        // Forced tips are rebuilt for each data load, and the beat offset is cleared so the next
        // wait-mode beat defines it again.
        firstBeatIndexOffset = -1;
        forced_tips_voice_arr = null;
        if (initData.forced_tips_voice_arr != null && initData.forced_tips_voice_arr.Length > 0)
        {
            int length = initData.forced_tips_voice_arr.Length;

            forced_tips_voice_arr = new string[length][];
            for (int i = 0; i < length; i++)
            {
                int _l = initData.forced_tips_voice_arr[i].Length;
                forced_tips_voice_arr[i] = new string[_l];
                for (int j = 0; j < _l; j++)
                {
                    // Each path is trimmed first. Blank entries stay null, which
                    // checkAudioIfHasForcedTipsVoice treats as having no voice.
                    string str = initData.forced_tips_voice_arr[i][j].Trim();
                    if (!string.IsNullOrEmpty(str))
                    {
                        forced_tips_voice_arr[i][j] = CUrlPathUtil.URLToPath(str);
                    }
                }
            }
        }


        // Error voices are converted to local paths in order, so index 0 is the 3rd-error voice
        // and index 1 the 6th-error voice.
        if (employer.initData.error_wait_voice_arr != null && employer.initData.error_wait_voice_arr.Length > 0)
        {
            int length = initData.error_wait_voice_arr.Length;
            error_wait_voice_arr = new string[length];
            for (int i = 0; i < length; i++)
            {
                error_wait_voice_arr[i] = CUrlPathUtil.URLToPath(initData.error_wait_voice_arr[i]);
            }
        }

        if (employer.initData.data_rhythmPlay.score_skip_voice != null)
        {
            int length0 = initData.data_rhythmPlay.score_skip_voice.Length;
            score_skip_voice = new string[length0];
            for (int j = 0; j < length0; j++)
            {
                score_skip_voice[j] = CUrlPathUtil.URLToPath(initData.data_rhythmPlay.score_skip_voice[j]);
            }
        }


        // Score voices are converted band by band to local paths while keeping the [band][clip]
        // layout.
        if (employer.initData.data_rhythmPlay.score_voice2 != null)
        {
            int length0 = employer.initData.data_rhythmPlay.score_voice2.Length;
            score_voice2 = new string[length0][];
            for (int i = 0; i < length0; i++)
            {
                int length1 = employer.initData.data_rhythmPlay.score_voice2[i].Length;
                score_voice2[i] = new string[length1];
                for (int j = 0; j < length1; j++)
                {
                    score_voice2[i][j] = CUrlPathUtil.URLToPath(initData.data_rhythmPlay.score_voice2[i][j]);
                }
            }
        }

        if (employer.initData.data_rhythmPlay.score_voice_dividing != null)
        {
            score_voice_dividing = employer.initData.data_rhythmPlay.score_voice_dividing;
        }

        // The optional server config overrides the measure-rewind ratio here; the layout keys are
        // read in _BranchSetIsShow.
        if (!string.IsNullOrEmpty(employer.initData.ms_config))
        {
            _serverMsConfig = JSON.Parse(employer.initData.ms_config).AsObject;
            if (_serverMsConfig.AllKeys().Contains("measure_error_return_ratio"))
            {
                _measureErrorReturnRatio = _serverMsConfig["measure_error_return_ratio"].AsFloat;
            }
        }

        // Audition play only rewinds the video to its start.
        if (InteractGameBase.isAuditionPlay)
        {
            //模仿练习
            if (_hasVideo)
            {
                videoPlayer.Seek(0);
            }
        }
        else
        {
            // A non-empty _pianoTrackList means the score was already built by an earlier show, so
            // only the playback state is reset, and the video's own audio stays muted unless this
            // is an anchor game.
            if (_pianoTrackList != null && _pianoTrackList.Count > 0)
            {
                Reset();

                if (_hasVideo)
                {
                    videoPlayer.SetMuteAudio(!isVideoAnchorGame);
                }
            }
        }
    }


    protected override void _BranchUpdate(float deltaTime, float realtimeSinceStartup, string callLog = "")
    {
        // Keyboard shortcuts: Space counts the current beat as played correctly, and End registers
        // an error on it.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            playSuccess();
        }
        if (Input.GetKeyDown(KeyCode.End))
        {
            playError(null);
        }
    }

    protected override void _BranchBack(string callLog = "")
    {
        Debug.LogError("MusicNotationLayer1014 _BranchBack");

        // Leaving the game pauses playback, stops listening to the USB keyboard, and cancels the
        // pending 10 s beat timeout.
        _Pause();

        unRegisterMidiUSB();
        CDelay.RemoveDelay(WAITING_FOR_PITCH_ARR);
    }
    /// <summary>
    /// Keys for CDelay timers, so a pending timer can be cancelled by name: the wait-mode beat
    /// timeout, the delayed skip-measure button, and the audition step delay.
    /// </summary>
    private static string WAITING_FOR_PITCH_ARR = "waitingForPitchArr";
    private static string SKIP_CUR_MEASURE = "SKIP_CUR_MEASURE";
    private static string PLAYANDMOVE_LISTING = "PLAYANDMOVE_LISTING";

    /// <summary>
    /// Showing builds everything for a run: score, layout, keyboard, error-return segments, speed,
    /// hands, recognition input and USB hooks. Hiding tears down the MIDI player, USB hooks, lights
    /// and timers.
    /// </summary>
    protected override void _BranchSetIsShow(bool isShow, string callLog = "")
    {



        Debug.LogError("MusicNotationLayer1014 _BranchSetIsShow  isShow=" + isShow + "  initData.mode = " + initData.mode);

        if (isShow)
        {

            // Registers this layer as the target of the static native callbacks before any
            // recognition can start.
            _instance = this;
            _pitchRecorder.ClearRecord();

            m_errorTipObj.gameObject.SetActive(false);

            // The MIDI player is stopped and freed before the score reloads; initMIDIPlayer sets
            // it up again below.
            MidiPlayer.stop();
            MidiPlayer.free();

            _msLyaer.resetPoolFor1014();


            // Score callbacks: each beat collision comes to OnMicroBeatCollisionDelegate, the end
            // of the score to OnGameOverDelegate, taps to OnMSClick, and scrolling to
            // OnScrollValueChanged.
            _msLyaer.onMicroBeatCollisionDelegate = OnMicroBeatCollisionDelegate;
            _msLyaer.onGameOverDelegate = OnGameOverDelegate;
            _msLyaer.onScoreClick = OnMSClick;
            _msLyaer.onScrollValueChanged = OnScrollValueChanged;



            _msLyaer.ShowJudgeLineNode = false;
            // The moving cursor is shown only in MoveContent mode, and not in anchor games, which
            // turn it on per segment.
            _msLyaer.ShowCursorNode = _curGameMode == GameMode.MoveContent && !isVideoAnchorGame;
            _msLyaer.EnableSelectBeat = false;

            // The config's show flags are inverted into the layer's hide flags.
            _msLyaer.HiddenEmptyNode = !initData.data_rhythmPlay.is_show_empty;
            _msLyaer.HiddenMeasureSplit = !initData.data_rhythmPlay.is_show_measure;
            //先置0
            _msLyaer.CurPlayMode = MultiScore.PlayMode.STAVE;

            // Distance used by the score layer for beat collisions.
            _msLyaer.CollisionOffset = 18;

            // For the three declared game modes the result is SIMPLE, and MoveJudgeLineNode also
            // switches the play mode to LINE. MEDIUM remains only for values outside those three.
            MultiScore.ShowMode showMode = MultiScore.ShowMode.MEDIUM;
            if (_curGameMode == GameMode.MoveContent || _curGameMode == GameMode.PlayAndMove)
            {
                showMode = MultiScore.ShowMode.SIMPLE;
            }

            if (_curGameMode == GameMode.MoveJudgeLineNode)
            {
                showMode = MultiScore.ShowMode.SIMPLE;

                _msLyaer.CurPlayMode = MultiScore.PlayMode.LINE;
            }


            //设置三线谱，五线谱
            _curNotationType = (MultiScore.NotationType)initData.data_rhythmPlay.notation_type;
            _msLyaer.setNotationType(_curNotationType);

            string url_bgt = CUrlPathUtil.URLToPath(employer.initData.bgt_ms_url);
            // A downloaded score file is preferred. Otherwise the inline ms_data string is loaded,
            // and if that is empty nothing is loaded.
            if (File.Exists(url_bgt))
            {
                _msPractice.initData(url_bgt, "", 0, initData.mode == EGRhythm1014_Mode.musicNotation, 0, -1);
            }
            else
            {
                string ms_data = initData.ms_data;
                if (!string.IsNullOrEmpty(ms_data))
                {
                    _msPractice.initMS(ms_data, 0);
                }
            }


            if (initData.mode == EGRhythm1014_Mode.musicNotation)
            {

                // Staff layout: the space height defaults to 28, drops to 22 with video, or to 20
                // with video and a lyrics track, and the server keys can override both values.
                MultiScore.MSStyleConfig styleConfig = new MultiScore.MSStyleConfig();
                styleConfig.renderInfor.spaceHeight = 28;
                styleConfig.renderInfor.baseNoteWidth = -1;

                if (_hasVideo)
                {
                    if (_msLyaer.BgtInfor.lyricsTrackIndex == -1)
                    {
                        styleConfig.renderInfor.spaceHeight = 22;
                    }
                    else
                    {
                        styleConfig.renderInfor.spaceHeight = 20;
                    }
                }

                if (_serverMsConfig != null)
                {
                    if (_serverMsConfig.AllKeys().Contains("mn_space_height"))
                        styleConfig.renderInfor.spaceHeight = _serverMsConfig["mn_space_height"];
                    if (_serverMsConfig.AllKeys().Contains("mn_base_note_width"))
                        styleConfig.renderInfor.baseNoteWidth = _serverMsConfig["mn_base_note_width"];
                }

                _msPractice.initUI(showMode, MultiScore.ScoreType.MUSIC_NOTATION, -1, true, true, true, styleConfig, -1);
            }
            else if (initData.mode == EGRhythm1014_Mode.musicNotationJian)
            {

                // Numbered-notation layout: space height 20, with the note width and margin left
                // at -1 unless ns_* server keys set them.
                MultiScore.MSStyleConfig styleConfig = new MultiScore.MSStyleConfig();
                styleConfig.renderInfor.spaceHeight = 20;
                styleConfig.renderInfor.baseNoteWidth = -1;
                styleConfig.renderInfor.margin = -1;

                if (_serverMsConfig != null)
                {
                    if (_serverMsConfig.AllKeys().Contains("ns_space_height"))
                        styleConfig.renderInfor.spaceHeight = _serverMsConfig["ns_space_height"];
                    if (_serverMsConfig.AllKeys().Contains("ns_base_note_width"))
                        styleConfig.renderInfor.baseNoteWidth = _serverMsConfig["ns_base_note_width"];
                    if (_serverMsConfig.AllKeys().Contains("ns_beat_scale"))
                        styleConfig.renderInfor.margin = _serverMsConfig["ns_beat_scale"];
                }

                _msPractice.initUI(showMode, MultiScore.ScoreType.NUMNER_SIGN, -1, true, true, true, styleConfig, -1);
            }

            //禁止滚动
            _msLyaer.setEnableScroll(false);

            //设置钢琴音轨
            _pianoTrackList.Clear();
            // Collects the judged tracks in shown order. The first match becomes hand slot 0 and
            // the second hand slot 1.
            foreach (MultiScore.TrackInfor track in _msLyaer.ShowTrackList)
            {
                if ((initData.mode == EGRhythm1014_Mode.musicNotation && track.trackType == MultiScore.TrackType.Staff) ||
                    (initData.mode == EGRhythm1014_Mode.musicNotationJian && track.trackType == MultiScore.TrackType.NumberNotation))
                {
                    _pianoTrackList.Add(track.trackIndex);
                }
            }




            //加载背景音频
            string url_bgtMp3 = CUrlPathUtil.URLToPath(employer.initData.bgt_mp3_url);
            // The backing track is used only when its local file exists, and this is what enables
            // the backing-audio rules in resetBgAudioIsPlay.
            if (File.Exists(url_bgtMp3))
            {
                _msPractice.addAudioTrackName(url_bgtMp3);
                _hasBackAudioFile = true;
            }

            // The MIDI player is set up after the score and the audio track, with the metronome
            // state from the config.
            _msPractice.initMIDIPlayer(initData.data_rhythmPlay.isOpenMetronome, false, false);

            //设置视频
            if (_hasVideo)
            {
                // With video, both keyboards stay hidden, so the keyboard highlighting and
                // recognition-mode paths that need _curPianoKeyboard are not taken.
                m_keyboard.gameObject.SetActive(false);
                m_keyboard_big.gameObject.SetActive(false);

                string url_video = CUrlPathUtil.URLToPath(employer.initData.bgt_video_url);
                float tempWidth = ScreenResolution.width;
                // The video is shown at full screen width with a 16:9 height, for example 1920
                // wide gives 1080 high.
                float tempHeight = tempWidth * 9.0f / 16.0f;
                videoPlayer.para.bgIsCanClick = false;

                videoPlayer.para.videoAdapt = EVideoAdapt.bgAdaptVideoWidth_sizeColor;
                videoPlayer.para.videoShowSize = new Vector2(tempWidth, tempHeight);
                videoPlayer.para.palyEnd = CSVideoPlayer.PalyEnd.callback;
                // Anchor games load without Prepare; their playback is started by _Play.
                videoPlayer.Load(url_video, "", OnVideoEvent2, isVideoAnchorGame);
                if (isVideoAnchorGame)
                {
                    //锚点游戏，暂时先不作任何事
                }
                else
                {
                    videoPlayer.Prepare();
                }
                // The video's own audio is heard only in anchor games.
                videoPlayer.SetMuteAudio(!isVideoAnchorGame);

                m_videoPlayerBgImg.enabled = true;
                m_videoPlayerImg.enabled = true;
                if (initData.data_rhythmPlay.is_show_keyboard)
                {
                    m_videoCloseBtn.gameObject.SetActive(true);
                    m_videoCloseBtn.localEulerAngles = Vector3.zero;

                    m_videoCloseBtn.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
                    m_videoCloseBtn.gameObject.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        // Each tap flips the collapse state. The score is lowered to the bottom
                        // edge or raised above the video only in the scrolling modes, and the
                        // progress slider follows.
                        isVideoHidden = !isVideoHidden;
                        if (isVideoHidden)
                        {
                            m_videoCloseBtn.localEulerAngles = new Vector3(0, 0, 180);
                            m_videoPlayerBgImg.enabled = false;
                            m_videoPlayerImg.enabled = false;

                            if (_curGameMode == GameMode.MoveContent || _curGameMode == GameMode.PlayAndMove)
                            {
                                _msLyaer.gameObject.setPositionOffsetBottom(0);
                            }
                        }
                        else
                        {
                            m_videoCloseBtn.localEulerAngles = Vector3.zero;
                            m_videoPlayerBgImg.enabled = true;
                            m_videoPlayerImg.enabled = true;

                            if (_curGameMode == GameMode.MoveContent || _curGameMode == GameMode.PlayAndMove)
                            {
                                _msLyaer.gameObject.setPositionOffsetBottom(BOTTOM_VIDEO_HEIGHT - (initData.mode == EGRhythm1014_Mode.musicNotationJian ? 0 : STAVE_VIDEO_OFFSET));
                            }
                        }
                        resetProgressSliderPosition();
                    });
                }
                else
                {
                    m_videoCloseBtn.gameObject.SetActive(false);
                }

                // In the scrolling modes the score starts above the video panel: 350 for numbered
                // notation, 260 for staff.
                if (_curGameMode == GameMode.MoveContent || _curGameMode == GameMode.PlayAndMove)
                {
                    _msLyaer.gameObject.setPositionOffsetBottom(BOTTOM_VIDEO_HEIGHT - (initData.mode == EGRhythm1014_Mode.musicNotationJian ? 0 : STAVE_VIDEO_OFFSET));
                }
            }
            else
            {
                // The big keyboard is played directly, so recognition switches to VirtualKeyboard
                // and the swap button is offered.
                if (initData.data_rhythmPlay.is_show_keyboard_big)
                {
                    m_keyboard.gameObject.SetActive(false);
                    m_keyboard_big.gameObject.SetActive(true);
                    _changeKeyboardBtn.gameObject.SetActive(true);

                    _pianoKeyboardBig.setShow(initData.data_rhythmPlay.is_show_keyboard);
                    _pianoKeyboardBig.OnInputKeyDownAction = OnKeyboardInputKeyDownAction;
                    _pianoKeyboardBig.OnInputKeyUpAction = OnKeyboardInputKeyUpAction;
                    _curPianoKeyboard = _pianoKeyboardBig;

                    _curRecognizeMode = RecognizeMode.VirtualKeyboard;

                    _msLyaer.gameObject.setPositionOffsetBottom(BOTTOM_BIG_KEYBOARD_HEIGHT - (initData.mode == EGRhythm1014_Mode.musicNotationJian ? 0 : STAVE_VIDEO_OFFSET));
                }
                else
                {
                    // The small keyboard only shows hints. Hiding it through its own button lowers
                    // the score to the bottom edge, and showing it raises the score again.
                    m_keyboard.gameObject.SetActive(true);
                    m_keyboard_big.gameObject.SetActive(false);
                    _changeKeyboardBtn.gameObject.SetActive(false);

                    _pianoKeyboard.setShow(initData.data_rhythmPlay.is_show_keyboard);
                    _pianoKeyboard.OnInputKeyDownAction = OnKeyboardInputKeyDownAction;
                    _pianoKeyboard.OnInputKeyUpAction = OnKeyboardInputKeyUpAction;
                    _pianoKeyboard.OnShowKeyboardAction = (isShowKey) =>
                    {
                        if (isShowKey)
                        {
                            _msLyaer.gameObject.setPositionOffsetBottom(BOTTOM_KEYBOARD_HEIGHT - (initData.mode == EGRhythm1014_Mode.musicNotationJian ? 0 : STAVE_VIDEO_OFFSET));
                        }
                        else
                        {
                            _msLyaer.gameObject.setPositionOffsetBottom(0);
                        }
                        resetProgressSliderPosition();
                    };
                    _curPianoKeyboard = _pianoKeyboard;

                    _msLyaer.gameObject.setPositionOffsetBottom(BOTTOM_KEYBOARD_HEIGHT - (initData.mode == EGRhythm1014_Mode.musicNotationJian ? 0 : STAVE_VIDEO_OFFSET));

                }


            }



            // Runs after the score is loaded because the segments are cut from the main track's
            // measures, and before the speed restore below because it creates lsData.
            initErrorReturnData();

            //初始化低速播放
            float _speed = 1;
            // Restores the speed segment the learner picked last time and realigns lsData with it;
            // with none picked, segment 2 (full speed) is selected without firing the callback.
            if (iPartIGameBtn != null)
            {
                iPartIGameBtn.SetSpeedSegementCallback(OnSpeedSegementClickCallback);
                iPartIGameBtn.SetSpeedSegmentPianoMode(true);
                if (_lastSetSpeedType != -1)
                {
                    iPartIGameBtn.ChangeSpeedSegementTgWioutNoti(_lastSetSpeedType);
                    // Reading lsData here relies on _lastSetSpeedType only being set to a segment
                    // while lsData exists.
                    _speed = lsData.data.low_speed_arr[_lastSetSpeedType];
                    lsData.lowSpeed = _speed;

                    if (_lastSetSpeedType == 2)
                    {
                        lsData.lowSpeedIndex = 0;
                        lsData.lowSpeedIndex_last = 0;
                        lsData.repeatErrorCount = 0;
                    }
                    else if (_lastSetSpeedType == 0)
                    {
                        lsData.lowSpeedIndex = 2;
                        lsData.lowSpeedIndex_last = 2;
                        lsData.repeatErrorCount = 0;
                    }
                    else
                    {
                        lsData.lowSpeedIndex = 1;
                        lsData.lowSpeedIndex_last = 1;
                        lsData.repeatErrorCount = 0;
                    }

                }
                else
                {
                    iPartIGameBtn.ChangeSpeedSegementTgWioutNoti(2);
                }
            }
            // Tells the manager that no low-speed label is shown at the start.
            employer.BranchSendEventToManageObj("tag_lowSpeedSetIsShow", "isLowSpeed", false, "lowSpeed", 1);


            //设置手部
            iPartIGameBtn.SetHandsChangeAction(onHandsChangedCallback);
            // The hands mode is applied to the judge lines and track alpha before Reset and the
            // beat table, which depend on it.
            _setHandsMode(_curHandsMode);
            iPartIGameBtn.setHandsMode((int)_curHandsMode);

            //重置状态

            Reset();

            // Runs after Reset, whose clearRecognizeResultList would otherwise mark every entry
            // -1. It rebuilds the result list with result 0 for each beat of the tracks the
            // current hands mode plays.
            initMeasureLastMBeatDict();

            if (_curGameMode != GameMode.PlayAndMove)
            {
                // The continuous audio engine is used by MoveContent and MoveJudgeLineNode. Wait
                // mode starts recognition per beat instead.
                startAudioProcess();
            }

            pianoMidiTrackIndex = 1;


            // Removing the handlers before adding them keeps a second show from subscribing them
            // twice.
            unRegisterMidiUSB();
            UnitySingleton<MidiUsbControl>.Instance.onMidiNoteOffCallback += OnUsbControlMidiNoteOffCallback;
            UnitySingleton<MidiUsbControl>.Instance.onMidiNoteOnCallback += OnUsbControlMidiNoteOnCallback;
            UnitySingleton<MidiUsbControl>.Instance.onMidiDeviceChangedCallback += OnMidiDeviceChangedCallback;

            // Picks USB when a MIDI device is connected; otherwise the config chooses
            // VirtualKeyboard or Audio.
            resetRecognizeMode();

            // The big keyboard's visible range is fitted to the pitches of the piece before play
            // starts.
            if (_curRecognizeMode == RecognizeMode.VirtualKeyboard || _curPianoKeyboard == _pianoKeyboardBig)
            {
                reCenterKeyboardKeys();
            }

            // Applies the restored speed to practice playback and video, and updates the
            // backing-audio rules.
            _SetSpeed(_speed);

            _anchorVideoSpeed = 1;
            iPartIGameBtn.SetSpeedButtonText(_anchorVideoSpeed);

            resetProgressSliderPosition();

        }
        else
        {
            // On hide the static callbacks lose their target, so late native results are dropped
            // by audioCallBack.
            _instance = null;

            unRegisterMidiUSB();

            MidiPlayer.stop();
            MidiPlayer.free();

            // Hiding clears the hands and speed buttons from the pause panel, turns off every USB
            // key light, and cancels any pending beat timeout.
            iPartIGameBtn.ShowPianoBtns(false, false);

            UnitySingleton<MidiUsbControl>.Instance.UnLightAllLight();

            CDelay.RemoveDelay(WAITING_FOR_PITCH_ARR);

        }
    }

    /// <summary>
    /// Places the progress slider just above whichever bottom panel is visible: video 341, big
    /// keyboard 211, small keyboard 133, nothing -3. The video counts only while its image is
    /// enabled, that is, not collapsed.
    /// </summary>
    private void resetProgressSliderPosition()
    {
        if (m_videoPlayer.gameObject.activeSelf && m_videoPlayerImg.enabled)
        {
            _progressSlider.gameObject.setPositionY(341);
        }
        else
        {
            if (m_keyboard_big.gameObject.activeSelf && _pianoKeyboardBig.isKeyboardShowing)
            {
                _progressSlider.gameObject.setPositionY(211);
            }
            else if (m_keyboard.gameObject.activeSelf && _pianoKeyboard.isKeyboardShowing)
            {
                _progressSlider.gameObject.setPositionY(133);
            }
            else
            {
                _progressSlider.gameObject.setPositionY(-3);
            }
        }
    }

    /// <summary>
    /// Scans every micro-beat of the main track and, for beats on judged tracks only, records each
    /// measure's first non-empty and last micro-beat and adds one result entry per non-empty,
    /// non-tied micro-beat. For example, a measure 2 covering micro-beats 8 (empty), 9 (note), 10
    /// (tie) and 11 (note) gives first 9, last 11 and entries for 9 and 11.
    /// </summary>
    private void initMeasureLastMBeatDict()
    {
        _measureFirstMBeatDict.Clear();
        _measureLastMBeatDict.Clear();
        _recognizeResultList.Clear();

        int microBeatRenderLength = _msLyaer.getTrackRender(_msLyaer.CurMainTrackIndex).microBeatRenderLength;
        _needRecognizeCount = 0;
        List<int> tempList = new List<int>();
        for (int index = 0; index < microBeatRenderLength; index++)
        {
            int[] trackIndexArr;
            int[] beatIndexArr;
            int length = _msLyaer.getBeatIndexWithMicroBeatIndex(index, out trackIndexArr, out beatIndexArr);
            for (int i = 0; i < length; i++)
            {

                int trackIndex = trackIndexArr[i];
                int beatIndex = beatIndexArr[i];

                // _checkIsRecognizeTrack applies the hands mode, so a one-hand run builds its
                // tables and results from that hand's track only.
                if (!_checkIsRecognizeTrack(trackIndex))
                {
                    continue;
                }

                BeatRender beatRender = _msLyaer.getBeatRender(trackIndex, beatIndex);

                int measureRenderIndex = beatRender.measureRenderIndex;
                // Overwritten for every judged beat, and the scan runs in micro-beat order, so the
                // last write is the measure's final micro-beat even when that beat is empty.
                _measureLastMBeatDict[measureRenderIndex] = index;

                if (beatRender.isEmpty == 0)
                {
                    if (!_measureFirstMBeatDict.ContainsKey(measureRenderIndex))
                    {
                        _measureFirstMBeatDict[measureRenderIndex] = index;
                    }
                    else
                    {
                        // Keeps the smallest index when several tracks report the same measure.
                        _measureFirstMBeatDict[measureRenderIndex] = Math.Min(index, _measureFirstMBeatDict[measureRenderIndex]);
                    }

                    if (!RhythmUtil.isTieBeat(beatRender))
                    {
                        //相同的biat不重复添加
                        if (!tempList.Contains(index))
                        {
                            // tempList keeps a micro-beat where both hands have notes from being
                            // counted twice, and the entry takes its measure from the first track
                            // seen.
                            tempList.Add(index);

                            PianoRecognizeResult result = new PianoRecognizeResult();
                            result.microBeatIndex = index;
                            result.measureIndex = measureRenderIndex;
                            result.result = 0;
                            result.score = 0;

                            _recognizeResultList.Add(result);
                        }

                    }

                }
            }
        }

        _needRecognizeCount = tempList.Count;
    }


    /// <summary>
    /// Answers manager queries and handles manager commands by name. Query answers are written into
    /// paraDic, which is created when null and always returned.
    /// </summary>
    protected internal override Dictionary<string, object> BranchSendEvent(string eventName, Dictionary<string, object> paraDic)
    {
        if (paraDic == null)
        {
            paraDic = new Dictionary<string, object>();
        }
        switch (eventName)
        {
            case "tag_gameSwitchShowType":
                // Offers a switch to the other notation: numbered notation from staff, staff from
                // numbered. If switching is not allowed, e00_null is returned.
                if (initData.is_can_switch)
                {
                    if (initData.mode == EGRhythm1014_Mode.musicNotation)
                    {
                        paraDic[eventName] = EGameSwitchShowType.e04_jianpu;
                    }
                    else
                    {
                        paraDic[eventName] = EGameSwitchShowType.e03_wuxianpu;
                    }
                }
                else
                {
                    paraDic[eventName] = EGameSwitchShowType.e00_null;
                }


                break;

            case "tag_gameSwitch":
                Debug.LogError("MusicNotationLayer1014 切换模式");

                // The MIDI player is released before the manager switches notation.
                MidiPlayer.stop();
                MidiPlayer.free();

                break;
            case "tag_getIsShowSkipTopBtn":
                paraDic["tag_getIsShowSkipTopBtn"] = initData.is_skip;
                break;
            case "tag_isShowAuditionBtn":
                // The audition button is offered only if the config has an audition, lsData
                // exists, and the speed is exactly 1. Otherwise the key is left unset.
                if (employer.initData.data_rhythmPlay.is_has_audition)
                {
                    if (lsData != null)
                    {
                        float tempValue = lsData.lowSpeed;
                        if (CSUtils.CFloat.Equal(tempValue, 1))
                        {
                            paraDic["tag_isShowAuditionBtn"] = true;
                        }
                    }
                }
                break;
            case "tag_isShowMoreBtn":
                // The more button is never offered in anchor games; otherwise it is offered in
                // MoveContent mode or once wait mode has been forced.
                if (!isVideoAnchorGame)
                {
                    if (_curGameMode == GameMode.MoveContent || _forceSetGameMode)
                    {
                        paraDic["tag_isShowMoreBtn"] = true;
                    }
                }
                break;
            case "tag_iGame_jumpNext":
                employer.BranchSendEventToManageObj("tag_setIsShowSkipBtn", "isShow", false);
                employer.BranchSendEventToManageObj("tag_setIsShowSkipCurrBtn", "isShow", false);
                // During a measure rewind, skipping moves on to the next measure. Otherwise the
                // current beat is marked wrong and play moves to the next beat.
                if (_waitForFirstBeat)
                {
                    goNextMeasure();
                }
                else
                {
                    playErrorAndGoNext();
                }
                break;
            case "tag_moreBtnClick":
                {
                    if (_rhythmMoreViewData == null)
                    {
                        // The panel's data is created on first use, which is also what ends the
                        // "kehou" rule in _BranchSetData. The metronome and error-return values
                        // are refreshed on every open.
                        _rhythmMoreViewData = new GRhythmMoreViewData();
                        _rhythmMoreViewData.isWaitMode = _curGameMode == GameMode.PlayAndMove ? 1 : 0;
                        _rhythmMoreViewData.pdf_url = initData.bgt_pdf_url;
                    }

                    _rhythmMoreViewData.isMetronome = initData.data_rhythmPlay.isOpenMetronome ? 1 : 0;
                    _rhythmMoreViewData.errorReturn = _forceSetErrorReturn ? 1 : 0;

                    GRhythmMoreView.GetObj().Show(_rhythmMoreViewData,
                        (GRhythmMoreView.ClickType type, object value) =>
                        {
                            switch (type)
                            {
                                case GRhythmMoreView.ClickType.DownloadPDF:
                                    {
                                        if (!string.IsNullOrEmpty(initData.bgt_pdf_url))
                                        {
                                            NativeBridgeHelper.OpenURL(initData.bgt_pdf_url, -1);
                                        }
                                        break;
                                    }


                                case GRhythmMoreView.ClickType.WaitMode:
                                    {
                                        // Turning wait mode on forces PlayAndMove; turning it off
                                        // restores the config's mode. Reset then rewinds to the
                                        // first beat, as the mode change invalidates the position.
                                        bool curIsOn = (bool)value;
                                        if (curIsOn)
                                        {
                                            _curGameMode = GameMode.PlayAndMove;
                                            _forceSetGameMode = true;
                                            _rhythmMoreViewData.isWaitMode = 1;
                                        }
                                        else
                                        {
                                            _curGameMode = (GameMode)initData.music_notation_mode;
                                            _forceSetGameMode = false;
                                            _rhythmMoreViewData.isWaitMode = 0;
                                        }

                                        Reset();
                                        break;
                                    }


                                case GRhythmMoreView.ClickType.Metronome:
                                    {

                                        // Writes the choice back into the config, so later
                                        // _BranchSetIsPlay and resetBgAudioIsPlay calls follow it.
                                        bool curIsOn = (bool)value;
                                        initData.data_rhythmPlay.isOpenMetronome = curIsOn;
                                        _forceSetMetronome = curIsOn;
                                        _rhythmMoreViewData.isMetronome = curIsOn ? 1 : 0;
                                        break;
                                    }
                                case GRhythmMoreView.ClickType.ErrorReturn:
                                    {
                                        bool curIsOn = (bool)value;
                                        // Only future measure rewinds are affected; segment error
                                        // returns do not read this flag.
                                        _forceSetErrorReturn = curIsOn;
                                        _rhythmMoreViewData.errorReturn = curIsOn ? 1 : 0;
                                        break;
                                    }
                            }
                        });

                    break;
                }
        }


        return paraDic;
    }

    /// <summary>
    /// Starting or stopping play. Audition play lets the learner hear the piece: the tracks are
    /// unmuted, or the video audio when there is video. Normal play mutes the tracks so only the
    /// learner is heard.
    /// </summary>
    protected override void _BranchSetIsPlay(bool isPlay, IGPlayData para, string callLog = "")
    {
        Debug.LogError(string.Format("MusicNotationLayer1014 _BranchSetIsPlay  isPlay={0}  isAuditionPlay={1}", isPlay, InteractGameBase.isAuditionPlay));
        if (isPlay)
        {
            if (InteractGameBase.isAuditionPlay)
            {
                if (!_hasVideo)
                {
                    _curPianoKeyboard.setShow(true);
                    _msPractice._turnOnAllTrack();
                }
                else
                {
                    videoPlayer.SetMuteAudio(false);
                    videoPlayer.Prepare();
                }

                // In wait mode, audition first pauses to cancel pending step timers before _Play
                // restarts the beat.
                if (_curGameMode == GameMode.PlayAndMove)
                {
                    _Pause();
                }
            }
            else
            {
                _msPractice._turnOffAllTrack();
            }

            // The metronome follows the config each time play starts; resetBgAudioIsPlay may still
            // turn it on at low speed.
            if (initData.data_rhythmPlay.isOpenMetronome)
            {
                _msPractice.turnOnMetronome();
            }
            else
            {
                _msPractice.turnOffMetronome();
            }

            iPartIGameBtn.ShowPianoBtns(false, false);

            // Equivalent to PlayAndMove, an anchor game, or a measure rewind in progress: these
            // start at once, because they wait or follow the video. Other modes first run the
            // manager's 3-2-1 countdown.
            if (!(_curGameMode != GameMode.PlayAndMove && !isVideoAnchorGame) || _waitForFirstBeat)
            {
                _Play();
            }
            else
            {
                System.Action<EStartWait> onCDCallback = (EStartWait a) =>
                {
                    _Play();
                };
                System.Action onCountdownBreakCallback = () =>
                {
                };
                employer.BranchSendEventToManageObj("tag_play321CountDown", "iGame", employer, "callback", onCDCallback, "breakCallback", onCountdownBreakCallback);
            }

            //禁止滚动
            _msLyaer.setEnableScroll(false);

            // The loud-volume tip only matters in MoveContent mode, where the microphone listens
            // while the score plays.
            if (_curGameMode == GameMode.MoveContent)
            {
                DelayCheckAudio();
            }
        }
        else
        {
            _Pause();

            // Stopping also silences any voice or tip mp3 still playing.
            AudioManager.Instance.StopMp3();

            //允许滚动
            _msLyaer.setEnableScroll(_curGameMode == GameMode.MoveContent);
        }

    }

    /// <summary>
    /// Stores the speed, recomputes the backing audio and metronome rules, then applies the speed
    /// to the score playback and, if present, the video.
    /// </summary>
    private void _SetSpeed(float speed)
    {

        if (lsData != null)
        {
            lsData.lowSpeed = speed;
        }

        resetBgAudioIsPlay();

        _msPractice.SetSpeed(speed);

        if (_hasVideo)
        {
            videoPlayer.SetSpeed(speed);
        }
    }

    /// <summary>
    /// Starts or resumes play for the current mode. Anchor games restart the video, and the score
    /// too inside a segment. Wait mode arms recognition and re-enters the current beat. The
    /// scrolling modes start backing audio, video and score together.
    /// </summary>
    private void _Play()
    {
        if (isVideoAnchorGame)
        {
            if (isVideoAnochorStavePlaying)
            {
                // Resuming a judged anchor segment goes through a countdown. After a low-speed
                // return the flag is cleared and play restarts directly.
                if (isVideoAnochorStavePlayingAndRecognize && !isVideoAnochorStavePlayingAndRecognizeErrorReturn)
                {
                    countdownAndPlay(() =>
                    {
                        videoPlayer.Play();
                        _msPractice.Play();
                    });
                }
                else
                {
                    isVideoAnochorStavePlayingAndRecognizeErrorReturn = false;
                    videoPlayer.Play();
                    _msPractice.Play();
                }
            }
            else
            {
                videoPlayer.Play();
            }
        }
        else
        {
            if (_curGameMode == GameMode.PlayAndMove || _waitForFirstBeat)
            {
                // Wait mode plays nothing back, so the ES setting is turned off.
                AudioProcess.enableES(0);

                if (!InteractGameBase.isAuditionPlay)
                {
                    if (_curRecognizeMode == RecognizeMode.Audio)
                    {
                        if (useAIModel)
                        {
                            // Starts AudioLib with no target pitches and an empty callback; the
                            // per-beat targets are set later by recognizeChord through
                            // waitForPitchArr.
                            AudioLib.StartRecognize(null, null, 0.1f, null, (result, dataArr, tonesRepeatCount) =>
                            {

                            }, true, false, null);
                            AudioLib.InitSinglehord();
                            AudioLib.SetIsPlay(true);
                        }
                        else
                        {
                            startChordTune();
                        }
                    }
                    else
                    {
                        // With USB or an on-screen keyboard, old key presses are cleared instead.
                        _pitchRecorder.ClearRecord();
                    }
                }

                // Re-entering the current beat sets the target pitches and the timeout again.
                OnMicroBeatCollisionDelegate(_curMicroBeatIndex, null);
            }
            else
            {
                // Backing audio and ES are configured before the video and score start, so the
                // first beats play with the right mix.
                resetBgAudioIsPlay();
                resetAudioES();

                //开始播放
                if (_hasVideo)
                {
                    videoPlayer.Play();
                }
                _msPractice.Play();
            }
        }
    }

    private void _Pause()
    {

        // All pending step, beat-timeout and skip-button timers are cancelled first, so nothing
        // fires while paused.
        CDelay.RemoveDelay(PLAYANDMOVE_LISTING);

        CDelay.RemoveDelay(WAITING_FOR_PITCH_ARR);
        CDelay.RemoveDelay(SKIP_CUR_MEASURE);

        if (isVideoAnchorGame)
        {
            if (_hasVideo)
            {
                videoPlayer.Pause();
            }
            _msPractice.Pause();
        }
        else
        {
            // Wait mode only has to stop the listening engine; the scrolling modes pause the video
            // and score.
            if (_curGameMode == GameMode.PlayAndMove || _waitForFirstBeat)
            {
                if (useAIModel)
                {
                    AudioLib.Stop();
                }
                else
                {
                    stopChordTune();
                }
            }
            else
            {
                if (_hasVideo)
                {
                    videoPlayer.Pause();
                }
                _msPractice.Pause();
            }
        }
    }

    /// <summary>
    /// The drag bar is offered only for anchor games without practice segments, and never during
    /// audition play.
    /// </summary>
    public override bool isShowDragBar
    {
        get
        {

            if (InteractGameBase.isAuditionPlay)
            {
                return false;
            }
            if (isVideoAnchorGame && !isVideoAnchorGameHasPractice)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Restarts an anchor video at a new speed: pause, rewind, set both speeds, reset the score,
    /// rewind again, and clear the fired anchors so they trigger again from the start. On Android
    /// playback resumes after a 1 s delay, elsewhere at once.
    /// </summary>
    public void setVideoAnchorSpeed(float speed)
    {
        _anchorVideoSpeed = speed;

        _Pause();
        videoPlayer.Seek(0);
        videoPlayer.SetSpeed(speed);
        _msPractice.SetSpeed(speed);
        Reset();

        videoPlayer.Seek(0);
        ClearVideoAnchorEventArr();

        if (PlatformUtil.isAndroid())
        {
            CDelay.Delay(1.0f, false).onCallback = (delay) =>
            {
                _Play();
                employer.BranchSendEventToManageObj("tag_NeedPause", "isPlay", true);
            };
        }
        else
        {
            _Play();
            employer.BranchSendEventToManageObj("tag_NeedPause", "isPlay", true);
        }
    }

    float InteractGameDrag.dragCurrProgress(out string progressTxt)
    {
        // Always reports full progress with empty text.
        progressTxt = "";
        return 1;
    }

    public void DragEvent(EFingerEvent eventType, float progress, out string progressTxt)
    {
        progressTxt = "";
    }

    /// <summary>
    /// Getter-only auto-property that is never assigned, so it reads as 0.
    /// </summary>
    public override float dragCurrProgress { get; }

    public override void DragEvent(EFingerEvent eventType, float progress)
    {
    }

    /// <summary>
    /// The speed buttons appear only in MoveContent mode, outside anchor games and audition play.
    /// </summary>
    private bool _isShowSpeedButtons()
    {
        if (isVideoAnchorGame)
        {
            return false;
        }
        else if (InteractGameBase.isAuditionPlay)
        {
            return false;
        }
        return _curGameMode == GameMode.MoveContent;
    }



    /// <summary>
    /// Builds the 3-2-1 countdown data from the main track at the current low speed, or 1 without
    /// lsData. It also lights the USB keys of the current beat during the countdown.
    /// </summary>
    public override Midi321CountDownData Get321Data()
    {
        MusicScoreRender musicScoreRender = _msLyaer.MusicScoreRender;

        Midi321CountDownData data = new Midi321CountDownData();
        data.Init(musicScoreRender, musicScoreRender.trackRenderArr[_msLyaer.CurMainTrackIndex]);
        data.isSpeak = false;
        data.lowSpeed = lsData != null ? lsData.lowSpeed : 1;

        CMono.mono.StartCoroutine(bringUSBLight(_curMicroBeatIndex));

        return data;
    }

    /// <summary>
    /// Wait-mode step for one micro-beat. When the beat has notes, it collects the untied pitches,
    /// plays the forced tip for a newly reached beat, and then waits for the learner (or plays the
    /// notes itself in audition). An empty beat is skipped at once, and the end of the score ends
    /// the game.
    /// </summary>
    void onMoveToBeatCallback(int microBeatIndex, List<BeatRender> needRecognizeBeats)
    {
        bool loadFFTOrBeforeSame = false;
        bool checkSingTogether = false;

        if (needRecognizeBeats.Count > 0)
        {
            // The first non-empty beat fixes firstBeatIndexOffset. A later call counts as a new
            // beat only when the index changes, so a timeout re-entry on the same beat does not
            // replay its tip.
            if (firstBeatIndexOffset == -1)
            {
                loadFFTOrBeforeSame = true;
                firstBeatIndexOffset = microBeatIndex;
            }
            else
            {
                if (_curMicroBeatIndex != microBeatIndex)
                {
                    loadFFTOrBeforeSame = true;
                }
            }

            _curMicroBeatIndex = microBeatIndex;
            int measureIndex = needRecognizeBeats[0].measureRenderIndex;
            // The score scrolls to the beat's measure, except during a measure rewind, which has
            // already scrolled there.
            if (!_waitForFirstBeat)
            {
                _msLyaer.scrollToMeasure(measureIndex, true);
            }

            List<int> pitchList = new List<int>();
            List<int> soundList = new List<int>();
            byte[] tuneArr = _msLyaer.getTrackRender(_msLyaer.CurMainTrackIndex).tuneArr;
            int[] pitchArr = null;
            int[] soundArr = null;
            // One judged hand. Each untied note contributes its pitch, tuneArr[index] + fret, and
            // the pair (index + 1, fret). For example, index 2 with tuneArr[2] = 60 and fret 4
            // gives pitch 64 and the pair (3, 4).
            if (needRecognizeBeats.Count == 1)
            {
                BeatRender beatRender = needRecognizeBeats[0];

                int noteCount = beatRender.noteRenderArr.Length;
                int tieCount = 0;
                for (int i = 0; i < noteCount; i++)
                {
                    NoteRender noteRender = beatRender.noteRenderArr[i];
                    if (noteRender.isTied == 1)
                    {
                        tieCount++;
                        continue;
                    }

                    int pitch = tuneArr[noteRender.index] + noteRender.fret;
                    pitchList.Add(pitch);

                    soundList.Add(noteRender.index + 1);
                    soundList.Add(noteRender.fret);
                }

                // True when every note is tied, or when the beat has no notes; such a beat needs
                // nothing new to be played.
                checkSingTogether = noteCount == tieCount;
                pitchArr = pitchList.ToArray();
                soundArr = soundList.ToArray();
            }
            else if (needRecognizeBeats.Count == 2)
            {
                BeatRender beatRender0 = needRecognizeBeats[0];
                BeatRender beatRender1 = needRecognizeBeats[1];

                bool _believe = false;
                int noteCount = beatRender0.noteRenderArr.Length;
                int tieCount = 0;
                for (int i = 0; i < noteCount; i++)
                {
                    NoteRender noteRender = beatRender0.noteRenderArr[i];
                    if (beatRender0.noteRenderArr[i].isTied == 1)
                    {
                        tieCount++;
                        continue;
                    }

                    int pitch = tuneArr[noteRender.index] + noteRender.fret;
                    pitchList.Add(pitch);

                    soundList.Add(noteRender.index + 1);
                    soundList.Add(noteRender.fret);
                }
                _believe = noteCount == tieCount;

                bool _believe1 = false;
                noteCount = beatRender1.noteRenderArr.Length;
                tieCount = 0;
                for (int i = 0; i < noteCount; i++)
                {
                    NoteRender noteRender = beatRender1.noteRenderArr[i];
                    if (beatRender1.noteRenderArr[i].isTied == 1)
                    {
                        tieCount++;
                        continue;
                    }
                    int pitch = tuneArr[noteRender.index] + noteRender.fret;
                    pitchList.Add(pitch);

                    soundList.Add(noteRender.index + 1);
                    soundList.Add(noteRender.fret);
                }
                _believe1 = noteCount == tieCount;
                checkSingTogether = _believe & _believe1;

                pitchArr = pitchList.ToArray();
                soundArr = soundList.ToArray();
            }

            // A fully tied beat counts as played correctly straight away, and the waiting step
            // below still runs after it.
            if (checkSingTogether)
            {
                playSuccess();
            }
            // In audition the layer plays the beat itself; otherwise it waits for the learner's
            // pitches with a 10 s timeout.
            Action delayPlayAndProgress = () =>
            {
                if (InteractGameBase.isAuditionPlay)
                {
                    playMidiAndShowNext(pitchArr);
                }
                else
                {
                    waitForPitchArr(microBeatIndex, pitchArr, soundArr);
                }
            };
            // The arrival tip (type 0) plays first only for a newly reached beat, and the waiting
            // step starts when that voice ends normally.
            if (loadFFTOrBeforeSame)
            {
                checkAudioIfHasForcedTipsVoice(_curMicroBeatIndex, 0, delayPlayAndProgress);
            }
            else
            {
                delayPlayAndProgress();
            }
        }
        else
        {
            // No judged notes here, so the next micro-beat is taken at once, and moving past the
            // last one ends the game.
            microBeatIndex++;
            if (!(microBeatIndex < _msLyaer.getTrackRender(_msLyaer.CurMainTrackIndex).microBeatRenderLength))
            {
                OnGameOverDelegate();
            }
            else
            {
                OnMicroBeatCollisionDelegate(microBeatIndex, null);
            }
        }
    }

    /// <summary>
    /// Audition wait mode: 1 s after the beat arrives its pitches are played at velocity 127 and
    /// marked right, and 1 s later playSuccess advances. Both timers use the PLAYANDMOVE_LISTING
    /// key so _Pause and Reset can cancel them.
    /// </summary>
    private void playMidiAndShowNext(int[] pitchArr)
    {
        if (employer.currIsPlay && InteractGameBase.isAuditionPlay)
        {
            CDelay.Delay(1.0f, false, PLAYANDMOVE_LISTING).onCallback = (delay) =>
            {
                MidiToolbox.midiToolbox_playNode(pitchArr, generateDynamicArr(pitchArr.Length, 127), pianoMidiTrackIndex);
                changeBeatColor(_curMicroBeatIndex, 1);

                // The first timer is removed by key before the second one reuses the key.
                CDelay.RemoveDelay(PLAYANDMOVE_LISTING);

                CDelay.Delay(1.0f, false, PLAYANDMOVE_LISTING).onCallback = (delay1) =>
                {
                    playSuccess();
                };
            };
        }
    }

    /// <summary>
    /// Returns an array of the given length with every element equal to dynamic; length 0 gives an
    /// empty array.
    /// </summary>
    private int[] generateDynamicArr(int length, int dynamic)
    {
        int[] outputArr = new int[length];
        for (int i = 0; i < length; i++)
        {
            outputArr[i] = dynamic;
        }
        return outputArr;
    }

    /// <summary>
    /// Handles a correctly played beat in wait mode or during a rewind. It cancels the timers and
    /// recognition, clears the awaited pitches and the error count, colours the beat right, hides
    /// the skip buttons and key hints, and either resumes normal play after a rewind or moves to
    /// the next beat.
    /// </summary>
    void playSuccess()
    {
        CDelay.RemoveDelay(SKIP_CUR_MEASURE);
        CDelay.RemoveDelay(WAITING_FOR_PITCH_ARR);
        AudioLib.RecognizeCancel();
        _curWaitPitchArr = null;
        waitModeErrorTimes = 0;
        m_errorTipObj.gameObject.SetActive(false);

        int microBeatRenderLength = _msLyaer.getTrackRender(_msLyaer.CurMainTrackIndex).microBeatRenderLength;

        // Colours only the hands being played; see changeBeatColor.
        changeBeatColor(_curMicroBeatIndex, 1);

        employer.BranchSendEventToManageObj("tag_setIsShowSkipBtn", "isShow", false, "showText", "跳过整条练习");
        employer.BranchSendEventToManageObj("tag_setIsShowSkipCurrBtn", "isShow", false);



        // The virtual mode or the big keyboard, and only when a keyboard is set.
        if ((_curRecognizeMode == RecognizeMode.VirtualKeyboard || _curPianoKeyboard == _pianoKeyboardBig) && _curPianoKeyboard)
        {
            // Key hints are cleared for both hand slots when two piano tracks exist.
            _curPianoKeyboard.RecyleKeys(0);
            if (_pianoTrackList.Count > 1)
            {
                _curPianoKeyboard.RecyleKeys(1);
            }
        }

        UnitySingleton<MidiUsbControl>.Instance.UnLightAllLight();

        // End of a measure rewind: the first beat is logged as result 5, the score is moved to it,
        // and _Play, now in the normal branch, resumes playback from there.
        if (_waitForFirstBeat)
        {
            _Pause();

            m_errorTip_text_obj.DOKill(false);

            _waitForFirstBeat = false;

            logRecognizeResult(_curMicroBeatIndex, 5);

            _msLyaer.SetCurMicroBeatIndex(_curMicroBeatIndex);
            _Play();

            // Lights the USB keys for the beat after the rewound one, if there is one.
            if (_curMicroBeatIndex + 1 < microBeatRenderLength)
            {
                CMono.mono.StartCoroutine(bringUSBLight(_curMicroBeatIndex + 1));
            }
        }
        else
        {
            if (_curMicroBeatIndex + 1 < microBeatRenderLength)
            {
                // After the after-success tip (type 2) the next beat is entered. On the last beat
                // the game ends after 1.5 s.
                checkAudioIfHasForcedTipsVoice(_curMicroBeatIndex, 2, () =>
                {
                    OnMicroBeatCollisionDelegate(_curMicroBeatIndex + 1, null);
                });
            }
            else
            {
                CDelay.Delay(1.5f, false).onCallback = (delay) =>
                {
                    OnGameOverDelegate();
                };
            }
        }
    }

    /// <summary>
    /// Skip from the current wait-mode beat: the beat is coloured wrong and play moves on like
    /// playSuccess, except that no result is logged and the skip buttons and USB lights are left as
    /// they are.
    /// </summary>
    void playErrorAndGoNext()
    {
        CDelay.RemoveDelay(WAITING_FOR_PITCH_ARR);
        AudioLib.RecognizeCancel();
        _curWaitPitchArr = null;
        waitModeErrorTimes = 0;
        m_errorTipObj.gameObject.SetActive(false);

        int microBeatRenderLength = _msLyaer.getTrackRender(_msLyaer.CurMainTrackIndex).microBeatRenderLength;

        changeBeatColor(_curMicroBeatIndex, 0);

        if ((_curRecognizeMode == RecognizeMode.VirtualKeyboard || _curPianoKeyboard == _pianoKeyboardBig) && _curPianoKeyboard)
        {
            _curPianoKeyboard.RecyleKeys(0);
            if (_pianoTrackList.Count > 1)
            {
                _curPianoKeyboard.RecyleKeys(1);
            }
        }

        if (_curMicroBeatIndex + 1 < microBeatRenderLength)
        {
            checkAudioIfHasForcedTipsVoice(_curMicroBeatIndex, 2, () =>
            {
                OnMicroBeatCollisionDelegate(_curMicroBeatIndex + 1, null);
            });
        }
        else
        {
            CDelay.Delay(1.5f, false).onCallback = (delay) =>
            {
                OnGameOverDelegate();
            };
        }
    }

    /// <summary>
    /// Skips the rest of a measure rewind: it pauses, clears the rewind state, scrolls to the
    /// measure after _curMeasureIndex, and after 1 s runs the countdown and then plays. At the last
    /// measure the countdown starts at once. Breaking the countdown stops play.
    /// </summary>
    void goNextMeasure()
    {
        _Pause();
        CDelay.RemoveDelay(WAITING_FOR_PITCH_ARR);
        AudioLib.RecognizeCancel();
        _curWaitPitchArr = null;
        waitModeErrorTimes = 0;
        m_errorTipObj.gameObject.SetActive(false);

        _waitForFirstBeat = false;
        int nextIndex = _curMeasureIndex + 1;
        System.Action<EStartWait> onCDCallback = (EStartWait a) =>
        {
            _Play();
            employer.BranchSendEventToManageObj("tag_NeedPause", "isPlay", true);
        };
        System.Action onCountdownBreakCallback = () =>
        {
            BranchSetIsPlay(false);
        };
        if (nextIndex < _msLyaer.getTrackRender(_msLyaer.CurMainTrackIndex).measureRenderLength)
        {
            _msLyaer.scrollToMeasure(nextIndex, true);
            CDelay.Delay(1.0f, false).onCallback = (delay) =>
            {
                employer.BranchSendEventToManageObj("tag_play321CountDown", "iGame", employer, "callback", onCDCallback, "breakCallback", onCountdownBreakCallback);
            };
        }
        else
        {
            employer.BranchSendEventToManageObj("tag_play321CountDown", "iGame", employer, "callback", onCDCallback, "breakCallback", onCountdownBreakCallback);
        }
    }

    /// <summary>
    /// Recolours the beat nodes at a micro-beat on the judged hand slots only. Status 1 is used for
    /// right and 0 for wrong.
    /// </summary>
    private void changeBeatColor(int microBeatIndex, int status = 1)
    {
        int[] trackIndexArr;
        int[] beatIndexArr;
        int length = _msLyaer.getBeatIndexWithMicroBeatIndex(microBeatIndex, out trackIndexArr, out beatIndexArr);
        for (int i = 0; i < length; i++)
        {
            int trackIndex = trackIndexArr[i];
            int beatIndex = beatIndexArr[i];
            if (!_pianoTrackList.Contains(trackIndex))
            {
                continue;
            }

            int _trackIndex = _pianoTrackList.IndexOf(trackIndex);
            // Slot 0 is coloured unless the mode is LeftHand, and slot 1 unless it is RightHand.
            if (_trackIndex == 0 && _curHandsMode != HandsMode.LeftHand || _trackIndex == 1 && _curHandsMode != HandsMode.RightHand)
            {
                _msLyaer.changeBeatNodeColor(status, trackIndex, beatIndex);
            }
        }
    }

    /// <summary>
    /// Starts AudioLib recognition of the target pitches with a 10 s timeout. Pitches of the
    /// previous two beats are passed as tie pitches, so sound still ringing from them can be told
    /// apart.
    /// </summary>
    private void recognizeChord(int[] pitchArr, int[] tiePitchArr = null)
    {
        AudioLib.StartRecognize(pitchArr, tiePitchArr, 10.0f, _msLyaer.gameObject, (result, dataArr, tonesRepeatCount) =>
        {
            // Late results are dropped if the layer is gone, inactive, in audition play, or no
            // longer playing.
            if (rootRt.gameObject == null || !rootRt.gameObject.activeInHierarchy)
            {
                return;
            }
            if (InteractGameBase.isAuditionPlay || !employer.currIsPlay) return;//模仿练习不走该逻辑

            if (result == EAuidoJudgeType.Success)
            {
                playSuccess();
            }
            else if (result == EAuidoJudgeType.TimeOut)
            {
                // A timeout shows the tip, plays the timeout voice (type 1), and re-enters the
                // same beat, which restarts the wait.
                showTimeoutTip(_curMicroBeatIndex);
                checkAudioIfHasForcedTipsVoice(_curMicroBeatIndex, 1, () =>
                {
                    OnMicroBeatCollisionDelegate(_curMicroBeatIndex, null);
                });
            }
            else if (result == EAuidoJudgeType.Error)
            {
                // An error counts only once the recogniser reports the wrong tones repeated at
                // least twice, which filters out single stray detections.
                if (tonesRepeatCount >= 2)
                {
                    playError(dataArr);
                }
            }
        }
        );
    }

    /// <summary>
    /// Shakes the beat nodes at a micro-beat for 0.8 s and flashes each coloured child node. A note
    /// whose pitch class the learner produced flashes green, and the rest flash red. Sources are
    /// detected tones found in at least 3 frames and, for key input, the held keys reduced mod 12.
    /// </summary>
    private void showErrorBeatShake(int microBeatIndex, float[][] dataArr = null, int[] curDownPitchArr = null)
    {
        int[] trackIndexArr;
        int[] beatIndexArr;
        int length = _msLyaer.getBeatIndexWithMicroBeatIndex(microBeatIndex, out trackIndexArr, out beatIndexArr);

        // The child node naming depends on the first shown track: staff nodes are named
        // "imageNode-<note>-doColor", numbered ones "nsNumNode-<index+fret>-doColor".
        bool isNormalMode = _msLyaer.ShowTrackList[0].trackType == MultiScore.TrackType.Staff;

        showErrorBeatShakeHasPitchList.Clear();
        if (dataArr != null)
        {
            Dictionary<int, int> dict = new Dictionary<int, int>();
            for (int i = 0, max = dataArr.Length; i < max; i++)
            {
                int[] pitchArr = AudioProcessUtils.tonesArrToIndexArr(dataArr[i]);
                foreach (int pitch in pitchArr)
                {
                    if (dict.ContainsKey(pitch))
                    {
                        dict[pitch] += 1;
                    }
                    else
                    {
                        dict[pitch] = 1;
                    }

                    // A tone is counted only from its third frame on. For example, 62 seen in
                    // frames 1, 2 and 4 is added on frame 4.
                    if (dict[pitch] >= 3)
                    {
                        if (!showErrorBeatShakeHasPitchList.Contains(pitch))
                        {
                            showErrorBeatShakeHasPitchList.Add(pitch);
                        }
                    }
                }
            }
        }

        if (curDownPitchArr != null)
        {
            foreach (var pitch in curDownPitchArr)
            {
                // Keys are reduced to pitch classes, so key 64 becomes 4, the same class as key 52
                // or 76. Values from tonesArrToIndexArr are used as they are.
                var _pitch = pitch % 12;
                if (!showErrorBeatShakeHasPitchList.Contains(_pitch))
                {
                    showErrorBeatShakeHasPitchList.Add(_pitch);
                }
            }
        }


        for (int i = 0; i < length; i++)
        {
            int trackIndex = trackIndexArr[i];
            int beatIndex = beatIndexArr[i];
            byte[] tuneArr = _msLyaer.getTrackRender(_msLyaer.CurMainTrackIndex).tuneArr;
            if (!_pianoTrackList.Contains(trackIndex))
            {
                continue;
            }

            int _trackIndex = _pianoTrackList.IndexOf(trackIndex);
            // Skips the other hand's slot, which is the same selection as the play condition used
            // elsewhere.
            if (_trackIndex != 1 && _curHandsMode == HandsMode.LeftHand || _trackIndex != 0 && _curHandsMode == HandsMode.RightHand)
            {
                continue;
            }

            GameObject beatNode = _msLyaer.getBeatNodeObj(trackIndex, beatIndex);
            if (beatNode != null)
            {
                BeatRender beatRender = _msLyaer.getBeatRender(trackIndex, beatIndex);
                if (beatRender.isEmpty == 1)
                {
                    continue;
                }
                // Any running shake is completed before the new one starts, so the node returns to
                // its resting position first.
                beatNode.transform.DOKill(true);
                beatNode.transform.DOShakePosition(0.8f, new Vector3(15, 15, 0), 15, 90.0f).SetEase(Ease.InExpo).SetAutoKill(true);
                List<string> rightObjectNameArr = new List<string>();

                if (showErrorBeatShakeHasPitchList.Count > 0)
                {
                    for (int j = 0, _length = beatRender.length; j < _length; j++)
                    {
                        NoteRender noteRender = beatRender.noteRenderLinearArr[j];
                        int pitch0 = (tuneArr[noteRender.index] + noteRender.fret);
                        int pitch1 = pitch0 % 12;
                        if (showErrorBeatShakeHasPitchList.Contains(pitch1))
                        {
                            if (isNormalMode)
                            {
                                rightObjectNameArr.Add("imageNode-" + j + "-doColor");
                            }
                            else
                            {
                                rightObjectNameArr.Add("nsNumNode-" + (noteRender.index + noteRender.fret) + "-doColor");
                            }
                        }
                    }
                }


                Transform trans = beatNode.transform;
                foreach (Transform node in trans)
                {
                    if (node.name.EndsWith("doColor"))
                    {
                        Color _targetColor = wrongBeatColor;
                        if (rightObjectNameArr.Contains(node.name))
                        {
                            _targetColor = rightBeatColor;
                        }

                        if (isNormalMode)
                        {
                            UISkewImage img = node.gameObject.GetComponent<UISkewImage>();
                            if (img == null)
                            {
                                continue;
                            }
                            img.color = Color.black;
                            // Each marker starts black, fades to its target colour in 0.15 s, then
                            // back to black over 0.35 s after a 0.3 s delay.
                            img.DOColor(_targetColor, 0.15f).SetAutoKill(true).onComplete = () =>
                            {
                                img.DOColor(Color.black, 0.35f).SetDelay(0.3f).SetAutoKill(true);
                            };
                        }
                        else
                        {
                            SpriteRenderer img = node.gameObject.GetComponent<SpriteRenderer>();
                            if (img == null)
                            {
                                continue;
                            }
                            img.color = Color.black;
                            img.DOColor(_targetColor, 0.15f).SetAutoKill(true).onComplete = () =>
                            {
                                img.DOColor(Color.black, 0.35f).SetDelay(0.3f).SetAutoKill(true);
                            };
                        }

                    }
                }
            }
        }
    }


    /// <summary>
    /// Registers one wrong attempt on the current beat: the notes shake, and the error count
    /// triggers voices and skip buttons. At 3 errors the first error voice plays with the tip and
    /// play pauses, and at 6 the second voice plays if present. Both resume only if the voice ends
    /// normally, and neither plays during a measure rewind.
    /// </summary>
    private void playError(float[][] dataArr = null, int[] curDownPitchArr = null)
    {
        waitModeErrorTimes++;

        showErrorBeatShake(_curMicroBeatIndex, dataArr, curDownPitchArr);
        if (error_wait_voice_arr != null && waitModeErrorTimes == 3 && !_waitForFirstBeat)
        {
            _Pause();
            showTimeoutTip(_curMicroBeatIndex, -1);
            AudioManager.Instance.PlayMp3(error_wait_voice_arr[0], null, (type) =>
            {
                if (type == EAudioEndType.normal)
                {
                    _Play();
                }
            });
        }

        if (error_wait_voice_arr != null && error_wait_voice_arr.Length > 1 && waitModeErrorTimes == 6 && !_waitForFirstBeat)
        {
            _Pause();
            AudioManager.Instance.PlayMp3(error_wait_voice_arr[1], null, (type) =>
            {
                if (type == EAudioEndType.normal)
                {
                    _Play();
                }
            });
        }

        if (_waitForFirstBeat)
        {
            // During a rewind the skip-this-measure button appears from the 3rd error on.
            if (waitModeErrorTimes >= 3)
            {
                //小节的跳过
                employer.BranchSendEventToManageObj("tag_setIsShowSkipBtn", "isShow", false, "isPiano", true);
                employer.BranchSendEventToManageObj("tag_setIsShowSkipCurrBtn", "isShow", true, "showText", "跳过该小节", "toRight", true);
            }
        }
        else
        {
            // Otherwise the skip-whole-exercise and skip-current buttons appear from the 8th error
            // on, and stay hidden before that.
            if (waitModeErrorTimes >= 8)
            {
                //大题的跳过
                employer.BranchSendEventToManageObj("tag_setIsShowSkipBtn", "isShow", true, "showText", "跳过整条练习", "isPiano", true);
                employer.BranchSendEventToManageObj("tag_setIsShowSkipCurrBtn", "isShow", true);
            }
            else
            {
                employer.BranchSendEventToManageObj("tag_setIsShowSkipBtn", "isShow", false, "showText", "跳过整条练习");
                employer.BranchSendEventToManageObj("tag_setIsShowSkipCurrBtn", "isShow", false);
            }
        }
    }



    /// <summary>
    /// In audio MoveContent mode, outside anchor games, a device volume of 80 % or more shows a 2 s
    /// "too loud" tip through the Lua TipTimePanel 1 s later. The flag is set at once, so the tip
    /// is offered once per layer.
    /// </summary>
    private void DelayCheckAudio()
    {
        if (_audioVolumeTipShowed || _curRecognizeMode != RecognizeMode.Audio)
        {
            return;
        }
        if (isVideoAnchorGame)
        {
            return;
        }

        //当音量大于等于80%时，提示用户小声点
        float tempValue = NativeBridgeHelper.getCurrentVolumePercent();
        if (tempValue >= 0.8f && !_audioVolumeTipShowed)
        {
            CDelay.Delay(1.0f, false).onCallback = (delay) =>
            {
                LuaEnv luaenv = LuaManager.Instance.GetLuaEnv();
                LuaTable lparam = luaenv.NewTable();
                lparam.Set("time", 2);
                lparam.Set("tipStr", ApplicationData.AppVolumeTooLarger);
                lparam.Set("endAct", (LuaFunction)null);
                PanelManager.Instance.ShowView("TipTimePanel", rootRt, lparam);
            };
            _audioVolumeTipShowed = true;
        }

    }

    /// <summary>
    /// Hides the whole error tip, stops the floating text animation, and ends any measure-rewind
    /// wait.
    /// </summary>
    private void hiddenTimeoutTip()
    {
        m_errorTipObj.gameObject.SetActive(false);
        _waitForFirstBeat = false;
        m_errorTip_text_obj.DOKill(false);
    }

    /// <summary>
    /// Shows the brackets around the beat to play and highlights its keys. Outside a rewind the
    /// text hint is hidden, and MoveContent mode shows nothing. During a rewind the tip appears
    /// only when a measure is given, and then the right bracket extends to that measure's end.
    /// </summary>
    private void showTimeoutTip(int microBeatIndex, int measureIndex = -1)
    {
        if (InteractGameBase.isAuditionPlay)
        {
            return;
        }


        if (_waitForFirstBeat)
        {
            if (measureIndex == -1)
            {
                return;
            }
        }
        else
        {

            m_errorTip_text_obj.gameObject.SetActive(false);

            if (_curGameMode == GameMode.MoveContent)
            {
                return;
            }

        }

        int[] trackIndexArr;
        int[] beatIndexArr;
        int length = _msLyaer.getBeatIndexWithMicroBeatIndex(microBeatIndex, out trackIndexArr, out beatIndexArr);
        // A placeholder with beatRenderIndex -1 means no judged beat was found, and then the
        // brackets stay hidden.
        BeatRender beatRender = new BeatRender();
        beatRender.beatRenderIndex = -1;
        MeasureRender measureRender = new MeasureRender();
        for (int i = 0; i < length; i++)
        {
            int trackIndex = trackIndexArr[i];
            int beatIndex = beatIndexArr[i];

            if (!_pianoTrackList.Contains(trackIndex))
            {
                continue;
            }
            int _trackIndex = _pianoTrackList.IndexOf(trackIndex);
            if (_trackIndex == 0 && _curHandsMode != HandsMode.LeftHand || _trackIndex == 1 && _curHandsMode != HandsMode.RightHand)
            {
                beatRender = _msLyaer.getBeatRender(trackIndex, beatIndex);
                measureRender = _msLyaer.getTrackRender(trackIndex).measureRenderArr[beatRender.measureRenderIndex];
            }

            // Key highlighting runs only without video and with a keyboard. Empty beats clear that
            // slot's keys.
            if (!_hasVideo && _curPianoKeyboard)
            {
                if (beatRender.isEmpty == 1)
                {
                    _curPianoKeyboard.RecyleKeys(_trackIndex);
                }
                else
                {
                    if (_trackIndex == 0 && _curHandsMode != HandsMode.LeftHand || _trackIndex == 1 && _curHandsMode != HandsMode.RightHand)
                    {
                        int[] pitchArr = beatRender.pitchArr;
                        _curPianoKeyboard.showHightlightKey(pitchArr, _trackIndex);
                    }
                }
            }
        }

        // Both brackets start at the screen edges and slide to the beat in 0.5 s.
        if (beatRender.beatRenderIndex != -1)
        {
            m_errorTipObj.gameObject.SetActive(true);
            Vector2 temp = m_errorTip_left.anchoredPosition;
            temp.x = 0;
            m_errorTip_left.anchoredPosition = temp;



            temp = m_errorTip_right.anchoredPosition;
            temp.x = ScreenResolution.width;
            m_errorTip_right.anchoredPosition = temp;

            // Screen x of the beat: its offset in the score plus the cursor offset, minus how far
            // the content has scrolled. For example, offset 300, cursor 100 and content x -250
            // give 150.
            float left = beatRender.beatOffsetWidth + _msLyaer.CursorOffsetWidth - Math.Abs(_msLyaer._getContentX());

            float right = -1;
            if (measureIndex >= 0)
            {
                right = measureRender.measureOffsetWidth + measureRender.measureWidth + _msLyaer.CursorOffsetWidth - Math.Abs(_msLyaer._getContentX());
            }

            // Staff beats are centred on half a whole-note head, plus half a stem when the
            // direction is positive; numbered beats add the NS node offset.
            if (initData.mode == EGRhythm1014_Mode.musicNotation)
            {
                left += _msLyaer._getHeadWholeNoteWidth() / 2;
                if (beatRender.direction > 0)
                {
                    left += MNBeatNode.stemWidth / 2;
                }
            }
            else if (initData.mode == EGRhythm1014_Mode.musicNotationJian)
            {
                left += _msLyaer._getNSNodeOffset();
            }

            // Without a measure the right bracket sits 40 px past the beat, so the pair frames it
            // from left - 40 to left + 40.
            float temp1 = left + 40;
            if (right > 0 && measureIndex >= 0)
            {
                temp1 = right - Math.Abs(_msLyaer.getMeasureSplitArr(measureIndex));
            }

            m_errorTip_left.DOAnchorPosX(left - 40, 0.5f).SetAutoKill(true);
            m_errorTip_right.DOAnchorPosX(temp1, 0.5f).SetAutoKill(true);

            // During a rewind the hint text fades in 50 px left of the beat, 150 px down, and
            // sways 30 px back and forth without end until DOKill stops it.
            if (_waitForFirstBeat)
            {

                m_errorTip_text_obj.gameObject.SetActive(true);
                m_errorTip_text.color = ColorUtil.hexToColor("FFFFFF00");
                left -= 50;

                m_errorTip_text_obj.DOKill(false);

                m_errorTip_text_obj.gameObject.setPosition(left, -150);
                m_errorTip_text_obj.DOAnchorPosX(left - 30, 0.8f).SetLoops(-1, LoopType.Yoyo).SetAutoKill(true);
                m_errorTip_text.DOFade(1, 0.3f).SetAutoKill(true);
            }
        }

        // The keyboard is forced visible so the highlighted keys can be seen.
        if (!_hasVideo && _curPianoKeyboard)
        {
            _curPianoKeyboard.setShow(true);
        }
    }

    /// <summary>
    /// Sets the pitches the wait mode expects and starts listening for them, except in USB or BLE
    /// mode, where the key callbacks do the judging. A 10 s timer, replacing any earlier one, shows
    /// the tip, plays the timeout voice and re-enters the beat if nothing was judged.
    /// </summary>
    private void waitForPitchArr(int microBeatIndex, int[] pitchArr, int[] soundArr)
    {
        _curWaitPitchArr = pitchArr;
        if (_curRecognizeMode != RecognizeMode.USB && _curRecognizeMode != RecognizeMode.BLE)
        {
            if (useAIModel)
            {
                // Tie pitches come from the two preceding micro-beats.
                int[] tiePitchArr = findTieBeatPitchArr(microBeatIndex);
                recognizeChord(pitchArr, tiePitchArr);
            }
            else
            {
                setChordPitchArr(pitchArr);
            }
        }

        CDelay.RemoveDelay(WAITING_FOR_PITCH_ARR);
        CDelay.Delay(10.0f, false, WAITING_FOR_PITCH_ARR).onCallback = (delay) =>
        {

            // Fires only while the game is playing.
            if (!employer.currIsPlay) return;
            //超时未识别到结果

            showTimeoutTip(_curMicroBeatIndex);
            checkAudioIfHasForcedTipsVoice(_curMicroBeatIndex, 1, () =>
            {
                OnMicroBeatCollisionDelegate(_curMicroBeatIndex, null);
            });
        };
    }

    /// <summary>
    /// Applies a hands mode: judge lines for the played hand, keys of the other hand cleared, and
    /// the other hand's track dimmed to alpha 0.3. LeftHand keeps track 1 at full alpha, RightHand
    /// keeps track 0, and AllHand shows both tracks.
    /// </summary>
    private void _setHandsMode(HandsMode handsMode)
    {
        _curHandsMode = handsMode;

        switch (handsMode)
        {
            case HandsMode.LeftHand:
                {
                    if (_curGameMode != GameMode.MoveContent)
                    {
                        _msLyaer.showJudgeLineNode(0, 0, -1);
                        _msLyaer.showJudgeLineNodeWithMicroBeatIndex(-1);
                    }
                    if (_curPianoKeyboard)
                    {
                        _curPianoKeyboard.RecyleKeys(1);
                    }

                    _msLyaer.changeTrackIndexAlpha(1, 1.0f);
                    _msLyaer.changeTrackIndexAlpha(0, 0.3f);

                    break;
                }
            case HandsMode.RightHand:
                {
                    if (_curGameMode != GameMode.MoveContent)
                    {
                        _msLyaer.showJudgeLineNode(1, 0, -1);
                        _msLyaer.showJudgeLineNodeWithMicroBeatIndex(-1);
                    }
                    if (_curPianoKeyboard)
                    {
                        _curPianoKeyboard.RecyleKeys(0);
                    }

                    _msLyaer.changeTrackIndexAlpha(1, 0.3f);
                    _msLyaer.changeTrackIndexAlpha(0, 1.0f);


                    break;
                }
            case HandsMode.AllHand:
                {
                    if (_curGameMode == GameMode.MoveJudgeLineNode)
                    {
                        _msLyaer.showJudgeLineNodeWithMicroBeatIndex(0);
                        _msLyaer.showJudgeLineNode(0, 0, -1);
                        _msLyaer.showJudgeLineNode(1, 1, -1);
                    }

                    if (_curPianoKeyboard)
                    {
                        _curPianoKeyboard.RecyleKeys(0);
                        _curPianoKeyboard.RecyleKeys(1);
                    }

                    _msLyaer.changeTrackIndexAlpha(0, 1.0f);
                    _msLyaer.changeTrackIndexAlpha(1, 1.0f);

                    break;
                }
        }
    }

    /// <summary>
    /// Hands button handler: pauses through the manager and plays the click sound, then after 0.3 s
    /// resets to the first beat, applies the new mode, stops a playing voice guide, and resumes.
    /// </summary>
    private void onHandsChangedCallback(int type)
    {


        employer.BranchSendEventToManageObj("tag_NeedPause", "isPlay", false);
        AudioManager.Instance.PlayOpenSound();

        // The button's int maps directly onto HandsMode (0 right, 1 left, 2 all).
        _curHandsMode = (HandsMode)type;


        CDelay.Delay(0.3f, false).onCallback = (delay) =>
        {
            Reset();
            _setHandsMode(_curHandsMode);
            //停止语音播放
            if (Singleton<VoiceGuideManager>.Instance.endAudioEventCallback != null && VoiceGuideManager.IsPlaying())
            {
                // Clearing the end callback before Stop keeps the finished guide from triggering
                // its follow-up action.
                Singleton<VoiceGuideManager>.Instance.endAudioEventCallback = null;
                VoiceGuideManager.Stop();
            }
            employer.BranchSendEventToManageObj("tag_NeedPause", "isPlay", true);
        };

    }

    /// <summary>
    /// Speed button handler: reads the segment's speed from the config, aligns lsData and remembers
    /// the segment when lsData exists, then ends any rewind and, after 0.3 s, resets to the first
    /// beat at the new speed and resumes.
    /// </summary>
    private void OnSpeedSegementClickCallback(int type)
    {

        employer.BranchSendEventToManageObj("tag_NeedPause", "isPlay", false);
        AudioManager.Instance.PlayOpenSound();

        // Segments index low_speed_arr directly, and segment 2 is the one selected for full speed
        // elsewhere.
        float speed = initData.data_rhythmPlay.low_speed.low_speed_arr[type];
        if (lsData != null)
        {
            lsData.lowSpeed = speed;

            if (type == 2)
            {
                lsData.lowSpeedIndex = 0;
                lsData.lowSpeedIndex_last = 0;
                lsData.repeatErrorCount = 0;
            }
            else if (type == 0)
            {
                lsData.lowSpeedIndex = 2;
                lsData.lowSpeedIndex_last = 2;
                lsData.repeatErrorCount = 0;
            }
            else
            {
                lsData.lowSpeedIndex = 1;
                lsData.lowSpeedIndex_last = 1;
                lsData.repeatErrorCount = 0;
            }

            _lastSetSpeedType = type;
        }

        _waitForFirstBeat = false;
        hiddenTimeoutTip();


        CDelay.Delay(0.3f, false).onCallback = (delay) =>
        {
            Reset();
            _SetSpeed(speed);
            //停止语音播放
            if (Singleton<VoiceGuideManager>.Instance.endAudioEventCallback != null && VoiceGuideManager.IsPlaying())
            {
                Singleton<VoiceGuideManager>.Instance.endAudioEventCallback = null;
                VoiceGuideManager.Stop();
            }
            employer.BranchSendEventToManageObj("tag_NeedPause", "isPlay", true);
        };
    }


    /// <summary>
    /// Rewinds the run to micro-beat 0. Beat and error state are cleared, every result entry is
    /// marked unjudged (-1) while the list itself is kept, the timers are cancelled, the judge
    /// lines are reset for the hands mode, and the keys and lights are cleared.
    /// </summary>
    private void Reset()
    {

        _lastLogRecognizeResultIndex = -1;
        _curMicroBeatIndex = 0;
        waitModeErrorTimes = 0;
        _curWaitPitchArr = null;
        _waitForTieResult = false;
        _isMeasureErrorReturing = false;

        _msPractice.Reset();

        clearRecognizeResultList();

        _pitchRecorder.ClearRecord();

        CDelay.RemoveDelay(WAITING_FOR_PITCH_ARR);
        CDelay.RemoveDelay(PLAYANDMOVE_LISTING);

        // In judge-line mode, a single-hand run shows only that hand's line, starting at beat 0;
        // AllHand uses the shared micro-beat line.
        if (_curGameMode == GameMode.MoveJudgeLineNode)
        {
            switch (_curHandsMode)
            {
                case HandsMode.LeftHand:
                    {
                        _msLyaer.showJudgeLineNodeWithMicroBeatIndex(-1);
                        _msLyaer.showJudgeLineNode(0, 0, -1);
                        _msLyaer.showJudgeLineNode(1, 1, 0);

                        break;
                    }
                case HandsMode.RightHand:
                    {
                        _msLyaer.showJudgeLineNodeWithMicroBeatIndex(-1);
                        _msLyaer.showJudgeLineNode(0, 0, 0);
                        _msLyaer.showJudgeLineNode(1, 1, -1);

                        break;
                    }
                case HandsMode.AllHand:
                    {

                        _msLyaer.showJudgeLineNodeWithMicroBeatIndex(0);
                        _msLyaer.showJudgeLineNode(0, 0, -1);
                        _msLyaer.showJudgeLineNode(1, 1, -1);
                        break;
                    }
            }
        }

        if (_curPianoKeyboard)
        {
            _curPianoKeyboard.RecyleKeys(0);
            _curPianoKeyboard.RecyleKeys(1);
        }

        UnitySingleton<MidiUsbControl>.Instance.UnLightAllLight();
    }

    /// <summary>
    /// Score tap: toggles the pause panel. The hands button is offered when the config allows
    /// changing hands, and the speed buttons as _isShowSpeedButtons decides.
    /// </summary>
    private void OnMSClick()
    {
        bool active = iPartIGameBtn.ShowPauseBtnState(employer, true);
        if (active)
        {
            iPartIGameBtn.ShowPianoBtns(initData.allow_change_hand == 1, _isShowSpeedButtons());
        }
        else
        {
            iPartIGameBtn.ShowPianoBtns(false, false);
        }
    }

    /// <summary>
    /// Pitches of the non-empty beats at a micro-beat on the played hand slots, concatenated; beats
    /// with a null pitchArr contribute nothing.
    /// </summary>
    private List<int> _getPitchArr(int microBeatIndex)
    {
        int[] trackIndexArr;
        int[] beatIndexArr;
        int length = _msLyaer.getBeatIndexWithMicroBeatIndex(microBeatIndex, out trackIndexArr, out beatIndexArr);
        List<int> newDatas = new List<int>();
        for (int i = 0; i < length; i++)
        {
            int trackIndex = trackIndexArr[i];
            int beatIndex = beatIndexArr[i];
            if (!_pianoTrackList.Contains(trackIndex))
            {
                continue;
            }

            BeatRender beatRender = _msLyaer.getBeatRender(trackIndex, beatIndex);
            int _trackIndex = _pianoTrackList.IndexOf(trackIndex);
            if (_trackIndex == 0 && _curHandsMode != HandsMode.LeftHand || _trackIndex == 1 && _curHandsMode != HandsMode.RightHand)
            {
                if (beatRender.isEmpty == 0)
                {
                    if (beatRender.pitchArr != null)
                    {
                        newDatas.AddRange(beatRender.pitchArr);
                    }
                }
            }

        }

        return newDatas;
    }

    /// <summary>
    /// Distinct pitches of the two micro-beats before the current one; a second step is taken only
    /// while the index is still above 0. For example, 5 looks at 4 and 3, 1 only at 0, and 0
    /// returns null.
    /// </summary>
    private int[] findTieBeatPitchArr(int curMicrobeatIndex)
    {
        int[] tiePitchArr = null;

        List<int> newDatas = new List<int>();
        if (curMicrobeatIndex > 0)
        {
            curMicrobeatIndex--;
            newDatas.AddRange(_getPitchArr(curMicrobeatIndex));
        }

        if (curMicrobeatIndex > 0)
        {
            curMicrobeatIndex--;
            newDatas.AddRange(_getPitchArr(curMicrobeatIndex));
        }

        if (newDatas.Count > 0)
        {
            tiePitchArr = newDatas.Distinct().ToArray();
        }

        return tiePitchArr;
    }


    /// <summary>
    /// Entry point for every micro-beat, called by the score layer on collision and by the
    /// wait-mode flow. It updates the judge lines, key hints, keyboard centring and USB lights for
    /// the played hands, ends an anchor play segment past its end measure, and then hands the beat
    /// to the wait step or to recognition. An index past the score is logged and ignored.
    /// </summary>
    private void OnMicroBeatCollisionDelegate(int microBeatIndex, int[] datas)
    {
        int microBeatRenderLength = _msLyaer.getTrackRender(_msLyaer.CurMainTrackIndex).microBeatRenderLength;
        if (!(microBeatIndex < microBeatRenderLength))
        {
            Debug.LogError(string.Format("microBeatIndex={0} 索引越界！！", microBeatIndex));
            return;
        }

        if (_curGameMode == GameMode.MoveJudgeLineNode && _curHandsMode == HandsMode.AllHand)
        {
            _msLyaer.showJudgeLineNodeWithMicroBeatIndex(microBeatIndex);
        }

        List<BeatRender> needRecognizeBeats = new List<BeatRender>();

        int[] trackIndexArr;
        int[] beatIndexArr;
        int length = _msLyaer.getBeatIndexWithMicroBeatIndex(microBeatIndex, out trackIndexArr, out beatIndexArr);
        for (int i = 0; i < length; i++)
        {
            int trackIndex = trackIndexArr[i];
            int beatIndex = beatIndexArr[i];
            if (!_pianoTrackList.Contains(trackIndex))
            {
                continue;
            }

            BeatRender beatRender = _msLyaer.getBeatRender(trackIndex, beatIndex);

            int _trackIndex = _pianoTrackList.IndexOf(trackIndex);
            // Crossing past the end measure of an anchor segment resets the end marker, runs the
            // segment's end callback once, and stops handling this beat.
            if (_trackIndex == 0 || _trackIndex == 1)
            {
                if (isVideoAnochorStavePlaying && (beatRender.measureRenderIndex > playEndOfMeasureIndex))
                {
                    playEndOfMeasureIndex = -1;
                    if (playEndOfMeasureCallback != null)
                    {
                        playEndOfMeasureCallback();
                    }
                    return;
                }
            }

            // In judge-line mode with one hand, only that hand's line moves: slot 0 for RightHand,
            // slot 1 for LeftHand.
            if (_curGameMode == GameMode.MoveJudgeLineNode && _curHandsMode != HandsMode.AllHand)
            {
                if (_trackIndex == 0 && _curHandsMode == HandsMode.RightHand)
                {
                    _msLyaer.showJudgeLineNode(0, trackIndex, beatIndex);
                }
                else if (_trackIndex == 1 && _curHandsMode == HandsMode.LeftHand)
                {
                    _msLyaer.showJudgeLineNode(1, trackIndex, beatIndex);
                }
            }


            // Without video, empty beats clear their slot's keys, and the small keyboard lights
            // the notes of played beats. The big keyboard is not highlighted here.
            if (!_hasVideo)
            {
                if (beatRender.isEmpty == 1)
                {
                    _curPianoKeyboard.RecyleKeys(_trackIndex);
                }
                else
                {
                    if (_curPianoKeyboard != _pianoKeyboardBig)
                    {
                        if (_trackIndex == 0 && _curHandsMode != HandsMode.LeftHand || _trackIndex == 1 && _curHandsMode != HandsMode.RightHand)
                        {
                            int[] pitchArr = beatRender.pitchArr;
                            _pianoKeyboard.showHightlightKey(pitchArr, _trackIndex);
                        }
                    }
                }
            }

            if (_trackIndex == 0 && _curHandsMode != HandsMode.LeftHand || _trackIndex == 1 && _curHandsMode != HandsMode.RightHand)
            {
                if (beatRender.isEmpty == 0)
                {
                    needRecognizeBeats.Add(beatRender);
                }
            }

            // When the range does not fit the big keyboard, it is re-centred on each measure's
            // first beat, and on every beat when even a measure does not fit.
            if (needReCenterVituralKeyboard)
            {
                if (_curRecognizeMode == RecognizeMode.VirtualKeyboard || _curPianoKeyboard == _pianoKeyboardBig)
                {
                    if (beatRender.beatInMeasureIndex == 0)
                    {
                        reCenterKeyboardKeysWithMeasure(beatRender.measureRenderIndex, microBeatIndex);
                    }
                    else
                    {
                        if (needReCenterVituralKeyboardWithBeat)
                        {
                            reCenterKeyboardKeysWithBeat(microBeatIndex);
                        }
                    }
                }
            }
        }

        // USB lights: wait mode lights the beat being waited on, while scrolling play lights the
        // next beat, the one the learner plays next.
        if (_curRecognizeMode != RecognizeMode.Audio)
        {
            if (_curGameMode == GameMode.PlayAndMove || _waitForFirstBeat)
            {
                CMono.mono.StartCoroutine(bringUSBLight(microBeatIndex));
            }
            else
            {
                CMono.mono.StartCoroutine(bringUSBLight(microBeatIndex + 1));
            }
        }

        // Wait mode and measure rewinds go through onMoveToBeatCallback even for empty beats. The
        // code below handles scrolling play.
        if (_curGameMode == GameMode.PlayAndMove || _waitForFirstBeat)
        {
            onMoveToBeatCallback(microBeatIndex, needRecognizeBeats);
        }
        else if (needRecognizeBeats.Count > 0)
        {

            // In this path the micro-beat index serves as the beat index for the audio event and
            // for dealAudioCallBack.
            int beatIndex = microBeatIndex;

            bool checkSingTogether = false;
            List<int> pitchList = new List<int>();
            List<int> soundList = new List<int>();
            byte[] tuneArr = _msLyaer.getTrackRender(_msLyaer.CurMainTrackIndex).tuneArr;
            int[] pitchArr = null;
            int[] soundArr = null;
            // One hand: the event takes the beat's sound array and duration, and the pitch array
            // is rebuilt from the untied notes as in onMoveToBeatCallback.
            if (needRecognizeBeats.Count == 1)
            {
                BeatRender beatRender = needRecognizeBeats[0];
                audioEvent.soundArr = beatRender.soundArr;
                audioEvent.beatIndex = beatIndex;
                audioEvent.duration = beatRender.beatTime;
                pitchArr = beatRender.pitchArr;

                int noteCount = beatRender.noteRenderArr.Length;
                int tieCount = 0;
                for (int i = 0; i < noteCount; i++)
                {
                    NoteRender noteRender = beatRender.noteRenderArr[i];
                    if (beatRender.noteRenderArr[i].isTied == 1)
                    {
                        tieCount++;
                        continue;
                    }

                    int pitch = tuneArr[noteRender.index] + noteRender.fret;
                    pitchList.Add(pitch);

                    soundList.Add(noteRender.index + 1);
                    soundList.Add(noteRender.fret);
                }

                checkSingTogether = noteCount == tieCount;

                pitchArr = pitchList.ToArray();
                soundArr = soundList.ToArray();
            }
            else if (needRecognizeBeats.Count == 2)
            {

                BeatRender beatRender0 = needRecognizeBeats[0];
                BeatRender beatRender1 = needRecognizeBeats[1];

                bool _believe = false;
                int noteCount = beatRender0.noteRenderArr.Length;
                int tieCount = 0;
                for (int i = 0; i < noteCount; i++)
                {
                    NoteRender noteRender = beatRender0.noteRenderArr[i];
                    if (beatRender0.noteRenderArr[i].isTied == 1)
                    {
                        tieCount++;
                        continue;
                    }

                    int pitch = tuneArr[noteRender.index] + noteRender.fret;
                    pitchList.Add(pitch);

                    soundList.Add(noteRender.index + 1);
                    soundList.Add(noteRender.fret);
                }
                _believe = noteCount == tieCount;

                bool _believe1 = false;
                noteCount = beatRender1.noteRenderArr.Length;
                tieCount = 0;
                for (int i = 0; i < noteCount; i++)
                {
                    NoteRender noteRender = beatRender1.noteRenderArr[i];
                    if (beatRender1.noteRenderArr[i].isTied == 1)
                    {
                        tieCount++;
                        continue;
                    }
                    int pitch = tuneArr[noteRender.index] + noteRender.fret;
                    pitchList.Add(pitch);

                    soundList.Add(noteRender.index + 1);
                    soundList.Add(noteRender.fret);
                }
                _believe1 = noteCount == tieCount;
                checkSingTogether = _believe & _believe1;

                pitchArr = pitchList.ToArray();
                soundArr = soundList.ToArray();


                audioEvent.soundArr = soundArr;
                audioEvent.beatIndex = beatIndex;
                audioEvent.duration = Math.Min(beatRender0.beatTime, beatRender1.beatTime);
            }

            // The event is stamped now and uses the first piano track's tuning and key. The
            // reference frequencies come from the untied pitches, and end-point detection is
            // enabled.
            audioEvent.timeStamp = AudioProcess.getTimeStamp();
            audioEvent._tuneArr = _msLyaer.getTrackRender(_pianoTrackList[0]).tuneArr;
            audioEvent._adKey = _msLyaer.getTrackRender(_pianoTrackList[0])._adKey;
            audioEvent.sfftFlag = 1;
            audioEvent.sfft_isFirst = 1;
            audioEvent.sfft_referFreArr = AudioProcess.convertPitchArrToFreArr(pitchArr);
            audioEvent.sfft_isBeforeSame = 0;
            audioEvent.sfft_enableDetectEndPoint = 1;
            audioEvent.sfft_tieFreArr = null;
            audioEvent.sfft_validFreArr = new float[0];

            // Marks the beat as a repeat when its reference frequencies equal the previous beat's,
            // and then stores them for the next comparison.
            if (lastFreArr != null && UtilTools.FloatArraysEqualUnity(lastFreArr, audioEvent.sfft_referFreArr))
            {
                audioEvent.sfft_isBeforeSame = 1;
            }

            lastFreArr = audioEvent.sfft_referFreArr;


            // Anchor segments that are only shown, and audition play, mark the beat right (status
            // 5) without listening.
            if ((isVideoAnochorStavePlaying && !isVideoAnochorStavePlayingAndRecognize) || InteractGameBase.isAuditionPlay)
            {
                dealAudioCallBack(5, beatIndex);
            }
            else
            {
                // A fully tied beat has nothing new to hear, so after 0.3 s it copies the latest
                // logged result (or the previous micro-beat's). If that result is still -1,
                // _waitForTieResult makes the pending result fill this beat too.
                if (checkSingTogether)
                {
                    CDelay.Delay(0.3f, false).onCallback = (delay) =>
                    {
                        int findIndex = microBeatIndex - 1;

                        if (_lastLogRecognizeResultIndex != -1)
                        {
                            findIndex = _lastLogRecognizeResultIndex;
                        }

                        int _index = _recognizeResultList.FindIndex(r => r.microBeatIndex == findIndex);
                        if (_index != -1)
                        {
                            int result = _recognizeResultList[_index].result;
                            if (result != -1)
                            {
                                dealAudioCallBack(result, beatIndex, 0, 0, true);
                            }
                            else
                            {
                                _waitForTieResult = true;
                            }
                        }

                    };
                }
                else
                {
                    if (_curRecognizeMode == RecognizeMode.Audio)
                    {

                        // The MultiScoreLayer.isRight flag, or running in the editor, skips real
                        // recognition: after 0.5 s the beat gets 5 if the flag is set and 0
                        // otherwise.
                        if (MultiScore.MultiScoreLayer.isRight || PlatformUtil.isEditor())
                        {
                            int test;
                            if (MultiScore.MultiScoreLayer.isRight)
                            {
                                test = 5;
                            }
                            else
                            {
                                test = 0;
                            }

                            CDelay.Delay(0.5f, false).onCallback = (delay) =>
                            {
                                dealAudioCallBack(test, beatIndex);
                            };
                        }
                        else
                        {
                            // The event goes to the native processor, and its result returns
                            // through the static audioCallBack.
                            AudioProcess.audioDispatch(audioEvent);
                        }


                    }
                    else
                    {
                        // Key input: the recorder checks the presses logged with timestamps
                        // against this beat and reports a status for the index; the isRight flag
                        // forces 5.
                        ulong timeStamp = getTimeStamp();

                        _pitchRecorder.CheckPitchRecord(audioEvent.beatIndex, pitchArr, timeStamp, (index, status) =>
                        {

                            if (MultiScore.MultiScoreLayer.isRight)
                            {
                                status = 5;
                            }

                            _instance.dealAudioCallBack(status, index);
                        });
                    }
                }
            }
        }
        else if (needRecognizeBeats.Count == 0 && !InteractGameBase.isAuditionPlay)
        {
            // A beat with no notes to judge can still end a measure, so the measure-end checks run
            // here too, as in dealAudioCallBack.
            if (_curGameMode == GameMode.MoveContent)
            {
                //是小节的最后一个beat吗？
                int measureIndex;
                bool check0 = _checkIsLastBeatOfMeasure(microBeatIndex, out measureIndex);
                if (check0)
                {
                    // A measure whose error ratio is too high is rewound right away; otherwise the
                    // end of an error-return segment is checked.
                    bool check1 = checkMeasureErrorReturn(measureIndex, out int firstMicroBeatIndex);
                    if (check1)
                    {
                        measureErrorReturn(measureIndex, firstMicroBeatIndex);
                    }
                    else
                    {
                        checkIfErrorReturnPoint(measureIndex);
                    }
                }
            }
        }
    }



    /// <summary>
    /// *******打亮USB************
    /// </summary>
    /// <param name="microBeatIndex"></param>
    /// <returns></returns>
    private IEnumerator bringUSBLight(int microBeatIndex)
    {
        // Coroutine that lights the USB keyboard's keys for the played notes at a micro-beat. An
        // empty beat passes on to the next micro-beat, and past the end of the score it stops.
        // Lighting waits one frame and then turns off every old light first.
        if (!UnitySingleton<MidiUsbControl>.Instance.IsConnectedDevice())
        {
            yield break;
        }
        lightPitchArr.Clear();

        if (microBeatIndex < _msLyaer.MusicScoreRender.trackRenderArr[_msLyaer.CurMainTrackIndex].microBeatRenderLength)
        {
            int[] trackIndexArr;
            int[] beatIndexArr;
            int length = _msLyaer.getBeatIndexWithMicroBeatIndex(microBeatIndex, out trackIndexArr, out beatIndexArr);
            for (int i = 0; i < length; i++)
            {
                int trackIndex = trackIndexArr[i];
                int beatIndex = beatIndexArr[i];
                if (!_pianoTrackList.Contains(trackIndex))
                {
                    continue;
                }
                BeatRender beatRender = _msLyaer.getBeatRender(trackIndex, beatIndex);

                int trackShowIndex = _pianoTrackList.IndexOf(trackIndex);
                if (trackShowIndex == 0 && _curHandsMode != HandsMode.LeftHand || trackShowIndex == 1 && _curHandsMode != HandsMode.RightHand)
                {
                    if (beatRender.isEmpty == 0)
                    {
                        lightPitchArr.AddRange(beatRender.pitchArr);
                    }
                }
            }
        }
        else
        {
            yield break;
        }

        if (lightPitchArr.Count > 0)
        {
            yield return null;
            UnitySingleton<MidiUsbControl>.Instance.UnLightAllLight();
            foreach (int pitch in lightPitchArr)
            {
                UnitySingleton<MidiUsbControl>.Instance.BrightLight(pitch);
            }
        }
        else
        {
            // Rests pass the lights on, so the next notes to play are lit.
            CMono.mono.StartCoroutine(bringUSBLight(microBeatIndex + 1));
        }
    }

    /// <summary>
    /// Progress of the score scroll goes to the slider. Scrolling while stopped (IsRun 0) during a
    /// rewind ends the rewind wait and hides the tip.
    /// </summary>
    private void OnScrollValueChanged(Vector2 point, float progress)
    {
        if (_msLyaer.IsRun == 0)
        {
            if (_waitForFirstBeat)
            {
                hiddenTimeoutTip();
            }
        }

        _progressSlider.value = progress;
    }

    /// <summary>
    /// Milliseconds since the Unix epoch in UTC, used to timestamp key presses for the pitch
    /// recorder.
    /// </summary>
    private ulong getTimeStamp()
    {
        return (ulong)System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }




    /// <summary>
    /// Native result callback registered by startAudioProcess. The reserve argument is the
    /// micro-beat index, and the status is adjusted by AudioProcess.getNewStatus with the timing
    /// offset before reaching the live layer.
    /// </summary>
    [MonoPInvokeCallback(typeof(CallBackDelegate))]
    private static void audioCallBack(int status, int reserve, int isExistEndPoint, int offsetTime, int packageLength, int collisionIndex)
    {
        Debug.LogFormat("audioCallBack status={0} index={1} isExistEndPoint={2} offsetTime={3}", status, reserve, isExistEndPoint, offsetTime);
        if (_instance == null || !_instance._msLyaer.isActiveAndEnabled)
        {
            return;
        }

        status = AudioProcess.getNewStatus(status, offsetTime);
        _instance.dealAudioCallBack(status, reserve, isExistEndPoint, offsetTime);
    }

    /// <summary>
    /// Applies a recognition status to a micro-beat: colours the judged hands' nodes, logs the
    /// result, fills a waiting tied beat, and in MoveContent mode runs the measure-end checks.
    /// hiddenEffect passes false as the last colour flag, which the tie copy uses.
    /// </summary>
    private void dealAudioCallBack(int status, int index, int isExistEndPoint = 0, int offsetTime = 0, bool hiddenEffect = false)
    {

        Debug.Log(string.Format("dealAudioCallBack beatIndex={0} status={1}", index, status));
        int[] trackIndexArr;
        int[] beatIndexArr;
        int length = _msLyaer.getBeatIndexWithMicroBeatIndex(index, out trackIndexArr, out beatIndexArr);
        bool _hasEmptyRender = false;
        for (int i = 0; i < length; i++)
        {
            int trackIndex = trackIndexArr[i];
            int beatIndex = beatIndexArr[i];
            if (!_pianoTrackList.Contains(trackIndex))
            {
                continue;
            }

            int _trackIndex = _pianoTrackList.IndexOf(trackIndex);
            // With one entry the flag is true. With two, slot 0 sets it true when its beat has
            // notes, and slot 1 sets it true only when slot 0's beat was empty. For example, notes
            // in both hands give true, then false.
            bool singTogether = length == 1;
            if (length > 1)//2分音符情况
            {
                if (_trackIndex == 0)
                {
                    if (_msLyaer.getBeatRender(trackIndex, beatIndex).isEmpty == 0)
                    {
                        //for循环中_trackIndex的赋值是乱序的
                        singTogether = true;
                        _hasEmptyRender = false;
                    }
                    else
                    {
                        _hasEmptyRender = true;
                    }
                }
                if (_trackIndex == 1)
                {
                    if (_hasEmptyRender)
                    {
                        singTogether = true;
                    }
                    else
                    {
                        singTogether = false;
                    }
                }
            }
            if (_trackIndex == 0 && _curHandsMode != HandsMode.LeftHand || _trackIndex == 1 && _curHandsMode != HandsMode.RightHand)
            {
                if (hiddenEffect)
                {
                    _msLyaer.changeBeatNodeColor(status, trackIndex, beatIndex, true, false);
                }
                else
                {
                    _msLyaer.changeBeatNodeColor(status, trackIndex, beatIndex, true, singTogether);
                }
            }
        }

        logRecognizeResult(index, status);
        // A tied beat waiting on this result receives the same status one micro-beat later, and
        // the flag is cleared first so the chain stops there.
        if (_waitForTieResult)
        {
            _waitForTieResult = false;
            dealAudioCallBack(status, index + 1, isExistEndPoint, offsetTime, false);
        }


        if (_curGameMode == GameMode.MoveContent)
        {
            //是小节的最后一个beat吗？
            int measureIndex;
            bool check0 = _checkIsLastBeatOfMeasure(index, out measureIndex);
            if (check0)
            {
                bool check1 = checkMeasureErrorReturn(measureIndex, out int firstMicroBeatIndex);
                if (check1)
                {
                    measureErrorReturn(measureIndex, firstMicroBeatIndex);
                }
                else
                {
                    checkIfErrorReturnPoint(measureIndex);
                }
            }
        }
    }

    /// <summary>
    /// True when the track is one of the piano tracks and its hand slot is played in the current
    /// hands mode.
    /// </summary>
    private bool _checkIsRecognizeTrack(int trackIndex)
    {
        if (!_pianoTrackList.Contains(trackIndex))
        {
            return false;
        }

        int _trackIndex = _pianoTrackList.IndexOf(trackIndex);
        if (_trackIndex == 0 && _curHandsMode != HandsMode.LeftHand || _trackIndex == 1 && _curHandsMode != HandsMode.RightHand)
        {
            return true;
        }
        return false;
    }



    /// <summary>
    /// True when a micro-beat is the last one recorded for its measure. The first played track
    /// found at the micro-beat gives the measure; with none, the result is false with measure 0.
    /// </summary>
    private bool _checkIsLastBeatOfMeasure(int microBeatIndex, out int measureIndex)
    {

        int[] trackIndexArr;
        int[] beatIndexArr;
        int length = _msLyaer.getBeatIndexWithMicroBeatIndex(microBeatIndex, out trackIndexArr, out beatIndexArr);
        measureIndex = 0;
        bool checkIsLastBeat = false;
        for (int i = 0; i < length; i++)
        {
            int trackIndex = trackIndexArr[i];
            int beatIndex = beatIndexArr[i];
            if (!_checkIsRecognizeTrack(trackIndex))
            {
                continue;
            }
            BeatRender beatRender = _msLyaer.getBeatRender(trackIndex, beatIndex);
            measureIndex = beatRender.measureRenderIndex;

            if (_measureLastMBeatDict.ContainsKey(measureIndex))
            {
                checkIsLastBeat = _measureLastMBeatDict[measureIndex] == microBeatIndex;
                break;
            }
        }

        return checkIsLastBeat;
    }



    /// <summary>
    /// End of the score. Anchor games do nothing here, since their end comes from the video's
    /// playComplete. Otherwise the video pauses, the result list is scored, and employer.End
    /// receives the result.
    /// </summary>
    private void OnGameOverDelegate()
    {
        if (isVideoAnchorGame)
        {

        }
        else
        {


            if (_hasVideo && !isVideoAnchorGame)
            {
                videoPlayer.Pause();
            }

            int noRecognizeCount = 0;
            int needRecognizeCount = 0;
            int score = 0;
            JSONArray jarr = new JSONArray();
            foreach (PianoRecognizeResult result in _recognizeResultList)
            {
                JSONObject jo = new JSONObject();
                jo["index"] = result.microBeatIndex;
                jo["score"] = result.score;
                jarr.Add(jo);
                score += result.score;

                needRecognizeCount++;
                if (result.score == 0)
                {
                    noRecognizeCount++;
                }
            }

            // Any entry with score 0 counts as not recognized. For example, 10 entries with 2 at 0
            // give errorRate 0.2, rightRatio 0.8 and score 80. An empty list makes both float
            // divisions NaN, so the comparison below is false.
            float errorRate = noRecognizeCount * 1.0f / needRecognizeCount;
            float rightRatio = (needRecognizeCount - noRecognizeCount) * 1.0f / needRecognizeCount;

            bool needErrorReturn = errorRate < initData.data_rhythmPlay.error_back_ratio;
            string study_log = jarr.ToString("  ");

            // Wait mode always passes true as the second result flag, whatever the error rate.
            if (_curGameMode == GameMode.PlayAndMove)
            {
                needErrorReturn = true;
            }

            int _score = (int)(rightRatio * 100);


            IGameResultData resultData = new IGameResultData(true, needErrorReturn);
            resultData.completeIsHasGetPastAnim = true;
            resultData.isShowSettlementPanel = initData.data_rhythmPlay.is_show_score_page;
            resultData.score = _score;
            resultData.study_log = study_log;
            employer.End(resultData);


            //模仿练习的话，play完成需要暂停并恢复Pause状态
            if (InteractGameBase.isAuditionPlay)
            {
                _Pause();
                Reset();
                employer.BranchSendEventToManageObj("tag_NeedPause", "isPlay", false);
                iPartIGameBtn.ShowPianoBtns(false, _isShowSpeedButtons());
            }
        }
    }

    /// <summary>
    /// Records a status for a micro-beat, replacing its existing entry or appending one. Status 1
    /// scores 40, 4 scores 50, and 2, 3 or 5 score 60; any other status scores 0, which counts as
    /// not recognized. The measure comes from the first track at the beat, and the index becomes
    /// the latest logged beat.
    /// </summary>
    private void logRecognizeResult(int microBeatIndex, int result)
    {
        int[] trackIndexArr;
        int[] beatIndexArr;
        int length = _msLyaer.getBeatIndexWithMicroBeatIndex(microBeatIndex, out trackIndexArr, out beatIndexArr);
        if (length > 0)
        {
            BeatRender beatRender = _msLyaer.getBeatRender(trackIndexArr[0], beatIndexArr[0]);

            int measureIndex = beatRender.measureRenderIndex;
            int score = 0;
            if (result == 1)
            {
                score = 40;
            }
            else if (result == 4)
            {
                score = 50;
            }
            else if (result == 5 ||
                result == 2 ||
                result == 3)
            {
                score = 60;
            }
            PianoRecognizeResult r = new PianoRecognizeResult();
            r.microBeatIndex = microBeatIndex;
            r.measureIndex = measureIndex;
            r.result = result;
            r.score = score;


            int _index = _recognizeResultList.FindIndex(item => item.microBeatIndex == microBeatIndex);
            if (_index != -1)
            {
                _recognizeResultList[_index] = r;
            }
            else
            {
                _recognizeResultList.Add(r);
            }

            _lastLogRecognizeResultIndex = microBeatIndex;
        }
    }

    /// <summary>
    /// All result entries of a measure, in list order.
    /// </summary>
    private List<PianoRecognizeResult> getRecognizeResultOfMeasure(int measureIndex)
    {
        List<PianoRecognizeResult> list = _recognizeResultList.FindAll(r =>
        {
            return r.measureIndex == measureIndex;
        });

        return list;
    }

    /// <summary>
    /// Marks every entry of a measure as unjudged (-1, score 0). PianoRecognizeResult is a struct,
    /// so each changed copy has to be written back into the list.
    /// </summary>
    private void deleteRecognizeResultOfMeasure(int measureIndex)
    {
        int count = _recognizeResultList.Count;
        for (int i = 0; i < count; i++)
        {
            PianoRecognizeResult r = _recognizeResultList[i];
            if (r.measureIndex == measureIndex)
            {
                r.score = 0;
                r.result = -1;
                _recognizeResultList[i] = r;
            }
        }
    }

    /// <summary>
    /// Marks every entry as unjudged while keeping the entries, so the list still lists every beat
    /// to judge.
    /// </summary>
    private void clearRecognizeResultList()
    {
        int count = _recognizeResultList.Count;
        for (int i = 0; i < count; i++)
        {
            PianoRecognizeResult r = _recognizeResultList[i];
            r.score = 0;
            r.result = -1;
            _recognizeResultList[i] = r;
        }
    }

    /// <summary>
    /// 视频播放器事件逻辑
    /// </summary>
    public void OnVideoEvent2(EVideoPlayerState state, string msg)
    {
        // Video callbacks. A finished async update shows the frame image. On every playing tick,
        // anchor events are checked at the current time minus 0.016 s. When an anchor video
        // completes, the game ends with the score of the result list.
        switch (state)
        {
            case EVideoPlayerState.asyncUpdateComplete:
                videoPlayer.m_rawImage.gameObject.SetActive(true);
                break;
            case EVideoPlayerState.asyncUpdateFail:
                break;
            case EVideoPlayerState.playComplete:
                if (isVideoAnchorGame)
                {
                    int noRecognizeCount = 0;
                    int needRecognizeCount = 0;
                    int score = 0;
                    JSONArray jarr = new JSONArray();
                    foreach (PianoRecognizeResult result in _recognizeResultList)
                    {
                        JSONObject jo = new JSONObject();
                        jo["index"] = result.microBeatIndex;
                        jo["score"] = result.score;
                        jarr.Add(jo);
                        score += result.score;

                        needRecognizeCount++;
                        if (result.score == 0)
                        {
                            noRecognizeCount++;
                        }
                    }

                    // Scored as in OnGameOverDelegate, but the second result flag is always true
                    // and the past-animation flag follows whether the exercise had practice
                    // segments.
                    float errorRate = noRecognizeCount * 1.0f / needRecognizeCount;
                    float rightRatio = (needRecognizeCount - noRecognizeCount) * 1.0f / needRecognizeCount;

                    bool needErrorReturn = errorRate < initData.data_rhythmPlay.error_back_ratio;
                    string study_log = jarr.ToString("  ");
                    int _score = (int)(rightRatio * 100);

                    IGameResultData resultData = new IGameResultData(true, true);
                    resultData.completeIsHasGetPastAnim = isVideoAnchorGameHasPractice;
                    resultData.isShowSettlementPanel = initData.data_rhythmPlay.is_show_score_page;
                    resultData.score = _score;
                    resultData.study_log = study_log;
                    employer.End(resultData);
                }
                break;
            case EVideoPlayerState.playing:
                OnVideoAnchorEvent(videoPlayer.currTime() - 0.016f);
                break;
            case EVideoPlayerState.playBegin:
                break;
            case EVideoPlayerState.playPause:
                break;
            case EVideoPlayerState.playStop:
                break;
        }
    }


    /**
     * anchorVideo function
     */
    private void OnVideoAnchorEvent(float realTime)
    {
        // Checks jump, play and highlight anchors in that order on each tick, so at a shared time
        // the jump runs first.
        VideoAnchorEvent_Jump(realTime);
        VideoAnchorEvent_Play(realTime);
        VideoAnchorEvent_Highlight(realTime);
    }

    /// <summary>
    /// Every skip node is checked on every tick; CheckVideoAnchorEventIsRpeat lets each one fire
    /// once.
    /// </summary>
    private void VideoAnchorEvent_Jump(float realTime)
    {
        if (durationSkipIndexArr == null)
        {
            return;
        }
        for (int j = 0; j < durationSkipIndexArr.Count; j++)
        {
            var jsonNode = durationSkipIndexArr[j];
            OnVideoAnchorEventCal(realTime, jsonNode, VideoAnchorEventMode.Stave_Jump);
        }
    }

    private void VideoAnchorEvent_Play(float realTime)
    {
        if (durationPlayIndexArr == null)
        {
            return;
        }
        for (int j = 0; j < durationPlayIndexArr.Count; j++)
        {
            var jsonNode = durationPlayIndexArr[j];
            OnVideoAnchorEventCal(realTime, jsonNode, VideoAnchorEventMode.Stave_Play);
        }
    }

    private void VideoAnchorEvent_Highlight(float realTime)
    {
        if (durationHighlightIndexArr == null)
        {
            return;
        }
        for (int j = 0; j < durationHighlightIndexArr.Count; j++)
        {
            var jsonNode = durationHighlightIndexArr[j];
            OnVideoAnchorEventCal(realTime, jsonNode, VideoAnchorEventMode.Stave_Highlight);
        }
    }

    /// <summary>
    /// Returns true if this mode already fired at this anchor time; otherwise it records the mode
    /// and returns false. For example, a jump at 12.5 fires and records {12.5: [Jump]}, the next
    /// tick returns true, and a play at 12.5 adds Play and still fires.
    /// </summary>
    private bool CheckVideoAnchorEventIsRpeat(VideoAnchorEventMode mode, float anchorTime)
    {
        bool needRepeat = false;
        for (int i = 0; i < videoEventTimesArr.Count; i++)
        {
            Dictionary<float, List<VideoAnchorEventMode>> data = videoEventTimesArr[i];
            if (data.ContainsKey(anchorTime))
            {
                needRepeat = true;
                List<VideoAnchorEventMode> times = data[anchorTime];
                if (times.Contains(mode))
                {
                    return true;
                }
                else
                {
                    times.Add(mode);
                    data[anchorTime] = times;
                    videoEventTimesArr[i] = data;
                }
            }
        }

        if (!needRepeat)
        {
            Dictionary<float, List<VideoAnchorEventMode>> data = new Dictionary<float, List<VideoAnchorEventMode>>();
            List<VideoAnchorEventMode> times = new List<VideoAnchorEventMode>();
            times.Add(mode);
            data.Add(anchorTime, times);
            videoEventTimesArr.Add(data);
        }

        return false;
    }

    //视频锚点事件:执行跳转，执行练习，高亮 提示
    private void OnVideoAnchorEventCal(float realTime, SimpleJSON.JSONNode node, VideoAnchorEventMode mode)
    {
        // Fires a node once realTime passes its video_duration. A jump scrolls to its measure. A
        // play segment without practice highlights and plays the score until its end measure. A
        // practice segment pauses the video, makes the segment the only error-return segment,
        // counts down, and then plays score and video under recognition.
        float video_duration = node["video_duration"].AsFloat;
        if (realTime >= video_duration)
        {
            if (CheckVideoAnchorEventIsRpeat(mode, video_duration))
            {
                return;
            }

            switch (mode)
            {
                case VideoAnchorEventMode.Stave_Jump:
                    isVideoAnochorStavePlaying = false;
                    isVideoAnochorStavePlayingAndRecognize = false;

                    // A jump stops any segment, pauses the score and clears the judge lines.
                    int measureIndex = node["index"].AsInt;
                    _msPractice.Pause();
                    MoveWithMeasureIndex(measureIndex, null);
                    ClearAllHighlightBeats();
                    break;
                case VideoAnchorEventMode.Stave_Play:
                    isVideoAnochorStavePlaying = false;
                    isVideoAnochorStavePlayingAndRecognize = false;
                    int m_start_index = (int)node["index"][0];
                    int m_end_index = (int)node["index"][1];
                    int m_play_practice = node["need_practise"].AsInt;
                    ClearAllHighlightBeats();
                    // Play segments start from clean judge lines and beat colours.
                    ClearAllBeatRecognizeColor();
                    if (m_play_practice == 0)
                    {

                        // The end callback hides the cursor and pauses the score once a beat past
                        // m_end_index arrives, while the video keeps running.
                        MoveWithMeasureIndex(m_start_index, () =>
                        {
                            _msLyaer.moveAndHightlightToMeasure(m_start_index);
                            _msLyaer.setCursorNodeActive(true);
                            _msPractice.Play();
                            isVideoAnochorStavePlaying = true;
                            isVideoAnochorStavePlayingAndRecognize = false;

                            CheckMeasureEndEvent(m_end_index, () =>
                            {
                                _msLyaer.setCursorNodeActive(false);
                                _msPractice.Pause();
                                isVideoAnochorStavePlaying = false;
                                isVideoAnochorStavePlayingAndRecognize = false;
                            });
                        });
                    }
                    else
                    {
                        videoPlayer.Pause();
                        // The practice segment becomes the only check segment, with the rewind
                        // count reset, and its start time is kept so a low-speed return seeks back
                        // to it.
                        GRhythmErrorReturnCheck.CheckData check = new GRhythmErrorReturnCheck.CheckData(m_start_index, m_end_index);
                        checkDataArr = new GRhythmErrorReturnCheck.CheckData[] { check };
                        curCheckDataIndex = 0;
                        errorReturnRepeatCount = 0;
                        isVideoAnochorStavePlayingAndRecognizeTime = realTime;
                        MoveWithMeasureIndex(m_start_index, () =>
                        {
                            _msLyaer.setCursorNodeActive(true);
                            _msLyaer.moveAndHightlightToMeasure(m_start_index);
                            Action<EStartWait> onCDCallback = (EStartWait a) =>
                            {

                                isVideoAnochorStavePlaying = true;
                                isVideoAnochorStavePlayingAndRecognize = true;
                                _msPractice.Play();
                                videoPlayer.Play();

                            };
                            // Breaking the countdown keeps the segment flags set and stops play,
                            // so resuming goes through _Play's countdown branch.
                            Action onCountdownBreakCallback = () =>
                            {
                                isVideoAnochorStavePlaying = true;
                                isVideoAnochorStavePlayingAndRecognize = true;
                                BranchSetIsPlay(false);
                            };
                            CheckMeasureEndEvent(m_end_index, () =>
                            {
                                _msPractice.Pause();
                                // At the segment end the ratio is checked like an error-return
                                // segment. On failure the end marker stays at m_end_index and the
                                // segment stays marked as judged; otherwise the segment ends and
                                // the cursor hides.
                                bool needReturn = checkErrorReturnRatio(out float currErrorRate, out int allCount);
                                if (needReturn)
                                {
                                    playEndOfMeasureIndex = m_end_index;
                                    isVideoAnochorStavePlaying = true;
                                    isVideoAnochorStavePlayingAndRecognize = true;
                                }
                                else
                                {
                                    _msLyaer.setCursorNodeActive(false);
                                    isVideoAnochorStavePlaying = false;
                                    isVideoAnochorStavePlayingAndRecognize = false;
                                }
                            });
                            employer.BranchSendEventToManageObj("tag_play321CountDown", "iGame", employer, "callback", onCDCallback, "breakCallback", onCountdownBreakCallback);
                        });
                    }
                    break;
                case VideoAnchorEventMode.Stave_Highlight:
                    int m_track = node["track"].AsInt;
                    int m_index = node["index"].AsInt;
                    EnableHighlightBeats(m_track, m_index);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Arms the end of an anchor play segment: the callback runs in OnMicroBeatCollisionDelegate
    /// when a played beat lies past this measure.
    /// </summary>
    public void CheckMeasureEndEvent(int measureIndex, Action endCalback)
    {
        playEndOfMeasureIndex = measureIndex;
        playEndOfMeasureCallback = endCalback;

    }

    /// <summary>
    /// Stops the segment state and forgets the fired anchors, so each anchor can fire again.
    /// </summary>
    public void ClearVideoAnchorEventArr()
    {
        isVideoAnochorStavePlaying = false;
        videoEventTimesArr.Clear();
    }

    /// <summary>
    /// An exercise counts as a video anchor game when not in audition and at least one of the three
    /// anchor strings is longer than 5 characters. For example, "[]" or an empty string counts as
    /// absent.
    /// </summary>
    public bool GetIsVideoAnchorGame()
    {
        if (InteractGameBase.isAuditionPlay)
        {
            return false;
        }
        string skipIndexStr = initData.data_rhythmPlay.duration_skip_index;
        string playIndexStr = initData.data_rhythmPlay.duration_play_index;
        string highlightIndexStr = initData.data_rhythmPlay.duration_highlight_index;

        if (string.IsNullOrEmpty(skipIndexStr) && string.IsNullOrEmpty(playIndexStr) && string.IsNullOrEmpty(highlightIndexStr) ||
            ((skipIndexStr == null || skipIndexStr.Length <= 5) && (playIndexStr == null || playIndexStr.Length <= 5) && (highlightIndexStr == null || highlightIndexStr.Length <= 5)))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Scrolls to the measure, then runs the callback synchronously.
    /// </summary>
    public void MoveWithMeasureIndex(int measureIndex, Action moveEndCallback, bool isJumpBallActive = true)
    {
        _msLyaer.scrollToMeasure(measureIndex, true);
        if (moveEndCallback != null)
        {
            moveEndCallback();
        }
    }

    /// <summary>
    /// Hides the judge lines of both hand slots and the shared micro-beat line.
    /// </summary>
    public void ClearAllHighlightBeats()
    {
        _msLyaer.showJudgeLineNode(0, 0, -1);
        _msLyaer.showJudgeLineNode(1, 1, -1);
        _msLyaer.showJudgeLineNodeWithMicroBeatIndex(-1);
    }

    private void ClearAllBeatRecognizeColor()
    {
        _msLyaer.clearBeatColors(-1);
    }

    /// <summary>
    /// A track value of -1 highlights a micro-beat across tracks; any other value is a shown-track
    /// position, mapped to its track index.
    /// </summary>
    public void EnableHighlightBeats(int trackShowIndex, int beatIndex)
    {
        if (trackShowIndex == -1)
        {
            _msLyaer.showJudgeLineNodeWithMicroBeatIndex(beatIndex);
        }
        else
        {
            int trackIndex = _msLyaer.ShowTrackList[trackShowIndex].trackIndex;
            _msLyaer.showJudgeLineNode(trackShowIndex, trackIndex, beatIndex);
        }
    }

    /// <summary>
    /// Only matters with a backing track. At low speed (lowSpeedIndex other than 0, or 0 without
    /// lsData) the backing audio is muted unless the config allows it, and the metronome is forced
    /// on. At full speed the backing audio plays and the metronome follows the config.
    /// </summary>
    void resetBgAudioIsPlay()
    {
        if (_hasBackAudioFile)
        {
            //是否在低速播放的时候播放背景音乐
            bool lowSpeedIsPlayBgAudio = initData.data_rhythmPlay.lowSpeedIsPlayBgAudio;
            int lowSpeedIndex = lsData != null ? lsData.lowSpeedIndex : 0;
            if (!lowSpeedIsPlayBgAudio && lowSpeedIndex != 0)
            {
                CSUtils.CLog.i("_tag", string.Format("低速不播放背景音乐......lowSpeedIndex={0}", lowSpeedIndex), true);
                _msPractice.EnableBGAudioPlay = false;

                //在低速且不播放背景音乐的时候，也开启节拍器
                _msPractice.turnOnMetronome();
            }
            else
            {
                _msPractice.EnableBGAudioPlay = true;
                if (initData.data_rhythmPlay.isOpenMetronome)
                {
                    _msPractice.turnOnMetronome();
                }
                else
                {
                    _msPractice.turnOffMetronome();
                }
            }
        }
    }


    /// <summary>
    /// Registers the static audioCallBack for strict result dispatch, turns on calculation, and
    /// sets the ES mode for the current mix.
    /// </summary>
    public void startAudioProcess()
    {
        AudioProcess.audioCallBackWith<CallBackDelegate>(audioCallBack, APCallbackType.strict_result_dispatch);
        AudioProcess.enableCal(1);
        resetAudioES();
    }

    public void startChordTune()
    {
    }

    private void setChordInfor(int[] soundArr)
    {

        string log = "____AudioProcess___ audioProcess_setChordFreArr  soundArr=";


        Debug.LogError(log + ConvertUtil.arrToString(soundArr));

    }



    /// <summary>
    /// Used when useAIModel is false: passes the target pitches to AudioProcess and turns on chord
    /// and general calculation, and chordTuneCallback then reports.
    /// </summary>
    private void setChordPitchArr(int[] pitchArr)
    {
        string log = "____AudioProcess___ audioProcess_setChordPitchArr  pitchArr=";

        Debug.LogError(log + ConvertUtil.arrToString(pitchArr));

        AudioProcess.setChordPitchArr(pitchArr);

        AudioProcess.enableChordCal(1);

        AudioProcess.enableCal(1);
    }

    private void stopChordTune()
    {
    }

    /// <summary>
    /// Native chord callback. Only the first ToneData is read; chord_status 1 with
    /// chord_validStatus 0 counts as a match and anything else as a miss.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(ChordToneCallBackDelegate))]
    static void chordTuneCallback(IntPtr toneDataArrPtr, int length)
    {
        ToneData[] toneDataArr = AudioProcess.convertToneDataArr(toneDataArrPtr, length);
        ToneData toneData = toneDataArr[0];
        if (toneData.chord_status == 1 && toneData.chord_validStatus == 0)
        {
            Debug.Log("___AudioProcess___ chordTuneCallback 成功 status=1  freArr=" + ConvertUtil.arrToString(toneData.chord_freArr));
            _instance.dealChordTuneCallback(1, toneData.chord_freArr);
        }
        else
        {
            Debug.Log("___AudioProcess___ chordTuneCallback 失败 status=0  freArr=" + ConvertUtil.arrToString(toneData.chord_freArr));
            _instance.dealChordTuneCallback(0, toneData.chord_freArr);
        }
    }

    /// <summary>
    /// Counters for dealChordTuneCallback: matches in a row, the previous status, and whether the
    /// run began after a miss.
    /// </summary>
    int tuneOKTimes = 0;
    int _lastChordTuneStatus = 0;
    bool _thisTuneFlag = false;

    /// <summary>
    /// Needs three matches in a row starting after a miss. For example, 0,1,1,1 fires playSuccess
    /// on the third 1 and resets. Further 1s do not fire again until a 0 re-arms it, so a held
    /// chord counts once.
    /// </summary>
    private void dealChordTuneCallback(int status, float[] freArr)
    {
        if (status == 1)
        {
            tuneOKTimes++;
            if (_lastChordTuneStatus != 1)
            {
                _thisTuneFlag = true;
            }
            if (_thisTuneFlag)
            {
                int times = 3;
                if (tuneOKTimes >= times)
                {
                    tuneOKTimes = 0;
                    _thisTuneFlag = false;
                    playSuccess();
                }
            }
        }
        else
        {
            tuneOKTimes = 0;
            _thisTuneFlag = false;
        }
        _lastChordTuneStatus = status;
    }

    /// <summary>
    /// Wait mode turns ES off. When the backing audio will play, play type 1 and ES on are set.
    /// Otherwise play type 0 is set, with ES off on Android and on elsewhere.
    /// </summary>
    private void resetAudioES()
    {
        if (_curGameMode == GameMode.PlayAndMove)
        {
            _enableES(0);
        }
        else if (_hasBackAudioFile && _msPractice.EnableBGAudioPlay)
        {
            _setPlayType(1);
            _enableES(1);
        }
        else
        {
            _setPlayType(0);
            if (PlatformUtil.isAndroid())
            {
                _enableES(0);
            }
            else
            {
                _enableES(1);
            }
        }
    }

    private void _enableES(int flag)
    {
        AudioProcess.enableES(flag);
    }

    private void _setPlayType(int type)
    {
        AudioProcess.setPlayType(type);
    }
    /// <summary>
    /// Builds the error-return segments over the main track's measures and, unless the type is
    /// e02_noBack, a fresh lsData whose onLowSpeed callback handles a failed segment (replay at low
    /// speed) or a passed one (next segment at full speed).
    /// </summary>
    private void initErrorReturnData()
    {

        error_back_type = initData.data_rhythmPlay.error_back_type;
        errorCheckPreCount = initData.data_rhythmPlay.error_back_bar;
        // A bar count of 0 or less becomes 1 and is written back into the config.
        if (errorCheckPreCount <= 0)
        {
            errorCheckPreCount = 1;
            initData.data_rhythmPlay.error_back_bar = errorCheckPreCount;
        }

        int[] checkPos = initData.data_rhythmPlay.errorCheckPosArr;
        if (error_back_type == EErrorBackType.e02_noBack)
        {
            checkDataArr = null;
        }
        else
        {

            curCheckDataIndex = 0;
            errorReturnRepeatCount = 0;
            lsData = new LowSpeedData();
            lsData.data = initData.data_rhythmPlay.low_speed;
            lsData.para.initData = initData;
            lsData.para.onLowSpeed = (bool isErrorReturn, float lowSpeed) =>
            {
                Debug.LogError($"onLowSpeed {isErrorReturn}  {lowSpeed}  lsData.lowSpeedIndex={lsData.lowSpeedIndex}  repeatErrorCount={lsData.repeatErrorCount}  lowSpeed={lowSpeed}");
                // A failed segment clears its results, replays it at the chosen low speed, and
                // moves the speed buttons to the matching segment.
                if (isErrorReturn)
                {
                    clearRecognizeResultOfCheckData();
                    lowSpeedAndPlay(lowSpeed);
                    if (lsData.lowSpeedIndex == 0)
                    {
                        _lastSetSpeedType = 2;
                    }
                    else if (lsData.lowSpeedIndex == 2)
                    {
                        _lastSetSpeedType = 0;
                    }
                    else
                    {
                        _lastSetSpeedType = 1;
                    }

                    iPartIGameBtn.ChangeSpeedSegementTgWioutNoti(_lastSetSpeedType);
                }
                else
                {
                    // A passed segment advances the check, returns to full speed and selects
                    // segment 2. Inside a judged anchor segment the video then takes over with
                    // sound; otherwise play resumes after a countdown.
                    curCheckDataIndex++;
                    errorReturnRepeatCount = 0;
                    _SetSpeed(1);
                    _lastSetSpeedType = -1;
                    iPartIGameBtn.ChangeSpeedSegementTgWioutNoti(2);
                    if (isVideoAnochorStavePlaying && isVideoAnochorStavePlayingAndRecognize)
                    {
                        isVideoAnochorStavePlaying = false;
                        isVideoAnochorStavePlayingAndRecognize = false;
                        _msLyaer.setCursorNodeActive(false);
                        _msPractice.Pause();
                        videoPlayer.SetMuteAudio(false);
                        _Play();
                    }
                    else
                    {
                        countdownAndPlay();
                        employer.BranchSendEventToManageObj("tag_setIsShowSkipBtn", "isShow", false);
                    }
                }
                // The skip-whole-exercise button appears once the same segment has failed 3 or
                // more times.
                if (lsData.repeatErrorCount >= 3)
                {
                    employer.BranchSendEventToManageObj("tag_setIsShowSkipBtn", "isShow", true, "showText", "跳过整条练习", "isPiano", true);
                }
                else
                {
                    employer.BranchSendEventToManageObj("tag_setIsShowSkipBtn", "isShow", false);
                }
                // The manager shows the low-speed label whenever lowSpeedIndex is not 0.
                bool tempIsLowSpeed = lsData.lowSpeedIndex != 0;
                employer.BranchSendEventToManageObj("tag_lowSpeedSetIsShow", "isLowSpeed", tempIsLowSpeed, "lowSpeed", lsData.lowSpeed);
            };

            List<GRhythmErrorReturnCheck.CheckData> checkList = new List<GRhythmErrorReturnCheck.CheckData>();
            int startPos = 0;
            int lastEndValue = 0;
            MeasureRender[] measureRenderArr = _msLyaer.getTrackRender(_msLyaer.CurMainTrackIndex).measureRenderArr;
            // Configured positions are 1-based segment ends. For example, [4, 8] over 10 measures
            // gives (0,3) and (4,7), and the tail below adds (8,9). A position not beyond the
            // previous end is logged and skipped, and ends past the score are clamped.
            if (checkPos != null && checkPos.Length > 0)
            {
                for (int i = 0; i < checkPos.Length; i++)
                {
                    int endPos = checkPos[i] - 1;
                    if (endPos < startPos)
                    {
                        CLog.Ex("1014", string.Format("游戏普后台配置数据错误.....数据不能比原来的小或者相等...{0}/{1}...{2}", startPos, endPos, CString.ToStr(checkPos)));
                        continue;
                    }
                    if (startPos >= measureRenderArr.Length)
                    {
                        break;
                    }
                    if (endPos >= measureRenderArr.Length)
                    {
                        endPos = measureRenderArr.Length - 1;
                    }
                    GRhythmErrorReturnCheck.CheckData check = new GRhythmErrorReturnCheck.CheckData(startPos, endPos);
                    checkList.Add(check);
                    startPos = endPos + 1;
                }
                lastEndValue = checkPos[checkPos.Length - 1];
            }
            else
            {
                // Fixed segments of errorCheckPreCount measures. For example, 3 over 10 measures
                // gives (0,2), (3,5) and (6,8), then the tail (8,9).
                if (error_back_type == EErrorBackType.e01_fixedBack)
                {
                    int index = errorCheckPreCount - 1;
                    while (index < measureRenderArr.Length)
                    {
                        GRhythmErrorReturnCheck.CheckData check = new GRhythmErrorReturnCheck.CheckData(startPos, index);
                        checkList.Add(check);
                        startPos = index + 1;
                        index = index + errorCheckPreCount;
                    }
                    if (checkList.Count > 0)
                    {
                        lastEndValue = checkList[checkList.Count - 1].checkEndPos;
                    }
                }
            }
            int measureLastPos = measureRenderArr.Length - 1;
            // A tail segment from lastEndValue to the last measure is added whenever lastEndValue
            // lies before the last measure.
            if (lastEndValue < measureLastPos)
            {
                GRhythmErrorReturnCheck.CheckData check = new GRhythmErrorReturnCheck.CheckData(lastEndValue, measureLastPos);
                checkList.Add(check);
            }

            // With nothing built, for example a one-measure score with no positions, the whole
            // score is one segment.
            if (checkList.Count == 0)
            {
                GRhythmErrorReturnCheck.CheckData check = new GRhythmErrorReturnCheck.CheckData(0, measureLastPos);
                checkList.Add(check);
            }
            checkDataArr = checkList.ToArray();
        }
    }

    /// <summary>
    /// Decides whether a finished measure is rewound. This happens only outside anchor games and
    /// audition, with measure rewinds on and no rewind already running. The error ratio is 1 minus
    /// the share of the measure's entries with a non-zero result, compared with
    /// _measureErrorReturnRatio. For example, 4 entries with 3 at 0 give 0.75, which exceeds 0.5.
    /// </summary>
    private bool checkMeasureErrorReturn(int measureIndex, out int firstMicroBeatIndex)
    {
        bool needErrorReturn = false;
        firstMicroBeatIndex = int.MaxValue;
        if ((!isVideoAnchorGame && !InteractGameBase.isAuditionPlay) && _forceSetErrorReturn)
        { }
        else
        {
            return false;
        }
        if (_isMeasureErrorReturing)
        {
            return false;
        }
        List<PianoRecognizeResult> list = getRecognizeResultOfMeasure(measureIndex);
        if (list.Count > 0)
        {
            int errorCount = 0;
            foreach (PianoRecognizeResult result in list)
            {
                if (result.result != 0)
                {
                    errorCount++;
                }
                // The rewind target is the measure's first non-empty micro-beat, or failing that
                // the smallest entry index.
                if (_measureFirstMBeatDict.ContainsKey(measureIndex))
                {
                    firstMicroBeatIndex = _measureFirstMBeatDict[measureIndex];
                }
                else
                {
                    firstMicroBeatIndex = Math.Min(firstMicroBeatIndex, result.microBeatIndex);
                }
            }

            float rightRatio = (errorCount * 1.0f) / list.Count * 1.0f;
            float errorRatio = 1 - rightRatio;
            if (errorRatio > _measureErrorReturnRatio)
            {
                needErrorReturn = true;
            }


        }

        return needErrorReturn;
    }

    /// <summary>
    /// Rewinds one measure: pause, show the return image, after 0.7 s scroll to the first beat over
    /// 0.7 s and mark the measure unjudged, and at 1.5 s clear the colours and enter the rewind
    /// wait on that beat with the tip shown. The skip-measure button appears 3 s later unless a
    /// success or pause cancels it.
    /// </summary>
    private void measureErrorReturn(int measureIndex, int firstMicroBeatIndex)
    {
        _Pause();
        System.Action callback = () =>
        {
        };

        _isMeasureErrorReturing = true;
        employer.BranchSendEventToManageObj("tag_showRrrorReturnImage", "callback", callback);

        CDelay.Delay(0.7f, false).onCallback = (delay) =>
        {
            _msLyaer.scrollToMicrobeatIndex(firstMicroBeatIndex, true, 0.7f);

            deleteRecognizeResultOfMeasure(measureIndex);
        };

        CDelay.Delay(1.5f, false).onCallback = (delay) =>
        {
            _isMeasureErrorReturing = false;
            _msLyaer.clearBeatColors();
            _curMeasureIndex = measureIndex;
            _curMicroBeatIndex = firstMicroBeatIndex;
            // Setting the flag before _Play makes it take the wait branch, which arms recognition
            // for the first beat.
            _waitForFirstBeat = true;
            _Play();
            showTimeoutTip(firstMicroBeatIndex, measureIndex);
            CDelay.Delay(3.0f, false, SKIP_CUR_MEASURE).onCallback = (delay1) =>
            {
                employer.BranchSendEventToManageObj("tag_setIsShowSkipBtn", "isShow", false, "isPiano", true);
                employer.BranchSendEventToManageObj("tag_setIsShowSkipCurrBtn", "isShow", true, "showText", "跳过该小节", "toRight", true);
            };
        };
    }

    /// <summary>
    /// At the last measure of the current check segment, decides between a rewind, an offer from
    /// the low-speed view, or moving on. Audition play, wait mode and e02_noBack skip this.
    /// </summary>
    private void checkIfErrorReturnPoint(int measureIndex)
    {

        if (InteractGameBase.isAuditionPlay)
        {
            return;
        }
        if (_curGameMode != GameMode.PlayAndMove && error_back_type != EErrorBackType.e02_noBack)
        {
            if (checkDataArr != null && curCheckDataIndex < checkDataArr.Length)
            {
                GRhythmErrorReturnCheck.CheckData check = checkDataArr[curCheckDataIndex];
                if (check.checkEndPos == measureIndex)
                {
                    bool needErrorReturn = checkErrorReturnRatio(out float currErrorRate, out int allCount);
                    if (needErrorReturn)
                    {
                        // The low-speed logic receives the measure reached and the segment start
                        // to return to. The score voice plays before the rewind.
                        lsData.para.originMeasureIndex = measureIndex;
                        lsData.para.returnMeasureIndex = check.checkStartPos;
                        _Pause();
                        PlayMeasureEndAudio(currErrorRate, () =>
                        {
                            errorReturnToMeasure(check.checkStartPos);
                            errorReturnRepeatCount++;
                        });
                    }
                    else
                    {
                        lsData.para.originMeasureIndex = measureIndex;
                        lsData.para.returnMeasureIndex = check.checkStartPos;
                        // When the low-speed view asks to offer a return on a passed segment that
                        // had results, the voice plays and then the selection pops up; otherwise
                        // the check moves to the next segment.
                        if (GRhythmLowSpeed.GetObj().CorrectReturnSelect(measureIndex, lsData) && allCount != 0)
                        {
                            _Pause();
                            PlayMeasureEndAudio(currErrorRate, () =>
                            {
                                GRhythmLowSpeed.GetObj().ErrorReturnSelectPop();
                            });
                        }
                        else
                        {
                            GRhythmLowSpeed.GetObj().ResetLowSpeedCorrectReturn();
                            curCheckDataIndex++;
                            errorReturnRepeatCount = 0;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Share of the current segment's entries with a non-zero result, returned as errorRatio = 1
    /// minus that share. It returns true when the share is below error_back_ratio. For example, 8
    /// entries with 2 at 0 give 0.75, below 0.8, so true with errorRatio 0.25. No entries gives
    /// false with allCount 0; no current segment gives false with allCount 1.
    /// </summary>
    private bool checkErrorReturnRatio(out float errorRatio, out int allCount)
    {
        if (curCheckDataIndex < checkDataArr.Length)
        {
            GRhythmErrorReturnCheck.CheckData check = checkDataArr[curCheckDataIndex];
            float error_back_ratio = initData.data_rhythmPlay.error_back_ratio;
            List<PianoRecognizeResult> list = new List<PianoRecognizeResult>();
            for (int i = check.checkStartPos; i <= check.checkEndPos; i++)
            {
                List<PianoRecognizeResult> tempList = getRecognizeResultOfMeasure(i);
                list.AddRange(tempList);
            }
            allCount = list.Count;
            if (list.Count == 0)
            {
                errorRatio = 0;
                return false;
            }
            else
            {
                int errorCount = 0;
                foreach (PianoRecognizeResult result in list)
                {
                    if (result.result != 0)
                    {
                        errorCount++;
                    }
                }

                float rightRatio = (errorCount * 1.0f) / list.Count * 1.0f;
                errorRatio = 1 - rightRatio;

                if (rightRatio < error_back_ratio)
                {
                    return true;
                }
                return false;
            }
        }

        errorRatio = 0;
        allCount = 1;
        return false;


    }

    /// <summary>
    /// Marks every measure of the current check segment unjudged before it is replayed.
    /// </summary>
    private void clearRecognizeResultOfCheckData()
    {
        if (curCheckDataIndex < checkDataArr.Length)
        {
            GRhythmErrorReturnCheck.CheckData check = checkDataArr[curCheckDataIndex];
            for (int i = check.checkStartPos; i <= check.checkEndPos; i++)
            {
                deleteRecognizeResultOfMeasure(i);
            }
        }
    }

    /// <summary>
    /// Returns to a segment start. If the low-speed view should show, the mp3 is stopped on the
    /// next frame and the selection pops up. Otherwise the segment's results are cleared, the
    /// return image runs ErrorReturnSelect when it finishes, and after 0.8 s the score scrolls to
    /// the segment start and the colours are cleared.
    /// </summary>
    private void errorReturnToMeasure(int index)
    {
        _Pause();
        if (GRhythmLowSpeed.GetObj().CheckIsShowLowSpeedView(lsData))//弹出选择播放框的时候把这些立即停掉
        {
            CDelay.DelayFrame(1, false).onCallback = (delay) =>
            {
                AudioManager.Instance.StopMp3();
            };
        }

        if (GRhythmLowSpeed.GetObj().CheckIsShowLowSpeedView(lsData))
        {
            GRhythmLowSpeed.GetObj().ErrorReturnSelectPop();
        }
        else
        {
            clearRecognizeResultOfCheckData();
            System.Action callback = () =>
            {
                GRhythmLowSpeed.GetObj().ErrorReturnSelect(lsData);
            };
            employer.BranchSendEventToManageObj("tag_showRrrorReturnImage", "callback", callback);

            CDelay.Delay(0.8f, false).onCallback = (delay) =>
            {
                _msLyaer.scrollToMeasure(index, true, 0.7f, true);
                _msLyaer.clearBeatColors();
            };
        }
    }

    /// <summary>
    /// Plays a score-band voice, then the callback. The band is the first threshold the right rate
    /// reaches, or 3 if none. For example, thresholds [0.9, 0.6, 0.3] with right rate 0.7 pick band
    /// 1. Without exactly three thresholds, without voices, or when the low-speed view will show,
    /// the callback runs at once.
    /// </summary>
    public void PlayMeasureEndAudio(float currErrorRate, System.Action playAudioEndCallback)
    {
        bool isShowLowSpeedView = GRhythmLowSpeed.GetObj().CheckIsShowLowSpeedView(lsData);
        if (score_voice_dividing != null && score_voice_dividing.Length == 3 && score_voice2 != null && score_voice2.Length > 0 && !isShowLowSpeedView)
        {
            float currRightRate = 1 - currErrorRate;
            int index = score_voice_dividing.Length;
            for (int i = 0; i < score_voice_dividing.Length; i++)
            {
                if (currRightRate >= score_voice_dividing[i])
                {
                    index = i;
                    break;
                }
            }

            string[] arr = score_voice2[index];
            string url = arr[UnityEngine.Random.Range(0, arr.Length)];
            AudioManager.Instance.PlayUrl(url, null, (type) =>
            {
                //播放语音结束回调
                if (playAudioEndCallback != null)
                {
                    playAudioEndCallback();
                }
            });
        }
        else
        {
            if (playAudioEndCallback != null)
            {
                playAudioEndCallback();
            }
        }
    }

    /// <summary>
    /// Runs the manager's 3-2-1 countdown, then the given action, or _Play if the game is still
    /// playing. Breaking the countdown does nothing.
    /// </summary>
    private void countdownAndPlay(System.Action countdownCallback = null)
    {
        Action<EStartWait> onCDCallback = (EStartWait a) =>
        {
            if (countdownCallback != null)
            {
                countdownCallback();
            }
            else
            {
                if (employer.currIsPlay)
                {
                    _Play();
                }
            }
        };
        Action onCountdownBreakCallback = () =>
        {
        };

        employer.BranchSendEventToManageObj("tag_play321CountDown", "iGame", employer, "callback", onCDCallback, "breakCallback", onCountdownBreakCallback);
    }

    /// <summary>
    /// Replays the current check segment at a lower speed. When the return image finishes, the
    /// speed is applied, the video is seeked, and without video the keyboard is shown if the speed
    /// differs from 1 by more than 0.1. After 0.8 s the score scrolls back over 0.7 s, and 0.7 s
    /// later the countdown starts if still playing.
    /// </summary>
    private void lowSpeedAndPlay(float speed)
    {

        GRhythmErrorReturnCheck.CheckData check = checkDataArr[curCheckDataIndex];
        int index = check.checkStartPos;

        System.Action lowSpeedCallback = () =>
        {
            _SetSpeed(speed);
            SetVideoSeek(-1, index);
            if (Math.Abs(speed - 1.0f) > 0.1)
            {
                if (!_hasVideo)
                {
                    _curPianoKeyboard.setShow(true);
                }
            }
        };
        employer.BranchSendEventToManageObj("tag_showRrrorReturnImage", "callback", lowSpeedCallback);
        CDelay.Delay(0.8f, false).onCallback = (delay) =>
        {
            SetVideoSeek(-1, index);
            _msLyaer.scrollToMeasure(index, true, 0.7f);
            _msLyaer.clearBeatColors();

            CDelay.Delay(0.7f, false).onCallback = (cDelay) =>
            {
                if (employer.currIsPlay)
                {
                    // Inside a judged anchor segment this lets _Play restart video and score
                    // directly after the countdown.
                    if (isVideoAnochorStavePlayingAndRecognize)
                    {
                        isVideoAnochorStavePlayingAndRecognizeErrorReturn = true;
                    }
                    countdownAndPlay();
                }
            };
        };

        iPartIGameBtn.ChangeSpeedSegementTgWioutNoti(2 - lsData.lowSpeedIndex);
    }

    /// <summary>
    /// Seeks the video to a measure's start time on the main track, or to the stored start of a
    /// judged anchor segment, and leaves it paused for the countdown.
    /// </summary>
    public void SetVideoSeek(float videoOffsetTime = -1, int measureIndex = 0)
    {
        int trackIndex = _msLyaer.ShowTrackList[_msLyaer.CurMainTrackIndex].trackIndex;
        MeasureRender measureRender = _msLyaer.getTrackRender(trackIndex).measureRenderArr[measureIndex];
        float measureOffsetTime = measureRender.measureOffsetTime;
        if (isVideoAnochorStavePlayingAndRecognize && isVideoAnochorStavePlayingAndRecognizeTime != -1)
        {
            measureOffsetTime = isVideoAnochorStavePlayingAndRecognizeTime;
        }
        if (_hasVideo)
        {
            videoPlayer.Seek(measureOffsetTime);
            videoPlayer.Pause();
        }
    }

    /// <summary>
    /// Plays the forced tip of the given type for a beat, then runs the action when the voice ends
    /// normally; otherwise it runs the action at once. The beat is looked up by its distance from
    /// firstBeatIndexOffset: offset 4 and beat 6 give entry 2. Audition always skips tips. Returns
    /// whether a tip played.
    /// </summary>
    private bool checkAudioIfHasForcedTipsVoice(int beatIndex, int type, Action endAudioAction)
    {
        if (InteractGameBase.isAuditionPlay)
        {
            endAudioAction();
            return false;
        }
        int index = beatIndex - firstBeatIndexOffset;
        if (forced_tips_voice_arr != null && index >= 0 && forced_tips_voice_arr.Length > index && !string.IsNullOrEmpty(forced_tips_voice_arr[index][type]))
        {
            // The arrival tip cancels recognition so the voice is not judged as playing.
            if (type == 0)
            {
                AudioLib.RecognizeCancel();
            }

            AudioManager.Instance.PlayMp3(forced_tips_voice_arr[index][type], null, (a) =>
            {

                if (a == EAudioEndType.normal)
                {
                    endAudioAction();
                }

            });

            return true;
        }

        endAudioAction();
        return false;
    }

    //usb相关
    private void unRegisterMidiUSB()
    {
        // Detaches this layer's MIDI handlers; called before re-registering, on back and on hide.
        UnitySingleton<MidiUsbControl>.Instance.onMidiNoteOffCallback -= OnUsbControlMidiNoteOffCallback;
        UnitySingleton<MidiUsbControl>.Instance.onMidiNoteOnCallback -= OnUsbControlMidiNoteOnCallback;
        UnitySingleton<MidiUsbControl>.Instance.onMidiDeviceChangedCallback -= OnMidiDeviceChangedCallback;
    }

    /// <summary>
    /// Picks the recognition input. A running score is first paused and reset, and the pause panel
    /// is shown. A connected MIDI device selects USB and stops AudioLib in wait mode. Otherwise the
    /// config chooses VirtualKeyboard (big keyboard) or Audio.
    /// </summary>
    private void resetRecognizeMode()
    {
        _pitchRecorder.ClearRecord();
        if (_msLyaer.IsRun == 1)
        {
            _Pause();
            Reset();
            employer.BranchSendEventToManageObj("tag_NeedPause", "isPlay", false);
            iPartIGameBtn.ShowPianoBtns(false, _isShowSpeedButtons());
        }


        if (UnitySingleton<MidiUsbControl>.Instance.IsConnectedDevice())
        {
            _curRecognizeMode = RecognizeMode.USB;
            if (_curGameMode == GameMode.PlayAndMove || _waitForFirstBeat)
            {
                if (useAIModel)
                {
                    AudioLib.Stop();
                }
                else
                {
                    stopChordTune();
                }
            }
        }
        else
        {
            if (initData.data_rhythmPlay.is_show_keyboard_big)
            {
                _curRecognizeMode = RecognizeMode.VirtualKeyboard;
            }
            else
            {
                _curRecognizeMode = RecognizeMode.Audio;
            }
        }
    }

    /// <summary>
    /// Plugging or unplugging a MIDI device re-selects the input, which stops and resets a running
    /// score.
    /// </summary>
    private void OnMidiDeviceChangedCallback(bool isConnected)
    {
        resetRecognizeMode();
    }

    /// <summary>
    /// MIDI key press. While playing it marks the key on the keyboard, then either judges the held
    /// keys against the awaited pitches (wait mode or rewind) or records the press with a timestamp
    /// for the beat check in MoveContent mode.
    /// </summary>
    private void OnUsbControlMidiNoteOnCallback(MidiUsbControl.MidiNoteMessage midiNoteMessage)
    {
        int key = midiNoteMessage.note;

        if (!employer.currIsPlay)
        {
            return;
        }

        if (!_hasVideo && _curPianoKeyboard)
        {
            _curPianoKeyboard.setKeyNoteOnError(key);
        }

        if (_curGameMode == GameMode.PlayAndMove || _waitForFirstBeat)
        {

            _pitchRecorder.PitchDown(key);
            if (_curWaitPitchArr != null)
            {
                // Each press re-judges the held set: a match advances, and a mismatch registers an
                // error with the held keys for the green flashes.
                bool isOK = _pitchRecorder.CheckPithDown(_curWaitPitchArr);
                if (isOK)
                {
                    playSuccess();
                }
                else
                {
                    playError(null, _pitchRecorder.curToneIndexArr());
                }
            }
        }
        else
        {
            _pitchRecorder.RecordPitch(getTimeStamp(), key);
        }
    }

    /// <summary>
    /// MIDI key release. It clears the key mark and, in wait mode, releases the key in the recorder
    /// so later chord checks see only held keys.
    /// </summary>
    private void OnUsbControlMidiNoteOffCallback(MidiUsbControl.MidiNoteMessage midiNoteMessage)
    {
        int key = midiNoteMessage.note;

        if (!employer.currIsPlay)
        {
            return;
        }

        if (!_hasVideo && _curPianoKeyboard)
        {
            _curPianoKeyboard.setKeyNoteOffError(key);
        }

        if (_curGameMode == GameMode.PlayAndMove || _waitForFirstBeat)
        {
            _pitchRecorder.PitchUp(key);
        }
    }

    /// <summary>
    /// Values match the config's music_notation_mode integers, which are cast directly.
    /// </summary>
    private enum GameMode
    {
        MoveJudgeLineNode = 0,
        MoveContent = 1,
        PlayAndMove = 2,
    }

    /// <summary>
    /// USB and BLE are judged by key callbacks; Audio and VirtualKeyboard still start AudioLib in
    /// waitForPitchArr.
    /// </summary>
    private enum RecognizeMode
    {
        Audio = 0,
        USB = 1,
        BLE = 2,
        VirtualKeyboard = 3
    }

    /// <summary>
    /// Values match the hands button integers. Slot 0 is played unless LeftHand, slot 1 unless
    /// RightHand.
    /// </summary>
    private enum HandsMode
    {
        RightHand = 0,
        LeftHand = 1,
        AllHand = 2
    }

    /// <summary>
    /// Result entry for one judged micro-beat. result is 0 when built, -1 when cleared, and
    /// otherwise the recognition status; score is 0, 40, 50 or 60 as set by logRecognizeResult.
    /// </summary>
    private struct PianoRecognizeResult
    {
        public int microBeatIndex;
        public int measureIndex;
        public int result;
        public int score;
    }

    /// <summary>
    /// Swaps keyboards: pauses and resets, shows the other keyboard, switches recognition (big
    /// keyboard to VirtualKeyboard, small to Audio), moves the score and slider, and restarts,
    /// directly in wait or anchor cases or after a countdown otherwise.
    /// </summary>
    private void onBigSmaillKeyboardChangeBtnClick()
    {
        AudioManager.Instance.StopMp3();
        _Pause();
        Reset();
        if (_curPianoKeyboard == _pianoKeyboard)
        {
            m_keyboard.gameObject.SetActive(false);
            m_keyboard_big.gameObject.SetActive(true);
            _changeKeyboardBtn.gameObject.SetActive(true);

            _pianoKeyboardBig.setShow(true);
            _curPianoKeyboard = _pianoKeyboardBig;
            _curRecognizeMode = RecognizeMode.VirtualKeyboard;
            SystemTipsUI.Toast("已切换到虚拟键盘弹奏");

            _msLyaer.gameObject.setPositionOffsetBottom(BOTTOM_BIG_KEYBOARD_HEIGHT - (initData.mode == EGRhythm1014_Mode.musicNotationJian ? 0 : STAVE_VIDEO_OFFSET));
        }
        else
        {
            m_keyboard.gameObject.SetActive(true);
            m_keyboard_big.gameObject.SetActive(false);
            _changeKeyboardBtn.gameObject.SetActive(true);

            _pianoKeyboard.setShow(true);
            _pianoKeyboard.showCloseBtn(false);
            _curPianoKeyboard = _pianoKeyboard;
            _curRecognizeMode = RecognizeMode.Audio;
            SystemTipsUI.Toast("已切换到真实键盘弹奏");
            _msLyaer.gameObject.setPositionOffsetBottom(BOTTOM_KEYBOARD_HEIGHT - (initData.mode == EGRhythm1014_Mode.musicNotationJian ? 0 : STAVE_VIDEO_OFFSET));
        }

        resetProgressSliderPosition();
        employer.BranchSendEventToManageObj("tag_NeedPause", "isPlay", true);
        if (!(_curGameMode != GameMode.PlayAndMove && !isVideoAnchorGame) || _waitForFirstBeat)
        {
            m_errorTipObj.gameObject.SetActive(false);
            _Play();
        }
        else
        {
            System.Action<EStartWait> onCDCallback = (EStartWait a) =>
            {
                _Play();
            };
            System.Action onCountdownBreakCallback = () =>
            {
            };
            employer.BranchSendEventToManageObj("tag_play321CountDown", "iGame", employer, "callback", onCDCallback, "breakCallback", onCountdownBreakCallback);
        }
    }

    /// <summary>
    /// Fits the big keyboard to the pitch range of every non-empty beat on the piano tracks,
    /// widened to at least 12 semitones. For example, 60 to 67 becomes 60 to 72. If
    /// reCenterKeyboard returns false, per-measure centring is switched on, starting with measure
    /// 0.
    /// </summary>
    private void reCenterKeyboardKeys()
    {

        int pitchMin = int.MaxValue;
        int pitchMax = int.MinValue;

        foreach (int _trackIndex in _pianoTrackList)
        {
            TrackRender trackRender = _msLyaer.getTrackRender(_trackIndex);
            int beatRenderLength = trackRender.beatRenderLength;

            for (int i = 0; i < beatRenderLength; i++)
            {
                BeatRender beatRender = trackRender.beatRenderArr[i];
                if (beatRender.isEmpty == 1)
                {
                    continue;
                }

                int[] pitchArr = beatRender.pitchArr;
                foreach (int pitch in pitchArr)
                {
                    pitchMin = Math.Min(pitchMin, pitch);
                    pitchMax = Math.Max(pitchMax, pitch);
                }
            }
        }

        if (pitchMax - pitchMin < 12)
        {
            pitchMax = pitchMin + 12;
        }
        bool overYScreen = _pianoKeyboardBig.reCenterKeyboard(pitchMin, pitchMax);
        if (!overYScreen)
        {
            //显示不下继续找固定measure然后微调
            needReCenterVituralKeyboard = true;
            needReCenterVituralKeyboardWithBeat = false;
            reCenterKeyboardKeysWithMeasure(0, 0);
        }
        else
        {
            needReCenterVituralKeyboard = false;
            needReCenterVituralKeyboardWithBeat = false;
            Debug.LogError("reCenterKeyboardKeys pitchMin=" + pitchMin + " pitchMax=" + pitchMax + " 一屏显示的下");
        }
    }

    /// <summary>
    /// Fits the big keyboard to one measure. It reads measureRender.length beats starting at
    /// beatOffsetLength in each piano track, for example 12 to 15 when beatOffsetLength is 12 and
    /// length is 4. An empty measure falls back to 60 to 72. If even that range does not fit,
    /// per-beat centring is switched on.
    /// </summary>
    private void reCenterKeyboardKeysWithMeasure(int measureIndex, int microBeatIndex)
    {

        Debug.LogError("reCenterKeyboardKeysWithMeasure measureIndex=" + measureIndex);
        int pitchMin = int.MaxValue;
        int pitchMax = int.MinValue;
        foreach (int _trackIndex in _pianoTrackList)
        {
            TrackRender trackRender = _msLyaer.getTrackRender(_trackIndex);
            MeasureRender measureRender = trackRender.measureRenderArr[measureIndex];
            int beatInMeasureStartIndex = measureRender.length;
            int beatRenderLength = measureRender.beatOffsetLength;
            int endIndex = beatRenderLength + beatInMeasureStartIndex;
            for (int i = beatRenderLength; i < endIndex; i++)
            {
                BeatRender beatRender = trackRender.beatRenderArr[i];
                if (beatRender.isEmpty == 1)
                {
                    continue;
                }

                int[] pitchArr = beatRender.pitchArr;
                foreach (int pitch in pitchArr)
                {
                    pitchMin = Math.Min(pitchMin, pitch);
                    pitchMax = Math.Max(pitchMax, pitch);
                }
            }
        }

        if (pitchMin == int.MaxValue || pitchMax == int.MinValue)
        {
            pitchMin = 60;
            pitchMax = pitchMin + 12;
        }

        if (pitchMax - pitchMin < 12)
        {
            pitchMax = pitchMin + 12;
        }

        bool overYScreen = _pianoKeyboardBig.reCenterKeyboard(pitchMin, pitchMax);
        if (!overYScreen)
        {
            Debug.LogError("reCenter 完还显示不下 measureIndex=" + measureIndex + "  pitchMin=" + pitchMin + " pitchMax=" + pitchMax);
            needReCenterVituralKeyboardWithBeat = true;
            reCenterKeyboardKeysWithBeat(microBeatIndex);
        }
        else
        {
            needReCenterVituralKeyboardWithBeat = false;
        }
    }

    /// <summary>
    /// Fits the big keyboard to the non-empty beats at one micro-beat, with the same 60 to 72
    /// fallback and 12-semitone minimum.
    /// </summary>
    private void reCenterKeyboardKeysWithBeat(int microBeatIndex)
    {

        Debug.LogError("reCenterKeyboardKeysWithBeat microBeatIndex=" + microBeatIndex);
        int pitchMin = int.MaxValue;
        int pitchMax = int.MinValue;

        int[] trackIndexArr;
        int[] beatIndexArr;
        int length = _msLyaer.getBeatIndexWithMicroBeatIndex(microBeatIndex, out trackIndexArr, out beatIndexArr);
        for (int i = 0; i < length; i++)
        {
            int trackIndex = trackIndexArr[i];
            int beatIndex = beatIndexArr[i];
            if (!_pianoTrackList.Contains(trackIndex))
            {
                continue;
            }

            BeatRender beatRender = _msLyaer.getBeatRender(trackIndex, beatIndex);
            if (beatRender.isEmpty == 1)
            {
                continue;
            }

            int[] pitchArr = beatRender.pitchArr;
            foreach (int pitch in pitchArr)
            {
                pitchMin = Math.Min(pitchMin, pitch);
                pitchMax = Math.Max(pitchMax, pitch);
            }
        }

        if (pitchMin == int.MaxValue || pitchMax == int.MinValue)
        {
            pitchMin = 60;
            pitchMax = pitchMin + 12;
        }

        if (pitchMax - pitchMin < 12)
        {
            pitchMax = pitchMin + 12;
        }

        _pianoKeyboardBig.reCenterKeyboard(pitchMin, pitchMax);
    }

    /// <summary>
    /// Big-keyboard tap. It is ignored unless playing, and is judged like a MIDI key press; the
    /// note is then sounded at velocity 127 on the piano MIDI track.
    /// </summary>
    private void OnKeyboardInputKeyDownAction(int key)
    {
        if (!employer.currIsPlay)
        {
            return;
        }

        if (_curGameMode == GameMode.PlayAndMove || _waitForFirstBeat)
        {
            _pitchRecorder.PitchDown(key);
            if (_curWaitPitchArr != null)
            {
                bool isOK = _pitchRecorder.CheckPithDown(_curWaitPitchArr);
                if (isOK)
                {
                    playSuccess();
                }
                else
                {
                    playError(null, _pitchRecorder.curToneIndexArr());
                }
            }
        }
        else
        {
            _pitchRecorder.RecordPitch(getTimeStamp(), key);
        }
        MidiToolbox.midiToolbox_playNode(new int[] { key }, new int[] { 127 }, pianoMidiTrackIndex);
    }

    /// <summary>
    /// Big-keyboard release. In wait mode it releases the key and, if AudioLib has not ended,
    /// restarts audio recognition for the awaited pitches without tie pitches. The note is stopped
    /// on the MIDI track whether or not the game is playing.
    /// </summary>
    private void OnKeyboardInputKeyUpAction(int key)
    {
        if (_curGameMode == GameMode.PlayAndMove || _waitForFirstBeat)
        {
            _pitchRecorder.PitchUp(key);
            if (_curWaitPitchArr != null && !AudioLib.IsEnd())
            {
                recognizeChord(_curWaitPitchArr);
            }
        }
        MidiToolbox.midiToolbox_stopNode(new int[] { key }, new int[] { 127 }, pianoMidiTrackIndex);
    }
}
