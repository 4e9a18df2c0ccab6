/*
 * Runs a chord-practice game over a background video in one of four modes chosen by
 * initData.chord_type: single-string fretboard play (e0), fretboard strumming (e1), wait-and-play
 * chord cards (e2) and rhythm following on a scrolling beat strip (e3). _BranchInitUI binds the
 * fixed UI once. _BranchSetData then loads and renders the score through GetMsData, builds the
 * fretboard in InitUI_ukuleleGuitar and prepares the chosen mode in ChangeType, in that order,
 * because each step reads stringNum, isGuitar and _chordData set by the one before.
 * _BranchSetIsPlay starts or pauses recognition, MIDI and video. Recognition results flow back
 * through RecognizeCallBack or RhythmRecognizeCallBack, which advance the card index or judge
 * beats. In rhythm mode, too many errors inside an eight-measure block rewind the strip through
 * _ErrorReturn, and _SetPlayEnd turns the collected per-card state into the result log and score.
 */
namespace U3dHotfix.IGames
{
    using Base;
    using Common;
    using DG.Tweening;
    using IGames.GRhythm1013;
    using IGames.GRhythm1014;
    using com.jaltavex.BGT;
    using com.jaltavex.BGT.structs;
    using com.jaltavex.Midi;
    using CSUtils;
    using CSimpleJSON;
    using System;
    using System.Collections.Generic;
    using U3dComm;
    using U3dUtils;
    using UI00;
    using UnityEngine;
    using UnityEngine.UI;
    using static CSVideoPlayer;
    using static Common.AudioRecorder.AudioProcessUtils;
    using static U3dUtils.PanelExtends;

    /// <summary>
    /// 视唱1000-1最简常用和弦弹唱，带背景视频播放
    /// </summary>
    public class GRhythm1200_StudyChordWithVideo : InteractGameBase, IAudioRecognize, Midi321CountDown
    {
        /// <summary>
        /// 当前检测谱子的索引
        /// </summary>
        private int currCheckIndex { get; set; }= 0;

        /// <summary>
        /// Only its width is read, in ChangeType, to place the finger-hint image.
        /// </summary>
        private RectTransform multiScoreLayerRt;

        private const string _tag = "GRhythm1200_StudyChordWithVideo";

        #region 共有参数
        public JSONNode practiceData;
        /// <summary>
        /// Holds the play image and the large tip chord diagram; ChangeType hides it in rhythm
        /// mode.
        /// </summary>
        private RectTransform fingeringRt;

        private Text chordTitleText;
        private Text operationDescribeText;
        string operationDescribeStr;

        /// <summary>
        /// Template card cloned once per chord by ShowChords; it stays inactive as child 0 of the
        /// content, which is why ClearChordContentChild starts deleting at child 1.
        /// </summary>
        public RectTransform chordItemBgRt;
        /// <summary>
        /// Finger-hint panel: its first five children become fingerTextObjList and the rest
        /// fingerObjList, both indexed by finger number in showChordFingers.
        /// </summary>
        private RectTransform fingerBgRt;
        private RectTransform fingerPlayRt;
        /// <summary>
        /// Target of TipsChord, which redraws the large diagram of the current chord at this
        /// object's own size.
        /// </summary>
        private RectTransform showTipChordRt;

        private RectTransform scrollPanelRt;
        private RectTransform chordContentRt;

        private RectTransform chordPlayOptionBoxRt;
        private RectTransform chordPlayBottomRectRt;
        /// <summary>
        /// Decision line of the wait-play strip: MoveNext paints it green or red when a card
        /// finishes, and SetCurChordState resets it to decisionLineColor for the next card.
        /// </summary>
        private RectTransform chordPlayDecisionLineRt;
        private Image playImg;

        /// <summary>
        /// Mask of the card finished last; SetCurChordState re-activates it so that card is dimmed
        /// once the strip has moved on.
        /// </summary>
        private GameObject oldChordMaskRt;

        /// <summary>
        /// Grid on the wait-play content; ChangeType disables it one second after ShowChords, just
        /// before the first MoveNext.
        /// </summary>
        private GridLayoutGroup chordContentGrid;
        /// <summary>
        /// Only the y of the template card is used; every wait-play card is placed at this height.
        /// </summary>
        private Vector3 chordItemPosition;
       
#pragma warning disable 0414
        private float moveTime = 1f;
        private float chordEnlargeNum = 1.4f;
        private float chordNarrowNum = 1f;

        private float chordEnlargeWidth = 266;
        private float chordEnlargeHeight = 322;

        private float chordNarrowWidth = 190;
        private float chordNarrowHeight = 230;

        private Image rootImg;
        private Image backgroundImg;

        /// <summary>
        /// Horizontal step between wait-play cards, set in ShowChords to one third of the width
        /// right of startChordOff; ChordZoom scrolls the content by this step times currCheckIndex.
        /// </summary>
        private float chordItemWidth;
        private float chordWidth;
        private float chordHeight;
        /// <summary>
        /// Full height of a string status bar, taken from the diagram background in ShowChords;
        /// updateChordStatus scales bar heights against it.
        /// </summary>
        private float chordBgHeight;

        private float chordSpacing = 94;
        private float FINGER_DOT_WIDTH = 25f;

        /// <summary>
        /// Card currently being recognized in wait-play mode; MoveNext sets it to null, so
        /// _BranchUpdate stops adding wait time until SetCurChordState picks the next card.
        /// </summary>
        private ChordItemData currChordData;
       
        /// <summary>
        /// Set when playing starts and cleared by SetCurChordState when the last card has been
        /// passed.
        /// </summary>
        private bool isChordPlayPlaying;
        /// <summary>
        /// True while wait-play is running; ChordZoom only clears isNextChord when this is set, so
        /// a paused game keeps further advances blocked.
        /// </summary>
        private bool isChordPlay;
        /// <summary>
        /// Guard in MoveNext: the first call sets it and scrolls, and later calls do nothing until
        /// ChordZoom's enlarge step clears it, so one card is never advanced twice.
        /// </summary>
        private bool isNextChord;
        private bool isEnlargeChord;
        private bool isNarrowChord;

        private float zoomSpeed = 400f;
#pragma warning restore 0414

        private List<GameObject> fingerObjList = new List<GameObject>();
        private List<GameObject> fingerTextObjList = new List<GameObject>();
        #endregion

        #region 指板
        /// <summary>
        /// Parent of the StringPoint6 and StringPoint4 layouts; _BranchSetData hides both, and
        /// InitUI_ukuleleGuitar shows the one matching stringNum.
        /// </summary>
        private RectTransform fingerBoardRt;
        private RectTransform stringPoint6Rt;
        private RectTransform stringPoint4Rt;

        private RectTransform stringRt;
        private RectTransform productLineRt;
        private RectTransform stringPointRt;
        private RectTransform stringExtendRt;
        private RectTransform formItemRt;
        private RectTransform chordFingerDotRt;
        private RectTransform arrowTipRt;
        private RectTransform strummingRt;

        /// <summary>
        /// One entry per chord. parseChordData keeps only chords with a name, while
        /// parseChordRhythmData keeps every render and gives unnamed ones an empty name so indices
        /// stay aligned with measures.
        /// </summary>
        private List<ChordRhythmData> chordDataList = new List<ChordRhythmData>();
        /// <summary>
        /// Maps a wait-play card index to its card data; filled by ShowChords and cleared in
        /// _BranchSetData.
        /// </summary>
        private Dictionary<int, ChordItemData> index_chordNodeDic = new Dictionary<int, ChordItemData>();

        /// <summary>
        /// Starts at 6 but is overwritten from the score track's string count in GetMsData or
        /// _dealMSStr; more than five strings means guitar.
        /// </summary>
        private int stringNum = 6;
        /// <summary>
        /// Number of frets drawn on the fretboard; productSpace is the board width divided by this.
        /// </summary>
        private int productNum = 3;

        /// <summary>
        /// String being asked for in fretboard-play mode; it counts down from stringNum, and the
        /// exercise ends once it drops below 0.
        /// </summary>
        private int curPlayMonophonicIndex = 6;
        /// <summary>
        /// Index of the chord used by both fretboard modes in ShowFingerboardChord and
        /// RecognizeStart.
        /// </summary>
        private int singleChordIndex = 0;
        private int choiceCorrectNum = 0;
        /// <summary>
        /// Vertical gap between strings, recomputed in InitUI_ukuleleGuitar as fret-line height /
        /// (stringNum - 1), e.g. 395 / 5 = 79 for six strings.
        /// </summary>
        private float stringSpace = 79;

        /// <summary>
        /// Width of one fret column: board width / productNum, e.g. 600 / 3 = 200.
        /// </summary>
        private float productSpace;
        /// <summary>
        /// x of the first fret line; finger dots in SetChordFinger are offset from it.
        /// </summary>
        private float startXOff;
        /// <summary>
        /// y of the first grid cell; string i is drawn at startYOff - i * stringSpace.
        /// </summary>
        private float startYOff;
        private float height;
        private float width;

        /// <summary>
        /// Enables the R key in fretboard-play mode; cleared when a string is taken and set again
        /// when the arrow tween reaches the next string.
        /// </summary>
        private bool isFingerboardPlay;
        private bool isSureClickChoicePos = false;
        private bool isInitChordFinger;

        private Dictionary<string, GameObject> FingerObjDic = new Dictionary<string, GameObject>();
        /// <summary>
        /// String index to fill level for the failure display: a value between 0 and 1, 0 for
        /// silent, or -1 when the string has no pitch. ShowRecognizeTip writes it and
        /// updateChordStatus reads it; it is not cleared between chords.
        /// </summary>
        private Dictionary<int, float> stringBackTonesDic = new Dictionary<int, float>();

        /// <summary>
        /// Per-string objects of the chosen fretboard layout, indexed like the chord's fret array.
        /// </summary>
        private stringLineData[] stringRtList;
        #endregion

        #region 和弦节奏
        /// <summary>
        /// Template for the rhythm cards built in SetData_ChordRhythm; it is hidden in
        /// _BranchInitUI.
        /// </summary>
        public RectTransform courseItemObj;
        /// <summary>
        /// Pixel width of one beat on the rhythm strip: (strip width - startChordOff) / 3 /
        /// rhythmCount, so three measures fill the area right of the start; 1920 px, offset 480 and
        /// 4 beats give 120.
        /// </summary>
        public float subsectionWidth = 146f;

        private RectTransform optionBoxRect;
        private RectTransform m_bottomRect;
        private RectTransform chordFollowRt;
        /// <summary>
        /// Rhythm decision line; JudgeUserRightWrong colors it by the result and ChordFollowMove
        /// resets it each beat.
        /// </summary>
        private RectTransform decisionLineRt;
        /// <summary>
        /// Flash under the decision line, shown and shrunk back by PlayAnim.
        /// </summary>
        private RectTransform animLineRt;
        private RectTransform moveRt;
        private RectTransform horizontalLayerRt;
        private RectTransform stringNodeRt;
        private RectTransform contentNodeRt;
        private RectTransform cursorGameRt;
        private GameObject measureContentNodeObj;
        private GameObject beatContentNodeObj;
        private GameObject chordContentObj;


        //拍子
        private float startChordOff;

        //背拍长度
        private float beatWidth;

        private float horizontalHeight;

        /// <summary>
        /// Holds the tempo of the first measure in beats per minute, as read from the score;
        /// rhythmTime is derived from it.
        /// </summary>
        private float moveSpeed = 10;
        /// <summary>
        /// Seconds per beat, 60 / tempo, e.g. 0.5 s at 120; it drives the beat timer and MIDI seek
        /// positions.
        /// </summary>
        private float rhythmTime;

        /// <summary>
        /// Beats per measure, taken from the first measure's time-signature numerator.
        /// </summary>
        private int rhythmCount { get; set; } = 4;
        /// <summary>
        /// True when the score has more than five strings; it selects colors, finger arrays and bar
        /// spacing.
        /// </summary>
        public bool isGuitar { get; private set; }

        private int chordTrackIndex = -1;
        private int melodyTrackIndex = -1;
        private int curScoreVersion = 0;
        //是否显示节拍器
        private bool _metronomeFlag = true;
        //是否游戏模式
        private bool isGameMode = false;
        //是否课程模式
        private bool isCourseMode = false;

        //切换音色音量相关
        private static string sf2SoundPath;

        /// <summary>
        /// Horizontal roll list holding the rhythm cards; _BranchUpdate calls UpdateCard on it
        /// every frame in rhythm mode.
        /// </summary>
        internal UICompRollList rhythmRollList = new UICompRollList();

        private string curTitleStr;
        private string curLevelStr;
        private string currentBgtPath;
        private string bgt_url = null;
        /// <summary>
        /// Recognition timeout in seconds: ChangeType sets 20, and 3 in rhythm mode; a timeout
        /// retries with twice this value.
        /// </summary>
        private float recognize_delay_max_time = 5f;

        /// <summary>
        /// Hex color restored on the wait-play decision line each time a new card becomes current.
        /// </summary>
        public string decisionLineColor = "9E43ED";

        //判定主音色中的最大和弦数量
        private int chordCount;

        #endregion

        /// <summary>
        /// Init data cast in _BranchSetData; nearly every method reads chord_type from it, so none
        /// may run before that.
        /// </summary>
        private GRhythm1200_InitData initData;

        #region 评分
        /// <summary>
        /// 0分和弦强制前进(错误退回步骤)
        /// </summary>
        private int errorReturnCount;
        /// <summary>
        /// Number of rewinds in this run; CalcScore deducts 5 points per rewind, capped at 20, and
        /// _SetPlayEnd reports it as back_count.
        /// </summary>
        private int errorReturnTotalCount = 0;
        /// <summary>
        /// One card data per beat slot, built by SetData_ChordRhythm and reused when cards are
        /// rebuilt; judgements and scores live on these entries.
        /// </summary>
        public ChordRhythmCardData[] rhythmChordDataArr;
        /// <summary>
        /// 当前检测节拍的索引
        /// </summary>
        private int currDistinguishChordIndex = 0;
        /// <summary>
        /// 当前播放节拍的索引
        /// </summary>
        private int currChordIndex;

        /// <summary>
        /// Shared font size read by CreatChordItem; ShowChords sets 0 and TipsChord sets 34 before
        /// each call.
        /// </summary>
        public int CHORD_NAME_FONT_SIZE = 0;

        /// <summary>
        /// Rhythm-judgement colors for the decision line and cards: default, success and failure.
        /// </summary>
        public static Color color_def = CColor.SetColor(Color.blue, "9E43ED");
        public static Color color_success = CColor.SetColor(Color.blue, "20D08F");
        public static Color color_fail = CColor.SetColor(Color.blue, "EE5F5F");
        /// <summary>
        /// Colors for a wait-play card that was forced on (red) or passed (green), also used for
        /// the string bars.
        /// </summary>
        private static Color color_red = CColor.SetColor(Color.green, "EE5F5F");
        private static Color color_green = CColor.SetColor(Color.green, "20D08F");

        /// <summary>
        /// Counts rewinds; from the third onward _ErrorReturn asks the manager to show a
        /// skip-whole-exercise button.
        /// </summary>
        private int errorReturnRepeatCount = 0;
        private bool isBranerelMeData;
        private bool isReturning = false;
        /// <summary>
        /// Gates the beat timer chain: every scheduled ChordFollowMove checks it, and pausing,
        /// hiding or reaching the end clears it.
        /// </summary>
        private bool isPlayMove = false;
        /// <summary>
        /// True after the first start; on resume MIDI is sought to the current beat instead of
        /// starting from 0.
        /// </summary>
        private bool isPlaying = false;
        /// <summary>
        /// Set when the last beat slot is passed; a resume then does not restart the beat timer.
        /// </summary>
        private bool isEnd = false;
        /// <summary>
        /// True from the start of a rewind until the countdown ends; ChordFollowMove does nothing
        /// and the end-of-play delay is skipped meanwhile.
        /// </summary>
        private bool isRetreat = false;
        private bool isRestart = false;

        /// <summary>
        /// One entry per rewind, with its beat range and scores; _SetPlayEnd hands it to the result
        /// log.
        /// </summary>
        private List<ErrorReturnData> errorReturnLogList = new List<ErrorReturnData>();
        #endregion

