/*
 * Tracks screen orientation for registered listeners and reports it together with the left
 * safe-area inset. AddListener stores a listener under a string key and calls it at once. Update
 * runs on the singleton's object each frame and drops listeners whose owner was destroyed. When
 * Screen.orientation differs from the last value seen, it sends a fresh BangsData to every
 * remaining listener.
 */
using System;
using System.Collections.Generic;
using CSUtils;
using UnityEngine;

namespace U3dUtils
{
    /// <summary>
    /// 刘海屏：LiuhaiWidth 刘海宽(屏幕像素，安全区左边的宽度)
    /// AddListener(owner, key, action) 马上回调一次当前屏幕方向和刘海宽，之后屏幕方向变了再回调；owner 销毁后移除，同 key 只留最后一个
    /// </summary>
    public class BangsDeviceUtils : U3dSingleton<BangsDeviceUtils>
    {
        private const string _tag = "BangsDeviceUtils";

        public class BangsData
        {
            public ScreenOrientation screenOrientation;
            public float liuHaiWidth;
        }

        class Listener
        {
            public Transform owner;
            public string key;
            public Action<BangsData> action;
        }

        readonly List<Listener> listenerList = new List<Listener>();
        ScreenOrientation lastOrientation;

        public float LiuhaiWidth
        {
            // safeArea.x is the left inset in pixels, so it is 0 when nothing intrudes on the left
            // edge.
            get { return Screen.safeArea.x; }
        }

        public void AddListener(Transform owner, string key, Action<BangsData> action)
        {
            // Earlier entries with this key are dropped first, so each key keeps one listener.
            listenerList.RemoveAll(l => l.key == key);
            var listener = new Listener { owner = owner, key = key, action = action };
            listenerList.Add(listener);
            // The orientation is recorded here, so the next Update does not report the same
            // orientation again as a change.
            lastOrientation = Screen.orientation;
            Call(listener, GetData());
        }

        BangsData GetData()
        {
            return new BangsData { screenOrientation = Screen.orientation, liuHaiWidth = LiuhaiWidth };
        }

        void Update()
        {
            // Unity reports a destroyed Transform as null, so listeners go away with their owner
            // even when the orientation never changes.
            listenerList.RemoveAll(l => l.owner == null);
            if (Screen.orientation == lastOrientation)
            {
                return;
            }
            lastOrientation = Screen.orientation;
            var data = GetData();
            CLog.i(_tag, "屏幕方向变了......" + data.screenOrientation + "...刘海宽..." + data.liuHaiWidth);
            // Looping over a copy lets a callback add or replace listeners without breaking the
            // loop.
            foreach (var listener in listenerList.ToArray())
            {
                Call(listener, data);
            }
        }

        void Call(Listener listener, BangsData data)
        {
            try
            {
                // A listener that throws is logged, and the others still run.
                listener.action(data);
            }
            catch (Exception ex)
            {
                CLog.Ex(_tag, "回调出错....." + listener.key, ex);
            }
        }
    }
}
