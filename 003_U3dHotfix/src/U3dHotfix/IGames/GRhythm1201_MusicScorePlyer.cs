/*
 * Runs a rhythm score-practice game on a multi-track score view, with an optional voice guide that
 * walks the player through the score before play. _BranchInitUI finds the score layer, practice
 * controller and panel objects, and _BranchSetData stores the init data and may load the guide
 * from its rule text. When shown, the score is loaded, and two frames later a capo event is sent
 * to the countdown part if a guide is loaded but not playing. Guide callbacks highlight beats or
 * measures, scroll, show the capo alert, and after the last group hand control back to the
 * countdown. The isVoiceGuideLoad and isRestart flags carry state between these steps.
 */
using System;
using System.Collections.Generic;
using CSimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using U3dHotfix.UI;
using U3dHotfix;
using U3dUtils;
using com.jaltavex.BGT;
using com.jaltavex.BGT.Score;
using com.jaltavex.BGT.Score.MusicScoreComponent.Note;
using MultiScore;
using RHYTHM;
namespace U3dHotfix.IGames
{
    /// <summary>
    /// Besides the game lifecycle hooks, the class answers the audio-recognition and 3-2-1
    /// countdown interfaces with fixed flags and with countdown data built from the score render.
    /// </summary>
    public class GRhythm1201_MusicScorePlyer : InteractGameBase,IAudioRecognize, Midi321CountDown
    {
        /// <summary>
        /// Set only by the cast in _BranchSetData, so it is null until data is set, or if the data
        /// is of another type; later methods read it without a check.
        /// </summary>
        private GRhythm1201_InitData _initData = null;
        private MultiScorePractice _msPractice;
        private MultiScore.MultiScoreLayer _msLyaer;
        /// <summary>
        /// Keeps the voice guide from being loaded twice; cleared on back and on hide, unless that
        /// hide comes from a restart.
        /// </summary>
        private bool isVoiceGuideLoad = false;
        /// <summary>
        /// Set by the restart event and consumed by the next hide, so that a restart keeps the
        /// guide marked as loaded.
        /// </summary>
        private bool isRestart = false;
        
        private GameObject _bottomPanelObj;
        private GameObject _trackBtnObj;
        private GameObject _melodyBtnObj;
        private GameObject _drumBtnObj;
        private GameObject _bottom_closeBtnObj;


        /// <summary>
        /// These speed panel references are looked up under SpeedPanel in _BranchInitUI.
        /// </summary>
        public GameObject _speedPanelObj;
        public Slider _speedSlider;
        public GameObject _speed_restBtnObj;
        public GameObject _speed_okBtnObj;
        public Text _speedText;
        
        
        public override IGInitData GetNewInitData()
        {
            return new GRhythm1201_InitData();
        }
        public override IGPlayData GetNewPlayData()
        {
            return null;
        }
        /// <summary>
        /// A null parameter dictionary is replaced with a new one, so callers always get a
        /// dictionary back; unknown event names return it unchanged.
        /// </summary>
        public override Dictionary<string, object> BranchSendEvent(string eventName, Dictionary<string, object> paraDic)
        {
            if (paraDic == null)
                paraDic = new Dictionary<string, object>();
            switch (eventName)
            {
                case "tag_getIsShowSkipTopBtn":
                    // Reads _initData, so this event must come after data has been set.
                    paraDic["tag_getIsShowSkipTopBtn"] = _initData.is_skip;
                    break;
                case "tag_restartBtnClick":
                    isRestart = true;
                    break;
            }
			return paraDic;
		}

