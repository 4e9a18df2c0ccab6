/*
 * Keeps two handler lists on one persistent singleton component and runs them from engine
 * callbacks. Timed handlers are keyed by string and polled in Update. Background/foreground
 * handlers fire from OnApplicationPause. Both lists drop entries whose owner has been destroyed,
 * using Unity's overloaded null test. Each handler runs inside its own try/catch, so one failure
 * is logged and the rest still run.
 */
using System;
using System.Collections.Generic;
using CSUtils;
using UnityEngine;

namespace U3dUtils
{
    /// <summary>
    /// 帧循环监听
    /// UpdateEventAdd(key, interval, owner, action)  每 interval 秒(0 是每帧)调用一次 action(距上次调用的秒数)；
    ///                                             同一个 key 只留最后一个；owner 销毁后自动移除
    /// RegisterAppIsBackRunEvent(owner, action)     应用切到后台 action(true)、回到前台 action(false)；owner 销毁后自动移除
    /// </summary>
    public class CMonoMonitor : U3dSingleton<CMonoMonitor>
    {
        private const string _tag = "CMonoMonitor";

        class UpdateEvent
        {
            public string key;
            public float interval;
            public GameObject owner;
            public Action<float> action;
            public float lastTime;
        }

        class BackRunEvent
        {
            public Transform owner;
            public Action<bool> action;
        }

        readonly List<UpdateEvent> updateEventList = new List<UpdateEvent>();
        readonly List<BackRunEvent> backRunEventList = new List<BackRunEvent>();

        public static void UpdateEventAdd(string key, float interval, GameObject owner, Action<float> action)
        {
            var list = Instance.updateEventList;
            // Replacing by key keeps one handler per key. lastTime starts at now, so the first
            // call comes one interval later rather than at once.
            list.RemoveAll(e => e.key == key);
            list.Add(new UpdateEvent { key = key, interval = interval, owner = owner, action = action, lastTime = Time.time });
        }

        public static void RegisterAppIsBackRunEvent(Transform owner, Action<bool> action)
        {
            Instance.backRunEventList.Add(new BackRunEvent { owner = owner, action = action });
        }

        void Update()
        {
            float now = Time.time;
            // Iterating a snapshot lets handlers add or remove events mid-loop. An event replaced
            // during this frame still runs once from the snapshot.
            foreach (var e in updateEventList.ToArray())
            {
                if (e.owner == null)
                {
                    updateEventList.Remove(e);
                    continue;
                }
                float deltaTime = now - e.lastTime;
                // The 0.0001 slack absorbs float error. With interval 1, last 10 and now 10.9999,
                // the sum is 0.9999 + 0.0001, which is not below 1, so it fires. Interval 0 never
                // skips, so that handler runs every frame.
                if (deltaTime + 0.0001f < e.interval)
                {
                    continue;
                }
                e.lastTime = now;
                try
                {
                    e.action(deltaTime);
                }
                catch (Exception ex)
                {
                    CLog.Ex(_tag, "Update 回调出错....." + e.key, ex);
                }
            }
        }

        /// <summary>
        /// 应用切到后台/回到前台时引擎调用
        /// </summary>
        void OnApplicationPause(bool isPause)
        {
            backRunEventList.RemoveAll(e => e.owner == null);
            foreach (var e in backRunEventList.ToArray())
            {
                try
                {
                    e.action(isPause);
                }
                catch (Exception ex)
                {
                    CLog.Ex(_tag, "后台运行回调出错.....", ex);
                }
            }
        }
    }
}
