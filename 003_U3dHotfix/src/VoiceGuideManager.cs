/*
 * Turns a JSON array of spoken guide groups into models and plays them clip by clip through
 * AITTSPlayer, raising timed events to a caller-supplied callback. calModels splits each group's
 * mp3_list into consecutive slices that end at the clip positions named by its events.
 * recursion_speakGroup plays one slice, passes each pending event whose index matches that slice's
 * last clip to the callback through Loom, then moves to the next slice. A wait event delays the
 * next slice through CDelay; while AITTSPlayer.Instance.enableAPTrack is false, the continuation
 * is parked in delayAction until Play runs it. After the last slice the group index advances and
 * an EndGroup event is raised, so callers go InitData, then Start or Play, then Next for each
 * following group.
 */
using AITTS;
using CSUtils;
using CSimpleJSON;
using System;
using System.Collections.Generic;
using U3dUtils;
using UnityEngine;
using UnityEngine.Events;

public class VoiceGuideManager : Singleton<VoiceGuideManager>
{
    const string _tag = "VoiceGuideManager ";


    /// <summary>
    /// Index of the group to play; it is advanced when a group's last slice finishes, so Next and
    /// the first Play pick up the following group.
    /// </summary>
    private int curModelIndex = 0;
    /// <summary>
    /// Set by calModels when the first group's first event is opern_start; hasEndAudio is set
    /// likewise when the last group's first event is opern_end.
    /// </summary>
    public bool hasStartAudio = false;
    public bool hasEndAudio = false;
    public Action endAudioEventCallback = null;

    /// <summary>
    /// False until the first Play call after InitData; after that Play acts as a resume of the
    /// player instead of starting the group at curModelIndex.
    /// </summary>
    public bool isStart = false;
    /// <summary>
    /// isGroupSpeakEnd turns true when the current group's slices are all done; isVoiceGuideEnd is
    /// false while a group plays and true after ClearData or when a requested index runs past the
    /// list.
    /// </summary>
    public bool isGroupSpeakEnd = false;
    public bool isVoiceGuideEnd = true;

    /// <summary>
    /// Receives every fired event; each call is queued through Loom.QueueOnMainThread rather than
    /// made directly. ClearData does not reset it.
    /// </summary>
    private Action<VoiceGuideEventModel> eventCallback;
    /// <summary>
    /// Shared sentinel with type EndGroup, created in InitData and raised after each group's last
    /// slice.
    /// </summary>
    private VoiceGuideEventModel groupEndModel;

    //是否包含走珠动画 capo
    public bool hasCapoAnimation = false;

    /// <summary>
    /// Continuation of a wait that elapsed while enableAPTrack was false; Play runs it once and
    /// clears it, and ClearData drops it.
    /// </summary>
    private Action delayAction = null;

    #region 数据结构

    /// <summary>
    /// One entry per element of the JSON array, in the same order; null means nothing is loaded
    /// since the last ClearData.
    /// </summary>
    public List<VoiceGuideGroupModel> _models;

    /// 播报事件类型
    public enum VoiceGuideEventType
    {
        /// 等待
        Wait,
        /// 开场白
        Opern_Start,
        /// 结束白
        Opern_End,
        /// 高亮和弦
        Highlight_Chord,
        /// 高亮节奏
        Highlight_Rhythm,
        /// 高亮节奏拍
        Highlight_Beat,
        /// 高亮节奏小节
        Highlight_Measure,
        /// 移动内容区域高亮
        Move_Content,
        /// 移动内容区域小节高亮
        Move_Measure,
        /// 改变ui状态
        Change_UI_1100,
        /// 改变ui（伴奏：和弦）
        Change_UI_1100_chord,
        /// 改变ui （伴奏：节奏）
        Change_UI_1100_chords_switch,
        ///  改变ui （伴奏：节奏+和弦）
        Change_UI_1100_rhythm,
        /// 移动下一组内容区域高亮
        Move_Content_Next_1100,
        /// 跳转末尾
        Move_To_End_1101,
        /// 走珠动画
        Animation_Capo,
        /// 闪烁
        Twinkle,
        /// 无需操作
        DoNothing,
        /// 本组所有内容播放完毕
        EndGroup,
    }