		protected override void _BranchInitUI(string callLog = ""){
            // The layer and the practice controller are both taken from the same "MultiScoreLayer"
            // child.
            _msLyaer = UITools.GetControl<MultiScore.MultiScoreLayer>(rootRt, "MultiScoreLayer");
            _msPractice = UITools.GetControl<MultiScorePractice>(rootRt, "MultiScoreLayer");
            if (PlatformUtil.isiPhoneX()) {
                // Widens the left margin on notched iPhone X style screens.
                _msLyaer.LeftMargin = 88f;
            } 

            _bottomPanelObj = (rootRt.gameObject).getChildByName("BottomPanel");
            _bottom_closeBtnObj = _bottomPanelObj.getChildByName("ItemPanel/closeBtn");
            _trackBtnObj = _bottomPanelObj.getChildByName("ItemPanel/currentTrackBtn");
            _melodyBtnObj = _bottomPanelObj.getChildByName("ItemPanel/melodyBtn");
            _drumBtnObj = _bottomPanelObj.getChildByName("ItemPanel/drumBtn");
            _trackBtnObj = _bottomPanelObj.getChildByName("ItemPanel/");
            
            _speedPanelObj = (rootRt.gameObject).getChildByName("SpeedPanel");
            _speed_okBtnObj = _speedPanelObj.getChildByName("Panel/ok");
            _speed_restBtnObj = _speedPanelObj.getChildByName("Panel/reset");
            _speedSlider = (_speedPanelObj.getChildByName("Panel/Slider")).GetComponent<Slider>();
            _speedText = (_speedPanelObj.getChildByName("Panel/BPMText")).GetComponent<Text>();
            // Game over from the practice controller ends this game through GameEnd.
            _msPractice.onGameOverDelegate = OnGameOverDelegate;
        }
        protected override void _BranchSetData(IGInitData para,string callLog="")
        {
            _initData = para as GRhythm1201_InitData;
            PartIGameBtn.GetPartIGameBtn().SetBackBtnColor(Color.black);
            // A rule of ten characters or fewer counts as having no guide; for example, a
            // 10-character rule skips loading and an 11-character one loads it.
            if (!string.IsNullOrEmpty(_initData.rule) && _initData.rule.Length > 10 && !isVoiceGuideLoad)
            {
                isVoiceGuideLoad = true;
                VoiceGuideManager.InitData(_initData.rule, VoiceGuideEventCallback);
            }
        }
		protected override void _BranchSetIsPlay(bool isPlay, IGPlayData para, string callLog = ""){
			if (isPlay) {
				// Asks the manager to show the extra button with the given text when the init data
				// enables it.
				if(_initData.show_notyet_button){
                    BranchSendEventToManageObj(new object[] { "tag_setIsShowFailedToLearnBtn", "isShow", true, "showText", "还不会" });
                }
                // Scrolling is locked while playing and unlocked again on pause, so the player
                // cannot move the score during practice.
                _msLyaer.setEnableScroll(false);
                Action start = () =>{
                    _msPractice.Play();
                };
                start();
            }else{
                _msPractice.Pause();
                _msLyaer.setEnableScroll(true);
            }
        }
        protected override void _BranchUpdate(float deltaTime, string callLog = ""){

        }

