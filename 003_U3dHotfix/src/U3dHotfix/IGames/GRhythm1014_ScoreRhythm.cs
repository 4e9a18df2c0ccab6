/*
 * Holds per-chord and per-string UI and data records, a pooled floating score tip, and the game
 * class for this rhythm game. The game class resolves its UI children in _BranchInitUI and must do
 * so before _BranchSetData, which passes those transforms to the mode object it picks.
 * _BranchSetData chooses one play-sing object for the current mode, creating it the first time and
 * caching it for reuse. Later calls for play, update, back, show, drag, countdown and events are
 * forwarded to that object. The "tag_gameSwitch" event flips the mode to its paired mode and
 * resets, which runs the selection again.
 */
using System.Collections.Generic;
using AppScripts;
using AutomataUnity3d;
using CSUtils;
using UnityEngine;
using UnityEngine.UI;
using U3dUtils;
using BGTParseUnity;
using OfflineMusicNotation;
using U3dHotfix.IGames.GRhythm1014;

namespace U3dHotfix.IGames {
    /// <summary>
    /// Groups the scene objects and images for one chord node plus its wait tips; ToString shows
    /// only _index.
    /// </summary>
    public class ChordItemData {
        public int _index;
        public ChordNodeItem chordNodeItem;
        public GameObject chordNodeBgObj;
        public GameObject chordNodeItemObj;
        public GameObject chordNodeFrameObj;
        public Image maskObj;
        public Image nameMaskImg;
        public Text chordNameText;
        public GameObject[] chordStringStatusList;
        /// <summary>
        /// Both collections are created with the instance, so a new item never holds null here.
        /// </summary>
        public List<GameObject> fingerboardList = new List<GameObject>();
        public WaitPlaySingTipsData waitPlaySingTipsData = new WaitPlaySingTipsData();

        public override string ToString() {
            return string.Format("(和弦等待{0})", _index);
        }
    }

    /// <summary>
    /// Data for one chord in the rhythm track; pitchDic starts empty and is filled elsewhere.
    /// </summary>
    public class ChordRhythmData {
        public Dictionary<int, int> pitchDic = new Dictionary<int, int>();
        public int _index;
        public string name; //和弦名字
        public float moveSpeed; //移动速度
        public bool isOpenStrings; //开放弦
        public int[] pitchArr; //和弦的 音高 数组
        public int[] monophonicPitchArr;
        public int measureIndex; //小节的序号
        public ChordNodeInfor data;
        public override string ToString() {
            return string.Format("(和弦等待{0})", _index);
        }
    }

    /// <summary>
    /// Groups the GameObjects that make up one string line.
    /// </summary>
    public class stringLineData {
        public GameObject stringObj;
        public GameObject curPlayObj;
        public GameObject correctObj;
        public GameObject notPlayObj;
        public GameObject obliqueStringObj;
        public GameObject openstringsPlayObj;
    }

    /// <summary>
    /// Shows a short score image that fades and rises, using one static pool shared by every call.
    /// </summary>
    public class CFloatTips
    {
        const string _tag = "飘字提示";

        public CFloatTips()
        {
        }
        /// <summary>
        /// The static constructor runs once, before the first use of m_pool. It builds the pool and
        /// its factory, then creates one tip up front and registers it under "m_floatTips", so the
        /// key exists before SetFloatTips asks for it.
        /// </summary>
        static CFloatTips()
        {
            m_pool = new U3dUtils.RectTransformPool();
            m_pool.poolParent = (U3dComm.MainAssetsManager.objPoolParent("floatTips.Parent"));
            m_pool.onObjCreateEvent = (name =>
            {
                // Each tip is a bare object with a RectTransform and a SpriteRenderer, sized 190
                // by 65 under the pool parent.
                GameObject go = new GameObject(name, typeof(RectTransform), typeof(SpriteRenderer));
                RectTransform _rt = go.GetComponent<RectTransform>();
                _rt.SetParent(m_pool.poolParent);
                _rt.sizeDelta = new Vector2(190, 65);
                return _rt;
            });
            RectTransform ugui_rt = m_pool.onObjCreateEvent("m_floatTips");

            m_pool.CheckAdd("m_floatTips", ugui_rt);
        }