    /// 每个json对应一个对象
    public class VoiceGuideGroupModel
    {
        /// 音频组数组；四维数组，最里层的那个维度是一维数组，里面存放的是一个元素音频文件的集合，代表需要同时播放的语音文件
        public List<VoiceGuideAudioGroupModel> audioGroupArrArr;

        /// 音乐元素对应的事件数组
        public VoiceGuideEventModel[] eventModels;
    }

    /// 音频组
    public class VoiceGuideAudioGroupModel
    {
        /// <summary>
        /// A contiguous run of clip names from the group's mp3_list, handed to one speakGroup call;
        /// it can be empty.
        /// </summary>
        public string[] audioGroup;
        /// <summary>
        /// Position in mp3_list of the slice's last clip (range end minus one); events whose index
        /// equals it fire when the slice finishes. A slice covering clips 2 and 3 has 3 here.
        /// </summary>
        public int lastAudioIndex;
    }

    /// 播报事件模型
    public class VoiceGuideEventModel
    {
        /// <summary>
        /// Position in mp3_list after which the event fires; -1 means fire before any slice is
        /// played.
        /// </summary>
        public int index;
        public JSONNode data;
        /// <summary>
        /// Seconds to pause for a Wait event; when it is zero the player reads data["wait_time"]
        /// instead.
        /// </summary>
        public float wait_time;
        public string type;
        /// <summary>
        /// Wait must stay the first enum member: calModels uses (int)eventType &gt; 0 to mean every
        /// type except Wait.
        /// </summary>
        public VoiceGuideEventType eventType;

        /// 是否失活
        public bool isInactivation = false;

        /// <summary>
        /// Marks an event as already fired. The setter ignores Opern_Start events, so checks on
        /// isInactivation keep treating them as pending.
        /// </summary>
        public bool IsInactivation
        {
            set
            {
                if (eventType != VoiceGuideEventType.Opern_Start)
                {
                    isInactivation = value;
                }
            }
            get
            {
                return isInactivation;
            }
        }
    }
    #endregion


    #region 外部调用的方法


    /// <summary>
    /// 初始化数据 在此方法中只会解析json，但是实际播报会在Play 等方法中继续
    /// </summary>
    /// <param name="jsonData">播报数据</param>
    /// <param name="eventCallback">播报事件回调 可以null</param>
    public static void InitData(string jsonData, Action<VoiceGuideEventModel> eventCallback)
    {
        // Clearing first stops speech and nulls _models, so delayed continuations from an earlier
        // load see that their model is gone and return.
        ClearData();
        CLog.i(_tag, $"InitData: {jsonData}");

        // Only the type is set; index and data keep their defaults.
        Instance.groupEndModel = new VoiceGuideEventModel();
        Instance.groupEndModel.eventType = VoiceGuideEventType.EndGroup;

        Instance.calModels(jsonData);
        Instance.eventCallback = eventCallback;
    }

    public static bool HasData()
    {
        // True from InitData until ClearData, even if the JSON held no groups.
        return Instance._models != null;
    }

    /// <summary>
    /// 当前处于第几个item中
    /// </summary>
    /// <returns></returns>
    public static int GetCurrentIndex()
    {
        return Instance.curModelIndex;
    }

    public static bool IsPlaying()
    {
        // Reports the speech player's own flag, not the position in the groups.
        return AITTSPlayer.Instance.isPlaying;
    }

    /// <summary>
    /// 开始播放
    /// </summary>
    public static void Start()
    {
        if (Instance._models == null || Instance._models.Count == 0)
        {
            Instance.isVoiceGuideEnd = true;
            Debug.LogError("请先调用InitData!!!");
            return;
        }
        // Unlike Play, this always restarts at the first group and leaves isStart unchanged.
        Instance.curModelIndex = 0;
        Instance.PlayModel(Instance._models[0]);
    }

    private void PlayModel(VoiceGuideGroupModel model)
    {
        Instance.isVoiceGuideEnd = false;
        Instance.isGroupSpeakEnd = false;
        // Playback of a group always begins at slice 0.
        recursion_speakGroup(0, model);
    }

