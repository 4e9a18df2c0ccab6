/*
 * Drives the stave practice scene. _InitUI finds the practice layer and hides the guide and
 * vertical-mode controls. _BranchSetData gives the layer the init data plus a game-over event that
 * scores the run and ends it. Later overrides forward play, pause, show and back to stavePractice.
 * BranchSendEvent answers the manager's tag queries. Voice guide events are turned into capo
 * alerts and countdown signals.
 */
using com.jaltavex.BGT;
using CSUtils;
using U3dComm;
using U3dHotfix.IGames;
using U3dHotfix.IGames.GRhythm1014;
using U3dUtils;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class GRhythm1014_StavePracticeScene : GRhythm1014_PlaySingBase
{
    public GameObject verticalBtnObj= null;
    public GameObject guideObj = null;
    public GRhythm1014_StavePractice stavePractice = null;
   
    public void RePlay()
    {
        stavePractice.RePlay();
    }

    /// <summary>
    /// The other overrides call stavePractice directly, so this lookup of "StavePraticeLayer" under
    /// rootRt has to run before them.
    /// </summary>
    protected override void _InitUI(string callLog="")
    {
        rootRt.gameObject.SetActive(true);
        guideObj = UITools.GetControl<RectTransform>(rootRt, "guideContentNode")
            .gameObject;
        verticalBtnObj = UITools.GetControl<RectTransform>(rootRt, "VerticalModeButton")
            .gameObject;
        stavePractice = UITools.GetControl<GRhythm1014_StavePractice>(rootRt, "StavePraticeLayer");
        verticalBtnObj.setVisible(false);
        guideObj.setVisible(false);
        stavePractice.InitUI(this);
    }

    protected override void _BranchSetData(IGInitData _initData, string callLog="")
    {
        // The URL is rewritten in place on employer.initData, not on the _initData parameter.
        employer.initData.bgt_ms_url=  CUrlPathUtil.URLToPath(employer.initData.bgt_ms_url);
        var evs = new CCStaveLayer1014.OnStaveGameOverEvent();
        if (_initData.isLevelTest)
        {
            _initData.isShowPlayManageClickView = false;
            PartIGameBtn.GetPartIGameBtn().SetBackBtnColor(UnityEngine.Color.black);
        }

        // The listener is attached before SetData hands evs to the stave layer. CalcScore supplies
        // the target flag, score and study log. employer.End runs through CDelay.Delay(1, false)
        // rather than at once.
        evs.AddListener((x) =>
        {
            var isAchieveTarget = stavePractice.judgeRhythm.CalcScore(out var score, out var study_log);
            var data = new IGameResultData(true, isAchieveTarget);
            data.paraDataDic["error_return_log"]=stavePractice.judgeRhythm.resultDataLog.GetData();
            data.back_count = stavePractice._staveLayer.errorReturnTotalCount;
            data.score = score;
            data.study_log = study_log;
            data.completeIsHasGetPastAnim = true;
            data.isShowSettlementPanel = employer.initData.data_rhythmPlay.is_show_score_page;
            CDelay.Delay(1, false).onCallback = (delay) =>
            {
                employer.End(data);
            };
        });
        // 职初始化播报
        if (!string.IsNullOrEmpty(employer.initData.rule))
        {
            // The voice guide is set up only when a rule string is present. Its events come back
            // through VoiceGuideEventCallback.
            VoiceGuideManager.InitData(employer.initData.rule, VoiceGuideEventCallback);
        } 
        stavePractice.SetData(employer.initData, evs);
        (employer.igManage as GSimple1001_InteractGameManage).iGameBtnPart.SetSpeedButtonText(_anchorVideoSpeed);
    }
   
    protected override void _BranchSetIsPlay(bool isPlay, IGPlayData para, string callLog="")
    {
        // When the init data asks for it, the manager is told to show the "not yet" button before
        // practice starts.
        if (isPlay)
        {
            if (employer.initData.show_notyet_button)
            {
                //show 
                employer.BranchSendEventToManageObj("tag_setIsShowFailedToLearnBtn", "isShow", true, "showText", "还不会");
            }
            stavePractice.PlayGame();
        }
        else
        {
            stavePractice.PauseGame();
        }
    }

    protected override void _BranchUpdate(float deltaTime, float realtimeSinceStartup,string callLog="")
    {
 
    }

    protected override void _BranchBack(string callLog="")
    {
        stavePractice.Dispose();
    }

    /// <summary>
    /// Hiding disposes the practice layer before it is marked hidden. Showing only sets visibility.
    /// </summary>
    protected override void _BranchSetIsShow(bool isShow,string callLog="")
    {
        if (isShow == false)
        {
            stavePractice.Dispose();
        }
        stavePractice.SetIsShow(isShow);
    }
    protected override void _SetIsShow(bool isShow)
    {
    }
    /// <summary>
    /// The drag bar is never shown during audition play. Otherwise it appears only for a video
    /// anchor game that has not yet been practised.
    /// </summary>
    public override bool isShowDragBar
    {
        get
        {
            if (InteractGameBase.isAuditionPlay)
            {
                return false;
            }
            else if (stavePractice.isVideoAnchorGame&& !stavePractice.isVideoAnchorGameHasPractice)
            {
               return true;
            }
            else
            {
              return false ;
            }
        }
    }
    /// <summary>
    /// This get-only auto-property has no initializer and is never assigned in this class, so it
    /// reads 0.
    /// </summary>
    public override float dragCurrProgress { get; }

    public override void DragEvent(EFingerEvent eventType, float progress)
    {
    }

    private float _anchorVideoSpeed = 1f;
    /// <summary>
    /// The stored speed is what _BranchSetData later writes onto the speed button text. It defaults
    /// to 1.
    /// </summary>
    public void setVideoAnchorSpeed(float speed)
    {
        _anchorVideoSpeed = speed;
        stavePractice.setVideoAnchorSpeed(speed);

    }

    public override Midi321CountDownData Get321Data()
    {
        var staveLayer = stavePractice._staveLayer;
        var countDownData = new Midi321CountDownData();
          // The countdown is built from the first track render, with speech turned off.
          countDownData.Init(staveLayer.musicScoreRender, staveLayer.musicScoreRender.trackRenderArr[0]);
          countDownData.isSpeak = false;
          // The slow-speed setting is copied only in stavePractice and strokeRhythm modes.
          if (employer.initData.mode == EGRhythm1014_Mode.stavePractice || employer.initData.mode == EGRhythm1014_Mode.strokeRhythm)
          {
              countDownData.lowSpeed = stavePractice.judgeRhythm.lsData.lowSpeed;
          }
          return countDownData;
      }

      protected internal override System.Collections.Generic.Dictionary<string, object> BranchSendEvent(string eventName, System.Collections.Generic.Dictionary<string, object> paraDic)
      {
          // A null dictionary is replaced so callers always get one back. Event names with no
          // matching case return it unchanged.
          if (paraDic == null)
          {
              paraDic = new System.Collections.Generic.Dictionary<string, object>();
          }
          switch (eventName)
          {
              case "tag_gameSwitchShowType":
              {
                  if (employer.initData.is_can_switch)
                  {
                      paraDic["tag_gameSwitchShowType"] = EGameSwitchShowType.e02_Hexag;
                  }
  
              }
                  break;
              case "tag_isShowAuditionBtn":
              {
                  // The audition button is offered only when there is no help video, audition is
                  // enabled and the low speed equals 1.
                  if (string.IsNullOrEmpty(employer.initData.helpVideo_url) == true
                      && employer.initData.data_rhythmPlay.is_has_audition==true)
                  {
                      var speed = stavePractice.judgeRhythm.lsData.lowSpeed;
                      if (CFloat.Equal(speed,1))
                      {
                          paraDic["tag_isShowAuditionBtn"] = true;
                      }
                  }
               
              }
                  break;
              case "tag_isCanSkipCountDown":
                  paraDic["tag_isCanSkipCountDown"] = stavePractice.isVideoAnchorGame; 
                  break;
              case "tag_getIsShowSkipTopBtn":
                  paraDic["tag_getIsShowSkipTopBtn"] = employer.initData.is_skip;
                  break;
                  
              

          }
          return paraDic;
      }
   
    #region 职初始化播报事件回调

    /// <summary>
    /// Highlight_Chord, Move_Measure and Move_Content are accepted with no action. In the capo
    /// alert, the third argument pauses the guide and the fourth stops it and clears its data.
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
            case VoiceGuideManager.VoiceGuideEventType.Animation_Capo:
                var capoNumber = model.data["capo"].AsInt;
                CustomizationAlertPanel.ShowCapoAlertPanel(
                       capoNumber, 
                       null,
                       ()=>{ VoiceGuideManager.Pause(); },
                       ()=>{
                            VoiceGuideManager.Stop(); 
                            VoiceGuideManager.ClearData();
                    } 
                  );
                break;
            case VoiceGuideManager.VoiceGuideEventType.EndGroup:
                CustomizationAlertPanel.Hide();
                break;
            case VoiceGuideManager.VoiceGuideEventType.Opern_Start:
                PartIGameBtn.GetPartIGameBtn().startCountDownPart.voiceGuideEventCallback(model);
                break;
        }
    }
    #endregion  
}
