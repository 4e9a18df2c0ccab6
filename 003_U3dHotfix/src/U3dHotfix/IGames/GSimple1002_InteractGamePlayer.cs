/*
 * Hosts one sub interactive game inside a wrapper that adds the shared control bar (play/pause,
 * skip, back, reset). Both CreateIGame overloads create the wrapper with type id 1002, give it a
 * GSimple1002_InitData through BranchSetData, and then either start playback or only show it.
 * _BranchInitUI has to run before _BranchSetData, because _BranchSetData creates the live sub-game
 * under m_gameParent and configures iGameBtnPart. A play request goes to the button part, which
 * forwards the play state to the sub-game only when its start sequence finishes. The wrapper ends
 * through its own buttons or the sub-game's end callback, and either way destroys its root and
 * reports the result upward.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UI00;
using U3dUtils;
using CSUtils;
using CSXLua;
using UnityEngine.Events;
using CSUtils.WeProtoCore;
using BestHTTP.Extensions;
using CSimpleJSON;

namespace U3dHotfix.IGames
{
    /// <summary>
    /// Implementing IGManage lets the sub-game send events to SendEventToManage, which hands them
    /// to the button part.
    /// </summary>
    public class GSimple1002_InteractGamePlayer : InteractGameBase, IGManage
    {
        public const string _tag = "GSimple1002_InteractGamePlayer";
        public const int typeId_1002 = 1002;
        /// <summary>
        /// 音乐播放器
        /// </summary>
        /// <param name="parent">对应 iGameData.parentGameParent</param>
        public static InteractGameBase CreateIGame(Dictionary<string, object> paraDic, Transform parent, JSONNode subIGJsonNode,
            Dictionary<string, object> subIGParaDic,
            Action<IGameResultData> onIGameEndCallback, string callLog = "")
        {
            if (parent == null)
            {
                parent = UIBase.uiLayer3_ui;
            }
            var para =new GSimple1002_InitData();
            // Fills the wrapper's init data, including sub_typeId, from paraDic; sub_typeId then
            // selects the sub-game type in the registry below.
            FieldGet_DictionarySO.CopyToWeProto(paraDic, para);

            var iGames = InteractGameBase.Create(typeId_1002, parent, null, onIGameEndCallback);

            // The dictionary indexer throws KeyNotFoundException when sub_typeId is not
            // registered. The instance made on the next line is used here only to get a correctly
            // typed init data object; the live sub-game is created later in _BranchSetData.
            var info = GameTypeList.gameType_gameInfoDic[para.sub_typeId];
            var newIGame = info.onGetNewInteractObj();
            var newIGInitData = newIGame.GetNewInitData();
            // Sub-game settings are copied from the JSON node first and from subIGParaDic after
            // it.
            JSON.CopyToWeProto(subIGJsonNode, newIGInitData);
            FieldGet_DictionarySO.CopyToWeProto(subIGParaDic, newIGInitData);


            CLog.E(_tag, string.Format("子互动数据......{0}...\n{1}", newIGInitData, subIGJsonNode));
            bool isMidi321 = newIGInitData.interact_type == GSimple1001_InteractGameManage.typeId_1001;

            // The sub init data travels inside the wrapper's init data, and _BranchSetData reads
            // it back to configure the sub-game.
            para.sub_initData = newIGInitData;

            CLog.E(_tag, string.Format("当前互动数据......{0}", para));

            iGames.BranchSetData(para, callLog);
            // initEnd_subIGIsPlay chooses between starting at once and only showing the wrapper
            // until the play button is pressed.
            if (para.initEnd_subIGIsPlay)
            {//自动播放
                iGames.BranchSetIsPlay(true, (IGPlayData)null, "");
            }
            else//显示隐藏
            {
                iGames.BranchSetIsShow(true);
            }
            return iGames;
        }

        /// <summary>
        /// 音乐播放器
        /// </summary>
        /// <param name="parent">对应 iGameData.parentGameParent</param>
        public static InteractGameBase CreateIGame(Transform parent, IGInitData para,
            Action<IGameResultData> onIGameEndCallback, string callLog = "")
        {
            var iGames = InteractGameBase.Create(typeId_1002, parent, null, onIGameEndCallback);

            // Callers must pass a GSimple1002_InitData, because with any other type the cast gives
            // null and reading initEnd_subIGIsPlay throws.
            var initData = para as GSimple1002_InitData;
            
            iGames.BranchSetData(initData, callLog);
            if (initData.initEnd_subIGIsPlay)
            {//自动播放
                iGames.BranchSetIsPlay(true, (IGPlayData)null, "");
            }
            else//显示隐藏
            {
                iGames.BranchSetIsShow(true);
            }
            return iGames;
        }

        public override IGInitData GetNewInitData()
        {
            return new GSimple1002_InitData();
        }
        public override IGPlayData GetNewPlayData()
        {
            return null;
        }
        protected override float __updataInternalTime
        {
            get
            {
                return 0f;
            }
        }

        /// <summary>
        /// Finds moveRoot and GameParent in the prefab, creates the button part, and wires each
        /// button. GameParent is both the sub-game's parent and a clickable area.
        /// </summary>
        protected override void _BranchInitUI(string callLog = "")
        {
            moveRoot = UITools.GetControl<RectTransform>(root, "moveRoot");
            m_gameParent = UITools.GetControl<RectTransform>(moveRoot, "GameParent");
            m_gameParentBtn = UITools.GetControl<Button>(moveRoot, "GameParent");
            iGameBtnPart = PartIGameBtn.GetObj(moveRoot);
            // A sorting order of 4 on the button part's Canvas sets its draw order relative to
            // other canvases.
            iGameBtnPart.rootRt.GetComponent<Canvas>().sortingOrder = 4;
            m_gameParentBtn.onClick.AddListener(() => {
                // _initData is assigned later in _BranchSetData, so this check reads whatever init
                // data is current at click time.
                if (_initData.parentBtnIsCanClick)
                {
                    _ClickViewBtn(false);
                }
            });
            iGameBtnPart.SetViewBtn_onClickAddListener(() => {
                _ClickViewBtn(false);
            });
            iGameBtnPart.SetPlayBtn_onClickAddListener(() => {
                _ClickViewBtn(true);
            });

            // Skip and Back act the same way: each ends the wrapper with isGetPast false and is
            // ignored while isJumpAniming is true.
            iGameBtnPart.SetSkipBtn_onClickAddListener(()=>{
                if (isJumpAniming)
                {
                    return;
                }
                _ClickEnd(false);
            });
            iGameBtnPart.SetBackBtn_onClickAddListener(() => {
                if (isJumpAniming)
                {
                    return;
                }
                _ClickEnd(false);
            });
            iGameBtnPart.SetResetBtn_onClickAddListener(() => {
                if (isJumpAniming)
                {
                    return;
                }
                subIGame.BranchResetData();
            });

            iGameBtnPart.m_errorPassClassBtn.gameObject.SetActive(false);
            iGameBtnPart.m_correctPassClassBtn.gameObject.SetActive(false);
        }

        /// <summary>
        /// Toggles between playing and paused based on currIsPlay, whichever button calls it.
        /// </summary>
        void _ClickViewBtn(bool isPlay)
        {
            if (isJumpAniming)
            {
                return;
            }

            BranchSetIsPlay(!currIsPlay);
        }
        


        RectTransform m_gameParent;
        RectTransform moveRoot;
        Button m_gameParentBtn;
        PartIGameBtn iGameBtnPart;
        bool isJumpAniming = false;

        InteractGameBase subIGame;
        GSimple1002_InitData _initData;

        GSimple1002_PlayData _playData;
        protected override void _BranchSetData(IGInitData para, string callLog = "")
        {
            _initData = para as GSimple1002_InitData;

            // The live sub-game is created under m_gameParent with this wrapper's end handler, so
            // its completion also tears down the wrapper. Setting igManage routes its
            // SendEventToManage calls here.
            subIGame = Create(_initData.sub_typeId, m_gameParent, null, _onIGameEndCallback);


            subIGame.igManage = this;
            subIGame.BranchSetData(_initData.sub_initData, callLog);

            // Starts the button part in a paused state, with progress fixed at 1 of 1.
            iGameBtnPart.BranchSetIsPlay(subIGame, false, 1, false, false, false, null, _initData.isShowBackCloseBtn, callLog);
            iGameBtnPart.SetIndexPregross(1, 1, 1);
            iGameBtnPart.m_playPauseBox.gameObject.SetActive(_initData.isShowPlayPauseBtn);
            // Asks the native side for recording permission as soon as data is set.
            NativeBridgeHelper.getRecordPermisson();
        }

        protected override void _BranchSetIsPlay(bool isPlay, IGPlayData para, string callLog = "")
        {
            _playData = para as GSimple1002_PlayData;

            // While the app runs in the background, a play change does nothing.
            if (para.appIsBackRun)
            {

            }
            else
            {
                var ____paraDic = new Dictionary<string, object>();

                // Before each play change, the sub-game's countdown flag and its start tip text
                // and audio are cleared, so none of them stays configured on it.
                subIGame.currInitData.isHasCountDown = false;
                subIGame.currInitData.tipsText_start = null;
                subIGame.currInitData.tipsMp3Url_start = null;
                // The lambda runs when the button part finishes its start sequence. Only then does
                // the sub-game receive the play state, with an empty parameter dictionary, and
                // progress is reset to 1 of 1.
                iGameBtnPart.BranchSetIsPlay(subIGame, isPlay, 10, false, false, false, () => 
                            {
                                subIGame.BranchSetIsPlay(isPlay, ____paraDic, callLog);
                                iGameBtnPart.SetIndexPregross(1, 1, 1);
                            }, _initData.isShowBackCloseBtn, callLog);
            }
        }


        protected override void _BranchUpdate(float deltaTime, string callLog = "")
        {
            iGameBtnPart.IUpdate(deltaTime);

            // Pressing 7 opens the settlement panel with restart and continue actions whose bodies
            // are empty.
            if (Input.GetKeyDown(KeyCode.Alpha7))
            {
                Action aa = () => 
                {
                };
                Action bb = () => 
                {
                };
                var paraDic = new Dictionary<string, object>();
                paraDic["onRestartEvent"] = aa;
                paraDic["onContinueEvent"] = bb;
                UIManage.Open("IGSettlementPanel", paraDic);
            }
            // Escape ends the wrapper the same way as Skip and Back.
            if (Input.GetKey(KeyCode.Escape))
            {
                _ClickEnd(false);
            }
        }
        protected override void _BranchBack(string callLog = "")
        {
            subIGame.BranchBack(callLog);
        }

        protected override void _BranchSetIsShow(bool isShow, string callLog = "")
        {
        }

        /// <summary>
        /// Pauses first, then destroys the root and reports a result built from true and isGetPast.
        /// </summary>
        public void _ClickEnd(bool isGetPast)
        {
            BranchSetIsPlay(false);
            IGameResultData resultData =
                new IGameResultData(true, isGetPast);
            CObject.Destroy(rootRt.gameObject, 0f);
            BranchIGameEnd(resultData);
        }

        /// <summary>
        /// Runs when the sub-game ends; its result is passed upward unchanged after the wrapper
        /// root is destroyed.
        /// </summary>
        private void _onIGameEndCallback(IGameResultData resultData)
        {
            CObject.Destroy(rootRt.gameObject, 0f);
            BranchIGameEnd(resultData);
        }

        /// <summary>
        /// Events from the sub-game go only to the button part, and the wrapper never returns a
        /// reply.
        /// </summary>
        public Dictionary<string, object> SendEventToManage(string eventName, Dictionary<string, object> paraDic)
        {
            iGameBtnPart.ReceiveEvent(eventName, paraDic);
            return null;
        }
    }
}