        protected override void _BranchBack(string callLog="")
        {
            isVoiceGuideLoad = false;
        }
		protected override void _BranchSetIsShow(bool isShow, string callLog = ""){
			if (isShow) {
                SetMultiScoreLayerData();
                // The two-frame delay lets the score set up before the capo event; the check skips
                // it while the guide is already playing.
                U3dUtils.CDelay.DelayFrame(2).onCallback = (CDelay delay) => {
                    if (isVoiceGuideLoad && !VoiceGuideManager.IsPlaying())
                    {
                        VoiceGuideManager.VoiceGuideEventModel model = new VoiceGuideManager.VoiceGuideEventModel();
                        model.eventType = VoiceGuideManager.VoiceGuideEventType.Animation_Capo;
                        PartIGameBtn.GetPartIGameBtn().startCountDownPart.voiceGuideEventCallback(model);
                    }
                };
			} else {
                if (isRestart)
                {
                    // A restart hide keeps isVoiceGuideLoad, so the next show can trigger the capo
                    // event again without reloading the guide.
                    isRestart = false;
                }
                else
                {
                    isVoiceGuideLoad = false;
                }
            }
		}
        #region MultiScore
        //设置数据
        void SetMultiScoreLayerData()
        {
            // Reloads the score from the init data on each show, then sets display options before
            // initUI builds the practice view.
            _msPractice.initMS(_initData.ms,1);
            _msLyaer.EnableSelectBeat = false;
            _msLyaer.ShowJudgeLineNode = true;
            // has_notation 0 hides the numbered notation and also turns off track 1 below.
            _msLyaer._hiddenJianpu = _initData.has_notation == 0;

            _msPractice.initUI(ShowMode.Practice, ScoreType.Rhythm, -1, true, true, false, null, -1);
            _msPractice.EnableAudioProcess = true;
            _msPractice.startAudioProcess();
            _msPractice.initMIDIPlayer(true, false, true);
            // Track 0 is always turned off in the MIDI player.
            _msPractice._turnOffTrack(0);
            if (_msLyaer._hiddenJianpu) {
                _msPractice._turnOffTrack(1);
            }
        }
        /// <summary>
        /// Pauses first so playback stops before the result is passed up; the settlement panel is
        /// suppressed.
        /// </summary>
        void GameEnd(bool isPlayEnd)
        {                   
            _msPractice.Pause();
            IGameResultData resultData = new IGameResultData(true, isPlayEnd);
            resultData.completeIsHasGetPastAnim = true;
            resultData.isShowSettlementPanel = false;
            BranchIGameEnd(resultData);
        }
        /// <summary>
        /// The score object is ignored; any game over counts as a finished play.
        /// </summary>
        void OnGameOverDelegate(GameScore gameScore){
            GameEnd(true);
        }
        #endregion
        //引导声部回调
        void VoiceGuideEventCallback(VoiceGuideManager.VoiceGuideEventModel model)
        {            
            switch (model.eventType)
            {
                case VoiceGuideManager.VoiceGuideEventType.Highlight_Beat:
                    // Highlight events carry an "index" array, which is turned into int indices
                    // for the layer.
                    JSONArray Highlight_Beat_jsonbArr = model.data["index"].AsArray;
                    int[] Highlight_Beat_intArr = Highlight_Beat_jsonbArr.jsonArrToIntArr();
                    _msLyaer.setBeatHighlight(Highlight_Beat_intArr);
                    break;
                case VoiceGuideManager.VoiceGuideEventType.Highlight_Measure:
                    JSONArray Highlight_Measure_jsonbArr = model.data["index"].AsArray;
                    int[] Highlight_Measure_intArr = Highlight_Measure_jsonbArr.jsonArrToIntArr(); 
                    _msLyaer.setMeasureHighlight(Highlight_Measure_intArr, true); 
                    break;
                case VoiceGuideManager.VoiceGuideEventType.Move_Measure:
                    // Here "index" is a single measure number to scroll to.
                    int limitid = model.data["index"].AsInt;
                    _msLyaer.scrollToMeasure(limitid);
                    break;
                case VoiceGuideManager.VoiceGuideEventType.Animation_Capo:
                    int capo = model.data["capo"].AsInt; 
                    // Of the three alert callbacks, the first forwards the capo model to the
                    // countdown and ends the guide, the second pauses it, and the third ends it
                    // without forwarding.
                    CustomizationAlertPanel.ShowCapoAlertPanel(capo,
                        ()=>{  
                            PartIGameBtn.GetPartIGameBtn().startCountDownPart.voiceGuideEventCallback(model);
                            VoiceGuideManager.Stop();
                            VoiceGuideManager.ClearData();
                        } ,
                        () => { 
                            VoiceGuideManager.Pause();
                        } ,
                        () => {
                            VoiceGuideManager.Stop();
                            VoiceGuideManager.ClearData();
                        });
                    break;
                case VoiceGuideManager.VoiceGuideEventType.EndGroup:
                    // Highlights are cleared only while the layer exists and is active.
                    if (_msLyaer != null && _msLyaer.gameObject.activeSelf)
                    {
                        _msLyaer.setBeatHighlight(null); 
                        _msLyaer.setMeasureHighlight(null, true); 
                    }

                    // Next returns -1 when no group is left; the same model is then turned into
                    // Opern_Start so the countdown starts play, and the alert and guide are
                    // cleared.
                    int next = VoiceGuideManager.Next();
                    bool isStop = (next == -1);
                    if (isStop) //第一次播放完最后一个就结束
                    {
                           
                        model.eventType = VoiceGuideManager.VoiceGuideEventType.Opern_Start;
                        PartIGameBtn.GetPartIGameBtn().startCountDownPart.voiceGuideEventCallback(model);
                          
                        CustomizationAlertPanel.Clear();
                        CustomizationAlertPanel.Hide();
                        VoiceGuideManager.Stop();
                        VoiceGuideManager.ClearData();
                    }
                    break;
                case VoiceGuideManager.VoiceGuideEventType.Move_Content:
                     
                    break;
            }
        }
        public Midi321CountDownData Get321Data()
        {
            Midi321CountDownData midi321Model = new Midi321CountDownData();
            // Uses the first track render, so the score must have at least one track.
            midi321Model.Init(_msLyaer.MusicScoreRender, _msLyaer.MusicScoreRender.trackRenderArr[0]);
            midi321Model.isSpeak = false;
            return midi321Model;
        }
        public bool IsRhythmMode()
        {
            return true;
        }
        public bool IsAudioRecorder()
        {
            return false;
        }
        public bool IsEveryDayOnTuner()
        {
            return true;
        }
    }
}
