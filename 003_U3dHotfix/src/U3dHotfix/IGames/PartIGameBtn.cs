/*
 * Builds and drives the overlay of in-game controls for interactive lessons. It loads one prefab,
 * caches its child widgets in InitUI, hides most of them and wires their listeners, and keeps the
 * most recently created instance in a static field. Owners then call BranchSetData to bind the
 * lesson list, BranchSetIsPlay or ShowPauseBtnState to switch between the playing and paused
 * layouts, and IUpdate every frame; games call ReceiveEvent with string tags to toggle skip,
 * low-speed, countdown and hide states. The paused layout can show a drag slider that reads and
 * writes progress through the current InteractGameDrag, plus speed and hand-mode pickers whose
 * choices go to the game or to registered callbacks. A lesson progress bar is animated in timed
 * stages by PlayGetPastAnim. Fields such as currIGame, currDragIGame, igArrData and lastIsShow are
 * set by one method and read by others, so binding and play calls must come before any button
 * handler that reads them.
 */
using System;
using System.Collections.Generic;
using CSUtils;
using com.jaltavex.common;
using DG.Tweening;
using U3dUtils;
using U3dComm;
using BGT;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace U3dHotfix.IGames
{
	/// <summary>
	/// Plain class with no Unity lifecycle of its own: its per-frame work runs only when the owner
	/// calls IUpdate, and every widget it touches lives under rootRt.
	/// </summary>
	public class PartIGameBtn
	{
		private const string _tag = "PartIGameBtn";
		/// <summary>
		/// Root of the loaded prefab. Every GetControl path in InitUI is relative to it, and staged
		/// delays are tied to it through SetCallGo(rootRt).
		/// </summary>
		public RectTransform rootRt{get;private set;}

		/// <summary>
		/// Created in InitUI under rootRt. It receives the play and pause switches, starts the
		/// 3-2-1 countdown on request, learns the current lesson index through igArrData, and is
		/// ticked from IUpdate.
		/// </summary>
		internal PartIStart321CountDown startCountDownPart;
		/// <summary>
		/// Help-video player, created on the first help-button click and reused on later clicks.
		/// </summary>
		private CSVideoPlayer csVideoPlayer;
		internal RectTransform m_playPauseBox;
		private Image m_pauseImg;
		private CButton m_skipBtn;
		private CButton m_skipCurrBtn;
		private CButton m_FailedToLearnBtn;
		private Button m_resetBtn;
		private Button m_viewBtn;
		private Button m_backBtn;
		private Button m_skipBtnTop;


		private Button m_moreBtn;
		private CButton m_playBtn;
		private CButton m_pauseBtn;
		private Button m_tunerBtn;
		private Button m_restart0Btn;
		private Button m_helpMp4Btn;
		private Button m_auditionBtn;
		private Button m_gameSwitchBtn;
		private RectTransform m_gameSwitchBtnGame;
		private RectTransform m_gameSwitchBtnHexag;
		private RectTransform m_gameSwitchBtnWuxianpu;
		private RectTransform m_gameSwitchBtnJianpu;
	

		private Text m_tipsText;
		private Text m_tipsSubText;
		private Text m_indexTotal; //"/共几课"
		private Text m_index; //"第几课"
		private Text m_progressText;
		private Text m_lowSpeedText;  //播放速度

		private Button m_gameProgressBarBtn;

		private Button m_restartBtn;
		private CButton m_continueBtn;

		private RectTransform m_btnBg;
		private RectTransform btnPrefab;

		private RectTransform m_errorReturn;
		private RectTransform m_restartAndContinueBox;
		private RectTransform m_getPast_effect;     //进步特效
		private RectTransform m_getPast_blastEffect;//进步特效
		private RectTransform m_errorReturnMoveAudio;

		private RectTransform m_subBtnBox;
		private RectTransform m_subBtnList;

		private Animator m_stars;
		private RectTransform m_progress_effect;

		private Image m_backBtn_arrow;
		private Image m_backBtn_close;

		private Image m_progressBarImg;
		private RectTransform m_progressStars;

		private Image m_progressBarBox;
		private RectTransform m_getPast;

		private RectTransform m_progressDragBox;
		private RectTransform m_bgTop;
		private RectTransform m_bgBottom;
		private Slider m_dragSlider;
		internal Button m_errorPassClassBtn;
		internal Button m_correctPassClassBtn;
		
		

		private const float pregrossRatio = 0.93f;//进步进度有个动画时间，最后一点进度不显示，不走动画显示出来

		/// <summary>
		/// Loads the prefab under parent, builds the widget references and listeners, and
		/// overwrites the static _instance, so GetPartIGameBtn returns whichever instance was
		/// created last.
		/// </summary>
		public static PartIGameBtn GetObj(Transform parent)
		{
			var go = U3dComm.MainAssetsManager.LoadGo("MusicInteract/Games/GSimple1001_InteractGameManage/Part/PartIGameBtn.prefab", parent);
			var r = new PartIGameBtn();
			r.InitUI(go); 
			_instance = r;
			return r;
		}
		/// <summary>
		/// Returns the instance stored by the latest GetObj call, or null if GetObj has never run.
		/// </summary>
		public static PartIGameBtn GetPartIGameBtn() {
			return _instance;
		}

		private float m_btnBgDefWith;
		private float m_btnPrefabDefHigh;


		/// <summary>
		/// Both fields are set only by BranchSetData. isRootListView later keeps the lesson
		/// progress bar hidden in the pause layout, in the low-speed event and after the progress
		/// animation.
		/// </summary>
		private InteractGameBase igManage;
		private bool isRootListView;

		private InteractGameBase currIGame;
		private InteractGameDrag currDragIGame;//拖动条控制播放进度

		
		/// <summary>
		/// Works in a fixed order: look up every child by path, hide the optional widgets, record
		/// default positions and sizes, then attach listeners. The default sizes must be read
		/// before PlayGetPastAnim moves or resizes m_getPast, because they are the values it
		/// restores.
		/// </summary>
		private void InitUI(GameObject rootGo)
		{

			rootRt = UITools.GetControl<RectTransform>(rootGo);
			m_tipsText = UITools.GetControl<Text>(rootRt, "m_tipsText");
			m_tipsSubText = UITools.GetControl<Text>(rootRt, "m_tipsSubText");

			m_pauseImg = UITools.GetControl<Image>(rootRt, "m_pauseImg");
			m_btnBg = UITools.GetControl<RectTransform>(rootRt, "m_pauseImg/m_btnBg");

			
			m_playPauseBox = UITools.GetControl<RectTransform>(rootRt, "m_playPauseBox");
			
			m_playBtn = UITools.GetControl<CButton>(rootRt, "m_playPauseBox/m_playBtn");
			m_pauseBtn = UITools.GetControl<CButton>(rootRt, "m_playPauseBox/m_pauseBtn");

			m_subBtnBox = UITools.GetControl<RectTransform>(rootRt, "m_playPauseBox/m_subBtnBox");
			m_subBtnList = UITools.GetControl<RectTransform>(rootRt, "m_playPauseBox/m_subBtnBox/m_subBtnList");
			m_tunerBtn = UITools.GetControl<Button>(rootRt, "m_playPauseBox/m_subBtnBox/m_subBtnList/m_tunerBtn");
			m_restart0Btn = UITools.GetControl<Button>(rootRt, "m_playPauseBox/m_subBtnBox/m_subBtnList/m_restart0Btn");
			m_helpMp4Btn = UITools.GetControl<Button>(rootRt, "m_playPauseBox/m_subBtnBox/m_subBtnList/m_helpMp4Btn");
			m_gameSwitchBtn = UITools.GetControl<Button>(rootRt, "m_playPauseBox/m_subBtnBox/m_subBtnList/m_gameSwitchBtn");
			m_gameSwitchBtnGame = UITools.GetControl<RectTransform>(rootRt, "m_playPauseBox/m_subBtnBox/m_subBtnList/m_gameSwitchBtn/game");
			m_gameSwitchBtnHexag = UITools.GetControl<RectTransform>(rootRt, "m_playPauseBox/m_subBtnBox/m_subBtnList/m_gameSwitchBtn/hexag");
			m_gameSwitchBtnWuxianpu = UITools.GetControl<RectTransform>(rootRt, "m_playPauseBox/m_subBtnBox/m_subBtnList/m_gameSwitchBtn/wuxianpu");
			m_gameSwitchBtnJianpu = UITools.GetControl<RectTransform>(rootRt, "m_playPauseBox/m_subBtnBox/m_subBtnList/m_gameSwitchBtn/jianpu");
			m_auditionBtn = UITools.GetControl<Button>(rootRt, "m_playPauseBox/m_subBtnBox/m_subBtnList/m_auditionBtn");
			m_moreBtn = UITools.GetControl<Button>(rootRt, "m_playPauseBox/m_subBtnBox/m_subBtnList/m_moreBtn");

			btnPrefab = UITools.GetControl<RectTransform>(rootRt, "m_pauseImg/m_btnBg/btnPrefab");

			m_progressDragBox = UITools.GetControl<RectTransform>(rootRt, "m_progressDragBox");
			m_dragSlider = UITools.GetControl<Slider>(rootRt, "m_progressDragBox/m_dragSlider");
			
			m_bgTop = UITools.GetControl<RectTransform>(rootRt, "m_bgTop");
			m_bgBottom = UITools.GetControl<RectTransform>(rootRt, "m_bgBottom");

			m_skipBtn = UITools.GetControl<CButton>(rootRt, "m_skipBtn");
			m_skipBtnTop = UITools.GetControl<Button>(rootRt, "m_skipBtnTop");
			m_skipCurrBtn = UITools.GetControl<CButton>(rootRt, "m_skipCurrBtn");
			m_FailedToLearnBtn = UITools.GetControl<CButton>(rootRt, "m_FailedToLearnBtn");
			m_backBtn = UITools.GetControl<Button>(rootRt, "m_backBtn");
			m_backBtn_arrow = UITools.GetControl<Image>(rootRt, "m_backBtn/m_backBtn_arrow");
			m_backBtn_close = UITools.GetControl<Image>(rootRt, "m_backBtn/m_backBtn_close");
			m_viewBtn = UITools.GetControl<Button>(rootRt, "m_viewBtn");
			m_resetBtn = UITools.GetControl<Button>(rootRt, "m_resetBtn");
			m_gameProgressBarBtn = UITools.GetControl<Button>(rootRt, "m_gameProgressBarBtn");

			m_lowSpeedText = UITools.GetControl<Text>(rootRt, "m_lowSpeed/m_lowSpeedText");

			m_restartBtn = UITools.GetControl<Button>(rootRt, "m_restartAndContinueBox/m_restartBtn");
			m_continueBtn = UITools.GetControl<CButton>(rootRt, "m_restartAndContinueBox/m_continueBtn");

			m_indexTotal = UITools.GetControl<Text>(rootRt, "m_gameProgressBarBtn/m_indexTotal");
			m_index = UITools.GetControl<Text>(rootRt, "m_gameProgressBarBtn/m_indexTotal/m_index");
			m_progressBarBox = UITools.GetControl<Image>(rootRt, "m_gameProgressBarBtn/m_progressBarBox");

			m_errorReturn = UITools.GetControl<RectTransform>(rootRt, "m_errorReturn");
			m_restartAndContinueBox = UITools.GetControl<RectTransform>(rootRt, "m_restartAndContinueBox");
			m_errorReturnMoveAudio = UITools.GetControl<RectTransform>(rootRt, "m_errorReturnMoveAudio");

			m_getPast = UITools.GetControl<RectTransform>(rootRt, "m_gameProgressBarBtn/m_progressBarBox/m_getPast");
			m_getPast_effect = UITools.GetControl<RectTransform>(rootRt, "m_gameProgressBarBtn/m_progressBarBox/m_getPast_effect");
			m_progressText = UITools.GetControl<Text>(rootRt, "m_progressDragBox/m_progressText");
			m_getPast_blastEffect = UITools.GetControl<RectTransform>(rootRt, "m_gameProgressBarBtn/m_progressBarBox/m_progressStars/m_getPast_blastEffect");

			m_stars = UITools.GetControl<Animator>(rootRt, "m_gameProgressBarBtn/m_progressBarBox/m_progressStars/m_stars");


			m_progressBarImg = UITools.GetControl<Image>(rootRt, "m_gameProgressBarBtn/m_progressBarBox/m_progressBarImg");
			m_progressStars = UITools.GetControl<RectTransform>(rootRt, "m_gameProgressBarBtn/m_progressBarBox/m_progressStars");
			m_progress_effect = UITools.GetControl<RectTransform>(rootRt, "m_gameProgressBarBtn/m_progressBarBox/m_progressStars/m_progress_effect");

            //speedBtn
            m_speedBtn = UITools.GetControl<Button>(rootRt, "m_progressDragBox/m_speedBtn");
            m_speedContentObj = UITools.GetControl<RectTransform>(rootRt, "m_progressDragBox/m_speedContent").gameObject;
            m_speedContentObj.SetActive(false);

            m_jumpBtn = UITools.GetControl<RectTransform>(rootRt, "m_jumpBtn");

            // The segmented speed picker and the hand-mode widgets are found by child name.
            // Children "0", "1" and "2" become the left, middle and right toggles, which
            // onSpeedSegementTgClick reports as indices 0, 1 and 2.
            speedSegementObj = rootGo.getChildByName("m_segement_speed");
            speedSegementLeftTg = speedSegementObj.getChildByName("0").GetComponent<Toggle>();
            speedSegementMiddleTg = speedSegementObj.getChildByName("1").GetComponent<Toggle>();
            speedSegementRightTg = speedSegementObj.getChildByName("2").GetComponent<Toggle>();
            speedSegementObj.SetActive(false);
            m_setHandsBtnObj = rootGo.getChildByName("m_setHands");
            m_handsContentObj = rootGo.getChildByName("m_handsContent");
            m_setHandsBtnObj.SetActive(false);
            m_handsContentObj.SetActive(false);

            // Starting state: the progress bar, low-speed label, skip buttons, help, switch and
            // audition buttons, and all effect objects stay hidden until a play, pause or event
            // call shows them.
            m_gameProgressBarBtn.gameObject.SetActive(false);
            m_lowSpeedText.transform.parent.gameObject.SetActive(false);
			
			btnPrefab.gameObject.SetActive(false);
			m_getPast.gameObject.SetActive(false);
			m_errorReturn.gameObject.SetActive(false);
			m_restartAndContinueBox.gameObject.SetActive(false);
			m_progress_effect.gameObject.SetActive(false);
			m_skipBtn.rootRt.gameObject.SetActive(false);
			m_skipBtnTop.gameObject.SetActive(false);
			m_skipCurrBtn.rootRt.gameObject.SetActive(false);
			m_FailedToLearnBtn.rootRt.gameObject.SetActive(false);
			m_helpMp4Btn.gameObject.SetActive(false);
			m_gameSwitchBtn.gameObject.SetActive(false);
			m_auditionBtn.gameObject.SetActive(false);
			m_errorReturnMoveAudio.gameObject.SetActive(false);

			// The countdown part must exist before BranchSetData, because BranchSetData writes
			// igArrData into it.
			startCountDownPart = PartIStart321CountDown.GetObj(rootRt);



			m_tipsText.text = "";
			m_tipsSubText.text = "";
			m_progressText.text = "";

			// Captured once as the reset point for the progress animation: each PlayGetPastAnim
			// run puts m_getPast back at this position and size before lerping it toward the
			// stars.
			defGetPastLPos = m_getPast.localPosition;
			defGetPastSize = m_getPast.sizeDelta;
			m_btnBgDefWith = m_btnBg.rect.width;
			m_btnPrefabDefHigh = btnPrefab.rect.height;

			m_resetBtn.gameObject.SetActive(false);
			m_getPast_effect.gameObject.SetActive(false);
			m_getPast_blastEffect.gameObject.SetActive(false);
			m_progressDragBox.gameObject.SetActive(false);
			m_jumpBtn.gameObject.SetActive(false);

			// On devices that PlatformUtil.isIpad reports, the slider is widened and the speed
			// button and speed list are moved to fixed values.
			if (PlatformUtil.isIpad())
			{
				m_dragSlider.gameObject.setContentSizeX(1011);
				m_speedBtn.gameObject.setPositionX(-45);
				m_speedContentObj.setPositionX(490);
			}
			
			//////////////添加事件///////////////

			 
			
			//speedBtn
            m_speedBtn.onClick.AddListener(()=>
            {
                // The speed button only toggles the speed list open or closed; choosing a speed
                // happens in the toggle listeners below.
                m_speedContentObj.SetActive(!m_speedContentObj.activeSelf);
                
            });
            
            //speedContent里
            var children = m_speedContentObj.getChildren();
            // Each child of the speed list is expected to carry a Toggle, and its name chooses the
            // speed in the switch below.
            foreach (var tg in children)
            {
                var toggle = tg.GetComponent<Toggle>();
                // Existing listeners are cleared first, so running this setup again does not stack
                // duplicate speed handlers.
                toggle.onValueChanged.RemoveAllListeners();
                toggle.onValueChanged.AddListener(isOn =>
                {
                    // When a toggle turns on, its label takes the highlight color. The toggle that
                    // turns off gets its own callback with isOn false, which resets that label to
                    // white.
                    if (isOn)
                    { 
                        tg.getChildByName("Label").GetComponent<Text>().color = ColorUtil.hexToColor("#9E43ED");
                        var selectName = toggle.name;
		                // The speed is applied only while a drag-capable game is current and
		                // showing its drag bar; otherwise only the label color changes and the
		                // list closes.
		                if (null != currIGame && null != currDragIGame && currDragIGame.isShowDragBar)
		                {
			                var tgtext = m_speedBtn.gameObject.getChildByName("Text").GetComponent<Text>();
			                float speed = 1f;
			                // The toggle name sets both the button caption and the factor. For
			                // example, "toggle_075" gives a caption of 0.75X and a speed of 0.75f.
			                // An unknown name leaves the caption unchanged and the speed at 1.
			                switch (selectName) {
			                    case "toggle_05":
			                        tgtext.text = "0.5X";
			                        speed = 0.5f;
			                        break;
			                    case "toggle_075":
			                        tgtext.text = "0.75X";
			                        speed = 0.75f;
			                        break;
			                    case "toggle_1":
			                        tgtext.text = "调速";
			                        speed = 1f;
			                        break;
			                    case "toggle_15":
			                        tgtext.text = "1.5X";
			                        speed = 1.5f;
			                        break;
			                    case "toggle_20":
			                        tgtext.text = "2.0X";
			                        speed = 2f;
			                        break;
			                }

			                // A video game takes the factor directly. The rhythm game forwards it
			                // to whichever of its three sub-layers exist, and any layer that is
			                // null is skipped.
			                if (currDragIGame is GSimple1003_VideoPlay)
			                {
				                (currDragIGame as GSimple1003_VideoPlay)?.setPlaySpeed(speed);
			                }

			                if (currDragIGame is GRhythm1014_ScoreRhythm)
			                {
				                var scoreRhythm = (GRhythm1014_ScoreRhythm) currDragIGame; 
				               
				                //五线谱
				                if (scoreRhythm._musicNotationLayer1014 != null)
				                {
					                scoreRhythm._musicNotationLayer1014.setVideoAnchorSpeed(speed);
				                }
				                //视唱练耳
				                if (scoreRhythm._stavePractice != null)
				                {
					                scoreRhythm._stavePractice.setVideoAnchorSpeed(speed);
				                }
				                //节奏训练
				                if (scoreRhythm._rhythmPlay != null)
				                {
					                scoreRhythm._rhythmPlay.setVideoAnchorSpeed(speed);
				                }
				                
			                }
		                }
                        
                        // The list closes after any selection, whether or not a speed was applied.
                        m_speedContentObj.SetActive(false);
                    }
                    else
                    {
	                    tg.getChildByName("Label").GetComponent<Text>().color = Color.white;
                    }
                }); 
            }
			
			
			// Fires while the user drags. The state is marked Move so IUpdate stops overwriting
			// the slider, and the game returns a text that is shown in m_progressText.
			m_dragSlider.onValueChanged.AddListener((progress) =>
			{
				if (null != currDragIGame)
				{	
					dragSliderState = EFingerEvent.Move;
					currDragIGame.DragEvent(EFingerEvent.Move, progress, out var info);
					m_progressText.text = info;
				}
			});

			// Press and lift hooks frame the drag. Press marks the state Press; lift sends Lift to
			// the game but stores Idle, which lets IUpdate resume copying the game's progress into
			// the slider.
			dragSliderUgui = CUGUI.Get(m_dragSlider.gameObject);
			dragSliderUgui.onPress = (CUGUI cugui) =>
			{
				dragSliderState = EFingerEvent.Press;
				currDragIGame?.DragEvent(EFingerEvent.Press, m_dragSlider.value, out var info);
			};
			dragSliderUgui.onLift = (CUGUI cugui) =>
			{

				dragSliderState = EFingerEvent.Idle;
				currDragIGame?.DragEvent(EFingerEvent.Lift, m_dragSlider.value, out var info);
			};

			// The help player is created on first use, attached two levels above rootRt and made
			// last sibling so it draws over the controls. It plays currIGame's helpVideo_url, so
			// currIGame must already be set by BranchSetIsPlay or ShowPauseBtnState.
			m_helpMp4Btn.onClick.AddListener(() => {

				if (null == csVideoPlayer)
				{
					var obj = U3dComm.MainAssetsManager.LoadGo("MusicInteract/Games/GSimple1001_InteractGameManage/Part/HelpVideoPlayer.prefab", 1, null);
					obj.transform.SetParent(rootRt.parent.parent); 
					obj.transform.SetAsLastSibling();

					csVideoPlayer = CSVideoPlayer.GetObj(obj);
					csVideoPlayer.parameter.isShowPregrossTime = false;
					csVideoPlayer.parameter.isShowMinPlayPauseBtn = false;
				}
				csVideoPlayer.gameObject.SetActive(true);

				var path = U3dComm.CUrlPathUtil.URLToPath(currIGame.currInitData.helpVideo_url);
				csVideoPlayer.Load(path, currIGame.gameData.gameName + " (演示视频)", (state, s) => { });
				csVideoPlayer.Play();
			});

			m_pauseBtn.m_btn.onClick.AddListener(() => {
				PauseBtnClick();
			});
			m_playBtn.m_btn.onClick.AddListener(() => {
				PlayBtnClick();
			});

			// The game is told to close its list view before the tuner opens. When the tuner
			// closes, the four skip-style buttons are hidden again.
			m_tunerBtn.onClick.AddListener(() => {

				currIGame.BranchSendEventToManage("tag_clickCloseListView", null);
				PartIStart321CountDown.OpenTuner(() => {
					m_skipBtn.rootRt.gameObject.SetActive(false);
					m_skipBtnTop.gameObject.SetActive(false);
					m_skipCurrBtn.rootRt.gameObject.SetActive(false);
					m_FailedToLearnBtn.rootRt.gameObject.SetActive(false);
				});
			});

			// These two quick-pass buttons are reachable only when the app config flag
			// test_isFastPassClass is true, because their shared parent is hidden otherwise.
			m_errorPassClassBtn = UITools.GetControl<Button>(rootRt, "m_test/m_errorPassClassBtn");
			m_correctPassClassBtn = UITools.GetControl<Button>(rootRt, "m_test/m_correctPassClassBtn");
			m_errorPassClassBtn.transform.parent.gameObject.SetActive(AppConfig.GetBool("test_isFastPassClass"));
			m_errorPassClassBtn.onClick.AddListener(() =>
			{
				// Does nothing before BranchSetData has bound a list with a current game, or when
				// that game is the 1001 manager type itself.
				if (null == igArrData || null == igArrData.currGame)
				{
					return;
				}
				if (igArrData.currGame.gameData.typeId == GSimple1001_InteractGameManage.typeId_1001)
				{
					return;
				}
				// Both quick-pass buttons end the current game through BranchIGameEnd. They differ
				// only in the second IGameResultData argument: false here, true for the other
				// button.
				var rd = new IGameResultData(true, false);

				igArrData.currGame.BranchIGameEnd(rd, "");
			});
			m_correctPassClassBtn.onClick.AddListener(() =>
			{
				if (null == igArrData || null == igArrData.currGame)
				{
					return;
				}
				if (igArrData.currGame.gameData.typeId == GSimple1001_InteractGameManage.typeId_1001)
				{
					return;
				}
				var rd = new IGameResultData(true, true);

				igArrData.currGame.BranchIGameEnd(rd, "");
			});


			// The restart request is sent as an event first. The same index is then re-selected
			// with true as the second argument, but only when igManage is a
			// GSimple1001_InteractGameManage; otherwise only the event is sent.
			m_restart0Btn.onClick.AddListener(() =>
			{
				currIGame.BranchSendEvent("tag_restartBtnClick");
				
				var igm = igManage as GSimple1001_InteractGameManage;
				igm?.SelectGame(igArrData.currGameIndex, true);
				
			});

			// The box position at setup time is the base for every later shift from the
			// BangsDeviceUtils listener.
			Vector3 playPauseBoxDefPos = m_playPauseBox.localPosition;
			U3dSingleton<BangsDeviceUtils>.Instance.AddListener(rootRt, "互动列表root", (data) =>
			{
				var nextPos = playPauseBoxDefPos;
				// Only LandscapeLeft shifts the box right, by liuHaiWidth minus 40. For example, a
				// liuHaiWidth of 100 moves it 60 units right. LandscapeRight restores the base
				// position.
				if (data.screenOrientation == ScreenOrientation.LandscapeLeft)
				{	
					nextPos = playPauseBoxDefPos + Vector3.right * (data.liuHaiWidth - 40f);
				}
				else if (data.screenOrientation == ScreenOrientation.LandscapeRight)
				{
					
					nextPos = playPauseBoxDefPos;
				}
				else
				{ 
					// Any other orientation leaves the box where it is.
					return;
				}
				
				// A visible box moves with a 0.4 s tween; a hidden box is placed at once, so it is
				// already in position when shown.
				if (m_playPauseBox.gameObject.activeInHierarchy)
				{
					m_playPauseBox.DOLocalMove(nextPos, 0.4f);
				}
				else
				{
					m_playPauseBox.localPosition = nextPos;
				}
				
			});

			// Clears the extra skip UI, tells the game to switch its display form, then asks the
			// manager to resume play with no play data.
			m_gameSwitchBtn.onClick.AddListener(()=>
			{
				SubIGame_BranchSetData();
				currIGame.BranchSendEvent("tag_gameSwitch");
				igManage.BranchSetIsPlay(true, (IGPlayData)null);
			});
			// Same cleanup as the switch button, then asks the game to jump to its next item.
			m_skipCurrBtn.onClickEvent = ()=> {
				SubIGame_BranchSetData();
				currIGame.BranchSendEvent("tag_iGame_jumpNext");
			};
			

			m_moreBtn.onClick.AddListener(()=> {
				currIGame.BranchSendEvent("tag_moreBtnClick");
			});
			// Restarts the current game in audition mode. A clone of its init data with
			// isAuditionPlay set replaces the data, skipping the countdown is allowed, and the
			// manager replays the current index from the start with forced call and reset
			// start-tips flags.
			m_auditionBtn.onClick.AddListener(() => 
			{
				CLog.i(_tag, "开启试听模式..........");
				var initData = currIGame.currInitData.CloneAndCopy() as IGInitData;
				initData.isAuditionPlay = true;
				currIGame.BranchResetData(initData);
				var igManage321Data = Game321Data_Extend.Get321Data(currIGame);
				igManage321Data.isCanSkipCountDown = true;
				var subInitParaDic = new Dictionary<string, object>();
				subInitParaDic["isAuditionPlay"] = true;
				var playData = new GSimple1001_PlayData
				{
					subInitParaDic = subInitParaDic, playIndex = igArrData.currGameIndex,
					isFarceCall = true, isStartPosPlay = true, isResetStartTipsAudio = true
				};
				igManage.BranchSetIsPlay(true, playData, $"开启试听模式");
			});
            
			// All three segment toggles share one handler, which tells them apart by reference.
			speedSegementLeftTg.onValueChanged.AddListener((isOn) =>
			{
				onSpeedSegementTgClick(speedSegementLeftTg, isOn);
			});
			speedSegementMiddleTg.onValueChanged.AddListener((isOn) =>
			{
				onSpeedSegementTgClick(speedSegementMiddleTg, isOn);
			});
			speedSegementRightTg.onValueChanged.AddListener((isOn) =>
			{
				onSpeedSegementTgClick(speedSegementRightTg, isOn);
			});
			m_setHandsBtnObj.GetComponent<Button>().onClick.AddListener(() =>
			{
				m_handsContentObj.SetActive(!m_handsContentObj.activeSelf);
			});
            
			// Each hand-mode toggle must be named with an underscore followed by an integer,
			// because the listener parses the part after the first underscore.
			var handsChildren = m_handsContentObj.getChildren();
			foreach (var tg in handsChildren)
			{
				var toggle = tg.GetComponent<Toggle>();
				toggle.onValueChanged.AddListener((isOn) =>
				{
					if (isOn)
					{ 
						// For example, a toggle named "hands_2" gives "2": icon_2 is shown, the
						// other two icons are hidden, and onHandsChangeAction receives 2.
						var toggleName = toggle.name.Split('_')[1];
						m_setHandsBtnObj.getChildByName("icon_0").SetActive(false);
						m_setHandsBtnObj.getChildByName("icon_1").SetActive(false);
						m_setHandsBtnObj.getChildByName("icon_2").SetActive(false);
						m_setHandsBtnObj.getChildByName("icon_" + toggleName).SetActive(true);
                        
						m_speedContentObj.SetActive(false);
                        
						onHandsChangeAction?.Invoke(int.Parse(toggleName));
					} 
				}); 
			}
		}
		/// <summary>子课程通知该游戏布局已被修改，可以重置回默认布局</summary>
		public void SubIGame_BranchSetData()
		{ 
			CLog.i(_tag, $"SubIGame_BranchSetData().....清理多余显示的UI........");
			// Returns early while the skip button is not yet built, so the call is harmless before
			// InitUI has finished.
			if (null == m_skipBtn || null == m_skipBtn.rootRt)
			{
				return;
			}
			// Hides the four skip-style buttons and the restart/continue box. It then re-sends the
			// low-speed event with no dictionary, so the low-speed label and lesson progress bar
			// are recomputed from the current state.
			m_skipBtn.rootRt.gameObject.SetActive(false);
			m_skipBtnTop.gameObject.SetActive(false);
			m_FailedToLearnBtn.rootRt.gameObject.SetActive(false);
			m_skipCurrBtn.rootRt.gameObject.SetActive(false);
			m_restartAndContinueBox.gameObject.SetActive(false);
			ReceiveEvent("tag_lowSpeedSetIsShow", null); 
		}

		/// <summary>
		/// Switches between the playing and paused layouts for currIGame. Both branches hand the
		/// state to startCountDownPart, and the drag bar is shown only when paused. The play branch
		/// calls callback without a null check once the countdown ends, so callers must pass one
		/// there.
		/// </summary>
		public void BranchSetIsPlay(InteractGameBase currIGame, bool isPlay, int unlockIndex, bool isRootListView, bool isHeadsetTipsPanel, bool isEveryDaySoundCalibration, Action callback, bool isShowBackCloseBtn = false, string callLog = "")
		{
			if (null == m_backBtn_arrow.gameObject || null == currIGame)
			{
				return;
			}
			// Stores the game for the button handlers that read currIGame later.
			this.currIGame = currIGame;
			m_backBtn_arrow.gameObject.SetActive(!isShowBackCloseBtn);
			m_backBtn_close.gameObject.SetActive(isShowBackCloseBtn);

			// Only games that implement IAudioRecognize can report rhythm mode, and in rhythm mode
			// the tips text is hidden after the countdown.
			var isRhythmMode = false;
			var audioRecognize = currIGame as IAudioRecognize;
			if (null != audioRecognize)
			{
				isRhythmMode = audioRecognize.IsRhythmMode();
			}

			if (isPlay)
			{
				// Cleared so that the next ShowPauseBtnState toggle starts by showing the
				// controls.
				lastIsShow = false;
				m_tipsText.text = "";
				m_tipsSubText.text = "";
				m_pauseImg.gameObject.SetActive(false);
				m_pauseBtn.rootRt.gameObject.SetActive(false);
				m_playBtn.rootRt.gameObject.SetActive(false);
				_SetSubBunArrIsShow(currIGame, false);
				m_gameProgressBarBtn.gameObject.SetActive(false);
				m_helpMp4Btn.gameObject.SetActive(false);
				m_gameSwitchBtn.gameObject.SetActive(false);
				m_auditionBtn.gameObject.SetActive(false);
				m_bgTop.gameObject.SetActive(false);
				m_bgBottom.gameObject.SetActive(false);
				// Games that want clicks on the view area get the full-screen view button instead
				// of the back button.
				if (currIGame.currInitData.isShowPlayManageClickView)
				{
					m_viewBtn.gameObject.SetActive(true);
					m_backBtn.gameObject.SetActive(false);
				}
				else
				{
					m_viewBtn.gameObject.SetActive(false);
					m_backBtn.gameObject.SetActive(true);
				}

				// The 1001 manager type does not turn the root on here; any other game type makes
				// the overlay visible.
				if (currIGame.gameData.typeId != GSimple1001_InteractGameManage.typeId_1001)
				{
					SetIsShowRoot(true);
				}

				// The countdown part reports progress. e03 fills the tips text from init data, and
				// e04 applies the index color, hides the tips in rhythm mode and runs callback.
				// Each report hides the skip-style buttons first.
				startCountDownPart.SetIsPlay(currIGame, true, isHeadsetTipsPanel, isEveryDaySoundCalibration, (endType) =>
				{
					m_skipBtn.rootRt.gameObject.SetActive(false);
					m_skipBtnTop.gameObject.SetActive(false);
					m_FailedToLearnBtn.rootRt.gameObject.SetActive(false);
					m_skipCurrBtn.rootRt.gameObject.SetActive(false);
					switch (endType)
					{
						case EStartWait.e03_starTipsEnd:
							m_tipsText.text = currIGame.currInitData.tipsText;
							m_tipsSubText.text = currIGame.currInitData.tipsText_sub;
							m_tipsSubText.text = "";
							break;
						case EStartWait.e04_countDownEnd:
							SetIndexProgressColor(currIGame.currInitData.indexProgressShowColor);
							if (isRhythmMode)
							{
								m_tipsText.gameObject.SetActive(false);
							}
							callback();
							break;
					}
				});
			}
			else
			{
				// Cancels any pending auto-hide from SetPauseBtnActive, so the pause layout stays
				// on screen.
				CDelay.RemoveDelay(Delay_Key_AutoHideControlBtn);
				m_tipsText.gameObject.SetActive(true);
				m_viewBtn.gameObject.SetActive(true);
				m_pauseImg.gameObject.SetActive(true);
				m_backBtn.gameObject.SetActive(true);
				m_bgTop.gameObject.SetActive(true);
				m_bgBottom.gameObject.SetActive(false);
				m_pauseBtn.rootRt.gameObject.SetActive(false);
				m_playBtn.rootRt.gameObject.SetActive(true);
				_SetSubBunArrIsShow(currIGame, true);
				m_gameProgressBarBtn.gameObject.SetActive(false);

				// The lesson progress bar appears only outside the root list view, when the game
				// allows it, and while no low speed is active.
				var isShowProgressbar = !isRootListView && currIGame.isCanShowProgressbar;
				if (isShowProgressbar && !_isLowSpeed)
				{
					m_gameProgressBarBtn.gameObject.SetActive(true);
				}

				m_progressText.text = "";
				startCountDownPart.SetIsPlay(currIGame, false, isHeadsetTipsPanel, false, (endType) =>
				{
					m_skipBtn.rootRt.gameObject.SetActive(false);
					m_skipBtnTop.gameObject.SetActive(false);
					m_FailedToLearnBtn.rootRt.gameObject.SetActive(false);
					m_skipCurrBtn.rootRt.gameObject.SetActive(false);
				});
				callback?.Invoke();
			}
			// Shows the drag bar when pausing and hides it when playing.
			DragSetIsShow(!isPlay, currIGame);
		}

		/// <summary>
		/// Press, Move or Idle from the slider hooks. IUpdate syncs the slider from the game only
		/// while this is Idle, so a user drag is not overwritten.
		/// </summary>
		private EFingerEvent dragSliderState = EFingerEvent.Idle;


		private CUGUI dragSliderUgui;


		/// <summary>
		/// Reset point for m_getPast, captured in InitUI.
		/// </summary>
		private Vector3 defGetPastLPos;
		private Vector2 defGetPastSize;
		/// <summary>
		/// Set to true only by the failed-to-learn show event. The failed-to-learn click handler
		/// ignores clicks until then, and nothing shown here sets it back to false.
		/// </summary>
		private bool isFailedToLeranBtnCountingDown = false;
		private int failedToLeranBtnCountingDownTime = 5;
		/// <summary>
		/// Binds the manager and lesson list. It must run before handlers that read igArrData
		/// (quick-pass, restart, audition, progress) and before SetIndexPregross and
		/// PlayGetPastAnim, which read igArrData.data.
		/// </summary>
		public void BranchSetData(InteractGameBase igManage, bool isRootListView, IGListData igArrData)
		{
			this.igManage = igManage;
			this.isRootListView = isRootListView;
			this.igArrData = igArrData;

			startCountDownPart.igArrData = igArrData;//传入子课，可以知道当前下标
			// The root object's name records whether the manager has a parent manager of its own.
			rootRt.name = $"PartIGameBtn.{(igManage.igManage != null ? "2级" : "1级")}";
			
			m_indexTotal.text = $"/{igArrData.dataLength}";
			// For custom lessons the total is shown as a question mark instead of dataLength.
			if(igArrData.data.is_customization == 1){//自定义课程默认显示第几课为？
				m_indexTotal.text = $"/?";
			}
			m_index.text = $"{igArrData.currGameIndex}";

			SubIGame_BranchSetData();
		}

		/// <summary>
		/// Draws the lesson index and fill for currIndex out of maxIndex, and hides the bar when
		/// totalCount is 1 or less.
		/// </summary>
		public void SetIndexPregross(int currIndex, int maxIndex, int totalCount, IGListData igListData = null) {

			if (totalCount <= 1)
			{
				m_gameProgressBarBtn.gameObject.SetActive(false);
				return;
			}
			// diff is always 0 here, so the shown index equals currIndex.
			var diff = 0;
			m_indexTotal.text = $"/{maxIndex}";
			// When the list holds more entries than maxIndex counts, currIndex is recounted as the
			// number of earlier entries whose isCalcCourseProgress is true. For example, with
			// index 4 and one of the entries 0 to 3 excluded, the result is 3. In this case
			// igListData must not be null.
			if (totalCount > maxIndex)
			{
				var calcIndex = 0;
				for (int i = 0; i < currIndex; i++)
				{
					var subIGame = igListData.subIGameObjArr[i];
					if (subIGame.isCalcCourseProgress)
					{
						calcIndex++;
					}
				}
				currIndex = calcIndex;
			}
			// For custom lessons the total reads "/?" until the last lesson, that is, while
			// currIndex + 1 is below maxIndex.
			if(igArrData.data.is_customization == 1 && currIndex + 1 < maxIndex){
				m_indexTotal.text = $"/?";
			}
			m_index.text = $"{currIndex + diff}";
			// The 0.0001 keeps the division finite when maxIndex is 0. For example, 3 of 10 gives
			// about 0.3, which pregrossRatio scales to about 0.279.
			var pregross = (currIndex + diff) / (maxIndex + 0.0001f);
			pregross *= pregrossRatio;

			m_progressBarImg.fillAmount = pregross;
			var rect = m_progressBarBox.rectTransform.rect;
			// The stars marker sits at the fill edge, measured leftward from the box's right side.
			// With a box width of 400 and a fill of 0.279, x is about -288.4, and y is half the
			// box height down.
			m_progressStars.localPosition = new Vector3(-rect.width * (1f - pregross), -rect.height * 0.5f);
		}
		/// <summary>
		/// Last value from the low-speed event. While it is true, the pause layout keeps the lesson
		/// progress bar hidden.
		/// </summary>
		private bool _isLowSpeed;


		/// <summary>
		/// Label colors for the segmented speed picker. SetSpeedSegmentPianoMode replaces both with
		/// new values.
		/// </summary>
		private Color speedSegementNormalColor =  CColor.SetColor(Color.white, "878787");
		private Color speedSegementSelectColor = CColor.SetColor(Color.white, "FFFFFF");
		
		/// <summary>toogle选择状态</summary>
		public bool isSpeedSegementClick = false;
		private IGListData igArrData;

		/// <summary>
		/// Written by GetObj and returned by GetPartIGameBtn.
		/// </summary>
		public static PartIGameBtn _instance;
		public void SetIsShowRoot(bool isShow)
		{
			rootRt.gameObject.SetActive(isShow);
		}
		/// <summary>
		/// Receives true for play and false for pause from the play, pause and tag_NeedPause paths;
		/// the owner decides what that does.
		/// </summary>
		public Action<bool> onIsPlayEvent;
		/// <summary>
		/// Whether ShowPauseBtnState last showed the controls. Each call flips it, and the play
		/// path and the hide event reset it to false.
		/// </summary>
		private bool lastIsShow;
		/// <summary>
		/// Only raises onIsPlayEvent with false; the layout change comes from the owner's response.
		/// </summary>
		public void PauseBtnClick()
		{ 
			onIsPlayEvent?.Invoke(false);
		}
		public void PlayBtnClick()
		{
			// When a voice guide is playing with an end callback, the callback is cleared before
			// Stop, so that callback is no longer attached when playback is stopped for the play
			// request.
			if (null != Singleton<VoiceGuideManager>.Instance.endAudioEventCallback 
			    && true == VoiceGuideManager.IsPlaying())
			{
				Singleton<VoiceGuideManager>.Instance.endAudioEventCallback = null;
				VoiceGuideManager.Stop();
			}
			
			onIsPlayEvent?.Invoke(true);
		}
		/// <summary>
		/// Dispatches string-tagged requests from games. Unknown tags are ignored, and each case
		/// reads its own keys from paraDic with the defaults shown.
		/// </summary>
		public void ReceiveEvent(string eventName, Dictionary<string, object> paraDic)
		{
			switch( eventName )
			{
				// Shows the error image. After 0.8 s it shows the moving-audio part and runs the
				// callback; after another 0.7 s both are hidden. Both delays are tied to rootRt.
				case "tag_showRrrorReturnImage":
				{
						var callback = FieldGet_DictionarySO.GetObj<Action>(paraDic, "callback");
						m_errorReturn.gameObject.SetActive(true);
						m_errorReturnMoveAudio.gameObject.SetActive(false);

						CDelay.Delay(0.8f).SetCallGo(rootRt).onCallback = (delay) => {
							m_errorReturnMoveAudio.gameObject.SetActive(true);
							callback();
							CDelay.Delay(0.7f).SetCallGo(rootRt).onCallback = (delay2) => {
								m_errorReturnMoveAudio.gameObject.SetActive(false);
								m_errorReturn.gameObject.SetActive(false);
							};
						};
					}
				break;
				// The visibility change and its log happen only when the requested state differs
				// from the current one. The caption is updated every time.
				case("tag_setIsShowSkipBtn"): 
					{
                        var isShow = FieldGet_DictionarySO.GetBool(paraDic, "isShow", true);
                        var isPiano = FieldGet_DictionarySO.GetBool(paraDic, "isPiano", true);
                        var showText = FieldGet_DictionarySO.GetStr(paraDic, "showText", "跳过");
                        var callLog = FieldGet_DictionarySO.GetStr(paraDic, "callLog");
                        if (isShow != m_skipBtn.m_btn.gameObject.activeSelf)
                        {
                            m_skipBtn.m_btn.gameObject.SetActive(isShow);
                            CLog.E(_tag, $"{eventName}....改变按钮显示状态....isShow={isShow}....{callLog}");
                        }

                        // When both this and the failed-to-learn button are visible, the latter is
                        // shifted left by the skip width plus 20 from its current x. For example,
                        // at -48 with a 200-wide skip button it moves to -268. Otherwise it
                        // returns to -48, so repeated shifts stack until that reset.
                        if (isShow && m_FailedToLearnBtn.m_btn.gameObject.activeSelf)
                        {
                            m_FailedToLearnBtn.m_btn.gameObject.setPositionX(m_FailedToLearnBtn.m_btn.gameObject.getPosition().x - m_skipBtn.m_btn.gameObject.getContentSize().x - 20f);
                        }
                        else
                        {
                            m_FailedToLearnBtn.m_btn.gameObject.setPositionX(-48);
                        }
                    
                        m_skipBtn.m_text.text = showText;

                        // isPiano defaults to true, so unless the caller passes false both skip
                        // buttons are raised to y 190.
                        if (isPiano)
                        {
                            m_skipBtn.m_btn.gameObject.setPositionY(190);
                            m_skipCurrBtn.m_btn.gameObject.setPositionY(190);
                        }
                        break;
					}
				case("tag_setIsShowSkipCurrBtn"):
					{
                        var isShow = FieldGet_DictionarySO.GetBool(paraDic, "isShow", true);
                        var toRight = FieldGet_DictionarySO.GetBool(paraDic, "toRight", false); 
                        var showText = FieldGet_DictionarySO.GetStr(paraDic, "showText", "下一个");
                        var callLog = FieldGet_DictionarySO.GetStr(paraDic, "callLog");
                        if (isShow != m_skipCurrBtn.m_btn.gameObject.activeSelf)
                        {
                            m_skipCurrBtn.m_btn.gameObject.SetActive(isShow);
                            CLog.E(_tag, $"{eventName}...改变按钮显示状态....isShow={isShow}....{callLog}");
                        }
                    
                        m_skipCurrBtn.m_text.text = showText;
                        // toRight picks between two fixed x positions, -120 or -456.
                        if (toRight)
                        {
                            m_skipCurrBtn.m_btn.gameObject.setPositionX(-120);
                        }
                        else
                        {
                            m_skipCurrBtn.m_btn.gameObject.setPositionX(-456);
                        }
                        break;
					}
				// Clears the controls before the countdown and reads the game and two callbacks
				// from paraDic.
				case("tag_play321CountDown"):
					{
						m_pauseBtn.rootRt.gameObject.SetActive(false);
						m_playBtn.rootRt.gameObject.SetActive(false);
						m_bgTop.gameObject.SetActive(false);
						m_bgBottom.gameObject.SetActive(false);

						m_backBtn.gameObject.SetActive(false);

						m_subBtnBox.gameObject.SetActive(false);

						m_progressDragBox.gameObject.SetActive(false);

						var iGame = FieldGet_DictionarySO.GetObj<InteractGameBase>(paraDic, "iGame");
						var callback = FieldGet_DictionarySO.GetObj<Action<EStartWait>>(paraDic, "callback");
						var breakCallback = FieldGet_DictionarySO.GetObj<Action>(paraDic, "breakCallback");

						// The countdown starts after a frame delay of 1, or 10 on Android.
						var cDelayCount = 1;

						//游戏中途暂停，手机恢复后/游戏类型1009 解决游戏异常卡顿，无声音
						if (PlatformUtil.isAndroid())
						{
							cDelayCount = 10;
						}
						CDelay.DelayFrame(cDelayCount).onCallback = (delay) => {
							startCountDownPart.StartCountDown(iGame, callback, breakCallback);
						};
						break;
						
					}
				// When low speed is on, the label shows the rate with one decimal, for example 0.5
				// gives "0.5X", unless the segmented picker is visible. The lesson progress bar is
				// hidden either way.
				case("tag_lowSpeedSetIsShow"):
					{
						_isLowSpeed = FieldGet_DictionarySO.GetBool(paraDic, "isLowSpeed", false);
						if (_isLowSpeed)
						{	
							var lowSpeed = FieldGet_DictionarySO.GetFloat(paraDic, "lowSpeed");
							if (!speedSegementObj.activeSelf)
							{
								m_lowSpeedText.transform.parent.gameObject.SetActive(true);
							}
							
							m_lowSpeedText.text = lowSpeed.ToString("0.0") + "X";
							m_gameProgressBarBtn.gameObject.SetActive(false); 
						}
						else
						{	
							m_lowSpeedText.transform.parent.gameObject.SetActive(false);
							
							// With no game bound yet this returns right after hiding the label;
							// otherwise the progress bar follows the same rule as the pause
							// layout.
							if (null == currIGame) return;
							var isShow = !isRootListView && currIGame.isCanShowProgressbar;
							m_gameProgressBarBtn.gameObject.SetActive(isShow);
						}
						break;
					}
				case "tag_find_partIGameBtn":
					{
						var findName = FieldGet_DictionarySO.GetStr(paraDic, "findName", "");
						// Looks up a child by path under rootRt and writes it back into paraDic as
						// findRoot, so the caller must pass a dictionary it can read afterwards.
						paraDic["findRoot"] = UITools.GetControl<RectTransform>(rootRt, findName, false);
						break;
					}
				case "tag_isShowMoreBtn":
					{
						var isShowMore = FieldGet_DictionarySO.GetBool(paraDic, "isShowMore", false);
						m_moreBtn.gameObject.SetActive(isShowMore);
						break;
					}
				case "tag_setIsShowFailedToLearnBtn":
					{
						//还不会按钮
                        var isShow = FieldGet_DictionarySO.GetBool(paraDic, "isShow", true); 
                        var showText = FieldGet_DictionarySO.GetStr(paraDic, "showText", "还不会"); 
                        var callLog = FieldGet_DictionarySO.GetStr(paraDic, "callLog");
                        // Uses the same stacking position rule as the skip-button case, seen from
                        // the other button. Only a show request starts the click gate and sets the
                        // caption.
                        if (isShow != m_FailedToLearnBtn.m_btn.gameObject.activeSelf)
                        {
                            m_FailedToLearnBtn.m_btn.gameObject.SetActive(isShow);
                            CLog.E(_tag, $"tag_setIsShowSkipBtn....改变按钮显示状态....isShow={isShow}....{callLog}");
                        }
                    
                        if (isShow && m_skipBtn.m_btn.gameObject.activeSelf)
                        {
                            m_FailedToLearnBtn.m_btn.gameObject.setPositionX(m_FailedToLearnBtn.m_btn.gameObject.getPosition().x - m_skipBtn.m_btn.gameObject.getContentSize().x - 20f);
                        }
                        else
                        {
                            m_FailedToLearnBtn.m_btn.gameObject.setPositionX(-48);
                        }
                        
						
						if (isShow)
						{
							isFailedToLeranBtnCountingDown = true;
							m_FailedToLearnBtn.m_text.text = showText;
						}
						break;
					}
				// Hides the play/pause controls, backgrounds, back button, sub buttons, drag box
				// and piano pickers. It is also the target of the 3 s auto-hide timer, and resets
				// lastIsShow so the next tap shows the controls again.
				case("tag_hidePlayPauseSubBtn"):
					{
						lastIsShow = false;
						m_pauseBtn.rootRt.gameObject.SetActive(false);
						m_playBtn.rootRt.gameObject.SetActive(false);
						m_skipBtnTop.gameObject.SetActive(false);
						m_bgTop.gameObject.SetActive(false);
						m_bgBottom.gameObject.SetActive(false);

						m_backBtn.gameObject.SetActive(false);

						m_subBtnBox.gameObject.SetActive(false);

						m_progressDragBox.gameObject.SetActive(false);

						m_setHandsBtnObj.gameObject.SetActive(false);
						speedSegementObj.SetActive(false);
						m_handsContentObj.gameObject.SetActive(false);
						break;
					}
				// Forwards a play or pause request with isPlay defaulting to false, that is,
				// pause.
				case("tag_NeedPause"):
					{
						var isPlay = FieldGet_DictionarySO.GetBool(paraDic, "isPlay", false);

						onIsPlayEvent?.Invoke(isPlay);
					}
					break;
				// Shows or hides the segmented speed picker.
				case ("tag_setIsShowSpeedSegement"):
				{	
					var isShow = FieldGet_DictionarySO.GetBool(paraDic, "isShow");
					speedSegementObj.SetActive(isShow);
					break;
				}
			}
		}
		/// <summary>
		/// Only the arrow image is recolored; the close image keeps its color.
		/// </summary>
		public void SetBackBtnColor(Color color)
		{
			if(m_backBtn_arrow != null){
				m_backBtn_arrow.color = color;
			}
		}
		/// <summary>
		/// Shows the column of extra buttons and sizes it to the number visible. Type 1004 never
		/// shows it, and each optional button is asked about through a game event.
		/// </summary>
		private void _SetSubBunArrIsShow(InteractGameBase currIGame, bool isShow)
		{
			if (isShow)
			{
				if (currIGame.gameData.typeId == GWait1004_TunerGame.typeId_1004)
				{
					isShow = false;//唱名层次接龙（静态），不显示
				}
			}

			if (!isShow)
			{ 
				m_subBtnBox.gameObject.SetActive(false);
				return;
			}

			// The count starts at 1 and grows by one per visible optional button. For example,
			// tuner and help visible with the rest hidden gives 3, a list height of 330.
			var subBnt = 1;

			// The tuner button appears for guitar or electric guitar, or when the instrument type
			// is piano.
			var isShowTunerBtn = ApplicationData.isGuitarOrEGuitar() || (Singleton<ApplicationData>.Instance.instrumentType == InstrumentType.Piano);
			m_tunerBtn.gameObject.SetActive(isShowTunerBtn);
			if (isShowTunerBtn) subBnt++;

			var isShowHelpMp4Btn = !string.IsNullOrEmpty(currIGame.currInitData.helpVideo_url);
			m_helpMp4Btn.gameObject.SetActive(isShowHelpMp4Btn);
			if (isShowHelpMp4Btn) subBnt++;

			// A showType of 0 hides the switch button. Otherwise exactly the child icon matching
			// the enum value is shown.
			var unLockArr = currIGame.BranchSendEvent("tag_gameSwitchShowType");
			var showType = (EGameSwitchShowType)FieldGet_DictionarySO.GetInt(unLockArr, "tag_gameSwitchShowType");

			var isShowVidoeVersionBtn = 0 != showType;
			m_gameSwitchBtn.gameObject.SetActive(isShowVidoeVersionBtn);
			m_gameSwitchBtnGame.gameObject.SetActive(showType == EGameSwitchShowType.e01_game);
			m_gameSwitchBtnHexag.gameObject.SetActive(showType == EGameSwitchShowType.e02_Hexag);
			m_gameSwitchBtnWuxianpu.gameObject.SetActive(showType == EGameSwitchShowType.e03_wuxianpu);
			m_gameSwitchBtnJianpu.gameObject.SetActive(showType == EGameSwitchShowType.e04_jianpu);

			if (isShowVidoeVersionBtn) subBnt++;


			var data = currIGame.BranchSendEvent("tag_isShowAuditionBtn");
			var isShowAuditionBtn = FieldGet_DictionarySO.GetBool(data, "tag_isShowAuditionBtn");
			m_auditionBtn.gameObject.SetActive(isShowAuditionBtn);
			if (isShowAuditionBtn) subBnt++;

			var moreData = currIGame.BranchSendEvent("tag_isShowMoreBtn");
			var isShowMoreBtn = FieldGet_DictionarySO.GetBool(moreData, "tag_isShowMoreBtn");
			m_moreBtn.gameObject.SetActive(isShowMoreBtn);
			if (isShowMoreBtn) subBnt++;

			m_subBtnBox.gameObject.SetActive(true);

			// Only the height changes, at 110 per visible button; the width is kept from the
			// current rect.
			var height = m_subBtnList.rect;
			m_subBtnList.sizeDelta = new Vector2(height.width, 110 * subBnt);
		}

		public void SetBackBtnActive(bool isActive)
		{
			if (m_backBtn != null)
			{
				m_backBtn.gameObject.SetActive(isActive);
			}
		}

		/// <summary>
		/// Slides the jump panel in from x -500 to the liuHai width scaled by the screen ratio,
		/// after 1 s over 0.3 s. Close reports 0 and jump reports 1, both cancelling the 7 s
		/// auto-hide. If neither is clicked, the panel slides back out and hides with no callback.
		/// </summary>
		public void ShowJumpBtn(Action<int> callback){
			m_jumpBtn.gameObject.SetActive(true);
			m_jumpBtn.gameObject.setPositionX(-500);
			var posX = U3dSingleton<BangsDeviceUtils>.Instance.LiuhaiWidth*CCanvas.uiScreenRatio0.x;
			m_jumpBtn.DOAnchorPosX(posX,0.3f).SetDelay(1).SetAutoKill();
			ClickListener.Get(m_jumpBtn.gameObject.getChildByName("content/m_close").gameObject).onClick = delegate {
				CDelay.RemoveDelay("JumpToOldVideo");
				m_jumpBtn.gameObject.SetActive(false);
				callback(0);
			};
			ClickListener.Get(m_jumpBtn.gameObject.getChildByName("content/m_jump").gameObject).onClick = delegate {
				CDelay.RemoveDelay("JumpToOldVideo");
				m_jumpBtn.gameObject.SetActive(false);
				callback(1);
			};
			CDelay.Delay(7,false,"JumpToOldVideo").onCallback = (delay)=>{
				m_jumpBtn.DOAnchorPosX(-500,0.3f).SetAutoKill(true).onComplete = () => {
					m_jumpBtn.gameObject.SetActive(false);
				};
			};
		}
		/// <summary>
		/// Sets the visibility of the two piano pickers and always closes the hand-mode list.
		/// </summary>
		public void ShowPianoBtns(bool isShowSetHand, bool isShowSetSpeed)
		{
			speedSegementObj.SetActive(isShowSetSpeed);
			m_setHandsBtnObj.SetActive(isShowSetHand);
			m_handsContentObj.SetActive(false);
		}
		
		/// <summary>
		/// Shows the icon for mode and marks the matching toggle without notifying, so
		/// onHandsChangeAction is not raised. Toggle names must contain an underscore, as in the
		/// click listener.
		/// </summary>
		public void setHandsMode(int mode)
		{
			m_setHandsBtnObj.getChildByName("icon_0").SetActive(false);
			m_setHandsBtnObj.getChildByName("icon_1").SetActive(false);
			m_setHandsBtnObj.getChildByName("icon_2").SetActive(false);
			m_setHandsBtnObj.getChildByName("icon_" + mode.ToString()).SetActive(true);
            
			var handsChildren = m_handsContentObj.getChildren();
			foreach (var tg in handsChildren)
			{
				var toggle = tg.GetComponent<Toggle>();
				var toggleName = toggle.name.Split('_')[1];
				if (toggleName == mode.ToString())
				{
					toggle.SetIsOnWithoutNotify(true);
				}
				else 
				{
					toggle.SetIsOnWithoutNotify(false);
				}
			}
		}
		/// <summary>是否显示暂停按钮</summary>
		public bool ShowPauseBtnState(InteractGameBase currIGame, bool skipIsShowPlayManageClickView = false)
		{
			// Tapping the view area calls this to show or hide the controls, and it returns the
			// new visibility. It stores currIGame for later handlers.
			this.currIGame = currIGame;
			
			// Games without isShowPlayManageClickView never toggle unless the caller forces it,
			// and lastIsShow is left untouched in that case.
			if (!currIGame.currInitData.isShowPlayManageClickView && !skipIsShowPlayManageClickView) return false;
			var isShow = !lastIsShow;
			lastIsShow = isShow;

			// Sub buttons are hidden first and shown again only when the play button is shown.
			_SetSubBunArrIsShow(currIGame, false);

			if (isShow) {
				// The pause button is shown while the game plays or while tips and countdown are
				// still running; that path also starts the 3 s auto-hide. Otherwise the play
				// button and sub buttons are shown.
				var isEndTips = startCountDownPart.CurrTipsAnd321CountDownIsEnd(currIGame);
				if (currIGame.currIsPlay || !isEndTips)
				{
					SetPauseBtnActive(true);
					m_playBtn.rootRt.gameObject.SetActive(false);
				}else{
					m_pauseBtn.rootRt.gameObject.SetActive(false);
					SetPauseBtnActive(false);
					m_playBtn.rootRt.gameObject.SetActive(true);
					_SetSubBunArrIsShow(currIGame, true);
				}
			}
			else
			{
				m_pauseBtn.rootRt.gameObject.SetActive(false);
				m_playBtn.rootRt.gameObject.SetActive(false);
			}


			m_bgTop.gameObject.SetActive(isShow);

			m_backBtn.gameObject.SetActive(isShow);
			// The top skip button is offered only while the controls are visible and the play
			// button is not, and only if the game answers yes.
			var data = currIGame.BranchSendEvent("tag_getIsShowSkipTopBtn") ;
			var isShowSkipTopBtn = FieldGet_DictionarySO.GetBool(data, "tag_getIsShowSkipTopBtn");
			if (isShow && !m_playBtn.rootRt.gameObject.activeSelf)
			{	
				
				m_skipBtnTop.gameObject.SetActive(isShowSkipTopBtn);
			}
			else
			{
				m_skipBtnTop.gameObject.SetActive(false);
			}

            m_speedContentObj.SetActive(false);
			// The drag bar follows the controls' visibility.
			DragSetIsShow(isShow, currIGame);
			return isShow;
		}
		/// <summary>
		/// Shows the drag box only for an InteractGameDrag that has its drag bar enabled, and seeds
		/// the slider from the game's clamped progress. currDragIGame is updated only on the show
		/// path, so it keeps the last drag game after hiding.
		/// </summary>
		private void DragSetIsShow(bool isShow, InteractGameBase currIGame)
		{
			if (isShow)
			{ 
				if (null == currIGame)
				{
					CLog.Ee(_tag, "游戏对象为null");
				}
				currDragIGame = currIGame as InteractGameDrag;
				
				//拖动条现在IGameBase专用拖动条
				if (null != currIGame && null != currDragIGame
				                    && currDragIGame.isShowDragBar)
				{
					
					m_progressDragBox.gameObject.SetActive(true);
					float progress = currDragIGame.dragCurrProgress(out var dragInfo);
					// Progress is clamped to 0 to 1 and set without notify, so this seeding does
					// not send a Move event back to the game.
					progress = Mathf.Clamp01(progress);
					
					m_dragSlider.SetValueWithoutNotify(progress);
					
					m_bgBottom.gameObject.SetActive(true);
					
					m_dragSlider.gameObject.SetActive(true);
					m_dragSlider.interactable = true;
					m_dragSlider.gameObject.getChildByName("Fill Area").SetActive(true);
					m_dragSlider.gameObject.getChildByName("Handle Slide Area").SetActive(true);

					if (currDragIGame is GSimple1003_VideoPlay)
					{
						m_speedBtn.gameObject.SetActive(true);
					} else if (currDragIGame is GRhythm1014_ScoreRhythm && ((GRhythm1014_ScoreRhythm) currDragIGame).m_musicNotationLayer != null)
					{
						// For the rhythm game with a notation layer or a stave practice, the speed
						// button is kept but the slider is locked at 0, with its fill and handle
						// hidden.
						m_speedBtn.gameObject.SetActive(true);
						m_dragSlider.gameObject.SetActive(true);
						m_dragSlider.SetValueWithoutNotify(0);
						m_dragSlider.interactable = false;
						m_dragSlider.gameObject.getChildByName("Fill Area").SetActive(false);
						m_dragSlider.gameObject.getChildByName("Handle Slide Area").SetActive(false);

					} else if (currDragIGame is GRhythm1014_ScoreRhythm && ((GRhythm1014_ScoreRhythm) currDragIGame)._stavePractice != null)
					{
						m_speedBtn.gameObject.SetActive(true);
						m_dragSlider.gameObject.SetActive(true);
						m_dragSlider.SetValueWithoutNotify(0);
						m_dragSlider.interactable = false;
						m_dragSlider.gameObject.getChildByName("Fill Area").SetActive(false);
						m_dragSlider.gameObject.getChildByName("Handle Slide Area").SetActive(false);
						

					} else
					{
						m_speedBtn.gameObject.SetActive(false);
					}

				}
				else
				{
					// A game without a drag bar hides the box, the bottom background and the speed
					// button.
					m_progressDragBox.gameObject.SetActive(false);
					m_bgBottom.gameObject.SetActive(false);
					m_speedBtn.gameObject.SetActive(false);
				}


			}
			else
			{
				m_progressDragBox.gameObject.SetActive(false);
				m_bgBottom.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Chooses whether earned points may be toasted. For type 1014 this holds in stroke-rhythm
		/// mode with notation mode 0, or in either notation mode with notation mode 1; for type
		/// 1008 it holds in stroke-rhythm mode.
		/// </summary>
		private bool _isShowPointsToast(IGInitData _initData)
		{
			var isShowPointsToast_1014 = false;
			if (_initData.interact_type == 1014)
			{
				var gRhythm1014_initData = _initData as GRhythm1014_InitData;
				if(gRhythm1014_initData.music_notation_mode == 0 && gRhythm1014_initData.mode == EGRhythm1014_Mode.strokeRhythm){
					isShowPointsToast_1014 = true;
				}
				if(gRhythm1014_initData.music_notation_mode == 1 && (gRhythm1014_initData.mode == EGRhythm1014_Mode.musicNotation || gRhythm1014_initData.mode == EGRhythm1014_Mode.musicNotationJian)){
					isShowPointsToast_1014 = true;
				}
			}
			if (_initData.interact_type == 1008)
			{
				var gRhythm1008_initData = _initData as GRhythm1014_InitData;
				if (gRhythm1008_initData.mode == EGRhythm1014_Mode.strokeRhythm)
				{
					isShowPointsToast_1014 = true;
				}
			}
			return isShowPointsToast_1014;
		}
		/// <summary>
		/// Toasts points only when the game type qualifies, the points rate is positive and the
		/// result passed.
		/// </summary>
		private void ShowPointsMsg(IGameResultData resultData){
			
			var isShowPointsToast_1014 = false;
			var igGame = resultData.igGame;
			var isGetPast = resultData.isGetPast;
			isShowPointsToast_1014 = _isShowPointsToast(igGame.currInitData);
			if (isShowPointsToast_1014 && Singleton<ApplicationData>.Instance.points_rate_map > 0) {
				if (isGetPast) {
					// Points are the floor of score times the rate. For example, a score of 85 at
					// a rate of 0.5 gives 42, and 0 points shows nothing.
					int points = (int)Math.Floor(resultData.score * Singleton<ApplicationData>.Instance.points_rate_map);
					if (points > 0) {
						SystemTipsUI.ToastPoints($"+{points}积分",CSUtils.EToastType.BottomMid,-1,0.5f);
					}
				}
			}
		}
		/// <summary>播放进步动画</summary>
		public void PlayGetPastAnim(IGameResultData resultData, int currIndex, int nextIndex, int maxIndex, Action<IGameResultData> callback)
		{
			// Local flag shared by every staged callback below. The restart and continue buttons
			// set it to true, and each stage then returns without acting.
			bool getPastAnimIsEnd = false;

			// Hides the skip-style buttons, shows the progress bar and the flying marker, and
			// resets the effects before the stages begin.
			m_skipBtn.rootRt.gameObject.SetActive(false);
			m_skipBtnTop.gameObject.SetActive(false);
			m_FailedToLearnBtn.rootRt.gameObject.SetActive(false);
			m_skipCurrBtn.rootRt.gameObject.SetActive(false);
			m_gameProgressBarBtn.gameObject.SetActive(true);
			m_getPast.gameObject.SetActive(true);
			m_getPast_blastEffect.gameObject.SetActive(false);
			m_getPast_effect.gameObject.SetActive(false);
			m_progress_effect.gameObject.SetActive(false);
			
			
			// The stars animator stays off until the marker reaches the bar.
			m_stars.enabled = false;
			m_getPast.localPosition = defGetPastLPos;
			m_getPast_effect.localPosition = defGetPastLPos;

			m_indexTotal.text = $"/{maxIndex}";
			if(igArrData.data.is_customization == 1 && currIndex + 1 < maxIndex){
				m_indexTotal.text = $"/?";
			}
			var diff = 0;//本课资源索引显示

			m_index.text = $"{currIndex + diff}";

			var rect = m_progressBarBox.rectTransform.rect;

			m_getPast.sizeDelta = defGetPastSize;

			// Start and end fills use the same scale as SetIndexPregross but without the 0.0001.
			// For example, 3 to 4 of 10 gives 0.279 to 0.372.
			var startValue = (currIndex+diff) / (maxIndex * 1f);
			var endValue = (nextIndex+diff) / (maxIndex * 1f);

			startValue *= pregrossRatio;
			endValue *= pregrossRatio;

			// Updates the fill and moves the stars to the fill edge, using the rect captured
			// before the stages.
			Action<float, Rect> changePregrossAction = (pregross, rect) =>
			{
				m_progressBarImg.fillAmount = pregross;
				m_progressStars.localPosition = new Vector3(-rect.width * (1f - pregross), -rect.height * 0.5f);
			};
			changePregrossAction(startValue, rect);
			
			
			m_getPast_effect.gameObject.SetActive(true);

			// Stages: wait 0.98 s, move the marker for 0.3 s, wait 0.35 s, fill the bar for 0.6 s,
			// then after 1.6 s hide the blast and after 2 s hand over to callback.
			var time = 0.98f;
			CDelay.Delay(time).SetCallGo(rootRt).onCallback = (delay) => {

				if (getPastAnimIsEnd) return;


				time = 0.3f;
				CDelay.FloatGradual_fixedTime(startValue, endValue, time, (pregross, ratio) => {
					if(getPastAnimIsEnd){
						return ;
					}
					// The marker lerps from its default place and size toward the stars by the
					// tween ratio.
					m_getPast.localPosition = Vector3.Lerp(defGetPastLPos, m_progressStars.localPosition, ratio);
					m_getPast.sizeDelta = Vector3.Lerp(defGetPastSize, m_progressStars.sizeDelta, ratio);
				}, () => {
					if(getPastAnimIsEnd){
						return ;
					}
					// When the marker arrives it is hidden and the stars animation starts.
					m_getPast.gameObject.SetActive(false);
					m_stars.enabled = true;

					time = 0.35f;

					CDelay.Delay(time).SetCallGo(rootRt).onCallback = delay => {
						if(getPastAnimIsEnd){
							return ;
						}
						m_progress_effect.gameObject.SetActive(true);


						// The points toast appears as the fill animation starts.
						ShowPointsMsg(resultData);


						time = 0.6f;

						CDelay.FloatGradual_fixedTime(startValue, endValue, time, (pregross, ratio) => {
							if(getPastAnimIsEnd){
								return ;
							}
							changePregrossAction(pregross, rect);
						}, () => {

							// At the final fill the index switches to nextIndex, the total to "/?"
							// or maxIndex, and the trail effect gives way to the blast.
							if(getPastAnimIsEnd){
								return ;
							}
							//到达最终进度值时

							if(igArrData.data.is_customization == 1 && nextIndex < maxIndex){
								m_indexTotal.text = $"/?";
							}else{
								m_indexTotal.text = $"/{maxIndex}";
							}
							m_index.text = $"{nextIndex + diff}";
							m_progress_effect.gameObject.SetActive(false);

							m_getPast_effect.gameObject.SetActive(false);
							m_getPast_blastEffect.gameObject.SetActive(true);

							time = 1.6f;
							

							CDelay.Delay(time).SetCallGo(rootRt).onCallback = delay => {
								if(getPastAnimIsEnd){
									return ;
								}
								m_getPast_blastEffect.gameObject.SetActive(false);
								// After the blast the bar stays visible except in the root list
								// view.
								m_gameProgressBarBtn.gameObject.SetActive(!isRootListView);
							};

							time = 2f;
							CDelay.Delay(time).SetCallGo(rootRt).onCallback = delay => {
								if(getPastAnimIsEnd){
									return ;
								}
								// With replay reminders on, callback is left to the continue
								// button or countdown instead of this stage.
								if(!resultData.igGame.currInitData.is_reminder_replay){
									callback.Invoke(resultData);
								}
							};

						}).SetCallGo(rootRt);
					};
				}).SetCallGo(rootRt);
			};
			// Offers restart or continue, with continue counting down from 5.
			if(resultData.igGame.currInitData.is_reminder_replay){
				m_restartAndContinueBox.gameObject.SetActive(true);
				m_continueBtn.m_text.text = $"继续 ({5})";
				m_continueCDelay = CDelay.Delay(1, 5, "m_restartAndContinueBox")
				.SetCallGo(rootRt);
				m_continueCDelay.onCallback = (delay) => {
					// The label shows 5 minus currLoopCount, for example 3 after two loops; at 5
					// callback runs and the delay reference is dropped.
					m_continueBtn.m_text.text = $"继续 ({5 - delay.currLoopCount})";
					if(delay.currLoopCount >= 5){
						callback.Invoke(resultData);
						m_continueCDelay = null;
					}
				};
				// Listeners are replaced on each run, so only this run's result is used.
				m_restartBtn.onClick.RemoveAllListeners();
				m_restartBtn.onClick.AddListener(() => {
					currIGame.BranchSendEvent("tag_restartBtnClick");
					if(m_continueCDelay != null){
						m_continueCDelay.isStopDelay = true;
						m_continueCDelay = null;
					}
					// Restart stops the countdown and the stages, then re-selects the same game
					// index when the manager is a GSimple1001_InteractGameManage.
					getPastAnimIsEnd = true;
					var igm = igManage as GSimple1001_InteractGameManage;
					igm?.SelectGame(resultData.gameData.gameIndex, true);
				});
				m_continueBtn.m_btn.onClick.RemoveAllListeners();
				m_continueBtn.m_btn.onClick.AddListener(() => {
					if(m_continueCDelay != null){
						m_continueCDelay.isStopDelay = true;
						m_continueCDelay = null;
					}
					getPastAnimIsEnd = true;
					callback.Invoke(resultData);
				});
			}
		}
		/// <summary>
		/// Replaces the view button's click and drag hooks. Drag events are passed on through
		/// Execute, and any exception there is caught and ignored.
		/// </summary>
		public void SetViewBtn_onClickAddListener(UnityAction callback)
		{
			EventTriggerListener.Get(m_viewBtn.gameObject).onClick = (gameobiect, pointerdata) => {
				// Without isShowPlayManageClickView a click just swaps in the back button;
				// otherwise it may show the top skip button and then calls callback.
				if(!currIGame.currInitData.isShowPlayManageClickView){
					m_viewBtn.gameObject.SetActive(false);
					m_backBtn.gameObject.SetActive(true);
				}else{
					var data = currIGame.BranchSendEvent("tag_getIsShowSkipTopBtn") ;
					var isShowSkipTopBtn = FieldGet_DictionarySO.GetBool(data, "tag_getIsShowSkipTopBtn");
					if (!m_playBtn.rootRt.gameObject.activeSelf)
					{	
						m_skipBtnTop.gameObject.SetActive(isShowSkipTopBtn);
					}
					callback.Invoke();
				}
			};
			EventTriggerListener.Get(m_viewBtn.gameObject).onBeginDrag = (go, data) => {
				try{
					EventTriggerListener.Get(m_viewBtn.gameObject).Execute<IBeginDragHandler>(data, ExecuteEvents.beginDragHandler);
				}catch(Exception){

				}
			};
			EventTriggerListener.Get(m_viewBtn.gameObject).onDrag = (go, data) => {
				try{
					EventTriggerListener.Get(m_viewBtn.gameObject).Execute<IDragHandler>(data, ExecuteEvents.dragHandler);
				}catch(Exception){

				}
			};
			EventTriggerListener.Get(m_viewBtn.gameObject).onEndDrag = (go, data) => {
				try{
					EventTriggerListener.Get(m_viewBtn.gameObject).Execute<IEndDragHandler>(data, ExecuteEvents.endDragHandler);
				}catch(Exception){

				}
			};
		}


		/// <summary>
		/// Replaces the back button's listeners with the single callback.
		/// </summary>
		public void SetBackBtn_onClickAddListener(UnityAction callback)
		{
			m_backBtn.onClick.RemoveAllListeners();
			m_backBtn.onClick.AddListener(callback);
		}

		/// <summary>
		/// Both skip buttons share one callback, and a later call replaces both.
		/// </summary>
		public void SetSkipBtn_onClickAddListener(UnityAction _callback)
		{
			var callback = _callback;
			m_skipBtn.onClickEvent = () => {
				callback?.Invoke();
			};
			m_skipBtnTop.onClick.RemoveAllListeners();
			m_skipBtnTop.onClick.AddListener(()=>
			{
				callback?.Invoke();
			});
		}
		/// <summary>
		/// Works only after the show event has started the gate. Custom lessons with a relearn list
		/// that are not level tests mark the game and call callback. Level tests run the skip
		/// button's handler instead, so SetSkipBtn_onClickAddListener must have run before.
		/// </summary>
		public void SetFailedToLearnBtn_onClickAddListener(UnityAction _callback)
		{
			var callback = _callback;

			m_FailedToLearnBtn.onClickEvent = () =>
			{
				if(!isFailedToLeranBtnCountingDown)return;


				if(igArrData.data.is_customization == 1
					&& currIGame.currInitData.relearn_index_arr != null
					&& !currIGame.currInitData.isLevelTest){//默认自定义班级不开放还不会按键，因为不能延伸下一关
					currIGame.isFailedToLearn = true;
					callback?.Invoke();
				}
				else if (currIGame.currInitData.isLevelTest)
				{
					m_skipBtn.onClickEvent.Invoke();
				}
			};
		}



		/// <summary>
		/// Replaces the progress bar's listeners with callback.
		/// </summary>
		public void SetIndexBoxBtn_onClickAddListener(UnityAction callback)
		{
			m_gameProgressBarBtn.onClick.RemoveAllListeners();
			m_gameProgressBarBtn.onClick.AddListener(callback);
		}

		/// <summary>
		/// Replaces the reset button's listeners with callback.
		/// </summary>
		public void SetResetBtn_onClickAddListener(UnityAction callback)
		{
			m_resetBtn.onClick.RemoveAllListeners();
			m_resetBtn.onClick.AddListener(callback);
		}

		public void SetPlayBtn_onClickAddListener(UnityAction callback)
		{
		}
		

		/// <summary>
		/// The index text uses the parsed color as is, the total text uses alpha 0.4 and the bar
		/// box uses alpha 0.5.
		/// </summary>
		private void SetIndexProgressColor(string colorStr)
		{
			var color = CColor.SetColor(Color.gray, colorStr);
			m_index.color = color;
			color.a = 0.4f;
			m_indexTotal.color = color;
			color.a = 0.5f;
			m_progressBarBox.color = color;
		}

		/// <summary>
		/// Must be called each frame by the owner. It ticks the countdown and, while the drag box
		/// is visible and no drag is active, copies the game's clamped progress into the slider
		/// without notify.
		/// </summary>
		public void IUpdate(float deltaTime)
		{
			startCountDownPart.Update(deltaTime);

			//拖动控制视频进度
			if (m_progressDragBox.gameObject.activeInHierarchy)
			{
				if (null != currDragIGame &&
				    null != m_dragSlider &&
				    dragSliderState == EFingerEvent.Idle)
				{
					float progress = currDragIGame.dragCurrProgress(out var dragInfo);
					progress = Mathf.Clamp01(progress);
					m_dragSlider.SetValueWithoutNotify(progress);
				}
			}
		}

		/// <summary>
		/// The running countdown for continue, kept so restart or continue can stop it.
		/// </summary>
		private CDelay m_continueCDelay;
		private GameObject speedSegementObj;
		private Toggle speedSegementLeftTg;
		private Toggle speedSegementMiddleTg;
		private Toggle speedSegementRightTg;
		/// <summary>
		/// Set by SetSpeedSegementCallback and invoked with 0, 1 or 2 when a segment turns on.
		/// </summary>
		private Action<int> onSpeedSegementClickCallback = null;
		private GameObject m_setHandsBtnObj;
		private GameObject m_handsContentObj;
		
		/// <summary>
		/// Set by SetHandsChangeAction and invoked with the parsed mode from the hand toggles.
		/// </summary>
		private Action<int> onHandsChangeAction;
        
		private Button m_speedBtn;
		private GameObject m_speedContentObj;
		private RectTransform m_jumpBtn;//跳到课程体系任务视频播放页面
        
		/// <summary>
		/// Key for the 3 s auto-hide timer. SetPauseBtnActive and the pause path remove it by this
		/// key.
		/// </summary>
		public const string Delay_Key_AutoHideControlBtn = "Delay_Key_AutoHideControlBtn";
		/// <summary>
		/// Any pending auto-hide is cancelled first. Showing the pause button starts a new 3 s
		/// timer that sends the hide event, so repeated taps restart the timer.
		/// </summary>
		private void SetPauseBtnActive(bool isActive)
		{ 
			CDelay.RemoveDelay(Delay_Key_AutoHideControlBtn);
			m_pauseBtn.rootRt.gameObject.SetActive(isActive);
			if (isActive)
			{
				CDelay.Delay(3f, false, Delay_Key_AutoHideControlBtn).onCallback = delay =>
				{ 
					ReceiveEvent("tag_hidePlayPauseSubBtn", null);
				};
			}
		}

		/// <summary>
		/// Highlights the label for the matching speed at once. The toggle is turned on 10 frames
		/// later, which fires its listener and can apply the speed to the game. A speed matching
		/// none of the five leaves everything unchanged.
		/// </summary>
		public void SetSpeedButtonText(float speed)
		{
			
			var tgtText = m_speedBtn.gameObject.getChildByName("Text").GetComponent<Text>();
			if(Mathf.Approximately(speed, 0.5f)){
				tgtText.text = "0.5X";
				m_speedContentObj.getChildByName("toggle_05/Label").GetComponent<Text>().color = ColorUtil.hexToColor("#9E43ED");
				m_speedContentObj.getChildByName("toggle_075/Label").GetComponent<Text>().color = Color.white;
				m_speedContentObj.getChildByName("toggle_1/Label").GetComponent<Text>().color = Color.white;
				m_speedContentObj.getChildByName("toggle_15/Label").GetComponent<Text>().color = Color.white;
				m_speedContentObj.getChildByName("toggle_20/Label").GetComponent<Text>().color = Color.white;
				CDelay.DelayFrame(10).onCallback = (delay) => {
					m_speedContentObj.getChildByName("toggle_05").GetComponent<Toggle>().isOn = true;
				};
			}
			
			if (Mathf.Approximately(speed, 0.75f))
			{
				tgtText.text = "0.75X";
				m_speedContentObj.getChildByName("toggle_05/Label").GetComponent<Text>().color = Color.white;
				m_speedContentObj.getChildByName("toggle_075/Label").GetComponent<Text>().color = ColorUtil.hexToColor("#9E43ED");
				m_speedContentObj.getChildByName("toggle_1/Label").GetComponent<Text>().color = Color.white;
				m_speedContentObj.getChildByName("toggle_15/Label").GetComponent<Text>().color = Color.white;
				m_speedContentObj.getChildByName("toggle_20/Label").GetComponent<Text>().color = Color.white;
				CDelay.DelayFrame(10).onCallback = (delay) => {
					m_speedContentObj.getChildByName("toggle_075").GetComponent<Toggle>().isOn = true;
				};
			}
			
			if (Mathf.Approximately(speed, 1f))
			{
				tgtText.text = "调速";
				m_speedContentObj.getChildByName("toggle_05/Label").GetComponent<Text>().color = Color.white;
				m_speedContentObj.getChildByName("toggle_075/Label").GetComponent<Text>().color = Color.white;
				m_speedContentObj.getChildByName("toggle_1/Label").GetComponent<Text>().color = ColorUtil.hexToColor("#9E43ED");
				m_speedContentObj.getChildByName("toggle_15/Label").GetComponent<Text>().color = Color.white;
				m_speedContentObj.getChildByName("toggle_20/Label").GetComponent<Text>().color = Color.white;
				CDelay.DelayFrame(10).onCallback = (delay) => {
					m_speedContentObj.getChildByName("toggle_1").GetComponent<Toggle>().isOn = true;
				};
			}
			
			if (Mathf.Approximately(speed, 1.5f))
			{
				tgtText.text = "1.5X";
				m_speedContentObj.getChildByName("toggle_05/Label").GetComponent<Text>().color = Color.white;
				m_speedContentObj.getChildByName("toggle_075/Label").GetComponent<Text>().color = Color.white;
				m_speedContentObj.getChildByName("toggle_1/Label").GetComponent<Text>().color = Color.white;
				m_speedContentObj.getChildByName("toggle_15/Label").GetComponent<Text>().color = ColorUtil.hexToColor("#9E43ED");
				m_speedContentObj.getChildByName("toggle_20/Label").GetComponent<Text>().color = Color.white;
				CDelay.DelayFrame(10).onCallback = (delay) => {
					m_speedContentObj.getChildByName("toggle_15").GetComponent<Toggle>().isOn = true;
				};
			}
			
			if (Mathf.Approximately(speed, 2f))
			{
				tgtText.text = "2X";
				m_speedContentObj.getChildByName("toggle_05/Label").GetComponent<Text>().color = Color.white;
				m_speedContentObj.getChildByName("toggle_075/Label").GetComponent<Text>().color = Color.white;
				m_speedContentObj.getChildByName("toggle_1/Label").GetComponent<Text>().color = Color.white;
				m_speedContentObj.getChildByName("toggle_15/Label").GetComponent<Text>().color = Color.white;
				m_speedContentObj.getChildByName("toggle_20/Label").GetComponent<Text>().color =ColorUtil.hexToColor("#9E43ED");
				CDelay.DelayFrame(10).onCallback = (delay) => {
					m_speedContentObj.getChildByName("toggle_20").GetComponent<Toggle>().isOn = true;
				};
			}
		}

		/// <summary>
		/// Marks segment type 0 or 1, or the right one for any other value, without notifying, then
		/// recolors and bolds each label from its isOn state.
		/// </summary>
		public void ChangeSpeedSegementTgWioutNoti(int type)
		{
			if (speedSegementRightTg == null || 
			    speedSegementRightTg.gameObject == null || 
			    speedSegementRightTg.gameObject.getChildByName("Label") == null) return;
			
			// The picker is switched on while the toggles change and hidden again at the end, so
			// it ends hidden whatever its previous state.
			speedSegementObj.SetActive(true);
			if (type == 0)
			{
				speedSegementLeftTg.SetIsOnWithoutNotify(true);
				speedSegementLeftTg.gameObject.getChildByName("Label").GetComponent<Text>().color = speedSegementSelectColor;
				speedSegementMiddleTg.gameObject.getChildByName("Label").GetComponent<Text>().color = speedSegementNormalColor;
				speedSegementRightTg.gameObject.getChildByName("Label").GetComponent<Text>().color = speedSegementNormalColor;
			}else if (type == 1)
			{
				speedSegementMiddleTg.SetIsOnWithoutNotify(true);
				speedSegementMiddleTg.gameObject.getChildByName("Label").GetComponent<Text>().color = speedSegementSelectColor;
				speedSegementLeftTg.gameObject.getChildByName("Label").GetComponent<Text>().color = speedSegementNormalColor;
				speedSegementRightTg.gameObject.getChildByName("Label").GetComponent<Text>().color = speedSegementNormalColor;
			}
			else
			{
				speedSegementRightTg.SetIsOnWithoutNotify(true);
				speedSegementRightTg.gameObject.getChildByName("Label").GetComponent<Text>().color = speedSegementSelectColor;
				speedSegementLeftTg.gameObject.getChildByName("Label").GetComponent<Text>().color = speedSegementNormalColor;
				speedSegementMiddleTg.gameObject.getChildByName("Label").GetComponent<Text>().color = speedSegementNormalColor;
			}

			speedSegementLeftTg.gameObject.getChildByName("Label").GetComponent<Text>().color = speedSegementLeftTg.isOn ? speedSegementSelectColor : speedSegementNormalColor;
			speedSegementMiddleTg.gameObject.getChildByName("Label").GetComponent<Text>().color = speedSegementMiddleTg.isOn ? speedSegementSelectColor : speedSegementNormalColor;
			speedSegementRightTg.gameObject.getChildByName("Label").GetComponent<Text>().color = speedSegementRightTg.isOn ? speedSegementSelectColor : speedSegementNormalColor;
			
			speedSegementLeftTg.gameObject.getChildByName("Label").GetComponent<Text>().fontStyle = speedSegementLeftTg.isOn ? FontStyle.Bold : FontStyle.Normal;
			speedSegementMiddleTg.gameObject.getChildByName("Label").GetComponent<Text>().fontStyle = speedSegementMiddleTg.isOn ? FontStyle.Bold : FontStyle.Normal;
			speedSegementRightTg.gameObject.getChildByName("Label").GetComponent<Text>().fontStyle = speedSegementRightTg.isOn ? FontStyle.Bold : FontStyle.Normal;
			speedSegementObj.SetActive(false);
		}

		/// <summary>
		/// Styles the label of the changed toggle. Only a toggle turning on records the click and
		/// reports its index to the callback.
		/// </summary>
		private void onSpeedSegementTgClick(Toggle tg, bool isOn)
		{
			var text = tg.gameObject.getChildByName("Label").GetComponent<Text>();
			if (isOn)
			{
				text.color = speedSegementSelectColor;
				text.fontStyle = FontStyle.Bold;
			}
			else
			{               
				text.color = speedSegementNormalColor;
				text.fontStyle = FontStyle.Normal;
			} 

			if (isOn)
			{
				isSpeedSegementClick = true;
				if (tg == speedSegementLeftTg)
				{
					onSpeedSegementClickCallback?.Invoke(0);
				}
				else if (tg == speedSegementMiddleTg)
				{
					onSpeedSegementClickCallback?.Invoke(1);
				}
				else
				{
					onSpeedSegementClickCallback?.Invoke(2);
				}
			}
		}

		/// <summary>
		/// Only true restyles the picker, copying the hand button's image and color, switching the
		/// label colors and loading a checkmark sprite. False changes nothing.
		/// </summary>
		public void SetSpeedSegmentPianoMode(bool isFlag)
		{
			if (isFlag) 
			{
				//setHandsBtn
				speedSegementObj.GetComponent<Image>().type = Image.Type.Sliced;
				speedSegementObj.GetComponent<Image>().sprite = m_setHandsBtnObj.GetComponent<Image>().sprite;
				speedSegementObj.GetComponent<Image>().color = m_setHandsBtnObj.GetComponent<Image>().color;
				speedSegementSelectColor = CColor.SetColor(Color.white, "9E43ED");
				speedSegementNormalColor = CColor.SetColor(Color.white, "FFFFFF");
				
				var speedSegementImg = U3dComm.MainAssetsManager.Load<Sprite>("MusicInteract/Games/GRhythm1014_ScoreRhythm/Art/musicNotation/btn_rect3", "", true);
				speedSegementLeftTg.gameObject.getChildByName("Background/Checkmark").GetComponent<Image>().sprite = speedSegementImg;
				speedSegementMiddleTg.gameObject.getChildByName("Background/Checkmark").GetComponent<Image>().sprite = speedSegementImg;
				speedSegementRightTg.gameObject.getChildByName("Background/Checkmark").GetComponent<Image>().sprite = speedSegementImg;
				
				speedSegementLeftTg.gameObject.getChildByName("Label").GetComponent<Text>().color = speedSegementLeftTg.isOn ? speedSegementSelectColor : speedSegementNormalColor;
				speedSegementMiddleTg.gameObject.getChildByName("Label").GetComponent<Text>().color = speedSegementMiddleTg.isOn ? speedSegementSelectColor : speedSegementNormalColor;
				speedSegementRightTg.gameObject.getChildByName("Label").GetComponent<Text>().color = speedSegementRightTg.isOn ? speedSegementSelectColor : speedSegementNormalColor;
            
				speedSegementLeftTg.gameObject.getChildByName("Label").GetComponent<Text>().fontStyle = speedSegementLeftTg.isOn ? FontStyle.Bold : FontStyle.Normal;
				speedSegementMiddleTg.gameObject.getChildByName("Label").GetComponent<Text>().fontStyle = speedSegementMiddleTg.isOn ? FontStyle.Bold : FontStyle.Normal;
				speedSegementRightTg.gameObject.getChildByName("Label").GetComponent<Text>().fontStyle = speedSegementRightTg.isOn ? FontStyle.Bold : FontStyle.Normal;
			}
		}

		/// <summary>
		/// Replaces any earlier callback; only one listener is kept.
		/// </summary>
		public void SetSpeedSegementCallback(Action<int> callback)
		{
			onSpeedSegementClickCallback = callback;
		}

		/// <summary>
		/// Replaces any earlier hand-mode callback.
		/// </summary>
		public void SetHandsChangeAction(Action<int> callback)
		{
			onHandsChangeAction = callback;
		}
	}
}
