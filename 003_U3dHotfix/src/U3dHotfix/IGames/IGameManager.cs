/*
 * Holds the runtime list of interactive games for one course manager, along with per-user
 * progress. CreateArr must run first: it parses each module of a GSimple1001_InitData and builds
 * its init data. It then creates or reuses a game through _Create, records it by index, instance
 * id and type, and links the new games into the static gamePool tree under the owning manager.
 * BranchSetData, GetSubIGame and BranchSetIsPlay later resolve an index to a game via
 * SetPlayPropress, switch currGame, and push course-wide settings into the child's init data.
 * Static helpers keep last-played indices in PlayerPrefs for each course id and user.
 */
using System;
using System.Collections.Generic;
using CSimpleJSON;
using CSUtils;
using U3dUtils;
using UnityEngine;
using Object = UnityEngine.Object;
using CSUtils.WeProtoCore;
using UnityEngine.UI;

namespace U3dHotfix.IGames
{
    //游戏管理类型
    public class GSimple1001_tag
    {
        public const string setPlayCall_viewBtn = "m_viewBtn";
        public const string subListViewIsOpen = "tag_subListViewIsOpen";
    }
    public class IGListData
    {
        const string _tag = "ICData.互动课程";
        public static bool courseIsCanSkip;
        /// <summary>
        /// Runs once before first use of IGListData, creating the shared pool root and reading
        /// courseIsCanSkip from app config with false as the default.
        /// </summary>
        static IGListData()
        {
            gamePool = new GamePool();
            courseIsCanSkip = AppConfig.GetBool("courseIsCanSkip", false);
        }
        /// <summary>
        /// Each key combines the id with quotes and spaces removed, the kind of index, and the
        /// current user's UID, so the same course keeps separate values per user. For example, id
        /// "\"42\"" becomes key 42|manager| followed by the UID. PlayerPrefs.Save writes it out at
        /// once.
        /// </summary>
        public static void SaveLastManageIndex(string id, int index)
        {
            id = id.Replace("\"", "");
            id = id.Replace(" ", "");
            var str_key = id + "|manager|" + Singleton<UserHelper>.Instance.UID;
            PlayerPrefs.SetInt(str_key, index);
            PlayerPrefs.Save();
        }
        public static void SaveLastSubGameIndex(string id, int index)
        {
            id = id.Replace("\"", "");
            id = id.Replace(" ", "");
            var str_key = id + "|subGame|" + Singleton<UserHelper>.Instance.UID;
            PlayerPrefs.SetInt(str_key, index);
            PlayerPrefs.Save();
        }
        /// <summary>
        /// Uses the same key form as SaveLastSubGameIndex and returns -1 when nothing was saved.
        /// </summary>
        public static int GetLastSubGameIndex(string id)
        {
            id = id.Replace("\"", "");
            id = id.Replace(" ", "");
            var str_key = id + "|subGame|" + Singleton<UserHelper>.Instance.UID;
            if (PlayerPrefs.HasKey(str_key))
            {
                return PlayerPrefs.GetInt(str_key);
            }
            return -1;
        }
        /// <summary>
        /// Uses the same key form as SaveLastManageIndex and returns -1 when nothing was saved.
        /// </summary>
        public static int GetLastManagerGameIndex(string id)
        {
            id = id.Replace("\"", "");
            id = id.Replace(" ", "");
            var str_key = id + "|manager|" + Singleton<UserHelper>.Instance.UID;
            if (PlayerPrefs.HasKey(str_key))
            {
                return PlayerPrefs.GetInt(str_key);
            }
            return -1;
        }
        
