/*
 * Collects actions from any thread in a locked list and runs them on the main thread from Update.
 */
using System;
using System.Collections.Generic;
using CSUtils;

/// <summary>
/// 回到主线程执行：QueueOnMainThread 可在任意线程调用，动作在主线程下一次 Update 里按入队顺序执行
/// 第一次调用时建出执行它的物体，所以第一次要在主线程调用
/// </summary>
public class Loom : U3dSingleton<Loom>
{
    private const string _tag = "Loom";

    private readonly object _lock = new object();
    private List<Action> _actionList = new List<Action>();

    public static void QueueOnMainThread(Action action)
    {
        if (action == null)
        {
            return;
        }
        var loom = Instance;
        lock (loom._lock)
        {
            loom._actionList.Add(action);
        }
    }

    void Update()
    {
        List<Action> list;
        lock (_lock)
        {
            if (_actionList.Count == 0)
            {
                return;
            }
            // The list is swapped under the lock and run outside it, so actions can queue more
            // work (run next frame) without blocking. A throwing action is logged and the rest
            // still run.
            list = _actionList;
            _actionList = new List<Action>();
        }
        for (int i = 0; i < list.Count; i++)
        {
            try
            {
                list[i]();
            }
            catch (Exception ex)
            {
                CLog.Ex(_tag, "主线程回调出错.....", ex);
            }
        }
    }
}