        /// <summary>
        /// Shared by all calls; objects go back here when their animation ends.
        /// </summary>
        internal static U3dUtils.RectTransformPool m_pool;

        /// <summary>
        /// Picks an image from score, places a pooled tip near pos under parent, then animates it
        /// out and returns it to the pool.
        /// </summary>
        public static void SetFloatTips(int beatIndex,int score, UnityEngine.Transform parent, UnityEngine.Vector3 pos)
        {
            string path = "";
            // Only the scores 0, 40, 50 and 60 pick an image, in that order error, early, late and
            // perfect.
            switch (score)
            {
                case 0:
                    path= "MusicInteract/Games/GRhythm1014_ScoreRhythm/Art/floatTips/error.png";
                    break;
                case 40:
                    path = "MusicInteract/Games/GRhythm1014_ScoreRhythm/Art/floatTips/early.png";
                    break;
                case 50:
                    path = "MusicInteract/Games/GRhythm1014_ScoreRhythm/Art/floatTips/late.png";
                    break;
                case 60:
                    path = "MusicInteract/Games/GRhythm1014_ScoreRhythm/Art/floatTips/perfect.png";
                    break;
            }
            Sprite sp = U3dComm.MainAssetsManager.Load<Sprite>(path);

            // The same key is used to take and return the object, so one pool list serves every
            // tip.
            RectTransform m_floatTips = m_pool.GetObj("m_floatTips");
            m_floatTips.SetParent(parent);
            m_floatTips.localScale = Vector3.one;
            // The offset is added in world space, so the tip appears up and to the right of pos
            // and nearer the camera on z.
            m_floatTips.position = pos + new Vector3(20, 30, -200);

            // The renderer is on the tip's own object, found with an empty path; sliced mode lets
            // its size follow the rect, which is 190 by 65 from the factory.
            SpriteRenderer m_floatTipsR = UITools.GetControl<SpriteRenderer>(m_floatTips,"", false);
                m_floatTipsR.drawMode = SpriteDrawMode.Sliced;
                m_floatTipsR.color = Color.white;
                m_floatTipsR.sprite = sp;
                m_floatTipsR.size = m_floatTips.rect.size;

            m_floatTips.gameObject.SetActive(true);
            // Taken after reparenting and placing, so the rise animation starts from where the tip
            // was put.
            Vector3 lPos = m_floatTips.localPosition;
            // The callback uses value as alpha and lifts the tip by 30 times (1 - value). For
            // example, value 0.5 gives alpha 0.5 and a lift of 15 units, and value 0 gives a fully
            // faded tip 30 units up.
            CDelay.FloatGradual_fixedTime(1f, 0f, 1f, (value, ratio) =>
            {
                // Stops touching objects that have been destroyed while the delay was still
                // running.
                if (m_floatTips == null || m_floatTipsR == null)
                {
                    return;
                }

                Color color = m_floatTipsR.color;
                color.a = value;
                m_floatTipsR.color = color;
                m_floatTips.localPosition = lPos + Vector3.up * 30 * (1 - value);
            }, () =>
            {
                // On completion the tip is hidden and handed back to the pool. The delay key
                // includes the tip's hash code, so each pooled object gets its own key.
                if (m_floatTips == null)
                {
                    return;
                }

                m_floatTips.gameObject.SetActive(false);
                m_pool.SetToDeathList("m_floatTips", m_floatTips, true);
            }, $"m_floatTipsR_{m_floatTips.GetHashCode()}");
        }
    }

    //曲谱节奏游戏
    public class GRhythm1014_ScoreRhythm : InteractGameBase, InteractGameDrag, IAudioRecognize, Midi321CountDown {
        public const string _tag = "曲谱节奏游戏";
        /// <summary>
        /// Set in _BranchSetData and read by mode selection, the skip flag and the mode switch.
        /// </summary>
        public GRhythm1014_InitData initData { get; set; }