        /// <summary>
        /// Index last passed to Start; in fretboard-play mode it starts at the first string that is
        /// asked for.
        /// </summary>
        private int currPlayIndex;
        private bool isPlayFollowRecognize;
        /// <summary>
        /// Index the pending recognition belongs to; the recognition callback reads this field when
        /// it fires, so the latest RecognizeStart call decides which index a result is applied to.
        /// </summary>
        internal int currPalyIndex;

        /// <summary>
        /// Hex colors read by CreatChordItem; ShowChords and TipsChord write their own values
        /// before each diagram is built.
        /// </summary>
        public string FINGER_COLOR;
        public string FINGER_TEXT_COLOR;
        public string OOXX_COLOR;
        public string BORDER_COLOR;

        /// <summary>
        /// Rendered score; track 0 supplies chords, beats, tempo, string count and the countdown
        /// data.
        /// </summary>
        private MusicScoreRender musicScoreRender;
        /// <summary>
        /// Chord renders of track 0, including renders without a chord name.
        /// </summary>
        private ChordRender[] _chordData;
        /// <summary>
        /// Beat renders of track 0; StartRhythmRecognize picks out the ones carrying a chord name.
        /// </summary>
        private BeatRender[] beatRenderArr;
        private BgtInfor _bgtInfor;
        /// <summary>
        /// Per-segment render indices and pointers produced by slicing in _dealMSStr.
        /// </summary>
        private int[] _msRenderIndexArr;
        private IntPtr[] _msRenderPtrArr;

        /// <summary>
        /// Shows error and tuner tips and the skip button based on how long and how often a
        /// wait-play card fails.
        /// </summary>
        WaitPlaySingTips m_waitPlaySingTips = new WaitPlaySingTips();

        /// <summary>
        /// 获取新的InitData
        /// </summary>
        /// <returns></returns>
        public override IGInitData GetNewInitData()
        {
            return new GRhythm1200_InitData();
        }
        /// <summary>
        /// 获取新的PlayData
        /// </summary>
        /// <returns></returns>
        public override IGPlayData GetNewPlayData()
        {
            return null;
        }

