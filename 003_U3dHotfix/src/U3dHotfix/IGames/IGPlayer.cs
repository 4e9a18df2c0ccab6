/*
 * Runs a course as a full-screen UI window. OpenIVPlayer fetches the course JSON and opens a new
 * window with it. _Open resets a clone of the data and waits for its download, and then OpenIG
 * builds the root type-1001 game manager and hands it the data. The session ends in Back, reached
 * through the manager or the Escape key, which restores the main scene and screen sleep, replaces
 * the shared game pool and reports completion plus serverReturnData. Instance and serverReturnData
 * are static, so only one session's values are held at a time.
 */
using CSimpleJSON;
using CSUtils;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace U3dHotfix.IGames
{
    /// <summary>
    /// 逻辑方法调用,入口类, 互动游戏公共
    /// </summary>
    public class IGPlayer : UI00.UIBase
    {
        public const string ctag = "IGPlayer";
        protected override string _GetUIPrefabPath()
        {
            return "MusicInteract/Games/Common/Prefabs/IGPlayer.prefab";
        }
        protected override Transform _GetUIParent()
        {
            return UI00.UIBase.uiLayer3_ui;
        }
        private InteractGameBase iGameManage;
        public static string serverReturnData;
        protected override float __updataInternalTime => 0;
        public static IGPlayer NewIGPlayer()
        {
            return new IGPlayer();
        }
        /// <summary>
        /// 格式化课程数据后返回
        /// </summary>
        /// <param name="courseUrl"></param>
        /// <param name="onBackEvent">isPlayOver是否播放完成</param>
        public static void OpenIVPlayer(string courseUrl = null, Action<bool, string> onBackEvent = null)
        {
            if (string.IsNullOrEmpty(courseUrl))
            {
                courseUrl = U3dUtils.U3dFile.localTestServerDir + "/IGPlayer/IVPlayer_courceData.json";
            }
            // On failure only a tip is shown and onBackEvent is never invoked, so callers get no
            // callback in that case.
            ILComm.HttpReqDev.ReqCourseUrl(courseUrl, (bool isSuccess, JSONNode jsonNode) =>
            {
                if (isSuccess)
                {
                    IGPlayer iVPlayer = new IGPlayer();
                    iVPlayer.OpenObj("jsonNode", jsonNode, "onBackEvent", onBackEvent);
                }
                else
                {
                    U3dUtils.SystemTipsUI.TipsView("课程数据下载失败", null);
                }
            });
        }
        public bool isElectricGuitar;//是否是电吉他
        public bool isKehou;//是否是课后模式

        protected override void _Init()
        {
            Instance = this;
            AudioLib.initAudioProcess();
            // Kept awake for the whole session; Back sets it back to the system setting.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            if (AppConfig.isShowTestUI)
            {
                PlayerPrefs.DeleteKey("tag_SingleToneWaitTuner");
            }
            // Cleared on each init so Back never reports a value left over from an earlier window.
            serverReturnData = null;
        }
        private Action<bool, string> onBackEvent;
        protected override void _Open(Dictionary<string, object> _paraDic)
        {
            JSONNode jsonNode = FieldGet_DictionarySO.GetObj<JSONNode>(_paraDic, "jsonNode", null);
            this.onBackEvent = FieldGet_DictionarySO.GetObj<Action<bool, string>>(_paraDic, "onBackEvent", null);
            string course_id = FieldGet_DictionarySO.GetStr(_paraDic, "course_id", "");
            // The cast to object tests for a real null reference, bypassing JSONNode's own
            // equality operator. The same key may instead carry a JSON string, which is parsed and
            // flagged as a level test under data.
            if ((object)jsonNode == null)
            {
                string jsonNode_str = FieldGet_DictionarySO.GetObj<string>(_paraDic, "jsonNode", null);
                if (!string.IsNullOrEmpty(jsonNode_str))
                {
                    jsonNode = JSONNode.Parse(jsonNode_str);
                    jsonNode["data"]["isLevelTest"] = true;
                }
            }
            JSONNode data0 = JSON.Clone(jsonNode);
            data0 = CourseDataReset.JsonReset(data0);
            // True if either the app's instrument is electric guitar or the course data has
            // isElectricGuitar equal to 1.
            isElectricGuitar = Singleton<ApplicationData>.Instance.instrumentType == InstrumentType.Electric_Guitar
                || data0["isElectricGuitar"].AsInt == 1;
            // OpenIG runs only when the download reports success; otherwise iGameManage stays
            // unset and the window stays open.
            ILComm.HttpReqDev.JsonParseDownload(data0, course_id, (bool b, JSONNode node) =>
            {
                if (b)
                {
                    OpenIG(data0);
                }
            });

        }
        private void OpenIG(JSONNode jsonNode)
        {
            U3dNoSingleton<MainUIScene>.Instance.gameObject.SetActive(false);
            iGameManage = InteractGameBase.Create(GSimple1001_InteractGameManage.typeId_1001, m_rootRt, paraDic, Back);
            // Stored in paraDic before BranchSetData so the data pass can reach it; the lambda
            // reads iGameManage when called, not when created.
            Action<bool, InteractGameBase> onSetDataCallback = (bool bb, InteractGameBase _iGame) =>
                                      {
                                          iGameManage.BranchSetIsPlay(bb);
                                      };
            paraDic[IGParaName.tag_onSetDataCallback] = onSetDataCallback;
            JSONNode data0 = jsonNode;
            // Course data may be wrapped in a data object; the inner object is used if present.
            if (data0.ContainsKey("data"))
            {
                data0 = data0["data"];
            }
            data0["isRootListView"] = true;
            IGListData.gamePool.baseGame = iGameManage;
            // isKehou has to be set before the download finishes to affect the enter type.
            if (isKehou)
            {
                data0["enterType"] = "kehou";
            }
            iGameManage.BranchSetData(data0, paraDic);


        }
        protected override void _Update(float deltaTime)
        {
            // Escape ends the session as neither complete nor passed.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                IGameResultData resultData = new IGameResultData(false, false);
                Back(resultData);
            }
        }
        public void Back(IGameResultData resultData)
        {
            U3dNoSingleton<MainUIScene>.Instance.gameObject.SetActive(true);
            SetDestroy();
            CLog.E(ctag, string.Format("服务器返回上传数据....{0}....{1}.....{2}......{3}", resultData.GetHashCode(), resultData.isPlayComplete, resultData.isGetPast, serverReturnData));
            U3dSingleton<AudioManager>.Instance.StopMp3();
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            IGListData.gamePool = new IGListData.GamePool();
            // The callback runs last, after the window is destroyed, audio stopped and the game
            // pool replaced.
            if (onBackEvent != null)
            {
                onBackEvent(resultData.isPlayComplete, serverReturnData);
            }
        }
        protected override void _SetDestroy()
        {
            // Releases the MIDI player, score parser and audio process; freeAudioProcess pairs
            // with initAudioProcess in _Init.
            com.jaltavex.Midi.MidiPlayer.stop();
            com.jaltavex.Midi.MidiPlayer.free();
            com.jaltavex.BGT.BGTParse.bgt_free();
            AudioLib.freeAudioProcess();
            Instance = null;
        }
        public static IGPlayer Instance;
    }
}