        internal GRhythm1014_MIDIData midiData { get; set; }
        /// <summary>
        /// Set to true only for the stave practice modes. It adds the "_hexag6" suffix to pool keys
        /// and gives a white background.
        /// </summary>
        internal bool isHexag6 { get; set; }

        internal RectTransform m_rootBg, m_rhythmPlaySing,
            m_singleToneWaitPlaySing, m_singleToneWaitPlaySing_hexag6, m_musicNotationLayer;
        internal Text m_text;
        internal SpriteRenderer m_rootBgImage;
        internal RectTransform m_beatParent;
        internal RectTransform m_chordParent;
        internal RectTransform m_stringParent;
        internal UI00.UICompRollList rhythmRollList;
        internal Vector2 m_currUIScreenSize;

        /// <summary>
        /// Filled in _BranchInitUI from the children of the "sprite" node.
        /// </summary>
        internal Dictionary<string, Sprite> spriteName_spriteDic = new Dictionary<string, Sprite>();

        /// <summary>
        /// The mode object currently in use; the other fields below keep earlier mode objects so
        /// they can be reused.
        /// </summary>
        private GRhythm1014_PlaySingBase playSingObj;
        public GRhythm1014_RhythmPlaySing _rhythmPlay;
        public  GRhythm1014_StavePracticeScene _stavePractice;
        GRhythm1014_SingleToneWaitPlaySing _singleToneWaitPlay;
        GRhythm1014_SingleToneWaitPlaySing _singleToneWaitPlay_hexag6;
        public MusicNotationLayer1014 _musicNotationLayer1014;
        /// <summary>
        /// Its templates come from the "prefab" node; PoolGetObj and PoolSetToDeathList wrap it.
        /// </summary>
        private RectTransformPool m_pool = new RectTransformPool();

        protected override float __updataInternalTime {
            get { return 0; }
        }

        public override IGInitData GetNewInitData() {
            return new GRhythm1014_InitData();
        }
        public override IGPlayData GetNewPlayData()
        {
            return new GRhythm1014_PlayData();
        }

        /// <summary>
        /// Finds child controls by name, registers templates and sprites, sizes the background to
        /// the screen, and hides every mode root until a mode is picked.
        /// </summary>
        protected override void _BranchInitUI(string callLog = "")
        {
            m_rootBg = U3dUtils.UITools.GetControl<RectTransform>(rootRt,"m_rootBg",  false);
            m_rootBgImage = UITools.GetControl<SpriteRenderer>(rootRt,"m_rootBg", false);
            m_text = U3dUtils.UITools.GetControl<Text>(rootRt,"m_text",  false);
            m_rhythmPlaySing = U3dUtils.UITools.GetControl<RectTransform>(rootRt,"m_rhythmPlaySing",  false);
            m_singleToneWaitPlaySing = U3dUtils.UITools.GetControl<RectTransform>(rootRt,"m_singleToneWaitPlaySing",false);
            m_singleToneWaitPlaySing_hexag6 =U3dUtils.UITools.GetControl<RectTransform>(rootRt,"m_singleToneWaitPlaySing_hexag6",false);
            m_musicNotationLayer = U3dUtils.UITools.GetControl<RectTransform>(rootRt,"m_musicNotationLayer",false);

            RectTransform m_spriteRt =U3dUtils.UITools.GetControl<RectTransform>(rootRt, "sprite",false);
            m_pool.RegisterAddChild(U3dUtils.UITools.GetControl<RectTransform>(rootRt,"prefab",  false));

            m_currUIScreenSize = ScreenResolution.m_currUIScreenSize;
            BgtExtend.SetSizeDelta(m_rootBg, m_currUIScreenSize);

            RectTransformPool.CheckAddChildSprite(m_spriteRt, spriteName_spriteDic);

            m_rhythmPlaySing.gameObject.SetActive(false);
            m_singleToneWaitPlaySing.gameObject.SetActive(false);
            m_singleToneWaitPlaySing_hexag6.gameObject.SetActive(false);
            m_musicNotationLayer.gameObject.SetActive(false);
            m_pool.poolParent.SetParent(root);
            // The pool parent sits under root, 2000 units down, keeping stored objects away from
            // the visible layout.
            m_pool.poolParent.localPosition = Vector3.up * -2000;

            isCanShowProgressbar = false;

        }
        /// <summary>
        /// With isHexag6 set, the key gets "_hexag6" added, so "note" becomes "note_hexag6".
        /// PoolSetToDeathList uses the same rule, so an object goes back under the key it came from
        /// as long as isHexag6 is unchanged between the two calls.
        /// </summary>
        public RectTransform PoolGetObj(string nameKey, int batchCreateNumber = 2) {
            string nameKey_ = isHexag6 ? nameKey + "_hexag6" : nameKey;
            return m_pool.GetObj(nameKey_, batchCreateNumber);
        }
        public void PoolSetToDeathList(string nameKey, RectTransform rt) {
            string nameKey_ = isHexag6 ? nameKey + "_hexag6" : nameKey;
            m_pool.SetToDeathList(nameKey_, rt, true);
        }

