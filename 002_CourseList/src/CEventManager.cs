/*
 * Keeps an ordered listener list per event name. Send drops listeners whose Unity owner has been
 * destroyed, then calls the rest with the same argument array.
 */
using System;
using System.Collections.Generic;
using CSUtils;
using UnityEngine;

/// <summary>
/// 事件中心：按事件名注册监听，Send 时依注册顺序调用
/// 注册时带的 owner(Unity 物体)被销毁后，它的监听自动移除；UnRegister 只给事件名时移除该事件的全部监听
/// </summary>
public class CEventManager : Singleton<CEventManager>
{
    private const string _tag = "CEventManager";

    class Listener
    {
        public object owner;
        public Action<object[]> callback;
    }

    readonly Dictionary<string, List<Listener>> eventDic = new Dictionary<string, List<Listener>>();

    public void Register(string eventName, Action<object[]> callback)
    {
        Register(eventName, null, callback);
    }

    public void Register(string eventName, object owner, Action<object[]> callback)
    {
        List<Listener> list;
        if (!eventDic.TryGetValue(eventName, out list))
        {
            list = new List<Listener>();
            eventDic[eventName] = list;
        }
        // There is no duplicate check, so registering the same callback twice makes Send call it
        // twice.
        list.Add(new Listener { owner = owner, callback = callback });
    }

    public void UnRegister(string eventName)
    {
        eventDic.Remove(eventName);
    }

    public void UnRegister(string eventName, Action<object[]> callback)
    {
        List<Listener> list;
        if (eventDic.TryGetValue(eventName, out list))
        {
            // Matches by delegate equality and removes every entry for that callback, whatever its
            // owner.
            list.RemoveAll(e => e.callback == callback);
        }
    }

    public void Send(string eventName, params object[] args)
    {
        List<Listener> list;
        if (!eventDic.TryGetValue(eventName, out list))
        {
            CLog.i(_tag, "没有监听......" + eventName);
            return;
        }
        // The cast uses Unity's == operator, so destroyed objects count as null; a null or
        // non-Unity owner is never removed.
        list.RemoveAll(e => e.owner is UnityEngine.Object && (UnityEngine.Object)e.owner == null);
        // Iterating a copy lets callbacks register or unregister during Send, and a callback that
        // throws is logged without stopping the others.
        foreach (var e in list.ToArray())
        {
            try
            {
                e.callback(args);
            }
            catch (Exception ex)
            {
                CLog.Ex(_tag, "事件回调出错...." + eventName, ex);
            }
        }
    }
}
