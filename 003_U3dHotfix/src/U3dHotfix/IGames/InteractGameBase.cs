/*
 * Creates interactive game instances from the GameTypeList registry and drives their lifecycle.
 * Create loads the prefab inactive, builds a GameData with a counter-based instance id, gets the
 * subclass from gameInfo.onGetNewInteractObj and calls BranchInitUI. Each public Branch* method
 * does shared bookkeeping first: logging, play state, play count, study duration, audio recorder
 * and visibility. It then forwards to the matching abstract _Branch* hook. The expected order is
 * BranchInitUI, then BranchSetData or BranchResetData, then BranchSetIsPlay calls, and finally
 * BranchIGameEnd. BranchIGameEnd records the pass state, stops the game, writes totals to
 * ResultData and reports through a continue event or the end callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CSimpleJSON;
using CSUtils;
using CSUtils.WeProtoCore;
using DG.Tweening;
using U3dComm;
using U3dHotfix.IGames;
using U3dUtils;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace U3dHotfix.IGames
{
    /// <summary>
    ///     互动基类
    /// </summary>
    public abstract class InteractGameBase : IGameBase
    {
        const string _tag = "互动游戏父类";
        /// <summary>
        /// BranchResetData sets this to endInit.
        /// </summary>
        internal EInitState dataInitState = EInitState.noInit;

        public GameData gameData;

        /// <summary>
        ///     是否计算课程进度
        /// </summary>
        public bool isCalcCourseProgress = true;

        /// <summary>
        ///     能否参与进度条显示
        /// </summary>
        public bool isCanShowProgressbar = true;

        /// <summary>
        ///     点击视图后是否可以暂停游戏
        /// </summary>
        public bool clickViewIsCanPause = false;

        /// <summary>
        ///     是否闯关失败了
        /// </summary>
        public bool isFailedToLearn = false;

        /// <summary>
        ///     游戏结束事件回调
        /// </summary>
        private Action<IGameResultData> _onIGameEndCallback;

        /// <summary>
        ///     根节点矩形跟随事件
        /// </summary>
        private RectTransform _transformRt;

        /// <summary>
        ///     根节点跟随事件
        /// </summary>
        private Transform _transform;

        /// <summary>
        ///     更新事件Key
        /// </summary>
        private string _updateKey;

        /// <summary>
        ///     互动对象创建自增长
        /// </summary>
        private static int _maxIndex;

        /// <summary>
        ///     游戏名显示物体
        /// </summary>
        private GameObject showNameGo;

        /// <summary>
        /// BranchSendEventToManage casts this to IGManage. When it is null or another type, the
        /// send returns null.
        /// </summary>
        public InteractGameBase igManage;

        /// <summary>
        ///     <para>游戏初始入口</para>
        /// </summary>
        /// <param name="typeId">游戏类型id</param>
        /// <param name="parent">互动管理游戏挂载的父级</param>
        /// <param name="onIGameEndCallback">游戏结束参数回调</param>
        /// <returns></returns>
        public static InteractGameBase Create(int typeId, Transform parent,
            Dictionary<string, object> initParaDic, Action<IGameResultData> onIGameEndCallback, string callLog = "")
        {
            // An unregistered type id returns null before any prefab is loaded.
            if (!GameTypeList.gameType_gameInfoDic.ContainsKey(typeId))
            {
                CLog.Ex(_tag, $"不存在的互动类型 {typeId} 无法创建");
                return null;
            }

            var gameInfo = GameTypeList.gameType_gameInfoDic[typeId];
            var go = MainAssetsManager.LoadGo(gameInfo.prefabPath, parent, true);
            var prefabName = Path.GetFileName(gameInfo.prefabPath);
            // The object stays inactive until BranchSetIsShow(true) or a play call activates it.
            go.SetActive(false);
            var instanceId = $"(id_{++_maxIndex})";
            var data = new GameData(instanceId, typeId, gameInfo.prefabPath, gameInfo.gameTypeName);
            // For example, a prefab path ending in "Foo.prefab" with type 1005 and id "(id_3)"
            // gives "@.Foo.prefab..[name]..[1005.(id_3)]".
            go.name = @$"@.{prefabName}..[{gameInfo.gameTypeName}]..[{typeId}.{instanceId}]";
            if (gameInfo.onGetNewInteractObj == null)
            {
                CLog.Ex(_tag, $"{callLog}...自动生成代码....游戏类型未注册.....{typeId}");
                return null;
            }

            var initInteract = gameInfo.onGetNewInteractObj();
            // gameName, gameIndex and multipleInstancesIsShare are read from initParaDic. The
            // whole dictionary is then merged into data.dataDic, which BranchIGameEnd later reads
            // for onNextContinuePlayEvent.
            data.gameName = initParaDic.GetStr("gameName", "");
            data.gameIndex = initParaDic.GetInt("gameIndex");
            data.multipleInstancesIsShare = initParaDic.GetBool("multipleInstancesIsShare", false);
            // logTag must be set before BranchInitUI, because that method already logs with it.
            initInteract.logTag = data.GetLogTag();
            initInteract._onIGameEndCallback = onIGameEndCallback;
            data.dataDic.SetAddDic(initParaDic);

            initInteract.BranchInitUI(go.transform, data);

            return initInteract;
        }

        public Transform root => _transform;
        public RectTransform rootRt => _transformRt;
        /// <summary>
        /// BranchSetIsPlay compares against this to reject repeated calls for the same state.
        /// </summary>
        public bool currIsPlay { get; private set; }

        /// <summary>
        ///     其他方法调用播放时的 当前播放次数。注意播放结束后会重新设置为-1
        /// </summary>
        public int currCallPlayCount { get; private set; }

        /// <summary>
        /// True after BranchResetData. BranchIGameEnd sets it back to false when a round passes.
        /// </summary>
        public bool setDataIsEnd { get; private set; }

        /// <summary>
        ///     在终端上显示的日志Tag标签
        /// </summary>
        protected string logTag { get; private set; }

        /// <summary>
        /// Used both as the update-callback interval and as the base of the delta clamp in
        /// BranchInitUI.
        /// </summary>
        protected virtual float __updataInternalTime => 0.1f;

        /// <summary>
        ///     试听播放中
        /// </summary>
        internal static bool isAuditionPlay { get; private set; }

        /// <summary>
        /// 学习时长
        /// </summary>
        public float study_duration { get; private set; }

        public abstract IGInitData GetNewInitData();
        public abstract IGPlayData GetNewPlayData();
        /// <summary>
        /// Time.time of the most recent play start. Subtracted when play stops.
        /// </summary>
        private float _playStartTime;
        /// <summary>
        ///     分支-初始化UI,在打开显示时实例化的时候使用
        /// </summary>
        protected abstract void _BranchInitUI(string callLog = "");

        /// <summary>
        ///     分支-初始化数据.在初始化UI之后调用
        /// </summary>
        protected abstract void _BranchSetData(IGInitData para, string callLog = "");

        protected abstract void _BranchSetIsPlay(bool isPlay, IGPlayData para, string callLog = "");
        protected abstract void _BranchUpdate(float deltaTime, string callLog = "");
        protected abstract void _BranchBack(string callLog = "");
        protected abstract void _BranchSetIsShow(bool isShow, string callLog = "");

        /// <summary>
        ///     设置所需数据
        /// </summary>
        public IGInitData currInitData;

        /// <summary>
        ///     分支.初始化UI
        /// </summary>
        /// <param name="root"></param>
        /// <param name="gameData"></param>
        public void BranchInitUI(Transform root, GameData gameData, string callLog = "")
        {
            _transform = root;
            // Null when root is a plain Transform. BranchSetIsPlay uses rootRt.gameObject, so play
            // calls need a RectTransform root.
            _transformRt = root as RectTransform;
            this.gameData = gameData;
            _BranchInitUI(callLog);

            // SetName writes to this child object, so SetName can only work from this point on.
            showNameGo = new GameObject("name_");
            showNameGo.transform.SetParent(root);
            showNameGo.transform.SetSiblingIndex(0);
            CLog.i(logTag, "BranchInitUI()....", false);
            SetName($"{gameData.gameIndex}_{gameData.gameName}");

            // instanceId is unique per process, so each instance gets its own update registration
            // key.
            _updateKey = "游戏互动_" + gameData.instanceId;

            CMonoMonitor.UpdateEventAdd(_updateKey, __updataInternalTime, _transform.gameObject,
                delegate(float deltaTime)
                {
                    // Updates are skipped while the game object is hidden in the hierarchy.
                    if (_transform.gameObject.activeInHierarchy)
                    {
                        // Large gaps are clamped to avoid jumps. With the default 0.1 interval,
                        // any delta above 0.3 becomes 0.12, so a 1.5 s stall is passed on as 0.12.
                        if (deltaTime > __updataInternalTime + 0.2f)
                        {
                            Debug.Log($"时间间隔错误..错误数据....{_tag}.....{deltaTime}");
                            deltaTime = __updataInternalTime + 0.02f;
                        }

                        _BranchUpdate(deltaTime);
                    }
                });


            // When the app goes to the background while this game is visible, play is stopped with
            // appIsBackRun set. The editor is ignored.
            CMonoMonitor.RegisterAppIsBackRunEvent(_transform, delegate(bool isBackRun)
            {
                if (PlatformUtil.isEditor())
                {
                    return;
                }


                if (_transform.gameObject.activeInHierarchy & isBackRun)
                {
                    var playData = GetNewPlayData();
                    if (playData == null)
                    {
                        playData = new IGPlayData();
                    }

                    playData.appIsBackRun = true;
                    BranchSetIsPlay(false, playData, "Mono.监听.后台运行");
                }
            });
        }


        /// <summary>
        /// 分支设置数据
        /// </summary>
        /// <param name="jsonNode"></param>
        /// <param name="paraDic"></param>
        public void BranchSetData(JSONNode jsonNode, Dictionary<string, object> paraDic, string callLog = "")
        {
            // The display name comes from the JSON "name" key and is applied by SetName inside
            // BranchResetData.
            gameData.gameName = jsonNode?["name"];
            var initData = GetNewInitData();
            if (initData == null)
            {
                CLog.Ex(_tag, "IGInitData==null...数据初始化结构对象不能为null");
            }

            // The type id is set first, then the JSON fields are copied, then the parameter
            // dictionary fields.
            initData.interact_type = gameData.typeId;
            JSON.CopyToWeProto(jsonNode, initData);
            FieldGet_DictionarySO.CopyToWeProto(paraDic, initData);

            initData.initJsonNode = jsonNode;
            initData.initParaDic = paraDic;
            currInitData = initData;
            
            currInitData.isOverview = jsonNode["isOverview"];
            if (jsonNode["module_index"] != null)
            {
                currInitData.module_index = jsonNode["module_index"];
            }
            currInitData.isLevelTest = jsonNode["isLevelTest"];
            // level_test is the default when the JSON has no enterType.
            var enterType = IGInitData.EnterType.level_test;
            if (jsonNode["enterType"] != null)
            {
                enterType = Enum.Parse<IGInitData.EnterType>(jsonNode["enterType"]);
            }
            currInitData.enterType = enterType;
            currInitData.is_buy_score = jsonNode["is_buy_score"];
            currInitData.unbuy_score_data = jsonNode["unbuy_score_data"].ToString();

            // This check applies only to init data that defines an interactArr field. When both
            // interactArr and interact_data_url are null, it logs an error but setup continues.
            var curField = initData.GetWeField("interactArr");
            if (curField != null)
            {
                if (curField.value == null)
                {
                    var curField2 = initData.GetWeField("interact_data_url");
                    if (curField2.value == null)
                    {
                        CLog.Ee(_tag, "超级错误....互动管理器.没有互动数据列表....." + (string)jsonNode, true);
                    }
                }
            }


            // With no argument, BranchResetData works on the currInitData just built.
            BranchResetData();
        }

        /// <summary>
        /// Takes already-built init data. It skips the JSON copy and the extra fields set in the
        /// other overload.
        /// </summary>
        public void BranchSetData(IGInitData initData, string callLog = "")
        {
            currInitData = initData;

            BranchResetData();
        }

        /// <summary>
        /// 分支.重置数据
        /// </summary>
        /// <param name="_initData">可为null,使用默认的数据</param>
        public void BranchResetData(IGInitData _initData = null, string callLog = "")
        {
            CLog.i(logTag, $"BranchSetData()....");
            dataInitState = EInitState.endInit;
            SetName($"{gameData.gameIndex}_{gameData.gameName}");
            study_duration = 0;
            if (_initData == null)
            {
                _initData = currInitData;
            }

            // The flag is consumed: it is copied to the static field and cleared on the data, so a
            // later reset with the same data runs normally.
            isAuditionPlay = _initData.isAuditionPlay;
            _initData.isAuditionPlay = false;
            _BranchSetData(_initData, callLog);
            setDataIsEnd = true;
            // -1 so the next play call raises the count to 0.
            currCallPlayCount = -1;
        }


        /// <summary>
        ///     使用字典类型参数 设置IGPlayData的成员的值，然后调用 BranchSetIsPlay(bool isPlay, IGPlayData para = null)
        /// </summary>
        /// <param name="isPlay"></param>
        /// <param name="paraDic"></param>
        public void BranchSetIsPlay(bool isPlay, Dictionary<string, object> paraDic, string callLog = "")
        {
            // Play data is built by the subclass and filled from the dictionary before the usual
            // play path runs.
            var data = GetNewPlayData();
            paraDic.CopyToWeProto(data);
            BranchSetIsPlay(isPlay, data, callLog);
        }


        /// <summary>
        ///     分支.是否播放
        /// </summary>
        public void BranchSetIsPlay(bool isPlay, IGPlayData para = null, string callLog = "")
        {
            // A repeated state is rejected only when para is given and isFarceCall is false. A
            // null para always passes, as in BranchIGameEnd's BranchSetIsPlay(false).
            if (currIsPlay == isPlay && para != null && !para.isFarceCall)
            {
                CLog.E(logTag,
                    $"BranchSetIsPlay()..无法重复执行方法...当前播放状态已经是.isPlay={isPlay}.....{callLog}");
                return;
            }

            if (isPlay)
            {
                // Starting play on a hidden game shows it first through BranchSetIsShow, which
                // also runs _BranchSetIsShow.
                if (!rootRt.gameObject.activeSelf)
                {
                    BranchSetIsShow(true);
                }
            }

            // Falls back to the subclass's play data, then to a plain IGPlayData, so the hook
            // never gets null.
            if (para == null)
            {
                para = GetNewPlayData();
            }

            if (para == null)
            {
                para = new IGPlayData();
            }

            currIsPlay = isPlay;
            // The recorder is started or paused only for subclasses that implement IAudioRecognize
            // and return true from IsAudioRecorder.
            var iAudioRecognize = this as IAudioRecognize;

            if (isPlay)
            {
                currCallPlayCount++;
                _playStartTime = Time.time;

                if (iAudioRecognize != null && iAudioRecognize.IsAudioRecorder())
                {
                    U3dSingleton<AudioRecorderUtils>.Instance.startAudioRecorder(rootRt.gameObject);
                }
            }
            else
            {
                // For example, play started at Time.time 10.0 and stopped at 25.5 adds 15.5 to
                // study_duration.
                var needTime = (Time.time - _playStartTime);
                study_duration += needTime;
                if (iAudioRecognize != null && iAudioRecognize.IsAudioRecorder())
                {
                    U3dSingleton<AudioRecorderUtils>.Instance.pauseAudioRecorder();
                }
            }

            CLog.i(logTag, $"BranchSetIsPlay()...isPlay={isPlay}......currCallPlayCount={currCallPlayCount}.....学习时长={study_duration}..{callLog}");

            _BranchSetIsPlay(isPlay, para, callLog);
        }


        /// <summary>
        ///     分支.后退事件
        /// </summary>
        public void BranchBack(string callLog = "")
        {
            CLog.i(logTag, $"BranchBack()....");
            _BranchBack(callLog);
        }


        /// <summary>
        /// 分支.发送事件到 管理器
        /// </summary>
        /// <param name="objArr">发送的事件名. eventName, key, value,key,value,key,value...</param>
        public Dictionary<string, object> BranchSendEventToManageStr(params string[] objArr)
        {
            // objArr[0] is the event name. The remaining items, from index 1, are given to ToDicSO
            // as key/value pairs.
            return BranchSendEventToManage(objArr[0], objArr.ToDicSO(1));
        }

        /// <summary>
        ///  分支.发送事件到 管理器
        /// </summary>
        /// <param name="objArr">发送的事件名. eventName, key, value,key,value,key,value...</param>
        public Dictionary<string, object> BranchSendEventToManageObj(params object[] objArr)
        {
            // A null first element becomes an empty event name.
            return BranchSendEventToManage(objArr[0]?.ToString() ?? "", objArr.ToDicSO(1));
        }


        /// <summary>
        /// 分支.发送事件到 管理器
        /// </summary>
        /// <param name="eventName"></param>
        /// <param name="paraDic">发送的参数</param>
        public Dictionary<string, object> BranchSendEventToManage(string eventName,
            Dictionary<string, object> paraDic)
        {
            CLog.i(logTag, $"{"BranchSendEventToManage().发送事件到管理器....."}{eventName}.......{paraDic.ToStr<string, object>()}");
            var data = igManage as IGManage;
            return data?.SendEventToManage(eventName, paraDic);
        }


        /// <summary>
        ///  分支.巡视.开始时间到管理器
        /// </summary>
        public virtual Dictionary<string, object> BranchSendEvent(string eventName, Dictionary<string, object> paraDic = null)
        {
            // Base version returns paraDic unchanged. Subclasses can override it.
            return paraDic;
        }


        /// <summary>
        ///     分支.设置 是否播放
        /// </summary>
        public void SubSetIsPlay(bool isPlay, IGPlayData para = null, string callLog = "")
        {
            // Calls the hook directly and skips the guard, currIsPlay, play count, study duration
            // and recorder handling of BranchSetIsPlay.
            _BranchSetIsPlay(isPlay, para, callLog);
        }

        /// <summary>
        ///     分支.游戏结束
        /// </summary>
        ///
        public void BranchIGameEnd(IGameResultData resultData, string callLog = "")
        {
            CLog.i(logTag, "BranchIGameEnd()....");
            CDelay.RemoveDelay("Delay_Key_AutoHideControlBtn");
            // 试听结束直接重置数据.
            if (isAuditionPlay)
            {
                BranchSetIsPlay(false);
                CDelay.Delay(1, false).onCallback = delegate(CDelay delay)
                {
                    SystemTipsUI.Toast("试听结束");
                    BranchResetData();
                };

                return;
            }

            // A null result is only logged: the game is not stopped and no callback runs.
            if (resultData == null)
            {
                CLog.Ex(logTag, $"超级错误..互动游戏设置为结束..resultData==null...." + callLog);
                return;
            }

            if (resultData.gameData == null)
            {
                resultData.gameData = gameData;
            }
            if (resultData.igGame == null)
            {
                resultData.igGame = this;
            }
            
            // Voice-guide data is kept for types 1001 and 1002 and cleared for every other type.
            if(gameData.typeId != GSimple1001_InteractGameManage.typeId_1001 && gameData.typeId != GSimple1002_InteractGamePlayer.typeId_1002) {
                VoiceGuideManager.ClearData();
            }
            if (currInitData != null)
            {
                if (resultData.isGetPast)
                {
                    setDataIsEnd = false;
                    currInitData.local_fialCount = 0;
                }
                else
                {
                    currInitData.local_fialCount++;
                }

                // This is computed before getPastState is changed, so it compares against the
                // state from before this round.
                currInitData.local_isFirstGetPast = (currInitData.getPastState == EGetPastState.e0_noGetPast 
                                                     || currInitData.getPastState == EGetPastState.e2_learning) 
                                                    && resultData.isGetPast;
                if (resultData.isGetPast)
                {
                    currInitData.getPastState = EGetPastState.e1_getPast;
                    if (currInitData.initJsonNode != null)
                    {
                        currInitData.initJsonNode["getPastState"] = (JSONNode)(int)EGetPastState.e1_getPast;
                    }
                }
                else
                {
                    // A failure after an earlier pass leaves e1_getPast in place.
                    if (currInitData.getPastState == EGetPastState.e0_noGetPast || currInitData.getPastState == EGetPastState.e2_learning)
                    {
                        currInitData.getPastState = EGetPastState.e2_noGetPast;
                        if (currInitData.initJsonNode != null)
                        {
                            currInitData.initJsonNode["getPastState"] = (JSONNode)(int)EGetPastState.e2_noGetPast;
                        }
                    }
                }

                currInitData.CalcIsGetPast();
            }

            // Stopping with a null para bypasses the repeat guard, so the final play interval is
            // added before study_duration is copied to ResultData.
            BranchSetIsPlay(false);
            BranchBack();
            Singleton<ResultData>.Instance.total_time = study_duration;
            Singleton<ResultData>.Instance.scoreInt = resultData.score;
            U3dSingleton<AudioRecorderUtils>.Instance.GameEnd();
            
            // 如果是继续学习播放事件,那么就不调用结束事件回调.
            var isFarceCall = gameData.dataDic.GetObj("onNextContinuePlayEvent", null as Action<IGameResultData>);
            if (isFarceCall != null)
            {
                // 还要发送回去
                isFarceCall(resultData);
            }
            else
            {
                if (_onIGameEndCallback == null)
                {  
                    CLog.Ex(_tag, $"超级错误..游戏结束回调为空...."+callLog);
                    return;
                }
                _onIGameEndCallback(resultData);
            }




        }

        public void BranchSetIsShow(bool isShow)
        {
            // No-op when the state is unchanged, so _BranchSetIsShow runs only on real visibility
            // changes.
            if (root.gameObject.activeSelf == isShow)
            {
                return;
            }

            CLog.i(logTag, $"BranchSetIsShow..设置游戏是否显示.....{isShow}");
            root.gameObject.SetActive(isShow);
            _BranchSetIsShow(isShow);
        }


        public void SetName(string name)
        {
            // Needs showNameGo, which BranchInitUI creates.
            showNameGo.name = $"name_{name}";
        }

        public override string ToString()
        {
            if (gameData != null)
            {
                // Returns the instance id, such as "(id_3)", once GameData exists.
                return gameData.instanceId;
            }

            return base.ToString();
        }
    }
}
