/*
 * Runs a chord-learning interaction in four modes picked by initData.chord_type: string-by-string
 * fingerboard play, fingerboard strumming, wait-play over a scrolling row of chord diagrams, and
 * beat-timed rhythm follow. _BranchSetData parses the score with GetMsData, builds the board for
 * its string count, and ChangeType turns the rendered chords into chordDataList and lays out the
 * mode. Start hands the current target to AudioLib, and the recognition callbacks advance through
 * RecognizeSuccess to the next string, chord or beat. Rhythm follow steps one beat per rhythmTime
 * in ChordFollowMove and scrolls back after too many errors in an eight-chord window. Each mode
 * finishes in _SetPlayEnd.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using BestHTTP.JSON.LitJson;
using UnityEngine;
using UnityEngine.UI;
using CSimpleJSON;
using DG.Tweening;
using U3dUtils;
using UI00;
using U3dComm;
using Common.AudioRecorder;
using CSUtils;
using com.jaltavex.BGT;
using com.jaltavex.BGT.structs;
using U3dHotfix.IGames.GRhythm1013;
using U3dHotfix.IGames.GRhythm1014;
using MidiPlayer = com.jaltavex.Midi.MidiPlayer;

namespace U3dHotfix.IGames
{
    // 和弦（4节奏）
    public class GRhythm1013_StudyChord : InteractGameBase, IAudioRecognize, Midi321CountDown
    {
        private const  string _tag = "GRhythm1013_StudyChord";
        /// <summary>
        /// Key of the delayed skip-button prompt in fingerboard-play mode. It is removed before
        /// each re-arm and on back, hide, reset and end, so at most one such prompt is pending.
        /// </summary>
        private const string DelayKey_e0_fingerboardPlay = "DelayKey_e0_fingerboardPlay";

        #region UI挂点
        private RectTransform multiScoreLayerRt;//四个模块UI
        #endregion
        #region 基础数据
        public JSONNode practiceData;

        /// <summary>
        /// Seconds without progress on the current string before fingerboard-play mode asks the
        /// manager to show the skip button. The delay is re-armed each time a new string is lit.
        /// </summary>
        private float delayTime_e0_fingerboardPlay = 15f;
        private float moveTime = 1f;
        #endregion
        #region UI

        private RectTransform fingeringRt;
        private Text chordTitleText;
        private Text operationDescribeText;
        private String operationDescribeStr;
        #region 和弦展示
        public RectTransform chordItemBgRt;
        private RectTransform fingerBgRt;

        private RectTransform fingerPlayRt;
        private RectTransform showTipChordRt;

        private RectTransform scrollPanelRt;
        private RectTransform chordContentRt;
        private RectTransform chordPlayOptionBoxRt;//底部盒子
        private RectTransform chordPlayBottomRectRt;//底部容器

        private RectTransform chordPlayDecisionLineRt;//分割线

        private Text baseFretText;
        private Image playImg;

        #endregion

        private GameObject oldChordMaskRt;
        private UnityEngine.UI.GridLayoutGroup chordContentGrid;
        private Vector3 chordItemPosition;
        private Image rootImg;
        private Image backgroundImg;
        private Image singleChordBgImg;

        private float chordEnlargeNum = 1.4f;
        private float chordNarrowNum = 1f;
        private float chordItemWidth ;
        private float chordWidth ;
        private float chordHeight ;
        private float chordBgHeight;
        private float chordEnlargeWidth = 266f;
        private float chordEnlargeHeight = 322f;
        private float chordNarrowWidth = 190f;
        private float chordNarrowHeight = 230f;
        private float chordSpacing = 94f;
        private float FINGER_DOT_WIDTH = 25f;
        private float zoomSpeed = 400f;

        /// <summary>
        /// Filled in _BranchInitUI from the FingerImg children: the first five go to
        /// fingerTextObjList and the rest to fingerObjList. showChordFingers indexes both lists by
        /// finger number.
        /// </summary>
        private List<GameObject> fingerObjList = new List<GameObject>();
        private List<GameObject> fingerTextObjList = new List<GameObject>();
        /// <summary>
        /// Parsed chords for the current mode. parseChordData drops unnamed chords, while
        /// parseChordRhythmData keeps them as empty-named placeholders so its indices follow the
        /// renderer's chord array.
        /// </summary>
        private List<ChordRhythmData> chordDataList = new List<ChordRhythmData>();
        private ChordItemData currChordData;
        /// <summary>
        /// Wait-play cards keyed by their position in chordDataList. ShowChords fills it; MoveNext,
        /// the recognition callbacks and the end-of-game log read it.
        /// </summary>
        private Dictionary<int, ChordItemData> index_chordNodeDic = new Dictionary<int, ChordItemData>();
        private bool isChordPlayPlaying = false;
        //和弦演奏
        private bool isChordPlay = false;
        /// <summary>
        /// Set while wait-play moves between chords. It blocks a second MoveNext until ChordZoom
        /// has finished enlarging the next chord.
        /// </summary>
        private bool isNextChord = false;
        private bool isEnlargeChord = false;
        private bool isNarrowChord = false;
        //指板演奏
        private RectTransform fingerBoardRt;
        private RectTransform stringPoint6Rt;
        private RectTransform stringPoint4Rt;
        private RectTransform stringRt;
        private RectTransform productLineRt;
        private RectTransform stringPointRt;//指板
        private RectTransform stringExtendRt;
        private RectTransform formItemRt;
        private RectTransform chordFingerDotRt;
        private RectTransform barreRt;
        private RectTransform arrowTipRt;
        private RectTransform strummingRt;
        private int stringNum = 6;
        private int productNum = 4;
        private int choiceCorrectNum = 0;
        /// <summary>
        /// String currently asked for in fingerboard-play mode. It counts down from stringNum, so
        /// the first string lit is stringNum - 1, and the round ends when it drops below zero.
        /// </summary>
        private int curPlayMonophonicIndex = 6;
        private float productSpace;
        private float startXOff = 0;
        private float startYOff = 0;
        private float height = 0;
        private float width = 0;
        /// <summary>
        /// Vertical gap between strings. InitUI_ukuleleGuitar recomputes it from the product line
        /// height, and it sets dot and barre y positions.
        /// </summary>
        private float stringSpace = 79f;
        private Dictionary<string, GameObject> FingerObjDic = new Dictionary<string, GameObject>();
        /// <summary>
        /// Initial local positions of each string and of its curPlay, correct, notPlay and
        /// openstringsPlay children, captured only the first time InitUI_ukuleleGuitar runs.
        /// SetChordFinger widens strings for barre chords from these values, so repeated calls do
        /// not add up.
        /// </summary>
        private Dictionary<int, Dictionary<string, Vector2>> stringsPositionDict = new Dictionary<int, Dictionary<string, Vector2>>();
        private Dictionary<int, Dictionary<string, Vector2>> stringsContentSizeDict = new Dictionary<int, Dictionary<string, Vector2>>();
        /// <summary>
        /// Stays 0 in this class, so both fingerboard modes show and test the first parsed chord.
        /// </summary>
        private int singleChordIndex = 0;
        private bool isFingerboardPlay = false;
        private bool isSureClickChoicePos = false;
        private bool isInitChordFinger = false;
        /// <summary>
        /// Set once fingerboard play has cleared every string and one forced tip voice row exists
        /// per string. The second pass over the strings then skips every tip voice.
        /// </summary>
        private bool allStringOK = false;
        /// <summary>
        /// Looping sideways tween of the arrow tip. It is completed and killed before a new one
        /// starts and when data is reset.
        /// </summary>
        private Tweener arrowTipMoveTweener = null;
        private stringLineData[] stringRtList;
        public RectTransform courseItemObj;//打击乐显示结构
        private RectTransform optionBoxRect;
        private RectTransform m_bottomRect;
        /// <summary>
        /// Per-string result of the last wait-play recognition, keyed by string index: 0 to 1 for
        /// the detected level, -1 for a muted string. Entries are overwritten but never cleared, so
        /// a key the current chord does not touch keeps its older value.
        /// </summary>
        private Dictionary<int, float> stringBackTonesDic = new Dictionary<int, float>();
        #endregion

        #region 和弦跟随（4节奏）
        private RectTransform chordFollowRt;
        private RectTransform decisionLineRt;
        private RectTransform animLineRt;
        private RectTransform moveRt;



        #region 和弦跟随UI
        private RectTransform horizontalLayerRt;

        private RectTransform stringNodeRt;
        private RectTransform contentNodeRt;
        private RectTransform cursorGameRt;
        private GameObject measureContentNodeObj;
        private GameObject beatContentNodeObj;
        private GameObject chordContentObj;

        /// <summary>
        /// X offset where the first chord or card sits, derived from the decision line in
        /// _BranchInitUI. It is the origin for card layout, subsectionWidth and scroll-back
        /// offsets.
        /// </summary>
        private float startChordOff;

        /// <summary>
        /// Width of one beat card. It is recomputed after parsing so that three chords of
        /// rhythmCount beats fill the space right of startChordOff.
        /// </summary>
        public float subsectionWidth = 146f;
        private float beatWidth;
        private float horizontalHeight;
        private float moveSpeed = 10f;
        /// <summary>
        /// Seconds per beat, 60 / tempo. ChordFollowMove reschedules itself with this interval, and
        /// resume points are beat counts multiplied by it.
        /// </summary>
        private float rhythmTime = 0f;

        /// <summary>
        /// Beats per measure, overwritten from the first measure's numerator. Every chord takes
        /// this many cards in rhythm follow.
        /// </summary>
        int rhythmCount { get; set; } = 4;//4/4
        #endregion

        #endregion

        #region 读取字典
        private static string sf2SoundPath;
        #endregion

        #region 指板和弦
        private int chordTrackIndex = -1;
        private int melodyTrackIndex = -1;
        #endregion

        private int curScoreVersion = 0;

        private bool _metronomeFlag = true;

        private bool isGameMode = false;
        private bool isCourseMode = false;

        private string curTitleStr = null;
        private string curLevelStr = null;

        private string currentBgtPath = null;         // 当前BGT路径
        private string bgt_url = null;         // 当前BGT路径

        /// <summary>
        /// Number of beat steps in rhythm follow, equal to the card count. ChordFollowMove ends the
        /// run when currChordIndex reaches it.
        /// </summary>
        private int chordCount;
        /// <summary>
        /// Card index last handed to AudioLibRhythm.Collision. RhythmRecognizeCallBack grades this
        /// card.
        /// </summary>
        private int currDistinguishChordIndex;
        /// <summary>
        /// Next beat card for ChordFollowMove. It starts at 1 and is reset to the return index
        /// after a scroll-back.
        /// </summary>
        private int currChordIndex;
        private bool isYoopuMeData;
        private bool isReturning;
        private bool isPlayMove;
        private bool isPlaying;
        private bool isEnd;
        /// <summary>
        /// True while an error scroll-back is in progress. ChordFollowMove does nothing, and no
        /// end-of-run delay is queued.
        /// </summary>
        private bool isRetreat;
        private bool isRestart;

        /// <summary>
        /// Assigned in _BranchSetData. Most methods read chord_type from it to choose their mode
        /// branch.
        /// </summary>
        private GRhythm1013_InitData initData;
        /// <summary>
        /// Beat cards for rhythm follow, one per step. They are kept between runs so that
        /// SetData_ChordRhythm can reuse existing card objects by index.
        /// </summary>
        public ChordRhythmCardData[] rhythmChordDataArr;
        internal UICompRollList rhythmRollList = new UICompRollList();
        private int currPlayIndex;
        private bool isPlayFollowRecognize;
        /// <summary>
        /// Index passed to the latest RecognizeStart. The recognition callback reports this field
        /// rather than a captured index, so a newer RecognizeStart changes which index an older
        /// callback grades.
        /// </summary>
        internal int currPalyIndex;

        /// <summary>
        /// Shared style fields read by CreatChordItem at call time. Callers assign them just before
        /// each CreatChordItem call because every diagram uses the same fields.
        /// </summary>
        public string FINGER_COLOR = null;
        public string FINGER_TEXT_COLOR = null;
        public string OOXX_COLOR = null;
        public string BORDER_COLOR = null;
        public string decisionLineColor = "9E43ED";
        public float BORDER_MARGIN_LEFT_RIGHT = 30f;
        public int  CHORD_NAME_FONT_SIZE  = 0;
        /// <summary>
        /// Per-step tip voice paths, indexed [step][type], with type 0 before play, 1 after a
        /// timeout and 2 after success. Blank entries stay null and play nothing.
        /// </summary>
        private string[][] forced_tips_voice_arr;

        /// <summary>
        /// color_def is the decision line's neutral colour; success and fail colour the line after
        /// grading. color_red and color_green mark wait-play cards and string bars.
        /// </summary>
        public static Color color_def = CColor.SetColor(Color.blue, "9E43ED");
        public static Color color_success = CColor.SetColor(Color.blue, "20D08F");
        public static Color color_fail = CColor.SetColor(Color.blue, "EE5F5F");
        private static Color color_red = CColor.SetColor(Color.green, "EE5F5F");
        private static Color color_green = CColor.SetColor(Color.green, "20D08F");

        /// <summary>
        /// Recognition window in seconds: 10 after ChangeType and 3 in rhythm follow. A timeout
        /// retry uses twice this value.
        /// </summary>
        private float recognize_delay_max_time = 5;
        /// <summary>
        /// Tip helper shared by all wait-play chords. It is reinitialised with audio in
        /// _BranchInitUI and _BranchSetData and is given this game before use.
        /// </summary>
        private U3dHotfix.IGames.GRhythm1014.WaitPlaySingTips m_waitPlaySingTips = new U3dHotfix.IGames.GRhythm1014.WaitPlaySingTips();
        /// <summary>
        /// Set in ChangeType to floor(8 × error_back_ratio). For example, 0.25 gives 2, so two
        /// wrong cards in one eight-chord window start a scroll-back.
        /// </summary>
        private  int errorReturnCount = 0;//退回触发总界定值
        private  int errorReturnTotalCount = 0;//跟弹模式　总共退回次数
        private  int errorReturnRepeatCount = 0;//跟弹模式  过了某个地方后　接着退回多少次
        /// <summary>
        /// One entry per scroll-back, holding its card range and chord-point scores. It is cleared
        /// in _BranchSetData and sent with the rhythm-follow result.
        /// </summary>
        private List<ErrorReturnData> errorReturnLogList = new List<ErrorReturnData>();
        /// <summary>
        /// Latched after a successful recognition, and when MoveNext starts, so that late callbacks
        /// for the same target are ignored. RecognizeStart clears it.
        /// </summary>
        private bool isRecognizeEnd;

        /// <summary>
        /// Wait-play position in chordDataList. It starts at -1 so the first MoveNext advances to
        /// 0, and it equals the chord count once every chord is done.
        /// </summary>
        private int currCheckIndex { get; set; }
        /// <summary>
        /// True when the parsed score has more than five strings. It selects background colours,
        /// open-string finger arrays and diagram margins.
        /// </summary>
        public bool isGuitar { get; private set; }

        #region MS数据
        private MusicScoreRender musicScoreRender;
        /*wait play mode data*/
        private ChordRender[] _chordData;
        /*free play and rhythm follow mode data*/
        private BeatRender[] beatRenderArr;

        private BgtInfor _bgtInfor;
        /// <summary>
        /// _dealMSStr fills both arrays with the renderer index and pointer of each sliced score
        /// segment, one entry per segment of the MS string.
        /// </summary>
        private int[] _msRenderIndexArr;
        private IntPtr[] _msRenderPtrArr;//bgt数据
        #endregion

        public override IGInitData GetNewInitData()
        {
            return new GRhythm1013_InitData();
        }
        public override IGPlayData GetNewPlayData()
        {
            return null;
        }

        /// <summary>
        /// Answers manager events. In wait-play mode, a jump-next request either closes the current
        /// chord as failed through MoveNext(true) or, once every chord is passed, ends the game. A
        /// query for the top skip button is answered by writing is_skip into the returned
        /// dictionary. A null dictionary is replaced, so the caller always gets one back.
        /// </summary>
        public override Dictionary<string, object> BranchSendEvent(string eventName, Dictionary<string, object> paraDic)
        {
            if (paraDic == null)
            {
                paraDic = new Dictionary<string, object>();
            }

            switch (eventName)
            {
                case "tag_iGame_jumpNext":
                    {
                        // 等待演奏
                        if (initData.chord_type == ChordGameType.e2_chordWaitPlay)
                        {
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
                    }
                case "tag_getIsShowSkipTopBtn":
                    {

                        paraDic["tag_getIsShowSkipTopBtn"]= initData.is_skip;
                        break;
                    }
            }
            return paraDic;
        }

        /// <summary>
        /// Binds UI nodes, splits the finger images, picks the SoundFont path and prepares the
        /// rhythm roll list and the wait-tip helper. GetMsData and _dealMSStr compute
        /// subsectionWidth from the startChordOff set here, so this must run before data is set.
        /// </summary>
        protected override void _BranchInitUI(string callLog="")
        {
            multiScoreLayerRt = root.GetControl<RectTransform>("MultiScoreLayer", false);
            rootImg = root.GetControl<Image>("", false);
            chordTitleText = root.GetControl<Text>("Fingerboard/OperationDescribe/ChordTitle", false);
            operationDescribeText = root.GetControl<Text>("Fingerboard/OperationDescribe", false);

            scrollPanelRt = root.GetControl<RectTransform>("ScrollPanel", false);
            chordPlayDecisionLineRt = scrollPanelRt.GetControl<RectTransform>("DecisionLine", false);
            chordContentRt = scrollPanelRt.GetControl<RectTransform>("Viewport/Content", false);
            chordItemBgRt = chordContentRt.GetControl<RectTransform>("ChordNodeBg", false);
            chordContentGrid = chordContentRt.GetControl<GridLayoutGroup>("", false);
            chordItemBgRt.gameObject.SetActive(false);

            fingeringRt = root.GetControl<RectTransform>("Fingering", false);

            fingerPlayRt = fingeringRt.GetControl<RectTransform>("Play", false);
            playImg = fingerPlayRt.GetControl<Image>("PlayImg", false);
            showTipChordRt = fingerPlayRt.GetControl<RectTransform>("ChordNodeItem", false);

            fingerBgRt = root.GetControl<RectTransform>("FingerImg", false);
            fingerBoardRt = root.GetControl<RectTransform>("Fingerboard", false);
            stringPoint6Rt = fingerBoardRt.GetControl<RectTransform>("StringPoint6", false);
            stringPoint4Rt = fingerBoardRt.GetControl<RectTransform>("StringPoint4", false);

            chordFollowRt = root.GetControl<RectTransform>("ChordFollow", false);
            decisionLineRt = chordFollowRt.GetControl<RectTransform>("DecisionLine", false);
            animLineRt = decisionLineRt.GetControl<RectTransform>("Anim", false);
            moveRt = chordFollowRt.GetControl<RectTransform>("Move", false);
            optionBoxRect = moveRt.GetControl<RectTransform>("optionBox", false);
            m_bottomRect = optionBoxRect.GetControl<RectTransform>("courseList", false);
            courseItemObj = m_bottomRect.GetControl<RectTransform>("ChordPointItem", false);
            singleChordBgImg = root.GetControl<Image>("single_chord_bg", false);

            courseItemObj.gameObject.SetActive(false);

            // FingerImg children 0 to 4 become finger labels and the rest finger images. The split
            // depends only on child order in the prefab.
            for (int i = 0; i < fingerBgRt.childCount; i++)
            {
                if (i < 5)
                {
                    fingerTextObjList.Add(fingerBgRt.GetChild(i).gameObject);
                }
                else
                {
                    fingerObjList.Add(fingerBgRt.GetChild(i).gameObject);
                }
            }

            #region MidiSF2字典
            // On Android the SoundFont path points into persistentDataPath; elsewhere it points
            // into StreamingAssets. MidiPlayer.createWithMSRender receives this path.
            if (Application.platform == RuntimePlatform.Android)
            {
                sf2SoundPath = Application.persistentDataPath + "/default.sf2";
            }
            else
            {
                sf2SoundPath = Application.streamingAssetsPath + "/MIDI/default.sf2";
            }
            #endregion

            //和弦跟随UI
            PanelExtends.setPositionX(decisionLineRt.gameObject, chordFollowRt.rect.width / 4);
            PanelExtends.setPositionX(chordPlayDecisionLineRt.gameObject, chordFollowRt.rect.width / 4);
            // Distance of the decision line from the left edge. For example, a width of 1600
            // places the line at local x 400, giving 1600 / 2 - 400 = 400.
            startChordOff = chordFollowRt.rect.width / 2 - System.Math.Abs(decisionLineRt.localPosition.x);
            // Horizontal roll list whose cards sit under m_bottomRect. Rhythm follow scrolls by
            // moving m_bottomRect.
            var param = rhythmRollList.paramer;
            param.isHorizontal = true;
            param.m_optionBox = optionBoxRect;
            param.m_bottom = m_bottomRect;
            rhythmRollList.Init();

            // Default tip audio. _BranchSetData reinitialises the helper for each exercise with
            // configured or bundled clips.
            var param1 = new U3dHotfix.IGames.GRhythm1014.WaitPlaySingTips.CParameter();
            param1.rootRt = rootRt;
            param1.audio_recognizeError = MainAssetsManager.Load<AudioClip>($"MusicInteract/Games/Common/Media/Audio/ChordErrorTips.mp3");
            param1.audio_openTuner = MainAssetsManager.Load<AudioClip>($"MusicInteract/Games/Common/Media/Audio/TunerErrorTips.mp3");
            m_waitPlaySingTips.Init(param1);

        }

        /// <summary>
        /// Resets per-exercise state, reads the init data, loads the score and rebuilds the mode
        /// UI. Order matters: GetMsData sets stringNum and isGuitar, InitUI_ukuleleGuitar needs
        /// them to pick the four- or six-string board, and ChangeType needs the parsed chords plus
        /// the board nodes and backgroundImg that call assigns.
        /// </summary>
        protected override void _BranchSetData(IGInitData para, string callLog="")
        {
            // Drops any skip-button delay left from an earlier exercise so it cannot fire during
            // this one.
            U3dUtils.CDelay.RemoveDelay(DelayKey_e0_fingerboardPlay);
            stringPoint6Rt.gameObject.SetActive(false);
            stringPoint4Rt.gameObject.SetActive(false);
            
            index_chordNodeDic.Clear();
            errorReturnLogList.Clear();
            isRetreat = false;

            initData = para as GRhythm1013_InitData;

            if (initData.isLevelTest)
            {
                initData.isShowPlayManageClickView = false;
            }

            if (!string.IsNullOrEmpty(initData.bgt_mp3_url))
            {
                UnityEngine.Debug.LogError("initData.bgt_mp3_url= " + initData.bgt_mp3_url);
            }

            // Custom exercises that have start text show it in place of the chord title.
            // Non-custom ones hide both texts.
            if (initData.is_customization == 1)
            {
                if (!string.IsNullOrEmpty(initData.tipsText_start))
                {
                    operationDescribeText.text = initData.tipsText_start;
                    chordTitleText.gameObject.SetActive(false);
                }
            }
            else
            {
                chordTitleText.gameObject.SetActive(false);
                operationDescribeText.gameObject.SetActive(false);
            }

            forced_tips_voice_arr = null;
            allStringOK = false;
            // Copies the tip voice table, trimming each entry and turning URLs into local paths.
            // Blank entries stay null, which checkAudioIfHasForcedTipsVoice treats as no voice.
            if (initData.forced_tips_voice_arr != null && initData.forced_tips_voice_arr.Length > 0)
            {
                int count_1 = initData.forced_tips_voice_arr.Length;
                forced_tips_voice_arr = new string[count_1][];
                for (int i = 0; i < count_1; i++)
                {
                    int count_2 = initData.forced_tips_voice_arr[i].Length;
                    forced_tips_voice_arr[i] = new string[count_2];
                    for (int j = 0; j < count_2; j++)
                    {
                        string value = initData.forced_tips_voice_arr[i][j].Trim();
                        if (!string.IsNullOrEmpty(value))
                        {
                            forced_tips_voice_arr[i][j] = CUrlPathUtil.URLToPath(value);
                        }
                    }
                }
            }

            PlayData.Instance.bgt_src = initData.ms_url;

            // Voice guide rules shorter than 11 characters are ignored.
            if (!string.IsNullOrEmpty(initData.rule) && initData.rule.Length > 10)
            {
                VoiceGuideManager.InitData(initData.rule, VoiceGuideEventCallback);
            }

            // Moves both decision lines to startChordOff, replacing the quarter-width position set
            // in _BranchInitUI.
            PanelExtends.setPositionX(decisionLineRt.gameObject, startChordOff);
            PanelExtends.setPositionX(chordPlayDecisionLineRt.gameObject, startChordOff);
            // Configured error voices replace the defaults. Entry 0 is the recognition error voice
            // and entry 1, when present, the tuner voice; otherwise bundled clips are loaded.
            if (initData.error_wait_voice_arr!=null && initData.error_wait_voice_arr.Length > 0)
            {
                var param1 = new U3dHotfix.IGames.GRhythm1014.WaitPlaySingTips.CParameter();
                param1.rootRt = rootRt;
                param1.audio_recognizeErrorMp3 = CUrlPathUtil.URLToPath(initData.error_wait_voice_arr[0]);//默认 ChordErrorTips.mp3
                if (initData.error_wait_voice_arr.Length > 1)
                {
                    param1.audio_openTunerMp3 = CUrlPathUtil.URLToPath(initData.error_wait_voice_arr[1]);//默认 TunerErrorTips.mp3
                }
                else
                {
                    param1.audio_openTuner = MainAssetsManager.Load<AudioClip>($"MusicInteract/Games/Common/Media/Audio/TunerErrorTips.mp3");
                }
             
                m_waitPlaySingTips.Init(param1);
            }
            else
            {
                var param1 = new U3dHotfix.IGames.GRhythm1014.WaitPlaySingTips.CParameter();
                param1.rootRt = rootRt;
                param1.audio_recognizeError = MainAssetsManager.Load<AudioClip>($"MusicInteract/Games/Common/Media/Audio/PlaySingErrorTips.mp3");
                param1.audio_openTuner = MainAssetsManager.Load<AudioClip>($"MusicInteract/Games/Common/Media/Audio/TunerErrorTips.mp3");
                m_waitPlaySingTips.Init(param1);
            }


            errorReturnTotalCount = 0;

            // Finishes and kills the arrow tween so it does not keep moving into the new exercise.
            if (arrowTipMoveTweener != null)
            {
                TweenExtensions.Complete(arrowTipMoveTweener);
                TweenExtensions.Kill(arrowTipMoveTweener);
                arrowTipMoveTweener = null;
            }

            m_waitPlaySingTips.para.iGame = this;
            // 所有的实例初始化之前，先获取music数据

            /**************主旋律*****************/
            GetMsData();

            // 初始化ukulele的问题
            InitUI_ukuleleGuitar();

            // The background colour depends on isGuitar, which GetMsData has just set.
            var bgColor = IGameTools.GetBgColor(isGuitar);
            ChangeType();
            backgroundImg.color = bgColor;
            rootImg.color = bgColor;

            // Rhythm follow uses the rhythm recognizer and every other mode the single-chord
            // recognizer. MIDI and track speeds are reset to 1 for both.
            if (initData.chord_type == ChordGameType.e3_chordRhythmFollow)
            {
                AudioLib.InitRhythm();
            }
            else
            {
                AudioLib.InitSinglehord();
            }
            MidiPlayer.setSpeed(1);
            com.jaltavex.Audio.AudioProcess.setTrackSpeed(1);

            CLog.i(_tag, "收到....JSONNode数据.........");
        }
        #region UI

        /// <summary>
        /// Binds the four- or six-string board named by stringNum and builds one stringLineData per
        /// string child. stringSpace is the product line height over the gaps between strings: a
        /// height of 395 with six strings gives 79, and four strings take 8 off. productSpace
        /// splits the first string's width into productNum fret columns.
        /// </summary>
        private void InitUI_ukuleleGuitar()
        {
            stringPointRt = fingerBoardRt.GetControl<RectTransform>($"StringPoint{stringNum}", false);
            stringRt = stringPointRt.GetControl<RectTransform>("String", false);
            stringExtendRt = stringPointRt.GetControl<RectTransform>("stringExtend", false);
            productLineRt = stringPointRt.GetControl<RectTransform>("ProductLine", false);
            formItemRt = stringPointRt.GetControl<RectTransform>("FormItem", false);
            chordFingerDotRt = stringPointRt.GetControl<RectTransform>("Dot", false);
            barreRt = stringPointRt.GetControl<RectTransform>("Barre", false);
            arrowTipRt = stringPointRt.GetControl<RectTransform>("ArrowTip", false);
            strummingRt = stringPointRt.GetControl<RectTransform>("strumming", false);
            backgroundImg = stringPointRt.GetControl<Image>("background", false);
            baseFretText = stringPointRt.gameObject.getChildByName("BaseFret").GetComponent<Text>();
            // The board prefab is expected to hold stringNum string children and matching
            // stringExtend children, read in the same order.
            stringRtList = new stringLineData[stringNum];

            for (int i = 0; i < stringRt.childCount; i++)
            {
                var stringItem = new stringLineData();
                stringItem.stringObj = stringRt.GetChild(i).gameObject;
                stringItem.obliqueStringObj = stringExtendRt.GetChild(i).gameObject;
                stringItem.curPlayObj = stringItem.stringObj.getChildByName("curPlay");
                stringItem.correctObj = stringItem.stringObj.getChildByName("correct");
                stringItem.notPlayObj = stringItem.stringObj.getChildByName("notPlay");
                stringItem.openstringsPlayObj = stringItem.stringObj.getChildByName("openstringsPlay");
                stringRtList[i] = stringItem;
            }

            for (int i = 0; i < stringRtList.Length; i++)
            {
                var item = stringRtList[i];
                item.obliqueStringObj.SetActive(true);
                item.stringObj.SetActive(true);
            }
            // Captured once per instance. The barre layout in SetChordFinger computes from these
            // values.
            if (stringsPositionDict.Count == 0)
            {
                for (int i = 0; i < stringRt.gameObject.getChildrenCount(); i++)
                {
                    GameObject child = stringRt.gameObject.getChildren()[i];
                    GameObject curPlay = child.getChildByName("curPlay");
                    GameObject correct = child.getChildByName("correct");
                    GameObject notPlay = child.getChildByName("notPlay");
                    GameObject openStringsPlay = child.getChildByName("openstringsPlay");

                    Dictionary<string, Vector2> positionDic = new Dictionary<string, Vector2>();
                    Dictionary<string, Vector2> contentSizeDic = new Dictionary<string, Vector2>();

                    positionDic[child.name] = child.getPosition();
                    positionDic[curPlay.name] = curPlay.getPosition();
                    positionDic[correct.name] = correct.getPosition();
                    positionDic[notPlay.name] = notPlay.getPosition();
                    positionDic[openStringsPlay.name] = openStringsPlay.getPosition();

                    contentSizeDic[child.name] = child.getContentRectSize();
                    contentSizeDic[curPlay.name] = curPlay.getContentRectSize();
                    contentSizeDic[correct.name] = correct.getContentRectSize();
                    contentSizeDic[notPlay.name] = notPlay.getContentRectSize();
                    contentSizeDic[openStringsPlay.name] = openStringsPlay.getContentRectSize();

                    stringsPositionDict[i] = positionDic;
                    stringsContentSizeDict[i] = contentSizeDic;
                }
            }

            stringPointRt.gameObject.SetActive(true);
            height = productLineRt.rect.height;
            width = stringsContentSizeDict[0][stringRtList[0].stringObj.name].x;
            startXOff = productLineRt.localPosition.x;
            startYOff = formItemRt.localPosition.y;
            stringSpace = height / (stringNum - 1);

            if (stringNum == 4)
            {
                stringSpace = stringSpace - 8;
            }

            productSpace = width / productNum;
            formItemRt.gameObject.setContentSizeX(productSpace);
            formItemRt.gameObject.setPositionX(startXOff);
        }

        /// <summary>
        /// 设置是否自动演奏
        /// </summary>
        protected override void _BranchSetIsPlay(bool isPlay, IGPlayData para, string callLog="")
        {
            // Without init data nothing is set up, so play and pause requests before
            // _BranchSetData are ignored.
            if (initData == null)
            {
                return;
            }

            //和弦等待演奏前的配置
            if (initData.chord_type == ChordGameType.e2_chordWaitPlay)
            {
                AudioLib.StartRecognize(null, null, 0.1f, null, (EAuidoJudgeType result, float[][] dataArr, int tonesRepeatCount) => {
                }, true);
            }

            // In rhythm follow, only play is forwarded to AudioLib. Pausing in that mode stops the
            // beat timer and the backing mp3 instead.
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
                // 显示 不会 按钮
                if (initData.show_notyet_button)
                {
                    BranchSendEventToManageObj(new object[] {
                "tag_setIsShowFailedToLearnBtn",
                    "isShow",true,
                     "showText","还不会"
                            });
                }

                UserNoOperationTips(true);
                if (initData.chord_type == ChordGameType.e3_chordRhythmFollow)
                {
                    // Resumes the beat timer unless the run has already ended. The backing mp3
                    // starts only at the start of a run, where currChordIndex is 1.
                    if (!isEnd)
                    {
                        isPlayMove = true;
                        if (currChordIndex == 1)
                        {
                            if (isPlayMove && !string.IsNullOrEmpty(initData.bgt_mp3_url))
                            {
                                var path = CUrlPathUtil.URLToPath(initData.bgt_mp3_url);

                                AudioManager.Instance.PlayUrl(path, null, null);
                            }
                        }

                        // The first move waits one beat. ChordFollowMove then reschedules itself
                        // under the same MoveTime key, which the pause branch removes.
                        AddTimer(rhythmTime, "MoveTime", () =>
                        {
                            if (isPlayMove)
                            {
                                ChordFollowMove();
                            }
                        });
                    }
                }
                else if (initData.chord_type == ChordGameType.e0_fingerboardPlay)
                {
                    // Fingerboard play only re-enables the R-key shortcut here. Recognition for
                    // the lit string is started by Start below.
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
                // Non-wait modes start recognition at currPlayIndex and resume the score at the
                // current beat. For example, currChordIndex 5 at tempo 120 (rhythmTime 0.5) gives
                // (5 - 1) × 0.5 = 2 s.
                if (initData.chord_type != ChordGameType.e2_chordWaitPlay)
                {
                    Start(currPlayIndex);
                    if (isPlaying)
                    {

                        var playTime = (currChordIndex - 1) * rhythmTime;
                        PlayMidi(playTime);

                    }
                    else
                    {
                        PlayMidi(0);
                        PlayAnim();
                    }
                }
                isChordPlayPlaying = true;
                isPlaying = true;

            }
            else
            {
                // Pausing rhythm follow stops ChordFollowMove and its pending beat. Pausing
                // wait-play clears isChordPlay, so a finishing ChordZoom no longer releases
                // isNextChord. Every mode then drops the R shortcut and recognition.
                if (initData.chord_type == ChordGameType.e3_chordRhythmFollow)
                {
                    isPlayMove = false;

                    DelayTimer("MoveTime");

                    if (!string.IsNullOrEmpty(initData.bgt_mp3_url))
                    {
                        AudioManager.Instance.StopMp3();
                    }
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

        protected override float __updataInternalTime
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Per-frame work. W, R and T are keyboard shortcuts that advance wait-play, pass the
        /// current fingerboard string, or pass strumming. Rhythm follow refreshes its roll list.
        /// While wait-play runs, the current chord's wait times grow by deltaTime so the tip helper
        /// can decide when to offer skip.
        /// </summary>
        protected override void _BranchUpdate(float deltaTime, string callLog="")
        {
            if (Input.GetKeyDown(KeyCode.W))
            {
                if (initData.chord_type == ChordGameType.e2_chordWaitPlay)
                {
                    MoveNext(false);
                }
            }

            if (initData.chord_type == ChordGameType.e3_chordRhythmFollow)
            {
                rhythmRollList.UpdateCard();
            }

            if (initData.chord_type == ChordGameType.e0_fingerboardPlay && isFingerboardPlay)
            {
                // Clearing isFingerboardPlay stops R from passing the next string until the arrow
                // tween in LightingCurString sets it again.
                if (Input.GetKeyDown(KeyCode.R))
                {
                    isFingerboardPlay = false;
                    ShowNextCurPlayString();
                }
            }

            if (initData.chord_type == ChordGameType.e1_fingerboardStrumming)
            {
                if (Input.GetKeyDown(KeyCode.T))
                {
                    SetStringLineChlidShowHide(true);
                    AddTimer(0.5f, "next", () =>
                    {
                        _SetPlayEnd(true);
                    });
                }
            }

            //和弦等待演奏
            if (currIsPlay)
            {
                if (initData.chord_type == ChordGameType.e2_chordWaitPlay)
                {
                    if (this.currChordData != null)
                    {
                        var para = this.currChordData.waitPlaySingTipsData;
                        para.currWiatTime += deltaTime;
                        para.totalWiatTime += deltaTime;
                        para.iGame = this;

                        m_waitPlaySingTips.CheckWaitTimeIsShowSkipBtn(para, false, currChordData._index);
                    }
                }
            }
        }

        /// <summary>
        /// Arms or cancels a named delay of timeoutShowSkipBtnTime seconds tied to rootRt. Callers
        /// re-arm it on play, at each Start and after each success.
        /// </summary>
        private void UserNoOperationTips(bool isStart = true)
        {
            var gameName = "1013_UserNoOperationTips";
            if (isStart)
            {
                U3dUtils.CDelay.Delay(initData.timeoutShowSkipBtnTime, false, gameName).SetCallGo(rootRt).onCallback = (U3dUtils.CDelay delay) =>
                {
                };
            }
            else
            {
                U3dUtils.CDelay.RemoveDelay(gameName);
            }
        }

        /// <summary>
        /// Going back cancels the skip delay, stops recognition audio and drops the idle delay.
        /// </summary>
        protected override void _BranchBack(string callLog="")
        {
            U3dUtils.CDelay.RemoveDelay(DelayKey_e0_fingerboardPlay);
            AudioLib.Stop();
            UserNoOperationTips(false);
        }

        /// <summary>
        /// 解决 关闭互动  播放和暂停重置音乐不同步问题
        /// </summary>
        protected override void _BranchSetIsShow(bool isShow, string callLog="")
        {
            // Showing again while isRestart is set only clears the flag. Any other call, including
            // a show while the flag is clear, sets isRestart and stops ChordFollowMove from
            // moving.
            if (isShow && isRestart)
            {
                if (isRestart)
                {
                    isRestart = false;
                }
            }
            else
            {
                isRestart = true;
                isPlayMove = false;
            }

            // Hiding cancels recognition, audio, the wait-tip timer and the skip delay. Showing
            // only clears the skip delay.
            if (!isShow)
            {
                RecognizeCancel();
                AudioLib.Stop();
                U3dHotfix.IGames.GRhythm1014.WaitPlaySingTips.RemoveCheckWaitTimeIsShowSkipBtn(this);
                U3dUtils.CDelay.RemoveDelay(DelayKey_e0_fingerboardPlay);
            }
            else
            {
                U3dUtils.CDelay.RemoveDelay(DelayKey_e0_fingerboardPlay);
            }
        }
        #endregion

        /// <summary>
        /// Only Opern_Start is forwarded, to the count-down part of the manager button; the other
        /// event types are accepted and ignored.
        /// </summary>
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
                case VoiceGuideManager.VoiceGuideEventType.Opern_Start:
                    PartIGameBtn.GetPartIGameBtn().startCountDownPart.voiceGuideEventCallback(model);
                    break;
            }
        }

        /// <summary>
        /// 和弦错误提示语音播放完毕才可以演奏
        /// </summary>
        private bool checkAudioIfHasForcedTipsVoice(int beatIndex, int type, Action endAudioAction)
        {
            // Plays tip voice [beatIndex][type], runs endAudioAction when the voice ends, and
            // returns true. With no voice it runs endAudioAction at once and returns false.
            // Fingerboard callers pass the reversed string index, so on a guitar string 5 uses row
            // 0. After allStringOK is set, fingerboard play skips every voice.
            int index = beatIndex;

            if (initData.chord_type == ChordGameType.e0_fingerboardPlay)
            {
                if (allStringOK)
                {
                    // 弦全部弹对时，不播放语音提示和动画
                    endAudioAction();
                    return false;
                }
            }

            if (forced_tips_voice_arr != null && forced_tips_voice_arr.Length > index && !string.IsNullOrEmpty(forced_tips_voice_arr[index][type]))
            {

                /// 0: 演奏文本，1: 错误文本，2: 正确文本
                AudioManager.Instance.PlayMp3(forced_tips_voice_arr[index][type], null, (EAudioEndType a) =>
                {
                    endAudioAction();
                }, 1);
                return true;
            }
            else
            {
                endAudioAction();
                return false;
            }


        }

        #region 一键启动状态 计时器

        ///<summary>
        /// 添加计时器
        /// time:执行时间
        /// flag:标识
        /// action:计时器执行后要回调的方法
        /// isloop:为true 数据会重新计时
        /// </summary>
        private void AddTimer(float time, string flag, Action action, bool isloop = false)
        {
            // The callback removes its own key before acting, so the action can add the same flag
            // again, as ChordFollowMove does. It does nothing once rootRt is gone or inactive.
            U3dUtils.CDelay.Wait(time,flag,isloop).onCallback=((U3dUtils.CDelay a) => {
                U3dUtils.CDelay.RemoveDelay(flag);
                if (rootRt == null || !rootRt.gameObject.activeInHierarchy)
                    return;
                action?.Invoke();
            });

        }

        /// <summary>
        /// 删除计时器
        /// </summary>
        /// <param name="flag">标识</param>
        private void DelayTimer(string flag)
        {
            U3dUtils.CDelay.RemoveDelay(flag);
        }

        #endregion

        /// <summary>
        /// Rebuilds the UI for initData.chord_type. It first hides every panel, parses _chordData
        /// into chordDataList and cancels recognition; each case then shows its panels and sets the
        /// start point. Fingerboard play begins at stringNum, which ShowNextCurPlayString lowers to
        /// the top string. Wait-play starts at -1 and enters the first chord after 1 s. Rhythm
        /// follow reparses with placeholders and builds one card per beat.
        /// </summary>
        private void ChangeType()
        {
            StopAudio();
            fingerBoardRt.gameObject.SetActive(false);
            scrollPanelRt.gameObject.SetActive(false);
            chordFollowRt.gameObject.SetActive(false);
            fingeringRt.gameObject.SetActive(true);
            fingerBgRt.gameObject.SetActive(true);
            // Centres the finger image beside the fingering panel. The wait-play case later moves
            // it to 119.
            fingerBgRt.gameObject.setPositionX(multiScoreLayerRt.rect.width / 2 - Mathf.Abs(fingeringRt.localPosition.x));
            parseChordData(_chordData);
            currPlayIndex = 0;

            RecognizeCancel();

            recognize_delay_max_time = 10f;

            if (!string.IsNullOrEmpty(initData.play_url))
            {
                ImageLoader.Instance.LoadImage(initData.play_url, playImg, false,null,true);
            }

            switch (initData.chord_type)
            {
                case ChordGameType.e0_fingerboardPlay:
                    {
                        curPlayMonophonicIndex = stringNum;

                        ShowFingerboardChord();
                        arrowTipRt.gameObject.SetActive(true);
                        strummingRt.gameObject.SetActive(false);
                        fingerPlayRt.gameObject.SetActive(true);
                        arrowTipRt.gameObject.setPositionX(stringRt.gameObject.getPosition().x + stringRt.sizeDelta.x / 2 + arrowTipRt.sizeDelta.x);
                        ShowNextCurPlayString();
                        U3dUtils.CDelay.RemoveDelay(DelayKey_e0_fingerboardPlay);
                        U3dUtils.CDelay.Delay(delayTime_e0_fingerboardPlay, false, DelayKey_e0_fingerboardPlay).onCallback = (U3dUtils.CDelay delay) =>
                        {
                            BranchSendEventToManageObj(new object[] {
                        "tag_setIsShowSkipBtn",
                            "isShow",true,
                             "callLog","跳过互动",
                            "showText","跳过整条练习"
                            });
                        };
                        // Later Start calls resume on this string, which ShowNextCurPlayString has
                        // just lit.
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
                        scrollPanelRt.gameObject.SetActive(true);
                        fingerPlayRt.gameObject.SetActive(false);
                        fingerBgRt.gameObject.setPositionX(119);
                        currCheckIndex = -1;
                        ShowChords();
                        operationDescribeStr = "按下并演奏和弦，点亮每一个和弦图";
                        U3dUtils.CDelay.Delay(1f, false).SetCallGo(rootRt).onCallback = (delay1) =>
                        {
                            // Turning off the GridLayoutGroup stops Unity's layout from
                            // repositioning the cards once ChordZoom starts scrolling.
                            chordContentGrid.enabled = false;
                            isChordPlay = true;
                            isNextChord = false;
                            if (rootRt == null || !rootRt.gameObject.activeInHierarchy)
                                return;
                            MoveNext();
                        };

                        break;
                    }
                case ChordGameType.e3_chordRhythmFollow:
                    {
                        // With a ratio under 0.125 the threshold is 0, and a single wrong card in
                        // a window is then enough to scroll back.
                        errorReturnCount = Mathf.FloorToInt(8 * initData.error_back_ratio);
                        parseChordRhythmData(_chordData);
                        // One card per beat, but the last chord keeps only its first beat. For
                        // example, 5 chords in 4/4 give 5 × 4 - 3 = 17 steps.
                        chordCount = (chordDataList.Count * rhythmCount) - (rhythmCount - 1);
                        recognize_delay_max_time = 3f;
                        currDistinguishChordIndex = 0;
                        currChordIndex = 1;
                        isEnd = false;
                        isPlayFollowRecognize = false;

                        // Rhythm follow always runs with the 3-2-1 count-down.
                        initData.isHasCountDown = true;
                        fingerBgRt.gameObject.SetActive(false);
                        fingeringRt.gameObject.SetActive(false);
                        chordFollowRt.gameObject.SetActive(true);
                        m_bottomRect.gameObject.setPositionX(0);
                        ClickMetronomeBtn(true);
                        SetData_ChordRhythm();
                        ClearChordItemState();
                        _CurrBeatPlayCalc(currChordIndex);
                    }
                    break;
            }
        }

        #region 演奏
        /// <summary>
        /// 开始演奏
        /// </summary>
        private void Start(int palyIndex)
        {
            // Does nothing unless the game is playing. Rhythm follow hands the whole beat list to
            // the rhythm recognizer. Other modes play the type-0 tip voice first and only then
            // begin recognizing the target, so recognition never overlaps that voice.
            if (!currIsPlay)
            {
                return;
            }

            UserNoOperationTips(true);
            currPlayIndex = palyIndex;

            if (initData.chord_type == ChordGameType.e3_chordRhythmFollow)
            {
                StartRhythmRecognize();  //开始演奏
            }
            else
            {
                int index = palyIndex;
                if (initData.chord_type == ChordGameType.e0_fingerboardPlay)
                {
                    // Fingerboard play counts strings downward, so on a guitar palyIndex 5 maps to
                    // voice row 6 - 5 - 1 = 0.
                    index = stringNum - index - 1;
                }
               
                checkAudioIfHasForcedTipsVoice(index, 0, () =>
                {
                    //开始演奏前播放语音后开始
                    RecognizeStart(palyIndex, recognize_delay_max_time);
                });

            }
        }

        /// <summary>
        /// 演奏算法的初始化
        /// </summary>
        private void StartRhythmRecognize()
        {
            /// 过滤出和弦的音符集
            BeatRender[] noMarkBeatRenderArr = new BeatRender[_chordData.Length];
            // Compacts the beats that carry a chord mark into an array sized by the chord count.
            // If the first beat has no mark it stays in slot 0 and marked beats fill from slot 1;
            // otherwise they fill from slot 0. Each copied beat's beatRenderIndex is set to its
            // new slot.
            int beatFirstIndex = 1;
            if (beatRenderArr[0].markName == null)
            {
                noMarkBeatRenderArr[0] = beatRenderArr[0];
            }
            else
            {
                beatFirstIndex = 0;
            }
            for (int i = 0; i < beatRenderArr.Length; i++)
            {
                var val = beatRenderArr[i];

                if (val.markName != null)
                {
                    noMarkBeatRenderArr[beatFirstIndex] = val;
                    noMarkBeatRenderArr[beatFirstIndex].beatRenderIndex = beatFirstIndex;
                    beatFirstIndex++;
                }
            }

            // Recognition uses track 0 and its string count, and results return through
            // RhythmRecognizeCallBack.
            AudioLibRhythm.startAudioProcess(noMarkBeatRenderArr, musicScoreRender.trackRenderArr[0], musicScoreRender.trackRenderArr[0].stringNum, false, false, new OnRecognizeCallback(RhythmRecognizeCallBack));
        }

        /// <summary>
        /// 开始识别
        /// </summary>
        private void RecognizeStart(int palyIndex, float recognize_delay_max_time)
        {
            // Builds the recognition target. Fingerboard play tests one pitch,
            // monophonicPitchArr[palyIndex], and highlights the pitches that follow: with six
            // pitches and palyIndex 3, highlightArray holds entries 4 and 5. Other modes test the
            // whole chord and flag all-open chords. An index past the list leaves both arrays
            // empty.
            currPalyIndex = palyIndex;
            ChordRhythmData chordNodeInfor = null;
            int[] indexArray = new int[0];
            int[] highlightArray = new int[0];
            bool isCheckOpenString = false;
            int[] mustHaveToneIndexArr = null;

            if (initData.chord_type == ChordGameType.e0_fingerboardPlay)
            {
                chordNodeInfor = chordDataList[singleChordIndex];

                highlightArray = new int[chordNodeInfor.pitchArr.Length - palyIndex - 1];

                indexArray = new int[1];
                indexArray[0] = chordNodeInfor.monophonicPitchArr[palyIndex];

                for (int i = 0, j = palyIndex + 1; j < chordNodeInfor.pitchArr.Length; j++)
                {
                    highlightArray[i] = chordNodeInfor.pitchArr[j];
                    i++;
                }
            }
            else
            {
                if (palyIndex < chordDataList.Count)
                {
                    chordNodeInfor = chordDataList[palyIndex];
                    indexArray = chordNodeInfor.pitchArr;

                    if (chordNodeInfor.isOpenStrings)
                    {
                        isCheckOpenString = true;
                    }

                    // The previous chord's pitches, or null for the first chord, go to
                    // GetMustHaveToneIndexArr on guitar.
                    int[] preList = null;
                    if (palyIndex > 0)
                    {
                        preList = chordDataList[palyIndex - 1].pitchArr;
                    }

                    if (ApplicationData.Instance.instrumentType == InstrumentType.GUITAR)
                    {
                        mustHaveToneIndexArr = AudioLib.GetMustHaveToneIndexArr(chordNodeInfor.data.name, chordNodeInfor.pitchArr, preList);
                    }

                }
            }

            // Cleared here so results for the new target are accepted.
            isRecognizeEnd = false;
            AudioLib.StartRecognize(indexArray, highlightArray, recognize_delay_max_time, this.root.gameObject, (EAuidoJudgeType result, float[][] dataArr, int tonesRepeatCount) =>
            {
                if (rootRt.gameObject == null || !rootRt.gameObject.activeInHierarchy)
                    return;
                // Reports currPalyIndex, the index of the latest RecognizeStart, not a value
                // captured when this call started.
                RecognizeCallBack(currPalyIndex, result, dataArr, tonesRepeatCount);
            }, false, isCheckOpenString, mustHaveToneIndexArr);
        }

        /// <summary>
        /// 演奏算法的回调
        /// </summary>
        private void RecognizeCallBack(int palyIndex, EAuidoJudgeType result, float[][] dataArr, int tonesRepeatCount)
        {
            // 修复多次数颤音导致的多次语音播报问题
            if (isRecognizeEnd)
                return;

            // Routes one result. Success latches isRecognizeEnd and re-arms the idle delay. A
            // timeout plays the type-1 voice and retries with a doubled window. Any other result
            // in wait-play mode updates the per-string bars and may play the error voice. Success
            // plays the type-2 voice before advancing through RecognizeSuccess.
            if (result == EAuidoJudgeType.success)
            {
                isRecognizeEnd = true;
                UserNoOperationTips(true);
            }

            if (result == EAuidoJudgeType.timeoutBack)
            {
                int index = palyIndex;
                if (initData.chord_type == ChordGameType.e0_fingerboardPlay)
                {
                    index = stringNum - index - 1;
                }
                checkAudioIfHasForcedTipsVoice(index, 1, () =>
                {
                    RecognizeTimeout(palyIndex);
                }
                );
            }
            else
            {
                //弹奏和弦  错误实时反馈
                if (initData.chord_type == ChordGameType.e2_chordWaitPlay)
                {
                    // Wait-play results belong to the card at palyIndex, which ShowChords must
                    // have registered.
                    ChordItemData item = index_chordNodeDic[palyIndex];

                    // 判断是否需要播放错误文本语音
                    if (result == EAuidoJudgeType.failed)
                    {
                        // The error voice plays only when the recognizer reports four or more
                        // repeats of the wrong attempt.
                        if (tonesRepeatCount >= 4)
                        {
                            var val = item.waitPlaySingTipsData;
                            val.iGame = this;
                            m_waitPlaySingTips.ErrorTipsAudio(val, true, palyIndex);
                        }
                    }

                    // Each non-timeout result overwrites the card's state, so the end log reports
                    // the last one before moving on.
                    item.waitPlaySingTipsData.eResultType = result == EAuidoJudgeType.success ? EPlaySingState.e01_success : EPlaySingState.e02_error;
                    ShowRecognizeTip(item, currCheckIndex, dataArr, result);
                }

                // Runs after the success voice. For fingerboard play and strumming it starts the
                // next target. Strumming moves to palyIndex + 1. Fingerboard play moves to
                // curPlayMonophonicIndex, which RecognizeSuccess has already lowered: success on
                // string 5 starts string 4, or string 3 if string 4 is muted.
                Action endAction = () =>
                {
                    RecognizeSuccess(palyIndex, result);
                    if (result == EAuidoJudgeType.success)
                    {
                        if (initData.chord_type != ChordGameType.e3_chordRhythmFollow && initData.chord_type != ChordGameType.e2_chordWaitPlay)
                        {
                            int startIndex = 0;
                            int endcount = 0;
                            if (initData.chord_type == ChordGameType.e0_fingerboardPlay)
                            {
                                startIndex = curPlayMonophonicIndex;
                            }
                            else
                            {
                                startIndex = palyIndex + 1;
                            }
                            if (initData.chord_type == ChordGameType.e2_chordWaitPlay)
                            {
                                endcount = chordDataList.Count;
                            }
                            else if (initData.chord_type == ChordGameType.e3_chordRhythmFollow)
                            {
                                endcount = 0;
                            }
                            else if (initData.chord_type == ChordGameType.e1_fingerboardStrumming)
                            {
                                endcount = startIndex + 1;
                            }
                            if (initData.chord_type == ChordGameType.e0_fingerboardPlay)
                            {
                                if (startIndex >= 0 && startIndex < palyIndex)
                                {
                                    Start(startIndex);
                                }
                            }
                            else
                            {
                                if (startIndex < endcount)
                                {
                                    Start(startIndex);
                                }
                            }
                        }
                    }

                };


                if (result == EAuidoJudgeType.success)
                {
                    int index = palyIndex;
                    if (initData.chord_type == ChordGameType.e0_fingerboardPlay)
                    {
                        index = stringNum - index - 1;
                    }

                    bool hasTips = checkAudioIfHasForcedTipsVoice(index, 2, () =>
                    {
                        endAction();
                    });

                    // While the success voice plays for the last string, that string is marked
                    // correct now instead of after the voice.
                    if (hasTips && initData.chord_type == ChordGameType.e0_fingerboardPlay && curPlayMonophonicIndex == 0)
                    {
                        ChangeStringState(true, curPlayMonophonicIndex);
                    }
                }
                else
                {
                    // A failure reported three or more times flashes the string at palyIndex red.
                    if (tonesRepeatCount >= 3)
                    {
                        showCurStringAni(palyIndex);
                    }
                }
            }
        }

        /// <summary>
        /// 识别成功回调，实现其他游戏类型进入下一个小节.
        /// </summary>
        private void RecognizeSuccess(int palyIndex, EAuidoJudgeType result)
        {
            // Advances each mode after a graded attempt, on success only: fingerboard play lights
            // the next string, strumming marks all strings correct and ends after 0.5 s, and
            // wait-play moves to the next chord. Rhythm follow grades the card whether the attempt
            // was right or wrong.
            bool isCorrect;
            if (result == EAuidoJudgeType.success)
            {
                isCorrect = true;
            }
            else
            {
                isCorrect = false;
            }

            if (initData.chord_type == ChordGameType.e0_fingerboardPlay)
            {
                if (isCorrect)
                {
                    ShowNextCurPlayString();
                }
            }
            else if (initData.chord_type == ChordGameType.e1_fingerboardStrumming)
            {
                if (isCorrect)
                {
                    SetStringLineChlidShowHide(true);
                    AddTimer(0.5f, "next", () =>
                    {
                        _SetPlayEnd(true);
                    });
                }
            }
            else if (initData.chord_type == ChordGameType.e2_chordWaitPlay)
            {
                if (isCorrect)
                {
                    MoveNext();
                }
            }
            else if (initData.chord_type == ChordGameType.e3_chordRhythmFollow)
            {
                //演奏节奏
                JudgeUserRightWrong(palyIndex, _ErrorReturn, isCorrect);
            }
        }

        /// <summary>
        /// 识别超时回调，实现超时后遍弹调对.
        /// </summary>
        private void RecognizeTimeout(int palyIndex)
        {
            // Retries the same target with twice the base window, so 10 s becomes 20 s. The field
            // itself is unchanged, so every retry uses the same doubled value.
            RecognizeStart(palyIndex, recognize_delay_max_time * 2);
        }

        /// <summary>
        /// 演奏后判断是否正确
        /// </summary>
        private void ShowRecognizeTip(ChordItemData chordObjData, int palyIndex, float[][] dataArr, EAuidoJudgeType result)
        {
            // Converts per-frame recognizer levels into stringBackTonesDic for chord palyIndex.
            // For each string, the level at its pitch class is kept between 0 and 0.5, becomes 0
            // at or below 0, and becomes 1 from 0.5 up. A muted string, whose pitch class is -1,
            // gets -1. Later frames overwrite earlier ones, so the last frame decides.
            if (palyIndex < 0)
                return;

            if (dataArr == null)
                return;
            ChordRhythmData chordNodeInfor = chordDataList[palyIndex];

            for (int i = 0; i < dataArr.Length; i++)
            {
                foreach (var item in chordNodeInfor.pitchDic)
                {
                    //弦数 比和弦音的个数大  不处理
                    if (item.Key >= stringNum)
                    {
                        continue;
                    }
                    //字段取出来的值 大于 0并且 取出来的值 小于数据的数组的长度
                    if (item.Value >= 0 && item.Value < dataArr[i].Length)
                    {
                        if (dataArr[i][item.Value] > 0 && dataArr[i][item.Value] < 0.5f)
                        {
                            stringBackTonesDic[item.Key] = dataArr[i][item.Value];
                        }
                        else if (dataArr[i][item.Value] <= 0)
                        {
                            stringBackTonesDic[item.Key] = 0;
                        }
                        else if (dataArr[i][item.Value] >= 0.5)
                        {
                            stringBackTonesDic[item.Key] = 1;
                        }
                    }
                    else
                    {
                        stringBackTonesDic[item.Key] = -1;
                    }
                }
            }
            //满足100音频显示通过判断
            if (result == EAuidoJudgeType.success)
            {
                //后台返回的1代表正确
                updateChordStatus(1, chordObjData.chordStringStatusList);
            }
            else//非满足100  显示错误 
            {
                updateChordStatus(0, chordObjData.chordStringStatusList);
            }
        }

        /// <summary>
        /// 节奏演奏回调
        /// </summary>
        private void RhythmRecognizeCallBack(bool isSuccess, int state, int currBeatIndex, int score)
        {
            // Grades the card recorded by ChordFollowMove, not the currBeatIndex reported here,
            // and passes the score on. Success re-arms the idle delay.
            if (isSuccess)
            {
                UserNoOperationTips(true);
            }
            JudgeUserRightWrong(currDistinguishChordIndex, _ErrorReturn, isSuccess, score);
        }

        /// <summary>
        /// 切换演奏时需要取消识别动画
        /// </summary>
        private void RecognizeCancel()
        {
            // Cancels only when the game is not playing, so the pause path clears a running
            // recognition.
            if (!currIsPlay)
                AudioLib.RecognizeCancel();
        }
        #endregion

        #region 解析数据 数据"和弦1", "和弦2", "和弦3",的切换

        /// <summary>
        /// 解析无节奏点数据
        /// </summary>
        private void parseChordData(ChordRender[] chordArr)
        {
            // Builds chordDataList for the non-rhythm modes from named chords; unnamed entries are
            // dropped. Arrays longer than stringNum are cut first. A chord whose frets are all 0
            // is renamed to open strings, gets every finger set to -1 and is flagged
            // isOpenStrings, which RecognizeStart passes on. Chord pitches come from
            // AudioProcessUtils' full conversion, and per-string values from the helpers below.
            chordDataList.Clear();

            if (chordArr == null)
                return;

            for (int i = 0; i < chordArr.Length; i++)
            {
                ChordRhythmData fingerboardData = new ChordRhythmData();
                ChordNodeInfor infor = new ChordNodeInfor();
                ChordRender item = chordArr[i];
                if (item.markName != null)
                {
                    infor.name = item.markName;
                    sbyte[] fretArray = Test_ConvertIntArr(item.fretArr);
                    sbyte[] fingerArray = Test_ConvertIntArr(item.fingerArr);
                    infor.baseFret = 1;
                    infor.fretArr = ConvertIntArr(fretArray);

                    // Counts leading zero frets; a count equal to the array length means every
                    // fret is 0.
                    int index = 0;
                    for (int j = 0; j < fretArray.Length; j++)
                    {
                        if (fretArray[j] == 0)
                        {
                            index++;
                            continue;
                        }
                        else
                        {
                            break;
                        }
                    }
                    if (index == fretArray.Length)
                    {
						infor.name = "空弦";
						infor.fingerArr = isGuitar ? new int[] { -1, -1, -1, -1, -1, -1 } : new int[] { -1, -1, -1, -1 };
						fingerboardData.isOpenStrings = true;
                    }
                    else
                    {
                        infor.fingerArr = ConvertIntArr(fingerArray);
                        fingerboardData.isOpenStrings = false;
                    }
                    fingerboardData.data = infor;
                    fingerboardData.pitchArr = AudioProcessUtils.chordFretArr2FullPitchArr(fretArray);
                    fingerboardData.monophonicPitchArr = chordFretArr2PitchArr(fretArray);
                    fingerboardData.pitchDic = chordPitchArr2TonesDic(fretArray);
                    chordDataList.Add(fingerboardData);
                }

            }
        }

        /// <summary>
        /// 解析和弦跟随模式点数据
        /// </summary>
        private void parseChordRhythmData(ChordRender[] chordArr)
        {
            // Same conversion for rhythm follow, with two differences. Unnamed entries are kept as
            // empty-named placeholders with no pitches, so indices match the renderer's chord
            // array. pitchArr comes from AudioProcessUtils.chordFretArr2PitchArr.
            chordDataList.Clear();
            for (int i = 0; i < chordArr.Length; i++)
            {

                ChordRhythmData chordNodeData = new ChordRhythmData();
                ChordNodeInfor infor = new ChordNodeInfor();
                ChordRender item = chordArr[i];
                if (item.markName != null)
                {
                    sbyte[] fretArray = Test_ConvertIntArr(item.fretArr);
                    sbyte[] fingerArray = Test_ConvertIntArr(item.fingerArr);
                    infor.name = item.markName;
                    infor.baseFret = 1;
                    infor.fretArr = ConvertIntArr(fretArray);
                    infor.fingerArr = ConvertIntArr(fingerArray);
                    int index = 0;
                    for (int j = 0; j < fretArray.Length; j++)
                    {
                        if (fretArray[j] == 0)
                        {
                            index++;
                            continue;
                        }
                        else
                        {
                            break;
                        }
                    }
                    if (index == fretArray.Length)
                    {
						infor.name = "空弦";
						infor.fingerArr = isGuitar ? new int[] { -1, -1, -1, -1, -1, -1 } : new int[] { -1, -1, -1, -1 };
						chordNodeData.isOpenStrings = true;
                    }
                    else
                    {
                        infor.fingerArr = ConvertIntArr(fingerArray);
                        chordNodeData.isOpenStrings = false;
                    }
                    chordNodeData.data = infor;
                    chordNodeData.pitchArr = AudioProcessUtils.chordFretArr2PitchArr(fretArray);
                    chordNodeData.monophonicPitchArr = chordFretArr2PitchArr(fretArray);
                    chordNodeData.pitchDic = chordPitchArr2TonesDic(fretArray);
                    chordDataList.Add(chordNodeData);
                }
                else
                {
                    infor.name = "";
                    chordNodeData.data = infor;
                    chordDataList.Add(chordNodeData);
                }
            }
        }
        #endregion

        #region 和弦演奏相关
        /// <summary>
        /// 展示和弦
        /// </summary>
        private void ShowChords()
        {
            // Lays out one wait-play card per chord at startChordOff + i × chordItemWidth, where
            // chordItemWidth is a third of the space right of startChordOff. A width of 1600 with
            // offset 400 gives 400 per card, so card 2 sits at 1200. Each card's ChordItemData
            // goes into index_chordNodeDic and holds the nodes that MoveNext and ShowRecognizeTip
            // recolour.
            chordWidth = 190;
            chordHeight = 230;
            chordItemWidth = (chordFollowRt.rect.width - startChordOff) / 3;
            chordItemPosition = chordItemBgRt.transform.localPosition;
            int index = chordDataList.Count;

            // Destroys cards from an earlier exercise, keeping the template at child 0.
            ClearChordContentChild();
            /// 初始化的时候需要显示第一个和弦
            for (int i = 0; i < index; i++)
            {
                ChordItemData chordData = new ChordItemData() { };
                chordData._index = i;
                GameObject chordBgObj = UnityEngine.Object.Instantiate(chordItemBgRt.gameObject);
                chordBgObj.transform.SetParent(chordContentRt, false);

                // These shared style fields must be set before CreatChordItem, which reads them;
                // TipsChord changes them later.
                this.CHORD_NAME_FONT_SIZE = 0;
                this.FINGER_COLOR = "FFFFFFFF";
                this.OOXX_COLOR = "FFFFFFFF";
                this.BORDER_COLOR = "FFFFFFFF";
                this.FINGER_TEXT_COLOR = "000000FF";

                this.BORDER_MARGIN_LEFT_RIGHT = 36; // 提示模块变宽, 边框1/2 也要变➗宽, 点的宽度保持不变.(边框包括指板的宽)
                ChordNodeItem chordItem = CreatChordItem(chordDataList[i].data, chordBgObj.getChildByName("ChordNodeItem"), chordWidth, chordHeight);
                chordBgObj.SetActive(true);
                chordBgObj.transform.localPosition = new Vector3(startChordOff + i * chordItemWidth,
                    chordItemPosition.y);
                chordData.waitPlaySingTipsData.currWiatTime = 0;
                chordData.waitPlaySingTipsData.index = i;
                index_chordNodeDic[i] = chordData;
                chordData.chordNodeItem = chordItem;
                chordData.chordNodeBgObj = chordBgObj;
                chordData.chordNodeFrameObj = chordBgObj.getChildByName("ChordNodeFrame");
                chordData.chordNodeItemObj = chordBgObj.getChildByName("ChordNodeItem");
                chordData.maskObj = chordBgObj.GetControl<Image>("mask", false);
                chordData.nameMaskImg = chordBgObj.GetControl<Image>("mask/nameMask", false);
                chordData.chordNameText = chordBgObj.getChildByName("chordName").GetComponent<Text>();
                chordData.chordNodeFrameObj.SetActive(false);
                if (chordDataList[i].isOpenStrings)
                {
                    chordData.chordNameText.text = "空弦";
                }
                else
                {
                    chordData.chordNameText.text = chordDataList[i].data.name;
                }

                // Only active finger nodes are collected, since MoveNext recolours this list.
                for (int j = 0; j < chordData.chordNodeItemObj.getChildByName("ChordFingerNode").transform.childCount; j++)
                {
                    Transform trans = chordData.chordNodeItemObj.getChildByName("ChordFingerNode").transform.GetChild(j);
                    if (trans.gameObject.activeSelf)
                    {
                        chordData.fingerboardList.Add(trans.gameObject);
                    }
                }

                chordBgHeight = Mathf.Abs(chordData.chordNodeItemObj.getChildByName("ChordBgNode").GetComponent<RectTransform>().sizeDelta.y);
                // Adds one status bar per string under the chord background; updateChordStatus
                // animates these bars.
                chordData.chordStringStatusList = changeToChordStatusMode(chordData.chordNodeItemObj.getChildByName("ChordBgNode"));

                var name = chordItem.GetControl<Text>("ChordName", false);
                var bgColor = IGameTools.GetBgColor(isGuitar);
                name.color = bgColor;
                // Masks use the background colour at 40% alpha.
                bgColor.a = 000.4f;
                chordData.maskObj.color = bgColor;
                chordData.nameMaskImg.color = bgColor;
                UnityEngine.Debug.LogError($"和弦等待数据初始化......{i}/{index}...{chordData.waitPlaySingTipsData.recognizeErrorCount}");
            }
        }

        /// <summary>
        /// 展示单个和弦
        /// </summary>
        private void ShowSingleChord()
        {
            chordWidth = 190;
            chordHeight = 230;
            startChordOff = chordFollowRt.rect.width / 2;
            PanelExtends.setPositionX(chordPlayDecisionLineRt.gameObject, chordFollowRt.rect.width / 2);
            chordItemWidth = (chordFollowRt.rect.width - startChordOff) + chordWidth + 10;
            chordItemPosition = chordItemBgRt.transform.localPosition;
            chordItemPosition.y += 168;
            int index = chordDataList.Count;
            scrollPanelRt.gameObject.getChildByName("line").SetActive(false);
            ClearChordContentChild();
            /// 初始化的时候需要显示第一个和弦
            for (int i = 0; i < index; i++)
            {
                ChordItemData chordData = new ChordItemData() { };
                chordData._index = i;
                GameObject chordBgObj = UnityEngine.Object.Instantiate(chordItemBgRt.gameObject);
                chordBgObj.transform.SetParent(chordContentRt, false);
                chordBgObj.GetComponent<Image>().enabled = false;
                chordBgObj.setScale(1.7f, 1.7f);
                this.FINGER_COLOR = "000000FF";
                this.OOXX_COLOR = "000000FF";
                this.BORDER_COLOR = "000000FF";
                this.FINGER_TEXT_COLOR = "FFFFFFFF";
                this.CHORD_NAME_FONT_SIZE = 29;
                ChordNodeItem chordItem = CreatChordItem(chordDataList[i].data, chordBgObj.getChildByName("ChordNodeItem"), chordWidth, chordHeight);
                chordItem.GetComponent<Image>().sprite = singleChordBgImg.sprite;
                chordItem.GetComponent<Image>().enabled = true;
                chordBgObj.SetActive(true);
                chordBgObj.transform.localPosition = new Vector3(startChordOff + i * chordItemWidth, chordItemPosition.y);
                chordData.waitPlaySingTipsData.currWiatTime = 0;
                chordData.waitPlaySingTipsData.index = i;
                index_chordNodeDic[i] = chordData;
                chordData.chordNodeItem = chordItem;
                chordData.chordNodeBgObj = chordBgObj;
                chordData.chordNodeFrameObj = chordBgObj.getChildByName("ChordNodeFrame");
                chordData.chordNodeItemObj = chordBgObj.getChildByName("ChordNodeItem");
                chordData.maskObj = chordBgObj.GetControl<Image>("mask", false);
                chordData.nameMaskImg = chordBgObj.GetControl<Image>("mask/nameMask", false);
                chordData.chordNameText = chordBgObj.getChildByName("chordName").GetComponent<Text>();
                chordBgObj.getChildByName("chordName").SetActive(false);
                chordData.chordNodeFrameObj.SetActive(false);
                if (chordDataList[i].isOpenStrings)
                {
                    chordData.chordNameText.text = "空弦";
                }
                else
                {
                    chordData.chordNameText.text = chordDataList[i].data.name;
                }

                for (int j = 0; j < chordData.chordNodeItemObj.getChildByName("ChordFingerNode").transform.childCount; j++)
                {
                    Transform trans = chordData.chordNodeItemObj.getChildByName("ChordFingerNode").transform.GetChild(j);
                    if (trans.gameObject.activeSelf)
                    {
                        chordData.fingerboardList.Add(trans.gameObject);
                    }
                }

                chordBgHeight = Mathf.Abs(chordData.chordNodeItemObj.getChildByName("ChordBgNode").GetComponent<RectTransform>().sizeDelta.y);
                chordData.chordStringStatusList = changeToChordStatusMode(chordData.chordNodeItemObj.getChildByName("ChordBgNode"));

                var name = chordItem.GetControl<Text>("ChordName", false);
                var bgColor = IGameTools.GetBgColor(isGuitar);
                name.color = bgColor;
                bgColor.a = 000.4f;
                chordData.maskObj.color = bgColor;
                chordData.nameMaskImg.color = bgColor;
                UnityEngine.Debug.LogError($"和弦等待数据初始化......{i}/{index}...{chordData.waitPlaySingTipsData.recognizeErrorCount}");
            }
        }

        private void ClearChordContentChild()
        {
            // Starts at 1 so the inactive template at child 0 survives. Destroy takes effect at
            // the end of the frame, so childCount stays the same during the loop.
            for (int i = 1; i < chordContentRt.childCount; i++)
            {
                UnityEngine.Object.Destroy(chordContentRt.GetChild(i).gameObject);
            }

        }

        /// <summary>
        /// 创建和弦指板
        /// </summary>
        public ChordNodeItem CreatChordItem(ChordNodeInfor infor, GameObject chordItem, float chordWidth, float chordHeight)
        {
            // Configures a ChordNodeItem from the shared style fields as they are at call time,
            // then draws infor on it. The same component can be reconfigured, as TipsChord does
            // for each new chord.
            ChordNodeItem chordObjItem = chordItem.GetComponent<ChordNodeItem>();
            chordObjItem.configUI(delegate (ChordNodeItem item)
            {
                item.CHORD_DIRECTION = ChordNodeItem.ChordDirection.CHORD_HORIZONTAL;
                item.CHORD_SIZE = new Vector2(chordWidth, chordHeight);
                item.SHOW_CHORD_NAME = true;//	和弦名称
                item.SHOW_FINGER_NUM = true;//	是否显示手指数字
                item.SHOW_TONE_NAME = true;//	是否显示音符名称 
                item.CHORD_NAME_FONT_SIZE = CHORD_NAME_FONT_SIZE;// 和弦名称显示的大小
                item.SHOW_CHORD_NAME_ONLY = false;//	只显示和弦的名称而不显示指板			
                item.BORDER_MARGIN_LEFT = BORDER_MARGIN_LEFT_RIGHT; // 和弦指板宽度    如果和弦显示不全的时候设置
                item.BORDER_MARGIN_RIGHT = BORDER_MARGIN_LEFT_RIGHT;// 和弦指板宽度    如果和弦显示不全的时候设置
                item.BORDER_MARGIN_TOP = 80;//和弦指板高度    如果和弦显示不全的时候设置
                item.BORDER_MARGIN_BOTTOM = isGuitar ? 34 : 30;// 和弦指板高度    如果和弦显示不全的时候设置
                item.FINGER_DOT_WIDTH = FINGER_DOT_WIDTH;// 大拇指    小拇指
                item.OOXX_WIDTH = 15;//				O代表弹奏，X代表不弹奏
                item.CHORD_NAME_ANCHOR = TextAnchor.MiddleCenter;//居中对齐方式( 左:0 中心:4 右:8)
                item.TONE_NAME_SIZE = 10; //和弦每个点显示的名称文字大小
                item.BORDER_COLOR = UtilTools.hexToColor(BORDER_COLOR);// 边框颜色
                item.BORDER_BG_COLOR = UtilTools.hexToColor("ffffffff");// 边框背景颜色
                item.CHORD_BG_COLOR = Color.white;// 和弦背景颜色
                item.TEXT_COLOR = UtilTools.hexToColor("000000FF");// 指板线的颜色
                item.OOXX_COLOR = UtilTools.hexToColor(OOXX_COLOR);// 大拇指手指和小拇指手指的颜色
                item.FINGER_COLOR = UtilTools.hexToColor(FINGER_COLOR); // 除了大拇指和小拇指其余手指的颜色
                item.FINGER_TEXT_COLOR = UtilTools.hexToColor(FINGER_TEXT_COLOR);//字体颜色
                item.EXTEND_BUTTON_SIZE = new Vector2(30, 30);
            });
            chordObjItem.showOutLine(false);
            chordObjItem.setChordData(infor);
            return chordObjItem;
        }

        private void MoveNext(bool isForceEnd = false)
        {
            // Closes the current wait-play chord and starts the move to the next. It hides both
            // skip buttons, returns once every chord is done, and latches isRecognizeEnd so late
            // results are dropped. isNextChord blocks re-entry until the next chord finishes
            // enlarging. The old card turns green, or red when isForceEnd is set. With
            // currCheckIndex -1 nothing is recoloured and the first chord is entered.
            currChordData = null;
            BranchSendEventToManageObj(new object[] {
                "tag_setIsShowSkipBtn",
                "isShow",false,"callLog",$"开始识别下一个和弦...{currCheckIndex}" });
            BranchSendEventToManageObj(new object[] {
                "tag_setIsShowSkipCurrBtn",
                "isShow",false,"callLog",$"开始识别下一个和弦...{currCheckIndex}" });

            if (currCheckIndex == chordDataList.Count)
            {
                return;
            }

            isRecognizeEnd = true;
            if (!isNextChord)
            {
                isNextChord = true;
                if (index_chordNodeDic.ContainsKey(currCheckIndex))
                {
                    Color color = isForceEnd ? color_red : color_green;

                    //开始演奏
                    ChordItemData chordData = index_chordNodeDic[currCheckIndex];
                    chordData.chordNodeFrameObj.SetActive(false);//先把和弦图边框关掉

                    oldChordMaskRt = chordData.maskObj.gameObject;

                    //显示和弦的状态
                    chordData.chordNodeItem.OUTLINE_COLOR = color;
                    chordData.chordNodeBgObj.setColor(color);
                    chordData.chordNameText.gameObject.setColor(color);
                    chordData.chordNodeItem.ShowChordColorStute(!isForceEnd, false);
                    chordPlayDecisionLineRt.gameObject.setColor(color); // 游标的颜色变色
                    for (int i = 0; i < chordData.fingerboardList.Count; i++)
                    {
                        chordData.fingerboardList[i].setColor(color);
                    }
                }
                ScrollToIndex(currCheckIndex);
            }
        }

        private void ScrollToIndex(int index)
        {
            // A registered index first scrolls to that card, and SetCurChordState runs 0.5 s after
            // the move. An unregistered index, such as -1 on the first call, advances at once.
            if (index_chordNodeDic.ContainsKey(index))
            {
                ChordZoom(index_chordNodeDic[index], chordNarrowNum);
            }
            else
            {
                SetCurChordState();
            }
        }

        private void SetCurChordState()
        {
            // Advances currCheckIndex and, if a card exists there, makes it current. It resets the
            // card's wait time, re-shows the previous card's mask, restores the decision line
            // colour, enlarges and scrolls to the card, then redraws the tip diagram and fingers
            // and queues the 10 s reminder. Reaching the chord count ends the game after 2 s
            // instead.
            currCheckIndex++;
            CLog.E(_tag, $"开始下一个和弦..........currCheckIndex={currCheckIndex}", true);
            if (index_chordNodeDic.ContainsKey(currCheckIndex))
            {
                currChordData = index_chordNodeDic[currCheckIndex];
                currChordData.waitPlaySingTipsData.currWiatTime = 0;
                if (oldChordMaskRt != null)
                    oldChordMaskRt.SetActive(true);
                chordPlayDecisionLineRt.gameObject.setColor(UtilTools.hexToColor(decisionLineColor)); // 游标的颜色恢复
                ChordZoom(currChordData, chordEnlargeNum, true);
                TipsChord(chordDataList[currCheckIndex].data);
                showChordFingers(chordDataList[currCheckIndex].data);
                AddAudioRemind(10, initData.remind_url);
            }

            if (currCheckIndex == chordDataList.Count)
            {
                isChordPlayPlaying = false;
                U3dUtils.CDelay.Delay(2f, false).onCallback = (U3dUtils.CDelay delay) =>
                {
                    _SetPlayEnd(true);
                };
            }
        }

        /// <summary>
        /// 和弦缩放
        /// </summary>
        private void ChordZoom(ChordItemData curZoomChangeScaleChord, float end, bool isEnlarge = false)
        {
            // Scrolls the content so card currCheckIndex lines up with the start; index 2 at 400
            // per card moves to x = -800 over 0.5 s. When enlarging, the finished move hides the
            // card's mask, releases isNextChord if still playing, and starts recognition.
            // Otherwise it queues SetCurChordState.
            float x = chordItemWidth * currCheckIndex;

            chordContentRt.DOLocalMoveX(-x, 0.5f).OnComplete(() =>
            {
                if (isEnlarge)
                {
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
        /// 当前和弦的手指点和文字，其他都隐藏
        /// </summary>
        private void showChordFingers(ChordNodeInfor infor)
        {
            // Dims every label and hides every finger image, then shows those the chord uses.
            // Finger numbers index both lists directly, and 5 falls back to slot 0. Entries of 0
            // or -1 show nothing.
            for (int i = 0; i < fingerObjList.Count; i++)
            {
                fingerObjList[i].SetActive(false);
                fingerTextObjList[i].setColor(new Color(1, 1, 1, 0.4f));
            }
            for (int i = 0; i < infor.fingerArr.Length; i++)
            {
                int num = infor.fingerArr[i];
                if (num > 0)
                {
                    if (num < fingerObjList.Count)
                    {
                        fingerObjList[num].SetActive(true);
                    }
                    else
                    {
                        if (num == 5)
                        {
                            fingerObjList[0].SetActive(true);
                        }
                    }
                    if (num < fingerTextObjList.Count)
                    {
                        fingerTextObjList[num].setColor(new Color(1, 1, 1, 1));
                    }
                    else
                    {
                        if (num == 5)
                        {
                            fingerTextObjList[0].setColor(new Color(1, 1, 1, 1));
                        }
                    }
                }

            }
        }

        private void TipsChord(ChordNodeInfor infor)
        {
            // Redraws the large tip diagram at its own size with the tip style. It overwrites the
            // shared style fields that later CreatChordItem calls will read.
            chordWidth = showTipChordRt.GetComponent<RectTransform>().sizeDelta.x;
            chordHeight = showTipChordRt.GetComponent<RectTransform>().sizeDelta.y;
            this.FINGER_DOT_WIDTH = 25;
            this.CHORD_NAME_FONT_SIZE = 34;
            this.FINGER_COLOR = "050505FF";
            this.FINGER_TEXT_COLOR = "FFFFFFFF";
            this.OOXX_COLOR = "696969FF";
            this.BORDER_COLOR = "696969FF";
            this.BORDER_MARGIN_LEFT_RIGHT = 36; // 提示模块变宽, 边框1/2 也要变➗宽, 点的宽度保持不变.(边框包括指板的宽)

            CreatChordItem(infor, showTipChordRt.gameObject, chordWidth, chordHeight);
        }
        #endregion


        #region 指弹和弦相关
        /// <summary>
        /// 展示指板
        /// </summary>
        private void ShowString()
        {
            for (int i = 0; i < stringNum; i++)
            {
                RectTransform line = UnityEngine.Object.Instantiate(stringRt);
                line.sizeDelta = new Vector2(line.rect.width, line.rect.height + i);
                line.transform.localPosition = new Vector3(stringRt.localPosition.x,
                    stringRt.localPosition.y - stringSpace * i);
                PanelExtends.setParent(line.gameObject, stringRt.parent.gameObject);
            }
            for (int i = 0; i < (productNum + 1); i++)
            {
                GameObject product = UnityEngine.Object.Instantiate(productLineRt.gameObject);
                product.transform.localPosition = new Vector3(productLineRt.localPosition.x + productSpace * i,
                    productLineRt.localPosition.y);
                PanelExtends.setParent(product, productLineRt.parent.gameObject);
            }
            stringRt.gameObject.SetActive(false);
            productLineRt.gameObject.SetActive(false);
        }

        private void ShowFingerboardChord()
        {

            // Shows the board with every string marker hidden, then draws the tip diagram, the
            // finger dots and the finger images for chord singleChordIndex.
            fingerBoardRt.gameObject.SetActive(true);
            fingeringRt.gameObject.SetActive(true);

            SetStringLineChlidShowHide();

            if (!isInitChordFinger)
            {

                TipsChord(chordDataList[singleChordIndex].data);

                SetChordFinger(chordDataList[singleChordIndex].data);

                showChordFingers(chordDataList[singleChordIndex].data);
            }
        }

        /// <summary>
        /// 生成表格
        /// </summary>
        private void SetForm()
        {
            for (int i = 0; i < stringNum; i++)
            {
                for (int j = 0; j < productNum; j++)
                {
                    GameObject form = UnityEngine.Object.Instantiate(formItemRt.gameObject);
                    PanelExtends.setParent(form, formItemRt.parent.gameObject);
                    float x = PanelExtends.getPosition(form).x + j * productSpace;
                    float y = PanelExtends.getPosition(form).y - i * stringSpace;
                    PanelExtends.setPosition(form, x, y);
                    var posKey = x.ToString() + "_" + y.ToString();
                    FingerObjDic.Add(posKey, form);
                }
            }
            formItemRt.gameObject.SetActive(false);
        }

        /// <summary>
        ///  解析和弦  细粒度点的值     100,150,200,枚举，0，1，2，3
        /// </summary>
        private void SetChordFinger(ChordNodeInfor infor)
        {
            // Draws a chord onto the fingerboard. It removes children of stringPointRt whose names
            // contain clone, which is how Unity names instantiated copies, so earlier dots go
            // away. It takes the most repeated non-zero finger as the barre finger and widens
            // strings when baseFret is above 1. It then places one dot per fretted string,
            // stretches the barre bar and marks muted and open strings.
            var fretNumberArr = infor.fretArr;
            var fretNumberCount = infor.fretArr.Length;
            var fingerNumberArr = infor.fingerArr;
            var fingerNumberCount = infor.fingerArr.Length;

            ChordNodeItem item = showTipChordRt.gameObject.GetComponent<ChordNodeItem>();

            var baseFret = item.GetBaseFret();
            bool isBarreChord = false;
            int startFretNumber = productNum;
            int chordOffset = 0;

            // The base fret label is always filled but becomes visible only above 1.
            baseFretText.text = baseFret + "";
            if (baseFret > 1)
            {
                isBarreChord = true;
                baseFretText.gameObject.SetActive(true);
            }

            int stringPointChilebCount = stringPointRt.gameObject.getChildrenCount();
            GameObject stringPointChildThree;

            //删除 gameObejct = （0，0）位置中被从打点
            #region 创建一个 （0，0）位置的点
            for (int i = 0; i < stringPointChilebCount; i++)
            {
                stringPointChildThree = stringPointRt.gameObject.getChildren()[i];
                if (stringPointChildThree.name.ToLower().Contains("clone"))//名字包含objectt  则从打点中把他拿出来
                {
                    stringPointChildThree.removeFromParent();
                    PanelExtends.destroy(stringPointChildThree);
                    --i;
                    --stringPointChilebCount;
                }
            }
            #endregion

            #region 计算重复值最多的参数
            //查找重复值最多的指位数
            var barreIndex = 0;

            var repectNCount = 0;

            var barreFinger_temp = -1;

            var barreFingerSave = -1;

            Dictionary<int, int> temp = new Dictionary<int, int>();

            // Fingers {1,3,4,2,1,1} count 1 three times, giving barreIndex 1 and repectNCount 3. A
            // chord with no repeated finger ends with repectNCount 1, which draws no barre.
            for (int i = 0; i < fingerNumberCount; i++)
            {
                int currValue = fingerNumberArr[i];

                if (currValue == 0) continue;

                if (temp.ContainsKey(currValue))
                {
                    temp[currValue] = temp[currValue] + 1;

                    if (currValue > 0)
                    {
                        barreFinger_temp = fretNumberArr[i];
                        barreIndex = currValue;
                        repectNCount = temp[currValue];
                    }
                    continue;
                }

                temp[currValue] = 1;
            }

            foreach (var item1 in temp)
            {
                if (item1.Value > repectNCount)
                {
                    repectNCount = item1.Value;
                    barreIndex = item1.Key;
                }
            }
            #endregion

            // The barre layout swaps in the template sprite and hides the oblique extensions. It
            // widens each string by 300 and shifts it left by 150, measured from the cached
            // values, so repeated calls do not accumulate.
            if (isBarreChord)//当有位移的时候修改背景图，将原图放大
            {
                stringPointRt.gameObject.GetComponent<Image>().sprite = stringPointRt.gameObject.getChildByName("template").GetComponent<Image>().sprite;
                stringExtendRt.gameObject.SetActive(false);
                var addWidth = 300f;
                var moveWidth = 150f;
                for (int i = 0; i < stringRt.gameObject.getChildrenCount(); i++)
                {
                    GameObject child = stringRt.gameObject.getChildren()[i];
                    var curPlay = child.getChildByName("curPlay");
                    var correct = child.getChildByName("correct");
                    var notPlay = child.getChildByName("notPlay");
                    var openStringsPlay = child.getChildByName("openstringsPlay");

                    child.setContentSizeX(stringsContentSizeDict[i][child.name].x + addWidth);
                    child.setPositionX(stringsPositionDict[i][child.name].x - moveWidth);
                    curPlay.setContentSizeX(stringsContentSizeDict[i]["curPlay"].x + addWidth);
                    correct.setContentSizeX(stringsContentSizeDict[i]["correct"].x + addWidth);
                    notPlay.setPositionX(stringsPositionDict[i]["notPlay"].x + moveWidth);
                    openStringsPlay.setPositionX(stringsPositionDict[i]["openstringsPlay"].x + moveWidth);
                }
            }


            bool withLineNodePaster = true;//加杠色点
            int paramN = -1;
            barreRt.gameObject.SetActive(false);
            /* 遍历和弦 取出有效值
           1.创建色点
           2.创建垂直的bar
           3.设置bar的长度
           4.设置dot的位置
           5.设置dot的文字
            */
            for (int i = 0; i < infor.fretArr.Length; i++)
            {
                int count = infor.fretArr[i];
                if (count > 0)//取fretArr的有效值
                {
                    GameObject dot = UnityEngine.Object.Instantiate(chordFingerDotRt.gameObject);
                    PanelExtends.setParent(dot, chordFingerDotRt.parent.gameObject);
                    // Columns count from baseFret: with baseFret 1, fret 3 gives column 2, centred
                    // at startXOff + 2.5 × productSpace.
                    int baseCount = count - baseFret - chordOffset; //  有效值减去偏移数计算出有效值
                    float x = startXOff + (baseCount * productSpace + productSpace / 2);//设置x点位置
                    float y = startYOff - i * stringSpace;//设置y的位置
                    Text text;
                    // The first string using the barre finger anchors the bar at its dot. Each
                    // later one stretches the bar from that anchor to its own y and recentres it
                    // between the two.
                    if (repectNCount > 1 && barreIndex > 0 && barreIndex == infor.fingerArr[i])//判断里面一个值是不是最多的
                    {
                        if (withLineNodePaster)//判断是不是需要画标志位
                        {
                            withLineNodePaster = false;
                            paramN = i;
                            PanelExtends.setParent(barreRt.gameObject, chordFingerDotRt.parent.gameObject);
                            barreRt.gameObject.SetActive(true);
                            barreRt.SetPositionX(x);
                            barreRt.SetPositionY(y);
                        }
                        else
                        {
                            float offsetY = startYOff - paramN * stringSpace;
                            barreRt.gameObject.setContentSizeY(offsetY - y + dot.getContentRectSize().y);
                            barreRt.SetPositionY((y + offsetY) / 2);

                        }
                    }
                    else
                    {
                        // Dots not on the barre get a fixed x adjustment per string index.
                        if (i == 5)
                        {
                            x = x - 100f;
                        }
                        else if (i == 4)
                        {
                            x = x - 67f;
                        }
                        else if (i == 3)
                        {
                            x = x - 30f;
                        }
                        else if (i == 2)
                        {
                            x = x - 7f;
                        }
                        else if (i == 1)
                        {
                            x = x + 0f;
                        }
                        else if (i == 0)
                        {
                            x = x + 27f;
                        }
                    }
                    PanelExtends.setPosition(dot, x, y);
                    dot.SetActive(true);

                    //设置点上面的文字
                    text = dot.transform.GetChild(0).GetComponent<Text>();
                    text.GetComponent<Text>().text = infor.fingerArr[i].ToString();
                    dot.setColor(new Color(dot.getColor().r, dot.getColor().g, dot.getColor().b, 1f));//设置颜色
                }
                else if (count == -1)
                {
                    // Muted strings drop to half alpha while their not-play mark stays at full
                    // alpha. LightingCurString later skips any string whose mark is active.
                    stringLineData item1 = stringRtList[i];
                    item1.notPlayObj.SetActive(true);
                    item1.stringObj.setAlphaAll(0.5f);
                    item1.notPlayObj.setAlpha(1f);
                    item1.obliqueStringObj.setAlphaAll(0.5f);
                }
                else if (count == 0)
                {
                    // Open strings only show their open mark.
                    stringRtList[i].openstringsPlayObj.SetActive(true);
                }
            }
        }

        /// <summary>
        /// 完成当前弦，已经改变
        /// </summary>
        private void ShowNextCurPlayString(bool isShowcorrectTip = true)
        {
            // Marks the current string done (not when skipping a muted one), cancels the skip
            // delay and moves down one string. After the last string, a forced-voice table with
            // one row per string sends play back to the top for a second pass with allStringOK
            // set; otherwise the game ends after 0.5 s. For a remaining string, the 15 s skip
            // delay is re-armed and the string is lit.
            if (isShowcorrectTip)
            {
                ChangeStringState(true, curPlayMonophonicIndex);
            }

            //向后移动
            U3dUtils.CDelay.RemoveDelay(DelayKey_e0_fingerboardPlay);
            curPlayMonophonicIndex--;
            if (!allStringOK)
            {
                if (curPlayMonophonicIndex < 0)
                {
                    if (forced_tips_voice_arr != null && forced_tips_voice_arr.Length == stringNum)
                    {
                        allStringOK = true;
                        // Restarting from stringNum makes the recursive call below land on the top
                        // string. Marking index stringNum correct there is ignored because it is
                        // out of range.
                        curPlayMonophonicIndex = stringNum;
                        foreach (var item in stringRtList)
                        {
                            //临时关闭正确动画
                            item.correctObj.SetActive(false);
                        }

                        ShowNextCurPlayString(true);
                        Start(curPlayMonophonicIndex);
                        return;
                    }
                }
            }

            if (curPlayMonophonicIndex < 0)
            {
                AddTimer(0.5f, "Next", () =>
                {
                    _SetPlayEnd(true);
                });
            }
            else
            {
                U3dUtils.CDelay.Delay(delayTime_e0_fingerboardPlay, false, DelayKey_e0_fingerboardPlay).onCallback = (U3dUtils.CDelay delay) =>
                {
                    BranchSendEventToManageObj(new object[] {
                    "tag_setIsShowSkipBtn",
                     "isShow",true,
                     "callLog","跳过互动",
                     "showText","跳过整条练习"
                        });
                };
                LightingCurString();
            }
        }

        private void LightingCurString()
        {
            // Highlights string curPlayMonophonicIndex and moves the arrow to it over 0.5 s; only
            // when that tween ends is the R shortcut re-enabled. After 0.6 s the arrow bobs 20
            // units sideways without end. A muted string is skipped straight to the next one
            // without a correct mark.
            if (curPlayMonophonicIndex < stringRtList.Length)
            {
                stringLineData item = stringRtList[curPlayMonophonicIndex];

                if (item.notPlayObj.activeSelf)
                {
                    ShowNextCurPlayString(false);
                }
                else
                {
                    item.curPlayObj.SetActive(true);
                    var image = item.curPlayObj.GetComponent<Image>();
                    image.color = Color.white;
                    if (arrowTipMoveTweener != null)
                    {
                        TweenExtensions.Complete(arrowTipMoveTweener);
                        TweenExtensions.Kill(arrowTipMoveTweener);
                    }
                    var posY = stringRt.gameObject.getPosition().x + stringRt.sizeDelta.x / 2 + arrowTipRt.sizeDelta.x;
                    arrowTipRt.gameObject.setPositionX(posY);
                    arrowTipRt.DOAnchorPosY(item.stringObj.getPosition().y + 5, 0.5f).OnComplete(() =>
                    {
                        isFingerboardPlay = true;
                    });

                    var posX = arrowTipRt.gameObject.getPosition().x;
                    arrowTipMoveTweener = arrowTipRt.DOAnchorPosX(posX + 20, 0.4f).SetLoops(-1, LoopType.Yoyo).SetDelay(0.6f).SetAutoKill();
                    AddAudioRemind(10, initData.remind_url);
                }
            }
        }

        /// <summary>
        /// 改变string状态
        /// </summary>
        private void ChangeStringState(bool isCorrect, int index)
        {
            // Ignores out-of-range indices, such as stringNum during the second-pass restart.
            if (isCorrect && index >= 0 && index < stringRtList.Length)
            {
                stringLineData item = stringRtList[index];
                item.curPlayObj.SetActive(false);
                item.correctObj.SetActive(true);//临时打开正确动画
            }
        }

        /// <summary>
        /// 显示 次数提示 的 动画
        /// </summary>
        private void showCurStringAni(int index)
        {
            // Flashes the string's highlight red for 0.14 s and back to white over 0.24 s.
            // DOComplete first finishes any flash still running.
            if (index >= 0 && index < stringRtList.Length)
            {
                stringLineData item = stringRtList[index];
                var image = item.curPlayObj.GetComponent<Image>();
                image.color = Color.white;
                image.DOComplete();
                image.DOColor(Color.red, 0.14f).SetAutoKill().onComplete = () =>
                {
                    image.DOColor(Color.white, 0.24f).SetAutoKill();
                };
            }
        }

        /// <summary>
        /// 设置指板弦的显示和隐藏
        /// isCorrectShow  弦标注成功
        /// iscurPlayShow  当前弦
        /// isNotPlayShow  没有弹的弦
        /// </summary>
        private void SetStringLineChlidShowHide(bool isCorrectShow = false, bool iscurPlayShow = false, bool isNotPlayShow = false)
        {
            // Applies the same three flags to every string; called without arguments, it hides all
            // markers.
            for (int i = 0; i < stringRtList.Length; i++)
            {
                stringRtList[i].correctObj.SetActive(isCorrectShow);
                stringRtList[i].curPlayObj.SetActive(iscurPlayShow);
                stringRtList[i].notPlayObj.SetActive(isNotPlayShow);
            }
        }
        #endregion

        #region 和弦跟随相关

        public void InitNodeObjects()
        {
            // Binds the horizontal score layer. It keeps the first content node and the cursor,
            // and hides the string, measure and beat nodes.
            horizontalLayerRt = chordFollowRt.GetControl<RectTransform>("HorizontalLayer", false);
            stringNodeRt = chordFollowRt.GetControl<RectTransform>("HorizontalLayer/stringNode", false);
            contentNodeRt = chordFollowRt.GetControl<RectTransform>("HorizontalLayer/contentNode", false);
            cursorGameRt = chordFollowRt.GetControl<RectTransform>("HorizontalLayer/cursorGameObject", false);

            horizontalHeight = horizontalLayerRt.sizeDelta.y;

            for (int i = 0; i < contentNodeRt.childCount; i++)
            {
                if (i == 0)
                {
                    measureContentNodeObj = contentNodeRt.GetChild(i).GetControl<Transform>("measureContentNode", false).gameObject;
                    beatContentNodeObj = contentNodeRt.GetChild(i).GetControl<Transform>("beatContentNode", false).gameObject;
                    chordContentObj = contentNodeRt.GetChild(i).GetControl<Transform>("chordContentNode", false).gameObject;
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
            cursorGameRt.GetControl<RectTransform>("ballNode", false).gameObject.SetActive(false);

            stringNodeRt.gameObject.SetActive(false);
            measureContentNodeObj.gameObject.SetActive(false);
            beatContentNodeObj.gameObject.SetActive(false);
        }



        /// <summary>
        /// 解析MS数据
        /// </summary>
        private void _dealMSStr(string[] msArr)
        {
            // Merges the MS segments into one score and then slices it back per segment. With
            // several segments, each loses its @Tab and @M markers and is appended after one
            // header carrying the device's string count; a single segment is used unchanged.
            // Semicolons count measures, so segments with 3 and 2 give start indices {0, 3} and
            // lengths {3, 2}.
            int msArrLen = msArr.Length;
            var strCount = ApplicationData.isGuitarOrEGuitar() ? 6 : 4;
            string realStr = "@Tab {\\string " + strCount.ToString() + "}  @M ";

            int[] msIndexArr = new int[msArrLen];
            int[] msLenArr = new int[msArrLen];
            int msStartIndex = 0;
            for (int i = 0; i < msArrLen; i++)
            {
                string tempStr = msArr[i];
                if (msArrLen > 1)
                {
                    tempStr = tempStr.Replace("@Tab", "");
                    tempStr = tempStr.Replace("@M", "");
                }
                int cutCount = new Regex(";").Matches(tempStr).Count;///获取小节数量
                msIndexArr[i] = msStartIndex;
                msLenArr[i] = cutCount;
                msStartIndex += cutCount;
                if (msArrLen > 1)
                {
                    realStr += tempStr;
                }
                else
                {
                    realStr = tempStr;
                }
            }


            // Releases the previous MIDI player and BGT data before parsing.
            FreeBGT();
            _bgtInfor = BGTParse.parseStr(realStr, new BgtConfig(1));


            // diy_chord_arr takes priority over chords. A malformed custom list is logged and
            // skipped, while errors in chords are not caught.
            if (!string.IsNullOrEmpty(initData.diy_chord_arr))
            {
                try
                {
                    JSONArray DIYChordArr = JSON.Parse(initData.diy_chord_arr).AsArray;
                    if (null != DIYChordArr)
                    { 
                        var dic = new Dictionary<string, ChordRender>();
                        for (int i = 0; i < DIYChordArr.Count; i++)
                        {
                            var item = DIYChordArr[i];
                            var name = item["name"].ToString();
                            name = name.Replace("\"", "");
                            dic[name] = CalChordRender(item);
                        }
                        BGTParse.setDIYChordArr(dic);
                    } 
                }
                catch (Exception)
                {
                    CLog.Ee(_tag, "后台数据解析出错...." + initData.diy_chord_arr);
                }

            }
            else if (!string.IsNullOrEmpty(this.initData.chords))
            {
                JSONArray DIYChordArr = JSONNode.Parse(this.initData.chords).AsArray;
                var dic = new Dictionary<string, ChordRender>();
                for (int i = 0; i < DIYChordArr.Count; i++)
                {
                    var item = DIYChordArr[i];
                    var name = item["name"].ToString();
                    name = name.Replace("\"", "");
                    dic[name] = CalChordRender(item);
                }
                BGTParse.setDIYChordArr(dic);
            }

            RenderInfor renderInfor = new RenderInfor();
            renderInfor.baseNoteWidth = 130;
            renderInfor.type = RenderType.CENTER;
            musicScoreRender = BGTParse.render(renderInfor, new int[] { 0 });

            //msInsId --> MIDI实例化句柄
            IntPtr msInsId = BGTParse.currentMSRenderPtr();
            /*和弦数据*/
            _chordData = musicScoreRender.trackRenderArr[0].chordRenderArr;
            moveSpeed = musicScoreRender.trackRenderArr[0].measureRenderArr[0].tempo;

            beatRenderArr = musicScoreRender.trackRenderArr[0].beatRenderArr;
            stringNum = musicScoreRender.trackRenderArr[0].stringNum;
            isGuitar = stringNum > 5;
            // Seconds per beat: tempo 60 gives 1 s and tempo 120 gives 0.5 s.
            rhythmTime = 60f / moveSpeed;
            rhythmCount = musicScoreRender.trackRenderArr[0].measureRenderArr[0].numerator;

            // The fingerboard modes create no MIDI player. The other modes create one with every
            // track, 0 through trackNum, turned off.
            if (initData.chord_type != ChordGameType.e0_fingerboardPlay && initData.chord_type != ChordGameType.e1_fingerboardStrumming)
            {
                MidiPlayer.createWithMSRender(msInsId, sf2SoundPath, null, null);
                for (int i = 0; i <= musicScoreRender.trackNum; i++)
                {
                    MidiPlayer.turnOffTrack(i);
                }
            }


            // Depends on startChordOff from _BranchInitUI: a width of 1600 with offset 400 in 4/4
            // gives 1200 / 3 / 4 = 100 per beat.
            subsectionWidth = (chordFollowRt.rect.width - startChordOff) / 3 / rhythmCount;

            _msRenderIndexArr = new int[msArrLen];
            _msRenderPtrArr = new IntPtr[msArrLen];

            // Slices each segment's measure range into its own render and stores the newest
            // render's index and pointer for that segment.
            for (int i = 0; i < msArrLen; i++)
            {
                int firstIndex = msIndexArr[i];
                int lastIndex = msLenArr[i];

                int[] intArr = new int[lastIndex];
                for (int j = 0; j < lastIndex; j++)
                {
                    intArr[j] = j + firstIndex;
                }

                BGTParse.slice(1, intArr);

                int count = BGTParse.getMusicScoreRenderCount() - 1;

                IntPtr retPtr = BGTParse.getMusicScoreRenderPtr(count);

                _msRenderIndexArr[i] = count;
                _msRenderPtrArr[i] = retPtr;
            }

        }


        private void GetMsData()
        {

            // Loads the score. An existing local file is parsed directly (.txt as text) and
            // rendered here. Otherwise ms_url is split on '▅' into segments, or, without ms_url, a
            // score is built from the chords JSON, and _dealMSStr does the rest. With neither
            // ms_url nor chords it logs and returns before rendering.
            string msFileName = "";
            FreeBGT();

            PlayData.Instance.bgt_src = initData.ms_url;
            var url = CUrlPathUtil.URLToPath(initData.ms_url);
            if (File.Exists(url))
            {
                msFileName = Path.GetFileName(url);
                if (url.ToLower().EndsWith(".txt"))
                {
                    var bgtStr = File.ReadAllText(url);
                    _bgtInfor = BGTParse.parseStr(bgtStr, new BgtConfig(0));
                }
                else
                {
                    _bgtInfor = BGTParse.parse(url, new BgtConfig(0));
                }

            }
            else
            {
                if (string.IsNullOrEmpty(initData.ms_url) && string.IsNullOrEmpty(initData.chords))
                {
                    CLog.Ex(_tag, "ms数据错误......" + url);
                    return;
                }

                var arrString = new string[1];
                if (!string.IsNullOrEmpty(initData.ms_url))
                {
                    arrString = initData.ms_url.Split(new char[] { '▅' }, StringSplitOptions.RemoveEmptyEntries);
                }
                else
                {
                    arrString = CalChordsDataToMSString();
                }

                _dealMSStr(arrString);
                return;
            }

            RenderInfor renderInfor = new RenderInfor();
            renderInfor.baseNoteWidth = 130;
            renderInfor.type = RenderType.CENTER;
            musicScoreRender = BGTParse.render(renderInfor, new int[] { 0 });

            //msInsId --> MIDI实例化句柄
            IntPtr msInsId = BGTParse.currentMSRenderPtr();
            /*和弦数据*/
            _chordData = musicScoreRender.trackRenderArr[0].chordRenderArr;
            moveSpeed = musicScoreRender.trackRenderArr[0].measureRenderArr[0].tempo;

            beatRenderArr = musicScoreRender.trackRenderArr[0].beatRenderArr;
            stringNum = musicScoreRender.trackRenderArr[0].stringNum;
            isGuitar = stringNum > 5;
            rhythmTime = 60f / moveSpeed;
            rhythmCount = musicScoreRender.trackRenderArr[0].measureRenderArr[0].numerator;


            MidiPlayer.createWithMSRender(msInsId, sf2SoundPath, null, null);
            for (int i = 0; i <= musicScoreRender.trackNum; i++)
            {
                MidiPlayer.turnOffTrack(i);
            }

            subsectionWidth = (chordFollowRt.rect.width - startChordOff) / 3 / rhythmCount;
        }
        /// <summary>
        /// 计算和弦数据源
        /// </summary>
        private ChordRender CalChordRender(JSONNode chordNode)
        {
            // Converts one chord JSON node into a ChordRender. The name loses its quotes, and each
            // fret and finger entry is parsed as sbyte, which throws on non-numeric or
            // out-of-range text.
            ChordRender chord = new ChordRender();
            var name = chordNode["name"].ToString();
            var fretArr = chordNode["fretArr"].AsArray;
            var fingerArr = chordNode["fingerArr"].AsArray;

            chord.markName = name.Replace("\"", "");
            chord.fretArr = new sbyte[fretArr.Count];
            chord.fingerArr = new sbyte[fingerArr.Count];
            for (int j = 0; j < chord.fretArr.Length; j++)
            {
                chord.fretArr[j] = sbyte.Parse(fretArr[j]);
            }
            for (int j = 0; j < chord.fingerArr.Length; j++)
            {
                chord.fingerArr[j] = sbyte.Parse(fingerArr[j]);
            }
            return chord;
        }

        /// <summary>
        /// 通过和弦数组 拼接出一个MS字符串
        /// </summary>
        private string[] CalChordsDataToMSString()
        {
            // Builds one MS string from the chords JSON: a fixed header at tempo 60 in 4/4, then
            // one tab entry per chord, with the whole list repeated study_time times. A study_time
            // of 0 yields only the header. Muted frets are written as x, and a base fret above 1
            // is appended after a dash.
            string[] ret = new string[1];
            var strnum = ApplicationData.isGuitarOrEGuitar() ? "6" : "4";
            string dataStr = "@Tab{\\name “和弦” \\string " + strnum + " }@M {\\tempo 60 \\time 4/4},`4 4 4 4`,  o o o o;";

            var chordsData = JSONNode.Parse(this.initData.chords).AsArray;
            
            for (int chordIndex = 0; chordIndex < chordsData.Count; chordIndex++)
            {
                int minFretPosition = -1;
                int maxFretPosition = -1;
                int minBarePosition = 1;

                JSONNode chord = chordsData[chordIndex];
                JSONArray fretArr = chord["fretArr"].AsArray;
                for (int i = 0; i < fretArr.Count; i++)
                {
                    int fretPos = fretArr[i];

                    if (fretPos > -1 && minFretPosition == -1)
                        minFretPosition = fretArr[i];

                    if (fretPos > -1)
                        minFretPosition = fretPos < minFretPosition ? fretPos : minFretPosition;

                    maxFretPosition = fretPos > maxFretPosition ? fretPos : maxFretPosition;
                }

                // High-position chords are shifted. For frets {12,12,13,14,-1,-1} the lowest
                // played fret is 12, so 11 is subtracted from every fret of 10 or more, giving
                // {1,1,2,3,-1,-1} with baseFret 11. The shifted values are written into
                // chordsData, which the loop below reads.
                if (maxFretPosition >= 10)
                {
                    minBarePosition = minFretPosition - 1;
                    // 遍历fretArr需要计算"品"的相对位置，移位计算值保存为baseFret
                    for (int i = 0; i < fretArr.Count; i++)
                    {
                        if (fretArr[i] >= 10)
                            fretArr[i] = fretArr[i] - minBarePosition;
                    }

                    chordsData[chordIndex]["baseFret"] = minBarePosition;
                } 
            }

            for (var ry = 0; ry < initData.study_time; ry++)
            {
                for (int chordIndex = 0; chordIndex < chordsData.Count; chordIndex++)
                {
                    JSONNode chord = chordsData[chordIndex];
                    JSONArray fretArr = chord["fretArr"].AsArray;
                    string s1 = "`1`,s51ddd," + chord["name"] + ":";
                    // A non-zero instrument type switches to the other tab prefix.
                    if (Singleton<ApplicationData>.Instance.instrumentTypeInt != 0)
                    {
                        s1 = "`1`,s41ddd," + chord["name"] + ":";
                    }

                    for (int i = 0; i < fretArr.Count; i++)
                    {
                        if (fretArr[i].AsInt == -1)
                        {
                            s1 += "x";
                        }
                        else
                        {
                            s1 += fretArr[i].ToString();
                        }
                    }

                    if (chord["baseFret"] != null)
                    {
                        int baseFret = (int)chord["baseFret"];
                        if (baseFret > 1)
                        {
                            s1 += "-" + baseFret;
                        }
                    }
                    s1 += ";";

                    dataStr += s1;

                }
            }

            ret[0] = dataStr;
            return ret;
        }

        private void ClickMetronomeBtn(bool isOpenMetronome)
        {
        }

        #endregion

        #region UIManage
        /// <summary>
        /// Creates one card per beat step and places it at startChordOff + subsectionWidth × i;
        /// card 5 at 100 per beat sits at 400 + 500 = 900. Every rhythmCount-th card is a chord
        /// point, and the cards in between belong to the same chord. Existing card objects are
        /// reused by index.
        /// </summary>
        private void SetData_ChordRhythm()
        {
            int index = (chordDataList.Count * rhythmCount) - (rhythmCount - 1);
            ChordRhythmCardData[] cardArr = new ChordRhythmCardData[index];
            int chordIndex = 0;
            // Cards sit at minus half the parent's height.
            float height = courseItemObj.parent.GetComponent<RectTransform>().rect.height * 0.5f;
            for (int i = 0; i < index; i++)
            {
                ChordRhythmCardData card;
                if (rhythmChordDataArr != null && i < rhythmChordDataArr.Length && rhythmChordDataArr[i] != null)
                {
                    card = rhythmChordDataArr[i];
                }
                else
                {
                    card = new ChordRhythmCardData(this.rhythmRollList, courseItemObj.name, this.courseItemObj.rect.width, courseItemObj.rect.height);
                }
                if (i % rhythmCount == 0)
                {
                    chordIndex = i / rhythmCount;
                    card.isChordPoint = true;
                    card.chordItemData = chordDataList[chordIndex].data;
                }
                else
                {
                    chordDataList[chordIndex].data.name = "";
                    card.isChordPoint = false;
                    card.chordItemData = chordDataList[chordIndex].data;
                }
                card.itemData = chordDataList[chordIndex];
                card.isShowChord = initData.isShowChord;
                card.emplayer = this;
                card.index = i;
                float X = startChordOff + subsectionWidth * i;
                card.realChordOffsetWidth = X;
                cardArr[i] = card;
                rhythmRollList.SetAddData(card, new Vector3(X, -height, -50), i);
            }
            rhythmChordDataArr = cardArr;
        }

        public void _CurrBeatPlayCalc(int currChordIndex)
        {

        }

        /// <summary>
        /// Returns each card that has a live card object and data to the neutral state with score
        /// 0.
        /// </summary>
        public void ClearChordItemState()
        {
            if (rhythmChordDataArr == null || rhythmChordDataArr.Length == 0)
            {
                return;
            }
            for (int i = 0; i < rhythmChordDataArr.Length; i++)
            {
                var item = rhythmChordDataArr[i];
                var value = item._cardObj as ChordRhythmCard;
                if (value != null && value.data != null)
                {
                    value.SetUserPlaySingIsCorrect(EPlaySingState.e00_null, 0);
                }
            }
        }
        #endregion
        #region 和弦跟随移动
        /// <summary>
        /// One beat step of rhythm follow, driven by the MoveTime timer. It scrolls the strip so
        /// card currChordIndex reaches the decision line, masks the chord just passed, unmasks the
        /// next one, and on a named card tells AudioLibRhythm which chord to listen for. It then
        /// advances: at chordCount the run ends; otherwise it reschedules itself one rhythmTime
        /// later while still moving.
        /// </summary>
        private void ChordFollowMove()
        {
            if (isRetreat || !isPlayMove)
            {
                return;
            }

            float endPos = subsectionWidth * currChordIndex;
            PlayAnim();

            decisionLineRt.gameObject.setColor(UtilTools.hexToColor("9E43ED"));

            m_bottomRect.gameObject.setPositionX(-endPos);
            if (currChordIndex == 1)
            {
                AddTimer(0.01f, "delaySetPos", () =>
                {
                    m_bottomRect.gameObject.setPositionX(-endPos);
                });
            }

            // With 4 beats, step 5 masks card 4, the chord just passed since (5 - 1) % 4 == 0, and
            // unmasks card 8, the next chord point ((5 / 4) + 1) × 4.
            if ((currChordIndex - 1) % rhythmCount == 0)
            {
                var value = rhythmChordDataArr[currChordIndex - 1]._cardObj as ChordRhythmCard;
                if (value != null)
                {
                    value.SetMaskState(true);
                }
            }
            if (currChordIndex % rhythmCount != 0)
            {
                int num = ((currChordIndex / rhythmCount) + 1) * rhythmCount;
                if (num < rhythmChordDataArr.Length)
                {
                    var value = rhythmChordDataArr[num]._cardObj as ChordRhythmCard;
                    if (value != null)
                    {
                        value.SetMaskState(false);
                    }
                }
            }

            #region 演奏监听
            isPlayFollowRecognize = true;

            // Only cards with a chord name start listening; the chord number passed is
            // currChordIndex / rhythmCount.
            if (currChordIndex >= 0 && currChordIndex < rhythmChordDataArr.Length && rhythmChordDataArr[currChordIndex].chordItemData.name != "")
            {
                currDistinguishChordIndex = currChordIndex;
                AudioLibRhythm.Collision(1, currChordIndex / rhythmCount, this.rootRt.gameObject);
            }
            #endregion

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

                //旋律结束播放回调

                if (!isRetreat)
                {
                    // The end waits 0.6 s. Runs shorter than eight chords must meet the error
                    // ratio through JudgeisPass; longer runs always pass.
                    U3dUtils.CDelay.Delay(0.6f, false).onCallback = (U3dUtils.CDelay delay1) =>
                    {
                        if (rootRt == null || !rootRt.gameObject.activeInHierarchy)
                            return;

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

            if (isPlayMove)
            {
                AddTimer(rhythmTime, "MoveTime", () =>
                {
                    ChordFollowMove();
                });
            }


        }

        private void PlayAnim()
        {
            // Pulses the decision line animation: it scales to 1 over 0.1 s, then resets to 0.5
            // and hides.
            animLineRt.gameObject.SetActive(true);
            animLineRt.DOScale(1, 0.1f).OnComplete(() =>
            {
                animLineRt.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                animLineRt.gameObject.SetActive(false);
            });
        }

        // 清除弦的状态
        public void ClearFingerState()
        {
            for (int i = 0; i < stringRtList.Length; i++)
            {
                stringRtList[i].correctObj.SetActive(false);
                stringRtList[i].curPlayObj.SetActive(false);
            }
        }
        /// <summary>
        /// 判断诊断，设置对应颜色
        /// </summary>
        public void JudgeUserRightWrong(int currBeatIndex, Action<int> callback, bool isSuccess = false, int score = 60)
        {
            // Grades one beat card. The decision line turns green or red, the card records its
            // state and score, and _JudgeCheck may start a scroll-back. The default score of 60
            // equals the per-card full mark that CalcScore divides by. A card without a live card
            // object is ignored.
            ChordRhythmCardData chordRhythmCardData = rhythmChordDataArr[currBeatIndex];
            ChordRhythmCard chordRhythmCard = chordRhythmCardData._cardObj as ChordRhythmCard;
            if (null == chordRhythmCard)
                return;

            Color color = color_def;
            if (isSuccess)
            {
                color = color_success;
            }
            else
            {
                color = color_fail;
            }
            decisionLineRt.gameObject.setColor(color);
            chordRhythmCard.SetUserPlaySingIsCorrect(isSuccess ? EPlaySingState.e01_success : EPlaySingState.e02_error, score);
            _JudgeCheck(currBeatIndex, callback);
        }

        /// <summary>
        /// 满足回退所要的累加数，就回退
        /// </summary>
        private void _JudgeCheck(int currBeatIndex, Action<int> callback)
        {
            // Checks errors at the end of each group of eight chords. With 4 beats, card 28 is
            // chord 8 (28 / 4 + 1), so cards (8 - 8) × 4 = 0 through 28 are counted. Card 60
            // closes chord 16 and checks cards 32 through 60.
            int chorLen = currBeatIndex / rhythmCount + 1;
            int reminder = chorLen % 8;
            if (chorLen > 0 && 0 == reminder)
            {
                int v = (chorLen - 8) * rhythmCount;
                MisjudgmentCount(v, currBeatIndex, callback);
            }
            else if (chorLen >= rhythmChordDataArr.Length)
            {
                int v = 0;
                if (chorLen >= 8)
                {
                    v = (chorLen - (chorLen + 1) % 8);
                }
                else
                {
                    v = 0;
                }

                MisjudgmentCount(v, currBeatIndex, callback);
            }
        }
        /// <summary>
        /// 错误计数
        /// </summary>
        private void MisjudgmentCount(int startIndex, int currBeatIndex, Action<int> callback)
        {
            // Errors are counted over the window's cards, from startIndex through currBeatIndex.
            int misCount = 0;
            for (int i = startIndex; i <= currBeatIndex; i++)
            {
                var item = rhythmChordDataArr[i];
                UnityEngine.Debug.LogError($"_JudgeCheck..错误退回....{item.index}.......{item.chordItemData.name}......{item.userPlaySingState}..../{misCount}/{errorReturnCount}.");
                if (item.userPlaySingState == EPlaySingState.e02_error)
                {
                    misCount++;
                }
            }


            // A scroll-back needs at least one error and at least errorReturnCount of them. The
            // window plus the next rhythmCount cards are logged with their chord-point scores
            // before callback scrolls back to startIndex.
            if (misCount >= errorReturnCount && misCount != 0)
            {
                isRetreat = true;
                StopMidi();
                DelayTimer("MoveTime");
                ErrorReturnData item = new ErrorReturnData(startIndex, currBeatIndex + rhythmCount, 1);
                JSONArray josn = new JSONArray();
                for (int i = startIndex; i <= currBeatIndex + rhythmCount && i < rhythmChordDataArr.Length; i++)
                {
                    var curr = rhythmChordDataArr[i];

                    UnityEngine.Debug.Log($"和弦分数.....{i}.....{curr.chordItemData.name}....score={curr.score}.....isShowChord={curr.isShowChord}");
                    if (string.IsNullOrEmpty(curr.chordItemData.name) || !curr.isChordPoint)
                    {
                        continue;
                    }
                    josn.Add(curr.score);
                }
                item.scoreArrString = josn;
                errorReturnLogList.Add(item);

                callback(startIndex);
            }
        }

        /// <summary>
        /// 根据节奏数值 跟 索引位置 来 算出对应小节的位置
        /// </summary>
        private int GetMeasureIndex(int beatIndex)
        {
            return beatIndex;
        }

        /// <summary>
        /// 结束时判断是否过关
        /// </summary>
        private bool JudgeisPass()
        {
            int wrongCount = 0;
            // wrongCount includes every card in an error state, chord points and in-between beats
            // alike.
            for (int i = 0; i < rhythmChordDataArr.Length; i++)
            {
                ChordRhythmCardData item = rhythmChordDataArr[i];
                if (item.userPlaySingState == EPlaySingState.e02_error)
                {
                    wrongCount++;
                }
            }
            // The chord count uses integer division before the float cast, e.g. 17 cards / 4 = 4.
            // One wrong card out of 4 gives 0.25, which is floored to 25, and it passes when
            // error_back_ratio is at least 0.25.
            float chordCount_temp = rhythmChordDataArr.Length / rhythmCount;
            float p1 = wrongCount * 1.0f / chordCount_temp;
            float p2 = Mathf.FloorToInt(p1 * 100f);

            if (p2 <= initData.error_back_ratio * 100)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 错误回退 回退
        /// </summary>
        private void _ErrorReturn(int returnIndex)
        {

            // Scrolls the strip back to card returnIndex and restarts after the manager's error
            // image and a 3-2-1 count-down. From the third scroll-back on, the skip button is
            // shown. Cards from returnIndex are reset, and the strip moves by the card's offset
            // from startChordOff: card 8 at 100 per beat gives 1200 - 400 = 800, so it moves to x
            // = -800 over 1 s.
            errorReturnTotalCount++;
            errorReturnRepeatCount++;
            if (errorReturnRepeatCount >= 3)
            {
                BranchSendEventToManageObj(new object[] {
                        "tag_setIsShowSkipBtn",
                         "isShow",true,
                         
                         "showText","跳过整条练习"
                            });
            }

            //退回
            ChordRhythmCardData ck1;
            ck1 = rhythmChordDataArr[returnIndex];
            float offect = ck1.realChordOffsetWidth - startChordOff;

            isReturning = true;
            BranchSendEventToManageObj(new object[] {
                "tag_showRrrorReturnImage",
                "callback",new Action(delegate ()
                {
                    // Resets up to eight chords' worth of cards, one error window, skipping
                    // unnamed cards and cards without a live object.
                    for (int i = returnIndex; i < returnIndex + rhythmCount * 8; i++)
                    {
                        if (i < rhythmChordDataArr.Length)
                        {
                            var item = rhythmChordDataArr[i];
                            if (item.chordItemData.name != "" && item._cardObj != null)
                            {
                                var cardItem = item._cardObj as ChordRhythmCard;
                                cardItem.SetUserPlaySingIsCorrect(EPlaySingState.e00_null, 0);
                            }
                        }
                    }

                    m_bottomRect.DOLocalMove(Vector3.right * -offect, 1f).onComplete = delegate ()
                    {
                        decisionLineRt.gameObject.setColor(UtilTools.hexToColor("9E43ED"));
                        Action<EStartWait> action1 = a =>
                        {
                            isReturning = false;
                            isRetreat = false;
                            currChordIndex = returnIndex;
                            currPalyIndex = returnIndex;
                            isEnd = false;

                            if (rootRt == null || !rootRt.gameObject.activeInHierarchy)
                                return;


                            _CurrBeatPlayCalc(currChordIndex);

                            if (isPlayMove)
                            {
                                // Resumes at (currChordIndex - 1) beats, the same rule
                                // _BranchSetIsPlay uses.
                                var playTime = (currChordIndex - 1) * rhythmTime;
                                if (currChordIndex % rhythmCount == 0)
                                {
                                    var value = rhythmChordDataArr[currChordIndex]._cardObj as ChordRhythmCard;
                                    if (value != null)
                                    {
                                        value.SetMaskState(false);
                                    }
                                }

                                PlayMidi(playTime);

                                // The backing mp3 restarts only when returning to card 0.
                                if (currChordIndex == 0)
                                {
           	                        if (!string.IsNullOrEmpty(initData.bgt_mp3_url))
                                    {
                                        var path = CUrlPathUtil.URLToPath(initData.bgt_mp3_url);

                                        AudioManager.Instance.PlayUrl(path, null, null);
                                    }
                                }

                                ChordFollowMove();
                            }
                        };
                        BranchSendEventToManageObj(new object[] {
                            "tag_play321CountDown",
                            "iGame",this,
                            "callback",action1
                        });
                    };
                })
            });
        }

        private void _SetPlayEnd(bool isPlayEnd)
        {
            // Builds the result for the manager. Wait-play logs each chord's index, name, total
            // errors, total wait time to two decimals, result type and frets. Rhythm follow adds
            // the computed score, the card log, the scroll-back log and count, and whether to show
            // the score page.
            U3dUtils.CDelay.RemoveDelay(DelayKey_e0_fingerboardPlay);
            /// 结算数据模版
            IGameResultData result = new IGameResultData(true, isPlayEnd);
            result.completeIsHasGetPastAnim = true;

            if (initData.chord_type == ChordGameType.e2_chordWaitPlay)
            {
                JSONArray data = new JSONArray();
                foreach (var item in index_chordNodeDic)
                {
                    var itemdata = item.Value.waitPlaySingTipsData;
                    JSONObject obj = new JSONObject();
                    obj["index"] = itemdata.index;
                    obj["chord"] = item.Value.chordNameText.text;
                    obj["error_count"] = itemdata.recognizeErrorTotalCount;
                    obj["duration"] = itemdata.totalWiatTime.ToString("0.00");
                    obj["result_type"] = (int)itemdata.eResultType;
                    obj["fretArr"] = string.Join(",", item.Value.chordNodeItem.getFretArr());
                    // Entries are stored at each chord's index, not in dictionary order.
                    data[itemdata.index] = obj;
                }
                string study_log = data.ToString("  ");
                result.study_log = study_log;
            }

            else if (initData.chord_type == ChordGameType.e3_chordRhythmFollow)
            {
                CalcScore(out var score, out var studyData);
                var error_return_log = GRhythmErrorReturnCheck.ResultDataLog.GetData(errorReturnLogList);
                result.paraDataDic["error_return_log"] = error_return_log;
                result.back_count = errorReturnTotalCount;
                result.score = score;
                result.study_log = studyData;
                result.isShowSettlementPanel = initData.is_show_score_page;
            }
            BranchIGameEnd(result);
        }

        private void CalcScore(out int totalScore, out string studyData)
        {
            // Scores only the graded cards, skipping neutral and default-correct ones, as a
            // percentage of 60 per card, minus 5 per scroll-back capped at 20. Two cards scoring
            // 60 and 30 give 90 × 100 / 120 = 75; three scroll-backs bring it to 60. Integer
            // division truncates.
            totalScore = 0;
            var setIndex = 0;
            var errCount = 0;
            var lineScore = 0;

            var jArry = new JSONArray();
            for (int i = 0; i < rhythmChordDataArr.Length; i++)
            {
                var item = rhythmChordDataArr[i];
                if (item.userPlaySingState == EPlaySingState.e00_null || item.userPlaySingState == EPlaySingState.e04_defCorrect)
                    continue;

                if (item.userPlaySingState == EPlaySingState.e02_error)
                {
                    errCount++;
                }

                lineScore += item.score;

                JSONObject jsonObject = new JSONObject();
                jsonObject["index"] = item.index;
                jsonObject["score"] = item.score;
                jsonObject["chord"] = item.chordItemData.name;
                jsonObject["fretArr"] = string.Join(",", item.chordItemData.fretArr);

                jArry[setIndex] = jsonObject;
                setIndex++;
            }
            studyData = jArry.ToString("  ");

            var decScore = errorReturnTotalCount * 5;
            if (decScore > 20)
            {
                decScore = 20;
            }

            totalScore = lineScore * 100 / (setIndex * 60) - decScore;
        }
        #endregion

        #region 矫正 和弦单个显示声音显示问题
        private int[] ConvertIntArr(sbyte[] jsonArray)
        {
            if (jsonArray == null)
            {
                return null;
            }
            int size = jsonArray.Length;
            int[] arr = new int[size];
            for (int i = 0; i < size; i++)
            {
                arr[i] = jsonArray[i];
            }
            return arr;
        }
        /// <summary>
        /// 安全措施，bgt解析异常的情况
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="arr"></param>
        /// <returns></returns>
        private T[] Test_ConvertIntArr<T>(T[] arr)
        {
            // Cuts arrays longer than stringNum to their first stringNum entries, so seven entries
            // on a six-string score keep indices 0 to 5. Shorter arrays are returned unchanged.
            if (arr == null)
                return null;

            if (arr.Length > stringNum)
            {
                T[] newArr = new T[stringNum];
                for (var ry = 0; ry < newArr.Length; ry++)
                {
                    newArr[ry] = arr[ry];
                }

                return newArr;
            }

            return arr;
        }

        private float[] chordFretToFloatArr(int[] jsonArray)
        {
            if (jsonArray == null)
            {
                return null;
            }
            int size = jsonArray.Length;
            float[] arr = new float[size];
            for (int i = 0; i < size; i++)
            {
                arr[i] = jsonArray[i];
            }
            return arr;
        }

        /// <summary>
        /// 状态转换为颜色显示方式
        /// </summary>
        public GameObject[] changeToChordStatusMode(GameObject chordBgNodeObj)
        {
            // Creates stringNum thin bars spaced evenly across the chord background, anchored
            // bottom-left with zero height. The array is filled in reverse: with a width of 150
            // and six strings, the bar at x = 0 goes to slot 5 and the bar at x = 150 to slot 0.
            GameObject[] chordStringStatusArr = new GameObject[stringNum];

            float spacing = chordBgNodeObj.getContentRectSize().x / (stringNum - 1);
            for (int i = 0; i < stringNum; ++i)
            {
                GameObject stringBackItem = new GameObject("line" + i);
                var stringBackItemRt = stringBackItem.AddComponent<RectTransform>();

                stringBackItemRt.anchorMin = Vector2.zero;
                stringBackItemRt.anchorMax = Vector2.zero;
                stringBackItemRt.pivot = new Vector2(0.5f, 0);
                stringBackItemRt.sizeDelta = new Vector2(4, 0);
                stringBackItemRt.anchoredPosition3D = new Vector3(i * spacing, 0, -1);
                var image = stringBackItem.AddComponent<Image>();
                image.color = color_success;
                chordStringStatusArr[(stringNum - 1) - i] = stringBackItem;
                chordBgNodeObj.addChild(stringBackItem);
            }
            return chordStringStatusArr;
        }

        /// <summary>
        ///  每根弦是否正确（状态）
        /// </summary>
        public void updateChordStatus(int status, GameObject[] chordStringStatusList)
        {
            // Animates the per-string bars. Status 1 grows every bar to full height over 0.2 s.
            // Otherwise each string in stringBackTonesDic is drawn by its level: between 0 and 1,
            // a green bar of twice that fraction (0.3 gives 60%); 1, a full green bar; 0, a full
            // red bar fading in and out over 0.8 s; -1, no visible bar. Green bars shrink back
            // over 0.3 s.
            if (1 == status)
            {
                for (int i = 0; i < stringNum; i++)
                {
                    GameObject stringItem = chordStringStatusList[i];
                    if (stringItem == null)
                    {
                        return;
                    }

                    stringItem.setVisible(true);
                    RectTransform rt = (RectTransform)stringItem.transform;
                    rt.DOSizeDelta(new Vector2(4, chordBgHeight), 0.2f).SetAutoKill();
                }
            }
            else
            {
                #region 新的逻辑
                foreach (var item in stringBackTonesDic)
                {
                    float length = 0f;
                    GameObject stringItem = chordStringStatusList[item.Key];
                    RectTransform rt = stringItem.GetComponent<RectTransform>();
                    if (item.Value > 0 && item.Value < 1)
                    {
                        length = item.Value * 2 * chordBgHeight;
                        stringItem.setColor(color_green);
                    }
                    else if (item.Value == 1)
                    {
                        length = item.Value * chordBgHeight;
                        stringItem.setColor(color_green);
                    }
                    else if (item.Value == 0)
                    {
                        length = chordBgHeight;
                        stringItem.setColor(color_red);
                        stringItem.setAlphaAll(0);
                        rt.sizeDelta = new Vector2(4, chordBgHeight);
                    }

                    if (item.Value == 0)
                    {
                        stringItem.gameObject.GetComponent<Image>().DOFade(1f, 0.4f).OnComplete(delegate ()
                        {
                            stringItem.gameObject.GetComponent<Image>().DOFade(0f, 0.4f).OnComplete(delegate ()
                            {
                                rt.sizeDelta = new Vector2(4, 0);
                            });
                        });
                    }
                    else
                    {
                        rt.DOSizeDelta(new Vector2(4, length), 0.5f).OnComplete(delegate ()
                        {
                            rt.DOSizeDelta(new Vector2(4, 0), 0.3f);
                        });
                    }

                }
                #endregion
            }

        }

        /// <summary>
        /// 解析和弦  细粒度点的值     100,150,200,枚举，0，1，2，3
        /// </summary>
        public int[] chordFretArr2PitchArr(sbyte[] fretArr, int[] tuneArr = null)
        {
            // Turns frets into one value per string: the string's base value from tuneArr plus the
            // fret, while a muted fret (-1) keeps the base value. Without tuneArr, six-entry fret
            // arrays use the six-value table and all others the four-value table.
            if (tuneArr == null)
            {
                if (fretArr.Length == 6)
                    tuneArr = new int[6] { 64, 59, 55, 50, 45, 40 };
                else
                    tuneArr = new int[4] { 69, 64, 60, 67 };
            }

            var tempList = new List<int>();

            for (var ry = 0; ry < fretArr.Length; ry++)
            { 
                var value = fretArr[ry];
                int thisPitchValue = tuneArr[ry];
                if (value >= 0)
                {
                    thisPitchValue = tuneArr[ry] + value;
                }

                tempList.Add(thisPitchValue);
            }

            return tempList.ToArray();
        }

        /// <summary>
        /// 解析单个和弦弦的值
        /// </summary>
        private Dictionary<int, int> chordPitchArr2TonesDic(sbyte[] fretArr)
        {
            // Maps each string index to the pitch class of its note, (base + fret) % 12, or -1
            // when muted; fret 3 on a base of 64 gives 67 % 12 = 7. ShowRecognizeTip reads
            // recognizer levels at these positions.
            int[] tuneArr = null;
            if (tuneArr == null)
            {
                if (fretArr.Length == 6)
                    tuneArr = new int[6] { 64, 59, 55, 50, 45, 40 };
                else
                    tuneArr = new int[4] { 69, 64, 60, 67 };
            }

            Dictionary<int, int> stringTonesIndex = new Dictionary<int, int>();

            for (int i = 0; i < fretArr.Length; i++)
            {
                int v = fretArr[i]; //弹的弦数
                int v1 = tuneArr[i]; //当前弦的绝对值
                int v2 = -1; //绝对值 %12 的结果

                if (v >= 0)
                {
                    v1 = tuneArr[i] + v;  //把当前string跟和弦弹的弦加在一起  判定实时反馈是哪根弦 ， 64,59,55,50,45,40，
                    v2 = v1 % 12;
                }

                stringTonesIndex[i] = v2;
            }

            return stringTonesIndex;
        }

        #endregion

        #region 播放計時音頻
        /// <summary>
        /// 添加提醒音频
        /// </summary>
        /// <param name="time"></param>
        /// <param name="url"></param>
        private void AddAudioRemind(float time, string url)
        {
            // Plays url after time seconds under the PlayAudio key. A missing url queues nothing,
            // and the timer does nothing if the root has become inactive.
            if (url != null && !string.IsNullOrEmpty(url))
            {
                AddTimer(time, "PlayAudio", () =>
                {
                    AudioManager.Instance.PlayUrl(url, null, null);
                });
            }
        }
        #endregion

        #region Midi 相关功能

        /// <summary>
        /// 播放midi
        /// </summary>
        private void PlayMidi(float sec)
        {
        }

        /// <summary>
        /// 继续播放midi
        /// </summary>
        private void ContinueMidi()
        {
            MidiPlayer.start();
        }

        /// <summary>
        /// 暂停midi
        /// </summary>
        private void StopMidi()
        {
        }

        private void StopAudio()
        {
            AudioManager.Instance.StopMp3();
        }

        /// <summary>
        /// Stops and frees the MIDI player and the parsed BGT score. Every parse path calls it
        /// first, so only one score is loaded at a time.
        /// </summary>
        private void FreeBGT()
        {
            MidiPlayer.stop();
            MidiPlayer.free();
            BGTParse.bgt_free();
        }
        #endregion

        /// <summary>
        /// Only rhythm follow gets count-down data; the other modes receive null.
        /// </summary>
        public Midi321CountDownData Get321Data()
        {
            Midi321CountDownData data = new Midi321CountDownData();
            data.Init(musicScoreRender, musicScoreRender.trackRenderArr[0]);
            data.isSpeak = false;
            if (initData.chord_type == ChordGameType.e3_chordRhythmFollow)
                return data;
            else
                return null;
        }
        public bool IsRhythmMode()
        {
            if (initData.chord_type == ChordGameType.e3_chordRhythmFollow)
                return true;
            else
                return false;
        }
        public bool IsAudioRecorder()
        {
            return true;
        }

        public bool IsEveryDayOnTuner()
        {
            return true;
        }
    }
}
