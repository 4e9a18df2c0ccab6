/*
 * Runs an interactive guitar or ukulele tuner. The native audio processor reports detected
 * frequencies to the static tuneCallBack, which hands them to the live instance. filterToneData
 * keeps the last four readings and getEffectData turns them into a median-filtered average, then
 * updateCursor1 compares that frequency with the current string's TunerRule: it moves and colours
 * the cursor, or within 1 Hz marks the string matched through matchOne and playMatchVoice. The
 * guide paths (audio, video, in-class) step currentGuideIndex downward through the strings and
 * fire successCallback or allElasticCorrectBack once the required strings are done, while
 * playAudio pauses recognition for the length of each prompt. Show, setTunerRule and setTunerInfo
 * set the rule table, string buttons and per-string state, so they have to run before readings
 * arrive; BIT playback replays recorded frequencies through the same cursor path from Update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using RenderHeads.Media.AVProVideo;

using XLua;
using UnityEngine;
using UnityEngine.UI;
using Core.UI;
using Com.IMMusician.Tuner;
using DG.Tweening;
using com.immusician.Audio;
using Assets.Scripts.Tuner;
using Assets.Scripts.Utils;
using UnityEngine.EventSystems;
using UnityEngine.Audio;
using AOT;
using Spine.Unity;
using Md5;
using UI00;
using Beebyte.Obfuscator;
using CSAdapter;
using AppScripts.EngineCore.Utils;
using U3dFixCommon;
using U3dHotfix.IGames;
using U3dComm;
using Platform;
using UI00.Logic;

/// <summary>
/// Implements the ITunerLand members used by the lesson player (show and hide, BIT playback and
/// events, recognition and guide control) and publishes itself through the static instance field so
/// the native callback can reach it.
/// </summary>
public class TunerLand1004 : ITunerLand
{
    /// <summary>
    /// Direction of the latest offset from the target, as worked out by dispatchTunePath; None is
    /// the starting value that Hidden restores.
    /// </summary>
    private enum TuneState
    {
        None = -1,
        Correct = 0,
        Lower = 1,
        Highter = 2,
        NoAudio = 3
    }

    /// <summary>
    /// Tip chosen by dispatchTunePath from the previous and current direction. The numeric values
    /// double as the second index into tunerData's durArr and offArr tables in getVideoDur and
    /// getVideoOff, so reordering members changes which video segment plays; None (-1) makes those
    /// lookups return 0.
    /// </summary>
    private enum TuneTipsState
    {
        None = -1,
        BeginTune = 0,
        Correct = 1,
        Lower = 2,
        Highter = 3,
        LowerCarryOn = 4,
        LowerWrong = 5,
        LowerTooHight = 6,
        HighterCarryOn = 7,
        HighterWrong = 8,
        HightTooLow = 9,

        /// <summary>
        /// Escalated forms, reached when the same Wrong or CarryOn tip is produced on two readings
        /// in a row.
        /// </summary>
        LowerWrongWrong = 10,
        LowerCarryOnAudio = 11,
        HightWrongWrong = 12,
        HightCarryOnAudio = 13,
    }

    /// <summary>
    /// Index of the string being tuned, used for ruleArr, stringNameBtns, stringLineObjs and
    /// correctStringDic alike; every write is logged at error level, and updateCursor1 can write it
    /// on each reading in auto mode.
    /// </summary>
    private int currIndex
    {
        get
        {
            return _currentIndex;
        }
        set
        {
            Debug.LogError(string.Format("设置调音器.索引.......currIndex={0}/{1}",value,_currentIndex));
            _currentIndex = value;
        }
    }

    /// <summary>
    /// When true, updateCursor1 and updateUIForDragPos pick the string from the detected frequency
    /// through getMatchPos instead of keeping the string the user selected.
    /// </summary>
    private bool isAutoMode
    {
        get
        {
            return _isAutoMode;

        }
        set
        {
            Debug.LogError(string.Format("设置调音器.制动模式.......isAutoMode={0}", value));
            _isAutoMode = value;
        }
    }

    [SerializeField]
    public CCStaveSpriteSet spriteSet;

    /// <summary>
    /// Optional test controls: when testBtn is assigned, Start wires it to parse freInput and feed
    /// the value to testChange.
    /// </summary>
    [SerializeField]
    public UnityEngine.UI.Button testBtn;
    [SerializeField]
    public InputField freInput;

    /// <summary>
    /// Shown while recognition is disabled (setRecognizeEnable) and hidden again on enable and in
    /// Start.
    /// </summary>
    [SerializeField]
    public GameObject coverObj;

    [SerializeField]
    public GameObject instrumentModelContainerObj;

    [SerializeField]
    public GameObject tipBgObj;

    /// <summary>
    /// Parallel per-string lists built by initInstumentModel in string order, so entry i of each
    /// belongs to string i, the same index used for ruleArr.
    /// </summary>
    List<GameObject> stringLineObjs = new List<GameObject>();
    List<GameObject> stringNameObjs = new List<GameObject>();
    List<StringButton> stringNameBtns = new List<StringButton>();
    /// <summary>
    /// Built-in "which string" prompts loaded by initVoiceAudios; playStringTipVoice points
    /// audioClips at one of the two lists according to instrumentIndex.
    /// </summary>
    List<AudioClip> guitarAcList = new List<AudioClip>();
    List<AudioClip> ukuleleAcList = new List<AudioClip>();
    List<AudioClip> audioClips = new List<AudioClip>();
    /// <summary>
    /// Rolling window of raw readings for filterToneData; it is cleared whenever recognition starts
    /// or stops and around prompts, so readings taken while a prompt plays are not mixed with later
    /// ones.
    /// </summary>
    List<ToneData> toneDataQueue = new List<ToneData>();
    /// <summary>
    /// Strings matched at least once since the last rule or tuning change; matchOne adds each index
    /// once.
    /// </summary>
    List<int> matchStrings = new List<int>();


    /// <summary>
    /// Model currently shown by updateInstrument; initInstumentModel looks up the string buttons
    /// and lines under it.
    /// </summary>
    GameObject instrumentModelObj;

    GameObject cursorTextObj;

    GameObject tunerObj;
    GameObject matchFlgObj;
    GameObject cursorObj;
    RectTransform m_cursorRt;

    GameObject pitchBgObj;

    internal GameObject toggleObj;

    GameObject leftTailObj;
    GameObject rightTailObj;


    GameObject titleObj;
    GameObject maskObj;
    GameObject maskTolleObj;
    internal Button m_tunerSettingBtn;
    Button m_tunerHelpBtn;

    Text pitchText;
    Text cursorText;
    Text titleText;
    Text stringText;
    Button m_skipBtn;

    internal ToggleSwitch m_toggleSwitch;

    /// <summary>
    /// Taken from the tuner object or added in initUI; it is stopped before string prompts and
    /// match sounds so they do not overlap.
    /// </summary>
    AudioSource audioSource;
    AudioClip okClip;

    AudioClip voiceCorrectAc;
    /// <summary>
    /// Built-in high and low hints used by calNeedPlayVoice when the server supplied fewer than two
    /// voices.
    /// </summary>
    AudioClip voiceHightAc;//音高
    AudioClip voiceLowAc;//音低
    AudioClip voiceConfirmAc;//确定

    Vector2 size = Vector2.zero;

    /// <summary>
    /// Active rule table. setTunerRule assigns one of the static arrays directly and setTunerInfo
    /// may replace it with a computed table, so writes through ruleArr can reach guitarRules or
    /// ukuleleRules.
    /// </summary>
    private TunerRule[] ruleArr;
    /// <summary>
    /// Called once all strings are correct (IsAllElasticCorrect) or when the silent in-class guide
    /// has counted transferCount down; set through SetCorrectBack.
    /// </summary>
    private Action allElasticCorrectBack;
    private int _currentIndex;
    private bool isSpecialTunerMode;
    /// <summary>
    /// Cursor offsets of the point1 and point2 markers (x in horizontal layout, y otherwise);
    /// moveCursor colours the cursor green below point1, yellow up to point2 and red from point2
    /// on.
    /// </summary>
    private float point1Y;
    private float point2Y;

    /// <summary>
    /// Largest cursor travel either side of centre; 517 is the default until initUI recomputes it
    /// from the background size.
    /// </summary>
    private float cursorBgLimit = 517f;

    /// <summary>
    /// getEffectData keeps readings in (27, 2000] Hz and getMatchPos accepts the open range (27,
    /// 2000).
    /// </summary>
    private float instrumentMaxFre = 2000;
    private float instrumentMinFre = 27;

    /// <summary>
    /// filterToneData waits for CHECK_MAX_COUNT buffered readings, and getEffectData needs at least
    /// CHECK_MIN_COUNT of them in range and again within 1 Hz of the median before it reports a
    /// frequency.
    /// </summary>
    private int CHECK_MAX_COUNT = 4;
    private int CHECK_MIN_COUNT = 3;
    /// <summary>
    /// Amplitude stamped on every filtered reading that getEffectData returns.
    /// </summary>
    private int SOUND_MAX = -24;//真实值

    private int textWidth = 24;

    private int samplineRate = 32000;

    /// <summary>
    /// Guitar rows from string index 0 (E, 329.6 Hz) down to index 5 (E, 82.4 Hz). The two numbers
    /// after each target bracket it and meet the neighbouring rows' numbers (e.g. 171.01 to 220 and
    /// 129.01 to 171), so getMatchPos finds a band for any reading from 27 to 440 Hz, e.g. 150 Hz
    /// falls to index 3 (D).
    /// </summary>
    public static TunerRule[] guitarRules = new TunerRule[] {
            new TunerRule(0, "E", 329.60f, 288.01f, 440, 6, "e"),
        new TunerRule(1, "B", 246.90f, 220.01f, 288, 6, "b"),
        new TunerRule(2, "G", 196.00f, 171.01f, 220, 6, "g"),
        new TunerRule(3, "D", 146.80f, 129.01f, 171, 6, "d"),
        new TunerRule(4, "A", 110.00f, 95.01f, 129, 6, "a"),
        new TunerRule(5, "E", 82.40f, 27f, 95, 6, "e")
    };

    /// <summary>
    /// Ukulele rows are kept in string index order, not pitch order: index 3 (G, 392 Hz) lies
    /// between indices 0 and 1 in frequency, and getMatchPos scans by index, taking the first band
    /// that holds the reading.
    /// </summary>
    public static TunerRule[] ukuleleRules = new TunerRule[] {
        new TunerRule(0, "A", 440f, 415.01f, 630, 6, "a"),
        new TunerRule(1, "E", 329.60f, 293.01f, 358, 6, "e"),
        new TunerRule(2 ,"C", 261.63f, 162.01f, 293, 6, "c"),
        new TunerRule(3 ,"G", 392, 358.01f, 414f, 6, "g")
    };

    string instrument = "GuitarLandModel";

    /// <summary>
    /// 0 is guitar, 1 ukulele, 2 the electric model in updateInstrument; the guide code treats any
    /// value other than 1 like the guitar, whose last string index is 5.
    /// </summary>
    int instrumentIndex = 0;
    /// <summary>
    /// ruleLength bounds the indices that getOffset accepts and that getMatchPos results may take;
    /// stringNum sizes the button loops. setTunerRule sets both from the chosen table.
    /// </summary>
    int ruleLength = 6;
    int stringNum = 6;
    /// <summary>
    /// Accumulated by updateStringByPracticeRule (one per enabled string) and reset by SetGuidance;
    /// the silent in-class guide decrements it after each confirmed string and finishes when it is
    /// no longer positive.
    /// </summary>
    int transferCount = 0;

    private const string _tag = "TunerLand";
    /// <summary>
    /// Target of the static native callback, set in OnEnable; tuneCallBack reaches the object
    /// through this field alone.
    /// </summary>
    private static TunerLand1004 instance;

    /// <summary>
    /// Recognition gate: when false tuneCallBack empties the buffer instead of processing, and
    /// matchOne ignores matches.
    /// </summary>
    private bool isDoTunering = false;

    private bool _isAutoMode = true;

    /// <summary>
    /// isShowMatch stays true from a match until matchAnim's fade finishes, and readings arriving
    /// meanwhile are dropped; isShowCursor marks a fresh reading and ends the resetCursorAnmi fade
    /// loop early.
    /// </summary>
    private bool isShowMatch = false;
    private bool isShowCursor = false;

    /// <summary>
    /// When false (tuner embedded in a lesson), matchOne stops recognition once all required
    /// strings are selected; setInTunerScene sets it.
    /// </summary>
    private bool isInTunerScene = false;

    string redColor = "EE5F5F";
    string yellowColor = "E8992B";
    string greenColor = "1AA672";

    /// <summary>
    /// Passed unchanged to recognizeClickCallback when the recognise button is clicked.
    /// </summary>
    int recongnizeMode = 2;

    /// <summary>
    /// _curWrongTimes counts off-target readings and lastTick holds the millisecond tick of the
    /// last spoken hint; calNeedPlayVoice speaks after more than three misses and at least 3601 ms
    /// since that tick.
    /// </summary>
    private int _curWrongTimes = 0;
    private long lastTick = 0;

    private bool needAudio = true;

    [NonSerialized]
    public bool isAudioPlayEndStartMatch = true;//音频是否播放完成后再开始识别

    /// <summary>
    /// Plays prompt clips for playAudio; it is initialised on the tuner's transform in Init_Awake.
    /// </summary>
    CAudioPool m_audioPool = new CAudioPool();

    /// <summary>
    /// Set while the server voices request is pending; tuneCallBack drops every reading until the
    /// reply clears it.
    /// </summary>
    bool isLoading = false;

    /// <summary>
    /// isOkPlaying and isVoiceCorrectAcPlaying block high and low hints through
    /// GetIsCorrectAcPlaying; isLowHighPlaying lets playAudio stop a hint MP3 when okClip starts.
    /// </summary>
    bool isOkPlaying = false;
    bool isVoiceCorrectAcPlaying = false;
    bool isLowHighPlaying = false;


    /// <summary>
    /// Init_Awake writes the current date (yyyyMMdd) under the first key.
    /// </summary>
    public const string tag_EveryDaySoundCalibration = "tag_EveryDaySoundCalibration";
    public const string tag_SingleToneWaitTuner = "tag_SingleToneWaitTuner";

    /// <summary>
    /// Tuning name that setTunerInfo treats as standard; any other name switches to special mode.
    /// setTunerInfo changes it to the ukulele name when the app's instrument is ukulele.
    /// </summary>
    string cTunerStandard = "Standard(E A D G B E)";

    private float testFreMax = 494f;
    /// <summary>
    /// Chooses whether cursor geometry uses the x axis (true) or the y axis.
    /// </summary>
    private bool _isHorizontal = true;
    /// <summary>
    /// lastTime is the time of the last accepted match, and updateCursor1 ignores matches within 3
    /// seconds of it; lastFreOff is the previous offset that dispatchTunePath reads and updates by
    /// reference.
    /// </summary>
    private float lastTime = 0f;
    private float lastFreOff = 0f;

    /// <summary>
    /// Pending delay that turns recognition back on after a prompt; a new prompt replaces it and
    /// logs an error if the old one had not finished.
    /// </summary>
    private U3dUtils.CDelay _cDelay;

    /// <summary>
    /// Plays a prompt through the audio pool. When isAudioPlayEndStartMatch is set, recognition is
    /// switched off for the clip length plus delay so the tuner does not analyse its own prompt,
    /// and callback runs when it is switched back on. A null clip or b false skips everything,
    /// which is why callers pass needAudio as b. Example: a 1.2 s clip with delay 0.3 resumes
    /// recognition after 1.5 s.
    /// </summary>
    private void playAudio(AudioClip ac, string _acKey, bool b = true, float delay = -1f, Action callback = null)
    {
        // Starting the ok sound cuts off a high or low hint MP3 that is still playing.
        if (ac == okClip && isLowHighPlaying)
        {
            AudioManager.Instance.StopMp3();
        }

        if (ac == null || b == false)
        {
            Debug.Log("无法播放音频.....");
            return;
        }

        Debug.Log(string.Format("开始.播放音频.......{0}.....{1}....停止识别", ac.name, ac.length));
        if (isAudioPlayEndStartMatch)
        {
            isDoTunering = false;
            toneDataQueue.Clear();

            if (_cDelay != null && !_cDelay.isStopDelay)
            {
                CSUtils.CLog.Ee(_tag, string.Format("错误.......新的音频打断了老音频.....new={0}/last={1}...", ac.name, _cDelay.callbackObj));
            }

            // A negative delay counts as none, so the wait equals the clip length.
            float d = delay < 0 ? 0 : delay;
            _cDelay = U3dUtils.CDelay.Delay(ac.length + d, false, "playAudio");
            _cDelay.callbackObj = ac.name;
            _cDelay.SetCallGo(gameObject).onCallback = (a) =>
            {
                Debug.Log(string.Format("结束.播放音频.......{0}....开始识别", a.callbackObj));
                // Readings taken while the prompt played are thrown away before recognition
                // resumes.
                toneDataQueue.Clear();
                isDoTunering = true;
                if (callback!=null)
                {
                    callback.Invoke();
                }
            };
        }
        // The pool plays the clip whether or not recognition was paused above.
        m_audioPool.playAudio(ac, _acKey, delay);
    }

    public void setNeedAudio(bool b)
    {
        needAudio = b;
    }

    public override int getGuideType()
    {
        return guideMode;
    }

    public void setSpecialTunerMode(bool isSpecial)
    {
        isSpecialTunerMode = isSpecial;
    }

    public override void setRecognizeMode(int mode)
    {
        recongnizeMode = mode;
    }

    /// <summary>
    /// Enabling hides the cover, runs startTune and, in the in-class audio guide, announces the
    /// current string after one second; disabling shows the cover, stops the native tune
    /// calculation through stopTune and stops the local audio source.
    /// </summary>
    public override void setRecognizeEnable(bool enable)
    {
        Debug.Log("_____TunerLand setRecognizeEnable=" + enable);
        coverObj.setVisible(!enable);

        if (enable)
        {
            startTune();

            if (guideMode==GUIDE_IN_Class_AUDIO)
            {
                StartCoroutine(delayPlayGuideVocie());
            }
        }
        else
        {
            stopTune();
            audioSource.Stop();
        }
    }

    public override GameObject GetGameObject()
    {
        return gameObject;
    }

    public override void setAutoMode(bool bAuto)
    {
        setAutoMode(bAuto, currIndex);
    }


    /// <summary>
    /// Toggle handler: clears all selections and correct flags, and switching auto mode off starts
    /// the manual audio guide from the last string with an immediate announcement.
    /// </summary>
    public void SwitchCallBack(bool isTrunOn)
    {
        clearButtonsStatus();
        clearStringStatus();
        if (isTrunOn == false)
        {
            playGuide(true, true);
        }
    }

    /// <summary>
    /// Auto mode removes the highlight from the given string so the frequency chooses it; manual
    /// mode highlights that string alone. The guide mode returns to default in both cases.
    /// </summary>
    public void setAutoMode(bool bAuto, int index)
    {
        isAutoMode = bAuto;
        currIndex = index;

        guideMode = GUIDE_DEFLAUT;
        m_toggleSwitch.setTurnOn(bAuto);
        if (isAutoMode)
        {
            checkString(currIndex, false);
        }
        else
        {
            checkString(currIndex, true);
        }


    }

    /// <summary>
    /// 设置当前乐器
    /// </summary>
    /// <param name="index"></param>
    public void setInstument(int index)
    {
        if (index == 1)
        {
            setTunerRule(1, ukuleleRules, 4);
        }
        else
        {
            setTunerRule(0, guitarRules, 6);
        }
    }

    /// <summary>
    /// 设置标准规则
    /// </summary>
    public void setTunerRule(int instrument, TunerRule[] data, int num)
    {
        instrumentIndex = instrument;
        stringNum = num;

        if (data != null)
        {
            ruleArr = data;

            ruleLength = ruleArr.Length;

            correctStringDic.Clear();
            // moveCursor and IsAllElasticCorrect look flags up by string index, so every index
            // needs a key.
            for (int i = 0; i < data.Length; i++)
            {
                correctStringDic[i] = false;
            }
        }
        tipBgObj.SetActive(false);
        currIndex = 0;

        isAutoMode = false;
        matchStrings.Clear();

        // updateInstrument has to run first, because initInstumentModel finds the buttons under
        // the model it activates.
        updateInstrument(instrumentIndex);

        initInstumentModel();
    }

    /// <summary>
    /// Applies a named tuning. The standard name turns on auto mode with the audio guide and clears
    /// selections; other names set special mode, which shows rule names on the buttons and silences
    /// per-string prompts. A table computed by PitchUtil replaces ruleArr when it has rows, and the
    /// buttons are relabelled from it.
    /// </summary>
    public void setTunerInfo(BIT.TunerInfo info)
    {
        if (Singleton<ApplicationData>.Instance.instrumentType == InstrumentType.Ukulele)
        {
            cTunerStandard = "C Tuning(G C E A)";
        }

        matchStrings.Clear();
        string _name = info.name;
        // Exact string comparison, so any other spelling of the standard name counts as special.
        isSpecialTunerMode = _name != cTunerStandard;

        if (!isSpecialTunerMode) //标准调弦
        {
            guideMode = GUIDE_AUDIO;
            setAutoMode(true);
            SwitchCallBack(true);
        }

        TunerRule[] specialRule = PitchUtil.initSpecialTuner(info, 20);

        if (specialRule !=null && specialRule.Length > 0)
        {
            ruleArr = specialRule;
            updateStringName();
        }

        if (!string.IsNullOrEmpty(_name))
        {
            titleText.text = _name;
        }
    }

    /// <summary>
    /// Relabels stringNum buttons with the rule resource names in special mode or with 1-based
    /// numbers otherwise, and clears their highlight and selection; ruleArr has to hold at least
    /// stringNum rows.
    /// </summary>
    private void updateStringName()
    {
        StringButton stringButton;
        string _stringName;
        for (int i = 0; i < stringNum; i++)
        {
            stringButton = stringNameBtns[i];

            _stringName = ruleArr[i].resName;
            if (isSpecialTunerMode==false)
            {
                _stringName = string.Format("{0}", i + 1);
            }

            stringButton.setStringName(_stringName);
            stringButton.check(false);
            stringButton.setSelect(false);
        }
    }

    public void SetCorrectBack(Action back)
    {
        allElasticCorrectBack = back;
    }

    /// <summary>
    /// Hides the previous model and shows the one for the index (0 guitar, 1 ukulele, 2 electric)
    /// anchored bottom-centre at the origin. A negative index leaves no model shown; any other
    /// index re-shows the previous model.
    /// </summary>
    private void updateInstrument(int instrument)
    {
        _Init_Model();
        if (instrumentModelObj != null)
        {
            instrumentModelObj.SetActive(false);
        }

        if (instrument < 0)
        {
            return;
        }

        switch (instrument)
        {
            case 0:
                instrumentModelObj = m_GuitarLandModel.gameObject;
                break;
            case 1:
                instrumentModelObj = m_UkuleleLandModel.gameObject;
                break;
            case 2:
                instrumentModelObj = m_eGuitarLandModel.gameObject;
                break;
        }

        if (instrumentModelObj != null)
        {
            instrumentModelObj.SetActive(true);
            instrumentModelObj.setAnchorsPoint(new Vector2(0.5f, 0f));
            instrumentModelObj.setAnchorPoint(new Vector2(0.5f, 0f));
            instrumentModelObj.setPosition(Vector2.zero);
        }
    }

    private Transform m_GuitarLandModel;

    private Transform m_UkuleleLandModel;

    private Transform m_eGuitarLandModel;
    internal TunerScene1004 tunerScene;

    private GWait1004_InitData initData;

    public Action onSkipEvent = null;

    bool isInitEnd = false;
    /// <summary>
    /// Set-up guarded by isInitEnd so repeat calls do nothing; it loads the clips and binds the UI
    /// references that the rest of the class uses without null checks.
    /// </summary>
    public void Init_Awake()
    {
        if (isInitEnd)
        {
            return;
        }

        isInitEnd = true;

        PlayerPrefs.SetString(tag_EveryDaySoundCalibration, DateTime.Now.ToString("yyyyMMdd"));

        spriteSet = Singleton<CCStaveSpriteSet>.Instance;
        Singleton<CCStaveSpriteSet>.Instance.setOnParent(gameObject);
        m_audioPool.Init(gameObject.transform);
        _Init_Model();
        initVoiceAudios();
        initUI();
    }

    /// <summary>
    /// Finds the three models once: the guitar and ukulele children must exist under the container,
    /// while the electric one may be missing.
    /// </summary>
    void _Init_Model()
    {
        if (m_GuitarLandModel == null)
        {
            m_GuitarLandModel = instrumentModelContainerObj.transform.Find("GuitarLandModel");
            m_UkuleleLandModel = instrumentModelContainerObj.transform.Find("UkuleleLandModel");
            m_eGuitarLandModel = instrumentModelContainerObj.transform.Find("eGuitarLandModel");
            m_GuitarLandModel.gameObject.SetActive(false);
            m_UkuleleLandModel.gameObject.SetActive(false);

            if (m_eGuitarLandModel != null)
            {
                m_eGuitarLandModel.gameObject.SetActive(false);
            }
        }
    }
    void Awake()
    {
        Init_Awake();
    }

    /// <summary>
    /// On resume (pauseStatus false) with the tuner active in the hierarchy, recognition is
    /// restarted through setRecognizeEnable(true).
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus && gameObject != null && gameObject.activeSelf && gameObject.activeInHierarchy)
        {
            Debug.LogError(tag + ", OnApplicationPause");
            setRecognizeEnable(true);
        }
    }

    /// <summary>
    /// Binds UI children by name. The point1 and point2 markers under cursor_bg give the colour
    /// thresholds, and the background size gives cursorBgLimit.
    /// </summary>
    void initUI()
    {
        tunerObj = gameObject;
        m_skipBtn = U3dUtils.UITools.GetControl<UnityEngine.UI.Button>(tunerObj, "m_skipBtn");

        var tunerBgObj = PanelExtends.getChildByName(tunerObj, "cursor_bg");
        leftTailObj = PanelExtends.getChildByName(tunerBgObj, "left");
        rightTailObj = PanelExtends.getChildByName(tunerBgObj, "right");

        if (_isHorizontal)
        {
            point1Y = PanelExtends.getChildByName(tunerBgObj, "point1").transform.localPosition.x;
            point2Y = PanelExtends.getChildByName(tunerBgObj, "point2").transform.localPosition.x;
        }
        else
        {
            point1Y = PanelExtends.getChildByName(tunerBgObj, "point1").transform.localPosition.y;
            point2Y = PanelExtends.getChildByName(tunerBgObj, "point2").transform.localPosition.y;
        }


        maskObj = PanelExtends.getChildByName(tunerObj, "mask");
        maskTolleObj = PanelExtends.getChildByName(tunerObj, "maskToggle");

        cursorTextObj = PanelExtends.getChildByName(tunerObj, "offsetObj");
        titleObj = PanelExtends.getChildByName(tunerObj, "TextTitle");
        titleText = titleObj.GetComponent<Text>();
        var stringTextObj = PanelExtends.getChildByName(tunerObj, "TextString");
        stringText = stringTextObj.GetComponent<Text>();

        matchFlgObj = PanelExtends.getChildByName(tunerObj, "match_flag");
        cursorObj = PanelExtends.getChildByName(tunerObj, "cursor");

        pitchBgObj = PanelExtends.getChildByName(cursorObj, "pitch_bg");
        var pitchTextObj = PanelExtends.getChildByName(pitchBgObj, "pitchText");
        pitchText = pitchTextObj.GetComponent<Text>();

        toggleObj = PanelExtends.getChildByName(tunerObj, "ToggleSwitch");

        m_tunerSettingBtn = U3dUtils.UITools.GetControl<UnityEngine.UI.Button>(tunerObj, "m_tunerSettingBtn");
        m_tunerHelpBtn= U3dUtils.UITools.GetControl<UnityEngine.UI.Button>(tunerObj, "m_tunerHelpBtn");

        m_toggleSwitch = toggleObj.GetComponent<ToggleSwitch>();
        m_toggleSwitch.Awake();


        cursorText = cursorTextObj.GetComponent<Text>();

        audioSource = tunerObj.GetComponent<AudioSource>();
        if (audioSource == null)
        {
            audioSource = tunerObj.AddComponent<AudioSource>();
            audioSource.playOnAwake = false;
        }

        m_skipBtn.gameObject.SetActive(false);
        // The skip button is placed on the next frame, 44 units from the left and 36 below the top
        // of the canvas, at 1.2 scale.
        U3dUtils.CDelay.DelayFrame(1, 100).SetCallGo(gameObject).onCallback = delegate (U3dUtils.CDelay delay)
        {
            m_skipBtn.transform.position = new Vector3(44f, U3dUtils.CCanvas.uiScreenSize.y - 36f);
            m_skipBtn.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        };


        m_cursorRt = U3dUtils.UITools.GetControl<RectTransform>(cursorObj);

        m_toggleSwitch.setCallBack(setAutoMode, SwitchCallBack);
        Rect rect = tunerBgObj.GetComponent<RectTransform>().rect;
        if (_isHorizontal)
        {
            // Example: a background 1000 wide gives 500 - 60 - 16 = 424 units of travel each side
            // of centre.
            cursorBgLimit = rect.width * 0.5f- 60f - 16f;
        }
        else
        {
            cursorBgLimit = rect.height * 0.5f -16f;
        }
        
        m_tunerSettingBtn.onClick.AddListener(() =>
        {
            tunerScene.tunerSettingView.gameObject.SetActive(true);
        });
        m_tunerHelpBtn.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySoundEffect(AudioManager.SoundEffect.ClickBtnCommon);
            Transform parent = gameObject.transform.parent.parent.parent;

            string tunerHelpVideoUrl = ApplicationData.tuner_url;
            
            // Parameters for the video panel go in a Lua table; recognition is paused while the
            // help video shows and re-enabled by onBackCall.
            var item = LuaManager.Instance.GetLuaEnv().NewTable();
            item.Set("video_url", tunerHelpVideoUrl);
            item.Set("title", "调音器使用帮助");
            item.Set<string, bool>("add_canvas", true);
            item.Set<string, bool>("show_loading", true);

            item.Set("onBackCall", new Action(()=> 
            {
                setRecognizeEnable(true);
            }));

            Singleton<PanelManager>.Instance.ShowPanel("PlayVideoPanel", UI00.UIBase.uiLayer4_uiFront, item);
            setRecognizeEnable(false);
        });
        // The skip button does nothing unless onSkipEvent is assigned; otherwise it stops MP3
        // playback and recognition before raising it.
        m_skipBtn.onClick.AddListener(() =>
        {
            if (onSkipEvent !=null)
            {
                AudioManager.Instance.StopMp3();
                stopTune();
                onSkipEvent?.Invoke();
            }
        });
    }

    /// <summary>
    /// Rebuilds the per-string lists for the current model: button i is the child StringName(i+1)
    /// and line i is String(i+1) under Head, so the model's children must follow that naming for
    /// 1..stringNum. Nothing is rebuilt when the model has no Head child.
    /// </summary>
    private void initInstumentModel()
    {
        GameObject modelObj_Container = PanelExtends.getChildByName(instrumentModelObj, "Head");
        if (modelObj_Container == null)
        {
            return;
        }

        if (instrumentModelObj != null)
        {
            stringNameBtns.Clear();
            stringNameObjs.Clear();
            stringLineObjs.Clear();
            for (int i = 0; i < stringNum; i++)
            {
                string stringName = "StringName" + (i + 1).ToString();
                var stringObj = PanelExtends.getChildByName(instrumentModelObj, stringName);
                stringNameObjs.Add(stringObj);
                StringButton stringBtn = stringObj.GetComponent<StringButton>();
                stringBtn.Init();

                string _stringName = ruleArr[i].resName;
                // Buttons get their 1-based number here; updateStringName puts rule names on them
                // in special mode.
                _stringName = string.Format("{0}", i + 1);
                stringBtn.setStringName(_stringName);

                Debug.LogError(string.Format("调音器...{0}....{1}", i, _stringName));
                stringBtn.index = i;
                stringBtn.clickImpl = onStringClick;
                stringBtn.adjustmentString = ShowAdjustmentString;
                stringBtn.name1Obj.transform.localScale = Vector3.one * 0.6f;
                stringBtn.nameObj.transform.localScale = Vector3.one * 0.6f;
                stringBtn.check(false);
                stringNameBtns.Add(stringBtn);

                stringName = "String" + (i + 1).ToString();
                var modelObj = PanelExtends.getChildByName(modelObj_Container, stringName);
                // String lines start hidden; checkString shows the one for the highlighted string.
                modelObj.setVisible(false);
                stringLineObjs.Add(modelObj);
            }
        }
    }

    /// <summary>
    /// _tunrOkStringDic is created here, so Hidden, setInTunerScene and playMatchVoice rely on
    /// Start having run.
    /// </summary>
    void Start()
    {
        _tunrOkStringDic = new Dictionary<int, bool>();

        resetCursor(0);

        coverObj.setVisible(false);
        ClickListener.Get(coverObj).onClick = onCoverClick;
        if (testBtn != null)
        {
            testBtn.onClick.AddListener(onTestClick);
        }

        // The content size is captured once, on the first Start.
        if (size.Equals(Vector2.zero))
        {
            size = tunerObj.getContentSize();
        }
    }

    /// <summary>
    /// Test path: parses the input and passes it to testChange. Unparsable text yields 0, which
    /// testChange forwards and updateCursor1 then ignores because it needs a frequency above 0.
    /// </summary>
    void onTestClick()
    {
        if (freInput != null)
        {
            float fre = -1;
            float.TryParse(freInput.text, out fre);
            testChange(fre);
        }
    }

    public void onCoverClick(GameObject obj)
    {

    }

    /// <summary>
    /// Makes this object the target of the static native callback.
    /// </summary>
    void OnEnable()
    {
        instance = this;

        coverObj.setVisible(false);
    }

    void OnDestory()
    {
        if (PlatformUtil.isAndroid() == false)
        {
            instance = null;
        }
    }

    /// <summary>
    /// 开始调音
    /// </summary>
    public void startTune()
    {
        if (PlatformUtil.isEditor() == false)
        {
            CSUtils.CLog.E(_tag, "startTune...调音器..打开......");

            AudioProcess.resetAudioSession(12);

            //初始化成功之后的回调
            AudioProcess.audioCallBackWith(new TuneCallBackDelegate(tuneCallBack), APCallbackType.kTunerFreCallBack);

            AudioProcess.enableChordCal(0);
            AudioProcess.enableTuneCal(1);
            AudioProcess.enableCal(1);
            AudioProcess.setTuneType(0);

            if (PlatformUtil.isIOS())
            {
                AudioProcess.enableES(0);
            }
        }

        // Cleared before enabling, so the first filtered result comes from four readings taken
        // after this call.
        toneDataQueue.Clear();
        isDoTunering = true;
    }

    /// <summary>
    /// 停止调音
    /// </summary>
    public void stopTune()
    {
        if (PlatformUtil.isEditor() == false)
        {
            CSUtils.CLog.E(_tag, "startTune...调音器..暂停......");

            AudioProcess.enableTuneCal(0);
        }

        resetCursor(0);
        isDoTunering = false;
        toneDataQueue.Clear();
    }

    /// <summary>
    /// Native entry point marked for AOT callback marshalling; being static it works through
    /// instance. Readings are dropped while server voices load, and exceptions are logged here
    /// rather than passed back to the native caller.
    /// </summary>
    [MonoPInvokeCallback(typeof(TuneCallBackDelegate))]
    public static void tuneCallBack(float fre, float amp)
    {
        if (instance.isLoading)
        {
            return;
        }

        try
        {
            //发送结果		
            Console.WriteLine(string.Format("tuneCallBack.调音器..回调.......fre={0}....amp={1}....isDoTunering={2}", fre, amp, instance.isDoTunering));
            if (instance.isDoTunering)
            {
                if (PlatformUtil.isAndroid())
                {
                    instance.dealWithFre(fre, amp);
                }
                else
                {
                    instance.dealWithFre(fre, amp);
                }
            }
            else
            {
                instance.toneDataQueue.Clear();
            }
        }
        catch (Exception e)
        {
            CSUtils.CLog.Ex("", "c回调.程序处理出错", e);
        }
    }

    private BIT.onResRemoveCallBack removeCallback;
    private BIT.onTunerDataCallBack tunerDataCallback;
    private BIT.onSetIndexCallBack setIndexCallback;
    private BIT.onRecognizeClickCallback recognizeClickCallback;
    private Dictionary<int, bool> _tunrOkStringDic;
    private BIT.BITEventData_TunerData[] _tunerPlaybackData;
    private BIT.BITResource _curBITResource;
    private BIT.TunerData? tunerData;

    /// <summary>
    /// Announces which string to tune; nothing plays in special mode. Server string voices take
    /// precedence when tunerData holds any, and an index beyond that list plays nothing; otherwise
    /// the built-in clip for the instrument goes through playAudio, which pauses recognition for
    /// its length.
    /// </summary>
    private void playStringTipVoice(int index)
    {
        if (isSpecialTunerMode)
        {
            return;
        }

        if (instrumentIndex == 1)
        {
            audioClips = ukuleleAcList;
        }
        else
        {
            audioClips = guitarAcList;
        }

        stringText.text = "调整第" + (index + 1).ToString() + "弦";
        AudioClip ac=null;
        if (instance.tunerData.HasValue && tunerData.Value.stringVoiceArr != null && tunerData.Value.stringVoiceArr.Length > 0)
        {
            if (index < tunerData.Value.stringVoiceArr.Length)
            {
                AudioManager.Instance.PlayMp3(tunerData.Value.stringVoiceArr[index]);
            }
        }
        else
        {
            ac = audioClips[index];
            audioSource.Stop();
            if (ac != null)
            {
                playAudio(ac, "第几弦", needAudio);
            }
        }
    }

    /// <summary>
    /// Used by the in-class audio guide. Unless the string voice list has at least 8 entries
    /// (ukulele) or 10 (otherwise), it falls back to playStringTipVoice; when it does, it plays
    /// voiceArr[3 + index], e.g. string 2 uses entry 5.
    /// </summary>
    private void playStringTipMp3(int index)
    {
        string _stringVoice = "";
        int l1 = 0;
        if (instrumentIndex == 1)
        {
            l1 = 8;
        }
        else
        {
            l1 = 10;
        }
        if (!instance.tunerData.HasValue || instance.tunerData.Value.stringVoiceArr == null || instance.tunerData.Value.stringVoiceArr.Length < l1)
        {
            playStringTipVoice(index);
        }
        else
        {
            int l = 3+index;
           _stringVoice = instance.tunerData.Value.voiceArr[l];
            if (!string.IsNullOrEmpty(_stringVoice))
            {
                AudioManager.Instance.PlayMp3(_stringVoice);
            }
        }
    }

    public void ShowAdjustmentString(int index)
    {
        if (index<0)
        {
            return;
        }
        stringText.text = "调整第" + (index + 1).ToString() + "弦";
    }

    /// <summary>
    /// String button handler. Checking a string switches to manual mode on it, announces it and
    /// reports the index through setIndexCallback; unchecking switches back to auto mode, reports
    /// -1 and turns all BLEHelper lights off.
    /// </summary>
    public void onStringClick(int index, bool check)
    {
        CSUtils.CLog.E(_tag, string.Format("点击切换琴键.......index={0}.....check={1}", index, check));
        if (index < 0)
        {
            return;
        }

        setAutoMode(!check, index);
        if (check)
        {
            playStringTipVoice(index);
                if (setIndexCallback != null)
                {
                    setIndexCallback(this, index, -1);
                }
        }
        else
        {
            if (setIndexCallback != null)
            {
                setIndexCallback(this, -1, -1);
            }

            BLEHelper.instance.TurnAllLight(false);
        }
    }

    private void dealWithFre(float fre, float amp)
    {
        ToneData toneData = new ToneData();
        toneData.fre = fre;
        toneData.freAmp = amp;
        instance.dealWithFreData(toneData);
    }

    /// <summary>
    /// The filtered result has frequency 0 until enough consistent readings are buffered, and
    /// checkToneData rejects it, so nothing moves. While the match flag shows, the buffer is
    /// emptied instead.
    /// </summary>
    private void dealWithFreData(ToneData data)
    {
        ToneData toneData = instance.filterToneData(data);

        if (isShowMatch == false)
        {
            if (instance.checkToneData(toneData))
            {
                isShowCursor = true;
                instance.updateCursor(toneData.fre);
            }
        }
        else
        {

            instance.toneDataQueue.Clear();
        }
    }

    /// <summary>
    /// Returns true when the frequency is above 0.
    /// </summary>
    private bool checkToneData(ToneData toneData)
    {
        bool isInvaild = false;

        if (toneData.fre > 0)
        {
            isInvaild = true;
        }

        return isInvaild;
    }

    /// <summary>
    /// Appends the reading and trims the window to the newest CHECK_MAX_COUNT. It returns an empty
    /// ToneData (frequency 0) unless the newest reading is positive and the window is full; the
    /// lock serialises callers that also lock the list.
    /// </summary>
    private ToneData filterToneData(ToneData toneData)
    {
        ToneData retToneData = new ToneData();
        lock (toneDataQueue)
        {
            toneDataQueue.Add(toneData);
            while (toneDataQueue.Count > CHECK_MAX_COUNT)
            {
                toneDataQueue.RemoveAt(0);
            }

            if (checkToneData(toneData) == false)
            {
                return retToneData;
            }

            if (toneDataQueue.Count < CHECK_MAX_COUNT)
            {
                return retToneData;
            }

            retToneData = getEffectData(toneDataQueue);
        }

        return retToneData;
    }

    /// <summary>
    /// Median-filtered mean. Readings in (27, 2000] Hz are kept (three needed), sorted, the median
    /// found, and those within 1 Hz of it averaged, again needing three. Example: 110.2, 110.4,
    /// 110.5, 300 gives median 110.45, drops 300 and returns 110.37; 110, 112, 114, 116 gives
    /// median 113 with none strictly within 1 Hz, so frequency 0.
    /// </summary>
    private ToneData getEffectData(List<ToneData> toneDatas)
    {
        ToneData retToneData = new ToneData();

        int _num = 0;
        for (int i = 0; i < toneDatas.Count; i++)
        {
            if (toneDatas[i].fre <= instrumentMaxFre && toneDatas[i].fre > instrumentMinFre)
            {
                _num++;
            }
        }

        if (_num < CHECK_MIN_COUNT)
        {
            return retToneData;
        }

        ToneData[] validDatas = new ToneData[_num];
        int count = 0;
        for (int i = 0; i < toneDatas.Count; i++)
        {
            if (toneDatas[i].fre <= instrumentMaxFre && toneDatas[i].fre > instrumentMinFre)
            {
                validDatas[count] = toneDatas[i];
                count++;
            }
        }

        //中位值
        for (int i = 0; i < validDatas.Length - 1; i++)
        {
            for (int j = 0; j < (validDatas.Length - i - 1); j++)
            {
                if (validDatas[j].fre > validDatas[j + 1].fre)
                {
                    ToneData tempData = validDatas[j];
                    validDatas[j] = validDatas[j + 1];
                    validDatas[j + 1] = tempData;
                }
            }
        }
        float middleFre;
        // An even count averages the two middle entries.
        if (validDatas.Length % 2 == 0)
        {
            middleFre = (validDatas[(validDatas.Length - 1) / 2].fre + validDatas[validDatas.Length / 2].fre) / 2;
        }
        else
        {
            middleFre = validDatas[(validDatas.Length - 1) / 2].fre;
        }

        //平均值
        float ttlFre = 0;
        float keepFreNum = 0;
        for (int i = 0; i < validDatas.Length; i++)
        {
            if (Mathf.Abs(validDatas[i].fre - middleFre) < 1) //距离中位值在1Hz之内
            {
                ttlFre = ttlFre + validDatas[i].fre;
                keepFreNum++;
            }
        }

        // Fewer than three agreeing readings leave the frequency at 0, so the caller does not move
        // the cursor.
        if (keepFreNum >= CHECK_MIN_COUNT)
        {
            retToneData.fre = ttlFre / keepFreNum;
            retToneData.freAmp = SOUND_MAX;
        }

        return retToneData;
    }

    /// <summary>
    /// Zero or less resets at once; any positive value starts resetCursorAnmi, whose length is
    /// fixed at 1601 ms whatever value is passed.
    /// </summary>
    private void resetCursor(int minisecond)
    {
        if (minisecond <= 0)
        {
            resetCursor();
        }
        else
        {
            instance.StartCoroutine("resetCursorAnmi");
        }
    }

    /// <summary>
    /// Fades cursor, offset text, tails and pitch label from full to zero alpha over 1.601 s,
    /// stopping early when a match shows or a new reading sets isShowCursor, then restores the
    /// neutral state.
    /// </summary>
    private IEnumerator resetCursorAnmi()
    {
        int ms = 1601;
        float ftime = ms * 1.0f / 1000.0f;
        float alpha = 0.0f;

        matchFlgObj.setVisible(false);
        cursorObj.setVisible(true);
        float timeCount = 0.0f;
        while (timeCount < ftime && isShowMatch == false && isShowCursor == false)
        {
            alpha = 1.0f - timeCount / ftime;
            cursorTextObj.setAlphaAll(alpha);

            cursorObj.setAlphaAll(alpha);
            leftTailObj.setAlphaAll(alpha);
            rightTailObj.setAlphaAll(alpha);

            pitchText.gameObject.setAlphaAll(alpha);

            timeCount += Time.deltaTime;
            yield return 0;
        }

        resetCursor();

        yield return 0;
    }

    /// <summary>
    /// Neutral state: match flag and labels hidden, cursor centred, white and opaque, offset text
    /// reset to 0 and both tails zero width.
    /// </summary>
    void resetCursor()
    {
        matchFlgObj.setVisible(false);

        pitchBgObj.setVisible(false);
        pitchBgObj.setAlphaAll(1.0f);

        cursorObj.setVisible(true);
        _SetCursorPosY(0);
        cursorObj.setAlphaAll(1.0f);
        cursorObj.setColorAll(Color.white);

        cursorTextObj.setVisible(false);
        cursorTextObj.setAlphaAll(1.0f);
        showCursorText(0);
        cursorTextObj.setAlphaAll(1.0f);
        cursorTextObj.setPositionX(0);
        cursorTextObj.setColorAll(Color.white);

        leftTailObj.setAlphaAll(1.0f);
        rightTailObj.setAlphaAll(1.0f);

        rightTailObj.setContentSizeX(0);
        leftTailObj.setContentSizeX(0);
    }

    /// <summary>
    /// In horizontal layout the value sets the anchored x position and keeps y; otherwise it sets
    /// the y position.
    /// </summary>
    private void _SetCursorPosY(float cursorY = 0)
    {
        if (_isHorizontal)
        {
            var pos = m_cursorRt.anchoredPosition;
            m_cursorRt.anchoredPosition = new Vector2(cursorY, pos.y);
        }
        else
        {
            cursorObj.setPositionY(cursorY);
        }
    }

    /// <summary>
    /// Variant of updateCursor1 used when seeking through recorded data: it updates the string
    /// choice and records a match within 1 Hz without animation, cursor movement, voice or the
    /// practice rule.
    /// </summary>
    private void updateUIForDragPos(float fre)
    {
        if (fre > 0)
        {
            if (isAutoMode)
            {
                int pos = getMatchPos(fre);
                if (pos >= 0 && pos < ruleLength)
                {
                    currIndex = pos;
                    checkString(pos, true);
                }
            }

            float curOff = getOffset(currIndex, fre);

            if (Mathf.Abs(curOff) < 1f)
            {
                matchOne(currIndex, false);
            }
        }
    }

    /// <summary>
    /// One of the GUIDE_ constants; playMatchVoice branches on it after a match to choose the
    /// audio, video or in-class handling.
    /// </summary>
    public int guideMode
    {
        get
        {
            return _guideMode;
        }
        set
        {
            Debug.LogError(string.Format("设置引导模式......guideMode={0}", value));
            _guideMode = value;
        }
    }

    /// <summary>
    /// String the guide is waiting on; the guides count it downward from the highest string. Every
    /// write also records the current frame number.
    /// </summary>
    int currentGuideIndex
    {
        get
        {
            return _currentGuideIndex;
        }
        set
        {
            lastFixTime_currentGuideIndex = Time.frameCount;
            Debug.LogError(string.Format("设置调音器.设置索引 .......{0}/{1}", value, _currentGuideIndex));
            _currentGuideIndex = value;
        }
    }

    private int _guideMode = GUIDE_DEFLAUT;
    private int _currentGuideIndex = 0;
    /// <summary>
    /// Counter shared by the guides: updateAudioGuide treats values below 1 as the first match
    /// after loading, updateInClassGuideIndex advances when it is at least 1, and updateVideoGuide
    /// skips matches while it is below -1. updateCursor1 sets it to 2 outside guidance.
    /// </summary>
    private int currentGuideIndexOkTime = 0;
    /// <summary>
    /// True while a video segment plays; playMatchVoice ignores further matches in video mode until
    /// playVideo clears it.
    /// </summary>
    private bool isVideoGuiding = false;
    private bool bPlayVideoGuide = true;
    private int lastFixTime_currentGuideIndex = 0;

    private void updateCursor(float fre)
    {
        updateCursor1(fre, true);
    }

    /// <summary>
    /// 更新光标.........
    /// </summary>
    /// <param name="fre"></param>
    private void updateCursor1(float fre, bool needAnim)
    {
        Console.WriteLine(string.Format("dealWithFreData()...调音器回调......activeInHierarchy={0}/isShowMatch={1}/fre={2}", gameObject.activeInHierarchy, isShowMatch, fre));
        if ( gameObject == null || gameObject.activeInHierarchy == false)
        {
            return;
        }

        if (isShowMatch)
        {
            return;
        }

        if (fre > 0)
        {
            float curOff = getOffset(currIndex, fre);

            if (instance != null && instance.tunerDataCallback != null)
            {
                instance.tunerDataCallback(instance, fre);
            }

            if (isAutoMode)
            {
                int pos = getMatchPos(fre, instance.practiceRuleArr);

                if (pos >= 0 && pos < ruleLength)
                {
                    currIndex = pos;
                    currentGuideIndex = pos;
                    checkString(pos, true);
                }
            }

            // Video mode pauses recognition while the match is decided; the saved flag is restored
            // right before matchOne, which ignores matches while recognition is off.
            bool _wasTunering = isDoTunering;
            if (guideMode == GUIDE_VEDIO)
            {
                isDoTunering = false;
            }

            float _curT = CSUtils.CTimeUtil.GetCurrTime();
            // Matches within 3 seconds of the previous one are dropped, so one held note is not
            // counted again.
            bool _timeLess = (_curT - lastTime) < 3;

            // Within 1 Hz either way counts as in tune: with a 110 Hz target, 109.1 to 110.9 Hz
            // match.
            if (Mathf.Abs(curOff) < 1f)
            {
                if (_timeLess)
                {
                    return;
                }

                if (tunerData != null && tunerData.Value.guideType == 1)
                {
                    guideMode = GUIDE_VEDIO;
                    isDoTunering = false;
                }
                cursorTextObj.setVisible(false);
                cursorObj.setVisible(false);
                matchFlgObj.setVisible(true);
                isShowMatch = true;
                StopCoroutine("resetCursorAnmi");
                // Outside guidance the counter is set to 2, so the guide steps treat this as a
                // confirmed match rather than the first one after loading.
                if (!isGuidance)
                {
                    currentGuideIndexOkTime = 2;
                }
                lastTime = CSUtils.CTimeUtil.GetCurrTime();
                isDoTunering = _wasTunering;
                matchOne(currIndex, needAnim);
                // matchOne may have restored recognition; video mode must stay paused until
                // playVideo turns it back on.
                if (guideMode == GUIDE_VEDIO)
                {
                    isDoTunering = false;
                }
                playMatchVoice(currIndex);
            }
            else
            {
                // Off target: the label shows the Hz offset, while the cursor moves by the offset
                // scaled by the rule's cursorStep, e.g. -5 Hz with a step of 6 moves it -30 units.
                float cOff = 0f;
                cursorTextObj.setVisible(false);
                cursorObj.setVisible(true);
                matchFlgObj.setVisible(false);

                cOff = getCursorOffset(currIndex, fre);
                showCursorText(curOff);
                instance.StopCoroutine("resetCursorAnmi");
                moveCursor(cOff, needAnim);

                calNeedPlayVoice(currIndex, fre, cOff);
            }
        }
    }

    /// <summary>
    /// Clamps the cursor to ±cursorBgLimit and redraws it when it moves more than 16 units or
    /// either position is zero. Colour comes from the unclamped distance compared with point1 and
    /// point2. A negative offset grows the left tail and shows the low label, a positive one the
    /// right tail and high label; afterwards the cursor fades unless needAnim is false.
    /// </summary>
    private void moveCursor(float curOff, bool needAnim)
    {
        float moveOff = curOff;
        float absoff = System.Math.Abs(moveOff);
        if (absoff > cursorBgLimit)
        {
            moveOff = cursorBgLimit;
            if (curOff < 0)
            {
                moveOff = -moveOff;
            }
        }

        // In horizontal layout the cursor position is its anchored x.
        float cursor_y = m_cursorRt.anchoredPosition.x;

        if (System.Math.Abs(moveOff - cursor_y) > 16 || (moveOff * cursor_y) == 0)
        {
            pitchBgObj.setVisible(true);
            _SetCursorPosY(moveOff);

            cursorTextObj.setPositionY(moveOff);


            string _color;
            if (absoff >= point2Y)
            {
                _color = redColor;
            }
            else if (absoff >= point1Y && absoff < point2Y)
            {
                _color = yellowColor;
            }
            else
            {
                _color = greenColor;
            }

            if (curOff < 0)//低啦
            {
                leftTailObj.setContentSizeX(absoff);
                rightTailObj.setContentSizeX(0);
                pitchText.text = "低啦！";

                // The button's direction tip shows on the first reading after a change of
                // direction, and not for strings already marked correct.
                if (!isShowLowTip && !correctStringDic[currIndex])
                    stringNameBtns[currIndex].RotateTip(curOff);

                isShowLowTip = true;
                isShowHighTip = false;

            }
            else//高啦
            {
                rightTailObj.setContentSizeX(absoff);
                leftTailObj.setContentSizeX(0);
                pitchText.text = "高啦！";

                if (!isShowHighTip && !correctStringDic[currIndex])
                    stringNameBtns[currIndex].RotateTip(curOff);

                isShowLowTip = false;
                isShowHighTip = true;

            }
            cursorObj.setColor(UtilTools.hexToColor(_color));
            cursorTextObj.setColorAll(UtilTools.hexToColor(_color));
        }

        isShowCursor = false;
        resetCursor(needAnim ? 1601 : 0);
    }

    /// <summary>
    /// Writes the whole-Hz offset clamped to ±999 with an explicit plus sign; the cast truncates
    /// toward zero, e.g. 3.7 shows +3 and -0.4 shows 0.
    /// </summary>
    private void showCursorText(float off)
    {
        string text;
        int offi = (int)off;
        if (offi > 999)
        {
            offi = 999;
        }
        else if (offi < -999)
        {
            offi = -999;
        }

        if (offi > 0)
        {
            text = "+" + offi.ToString();
        }
        else
        {
            text = offi.ToString();
        }

        cursorText.text = text;
    }

    /// <summary>
    /// 单个弦匹配
    /// </summary>
    /// <param name="index"></param>
    /// <param name="needAnim"></param>
    private void matchOne(int index, bool needAnim)
    {
        if (isDoTunering == false)
        {
            return;
        }

        if (needAnim)
        {
            matchAnim(index);
        }

        if (!matchStrings.Contains(index))
        {
            matchStrings.Add(index);
        }

        selectString(index, true);
        if (checkTunerSuccess())
        {
            if (isInTunerScene == false)
            {
                isDoTunering = false;
            }

            if (guideMode != GUIDE_VEDIO)
            {
                if (instance.successCallback != null)
                {
                    instance.successCallback();
                }
            }
        }
    }

    /// <summary>
    /// True when every string the practice rule enables (any non-zero entry) has its button
    /// selected; zero entries are skipped. Example: rule {0,0,1,1,0,0} succeeds once buttons 2 and
    /// 3 are selected.
    /// </summary>
    public bool checkTunerSuccess()
    {
        bool match = false;

        int _lSelsect = 0;

        int _stringNum = 0;


        _stringNum = stringNameBtns.Count;

        int[] _lastPracticeRuleArr = instance.practiceRuleArr;

        if (_lastPracticeRuleArr == null || _lastPracticeRuleArr.Length == 0)
        {
            _lastPracticeRuleArr = new int[_stringNum];
            // Without a practice rule every string is required.
            for (int j1 = 0; j1 < _stringNum; j1++)
            {
                _lastPracticeRuleArr[j1] = 1;
            }
        }

        _lSelsect = _stringNum;
        var lSelsect_check = new int[_lSelsect];
        match = true;

        for (int i = 0; i < _lSelsect; i++)
        {
            int pR = _lastPracticeRuleArr[i];
            var stringButton = stringNameBtns[i];
            if (pR == 0)
            {
                lSelsect_check[i] = -1;
                continue;
            }

            if (!stringButton.getIsSelected())
            {
                match = false;
                lSelsect_check[i] = 0;
            }
            else
            {
                lSelsect_check[i] = 1;
            }
        }
        return match;
    }

    /// <summary>
    /// 选择琴弦
    /// </summary>
    /// <param name="index"></param>
    /// <param name="bSelected"></param>
    private void selectString(int index, bool bSelected)
    {
        int _stringCount = 0;
        _stringCount = stringNameBtns.Count;
        if (index >= 0 && index < _stringCount)
        {
            StringButton stringButton = stringNameBtns[index];
            stringButton.setSelect(bSelected);
        }
    }

    /// <summary>
    /// 匹配动画
    /// </summary>
    /// <param name="index"></param>
    private void matchAnim(int index)
    {
        matchFlgObj.setVisible(true);
        pitchBgObj.setVisible(true);
        cursorObj.setVisible(true);
        _SetCursorPosY(0);
        cursorObj.setColor(UtilTools.hexToColor(greenColor));
        pitchText.text = "调准了！";
        stringNameBtns[index].SetTipState(false);
        isShowLowTip = false;
        isShowHighTip = false;
        correctStringDic[index] = true;
        matchFlgObj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        matchFlgObj.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.5f)
            .SetEase(Ease.OutBounce)
            .OnComplete(delegate
            {
                matchFlgObj.GetComponent<Image>().DOFade(0.0f, 0.5f).SetDelay(1.0f).OnComplete(() =>
                {
                    matchFlgObj.setOpacity(1.0f);
                    matchFlgObj.setVisible(false);
                    isShowMatch = false;
                    resetCursor();

                    if (isAutoMode)
                    {
                        checkString(index, false);
                    }
                }).SetAutoKill();
            }).SetAutoKill();
    }

    //已经调节完毕
    private void IsAllElasticCorrect()
    {
        foreach (var item in correctStringDic.Values)
        {
            if (!item)
            {
                return;
            }
        }

        isDoTunering = false;

        Debug.LogError("调音器..IsAllElasticCorrect().结束.");
        Action _callback = () =>
        {
            if (allElasticCorrectBack != null)
            {
                stopTune();
                allElasticCorrectBack();
            }

        };

        if (AudioManager.Instance.isPlaying())
        {
            AudioManager.Instance.SetMp3EndCallback(_callback);
        }
        else
        {
            _callback();
        }
    }

    /// <summary>
    /// With bCheck true the target button and its string line are shown, all others cleared, and
    /// BLEHelper lights that string; with false only the target's highlight and line are hidden and
    /// the others are left alone. Out-of-range indices do nothing.
    /// </summary>
    private void checkString(int index, bool bCheck)
    {
        int strNameObjCount = 0;
        if (stringNameBtns == null || index < 0 || index >= stringNameBtns.Count)
        {
            return;
        }

        strNameObjCount = stringNameBtns.Count;
        GameObject stringObj;
        StringButton strBtn;

        for (int i = 0; i < strNameObjCount; i++)
        {
            strBtn = stringNameBtns[i];
            stringObj = stringLineObjs[i];
            if (i == index)
            {
                strBtn.check(bCheck);
                stringObj.setVisible(bCheck);
            }
            else
            {
                if (bCheck)
                {
                    stringObj.setVisible(false);
                    strBtn.check(false);
                }
            }
        }
        if (bCheck)
        {
            BLEHelper.instance.TurnOnLight(stringNum, index);
        }
    }

    private void clearButtonsStatus()
    {
        foreach (StringButton strBtn in stringNameBtns)
        {
                strBtn.setSelect(false);
                strBtn.check(false);
        }
    }

    /// <summary>
    /// 清除所有弦的校对标识
    /// </summary>
    private void clearStringStatus()
    {
        for (int i=0;i<correctStringDic.Count;i++)
        {
            correctStringDic[i] = false;
        }
    }

    //获取实际数据与标准数据的偏移量，上下限的值也处理
    float getOffset(int matchIndex, float fre)
    {
        float _offset = -9999;
        if (matchIndex >= 0 && matchIndex < ruleLength)
        {
            float _fre = ruleArr[matchIndex].fre;
            _offset = fre - _fre;
        }
        return _offset;
    }

    /// <summary>
    /// Offset scaled by the rule's cursorStep into cursor units; -9000 is returned when getOffset
    /// reports an invalid index.
    /// </summary>
    float getCursorOffset(int matchIndex, float fre)
    {
        float _offset = -9000;
        float _absOffset = 0;

        _absOffset = getOffset(matchIndex, fre);

        if (_absOffset > -9000)
        {
            _offset = _absOffset * ruleArr[matchIndex].cursorStep;
        }

        return _offset;
    }

    //变调后匹配 1表示需要调试

    int getMatchPos(float fre, int[] practiceRuleArr)
    {
        int pos = 0;
        int _ruleLength = 0;
        int isNeedTuning_rule = 0;
        float min_off = 1000;

        _ruleLength = ruleArr.Length;
        if (practiceRuleArr == null || practiceRuleArr.Length == 0 || practiceRuleArr.Length != _ruleLength)
        {
            return getMatchPos(fre);
        }

        if (fre > instrumentMinFre && fre < instrumentMaxFre)
        {
            TunerRule rule;
            for (int i = 0; i < _ruleLength; i++)
            {
                rule = ruleArr[i];
                isNeedTuning_rule = practiceRuleArr[i];
                if (isNeedTuning_rule == 0)
                {
                    continue;
                }

                if (fre <= rule.maxFre && fre >= rule.minFre)
                {
                    pos = rule.pos;
                    return pos;
                }
                else
                {
                    if (min_off > System.Math.Abs(rule.fre - fre))
                    {
                        min_off = System.Math.Abs(rule.fre - fre);
                        pos = rule.pos;
                    }
                }
            }

        }

        return pos;
    }

    /*获取第索引值,即应该调试哪个弦*/
    int getMatchPos(float fre)
    {
        int pos = 0;
        if (fre > instrumentMinFre && fre < instrumentMaxFre)
        {
            int _ruleLength = 0;
            _ruleLength = ruleArr.Length;
            TunerRule _rule;
            for (int i = 0; i < _ruleLength; i++)
            {
                _rule = ruleArr[i];
                if (fre <= _rule.maxFre && fre >= _rule.minFre)
                {
                    pos = _rule.pos;
                    break;
                }
            }
        }

        return pos;
    }

    /// <summary>
    /// Advances recorded playback each frame and polls the Space-key test shortcut.
    /// </summary>
    void Update()
    {
        _updateTunerDataPlayback();

        Editor_test();
    }

    /// <summary>
    /// Reverses the visible part of updateStringByPracticeRule: shows the auto toggle and settings
    /// button and enables every string button.
    /// </summary>
    public void removePracticeRule()
    {

        int strNameObjCount = 0;
        if (toggleObj != null)
        {
            toggleObj.setVisible(true);
            m_tunerSettingBtn.gameObject.SetActive(true);
        }


        strNameObjCount = stringNameBtns.Count;
        StringButton strBtn;

        for (int i = 0; i < strNameObjCount; i++)
        {
            strBtn = stringNameBtns[i];
            strBtn.setEnable(true);
        }
    }

    private AIDelegate.VoidCallback successCallback;
    public override void setSuccessCallback(AIDelegate.VoidCallback callback)
    {
        successCallback = callback;
    }

    /// <summary>
    /// Applies a per-string mask (0 off, non-zero on) when its length equals the button count.
    /// Disabled buttons are turned off, and if any string is disabled all buttons become
    /// unclickable and the toggle and settings button hide. The single enabled string, or the last
    /// enabled one when several are, becomes current and highlighted; transferCount grows by the
    /// number of enabled strings.
    /// </summary>
    private void updateStringByPracticeRule(int[] practiceRuleArr)
    {

        int practiceRuleLength = 0;

        int ls_index = -1;

        int prValue = -1;
        int _validIndex = -1;
        int _invalidIndex = -1;
        bool hasInvalidRule = false;

        if (practiceRuleArr == null || practiceRuleArr.Length == 0)
        {
            return;
        }

        practiceRuleLength = practiceRuleArr.Length;

        StringButton _preButton;

        if (stringNameObjs != null && practiceRuleLength == stringNameObjs.Count)
        {
            for (int i = 0; i < practiceRuleLength; i++)
            {
                prValue = practiceRuleArr[i];
                _preButton = stringNameBtns[i];
                if (prValue == 0)
                {
                    _preButton.setEnable(false);
                    hasInvalidRule = true;
                }
                else
                {
                    transferCount++;
                    _preButton.setEnable(true);
                    _invalidIndex = i;

                    if (_validIndex == -1)
                    {
                        _validIndex = i;
                    }
                    else
                    {
                        // -2 marks that more than one string is enabled.
                        _validIndex = -2; //大于1个字符为有效字符
                    }
                }
            }
        }

        if (hasInvalidRule)
        {
            for (int i = 0; i < practiceRuleLength; i++)
            {
                _preButton = stringNameBtns[i];
                _preButton.isCanClick = false;
            }
        }

        if (toggleObj != null)
        {
            toggleObj.setVisible(!hasInvalidRule);
            m_tunerSettingBtn.gameObject.SetActive(!hasInvalidRule);
        }

        if (_validIndex >= 0)
        {
            ls_index = _validIndex;

            currIndex = ls_index;
            checkString(ls_index, true);
        }
        else
        {
            if (_invalidIndex >= 0)
            {
                ls_index = _invalidIndex;
                currIndex = ls_index;
                checkString(_invalidIndex, true);
            }
        }
    }

    /// <summary>
    /// Per-string mask from setPracticeRuleArr; null means every string takes part.
    /// </summary>
    private int[] practiceRuleArr;

    /// <summary>
    /// Highest index whose mask value is exactly 1, where the guides start since they count down;
    /// without a mask the last string (3 for ukulele, 5 otherwise), and -1 when the mask enables
    /// none.
    /// </summary>
    public int getMaxStringIndex()
    {
        int _index = -1;
        if (practiceRuleArr == null || practiceRuleArr.Length==0)
        {
            if (instrumentIndex ==1)
            {
                _index = 3;
            }
            else
            {
                _index = 5;
            }
        }
        else
        {
            int value = 0;
            int len = practiceRuleArr.Length;
            for (int i=0;i<len;i++)
            {
                value = practiceRuleArr[i];
                if (value==1)
                {
                    _index = i;
                }
            }
        }
        return _index;
    }

    /// <summary>
    /// Also resets transferCount, so it has to be called before the practice rule is applied for
    /// the count to start from zero.
    /// </summary>
    public void SetGuidance(bool isGuidance)
    {
        transferCount = 0;
        this.isGuidance = isGuidance;
    }

    /// <summary>
    /// Null removes the restrictions; an empty array leaves the current ones as they are.
    /// </summary>
    public override void setPracticeRuleArr(int[] tunerRuleArr)
    {
        Debug.LogError("调音器..setPracticeRuleArr().....tunerRuleArr=" + CSUtils.CString.ToStr(tunerRuleArr, ",_"));
        practiceRuleArr = tunerRuleArr;
        if (practiceRuleArr == null)
        {
            removePracticeRule();
        }
        else
        {
            updateStringByPracticeRule(practiceRuleArr);
        }
    }


    /// <summary>
    /// A higher sibling index draws later, so slot 4 puts the mask over one more sibling than slot
    /// 3; the toggle mask is shown only in guidance.
    /// </summary>
    public void SetMaskSiblingIndex(bool isGuidance)
    {
        if (isGuidance)
        {
            maskObj.transform.SetSiblingIndex(4);
            maskTolleObj.SetActive(true);
        }
        else
        {
            maskObj.transform.SetSiblingIndex(3);
            maskTolleObj.SetActive(false);
        }
    }

    public override bool isShowing()
    {
        return gameObject.isVisible();
    }

    public override BIT.BITResource GetBITResource()
    {
        return _curBITResource;
    }

    public override void registerTunerDataCallback(BIT.onTunerDataCallBack callback)
    {
        tunerDataCallback = callback;
    }

    public override void registerSetIndexCallback(BIT.onSetIndexCallBack callback)
    {
        setIndexCallback = callback;
    }

    /// <summary>
    /// Places the tuner in the item's frame and routes its remove and recognise buttons to
    /// onRemoveClick and onRecognizeClick.
    /// </summary>
    public override void registerOpreateCallback(GameObject oprateObj, ItemOperate itemOperate, BIT.onResRemoveCallBack callback, BIT.onRecognizeClickCallback callback1)
    {
        if (itemOperate != null)
        {
            itemOperate.addToItem(gameObject, BIT.ResourceType.OutSide, new Vector2(1, 0),
                new Vector2(1, 1), new Vector2(0, 0));
            EventTriggerListener.Get(itemOperate.removeObj).onClick = onRemoveClick;
            EventTriggerListener.Get(itemOperate.recognizeObj).onClick = onRecognizeClick;
        }
        removeCallback = callback;
        recognizeClickCallback = callback1;
    }

    public void onRecognizeClick(GameObject obj, PointerEventData eventData)
    {
        if (recognizeClickCallback != null)
        {
            recognizeClickCallback(this, BIT.ResourceType.OutSide, recongnizeMode);
        }
    }

    /// <summary>
    /// Moves the close button into the tuner, anchored top-left, and sends its clicks to onClose;
    /// the callback replaces any set by registerOpreateCallback.
    /// </summary>
    public override void registerRemoveCallback(GameObject closeObj, BIT.onResRemoveCallBack callback)
    {
        if (closeObj != null)
        {
            closeBtnObj = closeObj;
            closeBtnObj.setAnchorsPoint(new Vector2(0f, 1f));
            closeBtnObj.setParent(gameObject);

            closeButton = closeBtnObj.GetComponent<Button>();
            if (closeButton != null)
            {
                closeButton.onClick.AddListener(()=> {
                    onClose();
                });
            }
        }

        removeCallback = callback;
    }

    public void onRemoveClick(GameObject obj, PointerEventData eventData)
    {
        onClose();
    }

    /// <summary>
    /// Notifies the remove callback before hiding, so the callback still sees the tuner in its
    /// shown state.
    /// </summary>
    public override void onClose()
    {
        if (removeCallback != null)
        {
            removeCallback(this);
        }
        Hidden();
    }

    GameObject closeBtnObj;
    Button closeButton;

    /// <summary>
    /// Instantiates the tuner prefab and leaves it inactive; its Awake runs when Show first
    /// activates it.
    /// </summary>
    public static TunerLand1004 Create()
    {
        GameObject objLand = GameObject.Instantiate(MainAssetsManager.Load<GameObject>("MusicInteract/Games/GWait1004_TunerGame/TunerH.prefab"));
        TunerLand1004 _land = objLand.GetComponent<TunerLand1004>();
        objLand.SetActive(false);
        return _land;
    }

    public override void ShowEvent(GameObject parent, BIT.BITResource bitResource, BIT.BITShowMode mode, BIT.BITEvent showEvent)
    {
        Show(parent, bitResource, mode);
    }

    /// <summary>
    /// Attaches to the parent and reads tunerData from the resource, where guideType 1 selects the
    /// video guide. Showing the same resource id again only clears selections and the cursor,
    /// keeping the tuning state; a new resource sets recognition from the show mode, loads the
    /// guitar or ukulele table and applies the tuning info.
    /// </summary>
    public override void Show(GameObject parent, BIT.BITResource bitResource, BIT.BITShowMode mode)
    {
        gameObject.setParent(parent);
        gameObject.SetActive(true);
        isInTunerScene = false;

        tunerData = (BIT.TunerData)bitResource.data;
        if (instance.tunerData != null && tunerData.Value.guideType == 1)
        {
            guideMode = GUIDE_VEDIO;
        }
        else
        {
            guideMode = GUIDE_DEFLAUT;
        }

        if (_curBITResource != null)
        {
            if (_curBITResource.id == bitResource.id)
            {
                clearButtonsStatus();
                resetCursor(0);
                return;
            }
        }

        resetShowMode(mode, parent);
        _curBITResource = bitResource;

        // Any instrument type other than guitar uses the ukulele table.
        if (instance.tunerData != null && tunerData.Value.type == (int)BIT.InstrumentType.guitar)
        {
            setTunerRule(0, guitarRules, 6);
        }
        else
        {
            setTunerRule(1, ukuleleRules, 4);
        }
        // Must follow setTunerRule, because it may replace ruleArr and relabel the buttons that
        // setTunerRule built.
        setTunerInfo(tunerData.Value.tunerInfo);

        // Half a second later the settings button is hidden when no settings view is attached.
        U3dUtils.CDelay.Delay(0.5f).onCallback = (U3dUtils.CDelay delay) =>
        {
            if (tunerScene == null || tunerScene.tunerSettingView == null)
            {
                m_tunerSettingBtn.gameObject.SetActive(false);
            }
        };
    }

    /// <summary>
    /// Normal and Delay start with recognition off, NoDelay turns it on at once, and other modes
    /// leave it unchanged.
    /// </summary>
    void resetShowMode(BIT.BITShowMode mode, GameObject parent)
    {
        switch (mode)
        {
            case BIT.BITShowMode.Delay:
            case BIT.BITShowMode.Normal:
                setRecognizeEnable(false);
                break;
            case BIT.BITShowMode.NoDelay:
                setRecognizeEnable(true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Acts only while active and enabled: stops recognition, clears selections, practice
    /// restrictions, confirmed strings and the direction history, returns the guide to default and
    /// turns all BLEHelper lights off.
    /// </summary>
    public override void Hidden()
    {
        if (this.isActiveAndEnabled)
        {
            setRecognizeEnable(false);
            clearButtonsStatus();
            removePracticeRule();
            _tunrOkStringDic.Clear();

            gameObject.SetActive(false);
            guideMode = GUIDE_DEFLAUT;
            lastTuneState = TuneState.None;
            lastTuneTipsState = TuneTipsState.None;

            BLEHelper.instance.TurnOffAllLight();
        }
    }

    public override void BITPlay(BIT.BITEvent bitEvent, int curTime, bool isPlay, float bitSpeed = 1.0f)
    {
    }

    /// <summary>
    /// Stops recorded playback as well as live recognition.
    /// </summary>
    public override void BITPause(BIT.BITEvent? bitEvent, bool userPaused)
    {
        _doTunerPlaybacking = false;

        stopTune();
    }

    public override void Move(BIT.BITEvent bitEvent, int curTime, bool isPlay)
    {

    }

    /// <summary>
    /// While playing, recorded readings are replayed in time from Update; when not playing
    /// (seeking), every reading up to curTime is applied at once.
    /// </summary>
    public override void PlaybackData(BIT.BITEvent bitEvent, int curTime, bool isPlay)
    {
        if (!this.isActiveAndEnabled)
        {
            return;
        }

        BIT.BITEvent_TunerData _finalEvent = (BIT.BITEvent_TunerData)bitEvent.obj;

        if (isPlay)
        {
            BIT.BITEventData_TunerData[] _children = _finalEvent.children;

            StartPlaybackData(_children, bitEvent.absoluteTime, curTime);
        }
        else
        {
            palybackDataToTime(_finalEvent, bitEvent.absoluteTime, curTime);
        }
    }

    int _bitPlayTime;
    int _curTunerDataIndex;
    int[] _tunerDataTimes;
    bool _doTunerPlaybacking = false;

    /// <summary>
    /// Turns the per-sample time deltas into absolute times and starts from the last sample before
    /// curTime. Example: eventTime 1000 with deltas 200, 300, 500 gives 1200, 1500, 2000; with
    /// curTime 1600 playback starts at index 1, which is due at once.
    /// </summary>
    void StartPlaybackData(BIT.BITEventData_TunerData[] tunerData, int eventTime, int curTime)
    {
        _bitPlayTime = curTime;
        _tunerPlaybackData = tunerData;
        _curTunerDataIndex = 0;
        int len = tunerData.Length;
        _tunerDataTimes = new int[len];

        int total_time = eventTime;

        for (int i = 0; i < len; i++)
        {
            total_time += _tunerPlaybackData[i].time;
            _tunerDataTimes[i] = total_time;
            if (total_time < curTime)
            {
                _curTunerDataIndex = i;
            }
        }

        _doTunerPlaybacking = true;
    }

    /// <summary>
    /// Advances the playback clock by the frame time in milliseconds and feeds at most one due
    /// sample per frame into updateCursor, stopping after the last. The cast truncates, so a 16.67
    /// ms frame adds 16.
    /// </summary>
    void _updateTunerDataPlayback()
    {
        if (_doTunerPlaybacking)
        {
            _bitPlayTime = _bitPlayTime + (int)(Time.deltaTime * 1000);
            int dataTime = _tunerDataTimes[_curTunerDataIndex];
            if (dataTime <= _bitPlayTime)
            {
                BIT.BITEventData_TunerData _bitData = _tunerPlaybackData[_curTunerDataIndex];
                updateCursor(_bitData.fre);
                if (_curTunerDataIndex == _tunerPlaybackData.Length - 1)
                {
                    _doTunerPlaybacking = false;
                }
                else
                {
                    _curTunerDataIndex++;
                }
            }
        }
    }

    /// <summary>
    /// Applies each recorded reading timed at or before curTime in order, through the seek variant
    /// with no animation or voice, and stops at the first later one.
    /// </summary>
    void palybackDataToTime(BIT.BITEvent_TunerData finalEvent, int eventTime, int curTime)
    {
        BIT.BITEventData_TunerData[] _children = finalEvent.children;
        int _len = _children.Length;
        float _time = eventTime;
        float _lastfre = 0f;
        for (int i = 0; i < _len; i++)
        {
            _time += _children[i].time;

            if (_time <= curTime)
            {
                _lastfre = _children[i].fre;
                updateUIForDragPos(_lastfre);
            }
            else
            {
                return;
            }
        }
    }

    /// <summary>
    /// SetIndex highlights a string only while the tuner is active; SetRecognize turns recognition
    /// on when isTurn is 1 and off for any other value.
    /// </summary>
    public override void DoEvent(BIT.BITEvent bitEvent, int curTime)
    {
        if (bitEvent.type == BIT.BITEventType.SetIndex)
        {
            BIT.BITEvent_SetIndex _bevent = (BIT.BITEvent_SetIndex)bitEvent.obj;
            if (this.isActiveAndEnabled)
            {
                checkString(_bevent.index, true);
            }
        }
        if (bitEvent.type == BIT.BITEventType.SetRecognize)
        {
            BIT.BITEvent_SetRecognize _bevent = (BIT.BITEvent_SetRecognize)bitEvent.obj;
            setRecognizeEnable(_bevent.isTurn == 1);
        }
    }

    /// <summary>
    /// Classifies a new offset against the history passed by reference and updates it. From None or
    /// Correct only the direction is reported. Staying on the same side gives CarryOn when the
    /// offset moved toward zero or stayed equal and Wrong when it moved away (e.g. -5 then -8 Hz is
    /// LowerWrong), and a repeat escalates to the Audio or WrongWrong form; crossing sides gives
    /// LowerTooHight or HightTooLow, and 0 gives Correct.
    /// </summary>
    private TuneTipsState dispatchTunePath(float freOff, ref float lastFreOff, ref TuneState lastTs, ref TuneTipsState lastTTs)
    {
        TuneState ts = TuneState.None;
        TuneTipsState tts = TuneTipsState.None;
        if (freOff > 0)
        {
            ts = TuneState.Highter;
        }
        else if (freOff < 0)
        {
            ts = TuneState.Lower;
        }
        else
        {
            ts = TuneState.Correct;
        }

        if (ts == TuneState.Correct)
        {
            Debug.Log("Tuner—————————————————————————————————————Correct");
            tts = TuneTipsState.Correct;
        }

        switch (lastTs)
        {
            case TuneState.None:
            case TuneState.Correct:
                switch (ts)
                {
                    case TuneState.Lower:
                        Debug.Log("Tuner—————————————————————————————————————Lower");
                        tts = TuneTipsState.Lower;
                        break;
                    case TuneState.Highter:
                        Debug.Log("Tuner—————————————————————————————————————Highter");
                        tts = TuneTipsState.Highter;
                        break;
                }
                break;
            case TuneState.Lower:
                switch (ts)
                {
                    case TuneState.Lower:
                        if (lastFreOff > freOff)
                        {
                            if (lastTTs == TuneTipsState.LowerWrong || lastTTs == TuneTipsState.LowerWrongWrong)
                            {
                                tts = TuneTipsState.LowerWrongWrong;
                                Debug.Log("Tuner—————————————————————————————————————Lower Wrong Wrong Direction!");
                            }
                            else
                            {
                                Debug.Log("Tuner—————————————————————————————————————Lower Wrong Direction!");
                                tts = TuneTipsState.LowerWrong;
                            }
                        }
                        else
                        {
                            if (lastTTs == TuneTipsState.LowerCarryOn || lastTTs == TuneTipsState.LowerCarryOnAudio)
                            {
                                tts = TuneTipsState.LowerCarryOnAudio;
                                Debug.Log("Tuner—————————————————————————————————————Lower Carry on Audio");
                            }
                            else
                            {
                                tts = TuneTipsState.LowerCarryOn;
                                Debug.Log("Tuner—————————————————————————————————————Lower Carry on");
                            }
                        }
                        break;
                    case TuneState.Highter:
                        Debug.Log("Tuner—————————————————————————————————————Lower To Hight");
                        tts = TuneTipsState.LowerTooHight;
                        break;
                }
                break;
            case TuneState.Highter:
                switch (ts)
                {
                    case TuneState.Lower:
                        Debug.Log("Tuner—————————————————————————————————————Highter To Low");
                        tts = TuneTipsState.HightTooLow;
                        break;
                    case TuneState.Highter:
                        if (lastFreOff < freOff)
                        {
                            if (lastTTs == TuneTipsState.HighterWrong || lastTTs == TuneTipsState.HightWrongWrong)
                            {
                                tts = TuneTipsState.HightWrongWrong;
                                Debug.Log("Tuner—————————————————————————————————————Highter Wrong Wrong Direction!");
                            }
                            else
                            {
                                tts = TuneTipsState.HighterWrong;
                                Debug.Log("Tuner—————————————————————————————————————Highter Wrong Direction!");
                            }
                        }
                        else
                        {
                            if (lastTTs == TuneTipsState.HighterCarryOn || lastTTs == TuneTipsState.HightCarryOnAudio)
                            {
                                tts = TuneTipsState.HightCarryOnAudio;
                                Debug.Log("Tuner—————————————————————————————————————Highter Carry on Audio");
                            }
                            else
                            {
                                tts = TuneTipsState.HighterCarryOn;
                                Debug.Log("Tuner—————————————————————————————————————Highter Carry on");
                            }
                        }
                        break;
                }
                break;
        }

        lastFreOff = freOff;
        lastTs = ts;
        lastTTs = tts;
        return tts;
    }

    /// <summary>
    /// Test entry that sends the value straight to updateCursor unless bTestFilter routes it
    /// through the filter, and drops it while the match flag shows; it only logs when recognition
    /// is off.
    /// </summary>
    public void testChange(float fre)
    {
        if (isDoTunering==false)
        {
            DebugLogErr("testChange_________________NotTunering!");
        }
        if (bTestFilter == true)
        {
            dealWithFre(fre, 0);
        }
        else
        {
            if (isShowMatch == false)
            {
                if (fre >= 0)
                {
                    isShowCursor = true;
                    updateCursor(fre);
                }
            }
            else
            {

                toneDataQueue.Clear();
            }
        }
    }

    /// <summary>
    /// While recognising, Space simulates a reading within ±2.5 Hz of the current string's target;
    /// with uniform noise about 40% of them land in the 1 Hz match window.
    /// </summary>
    void Editor_test()
    {
        if (isDoTunering)
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                float _standFre = ruleArr[currIndex].fre;
                Debug.LogError(string.Format("设置调音器.完成识别.......{0}....{1}", currIndex,_standFre));
                _standFre = _standFre + (UnityEngine.Random.value - 0.5f) * 5;
                testChange(_standFre);
            }
        }
    }

    private bool GetIsCorrectAcPlaying()
    {
        if (isVoiceCorrectAcPlaying || isOkPlaying)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Direction history for dispatchTunePath; Hidden resets both to None.
    /// </summary>
    private TuneState lastTuneState = TuneState.None;
    private TuneTipsState lastTuneTipsState = TuneTipsState.None;

    bool isGuidance = false;
    /// <summary>
    /// Remember the last direction shown so the button tip fires once per change; matchAnim clears
    /// both.
    /// </summary>
    bool isShowLowTip = false;
    bool isShowHighTip = false;

    /// <summary>
    /// When true switchStringWithVideo keeps the open video and seeks within it for the next string
    /// instead of opening that string's own file.
    /// </summary>
    private bool testAllInOneFile = true;
    private bool bTestFilter = false;

    // 1视频2音频3无音频4课中引导音频
    public const int GUIDE_DEFLAUT = 0;
    public const int GUIDE_VEDIO = 1;
    public const int GUIDE_AUDIO = 2;
    public const int GUIDE_NO_AUDIO = 3;
    public const int GUIDE_IN_Class_AUDIO = 4;

    private MediaPlayer mediaPlayer;

    /// <summary>
    /// Starts the video guide when guideType is 1: manual mode on the highest enabled string,
    /// toggle and settings hidden, and that string's video opened. The BeginTune segment, with
    /// offset and duration from offArr and durArr, plays when the player reports it is ready;
    /// tunerData must hold a value.
    /// </summary>
    public override void playVideoGuide()
    {
        if (tunerData.Value.guideType == 1)
        {
            int vdur = 0;
            int lvOff = 0;
            isAutoMode = false;
            int startKey = getMaxStringIndex();
            currentGuideIndex = startKey;
            currIndex = startKey;

            checkString(startKey,true);

            m_tunerSettingBtn.gameObject.SetActive(false);
            m_toggleSwitch.setTurnOn(false);
            m_toggleSwitch.gameObject.setVisible(false);

            vdur = getVideoDur(currentGuideIndex, TuneTipsState.BeginTune);
            lvOff = getVideoOff(currentGuideIndex, TuneTipsState.BeginTune);
            string _videoPath = getVideoPath(currentGuideIndex);
            _videoPath = LessonUtil.URLtoLessonPath(_videoPath, Singleton<LessonData>.Instance.getCurrentLessonId(), true);
            mediaPlayer.OpenMedia(MediaPathType.AbsolutePathOrURL, _videoPath, false);
            readyToPlay = delegate
            {
                StartCoroutine(playVideo(currentGuideIndex, lvOff, vdur, 0,TuneTipsState.None));
            };
        }
    }

    /// <summary>
    /// Pauses, rewinds to the start and clears isVideoGuiding so the next match can start a
    /// segment.
    /// </summary>
    public override void pauseVideo()
    {
        if (mediaPlayer != null)
        {
            mediaPlayer.Pause();

            mediaPlayer.Control.Seek(0);
            isVideoGuiding = false;
            bPlayVideoGuide = true;
        }
    }

    /// <summary>
    /// Plays voiceArr[3] when it exists; once the player reports the loaded clip, recognition
    /// starts 0.1 s before the clip ends.
    /// </summary>
    public override void playTipsVoice()
    {
        if (instance.tunerData.Value.voiceArr !=null && instance.tunerData.Value.voiceArr.Length >3)
        {
            string _voice = instance.tunerData.Value.voiceArr[3];
            if (!string.IsNullOrEmpty(_voice))
            {
                AudioManager.Instance.PlayMp3(_voice);
                AudioManager.Instance.OnMp3PlayCall = onAudioPlay;
            }
        }
    }

    /// <summary>
    /// Unhooks itself so it reacts to one clip only.
    /// </summary>
    private void onAudioPlay(AudioClip ac)
    {
        AudioManager.Instance.OnMp3PlayCall = null;
        if (ac!=null)
        {
            float _dur = ac.length;
            StartCoroutine(startTuneAfterVoice(_dur));
        }
    }

    IEnumerator startTuneAfterVoice(float dur)
    {
        yield return new WaitForSeconds(dur -.1f);
        setRecognizeEnable(true);
        yield return 0;
    }

    /// <summary>
    /// Prepares the standalone tuner scene: recognition off, state cleared, and voice URLs from the
    /// init data turned into paths. If requested it asks the server for voices while showing a
    /// loading toast, with isLoading dropping readings until the reply; the reply fills tunerData
    /// only when it is still unset. The back and skip buttons follow isShowSkipBtn.
    /// </summary>
    public void setInTunerScene(bool b, GWait1004_InitData _initData)
    {
        isInTunerScene = b;
        initData = _initData;
        setRecognizeEnable(false);
        clearButtonsStatus();
        removePracticeRule();
        coverObj.setVisible(false);
        if (_tunrOkStringDic != null)
        {
            _tunrOkStringDic.Clear();
        }
        currIndex = 0;

        BIT.TunerData _tunerData = new BIT.TunerData();
        if (initData.voice_arr != null && initData.voice_arr.Length > 0)
        {
            _tunerData.voiceArr = new string[initData.voice_arr.Length];
            for (int i =0; i < initData.voice_arr.Length; i++)
            {
                _tunerData.voiceArr[i] = CUrlPathUtil.URLToPath(initData.voice_arr[i]);
            }
        }

        if (initData.string_voice_arr != null && initData.string_voice_arr.Length > 0)
        {
            _tunerData.stringVoiceArr = new string[initData.string_voice_arr.Length];
            for (int i = 0; i < initData.string_voice_arr.Length; i++)
            {
                _tunerData.stringVoiceArr[i] = CUrlPathUtil.URLToPath(initData.string_voice_arr[i]);
            }
        }

        // && binds before ||, so local data is used when string voices were given, or when voices
        // were given and tunerData was unset.
        if (tunerData == null && _tunerData.voiceArr != null || _tunerData.stringVoiceArr!=null)
        {
            tunerData = _tunerData;
        }

        if (_initData.isRequestTunerData)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters["course_id"] = Singleton<LessonData>.Instance.getCourserId();
            parameters["lesson_id"] = Singleton<LessonData>.Instance.getCurrentLessonId();
            parameters["id"] = Singleton<LessonData>.Instance.gameId;
            parameters["instrument_type"] = Singleton<ApplicationData>.Instance.instrumentTypeInt.ToString();


            Singleton<PanelManager>.Instance.ShowToast(2, "加载中...");
            isLoading = true;
            APIRequest.Create(CommParameterAdapter.getAPIBaseUrlV4()).Send(BestHTTP.HTTPMethods.Post, "get_turner_voices", parameters, (request, success, text) =>
            {
                isLoading = false;
                Singleton<PanelManager>.Instance.HideToast();
                if (success)
                {
                    var ret = CSimpleJSON.JSONNode.Parse(text);
                    int errId = ret["error"].AsInt;

                    // An error value of 0 marks a successful reply.
                    if (errId == 0)
                    {
                        BIT.TunerData _tunerData1 ;
                        _tunerData1 = new BIT.TunerData();
                        var voiceArray = ret["data"]["voice_arr"].AsArray;
                        var stringVoiceArr = ret["data"]["string_voice_arr"].AsArray;
                        if (voiceArray != null && voiceArray.Count > 0)
                        {
                            _tunerData1.voiceArr = new string[voiceArray.Count];
                            for (int i = 0; i < voiceArray.Count; i++)
                            {
                                _tunerData1.voiceArr[i] = voiceArray[i];
                            }
                        }

                        if (stringVoiceArr !=null && stringVoiceArr.Count>0)
                        {
                            _tunerData1.stringVoiceArr = new string[stringVoiceArr.Count];
                            for (int i=0;i< stringVoiceArr.Count;i++)
                            {
                                _tunerData1.stringVoiceArr[i] = stringVoiceArr[i];
                            }
                        }

                        if (tunerData==null)
                        {
                            tunerData = _tunerData1;
                        }
                    }
                }

            });


        }

        // With the skip button shown the back button is hidden on the next frame; otherwise it is
        // shown at once.
        if (initData.isShowSkipBtn)
        {
            U3dUtils.CDelay.DelayFrame(1).onCallback = delegate (U3dUtils.CDelay delay)
            {
                var _backBtn = PartIGameBtn.GetPartIGameBtn();
                if (_backBtn != null)
                {
                    _backBtn.SetBackBtnActive(false);
                }
            };
        }
        else
        {
            var _backBtn = PartIGameBtn.GetPartIGameBtn();
            if (_backBtn != null)
            {
                _backBtn.SetBackBtnActive(true);
            }
        }

        m_skipBtn.gameObject.SetActive(initData.isShowSkipBtn);
    }

    /// <summary>
    /// In-class guide starting from the highest enabled string in manual mode; bAudio chooses
    /// spoken prompts (GUIDE_IN_Class_AUDIO) or silent steps (GUIDE_NO_AUDIO), and the toggle and
    /// settings are hidden.
    /// </summary>
    public override void playInClassAudioGuide(bool bAudio = false)
    {
        int startKey = getMaxStringIndex();
        isAutoMode = false;
        currIndex = startKey;
        currentGuideIndex = startKey;
        if (bAudio)
        {
            guideMode = GUIDE_IN_Class_AUDIO;
        }
        else
        {
            guideMode = GUIDE_NO_AUDIO;
        }
        m_toggleSwitch.setTurnOn(false);
        toggleObj.setVisible(false);
        m_tunerSettingBtn.gameObject.SetActive(false);
        checkString(currentGuideIndex, true);
    }

    /// <summary>
    /// Manual audio guide. With isCalcGuideIndex it starts from the last string (3 for ukulele, 5
    /// otherwise); when triggered from the toggle the string is announced at once, otherwise after
    /// one second through delayPlayGuideVocie.
    /// </summary>
    public void playGuide(bool isCalcGuideIndex=true, bool isFromChangeAutoMode = false)
    {
        isAutoMode = false;
        guideMode = GUIDE_AUDIO;
        m_toggleSwitch.setTurnOn(false);
        if (isCalcGuideIndex)
        {
            if (instrumentIndex == 1)
            {
                currentGuideIndex = 3;
                currIndex = 3;
            }
            else
            {
                currentGuideIndex = 5;
                currIndex = 5;
            }
        }

        checkString(currentGuideIndex,true);
        if (isFromChangeAutoMode)
        {
            if (guideMode == GUIDE_IN_Class_AUDIO)
            {
                playStringTipMp3(currentGuideIndex);
            }
            else
            {
                playStringTipVoice(currentGuideIndex);
            }
        }
        else
        {
            StartCoroutine(delayPlayGuideVocie());
        } 
    }

    /// <summary>
    /// Waits one second before the announcement, so it follows the state change that started it.
    /// </summary>
    IEnumerator delayPlayGuideVocie()
    {

        Debug.LogError(string.Format("播放引导音频.....guideMode={0}...currentGuideIndex={1}", guideMode, currentGuideIndex));
        yield return new WaitForSeconds(1);
        if (guideMode == GUIDE_IN_Class_AUDIO)
        {
            playStringTipMp3(currentGuideIndex);
        }
        else
        {
            playStringTipVoice(currentGuideIndex);
        }
        yield return 0;
    }

    /// <summary>
    /// Each call adds another OnVideoEvent listener to the player.
    /// </summary>
    public override void setMediaPlayer(MediaPlayer mp)
    {
        mediaPlayer = mp;
        mediaPlayer.Events.AddListener(OnVideoEvent);
    }
    Action readyToPlay;
    /// <summary>
    /// The pending readyToPlay action runs on whichever comes first, ReadyToPlay or
    /// FirstFrameReady, and is cleared so it runs once.
    /// </summary>
    void OnVideoEvent(MediaPlayer mp, MediaPlayerEvent.EventType et, ErrorCode errorCode)
    {
        switch (et)
        {
            case MediaPlayerEvent.EventType.ReadyToPlay:
                if (readyToPlay != null)
                {
                    readyToPlay();
                    readyToPlay = null;
                }
                break;
            case MediaPlayerEvent.EventType.Started:
                break;
            case MediaPlayerEvent.EventType.FirstFrameReady:
                if (readyToPlay != null)
                {
                    readyToPlay();
                    readyToPlay = null;
                }
                break;
            case MediaPlayerEvent.EventType.FinishedPlaying:
                break;
            case MediaPlayerEvent.EventType.MetaDataReady:
                break;
            case MediaPlayerEvent.EventType.Closing:
                break;
            case MediaPlayerEvent.EventType.Error:
                break;
        }
        Debug.Log("OnVideoEvent: " + et.ToString());
    }

    /// <summary>
    /// Loads the shared sounds and the per-string prompts: six guitar clips and four ukulele clips
    /// in string order. A missing asset adds null, which playStringTipVoice skips.
    /// </summary>
    private void initVoiceAudios()
    {
        okClip = MainAssetsManager.Load("Audios/ok") as AudioClip;
        voiceHightAc = MainAssetsManager.Load("Audios/Tuner/hight") as AudioClip;
        voiceLowAc = MainAssetsManager.Load("Audios/Tuner/low") as AudioClip;
        voiceConfirmAc = MainAssetsManager.Load("Audios/Tuner/confirm") as AudioClip;
        voiceCorrectAc = MainAssetsManager.Load("Audios/Tuner/correct") as AudioClip;

        AudioClip _ac = MainAssetsManager.Load("Audios/Tuner/string_g1") as AudioClip;
        guitarAcList.Add(_ac);
        _ac = MainAssetsManager.Load("Audios/Tuner/string_g2") as AudioClip;
        guitarAcList.Add(_ac);
        _ac = MainAssetsManager.Load("Audios/Tuner/string_g3") as AudioClip;
        guitarAcList.Add(_ac);
        _ac = MainAssetsManager.Load("Audios/Tuner/string_g4") as AudioClip;
        guitarAcList.Add(_ac);
        _ac = MainAssetsManager.Load("Audios/Tuner/string_g5") as AudioClip;
        guitarAcList.Add(_ac);
        _ac = MainAssetsManager.Load("Audios/Tuner/string_g6") as AudioClip;
        guitarAcList.Add(_ac);

        _ac = MainAssetsManager.Load("Audios/Tuner/string_u1") as AudioClip;
        ukuleleAcList.Add(_ac);
        _ac = MainAssetsManager.Load("Audios/Tuner/string_u2") as AudioClip;
        ukuleleAcList.Add(_ac);
        _ac = MainAssetsManager.Load("Audios/Tuner/string_u3") as AudioClip;
        ukuleleAcList.Add(_ac);
        _ac = MainAssetsManager.Load("Audios/Tuner/string_u4") as AudioClip;
        ukuleleAcList.Add(_ac);
    }

    /// <summary>
    /// Empty string for a negative index or when the video list is missing or too short.
    /// </summary>
    string getVideoPath(int stringIndex)
    {
        string videoPath = "";
        if (stringIndex < 0)
        {
            return "";
        }

        if (tunerData.Value.videoArr != null && stringIndex < tunerData.Value.videoArr.Length)
        {
            videoPath = tunerData.Value.videoArr[stringIndex];
        }
        return videoPath;
    }

    /// <summary>
    /// Duration in milliseconds from durArr[string][state]; 0 when any level is missing or the
    /// state is None. Example: BeginTune (0) for string 5 reads durArr[5][0].
    /// </summary>
    int getVideoDur(int stringIndex, TuneTipsState tts)
    {
        int dur = 0;
        int tsIndex = (int)tts;
        if (tsIndex < 0)
        {
            return 0;
        }

        if (instance.tunerData.HasValue==false || tunerData.Value.videoArr == null || tunerData.Value.videoArr.Length == 0 || stringIndex < 0 || stringIndex >= tunerData.Value.durArr.Length)
        {
            return 0;
        }
        if (instance.tunerData.HasValue == false || tunerData.Value.durArr == null || tunerData.Value.durArr.Length == 0 || tunerData.Value.durArr[stringIndex] == null || tsIndex >= tunerData.Value.durArr[stringIndex].Length)
        {
            return 0;
        }

        dur = tunerData.Value.durArr[stringIndex][tsIndex];
        return dur;
    }
    /// <summary>
    /// Start offset from offArr[string][state], passed to the player's Seek; 0 when any level is
    /// missing or the state is None.
    /// </summary>
    int getVideoOff(int stringIndex, TuneTipsState tts)
    {
        int dur = 0;
        int tsIndex = (int)tts;
        if (tsIndex < 0)
        {
            return 0;
        }

        if (instance.tunerData.HasValue==false || tunerData.Value.videoArr == null || tunerData.Value.videoArr.Length == 0 || stringIndex < 0 || stringIndex >= tunerData.Value.offArr.Length)
        {
            return 0;
        }
        if (instance.tunerData.HasValue==false || tunerData.Value.offArr == null || tunerData.Value.offArr.Length == 0 || tunerData.Value.offArr[stringIndex] == null || tsIndex >= tunerData.Value.offArr[stringIndex].Length)
        {
            return 0;
        }

        dur = tunerData.Value.offArr[stringIndex][tsIndex];
        return dur;
    }

    /// <summary>
    /// After a video-mode match, plays the clip for the tip state and moves currentGuideIndex to
    /// the previous enabled string, or one lower without a rule. Example: rule {1,1,0,1,0,0} from 3
    /// goes to 1, then 0, then -1, which ends the guide. When a string remains its intro plays
    /// after this clip plus 0.6 s; otherwise success is checked after the clip.
    /// </summary>
    private void updateVideoGuide(int index, TuneTipsState tts)
    {
        mediaPlayer.Stop();
        // A counter below -1 swallows this match and moves one step toward -1.
        if (currentGuideIndexOkTime < -1)
        {
            currentGuideIndexOkTime++;
            return;
        }
        if (practiceRuleArr == null)
        {
            currentGuideIndex--;
        }
        else
        {
            int len = practiceRuleArr.Length;
            int preIndex = -1;
            for (int i= 0; i< len; i++)
            {
                if (i < currentGuideIndex  && practiceRuleArr[i] == 1)
                {
                    preIndex = i;
                }
            }

            currentGuideIndex = preIndex;
        }
        currentGuideIndexOkTime = 0;
        int playDur = getVideoDur(index,tts);
        int off = getVideoOff(index, tts);
        StartCoroutine(playVideo(index, off, playDur, 1));

        if (currentGuideIndex >= 0)
        {
            int nexDur = getVideoDur(currentGuideIndex, TuneTipsState.None);
            int nexOff = getVideoOff(currentGuideIndex, TuneTipsState.None);
            StartCoroutine(switchStringWithVideo(currentGuideIndex, playDur, nexOff, nexDur, true));
        }
        else
        {
            StartCoroutine(delayPostSuccess(playDur));
        }
    }

    /// <summary>
    /// Waits the clip length (ms) less 0.1 s, e.g. 3000 ms gives 2.9 s, then fires successCallback
    /// if every required string is selected.
    /// </summary>
    IEnumerator delayPostSuccess(int delay)
    {
        float df = (float)delay / 1000;
        yield return new WaitForSeconds(df - .1f);
        if (checkTunerSuccess())
        {
            if (instance.successCallback != null)
            {
                instance.successCallback();
            }
        }
        yield return 0;
    }

    /// <summary>
    /// After the previous clip plus 0.6 s, highlights the next string and plays its intro, either
    /// from the already open file or from that string's own file once it is ready.
    /// </summary>
    IEnumerator switchStringWithVideo(int index, int delay, int nexOff, int nexDur, bool needPlay)
    {
        float df = (float)delay / 1000;
        string _videoPath = getVideoPath(index);

        yield return new WaitForSeconds(df+.6f);
        currIndex = index;
        checkString(index, true);
        if (testAllInOneFile)
        {
            if (needPlay)
            {
                StartCoroutine(playVideo(index, nexOff, nexDur, 3, TuneTipsState.None));
            }

        }
        else
        {
            mediaPlayer.Stop();
            mediaPlayer.OpenMedia(MediaPathType.AbsolutePathOrURL, _videoPath, false);
            if (needPlay)
            {
                readyToPlay = delegate
                {
                    StartCoroutine(playVideo(index, nexOff, nexDur, 2, TuneTipsState.None));
                };
            }

        }
        yield return 0;
    }

    /// <summary>
    /// Waits 0.6 s, turns recognition off and empties the buffer, seeks to the offset and plays for
    /// the duration plus 0.2 s (2500 ms gives about 2.7 s), then rewinds and stops and turns
    /// recognition back on when needRecognize. An empty path skips playback. The listed direction
    /// tips return the guide to default mode afterwards.
    /// </summary>
    IEnumerator playVideo(int index, int off, int dur, int debugFlag = 0, TuneTipsState tts=TuneTipsState.None, bool needRecognize = true) {

        float df = (float)dur / 1000;
        string _videoPath = getVideoPath(index);
                currIndex = currentGuideIndex;
        yield return new WaitForSeconds(.6f);
        setRecognizeEnable(false);
        instance.toneDataQueue.Clear();
        if (string.IsNullOrEmpty(_videoPath) == false)
        {
            mediaPlayer.Stop();
            mediaPlayer.Control.Seek(off);
            DebugLogErr("playVideo____" + debugFlag + "_______off " + off + "________dur " + dur, true);
            if (dur > 0)
            {
                mediaPlayer.Play();
            }
            float dd = df - .001f;
            if (dd > 0)
            {
                yield return new WaitForSeconds(dd + .2f);
            }
            mediaPlayer.Control.Seek(0);
            mediaPlayer.Pause();
            mediaPlayer.Stop();
            if (needRecognize)
            {
                setRecognizeEnable(true);
            }
        }
        isVideoGuiding = false;

        if (tts == TuneTipsState.HighterCarryOn || tts == TuneTipsState.HightCarryOnAudio
        || tts == TuneTipsState.LowerCarryOn || tts == TuneTipsState.LowerCarryOnAudio
        || tts == TuneTipsState.HighterWrong || tts == TuneTipsState.LowerWrong
        || tts == TuneTipsState.LowerTooHight || tts == TuneTipsState.HightTooLow)
        {
            guideMode = GUIDE_DEFLAUT;
        }
        DebugLogErr("_____playVideo_____" + debugFlag + "____________end" + tts, true);
        yield return 0;
    }

    /// <summary>
    /// Routes a match by guide mode. Audio mode goes to updateAudioGuide. Video mode, once per
    /// clip, plays the ok sound, checks all-correct after 1 s and plays the Correct segment.
    /// Otherwise the in-class guides step through updateInClassGuideIndex; a string's first match
    /// plays voiceArr[2] (or ok without three voices), and a repeat plays ok and checks all-correct
    /// after 1 s.
    /// </summary>
    private void playMatchVoice(int index)
    {
        audioSource.Stop();
        if (guideMode == GUIDE_AUDIO)
        {
            updateAudioGuide(index);
        }
        else if (guideMode == GUIDE_VEDIO)
        {
            DebugLogErr("playMatchVoice_________isVideoGuiding____________________________"+isVideoGuiding);
            if (isVideoGuiding)
            {
                return;
            }

            isVideoGuiding = true;

            AudioManager.Instance.StopMp3();
            isOkPlaying = true;
            playAudio(okClip, null, b: true, callback: () =>
            {
                isOkPlaying = false;
            });

            U3dUtils.CDelay.Delay(1f).onCallback = (U3dUtils.CDelay delay1) =>
            {
                IsAllElasticCorrect();
            };
            // A zero offset always classifies as Correct, which also resets the direction history.
            TuneTipsState _tts = dispatchTunePath(0, ref lastFreOff, ref lastTuneState, ref lastTuneTipsState);
            DebugLogErr("playMatchVoice__________dispatchTunePath_____________"+_tts);
            updateVideoGuide(index, _tts);
        }
        else
        {
            bool _isInClassGuide = false;
            if (guideMode == GUIDE_NO_AUDIO)
            {
                _isInClassGuide = true;
                updateInClassGuideIndex(index);
            }
            else if (guideMode == GUIDE_IN_Class_AUDIO)
            {
                _isInClassGuide = true;
                updateInClassGuideIndex(index, true);
            }

            if (_tunrOkStringDic.ContainsKey(index))
            {
                if (!_isInClassGuide)
                {
                    isOkPlaying = true;
                    playAudio(okClip, null, b: true, callback: () =>
                    {
                        isOkPlaying = false;
                    });
                }

                if (guideMode != GUIDE_NO_AUDIO)
                {
                    U3dUtils.CDelay.Delay(1f).onCallback = (U3dUtils.CDelay delay1) =>
                    {
                        IsAllElasticCorrect();
                    };
                }
            }
            else
            {
                _tunrOkStringDic.Add(index, true);
                if (!_isInClassGuide)
                {
                    if (instance.tunerData.HasValue == false || tunerData.Value.voiceArr == null || tunerData.Value.voiceArr.Length < 3)
                    {
                        AudioManager.Instance.StopMp3();
                        isOkPlaying = true;
                        playAudio(okClip, null, b: true,callback:()=> {
                            isOkPlaying = false;
                        });
                    }
                    else
                    {
                        AudioManager.Instance.StopMp3();
                        isVoiceCorrectAcPlaying = true;
                        string _ac = instance.tunerData.Value.voiceArr[2];
                        AudioManager.Instance.PlayMp3(_ac, (progress, time) =>
                        {
                        }, endCallback: (type) => {
                            isVoiceCorrectAcPlaying = false;
                        });
                    }
                }
            }
        }
    }

    /// <summary>
    /// 调用相关语音提示
    /// </summary>
    private void calNeedPlayVoice(int curIndex, float fre, float curOffset)
    {
        //必须说话		
        if (isGuidance == true)
        {
            _curWrongTimes++;
            if (_curWrongTimes > 3)
            {
                // DateTime ticks are 100 ns, so dividing by 10000 gives milliseconds.
                long _curTick = DateTime.Now.Ticks / 10000;
                // During the cooldown the miss counter stays above three, so the hint plays on the
                // first off-target reading after it.
                if ((_curTick - lastTick) < 3600 + 1)
                {
                    return;
                }

                lastTick = _curTick;

                _curWrongTimes = 0;
                if (instance.tunerData.HasValue && instance.tunerData.Value.voiceArr != null && instance.tunerData.Value.voiceArr.Length>1)
                {
                    instance.toneDataQueue.Clear();
                    if (GetIsCorrectAcPlaying())
                    {
                        return;
                    }
                    isLowHighPlaying = true;
                    Debug.Log("cs__ 高低");
                    string voice = instance.tunerData.Value.voiceArr[curOffset > 0 ? 0 : 1];
                    AudioManager.Instance.PlayMp3(voice, (progress, time) =>
                    {

                    }, endCallback:(type)=> {
                        isLowHighPlaying = false;
                    });
                }
                else
                {
                    instance.toneDataQueue.Clear();
                    if (GetIsCorrectAcPlaying())
                    {
                        return;
                    }
                    Debug.Log("cs__ 高低");
                    isLowHighPlaying = true;
                    if (curOffset > 0)//高啦
                    {
                        playAudio(voiceHightAc, null, needAudio, -1, () =>
                        {
                            isLowHighPlaying = false;
                        });
                    }
                    else//低啦
                    {
                        playAudio(voiceLowAc, null, needAudio, -1, () =>
                        {
                            isLowHighPlaying = false;
                        });
                    }
                }
            }
        }

        //非必须播放音符
        if (isGuidance == false)
        {
            _curWrongTimes++;
            if (_curWrongTimes > 3)
            {
                long _curTick = DateTime.Now.Ticks / 10000;
                if ((_curTick - lastTick) < 3600 + 1)
                {
                    return;
                }

                lastTick = _curTick;

                _curWrongTimes = 0;
                if (instance.tunerData.HasValue && instance.tunerData.Value.voiceArr != null && instance.tunerData.Value.voiceArr.Length > 1)
                {

                    instance.toneDataQueue.Clear();

                    string voice = instance.tunerData.Value.voiceArr[curOffset > 0 ? 0 : 1];
                    if (GetIsCorrectAcPlaying())
                    {
                        return;
                    }
                    isLowHighPlaying = true;

                    AudioManager.Instance.PlayMp3(voice, (progress, time) =>
                    {

                    },endCallback:(type)=> {
                        isLowHighPlaying = false;
                    });
                }
                else
                {
                    instance.toneDataQueue.Clear();
                    if (GetIsCorrectAcPlaying())
                        return;
                    Debug.Log("cs__ 高低");
                    isLowHighPlaying = true;
                    if (curOffset > 0)//高啦
                    {
                        playAudio(voiceHightAc, null, needAudio, -1, () =>
                        {
                            isLowHighPlaying = false;
                        });
                    }
                    else//低啦
                    {
                        playAudio(voiceLowAc, null, needAudio, -1, () =>
                        {
                            isLowHighPlaying = false;
                        });
                    }
                }
            }
        }
    }

    /// <summary>
    /// In-class step after a match: plays ok, and when the string is confirmed (counter at least 1)
    /// moves the guide one string lower, wrapping to the last string after string 0. With audio it
    /// then highlights and announces the next string; silently it waits 1.5 s, decrements
    /// transferCount and either finishes with allElasticCorrectBack or highlights the next string.
    /// updateAudioGuide runs last in both cases.
    /// </summary>
    void updateInClassGuideIndex(int index,bool bAudio = false)
    {
        float okClipTime = 0;
        bool isSwitchToEnd = false;
        isOkPlaying = true;
        playAudio(okClip, null, b: true, callback: () =>
        {
            isOkPlaying = false;
        });

        CSUtils.CLog.E(_tag, string.Format("updateInClassGuideIndex....开始下一个调音.....{0}...bAudio={1}", index, bAudio));
        bool isFirstOk = false;
        if (currentGuideIndexOkTime >= 1)
        {
            currentGuideIndex--;
            isFirstOk = true;
            if (instrumentIndex == 0)
            {
                if (currentGuideIndex < 0)
                {
                    isSwitchToEnd = true;
                    currentGuideIndex = 5;
                }
            }
            else
            {
                if (currentGuideIndex < 0)
                {
                    isSwitchToEnd = true;
                    currentGuideIndex = 3;
                }
            }


            if (bAudio)
            {
                StartCoroutine(switchStringWithAudio(currentGuideIndex, 0.1f, !isSwitchToEnd));
            }
            else
            {
                U3dUtils.CDelay.Delay(1.5f).SetCallGo(gameObject).onCallback = (U3dUtils.CDelay delay1) =>
                {
                    transferCount--;
                    // A count of zero or below ends the guide.
                    if (!(transferCount > 0))
                    {
                        isDoTunering = false;

                        Action _callback = () =>
                        {
                            if (allElasticCorrectBack!=null)
                            {
                                currentGuideIndexOkTime = 0;
                                allElasticCorrectBack();
                            }
                        };

                        if (AudioManager.Instance.isPlaying())
                        {
                            AudioManager.Instance.SetMp3EndCallback(_callback);
                        }
                        else
                        {
                            _callback();
                        }
                    }
                    else
                    {
                        currIndex = currentGuideIndex;
                        currentGuideIndexOkTime = 0;
                        checkString(currIndex, true);
                    }
                };

            }
        }

        updateAudioGuide(currIndex, isFirstOk);
    }

    /// <summary>
    /// The first call after loading (counter below 1) plays the start voice voiceArr[3] or the
    /// built-in confirm clip and bumps the counter. Later calls move the guide one string lower
    /// unless isFirstOk says the caller already did, wrap -1 to the last string without an
    /// announcement, play ok, check all-correct after 1 s and switch strings after the ok clip. In
    /// guidance the correct voice plays first, and nothing more happens once every required string
    /// is done.
    /// </summary>
    void updateAudioGuide(int index, bool isFirstOk = false)
    {
        CSUtils.CLog.E(_tag,string.Format("updateAudioGuide......index={0}.....isAlreadyNext={1}",index,isFirstOk));
        audioSource.Stop();
        //加载完成后....第一个直接开始
        if (currentGuideIndexOkTime < 1)
        {
            currentGuideIndexOkTime++;

            if (instance.tunerData.HasValue && instance.tunerData.Value.voiceArr != null && instance.tunerData.Value.voiceArr.Length > 3)
            {
                string _vocieFistStart = instance.tunerData.Value.voiceArr[3];
                AudioManager.Instance.PlayMp3(_vocieFistStart, (progress, time) =>
                {

                });
            }
            else
            {
                playAudio(voiceConfirmAc, null, true, 0.3f);
            }
        }
        else
        {
            if (isGuidance == true)
            {
                if (instance.tunerData.HasValue && instance.tunerData.Value.voiceArr != null && instance.tunerData.Value.voiceArr.Length > 2)
                {
                    AudioManager.Instance.StopMp3();
                    string voice = instance.tunerData.Value.voiceArr[2];

                    isVoiceCorrectAcPlaying = true;
                    AudioManager.Instance.PlayMp3(voice, (progress, time) =>
                    {
                    },endCallback:(EAudioEndType type)=> {
                        isVoiceCorrectAcPlaying = false;
                    });
                }
                else
                {
                    isVoiceCorrectAcPlaying = true;
                    playAudio(voiceCorrectAc, null, true, 0.3f,()=> {
                        isVoiceCorrectAcPlaying = false;
                    });
                }
                if (checkTunerSuccess())
                {
                    return;
                }
            }

            float okClipTime = 0;
            bool isSwitchToEnd = false;

            if (!isFirstOk)
            {
                currentGuideIndex--;
            }

            if (instrumentIndex == 0)
            {
                if (currentGuideIndex < 0)
                {
                    isSwitchToEnd = true;
                    currentGuideIndex = 5;
                }
            }
            else
            {
                if (currentGuideIndex < 0)
                {
                    isSwitchToEnd = true;
                    currentGuideIndex = 3;
                }
            }
            currentGuideIndexOkTime = 0;

            okClipTime = okClip.length;

            if (isGuidance == false)
            {
                AudioManager.Instance.StopMp3();
            }
            isOkPlaying = true;
            playAudio(okClip, null, b: true, callback: () =>
            {
                isOkPlaying = false;
            });

            U3dUtils.CDelay.Delay(1f).onCallback = (U3dUtils.CDelay delay1) =>
            {
                IsAllElasticCorrect();
            };
            StartCoroutine(switchStringWithAudio(currentGuideIndex, okClipTime, !isSwitchToEnd));
        }
    }

    /// <summary>
    /// After the delay, unless every required string is done, highlights the next string and a
    /// second later announces it: the MP3 in the in-class audio guide, or the built-in voice in the
    /// tuner scene.
    /// </summary>
    IEnumerator switchStringWithAudio(int index, float delay, bool needPlayVoice)
    {
        yield return new WaitForSeconds(delay);
        if (checkTunerSuccess()==false)
        {
            currIndex = currentGuideIndex;
            checkString(index, true);
            if (needPlayVoice)
            {
                yield return new WaitForSeconds(1.0f);
                if (guideMode == GUIDE_IN_Class_AUDIO)
                {
                    playStringTipMp3(index);
                }
                else
                {
                    if (isInTunerScene)
                    {
                        playStringTipVoice(index);
                    }
                }
            }
        }

        yield return 0;
    }

    /// <summary>
    /// Output is off through the local flag; callers still build their strings.
    /// </summary>
    private void DebugLogErr(string str, bool needTimestamp = false)
    {
        bool debug = false;
        if (debug)
        {
            if (needTimestamp)
            {
                string date = System.DateTime.Now.ToLongTimeString();
                Debug.LogError(date + ": " + str);
            }
            else
            {
                Debug.LogError(str);
            }
        }
    }

    /// <summary>
    /// Per-string correct flags: matchAnim sets them, moveCursor reads them to hold back direction
    /// tips, IsAllElasticCorrect checks them all, setTunerRule rebuilds the keys and SwitchCallBack
    /// clears them.
    /// </summary>
    public Dictionary<int, bool> correctStringDic = new Dictionary<int, bool>();
}