        /// <summary>
        /// Picks and prepares the mode object for the new data, then sets the background color.
        /// </summary>
        protected override void _BranchSetData(IGInitData _initData, string callLog = "") {
            // Clears the static instances so that nothing from an earlier session stays reachable
            // through them.
            GRhythm1014_RhythmPlaySing._instance = null;
            CCStaveLayer1014._instance = null;
            initData = _initData as GRhythm1014_InitData;
            // Level tests hide the play management click view.
            if (_initData.isLevelTest)
            {
                _initData.isShowPlayManageClickView = false;
            }
            // Reset on every call, so only the stave practice branch below leaves it true.
            isHexag6 = false;

            CBeatData0.isLowSpeedMode = false;

            initData.CheckNullDataFix();
            // The voice guide is set up only when the rule text is longer than 10 characters.
            if (!string.IsNullOrEmpty(initData.rule) && initData.rule.Length>10) {
                VoiceGuideManager.InitData(initData.rule,new System.Action<VoiceGuideManager.VoiceGuideEventModel>(VoiceGuideEventCallback));
            }


            // Wait modes turn the countdown off, rhythm and stave modes turn it on, and the
            // notation modes leave it as it is. Each mode object gets InitUI once, on first
            // creation.
            GRhythm1014_PlaySingBase playSingObjT = null;
            if (initData.mode== EGRhythm1014_Mode.singleToneWait) {
                initData.isHasCountDown = false;
                if (_singleToneWaitPlay == null) {
                    _singleToneWaitPlay = new GRhythm1014_SingleToneWaitPlaySing();
                    _singleToneWaitPlay.InitUI(this, m_singleToneWaitPlaySing, "");
                }
                playSingObjT = _singleToneWaitPlay;
            }else if (initData.mode == EGRhythm1014_Mode.staveSingleToneWait) {
                initData.isHasCountDown = false;
                if (_singleToneWaitPlay_hexag6 == null) {
                    _singleToneWaitPlay_hexag6 = new GRhythm1014_SingleToneWaitPlaySing();
                    _singleToneWaitPlay_hexag6.InitUI(this, m_singleToneWaitPlaySing_hexag6, "");
                }
                playSingObjT = _singleToneWaitPlay_hexag6;
            } else if (initData.mode == EGRhythm1014_Mode.normalStroke || initData.mode == EGRhythm1014_Mode.singleToneRhythm) {
                initData.isHasCountDown = true;
                if (_rhythmPlay == null) {
                    _rhythmPlay = new GRhythm1014_RhythmPlaySing();
                    _rhythmPlay.InitUI(this, m_rhythmPlaySing, "");
                }
                playSingObjT = _rhythmPlay;
            } else if (initData.mode == EGRhythm1014_Mode.stavePractice || initData.mode == EGRhythm1014_Mode.staveSingleToneRhythm) {
                    initData.isHasCountDown = true;
                    if (_stavePractice == null)
                    {
                        _stavePractice = new GRhythm1014_StavePracticeScene();
                        GameObject go = U3dComm.MainAssetsManager.LoadGo("MusicInteract/Games/GRhythm1014_ScoreRhythm/Part/GRhythm1014_StavePractice.prefab", rootRt, true);
                        RectTransform rt = go.GetComponent<RectTransform>();
                        rt.localPosition = Vector3.zero;
                        rt.localScale = Vector3.one;
                        _stavePractice.InitUI(this, rt, "");
                    }
                    isHexag6 = true;
                playSingObjT = _stavePractice;
            } else if (initData.mode == EGRhythm1014_Mode.musicNotation || initData.mode == EGRhythm1014_Mode.musicNotationJian) {
                if (_musicNotationLayer1014 == null) {
                    _musicNotationLayer1014 = new MusicNotationLayer1014();
                    _musicNotationLayer1014.InitUI(this, m_musicNotationLayer, "");
                }
                playSingObjT = _musicNotationLayer1014;
            }

            // When the mode object changes, the old one is hidden and backed out before the new
            // one is shown.
            if (playSingObj != null) {
                if (playSingObj != playSingObjT) {
                    playSingObj.SetIsShow(false);
                    playSingObj.BranchBack(callLog);
                }
            }
            playSingObj = playSingObjT;
            playSingObj.SetIsShow(true);
            Debug.LogError($"重置数据...是否六线谱.....mode={initData.mode}" );
            playSingObj.BranchSetData(_initData, callLog);
            // When midiData is null in the other modes, the background keeps its earlier color.
            if (isHexag6) {
                m_rootBgImage.color = Color.white;
            } else {
                if (midiData != null) {
                    if (midiData.isGuitar) {
                        m_rootBgImage.color = IGameTools.color_guitar_bg;
                    } else {
                        m_rootBgImage.color = IGameTools.color_ukulele_bg;
                    }
                }
            }
        }






