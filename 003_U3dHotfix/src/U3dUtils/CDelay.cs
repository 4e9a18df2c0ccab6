/*
 * Schedules callbacks by game time, unscaled time or frame count, driven by the CDelayRunner
 * singleton. Each frame the runner walks a snapshot of the shared delayList and calls
 * CDelay.Update on each. Static factories build an instance, and Add registers it in the list and,
 * when a key is given, in key_delayDic, breaking whichever delay held that key. A delay leaves the
 * list when its loops are used up, when isStopDelay is set, when its watched object is destroyed,
 * or when it is broken by key. Only the last two cases fire onBreakCallback. The FloatGradual
 * methods reuse a one-shot timer with a per-frame onUpdate and a final onFinish.
 */
using System;
using System.Collections.Generic;
using CSUtils;
using UnityEngine;

namespace U3dUtils
{
    /// <summary>
    /// 延时回调(按时间或按帧)，在帧循环里执行
    /// Delay(t)           t 秒后回调一次；Delay(t, n, key) 每 t 秒回调一次，共 n 次(currLoopCount 1..n)
    /// DelayFrame(n)      n 帧后回调；DelayFrame(n, m) 每 n 帧回调一次，共 m 次
    /// Wait(t, key, isReset) 同 key 已在计时则返回它，isReset=true 时重新计时
    /// key                同一个 key 只留一个，新的顶掉旧的；RemoveDelay(key) 中断它
    /// SetCallGo(obj)     物体(GameObject 或组件)销毁后中断
    /// 中断时调用 onBreakCallback；isStopDelay=true 只是停止，不再回调
    /// </summary>
    public class CDelay
    {
        private const string _tag = "CDelay";

        /// <summary>
        /// Runs on each firing, after the schedule has moved on, so currLoopCount already counts
        /// this firing.
        /// </summary>
        public Action<CDelay> onCallback;
        /// <summary>
        /// Runs when the delay is broken: through RemoveDelay, when a new delay takes its key, or
        /// when its watched object is destroyed. It does not run when loops finish or isStopDelay
        /// is set.
        /// </summary>
        public Action<CDelay> onBreakCallback;
        /// <summary>
        /// Setting this to true from outside makes the next Update remove the delay silently, with
        /// no callbacks.
        /// </summary>
        public bool isStopDelay;
        public int currLoopCount;
        public int loopTotalCount;
        public object callbackObj;
        public string key { get; private set; }

        float interval;
        float nextTime;
        bool isRealTime;
        int frameCount;
        int nextFrame;
        bool isFrame;
        bool isCallGo;
        UnityEngine.Object callGo;
        string callLog;
        Action<CDelay> onUpdate;
        Action<CDelay> onFinish;

        static float Now(bool isRealTime)
        {
            // Game time follows Time.timeScale, while unscaled time keeps running when timeScale
            // is 0.
            return isRealTime ? Time.unscaledTime : Time.time;
        }

        public static CDelay Delay(float time, bool isRealTime = false, string key = null)
        {
            return Delay(time, 1, key, isRealTime);
        }

        public static CDelay Delay(float time, string key)
        {
            return Delay(time, 1, key, false);
        }

        public static CDelay Delay(float interval, int loopCount, string key)
        {
            return Delay(interval, loopCount, key, false);
        }

        static CDelay Delay(float interval, int loopCount, string key, bool isRealTime)
        {
            var delay = new CDelay();
            delay.interval = interval;
            delay.isRealTime = isRealTime;
            // The first firing is one interval from now; with interval 0 it fires on the next
            // runner Update.
            delay.nextTime = Now(isRealTime) + interval;
            delay.loopTotalCount = loopCount;
            return Add(delay, key);
        }

        public static CDelay DelayFrame(int frame, bool isRealTime = false, string key = null)
        {
            return DelayFrame(frame, 1, key);
        }

        public static CDelay DelayFrame(int frame, int loopCount, string key = null)
        {
            var delay = new CDelay();
            delay.isFrame = true;
            delay.frameCount = frame;
            // Example: at frame 100 with frame 3, it fires once Time.frameCount reaches 103.
            delay.nextFrame = Time.frameCount + frame;
            delay.loopTotalCount = loopCount;
            return Add(delay, key);
        }

        public static CDelay Wait(float time, string key, bool isReset)
        {
            CDelay delay;
            // An existing delay under key is returned as it is, callbacks kept; isReset only moves
            // its time deadline.
            if (key != null && CDelayRunner.Instance.key_delayDic.TryGetValue(key, out delay))
            {
                if (isReset)
                {
                    delay.nextTime = Now(delay.isRealTime) + time;
                }
                return delay;
            }
            // With a null key nothing can be found, so each call makes a new one-shot game-time
            // delay.
            return Delay(time, 1, key, false);
        }

        public static CDelay Wait(float time, bool isRealTime, string key)
        {
            return Wait(time, key, false);
        }

        /// <summary>
        /// 在 time 秒内从 from 渐变到 to，每帧回调 (当前值, 进度0..1)；到 to 后回调 onEnd；key 同 Delay
        /// </summary>
        public static CDelay FloatGradual_fixedTime(float from, float to, float time, Action<float, float> onValue, Action onEnd = null, string key = null)
        {
            var delay = Delay(time, 1, key, false);
            var startTime = Now(false);
            delay.onUpdate = d => {
                // The ratio comes from elapsed game time. For example, 0 to 10 over 2 s gives 2.5
                // after 0.5 s. A time of 0 or less jumps straight to ratio 1.
                float ratio = time <= 0 ? 1 : Mathf.Clamp01((Now(false) - startTime) / time);
                onValue(Mathf.Lerp(from, to, ratio), ratio);
            };
            // onUpdate runs before the deadline check, so on the last frame it first passes an
            // interpolated value, and then this sends exactly to and 1.
            delay.onFinish = d => {
                onValue(to, 1);
                if (onEnd != null)
                {
                    onEnd();
                }
            };
            return delay;
        }

