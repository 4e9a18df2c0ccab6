/*
 * Runs one level of a tree of interactive lesson games. The manager's sub-games are either leaf
 * games or further managers of the same type, and a nested manager keeps a link to the manager
 * that entered it in parentMaaage. _BranchInitUI wires the buttons. _BranchSetData loads the
 * lesson data, fetching it from interact_data_url when one is given, and _SetData builds
 * igArrData, the list view and the button part, then may jump back to the last node the learner
 * reached. Play requests pass through _BranchSetIsPlay, which sets up the chosen sub-game with
 * _SubIGame_BranchSetData and then starts or pauses it. When a sub-game ends,
 * _SubIGame_BackCallback and _SubIGameEnd post the result with _UpLoadData, then go to the next
 * sub-game, return to the parent, or end this manager. IGListData.gamePool,
 * igArrData.currGameIndex and IGPlayer.serverReturnData are shared across these steps; the last is
 * written by the upload and read afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppScripts;
using BestHTTP;
using CSAdapter;
using CSimpleJSON;
using CSUtils;
using CSUtils.WeProtoCore;
using ILComm;
using TGNet;
using U3dComm;
using U3dUtils;
using UI00;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using XLua;

namespace U3dHotfix.IGames
{
    /// <summary>
    /// On a customized course (is_customization == 1) list positions are mapped to sub-game indices
    /// through igListView.GetIndex, and the end-of-game flow takes its own branches.
    /// </summary>
    public class GSimple1001_InteractGameManage : InteractGameBase, IGManage
    {

        /// <summary>
        /// When a sub-game's gameData.typeId equals this value, the sub-game is itself a manager:
        /// it is entered as a nested list instead of being played, and it uploads nothing.
        /// </summary>
        public const int typeId_1001 = 1001;

        /// <summary>
        /// Replaced in _BranchInitUI by a tag that carries the instance id, so log lines from
        /// nested managers can be told apart.
        /// </summary>
        public string _tag = "GSimple_InteractGameManage";


        /// <summary>
        /// Holds the sub-game objects, their init data, the current index and the unlock progress.
        /// _SetData fills it through CreateArr, and almost every other method reads currGameIndex
        /// and currGame from it.
        /// </summary>
        public IGListData igArrData = new IGListData();

        private RectTransform m_gameParent;
        private RectTransform gameList;
        private RectTransform moveRoot;
        private Button m_gameParentBtn;

        /// <summary>
        /// Set only in _SubIGame_BranchSetData, on a sub-manager, to the manager that entered it,
        /// so it stays null on the root. It decides where the list view is placed, which manager
        /// handles the back button, whether the parent's other children are hidden, and which
        /// progress numbers the get-past animation shows.
        /// </summary>
        private GSimple1001_InteractGameManage parentMaaage;

        /// <summary>
        /// Becomes true when setup of the first sub-game completes in _SetData. After that, a
        /// repeated _BranchSetData only resets the current game and does not load again.
        /// </summary>
        private bool dataInitIsEnd = false;

        public PartIGameBtn iGameBtnPart;

        private IGListView igListView = new IGListView();

        /// <summary>
        /// Assigned by casting the parameter of _BranchSetData; _SetData and the upload logic read
        /// it afterwards.
        /// </summary>
        private GSimple1001_InitData initData;
        /// <summary>
        /// Holds the latest play request. Its subInitParaDic and subPlayParaDic are passed on to
        /// the sub-game being set up or played.
        /// </summary>
        private GSimple1001_PlayData _playData;

        /// <summary>
        /// Defaults to 30 seconds, but CheckVip replaces it with limit_study_time from the server
        /// before it starts the timer.
        /// </summary>
        private float not_vip_stay_time = 30.0f;

        /// <summary>
        /// Names the CDelay timer, so only one timer is created and _BranchBack can remove it. It
        /// is also the PlayerPrefs key that is set to 1 when the free time runs out.
        /// </summary>
        private string not_vip_stay_time_key = "not_vip_stay_time_key";

        /// <summary>
        /// Factory for the typed init data that _BranchSetData casts back to GSimple1001_InitData.
        /// </summary>
        public override IGInitData GetNewInitData()
        {
            return new GSimple1001_InitData();
        }

        /// <summary>
        /// Factory for the typed play data that _BranchSetIsPlay casts back to
        /// GSimple1001_PlayData.
        /// </summary>
        public override IGPlayData GetNewPlayData()
        {
            return new GSimple1001_PlayData();
        }

        protected override float __updataInternalTime
        {
            get { return 0f; }
        }

        protected override void _BranchInitUI(string callLog = "")
        {
            _tag = $"互动管理器.[{gameData.instanceId}]";

            CLog.i(_tag, $"创建..互动管理器...........");

            // Every control is looked up by name under root or moveRoot, so those child names must
            // exist in the prefab.
            moveRoot = UITools.GetControl<RectTransform>(root, "moveRoot");
            m_gameParent = UITools.GetControl<RectTransform>(moveRoot, "GameParent");
            m_gameParentBtn = UITools.GetControl<Button>(moveRoot, "GameParent");
            iGameBtnPart = PartIGameBtn.GetObj(moveRoot);
            gameList = UITools.GetControl<RectTransform>(root, "GameList");
            // In Unity UI, later siblings draw on top: the game area goes at the bottom, the
            // button part above it, and the game list on top.
            m_gameParent.SetSiblingIndex(0);
            iGameBtnPart.rootRt.SetSiblingIndex(1);
            gameList.SetSiblingIndex(2);
            // The view button and a click on the game area both pass false, but that is only a
            // starting value. _ClickViewBtn recomputes it as a toggle whenever the current game
            // can be paused by a click.
            iGameBtnPart.SetViewBtn_onClickAddListener(delegate { _ClickViewBtn(false); });
            m_gameParentBtn.onClick.AddListener(() => { _ClickViewBtn(false); });
            iGameBtnPart.SetPlayBtn_onClickAddListener(delegate { _ClickViewBtn(true); });
            // Skip ends the current sub-game at once with a zero score, without playing on.
            iGameBtnPart.SetSkipBtn_onClickAddListener((() =>
            {
                IGameResultData gameResultData = new IGameResultData(true, false);
                gameResultData.score = 0;
                igArrData.currGame.BranchIGameEnd(gameResultData);
            }));
            // The failed-to-learn button ends the current sub-game in the same way as skip, with a
            // zero score.
            iGameBtnPart.SetFailedToLearnBtn_onClickAddListener((() =>
            {
                IGameResultData gameResultData = new IGameResultData(true, false);
                gameResultData.score = 0;
                igArrData.currGame.BranchIGameEnd(gameResultData);
            }));
            iGameBtnPart.SetIndexBoxBtn_onClickAddListener((() =>
            {
            }));
            iGameBtnPart.SetBackBtn_onClickAddListener((() =>
            {
                OnBackBtnClick();
            }));
            // Restart replays the current sub-game from its start by selecting its own index
            // again.
            iGameBtnPart.SetResetBtn_onClickAddListener((() => { ResetPlayGame(igArrData.currGame); }));

            igListView.Init(gameList, this);

            // Lets the button part force play or pause through onIsPlayEvent, bypassing the toggle
            // logic in _ClickViewBtn.
            iGameBtnPart.onIsPlayEvent = onIsPlayEvent;
        }
        
        /// <summary>
        /// Forces a play or pause of the current sub-game. Because callType is "m_viewBtn",
        /// _BranchSetIsPlay also sends tag_isPlayToParent. The VIP timeout, the jump to the last
        /// learned node and the level-test result all use this to pause first.
        /// </summary>
        void onIsPlayEvent(bool isPlay)
        {
            GSimple1001_PlayData playData = new GSimple1001_PlayData();
            playData.callType = "m_viewBtn";
            playData.isFarceCall = true;
            BranchSetIsPlay(isPlay, playData);
        }

        /// <summary>
        /// Handles the back button. A tuner game (type 1004) is simply ended. Any other game is
        /// handed, with a result that carries it, to _BackEndToParent on the parent manager, or on
        /// this manager at the root. That method pauses, switches the view back and ends the
        /// manager.
        /// </summary>
        private void OnBackBtnClick()
        {
            if (igArrData.currGame.currInitData.getPastState == EGetPastState.e0_noData ||
                currInitData.getPastState == EGetPastState.e2_learning)
            {
                igArrData.currGame.currInitData.getPastState = EGetPastState.e2_noGetPast;
            }
            
            // The back path splits on the current game's type: a 1004 tuner game is ended in
            // place, while any other game goes through the parent manager.
            if (igArrData.currGame.gameData.typeId == GWait1004_TunerGame.typeId_1004)
            {
                IGameResultData gameResultData = new IGameResultData(true, false);
                gameResultData.score = 0;
                igArrData.currGame.BranchIGameEnd(gameResultData);
            }
            else
            {
                IGameResultData gameResultData = new IGameResultData(false, false);
                gameResultData.score = 0;
                gameResultData.igGame = igArrData.currGame;
                // On a nested manager the parent handles the return, so that the parent's button
                // part and list view come back into view.
                var callObj = this;
                if (parentMaaage != null)
                {
                    callObj = parentMaaage;
                }

                callObj._BackEndToParent(igArrData.currGame, gameResultData);
            }
        }

        /// <summary>
        /// Starts a single free-study timer for a customized course that has not been bought,
        /// except in the editor and in level tests. For example, limit_study_time 120 means the
        /// learner is stopped after 120 seconds.
        /// </summary>
        private void CheckVip(GSimple1001_InitData initData)
        {
            if (PlatformUtil.isEditor())
            {
                return;
            }
            if (!initData.is_buy_score && igArrData.data.is_customization == 1 && !igArrData.data.isLevelTest)
            {
                
                JSONNode unbuy_score_data_json = JSONNode.Parse(initData.unbuy_score_data);
                float limit_study_time = unbuy_score_data_json["limit_study_time"].AsFloat;
                not_vip_stay_time = limit_study_time;
                
                // The HasKey check stops a repeated _SetData from stacking a second timer.
                // _BranchBack removes the timer when the manager is left.
                if (!CDelay.HasKey(not_vip_stay_time_key))
                {
                    CDelay.Delay(not_vip_stay_time, false, not_vip_stay_time_key)
                    .onCallback = ((CDelay delay) =>
                    {
                        // The flag is saved before anything else, so it is stored even when the
                        // learner leaves by either tip button.
                        PlayerPrefs.SetInt(not_vip_stay_time_key, 1);
                        PlayerPrefs.Save();
                        // The game is paused before the tip opens. Both tip callbacks back out of
                        // the game and pop the course list panel.
                        onIsPlayEvent(false);
                        SystemTipsUI.TipsView_SetShow(true, false, () =>
                        {
                            OnBackBtnClick();
                            Singleton<PanelManager>.Instance.PopPanel("MobileDetailCourseListPanel");
                            
                        });
                        SystemTipsUI.TipsView("", "免费体验已结束, 需会员才能继续学习", "确定", () =>
                        {
                            OnBackBtnClick();
                            Singleton<PanelManager>.Instance.PopPanel("MobileDetailCourseListPanel");
                            // Only this callback, the one given to TipsView, also opens the pay
                            // panel, with source_type read from the same unbuy_score_data.
                            JSONNode unbuy_score_data_JNode = JSONNode.Parse(initData.unbuy_score_data);
                            XLuaUtils.lua_OpenGoPayCompulsoryNewPanel(0, "12_0", unbuy_score_data_JNode["source_type"], true, false);
                        });
                    });
                }
            }
        }

        /// <summary>
        /// Turns a click into a play or pause. If the current game can't be paused by a click, the
        /// pause button state is only refreshed. Otherwise: tips still playing gives a pause;
        /// playing gives a pause; paused with a start countdown running stays paused; paused with
        /// no countdown gives play.
        /// </summary>
        private void _ClickViewBtn(bool isPlay)
        {
            if (igArrData.currGame.clickViewIsCanPause)
            {
                if (iGameBtnPart.startCountDownPart.TipsIsEnd(igArrData.currGame) == false)
                {
                    isPlay = false;
                }
                else
                {
                    var isPlaying = igArrData.currIsPlay;
                    isPlay = !isPlaying;
                    if (!isPlaying)
                    {
                        if (iGameBtnPart.startCountDownPart.currIsCountDowning)
                        {
                            isPlay = false;
                        }
                    }
                }

                var playData = new GSimple1001_PlayData();
                playData.callType = "m_viewBtn";
                BranchSetIsPlay(isPlay, playData);
            }
            else
            {
                iGameBtnPart.ShowPauseBtnState(igArrData.currGame, false);
            }
        }

        /// <summary>
        /// Loads or reuses this manager's data. Level tests turn off isShowPlayManageClickView
        /// before anything else, so the turn-off holds on both the reuse path and the load path.
        /// </summary>
        protected override void _BranchSetData(IGInitData para, string callLog = "")
        {
            initData = para as GSimple1001_InitData;

            //接唱试听不播放动画，也不跳转列表
            if (initData.isLevelTest)
            {
                initData.isShowPlayManageClickView = false;
            }

            // Reuse path: when setup already finished, the current sub-game is reset and reported
            // back as ready (true), with no new request.
            if (setDataIsEnd || dataInitIsEnd)
            {
                CSUtils.CLog.E(_tag, "设置数据已经初始化完成.....");
                dataInitIsEnd = true;
                var igGame = igArrData.currGame;
                igGame.BranchResetData();
                initData.onSetDataCallback(true, igGame);
                return;
            }

            dataInitIsEnd = false;


            var dataUrl = initData.interact_data_url;

            if (!string.IsNullOrEmpty(dataUrl))
            {
                // The response may wrap its payload in a "data" node. The node is unwrapped and
                // its fields are copied into initData, and _SetData runs even when isSuccess is
                // false.
                HttpReqDev.ReqCourseUrl(dataUrl, (isSuccess, jsonNode) =>
                {
                    var infoJsonNode = jsonNode;
                    if (infoJsonNode.ContainsKey("data"))
                    {
                        infoJsonNode = infoJsonNode["data"];
                    }

                    JSON.CopyToWeProto(infoJsonNode, initData);
                    _SetData(isSuccess, initData);
                });
            }
            else
            {
                _SetData(true, initData);
            }

            // This runs right after the request is started, without waiting for it. A nested
            // manager moves its list view under the parent's container with a high sibling index,
            // so the list draws above the parent's view.
            if (parentMaaage != null)
            {
                igListView.m_root.SetParent(parentMaaage.root.parent);
                igListView.m_root.SetSiblingIndex(1000);
            }
        }

        /// <summary>
        /// Builds the sub-game list and decides whether to jump back to the last node reached. The
        /// saved indices come from SaveLastManageIndex and SaveLastSubGameIndex, which
        /// _SubIGame_BranchSetData writes each time a leaf game is set up.
        /// </summary>
        private void _SetData(bool isSuccess, GSimple1001_InitData initData)
        {
            var managerIndex = IGListData.GetLastManagerGameIndex(initData.id);
            var subIndex = IGListData.GetLastSubGameIndex(initData.id);
            var needJump = true;

            CSUtils.CLog.i(_tag, $"收到....JSONNode数据.........");
            if (this.initData.modules == null)
            {
                CSUtils.CLog.Ee(_tag, $"收到....错误消息.........");
            }

            MatArt.Parse(this.initData.materials);

            // Level 1 marks a root manager (no igManage above it), and level 2 marks a nested one.
            this.initData.igManageLevel = igManage == null ? 1 : 2;
            // _SubIGame_BackCallback is passed as the end callback, so sub-game results come back
            // into this manager.
            igArrData.CreateArr(this, this.initData, m_gameParent, null, _SubIGame_BackCallback, _tag);

            // 找知识点呼吸练习时，子互动会找不到父管理器
            for (int i = 0; i < igArrData.subIGameObjArr.Length; i++)
            {
                var item = igArrData.subIGameObjArr[i];
                item.igManage = this;
            }

            needJump = NeedToJump(managerIndex, subIndex);

            iGameBtnPart.BranchSetData(this, initData.isRootListView, igArrData);
            igListView.InitData(igArrData);

            // A sibling index this high places the list view after its siblings, so it stays on
            // top of the sub-games just created under m_gameParent.
            igListView.m_root.SetSiblingIndex(32767);
            // The lambda captures needJump, managerIndex and subIndex as variables, not values. If
            // it runs after the module_index and kehou changes below, it sees the changed values.
            // A false first argument tells the caller a jump is still to come.
            _SubIGame_BranchSetData(igArrData.currGameIndex, false, (_b, _subIGame) =>
                {
                    dataInitIsEnd = true;
                    
                    var needJump1 = NeedGoToLastNodeOfLearned(managerIndex, subIndex);

                    if (needJump && needJump1)
                    {
                        this.initData.onSetDataCallback(false, _subIGame);
                    }
                    else
                    {
                        this.initData.onSetDataCallback(true, _subIGame);
                    }
                }
                ,"");

            // CheckVip runs after setup starts, so the free-time timer counts from the moment the
            // list is built.
            CheckVip(initData);
            
            // An explicit module_index overrides the saved position: the jump goes to the first
            // sub-game of that module. For example, module_index 3 gives managerIndex 3, subIndex
            // 0, and the jump is on.
            if(currInitData.module_index >= 0){
                managerIndex = currInitData.module_index;
                subIndex = 0;
                needJump = true;
            }
            if (currInitData.enterType == IGInitData.EnterType.kehou)
            {
                needJump = false;
            }
            
            if (needJump)
            {
                // Customized courses jump at once. Other courses first report ready with no game,
                // then offer a jump button, and only choice 1 performs the jump.
                if(initData.is_customization == 1){
                    GoToLastNodeOfLearned(managerIndex, subIndex);
                }
                else{
                    this.initData.onSetDataCallback(true, null);
                    iGameBtnPart.ShowJumpBtn((index) =>
                    {
                        if (index == 1)
                        {
                            GoToLastNodeOfLearned(managerIndex, subIndex);
                        }   
                    });
                }
                
            }
        }

        /// <summary>
        /// Decides whether a saved position is worth jumping to. With no saved manager index (below
        /// 0) there is none. In a non-customized course a subIndex of 0 or less is the start, so
        /// there is nothing to jump to; for example managerIndex 2 with subIndex 0 gives false. The
        /// kehou enter type never jumps, and every other enter type that passes these checks gives
        /// true.
        /// </summary>
        private bool NeedToJump(int managerIndex, int subIndex)
        {
            var needJump = true;
            
            if (managerIndex < 0)
            {
                return false;
            }
            if (subIndex <= 0 && !(initData.is_customization == 1))
            {
                return false;
            }

            if (igArrData.data.enterType == IGInitData.EnterType.normal || igArrData.data.enterType == IGInitData.EnterType.whole_song)
            {
                needJump = true;
            }
            if (igArrData.data.enterType == IGInitData.EnterType.kehou)
            {
                needJump = false;
            }
            return needJump;
        }

        // 获取目标节点，下课是否跳转到目标节点
        private bool NeedGoToLastNodeOfLearned(int managerIndex, int subIndex)
        {
            bool needJump = false;
            if (this == IGListData.gamePool.baseGame && !initData.isLevelTest)
            {
                if (managerIndex > 0 && managerIndex < IGListData.gamePool.subGamePool.Count)
                {
                    var subObj1 = IGListData.gamePool.subGamePool[managerIndex].baseGame;
                    if (subObj1.currInitData.interact_type == typeId_1001)
                    {
                        needJump = true;
                    }
                    else
                    {
                        Debug.LogError("cs__ gameBase.currInitData.interact_type != typeId_1001  !!!!!");
                    }
                }
                else if (managerIndex == 0)
                {
                    if (subIndex > 0)
                    {
                        needJump = true;
                    }
                }
            }

            return needJump;
        }
        // 直接跳转跳转
        private void GoToLastNodeOfLearned(int managerIndex, int subIndex)
        {
            if (this == IGListData.gamePool.baseGame && !initData.isLevelTest)
            {
                if (managerIndex > 0 && managerIndex < IGListData.gamePool.subGamePool.Count)
                {
                    var subObj1 = IGListData.gamePool.subGamePool[managerIndex].baseGame;
                    if (subObj1.currInitData.interact_type == typeId_1001)
                    {
                        Singleton<PanelManager>.Instance.ShowToast(2, "正在跳转到最后一次学习节点", null);
                        
                        onIsPlayEvent(false);
                        BranchSendEventToManage("tag_clickCloseListView",null);
                        BranchSendEventToManage("tag_hidePlayPauseSubBtn",null);
                        
                        SelectGame(managerIndex, true);
                        VoiceGuideManager.ClearData();
                        BranchSendEventToManage("tag_clickCloseListView",null);

                        var subObj2 = subObj1 as GSimple1001_InteractGameManage;
                        // The saved subIndex is a currInitData.index value, so the matching
                        // position in the module's pool is searched for. For example, entries with
                        // indices 5, 6 and 7 and a saved 7 give position 2. If nothing matches,
                        // the saved value is used as a position, and it is set back to 0 only when
                        // it is out of range.
                        for (int i = 0; i < IGListData.gamePool.subGamePool[managerIndex].subGamePool.Count; i++)
                        {
                            var subObj3 = IGListData.gamePool.subGamePool[managerIndex].subGamePool[i].baseGame;
                            if (subObj3.currInitData.index == subIndex)
                            {
                                subIndex = i;
                                break;
                            }
                        }

                        if (subIndex >= IGListData.gamePool.subGamePool[managerIndex].subGamePool.Count)
                        {
                            subIndex = 0;
                        }
                        // The third argument resets the start tips audio, so the selected sub-game
                        // plays its opening tips again.
                        subObj2.SelectGame(subIndex, true, true);
                        subObj2.BranchSendEventToManage("tag_clickCloseListView", null);
                        Singleton<PanelManager>.Instance.HideToast();
                    }
                    else
                    {
                        Debug.LogError("cs__ gameBase.currInitData.interact_type != typeId_1001  !!!!!");
                    }
                }
                else if (managerIndex == 0)
                {
                    if (subIndex > 0)
                    {
                        VoiceGuideManager.ClearData();
                        Singleton<PanelManager>.Instance.ShowToast(2, "正在跳转到最后一次学习节点", null);
                        
                        onIsPlayEvent(false);
                        BranchSendEventToManage("tag_hidePlayPauseSubBtn", null);
                        BranchSendEventToManage("tag_clickCloseListView",null);

                        // With managerIndex 0, the position is resolved inside pool entry 0's
                        // manager when that entry has children. Otherwise subIndex is selected
                        // directly in this manager.
                        if(IGListData.gamePool.subGamePool[managerIndex].subGamePool != null
                           && IGListData.gamePool.subGamePool[managerIndex].subGamePool.Count > 0){
                            var subObj1 = IGListData.gamePool.subGamePool[managerIndex].baseGame;
                            var subObj2 = subObj1 as GSimple1001_InteractGameManage;
                            
                            for (int i = 0; i < IGListData.gamePool.subGamePool[managerIndex].subGamePool.Count; i++)
                            {
                                var subObj3 = IGListData.gamePool.subGamePool[managerIndex].subGamePool[i].baseGame;
                                if (subObj3.currInitData.index == subIndex)
                                {
                                    subIndex = i;
                                    break;
                                }
                            }

                            if (subIndex >= IGListData.gamePool.subGamePool[managerIndex].subGamePool.Count)
                            {
                                subIndex = 0;
                            }
                            subObj2.SelectGame(subIndex, true);
                            
                            Singleton<PanelManager>.Instance.HideToast();
                            BranchSendEventToManage("tag_hidePlayPauseSubBtn", null);
                            BranchSendEventToManage("tag_clickCloseListView",null);
                            subObj2.BranchSendEventToManage("tag_clickCloseListView",null);
                        }
                        else{
                            SelectGame(subIndex, true);
                            
                            Singleton<PanelManager>.Instance.HideToast();
                            BranchSendEventToManage("tag_hidePlayPauseSubBtn", null);
                            BranchSendEventToManage("tag_clickCloseListView",null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles every play or pause request. playIndex is the requested list position, or the
        /// current one when playIndex is negative.
        /// </summary>
        protected override void _BranchSetIsPlay(bool isPlay, IGPlayData para = null, string callLog = "")
        {
            _playData = para as GSimple1001_PlayData;
            var playIndex = _playData.playIndex >= 0 ? _playData.playIndex : igArrData.currGameIndex;

            // On a customized course, a position past the last sub-game is treated as the
            // schedule's audio preview, and the manager ends at once with a zero score.
            if (initData.is_customization == 1 && playIndex >= igArrData.subIGameObjArr.Length)
            {
                // 调课表音频试听
                IGameResultData gameResultData = new IGameResultData(true, false);
                gameResultData.score = 0;
                BranchIGameEnd(gameResultData);
            }
            else
            {
                var subIGame = igArrData.subIGameObjArr[playIndex];
                var index = playIndex;
                // 如果为定制课 则取index
                if (igArrData.data.is_customization == 1)
                {
                    // On a customized course the list position is mapped through the list view to
                    // the real sub-game index, and that index is what is compared and played.
                    index = igListView.GetIndex(playIndex);
                    subIGame = igArrData.subIGameObjArr[index];
                }

                if (subIGame.currInitData.id != null)
                {
                    Singleton<LessonData>.Instance.gameId = subIGame.currInitData.id;
                }

                // Clearing tipsIsEnd makes the sub-game play its 3-2-1 start tips again.
                // _ClickViewBtn also checks these tips before it allows a toggle.
                if (_playData.isResetStartTipsAudio)
                {
                    var _gameData = subIGame.Get321Data();
                    _gameData.tipsIsEnd = false;
                }

                //各自处理在后台返回的情况
                if (para.appIsBackRun)
                {
                    var isRootPlayView = false;

                    isRootPlayView = igArrData.currGame.gameData.typeId == typeId_1001;

                    if (isRootPlayView)
                    {
                        return;
                    }

                    igListView.BranchSetIsPlay(false, false, subIGame, () => { });
                    var isVibrate = subIGame.gameData.typeId == GWait1004_TunerGame.typeId_1004;
                    isVibrate = false;
                    iGameBtnPart.BranchSetIsPlay(subIGame, false, igArrData.unlockProgress, initData.isRootListView,
                        true, initData.isEveryDaySoundCalibration, () => { }, isVibrate);
                    CSUtils.CLog.E(_tag, $"系统事件......appIsBackRun");
                }
                else
                {
                    if (igArrData.data.is_customization == 1)
                    {
                        // The sub-game is set up again when there is no current game, when the
                        // requested game is a different one, or when a start-position restart is
                        // asked for. The old game is hidden and paused first, and the new one
                        // starts playing only inside the setup callback.
                        if (igArrData.currGame == null || igArrData.currGame.currInitData.index != index ||
                            para.isStartPosPlay)
                        { 
                            if (igArrData.currGame != null)
                            {
                                igArrData.currGame.BranchSetIsShow(false);
                                igArrData.currGame.BranchSetIsPlay(false, _playData.subPlayParaDic);
                            }
                            _SubIGame_BranchSetData(playIndex, para.isStartPosPlay,
                                (_b, _subIGame) => { _SubIGame_BranchSetIsPlay(isPlay); });
                        }
                        else
                        {
                            _SubIGame_BranchSetIsPlay(isPlay);
                        }
                    }
                    else
                    {
                        if (igArrData.currGame == null || igArrData.currGame.currInitData.index != playIndex ||
                            para.isStartPosPlay)
                        {
                            if (igArrData.currGame != null)
                            {
                                igArrData.currGame.BranchSetIsShow(false);
                                igArrData.currGame.BranchSetIsPlay(false, _playData.subPlayParaDic);
                            }
                            _SubIGame_BranchSetData(playIndex, para.isStartPosPlay,
                                (_b, _subIGame) => { _SubIGame_BranchSetIsPlay(isPlay); });
                        }
                        else
                        {
                            _SubIGame_BranchSetIsPlay(isPlay);
                        }
                    }

                    // A nested manager updates its list view only when playing. The root refreshes
                    // its cards and updates the list for both play and pause.
                    if (parentMaaage != null)
                    {
                        if (isPlay)
                        {
                            igListView.BranchSetIsPlay(isPlay, false, subIGame, () => { });
                        }
                    }
                    else
                    {
                        igListView.RefreshShowTypeOfCardData();
                        igListView.BranchSetIsPlay(isPlay, false, subIGame, () => { });
                    }


                    // A nested manager asks its parent to hide the parent's other children and the
                    // parent's own button part, so only this level's controls stay visible.
                    if (parentMaaage != null)
                    {
                        parentMaaage._SetHideParentManageIGame(this);
                    }

                    // Progress is saved locally on every pause.
                    if (isPlay == false)
                    {
                        initData?.LocalSave();
                    }

                    // Only requests from the view button, including the ones forced by
                    // onIsPlayEvent, send the play state to the parent with the game involved.
                    if (para.callType == "m_viewBtn")
                    {
                        BranchSendEventToManageObj(new object[] { "tag_isPlayToParent", "isPlay", isPlay, "callGame", subIGame });
                    }
                }
            }
        }

        /// <summary>
        /// Makes the sub-game at playIndex the current one and sets it up. currGameIndex takes the
        /// list position before the null check. A missing sub-game returns without calling
        /// _onSetDataCallback, so anything that waits on it never runs.
        /// </summary>
        private void _SubIGame_BranchSetData(int playIndex, bool isStartPosPlay,
            Action<bool, InteractGameBase> _onSetDataCallback, string callLog = "")
        {
            var subIGame = igArrData.GetSubIGame(playIndex, _tag);
            
            var index = playIndex;
            // 如果为定制课 则index
            if (igArrData.data.is_customization == 1)
            {
                index = igListView.GetIndex(playIndex);
                subIGame = igArrData.GetSubIGame(index);
            }
            igArrData.currGameIndex = playIndex;
                      
            if (subIGame == null)
            {
                return;
            }

            iGameBtnPart.SubIGame_BranchSetData();

            var isEnter = subIGame.gameData.typeId == typeId_1001;
            if (isEnter)
            {
                // Two events must both happen before _onSetDataCallback runs: the child's data
                // setup finishing, and the direct call at the end of this block. If the child
                // finishes at once, the count goes 1 then 2. If it finishes later, the direct call
                // gives 1 and the child's completion gives 2.
                var successCount = 0;

                Action<bool, InteractGameBase> setSubDataCallback = (b, _subIGame) =>
                {
                    successCount++;
                    CSUtils.CLog.i(_tag, $"初始化......{successCount}");
                    if (successCount == 2)
                    {
                        _onSetDataCallback.Invoke(true, subIGame);
                    }
                };

                var sub = subIGame as GSimple1001_InteractGameManage;
                // The link is set before the child's data is set up, so the child already knows
                // its parent while setup runs.
                sub.parentMaaage = this;
                igArrData.BranchSetData(index, _playData?.subInitParaDic, setSubDataCallback, _tag);

                // A start-position play rewinds the nested manager to its first sub-game.
                if (isStartPosPlay)
                {
                    sub.initData.currIndex = 0;
                }

                // Entering a nested manager hides this manager's button part and shows the
                // child's.
                _PanelJumpAnim(this, sub, true);
                BranchSetIsShow(true);
                iGameBtnPart.SetIndexPregross(igArrData.currGameIndex, igArrData.courseDataLength,igArrData.dataLength, igArrData);

                setSubDataCallback(true, subIGame);
            }
            else
            {
                // A leaf game that is not yet passed is marked learning, and its card is
                // refreshed. The mark goes on the module's own data: a shared instance still holds
                // the data of the module it was last set up for.
                var subInitData = igArrData.data.subInitDataArr[index];
                if (subInitData.getPastState == EGetPastState.e0_noData ||
                subInitData.getPastState == EGetPastState.e2_learning)
                {
                    subInitData.getPastState = EGetPastState.e2_learning;
                    subIGame.igManage.BranchSendEventToManage("tag_refreshCardOfListView", null);
                }
                
                BranchSetIsShow(true);
                
                iGameBtnPart.SetIndexPregross(igArrData.currGameIndex, igArrData.courseDataLength, igArrData.dataLength, igArrData);

                // A leaf game gets the caller's callback directly, with no counting.
                igArrData.BranchSetData(index, _playData?.subInitParaDic, _onSetDataCallback, _tag);

                var isInParnet = false;
                // Records which pool entry owns this leaf: the entry whose base game is the leaf's
                // manager. If none matches and the leaf sits directly under the pool's base game,
                // 0 is saved. _SetData reads these values back to resume.
                for (int i = 0; i < IGListData.gamePool.subGamePool.Count; i++)
                {
                    var subItem = IGListData.gamePool.subGamePool[i];
                    var baseGame = subItem.baseGame;
                    if (subIGame.igManage == baseGame)
                    {
                        isInParnet = true;
                        IGListData.SaveLastManageIndex(IGListData.gamePool.baseGame.currInitData.id, i);
                        break;
                    }
                }

                if (!isInParnet)
                {
                    if (subIGame.igManage == IGListData.gamePool.baseGame)
                    {
                        IGListData.SaveLastManageIndex(IGListData.gamePool.baseGame.currInitData.id,
                            0);
                    }
                }

                // The saved sub index is the mapped index, not the list position.
                IGListData.SaveLastSubGameIndex(IGListData.gamePool.baseGame.currInitData.id,
                    index);
            }
        }

        /// <summary>
        /// The button part runs its own transition first, and the sub-game is played or paused only
        /// in its completion callback. The list view then follows the same rule as in
        /// _BranchSetIsPlay: a nested manager updates it only on play.
        /// </summary>
        private void _SubIGame_BranchSetIsPlay(bool isPlay, string callLog = "")
        {
            var isVibrate = igArrData.currGame.gameData.typeId == GWait1004_TunerGame.typeId_1004;
            isVibrate = false;
            iGameBtnPart.BranchSetIsPlay(igArrData.currGame, isPlay, igArrData.unlockProgress, initData.isRootListView,
                true,
                initData.isEveryDaySoundCalibration,
                () =>
                {
                    var subIGame = igArrData.BranchSetIsPlay(isPlay, _playData.subPlayParaDic, callLog);
                    var isRootPlayView = subIGame.gameData.typeId == typeId_1001;

                    if (parentMaaage != null)
                    {
                        if (isPlay)
                        {
                            igListView.BranchSetIsPlay(isPlay, false, igArrData.currGame, () => { });
                        }
                    }
                    else
                    {
                        igListView.BranchSetIsPlay(isPlay, false, igArrData.currGame, () => { });
                    }
                }, isVibrate);
        }

        /// <summary>
        /// Called on a parent by a nested child. It hides and pauses every other child that is
        /// still active, and hides the parent's button part.
        /// </summary>
        void _SetHideParentManageIGame(InteractGameBase subGame)
        {
            for (int i = 0; i < igArrData.subIGameObjArr.Length; i++)
            {
                var iGame = igArrData.subIGameObjArr[i];
                if (iGame != subGame && iGame.rootRt.gameObject.activeSelf)
                {
                    iGame.BranchSetIsShow(false);
                    iGame.BranchSetIsPlay(false);
                }
            }

            iGameBtnPart.SetIsShowRoot(false);
        }

        /// <summary>
        /// Selects a sub-game by list position. Audio is stopped whatever isPlay is, and a false
        /// isPlay does nothing more.
        /// </summary>
        public void SelectGame(int index, bool isPlay, bool isResetStartTipsAudio = false)
        {
            U3dSingleton<AudioManager>.Instance.StopMp3();
            CSUtils.CLog.E(_tag, $"SelectGame.列表选择........{index}/{igArrData.currGameIndex}/{igArrData.currIsPlay}");

            if (isPlay == false)
            {
            }
            else
            {
                var isDiffrent = igArrData.currGameIndex != index;
                iGameBtnPart.SubIGame_BranchSetData();
                // A position past the unlock progress must be granted by SetPlayPropress; a null
                // result means the selection is refused.
                if (index > igArrData.unlockProgress)
                {
                    var getPastPropress = igArrData.SetPlayPropress(index);
                    if (getPastPropress == null)
                    {
                        return;
                    }
                }

                var playData = new GSimple1001_PlayData();
                playData.playIndex = index;
                playData.isFarceCall = true;
                // isStartPosPlay makes _BranchSetIsPlay set the game up again even when it is
                // already current. The tips reset in the play data applies only when switching
                // games, but the sub-game's dictionary gets the flag as given. For example,
                // SelectGame(3, true, true) while at 3 gives false in the play data and true in
                // the dictionary.
                playData.isStartPosPlay = true;
                playData.isResetStartTipsAudio = isResetStartTipsAudio && isDiffrent;
                playData.subPlayParaDic = new Dictionary<string, object>();
                playData.subPlayParaDic["isResetStartTipsAudio"] = isResetStartTipsAudio;

                BranchSetIsPlay(isPlay, playData, $"点击选择列表..{index}..播放游戏");
            }
        }

        /// <summary>
        /// Replays a sub-game by selecting its index again with a start-position play. A null game
        /// is only logged.
        /// </summary>
        public void ResetPlayGame(InteractGameBase currGame)
        {
            if (currGame == null)
            {
                CSUtils.CLog.Ex(_tag, $"无法重新播放....currGame==null");
                return;
            }
            AudioLibRhythm.Collision(0,0, null);

            SelectGame(currGame.currInitData.index, true, false);
        }

        /// <summary>
        /// The list view updates only after data has loaded and is non-empty. The button part
        /// updates every frame, including before data arrives.
        /// </summary>
        protected override void _BranchUpdate(float deltaTime, string callLog = "")
        {
            if (igArrData.data != null && igArrData.dataLength > 0)
            {
                igListView.Update();
            }

            iGameBtnPart.IUpdate(deltaTime);
        }

        /// <summary>
        /// Removing the VIP timer stops it from firing after the learner has left this manager.
        /// </summary>
        protected override void _BranchBack(string callLog = "")
        {
            CustomizationAlertPanel.Clear();
            CustomizationAlertPanel.Hide();
            CDelay.RemoveDelay(not_vip_stay_time_key);
            igArrData.BranchBack(callLog);
        }
        
        /// <summary>
        /// Only hiding is cascaded to the children. Showing leaves them as they are, so the chosen
        /// sub-game is shown by its own setup.
        /// </summary>
        protected override void _BranchSetIsShow(bool isShow, string callLog = "")
        {
            if (!isShow)
            {
                var iGameArr = igArrData.subIGameObjArr;
                if (iGameArr != null && iGameArr.Length > 0)
                {
                    for (int i = 0; i < iGameArr.Length; i++)
                    {
                        var iGameObj = iGameArr[i];
                        if (iGameObj != null)
                        {
                            iGameObj.BranchSetIsShow(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing on the root. On a nested manager it gives the screen back to the parent:
        /// button parts and list views swap visibility, and the parent's cards are refreshed to
        /// show new progress.
        /// </summary>
        private void _ReturnParentManage()
        {
            if (parentMaaage != null)
            {
                _PanelJumpAnim(parentMaaage, this, false);
                igListView.SetIsShow(false);
                parentMaaage.igListView.SetIsShow(true);
                BranchSetIsShow(false);
                parentMaaage.igListView.RefreshShowTypeOfCardData();
            }
        }

        /// <summary>
        /// Swaps which level's button part is visible. Entering shows the child's, and leaving
        /// shows the parent's.
        /// </summary>
        void _PanelJumpAnim(GSimple1001_InteractGameManage parent, GSimple1001_InteractGameManage sub, bool isEnter)
        {
            var putrMp3 = "";
            if (isEnter)
            {
                parent.iGameBtnPart.SetIsShowRoot(false);
                sub.iGameBtnPart.SetIsShowRoot(true);
            }
            else
            {
                parent.iGameBtnPart.SetIsShowRoot(true);
                sub.iGameBtnPart.SetIsShowRoot(false);
            }

            CUrlPathUtil.PlayMp3(putrMp3, null, (a) => { });
        }

        /// <summary>
        /// Runs on the manager that should take over. It attaches the calling game to the result,
        /// pauses this manager through the base method, returns to the parent view, and ends with
        /// that result.
        /// </summary>
        private void _BackEndToParent(InteractGameBase callIGame, IGameResultData resultData)
        {
            resultData.igGame = callIGame;

            base.BranchSetIsPlay(false);
            _ReturnParentManage();
            BranchIGameEnd(resultData);
        }

        /// <summary>
        /// Receives every sub-game result. isAllEnd is true when the current game is the last, for
        /// example index 4 of 5. Local progress is saved before anything else.
        /// </summary>
        private void _SubIGame_BackCallback(IGameResultData resultData)
        {
            bool isAllEnd = igArrData.currGameIndex + 1 >= igArrData.dataLength;

            initData.LocalSave();
            resultData.igGame = igArrData.currGame;
            
            CSUtils.CLog.i(_tag,
                $"_SubIGame_ BackCallback..互动结束了...........是否播放过关动画={igArrData.currGame.currInitData.local_isFirstGetPast}");
            // Settlement path: the result is uploaded with no follow-up (needCallback false), and
            // after 1 second the settlement panel opens with restart and continue actions.
            if (resultData.isShowSettlementPanel)
            {
                resultData.isShowSettlementPanel = false;
                _SubIGameEnd(resultData, false, false);

                Action restartEvent = () => { ResetPlayGame(igArrData.currGame); };
                Action continueEvent = () =>
                {
                    // The continue action can run after the manager is gone; a null rootRt ends it
                    // there.
                    if (rootRt == null)
                    {
                        return;
                    }

                    if (igArrData.data.is_customization == 1)
                    {
                        // isAllEnd is computed again when continue is pressed, since the current
                        // index may have changed while the panel was open.
                        isAllEnd = igArrData.currGameIndex + 1 >= igArrData.dataLength;

                        if (isAllEnd)
                        {
                            _ReturnParentManage();
                            _ScoreOpenView(resultData, () => { BranchIGameEnd(resultData); });
                        }
                        else
                        {
                            // 和弦提示
                            if (igArrData.data.enterType == IGInitData.EnterType.chord)
                            {
                                // Chord courses show "index/count" progress first, for example
                                // "2/5", but only when one_chord_finish_data is longer than 10
                                // characters and parses to a non-empty node. Otherwise the flow
                                // falls through to GoNextGmae.
                                if (!string.IsNullOrEmpty(resultData.igGame.currInitData.one_chord_finish_data) 
                                    && resultData.igGame.currInitData.one_chord_finish_data.Length > 10)
                                {
                                    JSONNode dataJson = JSONNode.Parse(resultData.igGame.currInitData.one_chord_finish_data);

                                    if (dataJson != null && dataJson.Count > 0)
                                    {
                                        var progress = dataJson["index"] + "/" + dataJson["count"];
                                        var name = dataJson["name"];
                                        CustomizationAlertPanel.ShowChordProgress(progress, name, () => {
                                            _ScoreOpenView(resultData, () =>
                                            {
                                                
                                                igArrData.SetNextUnlockProgress();
                                                SelectGame(igArrData.currGameIndex + 1, true, true);    
                                            });
                                        });
                                        
                                        return;
                                    }
                                }
                                
                            }
                            GoNextGmae(resultData);
                        }
                    }
                    else
                    {
                        if (isAllEnd)
                        {
                            _ReturnParentManage();
                            _ScoreOpenView(resultData, () => { BranchIGameEnd(resultData); });
                        }
                        else
                        {
                            
                            _ScoreOpenView(resultData, () =>
                            {
                                igArrData.SetNextUnlockProgress();
                                SelectGame(igArrData.currGameIndex + 1, true, true);
                            });
                        }
                    }
                };

                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic["onRestartEvent"] = restartEvent;
                dic["onContinueEvent"] = continueEvent;
                dic["studyData"] = resultData.study_log;
                dic["score"] = resultData.score;

                dic["module_final_audio_url"] = resultData.igGame.currInitData.module_final_audio_url;

                CDelay.Delay(1.0f).onCallback = (delay) => { UIManage.Open("IGSettlementPanel", dic); };
            }
            else
            {
                // The get-past animation plays only for a passed leaf game that wants it and
                // counts toward course progress. Nested managers and other results go straight to
                // _SubIGameEnd.
                if (resultData.isGetPast && igArrData.currGame.gameData.typeId != typeId_1001 &&
                    resultData.completeIsHasGetPastAnim && resultData.igGame.isCalcCourseProgress)
                {
                    int currentIndex = igArrData.currGameIndex;

                    var index = igArrData.currGameIndex;
                    var currIndex = index + 1;
                    var dataLength = igArrData.dataLength;

                    // On customized courses, progress counts only the earlier sub-games that count
                    // toward the course. For example, flags T,F,T,T before index 4 give index 3,
                    // current 4, out of courseDataLength.
                    if (igArrData.data.is_customization == 1)
                    {
                        dataLength = igArrData.courseDataLength;

                        int tmpindex = 0;

                        for (int i = 0; i < index; i++)
                        {
                            if (igArrData.subIGameObjArr[i].isCalcCourseProgress)
                            {
                                tmpindex += 1;
                            }
                        }

                        index = tmpindex;
                        currIndex = index + 1;
                    }

                    // The root manager always shows 1 of 1.
                    if (parentMaaage == null)
                    {
                        index = 0;
                        currIndex = 1;
                        dataLength = 1;
                    }

                    iGameBtnPart.PlayGetPastAnim(resultData, index, currIndex, dataLength, data =>
                    {
                        CSUtils.CLog.E(_tag, $"当前互动管理器..结束了.......");
                        // If another game was selected during the animation, this result is
                        // dropped, so it doesn't move the new game on.
                        if (currentIndex != igArrData.currGameIndex)
                        {
                            return;
                        }

                        _SubIGameEnd(resultData, true, igArrData.currGame.currInitData.isLevelTest);
                    });
                }
                else
                {
                    _SubIGameEnd(resultData, true,igArrData.currGame.currInitData.isLevelTest);
                }
            }
        }

        /// <summary>
        /// Uploads the result and decides what comes next. Most moves happen right after the upload
        /// starts, without waiting for the server. The upload callback handles level tests, the
        /// final game, and the second-to-last case.
        /// </summary>
        private void _SubIGameEnd(IGameResultData resultData, bool needCallback = true, bool isLevelTest = false)
        {
            bool isAllEnd = igArrData.currGameIndex + 1 >= igArrData.dataLength;
            bool needLoading = false;
            if (igArrData.data.is_customization == 1)
            {
                // A customized module that was failed and has relearn modules is never the end,
                // because those modules are opened next by GoNextGmae.
                if (resultData.igGame.isFailedToLearn)
                {
                    var relearnIndexs = resultData.igGame.currInitData.relearn_index_arr;
                    if (relearnIndexs != null && relearnIndexs.Length > 0)
                    {
                        isAllEnd = false;
                    }
                }
                
                // needLoading both shows a loading toast during the upload and holds off moving on
                // until the server replies.
                needLoading = isSecondToLast(resultData);
            }

            // Only the root's final upload blocks the screen with a wait view; the callback's
            // WaitClose removes it.
            if(isAllEnd && igManage == null){
                SystemTipsUI.WaitOpen("保存数据中", EWaitType.e5_huge_swirl);
            }
            
            _UpLoadData(resultData, (b, data) =>
            {
                SystemTipsUI.WaitClose();
                if (rootRt == null)
                {
                    return;
                }

                if (igArrData.data.is_customization == 1)
                {
                    if (needCallback)
                    {
                        // A level_test_data node in the server reply turns the result into a level
                        // test, even when the caller passed false.
                        var jsonData = IGPlayer.serverReturnData;
                        CSimpleJSON.JSONNode jsonNode = null;
                        if (jsonData != null)
                        {
                            jsonNode = CSimpleJSON.JSONNode.Parse(jsonData);
                            if(jsonNode["data"]["level_test_data"] != null)
                            {
                                isLevelTest = true;
                            }
                        }
                        if (!isLevelTest)
                        {
                            if (isAllEnd)
                            {
                                // 和弦提示
                                if (igArrData.data.enterType == IGInitData.EnterType.chord
                                    && !resultData.igGame.isFailedToLearn)
                                {
                                    if (!string.IsNullOrEmpty(resultData.igGame.currInitData.one_chord_finish_data) 
                                        && resultData.igGame.currInitData.one_chord_finish_data.Length > 10)
                                    {
                                        JSONNode dataJson = JSONNode.Parse(resultData.igGame.currInitData.one_chord_finish_data);

                                        if (dataJson != null && dataJson.Count > 0)
                                        {
                                            var progress = dataJson["index"] + "/" + dataJson["count"];
                                            var name = dataJson["name"];
                                            CustomizationAlertPanel.ShowChordProgress(progress, name, () => {
                                                _ScoreOpenView(resultData, () => { BranchIGameEnd(resultData); });
                                            });
                                        }
                                    }
                                    else
                                    {
                                        _ScoreOpenView(resultData, () => { BranchIGameEnd(resultData); });
                                    }
                                    
                                    
                                }
                                else
                                {
                                    _ScoreOpenView(resultData, () => { BranchIGameEnd(resultData); });
                                }
                            }
                            else
                            {
                                // When not at the end, only the second-to-last case moves on here.
                                // All other cases have already moved on below without waiting.
                                if (needLoading)
                                {
                                    _ScoreOpenView(resultData, () =>
                                    {
                                        igArrData.SetNextUnlockProgress();
                                        SelectGame(igArrData.currGameIndex + 1, true, true);
                                    });
                                }
                            }
                        }else
                        {
                            // level_test_data stays null when the upload failed, because
                            // _UpLoadData clears serverReturnData on failure.
                            JSONNode node = null;
                            JSONNode level_test_data = null;
                            if (IGPlayer.serverReturnData != null)
                            {
                                node = JSONNode.Parse(IGPlayer.serverReturnData);
                                level_test_data = node["data"]["level_test_data"];
                            }

                            if (isAllEnd)
                            {
                                _ReturnParentManage();

                                _ScoreOpenView(resultData, () => { 
                                    BranchIGameEnd(resultData);
                                    if (node == null)
                                    {
                                        return;
                                    }
                                    LuaTable llData = U3dSingleton<LuaManager>.Instance.GetLuaEnv().NewTable();
                                    if (node["data"]["getpast_tips_audio_url"] != null)
                                    {
                                        llData.Set("mp3Url", node["data"]["getpast_tips_audio_url"].AsStr);
                                    }
                                    // The four grades are read from level_data and passed to the
                                    // Lua-side result panel, together with the optional tips
                                    // audio.
                                    llData.Set("chord_grade", level_test_data["level_data"]["chord_grade"].AsStr);
                                    llData.Set("stroke_grade", level_test_data["level_data"]["stroke_grade"].AsStr);
                                    llData.Set("resolve_grade", level_test_data["level_data"]["resolve_grade"].AsStr);
                                    llData.Set("rhythm_grade", level_test_data["level_data"]["rhythm_grade"].AsStr);
                                    Singleton<PanelManager>.Instance.ShowPanel("SongCustomizationTestResultPanel", null, llData);
                                
                                });
                            }else
                            {
                                igArrData.SetNextUnlockProgress();
                                var nextGameIndex = igArrData.currGameIndex + 1;
                                // With level test data, CalLevelTestLogic decides the next step;
                                // without it, the next game is selected.
                                if (level_test_data != null)
                                {
                                    CalLevelTestLogic(resultData, node["data"]);
                                }
                                else
                                {
                                    SelectGame(nextGameIndex, true, true);
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (needCallback)
                    {
                        if (isAllEnd)
                        {
                            _ScoreOpenView(resultData, () => { BranchIGameEnd(resultData); });
                        }
                    }
                }
            }, needLoading);

            // This block runs right after the upload has started. isLevelTest here is the caller's
            // value, unless the upload callback has already run and changed it.
            if (igArrData.data.is_customization == 1)
            {
                if (needCallback && !isLevelTest)
                {
                    if (isAllEnd)
                    {
                        _ReturnParentManage();
                    }
                    else
                    {
                        if (igArrData.data.enterType == IGInitData.EnterType.chord
                            && !resultData.igGame.isFailedToLearn)
                        {
                            if (!string.IsNullOrEmpty(resultData.igGame.currInitData.one_chord_finish_data) 
                                && resultData.igGame.currInitData.one_chord_finish_data.Length > 10)
                            {
                                JSONNode dataJson = JSONNode.Parse(resultData.igGame.currInitData.one_chord_finish_data);

                                if (dataJson != null && dataJson.Count > 0)
                                {
                                    var progress = dataJson["index"] + "/" + dataJson["count"];
                                    var name = dataJson["name"];
                                    CustomizationAlertPanel.ShowChordProgress(progress, name, () => {
                                        if(isSecondToLast(resultData))
                                        {
                                            return;   
                                        }
                                        _ScoreOpenView(resultData, () =>
                                        {
                                            igArrData.SetNextUnlockProgress();
                                            SelectGame(igArrData.currGameIndex + 1, true, true);
                                        });
                                    });
                                    
                                    return;
                                }
                            }
                            
                        }
                        
                        // The second-to-last case returns here and lets the upload callback move
                        // on after the server replies.
                        if(isSecondToLast(resultData))
                        {
                            return;   
                        }
                        
                        GoNextGmae(resultData);
                        
                    }
                }
            }
            else
            {
                if (needCallback)
                {
                    if (isAllEnd)
                    {
                        _ReturnParentManage();
                    }
                    else
                    {
                        _ScoreOpenView(resultData, () =>
                        {
                            igArrData.SetNextUnlockProgress();
                            SelectGame(igArrData.currGameIndex + 1, true, true);
                        });
                    }
                }
            }
        }
        
        /// <summary>
        /// Moves on after the score view. A failed module with relearn indices reveals those
        /// modules, marks them for a data refresh, hides the failed one, refreshes the list, and
        /// starts at the first relearn module. Otherwise it unlocks and selects the next position.
        /// </summary>
        private void GoNextGmae(IGameResultData resultData)
        {
            _ScoreOpenView(resultData, () =>
            {
                if (resultData.igGame.isFailedToLearn)
                {
                    resultData.igGame.isFailedToLearn = false;
                    var relearnIndexs = resultData.igGame.currInitData.relearn_index_arr;
                    if (relearnIndexs != null && relearnIndexs.Length > 0)
                    {
                        var firstIndex = relearnIndexs[0];
                        for (int i = 0; i < relearnIndexs.Length; i++)
                        {
                            var index = relearnIndexs[i];
                            igArrData.subIGameObjArr[index].currInitData.is_hide = 0;
                            igArrData.subIGameObjArr[index].currInitData.needRefreshData = true;
                            igArrData.data.moduleArr[index]["is_hide"] = 0;
                        }

                        var lastIndex = resultData.igGame.currInitData.index;
                        igArrData.subIGameObjArr[lastIndex].currInitData.is_hide = 1;
                        igArrData.data.moduleArr[lastIndex]["is_hide"] = 1;
                        
                        resultData.igGame.currInitData.is_hide = 1;
                        Singleton<CEventManager>.Instance.Send("RefreshIGListViewData");
                        // The unlock progress advances by the number of relearn modules minus one.
                        // For example, 3 relearn modules give 2.
                        igArrData.SetNextUnlockProgress(relearnIndexs.Length - 1);
                        SelectGame(firstIndex, true, true);
                    }
                    else
                    {
                        igArrData.SetNextUnlockProgress();
                        SelectGame(igArrData.currGameIndex + 1, true, true);
                    }
                }
                else
                {
                    igArrData.SetNextUnlockProgress();
                    SelectGame(igArrData.currGameIndex + 1, true, true);
                }
                
            });
        }

        /// <summary>
        /// Acts on the server's level test verdict. Type 1 marks the result as not passed, pauses,
        /// and closes both levels' lists before offering the jump panel. Type 2 jumps to the module
        /// index given in skip. Type 3 shows the grades and ends.
        /// </summary>
        private void CalLevelTestLogic(IGameResultData resultData,JSONNode data)
        {
            var level_test_data = data["level_test_data"];
            var skip = (int)level_test_data["skip"];
            var type = (int)level_test_data["type"];
            //e1_pass=1,    e2_skip=2,    e3_nopass=3
            //如果是试听结果是 e0_refuse=0,    e1_accept=1,    e2_refuse=2，同样是2
            if (type == 1)
            {
                resultData.SetGetPast(false);
                onIsPlayEvent(false);
                BranchSendEventToManage("tag_hidePlayPauseSubBtn", null);
                BranchSendEventToManage("tag_clickCloseListView", null);
                resultData.igGame.BranchSendEventToManage("tag_clickCloseListView", null);
                resultData.igGame.BranchSendEventToManage("tag_hidePlayPauseSubBtn", null);
                Action onRefuseUseEvent = null;
                // The refuse action, which opens the search page, is offered only when
                // show_pop_type is not 1; with 1 it stays null.
                if (level_test_data["show_pop_type"].AsInt != 1)
                {
                    onRefuseUseEvent = () =>
                    {
                        BranchIGameEnd(resultData);
                        // 跳转到搜索页
                        Singleton<PanelManager>.Instance.PopPanel("SongCustomizationTestResultPanel");
                        Singleton<PanelManager>.Instance.ShowPanel("SongCustomizationSearchPanel", null, null);
                    };
                }
                CustomizationAlertPanel.ShowJumpPanel(1, (v) =>
                {
                    BranchIGameEnd(resultData);
                    // Accepting sends the event that opens the AI panel. Declining only pops the
                    // test result panel.
                    if (v)
                    {
                        Singleton<CEventManager>.Instance.Send(AIEventType.e5_open_ai_panel.ToString(),"RequiredCourse","");
                    }else
                    {
                        Singleton<PanelManager>.Instance.PopPanel("SongCustomizationTestResultPanel");
                    }
                }, onRefuseUseEvent);
            }else if(type == 2)
            {
                SelectGame(skip, true, true);
            }else if(type == 3)
            {
                LuaTable llData = U3dSingleton<LuaManager>.Instance.GetLuaEnv().NewTable();
                if (data["getpast_tips_audio_url"] != null)
                {
                    llData.Set("mp3Url", data["getpast_tips_audio_url"].AsStr);
                }
                llData.Set("chord_grade", level_test_data["level_data"]["chord_grade"].AsStr);
                llData.Set("stroke_grade", level_test_data["level_data"]["stroke_grade"].AsStr);
                llData.Set("resolve_grade", level_test_data["level_data"]["resolve_grade"].AsStr);
                llData.Set("rhythm_grade", level_test_data["level_data"]["rhythm_grade"].AsStr);
                Singleton<PanelManager>.Instance.ShowPanel("SongCustomizationTestResultPanel", null, llData);
                BranchIGameEnd(resultData);
            }
        }

        /// <summary>
        /// True only on customized, non-normal, non-whole-song courses outside level tests, when
        /// the game just ended is the last one before the course's final pool entry. For example,
        /// with a pool count of 4, the last sub-game of the manager at index 2 qualifies.
        /// </summary>
        private bool isSecondToLast(IGameResultData resultData)
        {
            bool needJump = false;
            if (igArrData.data.is_customization != 1)
            {
                return needJump;
            }
            
            if(igArrData.data.enterType == IGInitData.EnterType.normal || igArrData.data.enterType == IGInitData.EnterType.whole_song)
            {
                return needJump;
            }
            
            if (!igArrData.data.isLevelTest)
            {
                if (igArrData.igMange.igManage != null)
                {
                    if (igArrData.currGameIndex == igArrData.subIGameObjArr.Length - 1)
                    {
                        if (igArrData.igMange.igManage == IGListData.gamePool.baseGame &&
                            igArrData.igMange.initData.index + 1 == IGListData.gamePool.subGamePool.Count - 1)
                        {
                            //末尾一节不跳
                            needJump = true;
                        }
                    }
                }
                else
                {
                    // At the root, a leaf game qualifies when currGameIndex + 1 equals the pool
                    // count minus 1. For example, with a count of 6, that is index 4.
                    var subObj1 = resultData.igGame;
                    if (subObj1.gameData.typeId != typeId_1001)
                    {
                        if (igArrData.igMange == IGListData.gamePool.baseGame &&
                            igArrData.currGameIndex+1 == IGListData.gamePool.subGamePool.Count - 1)
                        {
                            //末尾一节不跳
                            needJump = true;
                        }
                    }
                }
            }
            return needJump;
        }
        /// <summary>
        /// In test UI mode with a study log, the uploaded scoring data is shown, cut to 3000
        /// characters, and callback runs only when its button is pressed. Otherwise callback runs
        /// at once.
        /// </summary>
        private void _ScoreOpenView(IGameResultData resultData, Action callback)
        {
            if (AppConfig.isShowTestUI && !string.IsNullOrEmpty(resultData.study_log))
            {
                var sbder = new System.Text.StringBuilder();
                sbder.Append("study_log =\n");
                sbder.Append(resultData.study_log);
                sbder.Append("\n");
                
                
                foreach (var item in resultData.paraDataDic)
                {
                    sbder.Append($"{item.Key} =\n");
                    sbder.Append($"{item.Value?.ToString()}\n");
                }

                var outStr = sbder.ToString();
                if (outStr.Length > 3000)
                {
                    outStr = outStr.Substring(0, 3000);
                }
                SystemTipsUI.TipsView("上传的评分数据", outStr, "下一个互动", () => { callback(); });
                return;
            }

            callback();
        }

        /// <summary>
        /// Posts one finished module to student/complete_module. A nested manager uploads nothing
        /// and reports success at once.
        /// </summary>
        private void _UpLoadData(IGameResultData resultData, Action<bool, IGameResultData> callback = null, bool needLoading = false)
        {
            var iGame = resultData.igGame;
            var isGetPast = resultData.isGetPast;

            var baseUrl = CommParameterAdapter.getAPIBaseUrlV4();

            if (iGame.gameData.typeId == typeId_1001)
            {
                CSUtils.CLog.E(_tag,
                    $"上传课程数据.管理器.无法上传.....{iGame.currInitData.index}.....name={iGame.currInitData.name}....上传ID={iGame.currInitData.id}");
                callback?.Invoke(true, resultData);
                return;
            }

            CSUtils.CLog.E(_tag,
                $"上传课程数据.......{iGame.currInitData.index}.....name={iGame.currInitData.name}....上传ID={iGame.currInitData.id}...学习时长={iGame.study_duration}");
            var paraDataDic = new Dictionary<string, string>();
            // These fixed fields are set after the result's own parameters are copied in, so they
            // override any entries with the same keys.
            paraDataDic["instrument_type"] = Singleton<ApplicationData>.Instance.instrumentTypeInt.ToString();

            if (resultData.paraDataDic != null)
            {
                FieldGet_Dictionary.CopyTo(resultData.paraDataDic, paraDataDic);
            }

            InteractGameBase m_igMange = null;
            InteractGameBase m_subIGame = null;

            // A leaf under the root sends lesson_id and module_id. A leaf under a nested manager
            // sends the root as lesson, the nested manager as module, and itself as sub_module.
            if (iGame.igManage.igManage == null)
            {
                m_igMange = iGame.igManage;
                paraDataDic["lesson_id"] = m_igMange.currInitData.id;
                paraDataDic["module_id"] = iGame.currInitData.id;
            }
            else
            {
                m_igMange = iGame.igManage.igManage;
                m_subIGame = iGame.igManage;

                paraDataDic["lesson_id"] = m_igMange.currInitData.id;
                paraDataDic["module_id"] = m_subIGame.currInitData.id;
                paraDataDic["sub_module_id"] = iGame.currInitData.id;
            }
            
            if (igArrData.data.is_customization == 1)
            {
                paraDataDic["score_id"] = m_igMange.currInitData.score_id;
                paraDataDic["score_lesson_id"] = m_igMange.currInitData.score_lesson_id;
            }

            if (resultData.igGame.isFailedToLearn)
            {
                paraDataDic["is_click_notyet"] = "1";
            }
            
            // completed is "1" for passed and "2" otherwise. Mathf.RoundToInt turns a study
            // duration of, for example, 37.6 seconds into "38".
            paraDataDic["completed"] = isGetPast ? "1" : "2";
            paraDataDic["study_duration"] = Mathf.RoundToInt(iGame.study_duration).ToString()??"";
            paraDataDic["score"] = resultData.score.ToString()??"";
            paraDataDic["back_count"] = resultData.back_count.ToString()??"";
            paraDataDic["study_log"] = resultData.study_log;

            if (needLoading)
            {
                Singleton<PanelManager>.Instance.ShowToast(2, "加载中...");
            }

            // The request is flagged to upload again on failure. The response text is stored in
            // IGPlayer.serverReturnData, and _SubIGameEnd reads it afterwards; a failure clears
            // it.
            APIRequest.Create("").SetFailReUpload(true).Send(HTTPMethods.Post, baseUrl + "student/complete_module", paraDataDic,
                (request, success, text) =>
                {
                    Singleton<PanelManager>.Instance.HideToast();
                    if (!success)
                    {
                        SystemTipsUI.Toast($"提交数据失败...{igArrData.currGameIndex}", EToastType.e0_def);
                        IGPlayer.serverReturnData = null;
                        callback?.Invoke(success, resultData);
                    }
                    else
                    {
                        CSUtils.CLog.i(_tag,
                            $"提交数据结束...{igArrData.currGameIndex}..{iGame.currInitData.name}..isGetPast={isGetPast}");
                        IGPlayer.serverReturnData = text;
                        CSimpleJSON.JSONNode jsonNode = CSimpleJSON.JSON.Parse(text);
                        if (iGame != null)
                        {
                            // On a customized course the server can return added modules. The
                            // first one is unhidden and replaces the last module slot in the top
                            // manager's modules array, in its last sub-game and in moduleArr, and
                            // then the list view is told to refresh.
                            if (igArrData.data.is_customization == 1 && jsonNode["data"]["add_modules"] != null)
                            {
                                CSimpleJSON.JSONNode jNode2 = jsonNode["data"]["add_modules"];
                                if (jNode2.Count > 0)
                                {
                                    CSimpleJSON.JSONNode jNode3 = jNode2[0];
                                    jNode3["is_hide"] = 0;

                                    CSimpleJSON.JSONArray jsonArray;
                                    IGListData listData;

                                    if (iGame.igManage.igManage != null)
                                    {
                                        jsonArray = iGame.igManage.igManage.currInitData.initJsonNode["modules"]
                                            .AsArray;
                                        listData = ((GSimple1001_InteractGameManage)iGame.igManage.igManage).igArrData;
                                    }
                                    else
                                    {
                                        jsonArray = iGame.igManage.currInitData.initJsonNode["modules"].AsArray;
                                        listData = ((GSimple1001_InteractGameManage)iGame.igManage).igArrData;
                                    }

                                    jsonArray[jsonArray.Count - 1] = jNode3;
                                    listData.subIGameObjArr.Last().currInitData.is_hide = 0;
                                    listData.subIGameObjArr.Last().currInitData.needRefreshData = true;
                                    listData.subIGameObjArr.Last().currInitData.initJsonNode = jNode3;
                                    listData.data.moduleArr[listData.data.moduleArr.Count - 1] = jNode3;
                                    Singleton<CEventManager>.Instance.Send("RefreshIGListViewData");
                                }
                            }
                        }
                        // callback runs before the recorder receives its upload token and key, so
                        // work done in callback comes first.
                        callback?.Invoke(success, resultData);
                        if (iGame != null)
                        {
                            var audioRecognize = iGame as IAudioRecognize;
                            if (audioRecognize != null && audioRecognize.IsAudioRecorder())
                            {
                                U3dSingleton<AudioRecorderUtils>.Instance.SetUploadInfo(
                                    (string)CSimpleJSON.JSON.Parse(text)["data"]["qiniu_token"],
                                    (string)CSimpleJSON.JSON.Parse(text)["data"]["qiniu_key"]);
                            }
                        }
                    }
                });
        }

        /// <summary>
        /// Passes events sent by sub-games to the button part and the list view, and always returns
        /// null.
        /// </summary>
        public Dictionary<string, object> SendEventToManage(string eventName,
            Dictionary<string, object> paraDic)
        {
            iGameBtnPart.ReceiveEvent(eventName, paraDic);
            igListView.ReceiveEvent(eventName, paraDic);
            return null;
        }
    }
}