        /// <summary>
        /// 解锁进度
        /// </summary>
        public int unlockProgress
        {
            // Falls back to 1 when there is no data. The clamp to the last module index applies
            // only once a current game with init data exists, and customized courses then get one
            // added. A stored 5 on a 4-module customized course therefore reads as 3 + 1 = 4.
            get
            {
                if (data != null && data != null)
                {
                    var v = data.unlockProgress;
                    if (currGame != null && currGame.currInitData != null)
                    {
                        if (v >= data.modules.Length)
                        {
                            v = data.modules.Length - 1;
                        }
                    }

                    if (data.is_customization == 1)
                    {
                        v++;
                    }
                    return v;
                }
                return 1;
            }
            // Takes off the +1 the getter adds for customized courses, so a read-modify-write
            // moves the stored value by the step given.
            set
            {
                if (data != null && data != null)
                {
                    data.unlockProgress = data.is_customization == 1 ? value - 1 : value;
                }
            }
        }
        /// <summary>
        /// 当前播放互动实例位置
        /// </summary>
        public int currGameIndex
        {
            get
            {
                if (data != null && data != null)
                {
                    // Clamped to dataLength - 1, so an index past the visible count reads as the
                    // last one. With dataLength 0 the result is -1; without data it is 0.
                    var v = data.currIndex;

                    if (v >= dataLength)
                    {
                        v = dataLength - 1;
                    }
                    return v;
                }
                return 0;
            }
            set
            {
                if (data != null && data != null)
                {
                    data.currIndex = value;
                }
            }
        }
        /// <summary>
        /// 是否是主列表
        /// </summary>
        public bool isRootListView
        {
            get
            {
                return data.isRootListView;
            }
        }

        /// <summary>
        /// For customized courses, only modules in moduleArr without is_hide set to 1 count;
        /// CreateArr fills moduleArr. Other courses count every module. For example, 5 modules with
        /// two hidden give 3 when customized and 5 otherwise.
        /// </summary>
        public int dataLength
        {
            get
            {
                if (data == null || data.modules == null)
                {
                    return 0;
                }
                if (data.is_customization == 1)
                {
                    int tot = 0;
                    for (int i = 0; i < data.moduleArr.Count; i++)
                    {
                        if (data.moduleArr[i]["is_hide"]==null || data.moduleArr[i]["is_hide"].AsInt != 1)
                        {
                            tot++;
                        }
                    }

                    return tot;
                }

                return data.modules.Length;
            }
        }
        /// <summary>
        /// Counts hidden modules too, unlike dataLength.
        /// </summary>
        public int GetRealCount()
        {
            return data.modules.Length;
        }
        /// <summary>
        /// Holds the number of created games whose isCalcCourseProgress is true, recounted by each
        /// CreateArr.
        /// </summary>
        public int courseDataLength
        {
            get;private set;
        }
        /// <summary>
        /// gameInstanceIdArr and subIGameObjArr are indexed like data.modules, and the slots of
        /// modules with an unregistered type stay null.
        /// </summary>
        public string[] gameInstanceIdArr;
        public InteractGameBase[] subIGameObjArr;
        public InteractGameBase currGame;
        /// <summary>
        /// This is the root of a tree linking each manager game to the games created for it, shared
        /// across all instances.
        /// </summary>
        public static GamePool gamePool;
        