        /// <summary>
        /// 发送事件
        /// </summary>
        /// <param name="eventName"></param>
        /// <param name="paraDic"></param>
        /// <returns></returns>
        public override Dictionary<string, object> BranchSendEvent(string eventName, Dictionary<string, object> paraDic)
        {
            // A null dictionary is replaced, so the caller always gets a dictionary back with any
            // answer written into it.
            if (paraDic == null) paraDic = new Dictionary<string, object>();
            switch (eventName)
            {
                case Tag_IGame_Event.Tag_iGame_jumpNext:
                    {
                        // Jump-next is acted on only in wait-play mode; the other modes ignore it.
                        ChordGameType gameType = initData.chord_type;
                        switch (gameType)
                        {
                            case ChordGameType.e2_chordWaitPlay:
                                {
                                    // currCheckIndex runs from -1 to chordDataList.Count: while
                                    // cards remain, the current one is closed in red through
                                    // MoveNext(true), otherwise the exercise ends as passed.
                                    if (currCheckIndex < chordDataList.Count)
                                    {
                                        MoveNext(true);
                                    }
                                    else
                                    {
                                        _SetPlayEnd(true);
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                case Tag_IGame_Event.Tag_getIsShowSkipTopBtn:
                    // Answers the query with is_skip so the manager knows whether to show the top
                    // skip button.
                    paraDic[Tag_IGame_Event.Tag_getIsShowSkipTopBtn] = initData.is_skip;
                    break;
                default:
                    break;
            }
            return paraDic;
        }

        /// <summary>
        /// 初始化动态生成的RectTransform对象
        /// </summary>
        /// <param name="callLog"></param>
        protected override void _BranchInitUI(string callLog = "")
        {
            multiScoreLayerRt = UITools.GetControl<RectTransform>(root, "MultiScoreLayer");
            rootImg = UITools.GetControl<Image>(root,"");
            chordTitleText = UITools.GetControl<Text>(root, "ChordTitle");
            operationDescribeText = UITools.GetControl<Text>(root, "OperationDescribe");

            //节拍呈现
            scrollPanelRt = UITools.GetControl<RectTransform>(root, "ScrollPanel");
            // Both decision lines and the template card are looked up once here; later setup
            // places and clones relative to them.
            chordPlayDecisionLineRt = UITools.GetControl<RectTransform>(scrollPanelRt, "DecisionLine");
            chordContentRt = UITools.GetControl<RectTransform>(scrollPanelRt, "Viewport/Content");

            chordItemBgRt = UITools.GetControl<RectTransform>(chordContentRt, "ChordNodeBg");
            chordContentGrid = UITools.GetControl<GridLayoutGroup>(chordContentRt, "");
            // The template card stays hidden; only its clones are shown.
            chordItemBgRt.gameObject.SetActive(false);

            // Fingering panel, play image and tip diagram are bound together because ChangeType
            // toggles them as a group per mode.
            fingeringRt = UITools.GetControl<RectTransform>(root, "Fingering");
            fingerPlayRt = UITools.GetControl<RectTransform>(fingeringRt, "Play");
            playImg = UITools.GetControl<Image>(fingerPlayRt, "PlayImg");
            showTipChordRt = UITools.GetControl<RectTransform>(fingerPlayRt, "ChordNodeItem");

            fingerBgRt = UITools.GetControl<RectTransform>(root, "FingerImg");

            #region 指板照音
            // Both fretboard layouts are bound so the one matching the score's string count can be
            // chosen later.
            fingerBoardRt = UITools.GetControl<RectTransform>(root, "Fingerboard");
            stringPoint6Rt = UITools.GetControl<RectTransform>(fingerBoardRt, "StringPoint6");
            stringPoint4Rt = UITools.GetControl<RectTransform>(fingerBoardRt, "StringPoint4");
            #endregion

            #region 节奏
            //根节点
            chordFollowRt = UITools.GetControl<RectTransform>(root, "ChordFollow");
            // Pulls the top edge of the rhythm area 300 px down from its parent's top.
            chordFollowRt.offsetMax = new Vector2(chordFollowRt.offsetMax.x, -300);
            //解析线
            decisionLineRt = UITools.GetControl<RectTransform>(chordFollowRt, "DecisionLine");

            //解析线的动画
            animLineRt = UITools.GetControl<RectTransform>(decisionLineRt, "Anim");

            moveRt = UITools.GetControl<RectTransform>(chordFollowRt, "Move");

            //和弦排列组
            optionBoxRect = UITools.GetControl<RectTransform>(moveRt, "optionBox");
            m_bottomRect = UITools.GetControl<RectTransform>(optionBoxRect, "courseList");
            courseItemObj = UITools.GetControl<RectTransform>(m_bottomRect, "ChordPointItem");
            #endregion

            // The video ends paused on its last frame rather than closing, per the PalyEnd
            // setting.
            m_videoPlayer = UITools.GetControl<RectTransform>(root, "m_videoPlayer");
            videoPlayer = CSVideoPlayer.GetObj(m_videoPlayer);
            videoPlayer.para.palyEnd = PalyEnd.暂停最后一帧;

            courseItemObj.gameObject.SetActive(false);

            // Child order of the finger image matters: children 0-4 are the labels and the rest
            // are finger markers, and showChordFingers indexes both lists by the finger number.
            for (int i = 0; i < fingerBgRt.childCount; i++)
            {
                var fingerObj = fingerBgRt.GetChild(i);
                if (i < 5)
                {
                    fingerTextObjList.Add(fingerObj.gameObject);
                }
                else
                {
                    fingerObjList.Add(fingerObj.gameObject);
                }
            }

            // On Android the sound font is read from persistent data; elsewhere from
            // StreamingAssets/MIDI.
            if (Application.platform == RuntimePlatform.Android)
            {
                sf2SoundPath = Application.persistentDataPath + "/default.sf2";
            }
            else
            {
                sf2SoundPath = Application.streamingAssetsPath + "/MIDI/default.sf2";
            }


            // Both decision lines sit at a quarter of the strip width; startChordOff is half the
            // width minus that, e.g. 1920 px gives a line at 480 and an offset of 960 - 480 = 480.
            decisionLineRt.gameObject.setPositionX(chordFollowRt.rect.width / 4);

            chordPlayDecisionLineRt.gameObject.setPositionX(chordFollowRt.rect.width / 4);
            startChordOff = chordFollowRt.rect.width / 2 - Mathf.Abs(this.decisionLineRt.localPosition.x);

            #region 节奏控制器
            // The roll list is horizontal, draws into optionBoxRect and keeps its items under
            // m_bottomRect, which ChordFollowMove and _ErrorReturn move to scroll the strip.
            UICompRollList.CParamer para = rhythmRollList.paramer;
            para.isHorizontal = true;
            para.m_optionBox = optionBoxRect;
            para.m_bottom = m_bottomRect;
            //初始化滚动
            rhythmRollList.Init();
            #endregion 
            // Default tip audio; _BranchSetData re-initializes the tips with clips chosen from the
            // init data.
            WaitPlaySingTips.CParameter para1 = new WaitPlaySingTips.CParameter();
            para1.rootRt = rootRt;
            para1.audio_recognizeError = MainAssetsManager.Load<AudioClip>("MusicInteract/Games/Common/Media/Audio/ChordErrorTips.mp3");
            para1.audio_openTuner = MainAssetsManager.Load<AudioClip>("MusicInteract/Games/Common/Media/Audio/TunerErrorTips.mp3");
            m_waitPlaySingTips.Init(para1);
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="para"></param>
        /// <param name="callLog"></param>
        protected override void _BranchSetData(IGInitData para, string callLog = "")
        {
            // Both layouts start hidden; InitUI_ukuleleGuitar shows the one matching the score.
            stringPoint6Rt.gameObject.SetActive(false);
            stringPoint4Rt.gameObject.SetActive(false);
            index_chordNodeDic.Clear();
            errorReturnLogList.Clear();
            initData = para as GRhythm1200_InitData;

            // Level tests never show the play manage click view.
            if (initData.isLevelTest)
            {
                initData.isShowPlayManageClickView = false;
            }

            string voiceError = null;
            string voiceOpenTuner = null;
            PlayData.Instance.bgt_src = initData.ms_url;
            // The voice guide is set up only when the rule text is longer than 10 characters.
            if (!string.IsNullOrEmpty(initData.rule) && initData.rule.Length > 10)
            {
                VoiceGuideManager.InitData(initData.rule, VoiceGuideEventCallback);
            }
            Color bgColor;
            
            // Custom error voices: entry 0 replaces the recognize-error clip and entry 1 the tuner
            // clip, falling back to the built-in tuner clip; with no entries both built-in clips
            // are used.
            if (initData.error_wait_voice_arr != null && initData.error_wait_voice_arr.Length > 0)
            {
                var para1 = new WaitPlaySingTips.CParameter();
                para1.rootRt = rootRt;
                para1.audio_recognizeErrorMp3 = CUrlPathUtil.URLToPath(initData.error_wait_voice_arr[0]);
                if (initData.error_wait_voice_arr.Length > 1)
                {
                    para1.audio_openTunerMp3 = CUrlPathUtil.URLToPath(initData.error_wait_voice_arr[1]);
                }
                else
                {
                    para1.audio_openTuner = MainAssetsManager.Load<AudioClip>("MusicInteract/Games/Common/Media/Audio/TunerErrorTips.mp3");
                }
                m_waitPlaySingTips.Init(para1);
            }
            else
            {
                var para1 = new WaitPlaySingTips.CParameter();
                para1.rootRt = rootRt;
                para1.audio_recognizeError = MainAssetsManager.Load<AudioClip>("MusicInteract/Games/Common/Media/Audio/PlaySingErrorTips.mp3");
                para1.audio_openTuner = MainAssetsManager.Load<AudioClip>("MusicInteract/Games/Common/Media/Audio/TunerErrorTips.mp3");
                m_waitPlaySingTips.Init(para1);
            }
            errorReturnTotalCount = 0;


            m_waitPlaySingTips.para.iGame = this;
            // Order matters: GetMsData sets stringNum, isGuitar and _chordData;
            // InitUI_ukuleleGuitar needs stringNum and binds backgroundImg; ChangeType needs both,
            // and the color lines below need backgroundImg.
            GetMsData();
            InitUI_ukuleleGuitar();

            bgColor = IGameTools.GetBgColor(isGuitar);

            ChangeType();

            backgroundImg.color = bgColor;
            rootImg.color = bgColor;

            // Rhythm mode uses the rhythm recognizer; every other mode uses the single-chord
            // recognizer.
            if (initData.chord_type == ChordGameType.e3_chordRhythmFollow)
            {
                AudioLib.InitRhythm();
            }
            else
            {
                AudioLib.InitSinglehord();

            }

            // MIDI and audio track speed are reset to normal for each new data set.
            MidiPlayer.setSpeed(1);
            com.jaltavex.Audio.AudioProcess.setTrackSpeed(1);
            CLog.i(_tag, "收到....JSONNode数据.........");

            initVideo(initData.video_url);
        }

        private void initVideo(string videoUrl = null)
        {
            // The video covers the full width and 95% of the screen height, is moved behind all
            // siblings and is offset 300 up.
            var height = ScreenResolution.m_currUIScreenSize.y * 0.95f;

            m_videoPlayer.transform.SetSiblingIndex(0);
            m_videoPlayer.sizeDelta = new Vector2(ScreenResolution.m_currUIScreenSize.x, height);
            m_videoPlayer.gameObject.setPosition(new Vector3(0, 300, 150));

            videoPlayer.m_rawImage.rectTransform.localPosition = new Vector3(0, 0);
            videoUrl = U3dComm.CUrlPathUtil.URLToPath(videoUrl);
            videoPlayer.Load(videoUrl, "", OnVideoEvent2, false);
            // Seeks to the start now and again one frame later, so the first frame shows before
            // play.
            videoPlayer.Seek(0);

            U3dUtils.CDelay.DelayFrame(1, false, "设置进度").SetCallGo(m_bottomRect).onCallback =
                delegate (CDelay delay)
                {
                    videoPlayer.Seek(0);
                };
        }

        private RectTransform m_videoPlayer;
        private CSVideoPlayer videoPlayer;
        public void OnVideoEvent2(EVideoPlayerState state, string msg)
        {
            switch (state)
            {
                case EVideoPlayerState.OpenMovie:
                    break;
                case EVideoPlayerState.Error:
                    break;
                case EVideoPlayerState.VideoResourceNotReady:
                    break;
                case EVideoPlayerState.非请求状态:
                    break;
                case EVideoPlayerState.Finished:
                    break;
                case EVideoPlayerState.Ready:
                    break;
                case EVideoPlayerState.FirstFrameReady:
                    break;
            }
        }

        /// <summary>
        /// 初始化UI(尤克里里吉他)
        /// </summary>
        private void InitUI_ukuleleGuitar()
        {
            // Layout chosen by name from the string count, e.g. 6 gives StringPoint6.
            stringPointRt = UITools.GetControl<RectTransform>(fingerBoardRt, "StringPoint" + stringNum);
            stringRt = UITools.GetControl<RectTransform>(stringPointRt, "String");
            stringExtendRt = UITools.GetControl<RectTransform>(stringPointRt, "stringExtend");

            productLineRt = UITools.GetControl<RectTransform>(stringPointRt, "ProductLine");
            formItemRt = UITools.GetControl<RectTransform>(stringPointRt, "FormItem");
            chordFingerDotRt = UITools.GetControl<RectTransform>(stringPointRt, "Dot");
            arrowTipRt = UITools.GetControl<RectTransform>(stringPointRt, "ArrowTip");
            strummingRt = UITools.GetControl<RectTransform>(stringPointRt, "strumming");
            backgroundImg = UITools.GetControl<Image>(stringPointRt, "background");

            // For each string child, its oblique extension at the same index and its four state
            // overlays (current, correct, not played, open) are collected.
            stringRtList = new stringLineData[stringNum];
            for (int i = 0; i < stringRt.childCount; i++)
            {
                stringLineData stringRt = new stringLineData();
                stringRt.stringObj = this.stringRt.GetChild(i).gameObject;
                stringRt.obliqueStringObj = stringExtendRt.GetChild(i).gameObject;
                stringRt.curPlayObj = PanelExtends.getChildByName(stringRt.stringObj, "curPlay");
                stringRt.correctObj = PanelExtends.getChildByName(stringRt.stringObj, "correct");
                stringRt.notPlayObj = PanelExtends.getChildByName(stringRt.stringObj, "notPlay");
                stringRt.openstringsPlayObj = PanelExtends.getChildByName(stringRt.stringObj, "openstringsPlay");
                stringRtList[i] = stringRt;
            }

            for (int i = 0; i < stringRtList.Length; i++)
            {
                stringLineData stringLineData = stringRtList[i];
                stringLineData.obliqueStringObj.SetActive(true);
                stringLineData.stringObj.SetActive(true);
            }

            stringPointRt.gameObject.SetActive(true);
            // Grid geometry: string gap = fret-line height / (stringNum - 1) and fret width =
            // first string width / productNum.
            height = productLineRt.rect.height;
            width = stringRtList[0].stringObj.GetComponent<RectTransform>().rect.width;

            startXOff = productLineRt.localPosition.x;
            startYOff = formItemRt.localPosition.y;

            stringSpace = height / (stringNum - 1);
            productSpace = width / productNum;

            // The grid cell template is one fret wide and aligned to the first fret line.
            formItemRt.gameObject.setContentSizeX(productSpace);
            formItemRt.gameObject.setPositionX(startXOff);
        }


        /// <summary>
        /// 设置识别顺序
        /// </summary>
        /// <param name="isPlay"></param>
        /// <param name="para"></param>
        /// <param name="callLog"></param>
        protected override void _BranchSetIsPlay(bool isPlay, IGPlayData para, string callLog = "")
        {
            if (initData.chord_type == ChordGameType.e2_chordWaitPlay)
            {
                AudioLib.StartRecognize(null, null, 0.1f, null, (EAuidoJudgeType result, float[][] dataArr, int tonesRepeatCount) =>
                {
                },
                isBlurry: true,
                isAllowTonesRepeat: false,
                CurScoreAlloweds: null);
            }
            // In rhythm mode the recognizer is told only about starting; for the other modes both
            // start and pause are forwarded.
            if (initData.chord_type == ChordGameType.e3_chordRhythmFollow)
            {
                if (isPlay)
                {
                    AudioLib.SetIsPlay(isPlay);
                }
            }
            else
            {
                AudioLib.SetIsPlay(isPlay);
            }
            if (isPlay)
            {
                #region 不会的按钮


                // When configured, the manager shows a "can't do it yet" button.
                if (initData.show_notyet_button)
                {
                    BranchSendEventToManageObj(new object[] {
                        Tag_IGame_Event.Tag_setIsShowFailedToLearnBtn,
                            "isShow",true,
                            "showText","还不会"
                    });

                }
                #endregion
                #region 用户未检测操作服务
                UserNoOperationTips();
                #endregion

                // Rhythm mode not yet finished: the beat chain starts one beat later, and the
                // timer rechecks isPlayMove so a pause during the wait cancels it.
                if (initData.chord_type == ChordGameType.e3_chordRhythmFollow && !isEnd)
                {
                    isPlayMove = true;
                    AddTimer(rhythmTime, "MoveTime", () =>
                    {
                        if (isPlayMove)
                        {
                            ChordFollowMove();
                        }
                    }, false);
                }
                else
                {
                    // Fretboard play enables the R key; wait-play resets its flags and restarts
                    // recognition at the current index.
                    if (initData.chord_type == ChordGameType.e0_fingerboardPlay)
                    {
                        isFingerboardPlay = true;

                    }
                    else if (initData.chord_type == ChordGameType.e1_fingerboardStrumming)
                    {
                    }
                    else if (initData.chord_type == ChordGameType.e2_chordWaitPlay)
                    {
                        isChordPlay = true;
                        isNextChord = false;
                        Start(currPlayIndex);
                    }
                }
                // For non-wait modes recognition restarts; on resume MIDI seeks to the current
                // beat, e.g. currChordIndex 5 at 0.5 s per beat gives 2 s, while the first start
                // plays from 0 and flashes the line.
                if (initData.chord_type != ChordGameType.e2_chordWaitPlay)
                {
                    Start(currPlayIndex);
                    if (isPlaying)
                    {
                        var time = (currChordIndex - 1) * rhythmTime;
                        PlayMidi(time);
                    }
                    else
                    {
                        PlayMidi(0);
                        PlayAnim();
                    }
                }

                videoPlayer.Play();
                isChordPlayPlaying = true;
                isPlaying = true;
            }
            else
            {
                // Pausing stops the video, the beat timer or wait-play flag, the R key,
                // recognition and MIDI.
                videoPlayer.Pause();
                if (initData.chord_type == ChordGameType.e3_chordRhythmFollow)
                {
                    isPlayMove = false;
                    DelayTimer("MoveTime");
                }
                else if (initData.chord_type == ChordGameType.e2_chordWaitPlay)
                {
                    isChordPlay = false;
                }
                isFingerboardPlay = false;
                RecognizeCancel();
                StopMidi();

            }
        }
        /// <summary>
        /// UpdataManager总控制器更新时间
        /// </summary>
        override protected float __updataInternalTime
        {
            get
            {
                return 0f;
            }
        }
        /// <summary>
        /// 每帧刷新
        /// </summary>
        /// <param name="deltaTime"></param>
        /// <param name="callLog"></param>
        protected override void _BranchUpdate(float deltaTime, string callLog = "")
        {
            // Pressing W in wait-play mode advances the strip the same way a recognized chord
            // does.
            if (Input.GetKeyDown(KeyCode.W) && initData.chord_type == ChordGameType.e2_chordWaitPlay)
            {
                MoveNext();
            }
            if (initData.chord_type == ChordGameType.e3_chordRhythmFollow)
            {
                // Keeps the rhythm cards positioned as the strip scrolls.
                rhythmRollList.UpdateCard();
            }

            if (initData.chord_type == ChordGameType.e0_fingerboardPlay && isFingerboardPlay)
            {
                // Pressing R acts like a correct note: the current string is marked and the next
                // one lit; isFingerboardPlay stays false until the arrow reaches it.
                if (Input.GetKeyDown(KeyCode.R))
                {
                    isFingerboardPlay = false;
                    ShowNextCurPlayString();
                }
            }

            if (initData.chord_type == ChordGameType.e1_fingerboardStrumming)
            {
                // Pressing T ends strumming the same way a recognized strum does: all strings
                // marked correct, end after 0.5 s.
                if (Input.GetKeyDown(KeyCode.T))
                {
                    SetStringLineChlidShowHide(true);
                    AddTimer(0.5f, "next", () => { _SetPlayEnd(true); });
                }
            }

            if (currIsPlay)
            {
                if (initData.chord_type == ChordGameType.e2_chordWaitPlay)
                {
                    // While a wait-play card is current, its per-card and total wait times grow
                    // each frame, and the tips decide from them whether to offer the skip button.
                    if (currChordData != null)
                    {
                        var currData = currChordData.waitPlaySingTipsData;
                        currData.currWiatTime += deltaTime;
                        currData.totalWiatTime += deltaTime;
                        currData.iGame = this;
                        m_waitPlaySingTips.CheckWaitTimeIsShowSkipBtn(currData, false, currChordData._index);
                    }
                }
            }

        }
        private void UserNoOperationTips(bool isStart = true)
        {
            if (isStart)
            {
                CDelay.Delay(initData.timeoutShowSkipBtnTime, false, "1200_UserNoOperationTips").SetCallGo(this.rootRt).onCallback = delegate (CDelay delay)
                 {
                 };
            }
            else
            {
                CDelay.RemoveDelay("1200_UserNoOperationTips");
            }
        }
        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="callLog"></param>
        protected override void _BranchBack(string callLog = "")
        {
            // Leaving stops the audio engine and removes the pending no-operation delay.
            AudioLib.Stop();
            UserNoOperationTips(false);
        }
        /// <summary>
        /// 显示隐藏
        /// </summary>
        /// <param name="isShow"></param>
        /// <param name="callLog"></param>
        protected override void _BranchSetIsShow(bool isShow, string callLog = "")
        {
            if (isShow && isRestart)
            {
                if (isRestart)
                {
                    isRestart = false;
                }
            }
            else
            {
                // Runs on every hide and on a show when isRestart is false, including the first
                // show; clearing isPlayMove makes any pending beat timer do nothing.
                isRestart = true;
                isPlayMove = false;
            }
            if (!isShow)
            {
                // While hidden, recognition is cancelled and wait-time checks for this game stop.
                RecognizeCancel();
                WaitPlaySingTips.RemoveCheckWaitTimeIsShowSkipBtn(this);
            }
        }

        private void VoiceGuideEventCallback(VoiceGuideManager.VoiceGuideEventModel model)
        {
            switch (model.eventType)
            {
                case VoiceGuideManager.VoiceGuideEventType.Highlight_Chord:

                    break;

                case VoiceGuideManager.VoiceGuideEventType.Move_Measure:

                    break;

                case VoiceGuideManager.VoiceGuideEventType.Move_Content:

                    break;

                case VoiceGuideManager.VoiceGuideEventType.EndGroup:

                    break;

                // Only the score-start event is acted on: it goes to the countdown part of the
                // game button panel.
                case VoiceGuideManager.VoiceGuideEventType.Opern_Start:
                    PartIGameBtn.GetPartIGameBtn().startCountDownPart.voiceGuideEventCallback(model);
                    break;
            }
        }

        //定时器
        private void AddTimer(float time, string flag, Action action, bool isloop = false)
        {
            // The callback first removes its own named delay, then does nothing if the root is
            // gone or inactive, so timers that fire after the game is hidden are harmless.
            CDelay.Wait(time, flag, isloop).onCallback = (a) =>
            {
                CDelay.RemoveDelay(flag);
                if (rootRt == null || !rootRt.gameObject.activeInHierarchy)
                {
                    return;
                }
                action?.Invoke();
            };
        }
        private void DelayTimer(string flag)
        {
            // Cancels a timer scheduled through AddTimer by its flag, e.g. MoveTime for the beat
            // chain.
            CDelay.RemoveDelay(flag);
        }
        private void ChangeType()
        {
            // Every mode starts from the same state: the three mode panels hidden, fingering shown
            // and the finger image placed relative to the layer width.
            StopAudio();

            fingerBoardRt.gameObject.SetActive(false);
            scrollPanelRt.gameObject.SetActive(false);
            chordFollowRt.gameObject.SetActive(false);

            fingeringRt.gameObject.SetActive(true);
            fingerBgRt.gameObject.SetActive(true);
            fingerBgRt.gameObject.setPositionX(multiScoreLayerRt.rect.width / 2 - Mathf.Abs(fingeringRt.localPosition.x));
            // Chords are parsed for every mode; rhythm mode parses again below with
            // parseChordRhythmData, which keeps unnamed renders.
            parseChordData(_chordData);

            //随时可能改变故置于开头
            currPlayIndex = 0;
            //检查
            RecognizeCancel();

            // Default recognition timeout for the non-rhythm modes.
            recognize_delay_max_time = 20;
            if (!string.IsNullOrEmpty(initData.play_url))
            {

                ImageLoader.Instance.LoadImage(initData.play_url, playImg);
            }
            switch (initData.chord_type)
            {
                case ChordGameType.e0_fingerboardPlay:
                    {
                        // Fretboard play: the index starts at stringNum, so the first
                        // ShowNextCurPlayString only steps down to the last string (skipping muted
                        // ones), and that string becomes the first one asked for.
                        curPlayMonophonicIndex = stringNum;
                        ShowFingerboardChord();
                        arrowTipRt.gameObject.SetActive(true);
                        strummingRt.gameObject.SetActive(false);
                        fingerPlayRt.gameObject.SetActive(true);
                        // The arrow sits just right of the strings; later tweens move only its y.
                        arrowTipRt.gameObject.setPositionX(stringRt.gameObject.getPosition().x + stringRt.sizeDelta.x / 2 + arrowTipRt.sizeDelta.x);
                        ShowNextCurPlayString();
                        currPlayIndex = curPlayMonophonicIndex;
                    }
                    break;
                case ChordGameType.e1_fingerboardStrumming:
                    {
                        ShowFingerboardChord();
                        strummingRt.gameObject.SetActive(true);
                        arrowTipRt.gameObject.SetActive(false);
                        fingerPlayRt.gameObject.SetActive(true);
                    }
                    break;
                case ChordGameType.e2_chordWaitPlay:
                    {
                        // Wait-play starts at -1 so the first advance goes straight to
                        // SetCurChordState, which raises it to card 0.
                        scrollPanelRt.gameObject.SetActive(true);
                        fingerPlayRt.gameObject.SetActive(false);
                        fingerBgRt.gameObject.setPositionX(119);
                        //从0开始记数
                        currCheckIndex = -1;
                        ShowChords();
                        operationDescribeStr = "按下并演奏和弦，点亮每一个和弦图";
                        // After one second the grid is switched off and the first card is started,
                        // unless the game has been hidden meanwhile.
                        U3dUtils.CDelay.Delay(1, false).SetCallGo(rootRt).onCallback = delegate (CDelay delay1)
                        {
                            chordContentGrid.enabled = false;
                            isChordPlay = true;
                            isNextChord = false;
                            if (rootRt == null || !rootRt.gameObject.activeInHierarchy)
                            {
                                return;
                            }

                            MoveNext();
                        };
                    }
                    break;
                case ChordGameType.e3_chordRhythmFollow:
                    {
                        // Rewind threshold per eight-measure block, floored: error_back_ratio 0.3
                        // gives 2 errors; a ratio under 0.125 gives 0, so every check rewinds.
                        errorReturnCount = Mathf.FloorToInt(8 * initData.error_back_ratio);
                        parseChordRhythmData(_chordData);
                        // Beat slots: every chord gets rhythmCount slots except the last, which
                        // gets only its downbeat; 3 chords in 4/4 give 12 - 3 = 9.
                        chordCount = chordDataList.Count * rhythmCount - (rhythmCount - 1);
                        recognize_delay_max_time = 3;
                        currDistinguishChordIndex = 0;
                        currChordIndex = 1;
                        isEnd = false;
                        isPlayFollowRecognize = false;
                        // Rhythm mode always starts with a countdown and the metronome on; the
                        // strip begins at x 0 and the cards are built fresh.
                        initData.isHasCountDown = true;
                        fingerBgRt.gameObject.SetActive(false);
                        fingeringRt.gameObject.SetActive(false);
                        chordFollowRt.gameObject.SetActive(true);
                        //插入和弦呈现滚动
                        m_bottomRect.gameObject.setPositionX(0);
                        ClickMetronomeBtn(true);
                        SetData_ChordRhythm();
                        ClearChordItemState();
                        _CurrBeatPlayCalc(currChordIndex);
                    }
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// 播放
        /// </summary>
        private void Start(int palyIndex)
        {
            // Ignored while not playing; otherwise the no-operation delay is re-armed and the
            // index stored before recognition starts.
            if (!currIsPlay) return;
            UserNoOperationTips();
            currPlayIndex = palyIndex;

            if (initData.chord_type == ChordGameType.e3_chordRhythmFollow)
            {
                StartRhythmRecognize();
            }
            else
            {
                RecognizeStart(palyIndex, recognize_delay_max_time);
            }
        }
        /// <summary>
        /// 节奏识别
        /// </summary>
        private void StartRhythmRecognize()
        {
            // Builds a beat list sized to the chord renders: when the first beat has no chord name
            // it keeps slot 0 and named beats fill from slot 1, otherwise named beats fill from 0;
            // each copy gets its slot as beatRenderIndex.
            BeatRender[] chordBeatRenderArr = new BeatRender[_chordData.Length];
            int chordIndex = 1;
            if (beatRenderArr[0].markName == null)
            {
                chordBeatRenderArr[0] = beatRenderArr[0];
            }
            else { chordIndex = 0; }
            for (int i = 0; i < beatRenderArr.Length; i++)
            {
                if (beatRenderArr[i].markName != null)
                {
                    chordBeatRenderArr[chordIndex] = beatRenderArr[i];
                    chordBeatRenderArr[chordIndex].beatRenderIndex = chordIndex;
                    chordIndex++;
                }
            }
            // The rhythm recognizer gets these beats with track 0 and its string count; results
            // arrive in RhythmRecognizeCallBack.
            AudioLibRhythm.startAudioProcess(chordBeatRenderArr, musicScoreRender.trackRenderArr[0], musicScoreRender.trackRenderArr[0].stringNum,false,false, RhythmRecognizeCallBack);
        }
        /// <summary>
        /// 识别
        /// </summary>
        /// <param name="palyIndex"></param>
        /// <param name="recognize_delay_max_time"></param>
        private void RecognizeStart(int palyIndex, float recognize_delay_max_time)
        {
            // The callback below reads this field, not the parameter, so a later RecognizeStart
            // redirects results still pending.
            currPalyIndex = palyIndex;
            ChordRhythmData currArrayDatas = null;
            int[] playbackPitchArr = new int[0];
            int[] playbackPitchArr2 = new int[0];
            bool isOpenStrings = false;
            // Fretboard play always uses the chord at singleChordIndex; other modes use the chord
            // at palyIndex and none once the index passes the end.
            if (initData.chord_type == ChordGameType.e0_fingerboardPlay)
            {
                currArrayDatas = chordDataList[singleChordIndex];
            }
            else
            {
                if (palyIndex < chordDataList.Count)
                {
                    currArrayDatas = chordDataList[palyIndex];
                }
            }
            //识别支持尤克里里6和弦
            if (initData.chord_type == ChordGameType.e0_fingerboardPlay)
            {
                playbackPitchArr2 = new int[currArrayDatas.pitchArr.Length - palyIndex - 1];
                playbackPitchArr = new int[1];
                playbackPitchArr[0] = currArrayDatas.monophonicPitchArr[palyIndex];
                for (int i = 0, k = palyIndex + 1; k < currArrayDatas.pitchArr.Length; k++)
                {
                    playbackPitchArr2[i] = currArrayDatas.pitchArr[k];
                    i++;
                }
            }
            else
            {
                // Other modes listen for the whole chord; open-string chords pass a flag. Past the
                // last chord both arrays stay empty.
                if (palyIndex < chordDataList.Count)
                {
                    playbackPitchArr = currArrayDatas.pitchArr;
                    if (currArrayDatas.isOpenStrings)
                    {
                        isOpenStrings = true;
                    }
                }
            }
            // Reset so the new attempt's results are accepted; MoveNext and a success set it
            // again.
            isRecognizeEnd = false;
            AudioLib.StartRecognize(playbackPitchArr, playbackPitchArr2, recognize_delay_max_time, root.gameObject, (EAuidoJudgeType result, float[][] dataArr, int tonesRepeatCount) =>
            {
                // Results arriving after the game is hidden are dropped.
                if (rootRt.gameObject == null || !rootRt.gameObject.activeInHierarchy)
                {
                    return;
                }
                RecognizeCallBack(currPalyIndex, result, dataArr, tonesRepeatCount);
            }, false, isOpenStrings);
        }

        /// <summary>
        /// 识别结果
        /// </summary>
        /// <param name="palyIndex"></param>
        /// <param name="result"></param>
        /// <param name="dataArr"></param>
        private void RecognizeCallBack(int palyIndex, EAuidoJudgeType result, float[][] dataArr, int tonesRepeatCount)
        {
            // After a success has been handled, further results are ignored until RecognizeStart
            // resets the flag.
            if (isRecognizeEnd)
            {
                return;
            }

            if (result == EAuidoJudgeType.e1_success)
            {
                isRecognizeEnd = true;
                UserNoOperationTips();
            }
            // A timeout restarts the same index with twice the base timeout; the field itself is
            // unchanged, so every retry waits 40 s when the base is 20.
            if (result == EAuidoJudgeType.e3_timeout)
            {
                RecognizeTimeout(palyIndex);
                return;
            }
            if (initData.chord_type == ChordGameType.e2_chordWaitPlay)
            {

                // Wait-play records the card's result and, after a failure with at least four
                // repeated tones, plays the error tip; the string bars are drawn for
                // currCheckIndex.
                var cData = index_chordNodeDic[palyIndex];
                //重复5次给错误提示
                if (result == EAuidoJudgeType.e2_timePassEvenFail && tonesRepeatCount >= 4)
                {
                    var currData = cData.waitPlaySingTipsData;
                    currData.iGame = this;
                    m_waitPlaySingTips.ErrorTipsAudio(currData, true, palyIndex);
                }
                cData.waitPlaySingTipsData.eResultType = (result == EAuidoJudgeType.e1_success ? EPlaySingState.e01_success : EPlaySingState.e02_error);
                ShowRecognizeTip(cData, currCheckIndex, dataArr, result);
            }
            // Called for every result except a timeout, failures included, so rhythm mode judges
            // both.
            RecognizeSuccess(palyIndex, result);
            if (result == EAuidoJudgeType.e1_success && initData.chord_type != ChordGameType.e3_chordRhythmFollow && initData.chord_type != ChordGameType.e2_chordWaitPlay)
            {
                // Only fretboard modes reach here: play mode steps down, so success on string 3
                // starts string 2 and success on 0 gives -1 and starts nothing; strumming starts
                // palyIndex + 1.
                int NextIndex = 0;
                int indexMax = 0;
                if (initData.chord_type == ChordGameType.e0_fingerboardPlay)
                {
                    NextIndex = palyIndex - 1;
                }
                else
                {
                    NextIndex = palyIndex + 1;
                }

                #region 最大索引
                if (initData.chord_type == ChordGameType.e2_chordWaitPlay)
                {
                    indexMax = chordDataList.Count;
                }
                else if (initData.chord_type == ChordGameType.e3_chordRhythmFollow)
                {
                    indexMax = chordCount;
                }
                else if (initData.chord_type == ChordGameType.e1_fingerboardStrumming)
                {
                    indexMax = NextIndex + 1;
                }
                #endregion

                #region 识别
                if (initData.chord_type == ChordGameType.e0_fingerboardPlay)
                {
                    if (NextIndex >= 0)
                    {
                        Start(NextIndex);
                    }
                }
                else
                {
                    if (NextIndex < indexMax)
                    {
                        Start(NextIndex);
                    }
                }
                #endregion
            }
        }
        /// <summary>
        /// 每个和弦识别成功执行的事件
        /// </summary>
        /// <param name="palyIndex"></param>
        /// <param name="result"></param>
        private void RecognizeSuccess(int palyIndex, EAuidoJudgeType result)
        {
            bool isSuccess;
            if (result == EAuidoJudgeType.e1_success)
            {
                isSuccess = true;
            }
            else
            {
                isSuccess = false;
            }

            // Fretboard play lights the next string, strumming ends after 0.5 s, wait-play
            // advances, and rhythm mode judges every result with a fixed score of 60.
            switch (initData.chord_type)
            {
                case ChordGameType.e0_fingerboardPlay:
                    if (isSuccess)
                    {
                        ShowNextCurPlayString();
                    }
                    break;
                case ChordGameType.e1_fingerboardStrumming:
                    if (isSuccess)
                    {
                        SetStringLineChlidShowHide(true);
                        AddTimer(0.5f, "next", () => { _SetPlayEnd(true); });
                    }
                    break;
                case ChordGameType.e2_chordWaitPlay:
                    if (isSuccess)
                    {
                        MoveNext();
                    }
                    break;
                case ChordGameType.e3_chordRhythmFollow:
                    JudgeUserRightWrong(palyIndex, _ErrorReturn, isSuccess, 60);
                    break;
            }
        }
        /// <summary>
        /// 识别超时(失败)
        /// </summary>
        /// <param name="palyIndex"></param>
        private void RecognizeTimeout(int palyIndex)
        {
            // Retries the same index instead of failing it; the timeout doubles from the base
            // value each time.
            RecognizeStart(palyIndex, recognize_delay_max_time * 2);
        }
        /// <summary>
        /// 识别失败的提示方法
        /// </summary>
        /// <param name="chordObjData"></param>
        /// <param name="palyIndex"></param>
        /// <param name="dataArr"></param>
        /// <param name="result"></param>
        private void ShowRecognizeTip(ChordItemData chordObjData, int palyIndex, float[][] dataArr, EAuidoJudgeType result)
        {
            // Nothing is drawn before the first card (index -1) or without spectrum data.
            if (palyIndex < 0 || dataArr == null)
            {
                return;
            }

            // For each string, the frame value at the string's pitch class sets its fill: values
            // in (0, 0.5) are kept, 0 or less gives 0, 0.5 or more gives 1, and strings without a
            // pitch get -1; later frames overwrite earlier ones, e.g. 0.3 stays 0.3.
            ChordRhythmData currArrayDatas = chordDataList[palyIndex];
            for (int k = 0; k < dataArr.Length; k++)
            {
                foreach (var item in currArrayDatas.pitchDic)
                {
                    if (item.Key < stringNum)
                    {
                        //0~0.5
                        if (item.Value >= 0 && item.Value < dataArr[k].Length)
                        {
                            //0.5以下都是不饱和的
                            if (dataArr[k][item.Value] > 0 && dataArr[k][item.Value] < 0.5f)
                            {
                                stringBackTonesDic[item.Key] = dataArr[k][item.Value];
                            }
                            else if (dataArr[k][item.Value] <= 0)
                            {
                                stringBackTonesDic[item.Key] = 0;
                            }
                            else if (dataArr[k][item.Value] >= 0.5f)
                            {
                                stringBackTonesDic[item.Key] = 1;
                            }
                        }
                        else
                        {
                            stringBackTonesDic[item.Key] = -1; //空弦
                        }
                    }
                }
            }
            // Success fills every bar; otherwise each bar follows stringBackTonesDic.
            if (result == EAuidoJudgeType.e1_success)
            {
                updateChordStatus(1, chordObjData.chordStringStatusList);
            }
            else
            {
                updateChordStatus(0, chordObjData.chordStringStatusList);
            }
        }
        /// <summary>
        /// 识别结果
        /// </summary>
        /// <param name="result"></param>
        private void RhythmRecognizeCallBack(bool isSuccess, int state, int currBeatIndex, int score)
        {
            // The rhythm result is applied to currDistinguishChordIndex, the beat last sent by
            // ChordFollowMove, with the recognizer's score.
            if (isSuccess)
            {
                UserNoOperationTips();
            }
            //判断正误
            JudgeUserRightWrong(currDistinguishChordIndex, _ErrorReturn, isSuccess, score);
        }
        /// <summary>
        /// 这个一直重复调用麦克风占用如果关闭了，打开会崩溃，手机里边开着可以不崩溃
        /// </summary>
        private void RecognizeCancel()
        {
            // Also called on pause and hide, but it cancels only when currIsPlay is false.
            if (!currIsPlay)
            {
                AudioLib.RecognizeCancel();
            }
        }
        #region 逻辑方法
        /// <summary>
        /// 解析和弦数据e0,e1,e2
        /// </summary>
        /// <param name="chordArr"></param>
        private void parseChordData(ChordRender[] chordArr)
        {
            // Rebuilt from scratch; renders without a chord name are skipped, so list indices can
            // differ from render indices.
            chordDataList.Clear();
            for (int i = 0; i < chordArr.Length; i++)
            {
                ChordRhythmData dataInfor = new ChordRhythmData();
                ChordNodeInfor infor = new ChordNodeInfor();
                ChordRender minniChordRender = chordArr[i];
                if (minniChordRender.markName != null)
                {
                    infor.name = minniChordRender.markName;
                    var tempFretArr = minniChordRender.fretArr;
                    var tempFingerArr = minniChordRender.fingerArr;
                    // Arrays longer than stringNum are cut to their first stringNum values.
                    tempFretArr = Test_ConvertIntArr(tempFretArr);
                    tempFingerArr = Test_ConvertIntArr(tempFingerArr);
                    #region 辅助计算空弦
                    infor.baseFret = 1;
                    infor.fretArr = ConvertIntArr(tempFretArr);
                    // Counts leading zero frets and stops at the first non-zero one, so only an
                    // all-zero array counts as open: [0,0,0,0] does, [0,2,2,0] does not.
                    var openCount = 0;
                    for (int j = 0; j < tempFretArr.Length; j++)
                    {
                        if (tempFretArr[j] == 0)
                        {
                            openCount++;
                        }
                        else
                        {
                            break;
                        }
                    }
                    //计算空弦
                    if (openCount == tempFretArr.Length)
                    {
                        // An all-open chord gets a fixed name and -1 per finger (six for guitar,
                        // four otherwise), so no finger is shown.
                        infor.name = "空弦";
                        infor.fingerArr = isGuitar ? new int[] { -1, -1, -1, -1, -1, -1 } : new int[] { -1, -1, -1, -1 };
                        dataInfor.isOpenStrings = true;
                    }
                    else
                    {
                        infor.fingerArr = ConvertIntArr(tempFingerArr);
                        dataInfor.isOpenStrings = false;
                    }
                    dataInfor.data = infor;
                    // pitchArr comes from the shared helper for whole-chord recognition,
                    // monophonicPitchArr from the local converter for single-string play, and
                    // pitchDic holds the per-string pitch classes used by ShowRecognizeTip.
                    dataInfor.pitchArr = Common.AudioRecorder.AudioProcessUtils.chordFretArr2PitchArr(tempFretArr, null);
                    dataInfor.monophonicPitchArr = chordFretArr2PitchArr(tempFretArr, null);
                    dataInfor.pitchDic = chordPitchArr2TonesDic(tempFretArr);
                    chordDataList.Add(dataInfor);
                    #endregion

                }
            }
        }
        /// <summary>
        /// 解析和弦数据e3
        /// </summary>
        /// <param name="chordArr"></param>
        private void parseChordRhythmData(ChordRender[] chordArr)
        {
            // Same conversion as parseChordData, but unnamed renders stay in the list with an
            // empty name and no pitch data, keeping index = measure for SetData_ChordRhythm.
            chordDataList.Clear();
            for (int i = 0; i < chordArr.Length; i++)
            {
                ChordRhythmData dataInfor = new ChordRhythmData();
                ChordNodeInfor infor = new ChordNodeInfor();
                ChordRender minniChordRender = chordArr[i];
                if (minniChordRender.markName != null)
                {
                    var tempFretArr = minniChordRender.fretArr;
                    var tempFingerArr = minniChordRender.fingerArr;
                    tempFretArr = Test_ConvertIntArr(tempFretArr);
                    tempFingerArr = Test_ConvertIntArr(tempFingerArr);
                    infor.name = minniChordRender.markName;
                    infor.baseFret = 1;
                    infor.fretArr = ConvertIntArr(tempFretArr);
                    infor.fingerArr = ConvertIntArr(tempFingerArr);
                    var openCount = 0;
                    for (int j = 0; j < tempFretArr.Length; j++)
                    {
                        if (tempFretArr[j] == 0)
                        {
                            openCount++;
                        }
                        else
                        {
                            break;
                        }
                    }
                    //计算空弦
                    if (openCount == tempFretArr.Length)
                    {
                        infor.name = "空弦";
                        infor.fingerArr = isGuitar ? new int[] { -1, -1, -1, -1, -1, -1 } : new int[] { -1, -1, -1, -1 };
                        dataInfor.isOpenStrings = true;
                    }
                    else
                    {
                        infor.fingerArr = ConvertIntArr(tempFingerArr);
                        dataInfor.isOpenStrings = false;
                    }
                    dataInfor.data = infor;
                    dataInfor.pitchArr = Common.AudioRecorder.AudioProcessUtils.chordFretArr2PitchArr(tempFretArr, null);
                    dataInfor.monophonicPitchArr = chordFretArr2PitchArr(tempFretArr, null);
                    dataInfor.pitchDic = chordPitchArr2TonesDic(tempFretArr);
                    chordDataList.Add(dataInfor);
                }
                else
                {
                    infor.name = "";
                    dataInfor.data = infor;
                    chordDataList.Add(dataInfor);
                }
            }
        }
        /// <summary>
        /// 展示瀑布流和弦
        /// </summary>
        private void ShowChords()
        {
            // Cards are 190 x 230 and spaced a third of the space right of startChordOff apart,
            // e.g. (1920 - 480) / 3 = 480.
            chordWidth = 190;
            chordHeight = 230;
            chordItemWidth = (chordFollowRt.rect.width - startChordOff) / 3;

            chordItemPosition = chordItemBgRt.transform.localPosition;
            int chordCount = this.chordDataList.Count;
            // Clones from a previous run are removed first.
            ClearChordContentChild();
            for (int i = 0; i < chordCount; i++)
            {
                ChordItemData chordItemData = new ChordItemData();
                chordItemData._index = i;
                var chordBgItem = UnityEngine.Object.Instantiate(chordItemBgRt.gameObject);
                chordBgItem.transform.SetParent(chordContentRt, false);
                // CreatChordItem reads these shared fields, so the white card style is set before
                // each card.
                CHORD_NAME_FONT_SIZE = 0;
                FINGER_COLOR = "FFFFFFFF";
                OOXX_COLOR = "FFFFFFFF";
                BORDER_COLOR = "FFFFFFFF";
                FINGER_TEXT_COLOR = "000000FF";
                var chordItem = CreatChordItem(chordDataList[i].data, PanelExtends.getChildByName(chordBgItem, "ChordNodeItem"), chordWidth, chordHeight);
                chordBgItem.SetActive(true);
                // Card i sits at startChordOff + i * step, e.g. card 2 at 480 + 960 = 1440.
                chordBgItem.transform.localPosition = new Vector3(startChordOff + i * chordItemWidth, chordItemPosition.y);

                // Wait-time tracking starts at zero and carries the card index used in the result
                // log.
                chordItemData.waitPlaySingTipsData.currWiatTime = 0;
                chordItemData.waitPlaySingTipsData.index = i;
                index_chordNodeDic[i] = chordItemData;

                chordItemData.chordNodeItem = chordItem;
                chordItemData.chordNodeBgObj = chordBgItem;
                chordItemData.chordNodeFrameObj = PanelExtends.getChildByName(chordBgItem, "ChordNodeFrame");
                chordItemData.chordNodeItemObj = PanelExtends.getChildByName(chordBgItem, "ChordNodeItem");
                chordItemData.maskObj = UITools.GetControl<Image>(chordBgItem,"mask");
                chordItemData.nameMaskImg = UITools.GetControl<Image>(chordBgItem,"mask/nameMask");
                chordItemData.chordNameText = PanelExtends.getChildByName(chordBgItem, "chordName").GetComponent<Text>();
                // The highlight frame is off until MoveNext recolors the card.
                chordItemData.chordNodeFrameObj.SetActive(false);
                if (chordDataList[i].isOpenStrings)
                {
                    chordItemData.chordNameText.text = "空弦";
                }
                else
                {
                    chordItemData.chordNameText.text = chordDataList[i].data.name;
                }
                //把手指添加进来方便选择
                for (int j = 0; j < PanelExtends.getChildByName(chordItemData.chordNodeItemObj, "ChordFingerNode").transform.childCount; j++)
                {
                    Transform fingerboardTransform = PanelExtends.getChildByName(chordItemData.chordNodeItemObj, "ChordFingerNode").transform.GetChild(j);
                    if (fingerboardTransform.gameObject.activeSelf)
                    {
                        chordItemData.fingerboardList.Add(fingerboardTransform.gameObject);
                    }
                }
                // The diagram background's height becomes the full bar height, and one status bar
                // per string is added to it.
                chordBgHeight = Mathf.Abs(PanelExtends.getChildByName(chordItemData.chordNodeItemObj, "ChordBgNode").GetComponent<RectTransform>().sizeDelta.y);
                chordItemData.chordStringStatusList = changeToChordStatusMode(PanelExtends.getChildByName(chordItemData.chordNodeItemObj, "ChordBgNode"));
                var chordText = UITools.GetControl<Text>(chordItem, "ChordName");
                // The chord name uses the background color; the mask and name mask use the same
                // color at 40% alpha.
                var color = IGameTools.GetBgColor(isGuitar);
                chordText.color = color;
                color.a = 0.4f;
                chordItemData.maskObj.color = color;
                chordItemData.nameMaskImg.color = color;
                Debug.LogError(string.Format("和弦等待数据初始化......{0}/{1}...{2}", i, chordCount, chordItemData.waitPlaySingTipsData.recognizeErrorCount));
            }

        }
        /// <summary>
        /// 清除和弦content的子物体，除了隐藏的和弦图
        /// </summary>
        private void ClearChordContentChild()
        {
            // Starts at 1 to keep the template at child 0; Destroy takes effect at the end of the
            // frame, so childCount does not shrink during the loop.
            for (int i = 1; i < chordContentRt.childCount; i++)
            {
                UnityEngine.Object.Destroy(chordContentRt.GetChild(i).gameObject);
            }
        }
        /// <summary>
        /// 创建和弦图像
        /// </summary>
        /// <param name="para"></param>
        /// <returns></returns>
        public ChordNodeItem CreatChordItem(ChordNodeInfor infor, GameObject chordItem, float chordWidth, float chordHeight)
        {
            // Configures the existing ChordNodeItem on the given object: vertical diagram at the
            // given size with name, finger numbers and tone names, bottom margin 34 for guitar and
            // 30 otherwise, colors from the shared hex fields; outline off before the data is set.
            ChordNodeItem chordNodeItem = chordItem.GetComponent<ChordNodeItem>();

            chordNodeItem.configUI((item) =>
            {
                item.CHORD_DIRECTION = ChordNodeItem.ChordDirection.VERTICAL;
                item.CHORD_SIZE = new Vector2(chordWidth, chordHeight);
                item.SHOW_CHORD_NAME = true;
                item.SHOW_FINGER_NUM = true;
                item.SHOW_TONE_NAME = true;
                item.CHORD_NAME_FONT_SIZE = CHORD_NAME_FONT_SIZE;
                item.SHOW_CHORD_NAME_ONLY = false;
                item.BORDER_MARGIN_LEFT = 30;
                item.BORDER_MARGIN_RIGHT = 30;
                item.BORDER_MARGIN_TOP = 80;
                item.BORDER_MARGIN_BOTTOM = isGuitar ? 34 : 30;
                item.FINGER_DOT_WIDTH = FINGER_DOT_WIDTH;
                item.OOXX_WIDTH = 15;
                item.CHORD_NAME_ANCHOR = TextAnchor.MiddleCenter;
                item.TONE_NAME_SIZE = 10;

                item.BORDER_COLOR = UtilTools.hexToColor(BORDER_COLOR);
                item.BORDER_BG_COLOR = UtilTools.hexToColor("ffffffff");
                item.CHORD_BG_COLOR = Color.white;
                item.TEXT_COLOR = UtilTools.hexToColor("000000FF");
                item.OOXX_COLOR = UtilTools.hexToColor(OOXX_COLOR);
                item.FINGER_COLOR = UtilTools.hexToColor(FINGER_COLOR);
                item.FINGER_TEXT_COLOR = UtilTools.hexToColor(FINGER_TEXT_COLOR);
                item.EXTEND_BUTTON_SIZE = new Vector2(30, 30);
            });
            chordNodeItem.showOutLine(false);
            chordNodeItem.setChordData(infor);

            return chordNodeItem;
        }
        /// <summary>
        /// 下一个和弦
        /// </summary>
        private void MoveNext(bool isForceEnd = false)
        {
            // Clearing the current card stops wait-time counting, and both skip buttons are hidden
            // before anything else.
            currChordData = null;
            BranchSendEventToManageObj(new object[] {
                        Tag_IGame_Event.Tag_setIsShowSkipBtn,
                            "isShow",false,
                            Tag.CallLog,string.Format("开始识别下一个和弦...{0}",currCheckIndex)
                    });
            BranchSendEventToManageObj(new object[] {
                        Tag_IGame_Event.Tag_setIsShowSkipCurrBtn,
                            "isShow",false,
                            Tag.CallLog,string.Format("开始识别下一个和弦...{0}",currCheckIndex)
                    });
            // Once past the last card, further calls do nothing.
            if (currCheckIndex == chordDataList.Count)
            {
                return;
            }
            // Late results for the finished card are dropped.
            isRecognizeEnd = true;
            //判断并移动到另一个节点位置
            if (!isNextChord)
            {
                isNextChord = true;
                if (index_chordNodeDic.ContainsKey(currCheckIndex))
                {
                    // The finished card is colored green, or red when forced; its frame is hidden
                    // and its mask remembered so SetCurChordState can dim it later.
                    var color = isForceEnd ? color_red : color_green;
                    var currData = index_chordNodeDic[currCheckIndex];
                    currData.chordNodeFrameObj.SetActive(false);
                    oldChordMaskRt = currData.maskObj.gameObject;
                    //并改变节点颜色以及底部突出的条的颜色
                    currData.chordNodeItem.OUTLINE_COLOR = color;
                    currData.chordNodeBgObj.setColor(color);
                    currData.chordNameText.gameObject.setColor(color);
                    currData.chordNodeItem.ShowChordColorStute(!isForceEnd, false);
                    chordPlayDecisionLineRt.gameObject.setColor(color);
                    
                    for (int j = 0; j < currData.fingerboardList.Count; j++)
                    {
                        currData.fingerboardList[j].setColor(color);
                    }
                }
                // Scrolls and then, through ChordZoom, moves on to the next card.
                ScrollToIndex(currCheckIndex);
            }
        }
        /// <summary>
        /// 滚动到对应的和轴位置
        /// </summary>
        /// <param name="index"></param>
        private void ScrollToIndex(int index)
        {
            //防止过程中出现问题
            if (index_chordNodeDic.ContainsKey(index))
            {
                // An existing card scrolls first and moves on 0.5 s later; the -1 start has no
                // card and moves on at once.
                ChordZoom(index_chordNodeDic[index], chordNarrowNum, false);
            }
            else
            {
                SetCurChordState();
            }
        }
        /// <summary>
        /// Advances to the next card: it makes it current, resets its wait time, dims the previous
        /// card, draws the tip and finger hints, schedules the reminder audio after 10 s and starts
        /// the enlarge step; once the index reaches the card count the exercise ends as passed.
        /// </summary>
        private void SetCurChordState()
        {
            currCheckIndex += 1;
            CSUtils.CLog.E(_tag, string.Format("开始下一个和弦..........currCheckIndex={0}",currCheckIndex));
            //当前和弦可识别状态变为绿色底框高亮
            if (index_chordNodeDic.ContainsKey(currCheckIndex))
            {
                currChordData = index_chordNodeDic[currCheckIndex];
                currChordData.waitPlaySingTipsData.currWiatTime = 0;
                if (oldChordMaskRt != null)
                {
                    oldChordMaskRt.SetActive(true);
                }
                chordPlayDecisionLineRt.gameObject.setColor(UtilTools.hexToColor(decisionLineColor));
                ChordZoom(currChordData, chordEnlargeNum, true);
                TipsChord(chordDataList[currCheckIndex].data);
                showChordFingers(chordDataList[currCheckIndex].data);
                AddAudioRemind(10f, initData.remind_url);
            }


            if (currCheckIndex == chordDataList.Count)
            {
                isChordPlayPlaying = false;
                _SetPlayEnd(true);
            }

            
        }
        /// <summary>
        /// 放大与缩小和弦
        /// </summary>
        /// <param name="curZoomChangeScaleChord"></param>
        /// <param name="end"></param>
        /// <param name="isEnlarge"></param>
        private void ChordZoom(ChordItemData curZoomChangeScaleChord, float end, bool isEnlarge = false)
        {
            // The content is moved left by the step times currCheckIndex over 0.5 s, e.g. index 2
            // with step 480 gives -960.
            var x = chordItemWidth * currCheckIndex;
            chordContentRt.DOLocalMoveX(-x, 0.5f).OnComplete(() =>
            {
                // Enlarge step: unblocks MoveNext while playing, uncovers the card and starts
                // recognition for it; otherwise the next card is chosen 0.5 s later.
                if (isEnlarge)
                {
                    //呈现
                    if (isChordPlay)
                    {
                        isNextChord = false;
                    }
                    curZoomChangeScaleChord.maskObj.gameObject.SetActive(false);
                    Start(currCheckIndex);
                }
                else
                {
                    AddTimer(0.5f, "ShowCurrChord", () =>
                    {
                        SetCurChordState();
                    });
                }
            });
        }
        /// <summary>
        /// 和弦提示框
        /// </summary>
        /// <param name="infor"></param>
        private void showChordFingers(ChordNodeInfor infor)
        {
            // All markers are hidden and labels dimmed to 40%, then each positive finger number
            // lights its marker and label: [0,1,0,2,3,0] lights 1, 2 and 3.
            for (int i = 0; i < fingerObjList.Count; i++)
            {
                fingerObjList[i].SetActive(false);
                fingerTextObjList[i].setColor(new Color(1, 1, 1, 0.4f));
            }
            for (int i = 0; i < infor.fingerArr.Length; i++)
            {
                if (infor.fingerArr[i] > 0)
                {
                    fingerObjList[infor.fingerArr[i]].SetActive(true);
                    fingerTextObjList[infor.fingerArr[i]].setColor(new Color(1, 1, 1, 1));
                }
            }
        }

        /// <summary>
        /// Redraws the large tip diagram at the tip object's own size with dark fingers, grey
        /// border and name size 34; it overwrites the shared size and color fields, which
        /// ShowChords sets again for its cards.
        /// </summary>
        private void TipsChord(ChordNodeInfor infor)
        {
            chordWidth = showTipChordRt.GetComponent<RectTransform>().sizeDelta.x;
            chordHeight = showTipChordRt.GetComponent<RectTransform>().sizeDelta.y;
            FINGER_DOT_WIDTH = 25;
            CHORD_NAME_FONT_SIZE = 34;
            FINGER_COLOR = "050505FF";
            FINGER_TEXT_COLOR = "FFFFFFFF";
            OOXX_COLOR = "696969FF";
            BORDER_COLOR = "696969FF";
            CreatChordItem(infor, showTipChordRt.gameObject, chordWidth, chordHeight);
        }
        #endregion
        #region 指板Part
        private void ShowString()
        {
            for (int i = 0; i < stringNum; i++)
            {
                RectTransform stringPoint = UnityEngine.Object.Instantiate(stringRt);
                stringPoint.sizeDelta = new Vector2(stringPoint.rect.width, stringPoint.rect.height + i);
                stringPoint.transform.localPosition = new Vector3(stringRt.localPosition.x, stringRt.localPosition.y - stringSpace * i);
                stringPoint.gameObject.setParent(stringRt.parent.gameObject);
            }
            //设置品数的线
            for (int i = 0; i < productNum + 1; i++)
            {
                GameObject product = UnityEngine.Object.Instantiate(productLineRt.gameObject);
                product.transform.localPosition = new Vector3(productLineRt.localPosition.x + productSpace * i, productLineRt.localPosition.y);
                product.setParent(productLineRt.parent.gameObject);
            }
            stringRt.gameObject.SetActive(false);
            productLineRt.gameObject.SetActive(false);

        }
        /// <summary>
        /// Shows the fretboard, resets the string overlays and draws the chord's dots, finger hints
        /// and tip diagram.
        /// </summary>
        private void ShowFingerboardChord()
        {
            fingerBoardRt.gameObject.SetActive(true);
            fingeringRt.gameObject.SetActive(true);
            SetStringLineChlidShowHide();
            if (!isInitChordFinger)
            {
                SetChordFinger(chordDataList[singleChordIndex].data);
                showChordFingers(chordDataList[singleChordIndex].data);
                TipsChord(chordDataList[singleChordIndex].data);
            }
        }
        private void SetForm()
        {
            for (int i = 0; i < stringNum; i++)
            {
                for (int j = 0; j < productNum; j++)
                {
                    GameObject formItem = UnityEngine.Object.Instantiate(formItemRt.gameObject);
                    formItem.gameObject.setParent(formItemRt.parent.gameObject);
                    float x = formItem.gameObject.getPosition().x + j * productSpace;
                    float y = formItem.gameObject.getPosition().y - i * stringSpace;
                    formItem.gameObject.setPosition(x, y);
                    string posStr = x.ToString() + "_" + y.ToString();
                    FingerObjDic.Add(posStr, formItem);

                }
            }
            formItemRt.gameObject.SetActive(false);
        }
        /// <summary>
        /// 设置和弦的指法
        /// </summary>
        private void SetChordFinger(ChordNodeInfor infor)
        {
            // Per string: a positive fret places a numbered dot, -1 shows the not-played marker
            // and half-transparent strings, 0 shows the open-string marker.
            for (int i = 0; i < infor.fretArr.Length; i++)
            {
                int fingerIndex = infor.fretArr[i];
                if (fingerIndex > 0)
                {
                    GameObject fingerObj = UnityEngine.Object.Instantiate(chordFingerDotRt.gameObject);
                    fingerObj.gameObject.setParent(chordFingerDotRt.parent.gameObject);
                    // x = startXOff + (fret - baseFret) * productSpace + productSpace / 2; fret 2,
                    // base 1, width 200 and start -300 give 0. y moves down one string gap per
                    // string.
                    var differentIndex = fingerIndex - infor.baseFret;
                    float fingerObjPosX = startXOff + (differentIndex * productSpace + productSpace / 2);
                    float fingerObjPosY = startYOff - i * stringSpace;

                    #region 强制对齐
                    // Fixed pixel shifts by string index, from -100 on string 5 to +27 on string
                    // 0.
                    if (i == 5)
                    {
                        fingerObjPosX -= 100;
                    }
                    else if (i == 4)
                    {
                        fingerObjPosX -= 67;
                    }
                    else if (i == 3)
                    {
                        fingerObjPosX -= 30;
                    }
                    else if (i == 2)
                    {
                        fingerObjPosX -= 7;
                    }
                    else if (i == 1)
                    {
                        fingerObjPosX += 0;
                    }
                    else if (i == 0)
                    {
                        fingerObjPosX += 27;
                    }
                    #endregion
                    fingerObj.gameObject.setPosition(fingerObjPosX, fingerObjPosY);

                    fingerObj.SetActive(true);
                    var content = fingerObj.transform.GetChild(0).GetComponent<Text>();
                    // The dot shows the finger number for that string, at full alpha.
                    content.GetComponent<Text>().text = infor.fingerArr[i].ToString();
                    var cObj = fingerObj.getColor();
                    fingerObj.setColor(new Color(cObj.r, cObj.g, cObj.b, 1));
                }
                else if (fingerIndex == -1)
                {
                    stringLineData obj = stringRtList[i];
                    obj.notPlayObj.SetActive(true);
                    obj.stringObj.setAlphaAll(0.5f);
                    obj.obliqueStringObj.setAlphaAll(0.5f);
                }
                else if (fingerIndex == 0)
                {
                    stringLineData obj = stringRtList[i];
                    obj.openstringsPlayObj.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Marks the current string correct (an index of stringNum is ignored by the range check),
        /// steps down one string and lights it, or ends the exercise 0.5 s after the last.
        /// </summary>
        private void ShowNextCurPlayString(bool isShowcorrectTip = true)
        {
            if (isShowcorrectTip)
            {
                ChangeStringState(true, curPlayMonophonicIndex);
            }
            curPlayMonophonicIndex--;
            if (curPlayMonophonicIndex < 0)
            {
                AddTimer(0.5f, "Next", () => { _SetPlayEnd(true); });
            }
            else
            {
                LightingCurString();
            }
        }
        /// <summary>
        /// 点亮单弦播放的弦
        /// </summary>
        private void LightingCurString()
        {
            // Muted strings are skipped without a correct mark: with string 5 muted, starting from
            // 6 goes to 5 and then lights 4. The arrow tweens to the string's y + 5 over 0.5 s and
            // only then re-enables the R key.
            if (curPlayMonophonicIndex < stringRtList.Length)
            {
                stringLineData obj = stringRtList[curPlayMonophonicIndex];
                if (obj.notPlayObj.activeSelf)
                {
                    ShowNextCurPlayString(false);
                }
                else
                {
                    obj.curPlayObj.SetActive(true);
                    arrowTipRt.DOAnchorPosY(PanelExtends.getPosition(obj.stringObj).y + 5, 0.5f, true).OnComplete(() =>
                    {
                        isFingerboardPlay = true;
                    });
                    AddAudioRemind(10f, initData.remind_url);
                }
            }
        }
        /// <summary>
        /// 指板改变字符串状态颜色方面查看
        /// </summary>
        /// <param name="isCorrect"></param>
        /// <param name="index"></param>
        private void ChangeStringState(bool isCorrect, int index)
        {
            // Only a correct result changes anything: the current overlay is swapped for the
            // correct one, and out-of-range indices are ignored.
            if (isCorrect)
            {
                if (index >= 0 && index < stringRtList.Length)
                {
                    stringLineData lineData = stringRtList[index];
                    lineData.curPlayObj.SetActive(false);
                    lineData.correctObj.SetActive(true);
                }
            }
        }
        /// <summary>
        /// 设置指板上的尤克里里的具体播放弦的状态
        /// </summary>
        /// <param name="isCorrectShow"></param>
        /// <param name="isCurPlayShow"></param>
        /// <param name="isNotPlayShow"></param>
        private void SetStringLineChlidShowHide(bool isCorrectShow = false, bool isCurPlayShow = false, bool isNotPlayShow = false)
        {
            // Applies the same three overlay states to every string; with the defaults all three
            // are hidden.
            for (int i = 0; i < stringRtList.Length; i++)
            {
                stringRtList[i].correctObj.SetActive(isCorrectShow);
                stringRtList[i].curPlayObj.SetActive(isCurPlayShow);
                stringRtList[i].notPlayObj.SetActive(isNotPlayShow);
            }
        }
        #endregion
        #region  和弦节奏方法
        public void InitNodeObjects()
        {
            horizontalLayerRt = UITools.GetControl<RectTransform>(chordFollowRt, "HorizontalLayer");
            stringNodeRt = UITools.GetControl<RectTransform>(chordFollowRt, "HorizontalLayer/stringNode");

            contentNodeRt = UITools.GetControl<RectTransform>(chordFollowRt, "HorizontalLayer/contentNode");

            cursorGameRt = UITools.GetControl<RectTransform>(chordFollowRt, "HorizontalLayer/cursorGameObject");

            horizontalHeight = horizontalLayerRt.sizeDelta.y;

            for (int i = 0; i < contentNodeRt.childCount; i++)
            {
                if (i == 0)
                {
                    measureContentNodeObj = UITools.GetControl<Transform>(contentNodeRt.GetChild(i), "measureContentNode").gameObject;
                    beatContentNodeObj = UITools.GetControl<Transform>(contentNodeRt.GetChild(i), "beatContentNode").gameObject;
                    chordContentObj = UITools.GetControl<Transform>(contentNodeRt.GetChild(i), "chordContentNode").gameObject;
                }
                else
                {
                    contentNodeRt.GetChild(i).gameObject.SetActive(false);
                }
            }
            horizontalLayerRt.gameObject.setPositionY(-160);
            chordContentObj.setPositionY(-Math.Abs(horizontalHeight / 2));
            cursorGameRt.sizeDelta = new Vector2(11.84f, 407.72f);
            cursorGameRt.gameObject.setPositionY(-Math.Abs(horizontalHeight / 2) + cursorGameRt.sizeDelta.y / 2);
            UITools.GetControl<RectTransform>(cursorGameRt, "ballNode").gameObject.SetActive(false);

            stringNodeRt.gameObject.SetActive(false);
            measureContentNodeObj.gameObject.SetActive(false);
            beatContentNodeObj.gameObject.SetActive(false);
        }

        #region 音频分析
        /// <summary>
        /// 编译谱子2018-11-5后台发数据不同，于客户端不符合
        /// </summary>
        /// <param name="msArr"></param>
        private void _dealMSStr(string[] msArr)
        {
            // Segments are merged into one tab string whose header carries 6 strings for guitar
            // setups and 4 otherwise.
            int arrLength = msArr.Length;
            int tabStringNum = ApplicationData.isGuitarOrEGuitar() ? 6 : 4;
            string allMs = "@Tab {\\string " + tabStringNum + "}  @M ";
            int[] msRenderIndexArr = new int[arrLength];
            int[] msRenderCountArr = new int[arrLength];
            int count = 0;
            IntPtr lastRenderPtr;
            int lastRenderIndex;

            for (int i = 0; i < arrLength; i++)
            {
                string tab = msArr[i];
                // With several segments, each one's own header markers are removed and it is
                // appended after the single header; a lone segment replaces the header entirely.
                if (arrLength > 1)
                {
                    tab = tab.Replace("@Tab", "");
                    tab = tab.Replace("@M", "");
                }
                //统计谱子和弦的数量
                int stringCount = System.Text.RegularExpressions.Regex.Matches(tab, ";").Count;
                msRenderIndexArr[i] = count;
                msRenderCountArr[i] = stringCount;
                count += stringCount;
                if (arrLength > 1)
                {
                    allMs += tab;
                }
                else
                {
                    allMs = tab;
                }
            }

            // The previous score and MIDI are freed before parsing.
            FreeBGT();

            _bgtInfor = BGTParse.parseStr(allMs, new BgtConfig(1));

            // Custom chord shapes are registered before rendering: names lose their quotes and
            // fret and finger strings become sbyte. A parse error in diy_chord_arr is logged and
            // the custom shapes are skipped; chords is used only when diy_chord_arr is empty.
            if (!string.IsNullOrEmpty(initData.diy_chord_arr))
            {
                try
                {
                    var jj = JSON.Parse(initData.diy_chord_arr).AsArray;
                    if (jj != null)
                    {
                        Dictionary<string, ChordRender> diyArrDic = new Dictionary<string, ChordRender>();
                        for (int i = 0; i < jj.Count; i++)
                        {
                            var currChordNode = jj[i];
                            var name = currChordNode["name"].ToString();
                            name = name.Replace("\"", "");
                            JSONArray fretArr = currChordNode["fretArr"].AsArray;
                            JSONArray fingerArr = currChordNode["fingerArr"].AsArray;
                            ChordRender currChordRender = new ChordRender();
                            currChordRender.fretArr = new sbyte[fretArr.Count];
                            currChordRender.fingerArr = new sbyte[fingerArr.Count];

                            for (int j = 0; j < currChordRender.fretArr.Length; j++)
                            {
                                currChordRender.fretArr[j] = sbyte.Parse((string)fretArr[j]);
                            }
                            for (int j = 0; j < currChordRender.fingerArr.Length; j++)
                            {
                                currChordRender.fingerArr[j] = sbyte.Parse((string)fingerArr[j]);
                            }

                            diyArrDic[name] = currChordRender;


                        }
                        BGTParse.setDIYChordArr(diyArrDic);
                    }
                }
                catch (System.Exception)
                {
                    CLog.Ee(_tag, "后台数据解析出错...." + initData.diy_chord_arr);
                }
            }
            else if (!string.IsNullOrEmpty(initData.chords))
            {
                var arr = SimpleJSON.JSONNode.Parse(initData.chords).AsArray;
                Dictionary<string, ChordRender> diyArrDic = new Dictionary<string, ChordRender>();
                for (int i = 0; i < arr.Count; i++)
                {
                    var currChordNode = arr[i];
                    var name = currChordNode["name"].ToString();
                    name = name.Replace("\"", "");
                    diyArrDic[name] = CalChordRender(currChordNode);
                }
                BGTParse.setDIYChordArr(diyArrDic);
            }

            // Renders the score and reads track 0: chords, first-measure tempo and time signature,
            // beats and string count. All tracks from 0 to trackNum are then muted;
            // ClickMetronomeBtn turns index trackNum back on.
            RenderInfor renderInfor = new RenderInfor();
            renderInfor.baseNoteWidth = 130;
            renderInfor.type = 0;
            musicScoreRender = BGTParse.render(renderInfor, new int[1], null, -1, 1);
            var currMSRenderPtr = BGTParse.currentMSRenderPtr();

            _chordData = musicScoreRender.trackRenderArr[0].chordRenderArr;
            moveSpeed = musicScoreRender.trackRenderArr[0].measureRenderArr[0].tempo;
            beatRenderArr = musicScoreRender.trackRenderArr[0].beatRenderArr;
            stringNum = musicScoreRender.trackRenderArr[0].stringNum;
            isGuitar = stringNum > 5;
            rhythmTime = 60f / moveSpeed;
            rhythmCount = musicScoreRender.trackRenderArr[0].measureRenderArr[0].numerator;

            MidiPlayer.createWithMSRender(currMSRenderPtr, sf2SoundPath, null, null);
            for (int i = 0; i <= musicScoreRender.trackNum; i++)
            {
                MidiPlayer.turnOffTrack(i, -1);
            }

            // Beat width follows from the numerator just read, so it is recomputed per score.
            subsectionWidth = (chordFollowRt.rect.width - startChordOff) / 3 / rhythmCount;

            _msRenderIndexArr = new int[arrLength];
            _msRenderPtrArr = new IntPtr[arrLength];

            // Each segment is sliced into its own render from its chord offsets, e.g. offset 3 and
            // count 5 give [3,4,5,6,7]; the newest render's index and pointer are stored per
            // segment.
            for (int i = 0; i < arrLength; i++)
            {
                int m = msRenderIndexArr[i];
                int n = msRenderCountArr[i];
                int[] muArr = new int[n];

                for (int j = 0; j < n; j++)
                {
                    muArr[j] = j + m;
                }

                BGTParse.slice(1, muArr);

                lastRenderIndex = BGTParse.getMusicScoreRenderCount() - 1;
                lastRenderPtr = BGTParse.getMusicScoreRenderPtr(lastRenderIndex);

                _msRenderIndexArr[i] = lastRenderIndex;
                _msRenderPtrArr[i] = lastRenderPtr;
            }

            Debug.LogError("allMs " + allMs);
        }
        /// <summary>
        /// 设置谱子
        /// </summary>
        private void GetMsData()
        {

            string tag = "";

            // The previous score is freed before anything is parsed.
            FreeBGT();

            PlayData.Instance.bgt_src = initData.ms_url;
            var path = CUrlPathUtil.URLToPath(initData.ms_url);

            // ms_url pointing to an existing local file: .txt content is parsed as text, anything
            // else as a score file.
            if (System.IO.File.Exists(path))
            {
                tag = System.IO.Path.GetFileName(path);
                if (path.ToLower().EndsWith(".txt"))
                {
                    string strContent = System.IO.File.ReadAllText(path);
                    _bgtInfor = BGTParse.parseStr(strContent, new BgtConfig(0));
                }
                else
                {
                    _bgtInfor = BGTParse.parse(path, new BgtConfig(0));
                }
            }
            else
            {
                // Without a file, both ms_url and chords empty leaves the score unset. Otherwise
                // ms_url is split on its separator character, or the score is built from chords,
                // and _dealMSStr renders it and returns, so the render steps below apply only to
                // files.
                if (String.IsNullOrEmpty(initData.ms_url) && String.IsNullOrEmpty(initData.chords))
                {
                    CLog.Ex(_tag, "ms数据错误......" + path);
                    return;
                }
                else
                {
                    string[] arr = new string[1];
                    if (!string.IsNullOrEmpty(initData.ms_url))
                    {
                        arr = initData.ms_url.Split(new char[] { '▅' }
                        , StringSplitOptions.RemoveEmptyEntries);
                    }
                    else
                    {
                        arr = CalChordsDataToMSString();
                    }
                    _dealMSStr(arr);
                    return;
                }

            }

            // Same render and MIDI setup as _dealMSStr, applied to the file-based score.
            RenderInfor renderInfor = new RenderInfor();
            renderInfor.baseNoteWidth = 130;
            renderInfor.type = 0;
            musicScoreRender = BGTParse.render(renderInfor, new int[1], null, -1, 1);
            var currMSRenderPtr = BGTParse.currentMSRenderPtr();

            _chordData = musicScoreRender.trackRenderArr[0].chordRenderArr;
            moveSpeed = musicScoreRender.trackRenderArr[0].measureRenderArr[0].tempo;
            beatRenderArr = musicScoreRender.trackRenderArr[0].beatRenderArr;
            stringNum = musicScoreRender.trackRenderArr[0].stringNum;
            isGuitar = stringNum > 5;

            rhythmTime = 60f / moveSpeed;
            rhythmCount = musicScoreRender.trackRenderArr[0].measureRenderArr[0].numerator;
            MidiPlayer.createWithMSRender(currMSRenderPtr, sf2SoundPath, null, null);
            for (int i = 0; i <= musicScoreRender.trackNum; i++)
            {
                MidiPlayer.turnOffTrack(i, -1);
            }

            subsectionWidth = (chordFollowRt.rect.width - startChordOff) / 3 / rhythmCount;
        }
        /// <summary>
        /// 计算和弦
        /// </summary>
        /// <param name="chordNode"></param>
        /// <returns></returns>
        private ChordRender CalChordRender(SimpleJSON.JSONNode chordNode)
        {
            // Quotes are removed from the name; fret and finger entries go through sbyte.Parse,
            // which throws on non-numeric text.
            ChordRender currChordRender = new ChordRender();
            var name = chordNode["name"].ToString();
            JSONArray fretArr = chordNode["fretArr"].AsArray;
            JSONArray fingerArr = chordNode["fingerArr"].AsArray;
            currChordRender.markName = name.Replace("\"", "");
            currChordRender.fretArr = new sbyte[fretArr.Count];
            currChordRender.fingerArr = new sbyte[fingerArr.Count];

            for (int j = 0; j < currChordRender.fretArr.Length; j++)
            {
                currChordRender.fretArr[j] = sbyte.Parse((string)fretArr[j]);
            }
            for (int j = 0; j < currChordRender.fingerArr.Length; j++)
            {
                currChordRender.fingerArr[j] = sbyte.Parse((string)fingerArr[j]);
            }

            return currChordRender;
        }


        /// <summary>
        /// 没有槽数据，拼谱子
        /// </summary>
        /// <returns></returns>
        private string[] CalChordsDataToMSString()
        {
            // Builds one score string: a fixed header with the string count, tempo 60 and a fixed
            // first measure, then all chords in list order repeated study_time times, so
            // study_time 2 with chords A and B gives A, B, A, B.
            string[] msStringToArr = new string[1];
            //弦数
            string stringNum = ApplicationData.isGuitarOrEGuitar() ? "6" : "4";
            string allMs = "@Tab{\\name “和弦” \\string " + stringNum + " }"
                    + "@M {\\tempo 60 \\time 4/4},`4 4 4 4`,  o o o o;";
            var arr = SimpleJSON.JSONNode.Parse(initData.chords).AsArray;
            for (int i = 0; i < initData.study_time; i++)
            {
                for (int j = 0; j < arr.Count; j++)
                {
                    SimpleJSON.JSONNode chordNode = arr[j];
                    SimpleJSON.JSONArray fretArr = chordNode["fretArr"].AsArray;

                    //拼给BGT语言
                    string chordMs = "`1`,s51ddd," + (string)chordNode["name"] + ":";
                    // The chord prefix differs between six-string and four-string setups.
                    if (!ApplicationData.isGuitarOrEGuitar())
                    {
                        //尤克里里
                        chordMs = "`1`,s41ddd," + (string)chordNode["name"] + ":";
                    }
                    // Frets are written from the last string to the first, with -1 written as x:
                    // [0,1,0,2,3,-1] becomes x32010.
                    for (int k = fretArr.Count - 1; k >= 0; k--)
                    {
                        if (fretArr[k].AsInt == -1)
                        {
                            chordMs += "x";
                        }
                        else
                        {
                            chordMs += fretArr[k].ToString();
                        }
                    }
                    chordMs += ";";
                    allMs += chordMs;
                }

            }
            msStringToArr[0] = allMs;
            return msStringToArr;
        }
        #endregion
        /// <summary>
        /// 播放节拍器的声音
        /// </summary>
        private void ClickMetronomeBtn(bool isOpenMetronome)
        {
            // The metronome is the track at index trackNum; the recognizer's metronome flag is
            // kept in step with it.
            int trackIndex = musicScoreRender.trackNum;
            if (isOpenMetronome)
            {
                MidiPlayer.turnOnTrack(trackIndex, -1);
            }
            else
            {
                MidiPlayer.turnOffTrack(trackIndex, -1);
            }
            AudioLibRhythm.SetMetronomeOn(isOpenMetronome);
        }
        private void SetData_ChordRhythm()
        {
            // Same slot count as chordCount: every chord gets rhythmCount beats except the last.
            int count = chordDataList.Count * rhythmCount - (rhythmCount - 1);
            ChordRhythmCardData[] cArr = new ChordRhythmCardData[count];
            int chordIndex = 0;

            // Cards sit half the container height below its top.
            var contentH = (courseItemObj.parent.GetComponent<RectTransform>()).rect.height * 0.5f;
            for (int i = 0; i < count; i++)
            {
                ChordRhythmCardData nodeData;
                // Existing card data at the same index is reused; only missing entries are
                // created.
                if (rhythmChordDataArr != null && i < rhythmChordDataArr.Length && rhythmChordDataArr[i] != null)
                {
                    nodeData = rhythmChordDataArr[i];
                }
                else
                {
                    nodeData = new ChordRhythmCardData(rhythmRollList, courseItemObj.name, courseItemObj.rect.width, courseItemObj.rect.height);
                }


                // Beat i belongs to chord i / rhythmCount, and only the first beat of each measure
                // is a chord point: in 4/4 beat 5 is chord 1 off the downbeat, beat 8 is chord 2's
                // downbeat.
                if (i % rhythmCount == 0)
                {
                    chordIndex = i / rhythmCount;
                    nodeData.isChordPoint = true;
                    nodeData.chordItemData = chordDataList[chordIndex].data;
                }
                else
                {
                    chordDataList[chordIndex].data.name = "";
                    nodeData.isChordPoint = false;
                    nodeData.chordItemData = chordDataList[chordIndex].data;
                }


                nodeData.itemData = chordDataList[chordIndex];
                nodeData.isShowChord = initData.isShowChord;
                nodeData.studyChordScript = this;
                nodeData.index = i;
                // x = startChordOff + beat width * i, e.g. 480 + 120 * 5 = 1080.
                float WidthL = startChordOff + subsectionWidth * i;
                nodeData.realChordOffsetWidth = WidthL;
                cArr[i] = nodeData;
                rhythmRollList.SetAddData(nodeData, new Vector3(WidthL, -contentH, -50), i, false);
            }
            rhythmChordDataArr = cArr;
        }

        /// <summary>
        /// 每拍播放的时候记录的数值
        /// </summary>
        /// <param name="currChordIndex"></param>
        public void _CurrBeatPlayCalc(int currChordIndex)
        {

        }
        /// <summary>
        /// 清空和弦状态
        /// </summary>
        public void ClearChordItemState()
        {
            // Only cards with a live card object and data are reset.
            if (rhythmChordDataArr != null && rhythmChordDataArr.Length > 0)
            {
                for (int i = 0; i < rhythmChordDataArr.Length; i++)
                {
                    ChordRhythmCardData nodeData = rhythmChordDataArr[i];
                    ChordRhythmCard obj = nodeData._cardObj as ChordRhythmCard;
                    if (obj != null && obj.data != null)
                    {
                        obj.SetUserPlaySingIsCorrect(EPlaySingState.e00_null);
                    }
                }
            }
        }
        #region 和弦节拍判断
        /// <summary>
        /// 和弦节拍识别
        /// </summary>
        private void ChordFollowMove()
        {
            // Does nothing while rewinding or paused, which ends the timer chain.
            if (isRetreat || !isPlayMove)
            {
                return;
            }

            // The strip moves left by one beat width per beat, e.g. beat 3 at 120 px puts it at
            // -360; at beat 1 the position is set again 0.01 s later.
            float endPos = subsectionWidth * currChordIndex;
            PlayAnim();

            //decisionLineRt 解析线
            decisionLineRt.gameObject.setColor(UtilTools.hexToColor("9E43ED"));
            m_bottomRect.gameObject.setPositionX(-endPos);
            if (currChordIndex == 1)
            {
                AddTimer(0.01f, "delaySetPos", () =>
                 {
                     m_bottomRect.gameObject.setPositionX(-endPos);
                 });
            }

            // When the beat just passed was a downbeat, that card is masked: in 4/4, at beat 5
            // card 4 is masked.
            if ((currChordIndex - 1) % rhythmCount == 0)
            {
                ChordRhythmCard preChordCard = rhythmChordDataArr[currChordIndex - 1]._cardObj as ChordRhythmCard;
                if (preChordCard != null)
                {
                    preChordCard.SetMaskState(true);
                }
            }

            // Inside a measure, the next measure's downbeat card is unmasked: at beat 5 in 4/4
            // that is card 8.
            if (currChordIndex % rhythmCount != 0)
            {
                var nextChordIndex = (currChordIndex / rhythmCount + 1) * rhythmCount;
                if (nextChordIndex < rhythmChordDataArr.Length)
                {
                    ChordRhythmCard prechordCard = rhythmChordDataArr[nextChordIndex]._cardObj as ChordRhythmCard;
                    if (prechordCard != null)
                    {
                        prechordCard.SetMaskState(false);
                    }
                }
            }

            //开启识别
            isPlayFollowRecognize = true;
            // Only named beats are sent to the recognizer, as measure currChordIndex /
            // rhythmCount, and remembered for judging.
            if (currChordIndex >= 0 && currChordIndex < rhythmChordDataArr.Length)
            {
                if (rhythmChordDataArr[currChordIndex].chordItemData.name != "")
                {
                    currDistinguishChordIndex = currChordIndex;
                    AudioLibRhythm.Collision(1, currChordIndex / rhythmCount, rootRt.gameObject);
                }
            }
            // After the last slot the run ends 0.5 s later: runs under eight measures pass by
            // error ratio, longer ones always pass; e.g. 17 cards / 4 = 4 measures are judged by
            // JudgeisPass.
            currChordIndex++;
            if (currChordIndex < chordCount)
            {
                _CurrBeatPlayCalc(currChordIndex);
                isPlayFollowRecognize = false;
            }
            else
            {
                isEnd = true;
                isPlayMove = false;
                isPlaying = false;
                if (!isRetreat)
                {
                    CDelay.Delay(0.5f, false).onCallback = (delay1) =>
                    {
                        if (rootRt == null || !rootRt.gameObject.activeInHierarchy)
                        {
                            return;
                        }

                        StopMidi();

                        if (rhythmChordDataArr.Length / rhythmCount < 8)
                        {
                            _SetPlayEnd(JudgeisPass());
                        }
                        else
                        {
                            _SetPlayEnd(true);
                        }
                    };
                }
            }
            // The next beat is scheduled one beat later while playing continues.
            if (isPlayMove)
            {
                AddTimer(rhythmTime, "MoveTime", () =>
                {
                    ChordFollowMove();
                });
            }
        }

        /// <summary>
        /// 解析块动画
        /// </summary>
        private void PlayAnim()
        {
            //decisionLineRt下面的Anim画面
            animLineRt.gameObject.SetActive(true);
            // Flash: scales to 1 over 0.1 s, then snaps back to 0.5 and hides.
            animLineRt.DOScale(1, 0.1f).OnComplete(() =>
            {
                animLineRt.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                animLineRt.gameObject.SetActive(false);
            });
        }
        /// <summary>
        /// 清除指法
        /// </summary>
        public void ClearFingerState()
        {
            for (int k = 0; k < stringRtList.Length; k++)
            {
                stringRtList[k].correctObj.SetActive(false);
                stringRtList[k].curPlayObj.SetActive(false);
            }
        }
        /// <summary>
        /// Shared guard: RecognizeStart clears it, and a success or MoveNext sets it so stray
        /// results are ignored.
        /// </summary>
        private bool isRecognizeEnd;

        /// <summary>
        /// 错误退回判定
        /// </summary>
        public void JudgeUserRightWrong(int currBeatIndex, System.Action<int> callback, bool isSuccess = false, int score = 60)
        {
            // Beats whose card has no live object are neither judged nor checked for a rewind.
            ChordRhythmCardData prechordData = rhythmChordDataArr[currBeatIndex];
            ChordRhythmCard prechordCard = prechordData._cardObj as ChordRhythmCard;
            if (prechordCard == null) return;
            Color c = color_def;
            if (isSuccess)
            {
                c = color_success;
            }
            else
            {
                c = color_fail;
            }
            // The decision line and the card show the result; the card also stores the score used
            // by CalcScore.
            decisionLineRt.gameObject.setColor(c);

            prechordCard.SetUserPlaySingIsCorrect((isSuccess ? EPlaySingState.e01_success : EPlaySingState.e02_error), score);

            _JudgeCheck(currBeatIndex, callback);

        }
        /// <summary>
        /// 检测模块
        /// </summary>
        private void _JudgeCheck(int currBeatIndex, System.Action<int> callback)
        {
            // Measure numbers are 1-based: in 4/4 beat 28 is measure 8, so cards 0 to 28 are
            // checked; every judged beat of an eighth measure triggers the check.
            var currMeasureIndex = currBeatIndex / rhythmCount + 1;
            if (currMeasureIndex > 0 && currMeasureIndex % 8 == 0)
            {
                int startIndex = (currMeasureIndex - 8) * rhythmCount;
                MisjudgmentCount(startIndex, currBeatIndex, callback);
            }
            else
            {
                if (currMeasureIndex >= rhythmChordDataArr.Length)
                {
                    int startIndex;
                    if (currMeasureIndex < 8)
                    {
                        startIndex = 0;
                    }
                    else
                    {
                        startIndex = currMeasureIndex - (currMeasureIndex + 1) % 8;
                    }
                    MisjudgmentCount(startIndex, currBeatIndex, callback);
                }
            }
        }
        /// <summary>
        /// 是否错误退回
        /// </summary>
        /// <param name="currBeatIndex"></param>
        /// <param name="callBack"></param>
        private void MisjudgmentCount(int startIndex, int currBeatIndex, System.Action<int> callback)
        {
            int errorCount = 0;

            // Counts error states on the cards from startIndex up to currBeatIndex. Cards reset
            // by a rewind no longer count.
            for (int i = startIndex; i <= currBeatIndex; i++)
            {
                ChordRhythmCardData beatData = rhythmChordDataArr[i];
                Debug.LogError(string.Format("_JudgeCheck..错误退回....{0}.......{1}......{2}..../{3}/{4}.", beatData.index, beatData.chordItemData.name, beatData.userPlaySingState, errorCount, errorReturnCount));
                if (beatData.userPlaySingState == EPlaySingState.e02_error)
                {
                    errorCount++;
                }
            }
            // Reaching the threshold rewinds: MIDI and the beat timer stop, and the range from
            // startIndex to one measure past the current beat is logged with the scores of its
            // named downbeat cards.
            if (errorCount >= errorReturnCount)
            {
                isRetreat = true;
                StopMidi();
                DelayTimer("MoveTime");

                var errRtData = new ErrorReturnData(startIndex, currBeatIndex + rhythmCount, 1f);
                SimpleJSON.JSONArray scoreArr = new SimpleJSON.JSONArray();
                for (int i = startIndex; i <= currBeatIndex + rhythmCount && i < rhythmChordDataArr.Length; i++)
                {
                    var data = rhythmChordDataArr[i];
                    Debug.Log(string.Format("和弦分数.....{0}.....{1}....score={2}.....isShowChord={3}", i, data.chordItemData.name, data.score, data.isShowChord));
                    if (string.IsNullOrEmpty(data.chordItemData.name) || (!data.isChordPoint))
                    {
                        continue;
                    }
                    scoreArr.Add(data.score);
                }

                errRtData.scoreArrString = scoreArr;
                errorReturnLogList.Add(errRtData);

                // The rewind itself runs in _ErrorReturn, starting at the block's first beat.
                callback.Invoke(startIndex);

            }
        }
        /// <summary>
        /// 计算节拍在第几小节
        /// </summary>
        private int GetMeasureIndex(int beatIndex)
        {
            return beatIndex;
        }
        /// <summary>
        /// 判断是否合格，通过错误率
        /// </summary>
        /// <returns></returns>
        private bool JudgeisPass()
        {
            // Error ratio = error cards / measures, where the measure count is integer division:
            // 17 cards in 4/4 give 4, so 1 error is 25% and passes when error_back_ratio is 0.3.
            int errorCount = 0;

            for (int i = 0; i < rhythmChordDataArr.Length; i++)
            {
                ChordRhythmCardData beatData = rhythmChordDataArr[i];
                if (beatData.userPlaySingState == EPlaySingState.e02_error)
                {
                    errorCount++;
                }
            }
            float allCount = rhythmChordDataArr.Length / rhythmCount;
            float errRatio = errorCount * 1f / allCount;
            int persent = Mathf.FloorToInt(errRatio * 100);
            if (persent <= initData.error_back_ratio * 100)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 退回执行
        /// </summary>
        /// <param name="returnIndex"></param>
        private void _ErrorReturn(int returnIndex)
        {
            // Both counters grow; the third rewind onward asks for the skip-whole-exercise button.
            errorReturnTotalCount++;
            errorReturnRepeatCount++;
            if (errorReturnRepeatCount >= 3)
            {
                BranchSendEventToManageObj(new object[] {
                    Tag_IGame_Event.Tag_setIsShowSkipBtn,
                        "isShow",true,
                            "showText","跳过整条练习"
                });
            }
            ChordRhythmCardData beatData = rhythmChordDataArr[returnIndex];
            // Rewind distance = the card's x minus the start offset, i.e. beat width times
            // returnIndex.
            float offect = beatData.realChordOffsetWidth - startChordOff;
            isReturning = true;
            // Runs after the manager's error image: it resets judgements for eight measures from
            // returnIndex, slides the strip back over 1 s, restores the line color and requests a
            // 3-2-1 countdown.
            Action action = delegate ()
            {
                for (int i = returnIndex; i < returnIndex + rhythmCount * 8; i++)
                {
                    if (i < rhythmChordDataArr.Length)
                    {
                        var nodeData = rhythmChordDataArr[i];
                        if (nodeData.chordItemData.name != "" && nodeData._cardObj != null)
                        {
                            ChordRhythmCard card = nodeData._cardObj as ChordRhythmCard;
                            card.SetUserPlaySingIsCorrect(EPlaySingState.e00_null);
                        }
                    }
                }
                m_bottomRect.DOLocalMove(Vector3.right * -offect, 1).onComplete = delegate () {

                    decisionLineRt.gameObject.setColor(UtilTools.hexToColor("9E43ED"));
                    Action<EStartWait> action1 = delegate (EStartWait a) {

                        // After the countdown the indices point at returnIndex; if still playing,
                        // MIDI resumes at (returnIndex - 1) * rhythmTime, e.g. 32 at 0.5 s gives
                        // 15.5 s, and the beat chain restarts.
                        isReturning = false;
                        isRetreat = false;
                        currChordIndex = returnIndex;
                        currPalyIndex = returnIndex;
                        isEnd = false;
                        if (rootRt == null || !rootRt.gameObject.activeInHierarchy)
                        {
                            return;
                        }

                        _CurrBeatPlayCalc(currChordIndex);

                        if (isPlayMove)
                        {
                            var palyTime = (currChordIndex - 1) * rhythmTime;
                            //当前小节全部恢复黑色
                            if (currChordIndex % rhythmCount == 0)
                            {
                                ChordRhythmCard preChordCard = rhythmChordDataArr[currChordIndex]._cardObj as ChordRhythmCard;
                                if (preChordCard != null)
                                {
                                    preChordCard.SetMaskState(false);
                                }
                            }
                            PlayMidi(palyTime);
                            AddTimer(rhythmTime, "MoveTime", () =>
                            {
                                ChordFollowMove();
                            });
                        }
                    };
                    BranchSendEventToManageObj(new object[] { Tag_IGame_Event.Tag_play321CountDown, "iGame", this, "callback", action1 });
                };
            };
            BranchSendEventToManageObj(new object[] { Tag_IGame_Event.Tag_showRrrorReturnImage, "callback", action });
        }
        /// <summary>
        /// 设置播放结束
        /// </summary>
        /// <param name="isPlayEnd"></param>
        private void _SetPlayEnd(bool isPlayEnd)
        {
            // The result is always marked complete, with isPlayEnd as the pass flag.
            IGameResultData resultData = new IGameResultData(true, isPlayEnd);
            resultData.completeIsHasGetPastAnim = true;
            if (initData.chord_type == ChordGameType.e2_chordWaitPlay)
            {
                // Wait-play log: per card its index, shown chord text, total recognize errors,
                // total wait time to two decimals and result type, stored at the card's index.
                SimpleJSON.JSONArray arr = new SimpleJSON.JSONArray();
                string log;
                foreach (KeyValuePair<int, ChordItemData> item in index_chordNodeDic)
                {
                    var currData = item.Value.waitPlaySingTipsData;
                    SimpleJSON.JSONObject paraDic = new SimpleJSON.JSONObject();
                    paraDic["index"] = currData.index;
                    paraDic["chord"] = item.Value.chordNameText.text;
                    paraDic["error_count"] = currData.recognizeErrorTotalCount;
                    paraDic["duration"] = currData.totalWiatTime.ToString("0.00");
                    paraDic["result_type"] = (int)currData.eResultType;
                    arr[currData.index] = paraDic;
                }
                log = arr.ToString("  ");
                resultData.study_log = log;
            }
            else if (initData.chord_type == ChordGameType.e3_chordRhythmFollow)
            {
                // Rhythm result: score, rewind log and count, per-card log, and whether to show
                // the score page.
                CalcScore(out int totalScore, out string studyData);
                var back_reason_log = GRhythmErrorReturnCheck.ResultDataLog.GetData(errorReturnLogList);
                resultData.paraDataDic["error_return_log"] = back_reason_log;
                resultData.back_count = errorReturnTotalCount;
                resultData.score = totalScore;
                resultData.study_log = studyData;
                resultData.isShowSettlementPanel = initData.is_show_score_page;
            }
            BranchIGameEnd(resultData, "");
            // The video stops after the end event has been sent.
            videoPlayer.Stop();
        }

        private void CalcScore(out int totalScore, out string studyData)
        {
            // Cards never judged or marked default-correct are skipped; every other card adds its
            // score and a log entry.
            totalScore = 0;
            int count = 0;
            int errcount = 0;
            int totalScroe = 0;
            JSONArray arr = new JSONArray();
            for (int i = 0; i < rhythmChordDataArr.Length; i++)
            {
                ChordRhythmCardData nodeData = rhythmChordDataArr[i];
                if (nodeData.userPlaySingState == EPlaySingState.e00_null || nodeData.userPlaySingState == EPlaySingState.e04_defCorrect)
                {
                    continue;
                }
                if (nodeData.userPlaySingState == EPlaySingState.e02_error)
                {
                    errcount++;
                }
                totalScroe += nodeData.score;
                JSONObject paraDic = new JSONObject();
                paraDic["index"] = nodeData.index;
                paraDic["score"] = nodeData.score;
                paraDic["chord"] = nodeData.chordItemData.name;
                arr[count] = paraDic;
                count++;
            }
            studyData = arr.ToString("  ");
            //错误退回扣分
            var errRatio = errorReturnTotalCount * 5;
            if (errRatio > 20) errRatio = 20;
            if (count != 0)
            {
                // Score = score sum * 100 / (count * 60) - penalty, in integer arithmetic: 10
                // cards at 60 with 2 rewinds give 600 * 100 / 600 - 10 = 90; with no judged card
                // the score is 0.
                totalScore = totalScroe * 100 / (count * 60) - errRatio;
            }
            else
            {
                totalScore = 0;
            }
        }
        /// <summary>
        /// 创建和弦条
        /// </summary>
        /// <param name="cardObj"></param>
        public GameObject[] changeToChordStatusMode(GameObject chordBgNodeObj)
        {
            // One bar per string along the bottom of the diagram, 26 px apart for guitar and 43
            // otherwise, starting at zero height. Bars are stored in reverse: on six strings bar 0
            // goes to slot 5, so slots follow the fret array's string order.
            GameObject[] activeArr = new GameObject[stringNum];
            int radius = isGuitar ? 26 : 43;
            for (int i = 0; i < stringNum; i++)
            {
                var obj = new GameObject("line" + i);
                var rect = obj.AddComponent<RectTransform>();
                //底部中间依次添加色条
                rect.anchorMin = Vector2.zero;
                rect.anchorMax = Vector2.zero;
                rect.pivot = new Vector2(0.5f, 0);
                rect.sizeDelta = new Vector2(4, 0);
                rect.anchoredPosition3D = new Vector3(i * radius, 0, -1);

                //绿色
                var image = obj.AddComponent<Image>();
                image.color = color_success;
                activeArr[stringNum - i - 1] = obj;
                chordBgNodeObj.addChild(obj);
            }
            return activeArr;
        }
        /// <summary>
        /// 改变和弦状态
        /// </summary>
        /// <param name="cardObj"></param>
        public void updateChordStatus(int status, GameObject[] chordStringStatusList)
        {
            // Success grows every bar to full height in 0.2 s, stopping at the first null entry.
            if (status == 1)
            {
                for (int i = 0; i < stringNum; i++)
                {
                    var obj = chordStringStatusList[i];

                    if (obj == null)
                    {
                        return;
                    }
                    obj.setVisible(true);
                    var rect = (RectTransform)obj.transform;
                    float x = chordBgHeight;
                    rect.DOSizeDelta(new Vector2(4, x), 0.2f).SetAutoKill(true);
                }
            }
            else
            {
                // Failure, per string: a fill v between 0 and 1 grows to 2 * v of full height in
                // green (0.3 gives 0.6); 1 is full green; 0 is full red, faded in and out over 0.4
                // s each; -1 stays at zero height. Growing bars shrink back over 0.3 s.
                foreach (var item in stringBackTonesDic)
                {
                    float x = 0;
                    GameObject obj = chordStringStatusList[item.Key];
                    RectTransform stringRt = obj.GetComponent<RectTransform>();
                    if (item.Value > 0 && item.Value < 1)
                    {
                        x = item.Value * 2 * chordBgHeight;
                        obj.setColor(color_green);
                    }
                    else if (item.Value == 1)
                    {
                        x = item.Value * chordBgHeight;
                        obj.setColor(color_green);
                    }
                    else if (item.Value == 0)
                    {
                        x = chordBgHeight;
                        obj.setColor(color_red);
                    }
                    if (item.Value == 0)
                    {
                        obj.setAlphaAll(0);
                        stringRt.sizeDelta = new Vector2(4, chordBgHeight);
                        obj.GetComponent<Image>().DOFade(1, 0.4f).OnComplete(() =>
                        {
                            obj.GetComponent<Image>().DOFade(0, 0.4f).OnComplete(() =>
                            {
                                stringRt.sizeDelta = new Vector2(4, 0);
                            });
                        });
                    }
                    else
                    {
                        stringRt.DOSizeDelta(new Vector2(4, x), 0.5f).OnComplete(() =>
                        {
                            stringRt.DOSizeDelta(new Vector2(4, 0), 0.3f);
                        });
                    }
                }
            }
        }
        /// <summary>
        /// 转换和弦的音高
        /// </summary>
        /// <param name="fretArr"></param>
        /// <returns></returns>
        public int[] chordFretArr2PitchArr(sbyte[] fretArr, int[] tuneArr = null)
        {
            // Without a tuning, six frets use a fixed six-entry tuning and anything else a
            // four-entry one.
            if (tuneArr == null)
            {
                if (fretArr.Length == 6)
                {
                    tuneArr = new int[] { 64, 59, 55, 50, 45, 40 };
                }
                else
                {
                    tuneArr = new int[] { 69, 64, 60, 67 };
                }
            }
            List<int> pitchArr = new List<int>();
            for (int i = 0; i < fretArr.Length; i++)
            {
                // Pitch = tuning + fret for frets of 0 or more, e.g. 55 + 2 = 57; negative frets
                // keep the tuning value.
                int fretPos = fretArr[i];
                int chordPitch = tuneArr[i];
                if (fretPos >= 0)
                {
                    chordPitch = tuneArr[i] + fretPos;
                }
                pitchArr.Add(chordPitch);
            }
            return pitchArr.ToArray();
        }

        /// <summary>
        /// 转换和弦各弦的音名
        /// </summary>
        /// <param name="fretArr"></param>
        /// <returns></returns>
        private Dictionary<int, int> chordPitchArr2TonesDic(sbyte[] fretArr)
        {
            // Uses the same tuning choice as chordFretArr2PitchArr.
            int[] tuneArr = null;
            if (tuneArr == null)
            {
                if (fretArr.Length == 6)
                {
                    tuneArr = new int[] { 64, 59, 55, 50, 45, 40 };
                }
                else
                {
                    tuneArr = new int[] { 69, 64, 60, 67 };
                }
            }
            Dictionary<int, int> tonesDic = new Dictionary<int, int>();
            for (int i = 0; i < fretArr.Length; i++)
            {
                // Pitch class = (tuning + fret) % 12, e.g. 57 gives 9; strings with a negative
                // fret get -1.
                int fretPos = fretArr[i];
                int chordPich = tuneArr[i];
                int tone = -1;
                if (fretPos >= 0)
                {
                    chordPich = tuneArr[i] + fretPos;
                    tone = chordPich % 12;
                }
                tonesDic[i] = tone;
            }
            return tonesDic;
        }
        /// <summary>
        /// 转换成吉他认得数组
        /// </summary>
        /// <param name="jsonArray"></param>
        /// <returns></returns>
        private int[] ConvertIntArr(sbyte[] jsonArray)
        {
            // Null stays null; otherwise each sbyte is widened to int at the same index.
            if (jsonArray == null)
            {
                return null;
            }
            int length = jsonArray.Length;
            int[] target = new int[length];
            for (int i = 0; i < length; ++i)
            {
                target[i] = jsonArray[i];
            }
            return target;
        }

        /// <summary>
        /// Arrays longer than stringNum are cut to their first stringNum entries; null and shorter
        /// arrays are returned unchanged.
        /// </summary>
        private T[] Test_ConvertIntArr<T>(T[] arr)
        {
            if (arr == null)
            {
                return arr;
            }

            if (arr.Length > stringNum)
            {
                T[] newArr = new T[stringNum];

                for (int i = 0; i < newArr.Length; i++)
                {
                    newArr[i] = arr[i];
                }

                return newArr;
            }
            return arr;
        }


        /// <summary>
        /// 转换成吉他认得数组
        /// </summary>
        /// <param name="jsonArray"></param>
        /// <returns></returns>
        private float[] chordFretToFloatArr(int[] jsonArray)
        {
            if (jsonArray == null)
            {
                return null;
            }
            int length = jsonArray.Length;
            float[] target = new float[length];
            for (int i = 0; i < length; ++i)
            {
                target[i] = jsonArray[i];
            }
            return target;
        }


        /// <summary>
        /// 延迟播放提示音频
        /// </summary>
        /// <param name="time"></param>
        /// <param name="url"></param>
        private void AddAudioRemind(float time, string url)
        {
            // With a non-empty URL the clip plays after the delay, under the PlayAudio timer flag,
            // unless the game has been hidden by then.
            if (url != null && !string.IsNullOrEmpty(url))
            {
                AddTimer(time, "PlayAudio", () =>
                {
                    U3dSingleton<AudioManager>.Instance.PlayUrl(url, null, null);
                });
            }
        }
        /// <summary>
        /// 开始播放Midi
        /// </summary>
        /// <param name="sec">秒为单位</param>
        private void PlayMidi(float sec)
        {
            MidiPlayer.startAtTime(sec);
        }
        /// <summary>
        /// 继续播放
        /// </summary>
        private void ContinueMidi()
        {
            MidiPlayer.start();
        }

        /// <summary>
        /// 暫停midi色琴谱的播放
        /// </summary>
        private void StopMidi()
        {
            MidiPlayer.stop();
        }
        /// <summary>
        /// 停止音频播放
        /// </summary>
        private void StopAudio()
        {
            U3dSingleton<AudioManager>.Instance.StopMp3();
        }
        /// <summary>
        /// 释放netBGT(在播拍子是有延迟需要stop暂停一下再释放BGT)
        /// </summary>
        private void FreeBGT()
        {
            // Stops MIDI before freeing it and the parsed score.
            MidiPlayer.stop();
            MidiPlayer.free();
            BGTParse.bgt_free();
        }

        #region 倒数接口
        /// <summary>
        /// 获取倒数所需数据
        /// </summary>
        /// <returns></returns>
        public Midi321CountDownData Get321Data()
        {
            // Countdown data comes from the score and track 0 without speech, and is returned only
            // in rhythm mode; other modes get null.
            Midi321CountDownData midiData = new Midi321CountDownData();
            midiData.Init(musicScoreRender, musicScoreRender.trackRenderArr[0]);
            midiData.isSpeak = false;
            if (initData.chord_type == ChordGameType.e3_chordRhythmFollow)
            {
                return midiData;
            }
            return null;
        }
        #endregion
        #region 音色接口
        /// <summary>
        /// 是否节奏关注模式
        /// </summary>
        /// <returns></returns>
        public bool IsRhythmMode()
        {
            if (initData.chord_type == ChordGameType.e3_chordRhythmFollow)
            {
                return true;
            }
            return false;
        }
        #endregion
        #endregion
        #endregion
        #region 新增参数
        /// <summary>
        /// 是否检测音准
        /// </summary>
        public bool IsAudioRecorder()
        {
            return true;
        }

        /// <summary>
        /// 是否进入调音器检测环境
        /// </summary>
        public bool IsEveryDayOnTuner()
        {
            return true;
        }
        #endregion
    }
}