    /// <summary>
    /// 播放
    /// </summary>
    void recursion_speakGroup(int index, VoiceGuideGroupModel model)
    {
        // A model with no slice list only fires its index -1 events, then ends the group at once.
        if (model.audioGroupArrArr == null)
        {
            for (int i = 0; i < model.eventModels.Length; i++)
            {
                var eventModel = model.eventModels[i];

                if (eventModel.isInactivation)
                {
                    continue;
                }
                if (eventModel.index == -1)
                {
                    //直接触发
                    eventModel.IsInactivation = true;
                    if (eventCallback != null)
                        Loom.QueueOnMainThread(delegate ()
                        {
                            eventCallback(eventModel);
                        });
                }
            }

            // Ending a group advances curModelIndex so Next plays the following one. The EndGroup
            // event is skipped when every loaded event is opern_start or opern_end.
            Instance.curModelIndex++;
            Instance.isGroupSpeakEnd = true;
            //播报该组元素事件结束

            if (eventCallback != null && !isOnlyOpernStartAndOpernEnd())
                Loom.QueueOnMainThread(delegate ()
                {
                    eventCallback(Instance.groupEndModel);
                });
            return;
        }
        // Past the last slice, the group is finished and the same end steps run.
        if (index >= model.audioGroupArrArr.Count)
        {
            Instance.curModelIndex++;
            Instance.isGroupSpeakEnd = true;
            //播报该组元素事件结束
            if (eventCallback != null && !isOnlyOpernStartAndOpernEnd())
                Loom.QueueOnMainThread(delegate ()
                {
                    eventCallback(Instance.groupEndModel);
                });
            return;
        }

        VoiceGuideAudioGroupModel arrArr = model.audioGroupArrArr[index];
        string[] audioGroup = arrArr.audioGroup;

        // Index -1 events fire before the slice plays; they are then marked inactive, so only the
        // first slice of a group sends them (Opern_Start aside).
        if (model.eventModels != null)
        {
            for (int i = 0; i < model.eventModels.Length; i++)
            {
                var eventModel = model.eventModels[i];

                if (eventModel.isInactivation)
                {
                    continue;
                }

                if (eventModel.index == -1)
                {
                    //直接触发
                    eventModel.IsInactivation = true;
                    if (eventCallback != null)
                        Loom.QueueOnMainThread(delegate ()
                        {
                            eventCallback(eventModel);
                        });
                }
            }
        }

        // An empty slice plays nothing: its matching events fire at once and the next slice
        // follows in the same call chain.
        if (audioGroup.Length == 0)
        {
            #region 
            if (model.eventModels != null)
            {
                for (int i = 0; i < model.eventModels.Length; i++)
                {
                    var eventModel = model.eventModels[i];

                    if (eventModel.isInactivation)
                    {
                        continue;
                    }

                    if (eventModel.index == arrArr.lastAudioIndex)
                    {
                        eventModel.IsInactivation = true;
                        if (eventCallback != null)
                            Loom.QueueOnMainThread(delegate ()
                            {
                                eventCallback(eventModel);
                            });
                    }
                }
            }
            recursion_speakGroup(index + 1, model);



            #endregion



        }
        else
        {
            // 正常播放
            AITTSPlayer.Instance.speakGroup(audioGroup, delegate ()
            {
                //播报结束后触发播报过程中的触发事件
                if (model.eventModels != null)
                {
                    // After the slice's audio ends, matching events fire in array order up to the
                    // first matching Wait; any after it are held back until the wait has elapsed.
                    float waitTime = 0f;
                    int waitIndex = -1;

                    for (int i = 0; i < model.eventModels.Length; i++)
                    {
                        var eventModel = model.eventModels[i];
                        if (eventModel.isInactivation)
                            continue;
                        if (eventModel.index == arrArr.lastAudioIndex)
                        {
                            eventModel.IsInactivation = true;

                            if (eventModel.eventType == VoiceGuideEventType.Wait)
                            {
                                waitTime = eventModel.wait_time;

                                // A zero wait_time field falls back to the value inside the
                                // event's data object.
                                if (waitTime == 0f)
                                {
                                    waitTime = (float)eventModel.data["wait_time"];

                                }
                                waitIndex = i;
                                break;
                            }

                            if (eventCallback != null)
                                Loom.QueueOnMainThread(delegate ()
                                {

                                    eventCallback(eventModel);
                                });
                        }

                    }
                    if (waitIndex >= 0)
                    {
                        // The model may have been replaced by ClearData or a new InitData during
                        // the wait, so the continuation first checks it is still loaded.
                        CDelay.Delay(waitTime).onCallback = delegate (CDelay delay)
                        {
                            {
                                if (_models == null || !_models.Contains(model))
                                    return;
                                // When enableAPTrack is false the rest of the group is parked for
                                // Play; otherwise it continues right away.
                                if (!AITTSPlayer.Instance.enableAPTrack)
                                {
                                    delayAction = delegate ()
                                    {
                                        {
                                            // Scanning from the wait's own slot skips the wait,
                                            // now inactive, and fires the held-back events with
                                            // the same index before the next slice.
                                            for (int i = waitIndex; i < model.eventModels.Length; i++)
                                            {
                                                VoiceGuideEventModel eventModel = model.eventModels[i];
                                                if (eventModel.isInactivation)
                                                    continue;
                                                if (eventModel.index == arrArr.lastAudioIndex)
                                                {
                                                    eventModel.IsInactivation = true;
                                                    if (eventCallback != null)
                                                        Loom.QueueOnMainThread(delegate ()
                                                        {
                                                            eventCallback(eventModel);
                                                        });
                                                }

                                            }

                                            recursion_speakGroup(index + 1, model);

                                        }

                                    };
                                }
                                else
                                {

                                    for (int i = waitIndex; i < model.eventModels.Length; i++)
                                    {
                                        VoiceGuideEventModel eventModel = model.eventModels[i];
                                        if (eventModel.isInactivation)
                                            continue;
                                        if (eventModel.index == arrArr.lastAudioIndex)
                                        {
                                            eventModel.IsInactivation = true;
                                            if (eventCallback != null)
                                                Loom.QueueOnMainThread(delegate ()
                                                {
                                                    eventCallback(eventModel);
                                                });
                                        }

                                    }

                                    // Same steps as the parked version above, run immediately.
                                    recursion_speakGroup(index + 1, model);
                                }



                            }
                        };

                        // Returning here leaves the next slice to the delayed callback, so it is
                        // not started twice.
                        return;
                    }
                }
                // Without a matching Wait, the next slice starts as soon as the events are queued.
                recursion_speakGroup(index + 1, model);


            }, false);
        }
    }