        internal GSimple1001_InteractGameManage igMange;
        public GSimple1001_InitData data;
        /// <summary>
        /// Rebuilds everything for one manager's modules. Each module string is parsed and added to
        /// moduleArr before the type check, so moduleArr keeps one entry per module even for
        /// skipped ones. A module whose interact_type is not registered shows a toast, is logged
        /// and is skipped. An empty module list is only logged and leaves empty arrays.
        /// </summary>
        public void CreateArr(GSimple1001_InteractGameManage igMange,
            GSimple1001_InitData _data,
            Transform m_gameParent,
            Dictionary<string, object> paraDic,
            System.Action<IGameResultData> _onIGameEndCallback,string callLog = "")
        {
            this.igMange = igMange;
            var list=new List<GamePool>();
            if(paraDic==null)
            {
                paraDic = new Dictionary<string, object>();
            }
            data = _data;
            data.moduleArr = new JSONArray();
            int len = data.modules.Length;
            if(len==0)
            {
                CLog.Ee(_tag, "互动课程...数据==null......." + callLog,true);
            }
            var m_managerName = data["name"];
            gameInstanceIdArr = new string[len];
            subIGameObjArr = new InteractGameBase[len];
            _data.subInitDataArr = new IGInitData[len];
            courseDataLength = 0;
            for (int i = 0; i < len; i++)
            {
                string v_childJson = data.modules[i];
                JSONNode childJN = JSON.Parse(v_childJson);
                data.moduleArr.Add(childJN);
                string g_name = childJN["name"].AsStr;
                int g_interactType = childJN["interact_type"].AsInt;
                if (!GameTypeList.gameType_gameInfoDic.ContainsKey(g_interactType))
                {
                    SystemTipsUI.Toast(string.Format("({0}/{1}/{2}/{3})互动类型不存在..type={4}", m_managerName, i, len, g_name, g_interactType));
                    CLog.Ex(_tag, string.Format("({0}..{1}/{2}..{3})..后台配置课程数据错误...互动类型不存在...type={4}", m_managerName, i, len, g_name, g_interactType));
                    continue;
                }

                // paraDic is reused for every module, so gameName and gameIndex are overwritten on
                // each pass and the same dictionary goes to every _Create call.
                paraDic["gameName"] = g_name;
                paraDic["gameIndex"] = i;
                var igInitData = WeProto.GetWeProtoObj(CInt4.Get(1, 1, g_interactType), true) as IGInitData;
                JSON.CopyToWeProto(childJN, igInitData);
                igInitData.is_customization = _data.is_customization;
                igInitData.enterType = _data.enterType;
                _data.subInitDataArr[i] = igInitData;
                igInitData.initJsonNode = childJN;
                igInitData.index = i;
                igInitData.courseIndex = courseDataLength;
                //初始化
                bool isManullSetData = igInitData.interact_type == GSimple1001_InitData.TYPE_CODE;
                if(isManullSetData)
                {
                    var chidData = igInitData as GSimple1001_InitData;
                    chidData.parentData = _data;
                    chidData.isEveryDaySoundCalibration = data.isEveryDaySoundCalibration;
                }
                
                CLog.E(_tag, $"创建..互动课程.....{i}.......{igInitData.name}");
                // The registration check above rules out _Create's unregistered-type null return
                // here; for a shared type, the existing instance comes back.
                var g = _Create(g_interactType, m_gameParent, paraDic, _onIGameEndCallback, callLog);
                var pd = new IGListData.GamePool();
                pd.baseGame = g;
                list.Add(pd);
                
                g.currInitData = igInitData;
                gameInstanceIdArr[i] = g.gameData.instanceId;
                // currGame is chosen with currGameIndex, which reads data.currIndex as it stands
                // now; start_paly_index is applied to currIndex only after the loop.
                if (i == currGameIndex)
                {
                    currGame = g;
                }
                subIGameObjArr[i] = g;
                if(g.isCalcCourseProgress)
                {
                    courseDataLength++;
                }
            }
            data.CalcIsGetPast();
            // If this manager is the pool root, its games become the root's children. Otherwise
            // the search covers only the root's direct children, and the list is attached to the
            // first match.
            if (igMange == gamePool.baseGame)
            {
                gamePool.subGamePool = list;
            }
            else
            {
                for (int k = 0; k < gamePool.subGamePool.Count; k++)
                {
                    var baseGame = gamePool.subGamePool[k].baseGame;
                    if(igMange==baseGame)
                    {
                        gamePool.subGamePool[k].subGamePool = list;
                        break;
                    }
                }
            }

            // A negative start_paly_index leaves currIndex unchanged.
            if (data.start_paly_index >= 0)
            {
                data.currIndex = data.start_paly_index;
            }
        }

        public InteractGameBase CreateObj(int typeId, Transform parent,
            System.Action<IGameResultData> _onIGameEndCallback, params object[] initParaArr)
        {
            // The parameter array is turned into a dictionary for _Create.
            return _Create(typeId, parent, FieldGet_DictionarySO.ToDicSO(initParaArr), _onIGameEndCallback);
        }