        /// <summary>
        /// AudioLib is told only when play starts; pausing goes straight to the mode object.
        /// </summary>
        protected override void _BranchSetIsPlay(bool isPlay,IGPlayData para, string callLog = "")
        {
            if (isPlay)
            {
                AudioLib.SetIsPlay(isPlay);
            }
            playSingObj.BranchSetIsPlay(isPlay, para, callLog);
        }



        /// <summary>
        /// Passes the real time since startup as well as deltaTime.
        /// </summary>
        protected override void _BranchUpdate(float deltaTime, string callLog = "") {
            float time = Time.realtimeSinceStartup;
            playSingObj.BranchUpdate(deltaTime, time, callLog);
        }




        protected override void _BranchBack(string callLog = "")
        {
            // Cancels the pending stave practice skip delay before backing out.
            CDelay.RemoveDelay("DelayKey_Skip_GRhythm1014_StavePractice");
            playSingObj.BranchBack(callLog);
        }

        protected override void _BranchSetIsShow(bool isShow, string callLog = "") {
            playSingObj.BranchSetIsShow(isShow, callLog);
        }
        /// <summary>
        /// Reads false when no mode object has been chosen yet.
        /// </summary>
        public bool isShowDragBar
        {
            get
            {
                if (playSingObj != null)
                {
                    return playSingObj.isShowDragBar;
                }
                return false;
            }
        }
        /// <summary>
        /// A video-anchored rhythm game reports playback time over total length, so 30 of 120 gives
        /// 0.25. This check runs whenever _rhythmPlay exists, whichever mode is current. Otherwise
        /// the current mode object's progress is used, or 0.
        /// </summary>
        public float dragCurrProgress(out string progressTxt)
        {
            progressTxt = "";

            if (_rhythmPlay != null && _rhythmPlay.uiRollComp.isVideoAnchorGame)
            {
                return _rhythmPlay.uiRollComp.videoPlayer.currTime() / (float)_rhythmPlay.uiRollComp.videoPlayer.videoTotalLen;
            }
            else
            {
                if (playSingObj != null)
                {
                    return playSingObj.dragCurrProgress;
                }
            }
            return 0;
        }
        /// <summary>
        /// progressTxt is always empty here; only the event and progress are passed on.
        /// </summary>
        public void DragEvent(EFingerEvent eventType, float progress, out string progressTxt)
        {
            progressTxt = "";
            if (playSingObj != null)
            {
                playSingObj.DragEvent(eventType, progress);
            }
        }
        /// <summary>
        /// Turns the progress bar back on before reporting the end.
        /// </summary>
        public void End(IGameResultData resultData) {
            isCanShowProgressbar = true;
            BranchIGameEnd(resultData, "");
        }

