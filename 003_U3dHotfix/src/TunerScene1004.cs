/*
 * Runs a tuner screen for guitar, ukulele or electric guitar on top of a TunerLand1004 component.
 * Awake must run first: it takes the root object, finds the UI controls, hooks listeners and links
 * the tuner back to this scene. Start then fixes the instrument code, loads tuning presets from
 * PlayerPrefs or from built-in JSON, fills the dropdown through setInstrument, and starts tuning.
 * When the scene runs alone it owns the native AudioProcess: it creates it in initAudioProcess,
 * and it pauses it on Android app pause and in freeAudioProcess. Teardown through the back button
 * or OnDestroy stops and frees audio at most once, guarded by isStoped and isAudioReleased.
 */
using JaltaVex;
using System;
using System.Collections.Generic;
using Assets.Scripts.Utils;
using com.jaltavex.Audio;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class TunerScene1004
{
    private const string _tag = "TunerScene";

    /// <summary>
    /// Neither part of the class declares a base type, so the host object and its transform are
    /// stored here by Awake instead of being inherited.
    /// </summary>
    Transform transform;
    GameObject gameObject;
    /// <summary>
    /// Instrument code as used by setInstrument: 0 guitar, 1 ukulele, 2 electric guitar.
    /// </summary>
    int instrument = 0;
    /// <summary>
    /// When true, this scene creates, pauses and restarts AudioProcess itself; when false, every
    /// AudioProcess call here is skipped.
    /// </summary>
    bool alone = false;
    bool isStoped = false;
    bool isSpecialTunerMode = false;
    bool isAudioReleased = false;

    /// <summary>
    /// Parsed presets; an index into either list equals the dropdown option index for that
    /// instrument.
    /// </summary>
    List<BIT.TunerInfo> guitarSpecialTunerList = new List<BIT.TunerInfo>();
    List<BIT.TunerInfo> ukuleleSpecialTunerList = new List<BIT.TunerInfo>();

    string guitarTunerJson = "";
    string ukuleleTunerJson = "";

    /// <summary>
    /// Guitar presets used when PlayerPrefs has no "guitarTunerJson". Each entry gives a display
    /// name, per-string note names in "keys", and integer pitches in "values", which
    /// getSpecialTunerInfo turns into frequencies.
    /// </summary>
    private const string DefaultGuitarTunerJson =
        "[{\"keys\":[\"E\",\"B\",\"G\",\"D\",\"A\",\"E\"],\"values\":[64,59,55,50,45,40],\"name\":\"Standard(E A D G B E)\"},{\"keys\":[\"Eb\",\"Bb\",\"Gb\",\"Db\",\"Ab\",\"Eb\"],\"values\":[63,58,54,49,44,39],\"name\":\"Tune down 1/2 step(Eb Ab Db Gb Bb Eb)\"},{\"keys\":[\"D\",\"A\",\"F\",\"C\",\"G\",\"D\"],\"values\":[62,57,53,48,43,38],\"name\":\"Tune down 1 step(D G C F A D)\"},{\"keys\":[\"C\",\"G\",\"Eb\",\"Bb\",\"F\",\"C\"],\"values\":[60,55,51,46,41,36],\"name\":\"Tune down 2 step(C F Bb Eb G C)\"},{\"keys\":[\"E\",\"B\",\"G\",\"D\",\"A\",\"D\"],\"values\":[64,59,55,50,45,38],\"name\":\"Dropped D(D A D G B E)\"},{\"keys\":[\"E\",\"A\",\"G\",\"D\",\"A\",\"D\"],\"values\":[64,57,55,50,45,38],\"name\":\"Dropped Variant D(D A D G A E)\"},{\"keys\":[\"E\",\"A\",\"G\",\"D\",\"A\",\"D\"],\"values\":[62,59,55,50,45,38],\"name\":\"Double Dropped D(D A D G B D)\"},{\"keys\":[\"D\",\"A\",\"F\",\"C\",\"G\",\"C\"],\"values\":[62,57,53,48,43,36],\"name\":\"Dropped C(C G C F A D)\"},{\"keys\":[\"Gb\",\"Db\",\"A\",\"E\",\"B\",\"E\"],\"values\":[66,61,57,52,47,40],\"name\":\"Dropped E(E B E A Db Gb)\"},{\"keys\":[\"Db\",\"Ab\",\"E\",\"B\",\"Gb\",\"B\"],\"values\":[61,56,52,47,42,35],\"name\":\"Dropped B(B Gb B E Ab Db)\"},{\"keys\":[\"B\",\"Gb\",\"D\",\"A\",\"E\",\"B\"],\"values\":[59,54,50,45,40,35],\"name\":\"Baritone(B E A D Gb B)\"},{\"keys\":[\"E\",\"C\",\"G\",\"C\",\"G\",\"C\"],\"values\":[64,60,55,48,43,36],\"name\":\"Open C(C G C G C E)\"},{\"keys\":[\"Eb\",\"C\",\"G\",\"C\",\"G\",\"C\"],\"values\":[63,60,55,48,43,36],\"name\":\"Open Cm(C G C G C Eb)\"},{\"keys\":[\"E\",\"A\",\"G\",\"C\",\"G\",\"C\"],\"values\":[64,57,55,48,43,36],\"name\":\"Open C6(C G C G A E)\"},{\"keys\":[\"E\",\"B\",\"G\",\"E\",\"G\",\"C\"],\"values\":[64,59,55,52,43,36],\"name\":\"Open CM7(C G E G B E)\"},{\"keys\":[\"D\",\"A\",\"Gb\",\"D\",\"A\",\"D\"],\"values\":[62,57,54,50,45,38],\"name\":\"Open D(D A D Gb A D)\"},{\"keys\":[\"D\",\"A\",\"F\",\"D\",\"A\",\"D\"],\"values\":[62,57,53,50,45,38],\"name\":\"Open Dm(D A D F A D)\"},{\"keys\":[\"D\",\"A\",\"D\",\"D\",\"A\",\"D\"],\"values\":[62,57,50,50,45,38],\"name\":\"Open D5(D A D D A D)\"},{\"keys\":[\"D\",\"B\",\"Gb\",\"D\",\"A\",\"D\"],\"values\":[62,59,54,50,45,38],\"name\":\"Open D6(D A D Gb B D)\"},{\"keys\":[\"D\",\"A\",\"G\",\"D\",\"A\",\"D\"],\"values\":[62,57,55,50,45,38],\"name\":\"Open Dsus4(D A D G A D)\"},{\"keys\":[\"E\",\"B\",\"Ab\",\"E\",\"B\",\"E\"],\"values\":[64,59,56,52,47,40],\"name\":\"Open E(E B E Ab B E)\"},{\"keys\":[\"E\",\"B\",\"G\",\"E\",\"B\",\"E\"],\"values\":[64,59,55,52,47,40],\"name\":\"Open Em(E B E G B E)\"},{\"keys\":[\"E\",\"B\",\"G\",\"E\",\"A\",\"E\"],\"values\":[64,59,55,52,45,40],\"name\":\"Open Esus11(E A E G B E)\"},{\"keys\":[\"F\",\"C\",\"F\",\"C\",\"A\",\"F\"],\"values\":[65,60,53,48,45,41],\"name\":\"Open F(F A C F C F)\"},{\"keys\":[\"D\",\"B\",\"G\",\"D\",\"G\",\"D\"],\"values\":[62,59,55,50,43,38],\"name\":\"Open G(D G D G B D)\"},{\"keys\":[\"D\",\"Bb\",\"G\",\"D\",\"G\",\"D\"],\"values\":[62,58,55,50,43,38],\"name\":\"Open Gm(D G D G Bb D)\"},{\"keys\":[\"D\",\"C\",\"G\",\"D\",\"G\",\"D\"],\"values\":[62,60,55,50,43,38],\"name\":\"Open Gsus4(D G D G C D)\"},{\"keys\":[\"E\",\"B\",\"G\",\"D\",\"G\",\"D\"],\"values\":[64,59,55,50,43,38],\"name\":\"Open G6(D G D G B E)\"},{\"keys\":[\"E\",\"Db\",\"A\",\"E\",\"A\",\"E\"],\"values\":[64,61,57,52,45,40],\"name\":\"Open A(E A E A Db E)\"},{\"keys\":[\"E\",\"C\",\"A\",\"E\",\"A\",\"E\"],\"values\":[64,60,57,52,45,40],\"name\":\"Open Am(E A E A C E)\"},{\"keys\":[\"D\",\"B\",\"G\",\"D\",\"B\",\"G\"],\"values\":[62,59,55,50,47,43],\"name\":\"Dobor Open G(G B D G B D)\"},{\"keys\":[\"E\",\"B\",\"G\",\"D\",\"A\",\"E\"],\"values\":[64,59,67,62,57,52],\"name\":\"Nashville(E A D G B E)\"},{\"keys\":[\"E\",\"B\",\"Gb\",\"D\",\"A\",\"E\"],\"values\":[64,59,54,50,45,40],\"name\":\"Lute or Vihuela(E A D Gb B E)\"}]";

    /// <summary>
    /// Ukulele presets in the same shape with four strings, used when PlayerPrefs has no
    /// "ukuleleTunerJson".
    /// </summary>
    private const string DefaultUkuleleTunerJson =
        "[{\"keys\":[\"A\",\"E\",\"C\",\"G\"],\"values\":[69,64,60,67],\"name\":\"C Tuning(G C E A)\"},{\"keys\":[\"B\",\"Gb\",\"D\",\"A\"],\"values\":[71,66,62,69],\"name\":\"D Tuning(A D Gb B)\"},{\"keys\":[\"A\",\"E\",\"C\",\"G\"],\"values\":[69,64,60,55],\"name\":\"Low G(G C E A)\"},{\"keys\":[\"G#\",\"D#\",\"B\",\"F#\"],\"values\":[68,63,59,66],\"name\":\"B Tuning(F# B D# G#)\"},{\"keys\":[\"A#\",\"F\",\"C#\",\"G#\"],\"values\":[70,65,61,68],\"name\":\"C# Tuning(G# C# F A#)\"}]";

    /// <summary>
    /// Only acts on Android and only when alone. Going to background pauses AudioProcess and
    /// returning starts it again.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log("APP_________________________OnApplicationPause " + pauseStatus);
        isPaused = pauseStatus;
        if (PlatformUtil.isAndroid())
        {
            if (alone)
            {
                if (isPaused)
                {
                    AudioProcess.pause();
                }
                else
                {
                    AudioProcess.start();
                }
            }
        }
    }

    public void OnEnable()
    {
        GA.PageBegin("调音器页");
    }

    public void OnDisable()
    {
        GA.PageEnd("调音器页");
    }


    /// <summary>
    /// Must run before Start: Start and the listeners set up here rely on tuner, the toggles and
    /// the dropdown being assigned.
    /// </summary>
    public void Awake(Action<bool> tune, GameObject obj)
    {
        tunerBack = tune;
        gameObject = obj;
        transform = obj.transform;
        // The saved timeout is restored in OnDestroy; NeverSleep keeps the screen awake while
        // tuning.
        lastSleepTimeout = Screen.sleepTimeout;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // "guitar" maps to 0 and any other value to 1. Start later overwrites instrument from its
        // own argument.
        if (U3dSingleton<AIMusic.AISceneManager>.Instance.currentParamsDict.ContainsKey("instrument_type"))
        {
            string strIns = U3dSingleton<AIMusic.AISceneManager>.Instance.GetParams("instrument_type");
            instrument = strIns == "guitar" ? 0 : 1;
        }
        // Only the presence of the key matters, not its value; Start overwrites alone as well.
        if (U3dSingleton<AIMusic.AISceneManager>.Instance.currentParamsDict.ContainsKey("alone"))
        {
            alone = true;
        }
        else
        {
            alone = false;
        }

        leftAreaObj = gameObject.getChildByName("LeftArea");
        tunerSettingView = U3dUtils.UITools.GetControl<RectTransform>(gameObject, "tunerSettingView");
        m_dropdown = U3dUtils.UITools.GetControl<Dropdown>(gameObject, "tunerSettingView/view/m_dropdown");
        m_helpViewBtn = U3dUtils.UITools.GetControl<RectTransform>(gameObject, "tunerSettingView/view/m_helpViewBtn");
        askImageObj = U3dUtils.UITools.GetControl<Image>(m_helpViewBtn, "Mask");
        askTextObj = U3dUtils.UITools.GetControl<Text>(m_helpViewBtn, "Text");
        tunerObj = gameObject.getChildByName("TunerH");
        backObj = gameObject.getChildByName("Back");
        testAreaObj = leftAreaObj.getChildByName("TestArea");

        GameObject freIFObj = testAreaObj.getChildByName("InputField");
        freIF = freIFObj.GetComponent<InputField>();
        GameObject swGo = testAreaObj.getChildByName("Button");
        swBtn = swGo.GetComponent<Button>();
        GameObject freGo = testAreaObj.getChildByName("Button1");
        freBtn = freGo.GetComponent<Button>();
        GameObject startGO = testAreaObj.getChildByName("Button2");
        startBtn = startGO.GetComponent<Button>();

        titleText = leftAreaObj.getChildByName("TitleText").GetComponent<Text>();

        m_audioTg = U3dUtils.UITools.GetControl<Toggle>(gameObject, "tunerSettingView/view/m_toggle");
        tunerSetting_closeBtn = U3dUtils.UITools.GetControl<Button>(gameObject, "tunerSettingView/view/m_closeBtn");
        tunerSetting_confirmBtn = U3dUtils.UITools.GetControl<Button>(gameObject, "tunerSettingView/view/m_confirmBtn");
        m_guitarToggle = U3dUtils.UITools.GetControl<Toggle>(gameObject, "tunerSettingView/view/Toggle_gt");
        m_eGuitarToggle = U3dUtils.UITools.GetControl<Toggle>(gameObject, "tunerSettingView/view/Toggle_egt");

        // Only the toggle being switched on acts. These lambdas read the tuner field when they
        // fire, and tuner is assigned further down.
        m_guitarToggle.onValueChanged.AddListener((isOn) =>
        {
            if (isOn)
            {
                setInstrument(0);
                tuner.setAutoMode(true);
            }
        });
        m_eGuitarToggle.onValueChanged.AddListener((isOn) =>
        {
            if (isOn)
            {
                setInstrument(2);
                tuner.setAutoMode(true);
            }
        });

        // tunerScene is set before Init_Awake, so the tuner can reach this scene during its own
        // setup.
        tuner = tunerObj.GetComponent<TunerLand1004>();
        tuner.tunerScene = this;
        tuner.Init_Awake();
        askImage = askImageObj.GetComponent<Image>();

        // The listener is attached before isOn is restored, so a saved value that differs from the
        // toggle's current state fires onToggle. For example, a saved 0 on a toggle that starts on
        // calls tuner.setNeedAudio(false).
        m_audioTg.onValueChanged.AddListener(onToggle);
        int value = PlayerPrefs.GetInt(flag, 1);
        m_audioTg.isOn = value > 0;
        
        BLEHelper.instance.TurnAllLight(false);
        tunerSettingView.gameObject.SetActive(false);
        

        if (PlatformUtil.isiPhoneX())
        {
            tunerObj.setPositionX(-70);
        }
        // Close and confirm both just hide the settings view; dropdown choices were already
        // applied by onValueChanged when picked.
        tunerSetting_closeBtn.onClick.AddListener(() =>
        {
            tunerSettingView.gameObject.SetActive(false);
        });
        tunerSetting_confirmBtn.onClick.AddListener((() =>
        {
            tunerSettingView.gameObject.SetActive(false);
        }));
        EventTriggerListener.Get(m_helpViewBtn.gameObject).onClick = onTipsClick;
        EventTriggerListener.Get(backObj).onClick = onBackClick;
        m_dropdown.onValueChanged.AddListener(onValueChanged);
        initTestListener();
    }

    /// <summary>
    /// Pushes the audio setting to the tuner and saves it under flag as 1 or 0 for the next Awake.
    /// </summary>
    void onToggle(bool b)
    {
        tuner.setNeedAudio(b);
        PlayerPrefs.SetInt(flag, b ? 1 : 0);
    }


    //@params instrument_type=guitar/ukulele
    public void Start(U3dHotfix.IGames.GWait1004_InitData initData, string instrument_type, bool alone, Action allElasticCorrectBack,
bool isGuidance, int[] ruleArr, bool isToolsOpen, bool isElectricGuitar)
    {
        // Start runs the setup in a fixed order: fix the instrument, reset tuner state, load
        // presets, build the UI, configure the mode, start audio, then finish in a deferred
        // callback one frame later.
        this.initData = initData;

        instrument = instrument_type == "guitar" ? 0 : 1;
        // The toggles are switched without notify, so their listeners do not call setInstrument or
        // setAutoMode before initUI does it once.
        if (instrument == 0 && isElectricGuitar)
        {
            instrument = 2;
            m_guitarToggle.SetIsOnWithoutNotify(false);
            m_eGuitarToggle.SetIsOnWithoutNotify(true);
        }
        this.alone = alone;
        // Clears entries left from an earlier Start on the same tuner.
        tuner.correctStringDic.Clear();

        tuner.SetCorrectBack(allElasticCorrectBack);

        // Must come before initUI: setInstrument rebuilds the dropdown from the preset lists this
        // fills.
        initSpecialTuner();
        initUI();
        // Ukulele has no guitar or electric guitar variant, so both toggles are hidden.
        if (instrument == 1)
        {
            m_guitarToggle.gameObject.SetActive(false);
            m_eGuitarToggle.gameObject.SetActive(false);
        }

        if (isToolsOpen)
        {
            tuner.setAutoMode(true);
            tuner.SwitchCallBack(true);
        }
        else
        {
            // Outside tools mode the switch starts off; in guidance mode the toggle and the
            // settings button are hidden too.
            tuner.m_toggleSwitch.setTurnOn(false);
            if (isGuidance)
            {
                tuner.toggleObj.setVisible(false);
                tuner.m_tunerSettingBtn.gameObject.SetActive(false);
                tuner.m_toggleSwitch.setTurnOn(false);
            }

        }

        tuner.setInTunerScene(true, initData);
        tuner.SetGuidance(isGuidance);
        // Audio is created before startTune. When alone is false this does nothing, and tuning
        // proceeds without creating AudioProcess here.
        initAudioProcess();


        tuner.startTune();

        // One frame later, tools mode repeats the auto-mode setup. Otherwise the guide plays, and
        // in guidance mode the rule array and the in-class audio guide are applied, with the mask
        // placed according to isGuidance.
        U3dUtils.CDelay.DelayFrame(1, false).onCallback = (delay1) =>
        {
            if (isToolsOpen)
            {
                tuner.setAutoMode(true);
                tuner.SwitchCallBack(true);
            }
            else
            {
                tuner.playGuide(true,false);
                if (isGuidance)
                {
                    tuner.setPracticeRuleArr(ruleArr);


                    tuner.playInClassAudioGuide(false);

                    tuner.SetMaskSiblingIndex(true);
                }
                else
                {
                    tuner.SetMaskSiblingIndex(false);
                }
            }
        };
    }

    /// <summary>
    /// Restores the screen timeout. stopAudio and freeAudio are guarded, so if onBackClick already
    /// ran they do nothing here.
    /// </summary>
    public void OnDestroy()
    {
        Screen.sleepTimeout = lastSleepTimeout;
        stopAudio();
        freeAudio();
    }

    /// <summary>
    /// Idempotent: tuner.stopTune runs only on the first call after a start.
    /// </summary>
    public void stopAudio()
    {
        if (!isStoped)
        {
            tuner.stopTune();
            isStoped = true;
        }
    }

    /// <summary>
    /// isStoped starts false, so this does nothing until stopAudio has run once.
    /// </summary>
    public void PlayAudio()
    {
        if (isStoped)
        {
            tuner.startTune();
            isStoped = false;
        }
    }

    /// <summary>
    /// The flag is never cleared, so audio is freed at most once per instance.
    /// </summary>
    void freeAudio()
    {
        if (!isAudioReleased)
        {
            freeAudioProcess();
            isAudioReleased = true;
        }
    }

    /// <summary>
    /// Only when alone. It resets the audio session, creates the process in tune mode, initialises
    /// it, starts it, and sets tune type 0, in that order.
    /// </summary>
    void initAudioProcess()
    {
        if (alone)
        {
            CSUtils.CLog.E(_tag, "initAudioProcess..调音器.初始化......");
            AudioProcess.resetAudioSession(12);
            AudioProcess.create(32000, APMode.AP_TUNE);
            AudioProcess.audioInit();
            AudioProcess.start();
            AudioProcess.setTuneType(0);
            AudioProcess.debugFree(1);
        }
    }

    /// <summary>
    /// Only pauses AudioProcess; the process itself is not destroyed here.
    /// </summary>
    public void freeAudioProcess()
    {
        if (alone)
        {
            AudioProcess.pause();
        }
    }

    private void initListener()
    {
    }

    /// <summary>
    /// Returns an empty list for a null or empty string, or for JSON whose root is not an array. An
    /// entry whose "keys" or "values" is not an array is skipped entirely. For the first default
    /// guitar entry, the result holds the name, six note names, the values 64…40, and six
    /// frequencies from PitchUtil.getFreNew in the matching order.
    /// </summary>
    private List<BIT.TunerInfo> getSpecialTunerInfo(string json)
    {
        List<BIT.TunerInfo> list = new List<BIT.TunerInfo>();
        if (string.IsNullOrEmpty(json))
        {
            return list;
        }

        SimpleJSON.JSONArray rootArr = null;
        SimpleJSON.JSONArray subArr = null;
        BIT.TunerInfo tunerInfo;

        string string0;
        float float0;
        int _keyInt = 0;
        int arrLen = 0;
        int dataCount = 0;
        rootArr = SimpleJSON.JSON.Parse(json) as SimpleJSON.JSONArray;
        if (rootArr == null)
        {
            return list;
        }

        dataCount = rootArr.Count;

        for (int i = 0; i < dataCount; i++)
        {
            tunerInfo = new BIT.TunerInfo();
            // SimpleJSON converts the node to a string implicitly.
            tunerInfo.name = rootArr[i]["name"];
            subArr = rootArr[i]["keys"] as SimpleJSON.JSONArray;
            if (subArr == null)
            {
                continue;
            }

            arrLen = subArr.Count;
            tunerInfo.keys = new string[arrLen];
            for (int temI = 0; temI < arrLen; temI++)
            {
                string0 = subArr[temI];
                tunerInfo.keys[temI] = string0;
            }

            subArr = rootArr[i]["values"] as SimpleJSON.JSONArray;
            if (subArr == null)
            {
                continue;
            }

            arrLen = subArr.Count;
            tunerInfo.values = new int[arrLen];
            tunerInfo.freArr = new float[arrLen];
            for (int temI = 0; temI < arrLen; temI++)
            {
                // AsInt converts each pitch node to an int.
                _keyInt = subArr[temI].AsInt;
                tunerInfo.values[temI] = _keyInt;
                // freArr stays parallel to values, one frequency per string.
                float0 = PitchUtil.getFreNew(_keyInt);
                tunerInfo.freArr[temI] = float0;
            }

            list.Add(tunerInfo);
        }

        return list;
    }

    /// <summary>
    /// Stored JSON takes priority over the defaults. A stored string that is non-empty but parses
    /// to no entries still yields an empty list, not the default presets.
    /// </summary>
    private void initSpecialTuner()
    {
        guitarTunerJson = PlayerPrefs.GetString("guitarTunerJson");
        if (string.IsNullOrEmpty(guitarTunerJson))
        {
            guitarTunerJson = DefaultGuitarTunerJson;
        }

        ukuleleTunerJson = PlayerPrefs.GetString("ukuleleTunerJson");
        if (string.IsNullOrEmpty(ukuleleTunerJson))
        {
            ukuleleTunerJson = DefaultUkuleleTunerJson;
        }

        guitarSpecialTunerList = getSpecialTunerInfo(guitarTunerJson);
        ukuleleSpecialTunerList = getSpecialTunerInfo(ukuleleTunerJson);
    }

    /// <summary>
    /// Last option list built for the dropdown, kept so other code can read the labels.
    /// </summary>
    internal List<Dropdown.OptionData> dataList;

    /// <summary>
    /// Code 1 picks the ukulele presets and any other code the guitar ones, so the electric guitar
    /// (2) shares the guitar list. An empty list produces a single placeholder option, which has no
    /// preset behind it.
    /// </summary>
    private void updateSpecialTunerDorpdownList(int instrumentType)
    {
        int count = 0;
        BIT.TunerInfo tunerInfo;
        var dataList = new List<Dropdown.OptionData>();
        List<BIT.TunerInfo> specialTunerList;
        if (instrumentType == 1)
        {
            specialTunerList = ukuleleSpecialTunerList;
        }
        else
        {
            specialTunerList = guitarSpecialTunerList;
        }

        count = specialTunerList.Count;
        if (count == 0)
        {
            Dropdown.OptionData noneOptionData = new Dropdown.OptionData();
            noneOptionData.text = "标准调弦";
            dataList.Add(noneOptionData);
        }
        else
        {
            for (int i = 0; i < count; i++)
            {
                tunerInfo = specialTunerList[i];
                Dropdown.OptionData option = new Dropdown.OptionData();
                option.text = tunerInfo.name;
                dataList.Add(option);
            }
        }

        this.dataList = dataList;

        m_dropdown.ClearOptions();
        m_dropdown.AddOptions(dataList);
    }

    /// <summary>
    /// Only for a logged-in user. Index 0 turns special mode off, but still applies the first
    /// preset of the current list. An index past the list, as with the placeholder option, changes
    /// the mode without setting any tuner info.
    /// </summary>
    internal void onValueChanged(int value)
    {
        if (Singleton<UserHelper>.Instance.isLogin)
        {
            Debug.Log("DropDown_________" + value);
            if (value == 0)
            {
                isSpecialTunerMode = false;
            }
            else
            {
                isSpecialTunerMode = true;
            }

            tuner.setSpecialTunerMode(isSpecialTunerMode);
            if (instrument == 1)
            {
                if (value < ukuleleSpecialTunerList.Count)
                {
                    BIT.TunerInfo tunerInfo = ukuleleSpecialTunerList[value];
                    tuner.setTunerInfo(tunerInfo);
                    tuner.setAutoMode(true);
                }
            }
            else
            {
                if (value < guitarSpecialTunerList.Count)
                {
                    BIT.TunerInfo tunerInfo = guitarSpecialTunerList[value];
                    tuner.setAutoMode(true);
                    tuner.setTunerInfo(tunerInfo);
                }
            }
        }
        else
        {
            // When not logged in, the selection is reset to the first option and a toast is shown
            // instead.
            m_dropdown.value = 0;
            U3dUtils.SystemTipsUI.Toast("没有登录不能设置", CSUtils.EToastType.Action, -1, 0.5f);
        }
    }

    /// <summary>
    /// Stops and frees audio before handing control back through tunerBack(true), so the guarded
    /// teardown in OnDestroy has nothing left to do.
    /// </summary>
    void onBackClick(GameObject obj, PointerEventData data)
    {
        U3dSingleton<AudioManager>.Instance.PlaySoundEffect(AudioManager.SoundEffect.Button);
        BLEHelper.instance.TurnAllLight(false);
        stopAudio();
        freeAudio();
        Debug.LogError("调音器..onBackClick()...");
        tunerBack?.Invoke(true);
    }

    void onTipsClick(GameObject obj, PointerEventData data)
    {
        U3dSingleton<AudioManager>.Instance.PlaySoundEffect(AudioManager.SoundEffect.Pop);
        // The help URL is the base tuner help address with the current instrument type string
        // appended.
        NativeBridgeHelper.OpenURL(ApplicationData.tunerHelpUrl + Singleton<ApplicationData>.Instance.instrumentTypeString);
    }

    /// <summary>
    /// After Awake, tuner is set, so this normally just applies the instrument. The avatar loading
    /// runs only when tuner is null.
    /// </summary>
    void initUI()
    {
        if (tuner != null)
        {
            setInstrument(instrument);
        }
        else
        {
            if (Singleton<LessonData>.Instance != null)
            {
                if (Singleton<LessonData>.Instance.courseData != null &&
                    Singleton<LessonData>.Instance.courseData.teacherUserData != null &&
                    !string.IsNullOrEmpty(Singleton<LessonData>.Instance.courseData.teacherUserData.avatar_url))
                {
                    Singleton<ImageLoader>.Instance.LoadImage(Singleton<LessonData>.Instance.courseData.teacherUserData
                        .avatar_url, askImage);
                }
                else if (!string.IsNullOrEmpty(Singleton<LessonData>.Instance.teacher_avatar))
                {
                    Singleton<ImageLoader>.Instance.LoadImage(Singleton<LessonData>.Instance.teacher_avatar, askImage);
                }
            }
        }
    }


    /// <summary>
    /// Rebuilds the dropdown first, then sets the title and the tuner rule: guitar and electric
    /// guitar use guitarRules with 6 strings, ukulele uses ukuleleRules with 4. Any other code
    /// still rebuilds the guitar dropdown but leaves instrument, title and rule unchanged.
    /// </summary>
    public void setInstrument(int instrumentType)
    {
        updateSpecialTunerDorpdownList(instrumentType);

        if (instrumentType == 0)
        {
            instrument = 0;
            titleText.text = "吉他调音器";

            tuner.setTunerRule(0, TunerLand1004.guitarRules, 6);
        }
        else if (instrumentType == 1)
        {
            instrument = 1;
            titleText.text = "尤克里里调音器";
            tuner.setTunerRule(1, TunerLand1004.ukuleleRules, 4);
        }else if (instrumentType == 2)
        {
            instrument = 2;
            titleText.text = "电吉他调音器";
            tuner.setTunerRule(2, TunerLand1004.guitarRules, 6);
        }
    }

    /// <summary>
    /// Wires the test area: start tuning, switch instrument, and inject a test frequency.
    /// </summary>
    private void initTestListener()
    {
        startBtn.onClick.AddListener((() => { tuner.startTune(); }));

        swBtn.onClick.AddListener(onSW);
        freBtn.onClick.AddListener(onTest);
    }


    int instrumentSwitchCount = 0;

    /// <summary>
    /// Alternates on each press: count 0 sets guitar, 1 ukulele, 2 guitar again, and so on.
    /// </summary>
    private void onSW()
    {
        if (instrumentSwitchCount % 2 == 0)
        {
            setInstrument(0);
        }
        else
        {
            setInstrument(1);
        }

        instrumentSwitchCount++;
    }

    /// <summary>
    /// TryParse leaves 0 in fre on failure, so the value is reset to 444. For example, "440" passes
    /// 440 and "abc" passes 444 to tuner.testChange.
    /// </summary>
    void onTest()
    {
        float fre = 444f;
        string text = freIF.text;
        if (!float.TryParse(text, out fre))
        {
            fre = 444f;
        }
        tuner.testChange(fre);
    }
}