        public InteractGameBase CreateStr(int typeId, Transform parent,
            System.Action<IGameResultData> _onIGameEndCallback, params string[] initParaArr)
        {
            // The strings first pass through Command.GetCmd_ParaArr starting at position 0.
            Command.GetCmd_ParaArr(initParaArr, 0, out List<string> para);
            return _Create(typeId, parent, FieldGet_DictionarySO.ToDicSO(para), _onIGameEndCallback);
        }
        /// <summary>
        /// Every created instance is registered by its instanceId and under its type id, and
        /// SetPlayPropress and BranchSetData look games up here.
        /// </summary>
        public Dictionary<string, InteractGameBase> instanceId_gameDic = new Dictionary<string, InteractGameBase>();
        public Dictionary<int, List<InteractGameBase>> typeId_gameDic = new Dictionary<int, List<InteractGameBase>>();

        /// <summary>
        /// Returns null for an unregistered type. For a type marked multipleInstancesIsShare, the
        /// first existing instance of that type is returned, so several modules can share one game;
        /// a newly created shared instance gets gameIndex -1. The share flag is written into the
        /// caller's initParaDic.
        /// </summary>
        public InteractGameBase _Create(int typeId, Transform parent,
            Dictionary<string, object> initParaDic,
            System.Action<IGameResultData> _onIGameEndCallback, string callLog = "")
        {
            if (!GameTypeList.gameType_gameInfoDic.ContainsKey(typeId))
            {
                CLog.Ex(_tag, $"游戏类型未注册.......[ {typeId} ]...{callLog}");
                return null;
            }
            var data = GameTypeList.gameType_gameInfoDic[typeId];
            if (data.multipleInstancesIsShare)
            {
                if (typeId_gameDic.ContainsKey(typeId) && typeId_gameDic[typeId].Count > 0)
                {
                    return typeId_gameDic[typeId][0];
                }
            }
            initParaDic["multipleInstancesIsShare"] = data.multipleInstancesIsShare;
            var v_init = InteractGameBase.Create(typeId, parent,
                initParaDic,
                _onIGameEndCallback, callLog);
            if (data.multipleInstancesIsShare)
            {
                v_init.gameData.gameIndex = -1;
            }
            var str_key = v_init.gameData.instanceId;
            instanceId_gameDic[str_key] = v_init;
            if (!typeId_gameDic.ContainsKey(typeId))
            {
                typeId_gameDic[typeId] = new List<InteractGameBase>();
            }
            typeId_gameDic[typeId].Add(v_init);
            return v_init;
        }

        /// <summary>
        /// Resolves the index to an instance id and returns null if that fails. The previous game
        /// is stopped and hidden only when it is a different instance and its set-data step has
        /// finished. The init data is rebuilt from the stored JSON when needRefreshData is set,
        /// then overlaid with initDataDic and the course-wide fields.
        /// </summary>
        public InteractGameBase BranchSetData(int index, Dictionary<string, object> initDataDic,
            System.Action<bool, InteractGameBase> _onSetDataCallback,
            string callLog = "")
        {
            var v_str_key = SetPlayPropress(index, callLog);
            if (v_str_key == null) return null;
            if (currGame != null)
            {
                if(currGame.gameData.instanceId != v_str_key)
                {
                    if (currGame.setDataIsEnd)
                    {
                        currGame.BranchSetIsPlay(false);
                        currGame.BranchSetIsShow(false);
                    }
                }
            }
            currGame = instanceId_gameDic[v_str_key];
            
            // For nested managers the callback travels inside the init data through
            // onSetDataCallback. For every other type it is called here with true right after the
            // child's BranchSetData returns.
            bool isManullSetData = currGame.gameData.typeId == GSimple1001_InitData.TYPE_CODE;
            // Modules skipped in CreateArr have a null instance id, so SetPlayPropress returns
            // null before this null slot is read.
            var initDataSet = data.subInitDataArr[index];
            if(initDataSet.needRefreshData)
            {
                JSONNode cd = initDataSet.initJsonNode;
                JSON.CopyToWeProto(cd, initDataSet);
                data.moduleArr[initDataSet.index] = cd;
                data.subInitDataArr[index] = initDataSet;
            }
            

            FieldGet_DictionarySO.CopyToWeProto(initDataDic, initDataSet);
            if (isManullSetData)
            {
                var f = initDataSet.GetWeField("onSetDataCallback");
                f.value = _onSetDataCallback;
            }
            
            initDataSet.full_ms = data.full_ms;
            initDataSet.is_customization = data.is_customization;
            initDataSet.isOverview = data.isOverview;
            initDataSet.isLevelTest = data.isLevelTest;
            initDataSet.is_buy_score = data.is_buy_score;
            initDataSet.unbuy_score_data = data.unbuy_score_data;
            initDataSet.enterType = data.enterType;
            currGame.BranchSetData(initDataSet, callLog);
            if (!isManullSetData)
            {
                if (_onSetDataCallback != null)
                    _onSetDataCallback(true, currGame);
            }
            return currGame;
        }