        public Midi321CountDownData Get321Data()
        {
            return playSingObj.Get321Data();
        }
        /// <summary>
        /// A null paraDic is replaced with a new one. Two events are answered here, and all others
        /// go to the current mode object.
        /// </summary>
        public override Dictionary<string, object> BranchSendEvent(string eventName,Dictionary<string, object> paraDic) {
            if (paraDic==null) {
                paraDic = new Dictionary<string, object>();
            }
            switch (eventName) {
                case "tag_getIsShowSkipTopBtn":
                    paraDic["tag_getIsShowSkipTopBtn"] = initData.is_skip;
                    break;
                // Flips each mode to its partner: strokeRhythm and stavePractice, singleToneWait
                // and staveSingleToneWait (whose data is cleared first), singleToneRhythm and
                // staveSingleToneRhythm, and musicNotation and musicNotationJian. A mode without a
                // partner stays the same but is still reset.
                case "tag_gameSwitch":
                        if (initData.mode == EGRhythm1014_Mode.strokeRhythm) {
                            initData.mode = EGRhythm1014_Mode.stavePractice;
                        } else if (initData.mode == EGRhythm1014_Mode.stavePractice) {
                            initData.mode = EGRhythm1014_Mode.strokeRhythm;
                       } else if (initData.mode == EGRhythm1014_Mode.staveSingleToneWait) {
                             playSingObj.ClearData();
                             initData.mode = EGRhythm1014_Mode.singleToneWait;
                       } else if (initData.mode == EGRhythm1014_Mode.singleToneWait) {
                             playSingObj.ClearData();
                             initData.mode = EGRhythm1014_Mode.staveSingleToneWait;
                       } else if (initData.mode == EGRhythm1014_Mode.singleToneRhythm) {
                            initData.mode = EGRhythm1014_Mode.staveSingleToneRhythm;
                        } else if (initData.mode == EGRhythm1014_Mode.staveSingleToneRhythm) {
                            initData.mode = EGRhythm1014_Mode.singleToneRhythm;
                        } else if (initData.mode == EGRhythm1014_Mode.musicNotation) {
                            initData.mode = EGRhythm1014_Mode.musicNotationJian;
                        } else if (initData.mode == EGRhythm1014_Mode.musicNotationJian) {
                            initData.mode = EGRhythm1014_Mode.musicNotation;
                        }
                        BranchResetData();
                        // After the reset, the notation modes are shown again explicitly.
                        if (initData.mode== EGRhythm1014_Mode.musicNotation || initData.mode == EGRhythm1014_Mode.musicNotationJian) {
                            _BranchSetIsShow(true);
                        }
                    return paraDic;
            }
            return playSingObj.BranchSendEvent(eventName, paraDic);
        }

        /// <summary>
        /// Only Opern_Start does anything, passing the event on to the start countdown part; the
        /// other handled types do nothing.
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

        //判断是否是节奏模式
        public bool IsRhythmMode() {

            // True for every mode except singleToneWait, including staveSingleToneWait.
            var rs = initData.mode != EGRhythm1014_Mode.singleToneWait;
          
            return rs;
        }

        /// <summary>
        /// Always true, so audio recording is always requested.
        /// </summary>
        public bool IsAudioRecorder()
        {
            //音频识别录音
            return true;
        }

        /// <summary>
        /// Always true, so the tuner always runs at the start.
        /// </summary>
        public bool IsEveryDayOnTuner()
        {
            //开场调音调谐器
            return true;
        }

    }
}