    /// <summary>
    /// 播放音频组 由于接收的数据不是json解析得到的，拥有三个维度
    /// </summary>
    /// <param name="audioGroup"></param>
    /// <param name="endCallback"></param>
    public static void PlayAudioGroup(string[] audioGroup, Action endCallback)
    {
        // Stops current speech first; these clips are not tied to any loaded group and do not move
        // curModelIndex.
        Stop();
        AITTSPlayer.Instance.speakGroup(audioGroup, delegate ()
        {
            if (endCallback != null)
            {
                endCallback();
            }
        }, false);
    }

    /// <summary>
    /// 继续播放 -1失败
    /// </summary>
    public static int Play()
    {
        if (Instance._models == null)
            return -1;

        // After the first call, Play resumes: it runs any parked wait continuation, then calls
        // enableAPTrackPlay(1) and returns 0. The first call marks isStart and plays the group at
        // curModelIndex.
        if (Instance.isStart)
        {
            if (Instance.delayAction != null)
            {
                Instance.delayAction();

                Instance.delayAction = null;
            }


            AITTSPlayer.Instance.enableAPTrackPlay(1);
            return 0;
        }
        else
        {
            Instance.isStart = true;
        }

        return PlayWithIndex(Instance.curModelIndex);
    }

    /// <summary>
    /// 暂停
    /// </summary>
    public static void Pause()
    {
        // Only the player is paused; delayAction and curModelIndex stay as they are, so Play can
        // continue from here.
        AITTSPlayer.Instance.enableAPTrackPlay(0);
    }

    /// <summary>
    /// 停止
    /// </summary>
    public static void Stop()
    {
        AITTSPlayer.Instance.stopSpeak();
    }

    /// <summary>
    /// 继续播放下一个 0成功 -1失败
    /// </summary>
    public static int Next()
    {
        // Next does not increment curModelIndex itself; it plays whatever index the last finished
        // group advanced to, so calling it mid-group replays the current group.
        if (Instance._models == null || Instance._models.Count == 0)
        {
            Instance.isVoiceGuideEnd = true;
            Debug.LogError("请先调用InitData!!!");
            return -1;
        }

        if (Instance.curModelIndex >= Instance._models.Count)
        {
            Instance.isVoiceGuideEnd = true;
            return -1;
        }
        Instance.PlayModel(Instance._models[Instance.curModelIndex]);
        return 0;
    }