        public InteractGameBase BranchSetIsPlay(bool isPlay, Dictionary<string, object> paraDic, string callLog = "")
        {
            if (currGame == null)
            {
                CLog.Ex(_tag, $"BranchSetIsPlay.无法继续.....currGame == null....isPlay={isPlay}..{callLog}");
                return null;
            }
            // A game not yet initialized first gets its data for currGameIndex, and play is
            // requested from the set-data callback; an initialized game starts playing at once.
            if(currGame.dataInitState== EInitState.noInit)
            {
                BranchSetData(currGameIndex, null,(bool b,InteractGameBase _currGame)=>
                {
                    currGame.BranchSetIsPlay(isPlay, paraDic, callLog);
                },"");
            }else
            currGame.BranchSetIsPlay(isPlay, paraDic, callLog);

            return currGame;
        }


        //获取指定的课程子课程
        public InteractGameBase GetSubIGame(int index, string callLog = "")
        {
            // Looks up the game for an index without changing currGame.
            var v_str_key = SetPlayPropress(index, callLog);
            if (v_str_key == null) return null;
            return instanceId_gameDic[v_str_key];
        }
        //首先设为指定的子课程
        public string SetPlayPropress(int index, string callLog = "")
        {
            if (data == null || data.modules == null)
            {
                return null;
            }
            CLog.i(_tag, $"SetPlayPropress......{index}/{data.modules.Length}....{callLog}");
            if (index >= data.modules.Length)
            {
                return null;
            }
            var str_key = gameInstanceIdArr[index];
            if (str_key == null || !instanceId_gameDic.ContainsKey(str_key))
            {
                CLog.Ex(_tag, "当前互动实例不存在......." + str_key + "...." + callLog);
                return null;
            }
            return str_key;
        }
        public void BranchBack(string callLog = "")
        {
            // Forwards to the current game, and only logs when there is none.
            if (currGame == null)
            {
                CLog.Ex(_tag, "BranchPause.无法暂停....." + "currGame == null...." + callLog);
                return;
            }
            currGame.BranchBack(callLog);
        }

        public bool currIsPlay
        {
            get
            {
                return currGame != null && currGame.currIsPlay;
            }
        }

        public class CPrarmter
        {
        }

        public CPrarmter prarmter = new CPrarmter();

        /// <summary>
        /// Advances progress by 1 + count only when the current game has reached the unlocked
        /// position, clamping to dataLength - 1 before and after. For example, dataLength 5,
        /// unlockProgress 2, currGameIndex 2 and count 1 give 4; with currGameIndex 1 nothing
        /// changes. Because this goes through the property, the customization offset is added on
        /// read and removed on write.
        /// </summary>
        public void SetNextUnlockProgress(int count = 0)
        {
            if (unlockProgress >= dataLength)
            {
                unlockProgress = dataLength - 1;
            }
            if (currGameIndex >= unlockProgress)
            {
                unlockProgress = unlockProgress + 1 + count;

                if (unlockProgress >= dataLength)
                {
                    unlockProgress = dataLength - 1;
                }
            }

        }

        public bool needShowPayPanel = false;
   
        /// <summary>
        /// A node holding one game and the pools of the games created under it; CreateArr fills
        /// subGamePool.
        /// </summary>
        public class GamePool
        {
            public InteractGameBase baseGame;
            public List<GamePool> subGamePool;
        }
    }
}