        /// <summary>
        /// 以每秒 speed 的速度从 from 渐变到 to
        /// </summary>
        public static CDelay FloatGradual_fixedSpeed(float from, float to, float speed, Action<float, float> onValue)
        {
            // Duration is distance over speed, so 0 to 10 at speed 5 takes 2 s. A speed of 0 or
            // less gives duration 0, which finishes on the next frame.
            return FloatGradual_fixedTime(from, to, speed <= 0 ? 0 : Mathf.Abs(to - from) / speed, onValue);
        }

        public static bool HasKey(string key)
        {
            return key != null && CDelayRunner.Instance.key_delayDic.ContainsKey(key);
        }

        /// <summary>
        /// 中断 key 对应的延时(调用 onBreakCallback)
        /// </summary>
        public static void RemoveDelay(string key)
        {
            CDelay delay;
            if (key != null && CDelayRunner.Instance.key_delayDic.TryGetValue(key, out delay))
            {
                delay.Break();
            }
        }

        /// <summary>
        /// go 销毁后中断这个延时；callLog 是中断时日志里的说明
        /// </summary>
        public CDelay SetCallGo(Component go, string callLog = null)
        {
            return SetCallGo((UnityEngine.Object)go, callLog);
        }

        public CDelay SetCallGo(GameObject go, string callLog = null)
        {
            return SetCallGo((UnityEngine.Object)go, callLog);
        }

        CDelay SetCallGo(UnityEngine.Object go, string callLog)
        {
            callGo = go;
            this.callLog = callLog;
            isCallGo = true;
            return this;
        }

        static CDelay Add(CDelay delay, string key)
        {
            // The first use of Instance creates the runner GameObject if none exists.
            var runner = CDelayRunner.Instance;
            if (key != null)
            {
                // The old holder of key is broken, firing its onBreakCallback, before the new
                // delay takes the key.
                RemoveDelay(key);
                delay.key = key;
                runner.key_delayDic[key] = delay;
            }
            runner.delayList.Add(delay);
            return delay;
        }

        void Break()
        {
            // Removing before the callback lets the callback register a new delay under the same
            // key without that delay being removed.
            Remove();
            if (onBreakCallback != null)
            {
                onBreakCallback(this);
            }
        }

        void Remove()
        {
            isStopDelay = true;
            var runner = CDelayRunner.Instance;
            runner.delayList.Remove(this);
            CDelay other;
            // The key entry is removed only if it still points to this delay, so a newer delay
            // with the same key stays registered.
            if (key != null && runner.key_delayDic.TryGetValue(key, out other) && other == this)
            {
                runner.key_delayDic.Remove(key);
            }
        }

        /// <summary>
        /// 每帧：到点就回调，次数用完就移除
        /// </summary>
        internal void Update()
        {
            if (isStopDelay)
            {
                Remove();
                return;
            }
            // callGo == null uses Unity's overloaded check, which is true once the object is
            // destroyed.
            if (isCallGo && callGo == null)
            {
                if (callLog != null)
                {
                    CLog.i(_tag, "物体已销毁，中断....." + callLog);
                }
                Break();
                return;
            }
            if (onUpdate != null)
            {
                onUpdate(this);
            }
            // The 0.0001 s margin lets a deadline count as reached despite float rounding.
            bool isTime = isFrame ? Time.frameCount >= nextFrame : Now(isRealTime) + 0.0001f >= nextTime;
            if (!isTime)
            {
                return;
            }
            currLoopCount++;
            // A loopTotalCount of 0 or less also ends after the first firing, since currLoopCount
            // is at least 1 here.
            if (currLoopCount >= loopTotalCount)
            {
                Remove();
                // Remove set isStopDelay. Clearing it here means callbacks of the final firing
                // read false, and it is set again after them.
                isStopDelay = false;
            }
            else if (isFrame)
            {
                nextFrame += frameCount;
            }
            else
            {
                // Adding to the old deadline instead of the current time keeps a fixed cadence.
                // Interval 1 with 3 loops started at t fires at t+1, t+2 and t+3, and a late frame
                // is made up on the following frames.
                nextTime += interval;
            }
            try
            {
                // On the last firing onFinish runs before onCallback. An exception in either is
                // logged with the key and does not stop other delays.
                if (onFinish != null && currLoopCount >= loopTotalCount)
                {
                    onFinish(this);
                }
                if (onCallback != null)
                {
                    onCallback(this);
                }
            }
            catch (Exception ex)
            {
                CLog.Ex(_tag, "延时回调出错....." + key, ex);
            }
            if (currLoopCount >= loopTotalCount)
            {
                isStopDelay = true;
            }
        }
    }

    /// <summary>
    /// 每帧驱动所有 CDelay
    /// </summary>
    public class CDelayRunner : U3dSingleton<CDelayRunner>
    {
        internal List<CDelay> delayList = new List<CDelay>();
        /// <summary>
        /// Holds at most one delay per key; entries leave only through Remove.
        /// </summary>
        internal Dictionary<string, CDelay> key_delayDic = new Dictionary<string, CDelay>();

        void Update()
        {
            // A snapshot lets callbacks add or remove delays. Delays added now first run next
            // frame, and Contains skips ones removed earlier in this pass.
            var arr = delayList.ToArray();
            for (int i = 0; i < arr.Length; i++)
            {
                if (delayList.Contains(arr[i]))
                {
                    arr[i].Update();
                }
            }
        }
    }
}