    public static int PlayWithIndex(int index)
    {
        if (Instance._models == null || Instance._models.Count == 0)
        {
            Debug.LogError("请先调用InitData!!!");
            Instance.isVoiceGuideEnd = true;
            return -1;
        }

        // Only the upper bound is checked; an index equal to the count ends the guide and returns
        // -1.
        if (index >= Instance._models.Count)
        {
            Instance.isVoiceGuideEnd = true;
            return -1;
        }

        Instance.curModelIndex = index;
        Instance.PlayModel(Instance._models[Instance.curModelIndex]);
        return 0;
    }
    /// <summary>
    /// 清空所有数据 把所有标志位恢复
    /// </summary>
    public static void ClearData()
    {
        CLog.i(_tag, $"ClearData");
        // Stops speech and forces the player's isPlaying flag off, then returns every flag to its
        // unloaded state; eventCallback and hasCapoAnimation keep their values.
        AITTSPlayer.Instance.stopSpeak();
        AITTSPlayer.Instance.isPlaying = false;
        Instance.isStart = false;
        Instance.hasStartAudio = false;
        Instance.hasEndAudio = false;
        Instance.endAudioEventCallback = null;
        Instance._models = null;
        Instance.curModelIndex = 0;
        Instance.isGroupSpeakEnd = false;
        Instance.isVoiceGuideEnd = true;
        Instance.delayAction = null;
    }
    #endregion

    #region 工具方法

