/*
 * Holds the state shared by both halves of TunerScene1004. This includes the UI controls that
 * Awake looks up once, the TunerLand1004 component the scene drives, and the screen sleep timeout
 * that Awake saves and OnDestroy restores.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using AudioSource = UnityEngine.AudioSource;
using com.jaltavex.Audio;
using Debug = CSUtils.CLog;
using Assets.Scripts.Config;

partial class TunerScene1004
{
    GameObject backObj;
    GameObject leftAreaObj;
    RectTransform m_helpViewBtn;

    Image askImageObj;
    Text askTextObj;
    GameObject testAreaObj;
    GameObject tunerObj;
    GameObject testShareObj;
    
    internal TunerLand1004 tuner;
    internal Text titleText;
    internal Image askImage;
    internal Toggle m_audioTg;

    internal RectTransform tunerSettingView;
    internal Button tunerSetting_closeBtn;
    internal Button tunerSetting_confirmBtn;
    internal Dropdown m_dropdown;

    internal InputField freIF;
    internal Button swBtn;
    internal Button freBtn;
    internal Button startBtn;
    private Toggle m_guitarToggle;
    private Toggle m_eGuitarToggle;
    
    /// <summary>
    /// Screen.sleepTimeout value from before Awake forced NeverSleep, so OnDestroy can put it back.
    /// </summary>
    int lastSleepTimeout;

    /// <summary>
    /// PlayerPrefs key for the audio toggle. Awake reads it with a default of 1, so the toggle
    /// starts on, and onToggle writes 1 or 0.
    /// </summary>
    string flag = "need_audio_flag";

    Action<bool> tunerBack;
    bool isPaused = false;

    U3dHotfix.IGames.GWait1004_InitData initData;
}