    void calModels(string json)
    {
        // The root must be a JSON array of groups, each with mp3_list (clip names) and an optional
        // event array whose objects carry index, type, data and, for wait, wait_time.
        JSONArray jSONArray = JSONNode.Parse(json).AsArray;
        _models = new List<VoiceGuideGroupModel>();

        hasCapoAnimation = false;
        // Only the first group's first event and the last group's first event are checked for the
        // start and end markers.
        var firstEle = jSONArray[0];
        var lastEle = jSONArray[jSONArray.Count - 1];

        if (firstEle["event"] != null)
        {
            var firstEve = firstEle["event"].AsArray[0];
            string firstType = firstEve["type"];

            if ("opern_start".Equals(firstType))
            {
                Instance.hasStartAudio = true;
            }
        }
        if (lastEle["event"] != null)
        {
            var lastEve = lastEle["event"].AsArray[0];
            string lastType = lastEve["type"];

            if ("opern_end".Equals(lastType))
            {
                Instance.hasEndAudio = true;
            }
        }

        for (int i = 0; i < jSONArray.Count; i++)
        {
            //取出一句话
            JSONNode jSONNode = jSONArray[i];
            JSONArray jSONArr_clips = jSONNode["mp3_list"].AsArray;

            JSONArray jSONArr_events = jSONNode["event"].AsArray;

            VoiceGuideGroupModel model = new VoiceGuideGroupModel();
            // A group without events still gets a one-slot array, filled below with a DoNothing
            // event.
            VoiceGuideEventModel[] eventModels = new VoiceGuideEventModel[jSONArr_events == null
                || jSONArr_events.Count == 0 ? 1 : jSONArr_events.Count];


            List<VoiceGuideAudioGroupModel> arrArrs = new List<VoiceGuideAudioGroupModel>();

            //所有能触发音频事件 或者 语音停顿 变化的事件 
            if (jSONArr_events != null && jSONArr_events.Count > 0)
            {
                //遍历该数组 寻找所有 能触发音频事件 或者 语音停顿 
                List<int> indexes = new List<int>();
                for (int j = 0; j < jSONArr_events.Count; j++)
                {
                    VoiceGuideEventModel eventModel = new VoiceGuideEventModel();
                    var jSONNode_event = jSONArr_events[j];
                    eventModel.index = jSONNode_event["index"].AsInt;
                    eventModel.data = jSONNode_event["data"];

                    eventModel.type = jSONNode_event["type"];
                    eventModel.data = jSONNode_event["data"];
                    // Unknown type strings become DoNothing in ConvertType.
                    eventModel.eventType = ConvertType(eventModel.type);
                    if (eventModel.eventType == VoiceGuideEventType.Wait)
                    {
                        eventModel.wait_time = jSONNode_event["wait_time"];
                    }
                    eventModels[j] = eventModel;

                    // Every non-Wait event, and the last event whatever its type, makes its index
                    // a split point; a Wait elsewhere fires at its own index but does not split.
                    if ((int)eventModel.eventType > 0 || j == jSONArr_events.Count - 1)
                    {
                        //表示能作用与声音
                        indexes.Add(eventModel.index);
                    }
                }

                // Adjacent equal split points collapse into one, and stepping back rechecks the
                // same slot, so [2,2,2,5] becomes [2,5]; equal values that are not adjacent
                // remain.
                for (int index = 0; index < indexes.Count; index++)
                {
                    int tmpI = indexes[index];
                    if (index < indexes.Count - 1)
                    {
                        int tmpI1 = indexes[index + 1];
                        if (tmpI == tmpI1)
                        {
                            //去除重复值
                            indexes.RemoveAt(index + 1);
                            index--;
                        }
                    }
                }


                int count = indexes.Count;
                if (count > 0)
                {
                    //存放音频模块组
                    List<List<int>> lastArg = new List<List<int>>();
                    // Each inner list becomes a [start, end) range over mp3_list, and the outer
                    // list keeps them in playing order.
                    List<int> firstArg = new List<int>();

                    lastArg.Add(firstArg);

                    //至少存在两个情感点触发时间 才进入此处 因为第一位结束时取结尾
                    if (count > 1)
                    {
                        // Each range ends one past its split point and the next starts there:
                        // split points [1,3] with five clips give [0,2), [2,4) and [4,5), whose
                        // last clips 1, 3 and 4 are where the events fire.
                        for (int index = 0; index < count; index++)
                        {
                            firstArg = lastArg[lastArg.Count - 1];

                            //把最后一个值加上1 因为播放截止时间需要自动多1
                            int func_args = indexes[index] + 1;

                            if (index == 0)
                            {
                                //第一个就是最起始 除非第一个事件也是个其他事件 也跟随前一组播放了
                                if (func_args > 0)
                                    //或许出现 firstArg为空 不添加的情况 表示该情感点为空
                                    firstArg.Add(0);
                                // -1 as the first split point yields the empty range [0,0), so its
                                // events go out before any audio.
                                if (indexes[index] == -1)
                                {
                                    //表示此情感点必须在结尾时播报
                                    func_args = 0;

                                    firstArg.Add(func_args);
                                }
                            }

                            firstArg.Add(func_args);
                            if (firstArg.Count == 2)
                            {
                                //new 一个新的 作为下一起始
                                firstArg = new List<int>();
                                // The last split point also opens a tail range up to the end of
                                // mp3_list; if that point is the final clip, the tail is empty.
                                if (index != count - 1)
                                {
                                    firstArg.Add(func_args);
                                    lastArg.Add(firstArg);
                                }
                                else
                                {
                                    //最后一个出现些情感点 需要在该组第二维数组下新增一个一维数组
                                    firstArg.Add(func_args);


                                    //为了最后一个情感点添加下一个音频数组 不然丢失了最后的音频输出


                                    //这里记得如果存在后续情感点 所以添加结果应该是 声音组最后 且没有播放过的文件
                                    //声音组可能根本就没出现在json中 需要重新赋值 原始数据未知或者被丢失
                                    firstArg.Add(jSONArr_clips.Count);

                                    lastArg.Add(firstArg);
                                }
                            }
                        }
                    }
                    else
                    {
                        int value = indexes[0];

                        // A lone -1 split point gives an empty range followed by the whole clip
                        // list.
                        if (value == -1)
                        {
                            //只有一个情感点 且必须在结尾位置
                            firstArg.Add(0);
                            firstArg.Add(0);
                            //这种情况表示 在进入次方法前已经播放过第一句

                            //但是也有可能只有一个情感点 但是把第一句话都没触发啊 这样只有一个事件 但是需要播放 第一句话
                            //需要还原这种情况 
                            //情感点引导的播放音频文件 默认为从零开始
                            firstArg = new List<int>();
                            firstArg.Add(0);
                            firstArg.Add(jSONArr_clips.Count);
                            lastArg.Add(firstArg);
                        }
                        else if (value == 0)
                        {
                            //只有一个情感点 且为第一个 将进入此处
                            //情感点引导的播放音频文件 默认为空

                            //这种情况说明>0 才会获取物理音频 从这个物理音频开始播报才有此情感点 所以此值应该为0 来自定义音频组
                            //这种情况表示  此情感点优于第一句话播报 该句音频应该从第二句开始播报

                            firstArg.Add(value);
                            // A lone split point at 0 with four clips gives [0,1) then [1,4), so
                            // the event fires after the first clip.
                            firstArg.Add(value + 1);

                            if (value < jSONArr_clips.Count)
                            {
                                firstArg = new List<int>();
                                firstArg.Add(value + 1);
                                firstArg.Add(jSONArr_clips.Count);

                                lastArg.Add(firstArg);
                            }
                        }
                        else if (value > 0)
                        {
                            //这种情况表示 此情感点 应该作用于js文件的某一段音频文件结束时 按此思路 只存在一个情感点于非零位置时 应该在这段音频播放截止后播报语音
                            firstArg.Add(0);
                            // A lone split point at 2 with five clips gives [0,3) then [3,5); at
                            // the final clip the tail is empty, and with an index past the list no
                            // tail is added.
                            firstArg.Add(value + 1);

                            //后续继续增加播报所需音频文件
                            if (value < jSONArr_clips.Count)
                            {
                                firstArg = new List<int>();
                                firstArg.Add(value + 1);
                                firstArg.Add(jSONArr_clips.Count);

                                lastArg.Add(firstArg);
                            }
                        }
                    }



                    //根据lastArg 组装音频组数组
                    for (int index = 0; index < lastArg.Count; index++)
                    {
                        firstArg = lastArg[index];

                        // Equal bounds produce an empty slice that still carries lastAudioIndex,
                        // so its events fire without playing audio.
                        var firstArgIndex = firstArg[0];
                        var secondArgIndex = firstArg[1];
                        string[] audioClips = null;
                        if (firstArgIndex == secondArgIndex)
                        {
                            audioClips = new string[0];

                            VoiceGuideAudioGroupModel arrArr = new VoiceGuideAudioGroupModel();

                            arrArr.audioGroup = audioClips;
                            arrArr.lastAudioIndex = secondArgIndex - 1;

                            arrArrs.Add(arrArr);
                        }
                        else
                        {
                            // Copies clips start through end-1 into the slice in order.
                            audioClips = new string[secondArgIndex - firstArgIndex];

                            for (int i1 = 0, count1 = firstArgIndex; count1 < secondArgIndex; count1++)
                            {
                                audioClips[i1] = jSONArr_clips[count1];
                                i1++;
                            }
                            VoiceGuideAudioGroupModel arrArr = new VoiceGuideAudioGroupModel();

                            arrArr.audioGroup = audioClips;
                            arrArr.lastAudioIndex = secondArgIndex - 1;
                            arrArrs.Add(arrArr);
                        }


                    }
                }
            }
            else
            {
                //一维数组是需要同时播放的  这种情况在代码尾部细说

                VoiceGuideEventModel eventModel = new VoiceGuideEventModel();
                // The filler DoNothing event sits on the last clip, so the callback receives it
                // after all of the group's clips have played.
                eventModel.index = jSONArr_clips.Count - 1;
                eventModel.data = "";
                eventModel.type = "DoNothing";
                eventModel.eventType = VoiceGuideEventType.DoNothing;
                eventModels[0] = eventModel;
            }


            if (jSONArr_events == null || jSONArr_events.Count == 0)
            {
                // With no events the whole mp3_list becomes a single slice.
                string[] tmpArr = new string[jSONArr_clips.Count];

                for (int i1 = 0; i1 < jSONArr_clips.Count; i1++)
                {
                    tmpArr[i1] = jSONArr_clips[i1];
                }
                VoiceGuideAudioGroupModel arrArr = new VoiceGuideAudioGroupModel();

                arrArr.audioGroup = tmpArr;
                arrArr.lastAudioIndex = jSONArr_clips.Count - 1;
                arrArrs.Add(arrArr);
            }


            //这[一维数组] 里包含未解析出 音频组 这种情况是在json中 只有一个词的音频数组 且没有事件
            //此时最后以个变量只有这种情况下才是没有初始化
            if (arrArrs.Count == 0 && jSONArr_clips.Count > 0 && eventModels != null)
            {
                // This path keeps the clips as one slice but leaves the group with no events.
                VoiceGuideGroupModel newModel = new VoiceGuideGroupModel();


                string[] tmpArr = new string[jSONArr_clips.Count];

                for (int i1 = 0; i1 < jSONArr_clips.Count; i1++)
                {
                    tmpArr[i1] = jSONArr_clips[i1];
                }
                VoiceGuideAudioGroupModel arrArr = new VoiceGuideAudioGroupModel();

                arrArr.audioGroup = tmpArr;
                arrArr.lastAudioIndex = jSONArr_clips.Count - 1;

                arrArrs.Add(arrArr);

                newModel.audioGroupArrArr = arrArrs;
                newModel.eventModels = null;

                _models.Add(newModel);
            }
            else
            {
                model.audioGroupArrArr = arrArrs;
                model.eventModels = eventModels;

                _models.Add(model);
            }

        }
    }


    public bool isOnlyOpernStartAndOpernEnd()
    {
        // Counts events of any other type across all groups; the result is true only when that
        // count is zero and at least one group is loaded. Filler DoNothing events from groups
        // without events count as other types.
        bool result = false;
        if (_models == null || _models.Count == 0)
            return result;
        int count = 0;

        for (int i = 0; i < _models.Count; i++)
        {
            var info = _models[i];
            if (info.eventModels != null)
            {
                for (int j = 0; j < info.eventModels.Length; j++)
                {
                    if (info.eventModels[j].eventType != VoiceGuideEventType.Opern_Start && info.eventModels[j].eventType != VoiceGuideEventType.Opern_End)
                    {
                        count++;
                    }
                }
            }

        }


        if (count == 0)
        {
            result = true;
        }

        return result;
    }

    VoiceGuideEventType ConvertType(string type)
    {
        // Matching is exact and case-sensitive; unlisted strings fall back to DoNothing, and no
        // string here produces Twinkle or EndGroup.
        VoiceGuideEventType vgType = VoiceGuideEventType.DoNothing;
        if (type.Equals("opern_start"))
        {
            vgType = VoiceGuideEventType.Opern_Start;
        }
        else if (type.Equals("opern_end"))
        {
            vgType = VoiceGuideEventType.Opern_End;
        }
        else if (type.Equals("highlight_chord"))
        {
            vgType = VoiceGuideEventType.Highlight_Chord;
        }
        else if (type.Equals("wait"))
        {
            vgType = VoiceGuideEventType.Wait;
        }
        else if (type.Equals("move_measure"))
        {
            vgType = VoiceGuideEventType.Move_Measure;
        }
        else if (type.Equals("highlight_rhythm"))
        {
            vgType = VoiceGuideEventType.Highlight_Rhythm;
        }
        else if (type.Equals("highlight_beat"))
        {
            vgType = VoiceGuideEventType.Highlight_Beat;
        }
        else if (type.Equals("highlight_measure"))
        {
            vgType = VoiceGuideEventType.Highlight_Measure;
        }
        else if (type.Equals("move_content"))
        {
            vgType = VoiceGuideEventType.Move_Content;
        }
        else if (type.Equals("change_ui_1100"))
        {
            vgType = VoiceGuideEventType.Change_UI_1100;
        }
        else if (type.Equals("move_content_next_1100"))
        {
            vgType = VoiceGuideEventType.Move_Content_Next_1100;
        }
        else if (type.Equals("animation_capo"))
        {
            vgType = VoiceGuideEventType.Animation_Capo;
            // Parsing a capo event is what sets hasCapoAnimation; calModels clears it before each
            // load.
            hasCapoAnimation = true;
        }
        else if (type.Equals("change_ui_chords_switch"))
        {
            vgType = VoiceGuideEventType.Change_UI_1100_chords_switch;
        }
        else if (type.Equals("change_ui_chord"))
        {
            vgType = VoiceGuideEventType.Change_UI_1100_chord;
        }
        else if (type.Equals("change_ui_rhythm"))
        {
            vgType = VoiceGuideEventType.Change_UI_1100_rhythm;
        }
        else if (type.Equals("move_to_end_1101"))
        {
            vgType = VoiceGuideEventType.Move_To_End_1101;
        }


        return vgType;
    }
    #endregion
}
