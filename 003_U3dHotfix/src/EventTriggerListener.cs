/*
 * Routes UGUI pointer and drag events on one GameObject to delegates that can be assigned. Get
 * attaches the component once and returns it. Each overridden handler calls its delegate with the
 * GameObject and the event data when one is set. Because EventTrigger implements every event
 * handler interface, this component swallows drags that its parent would otherwise get, and
 * Execute passes such an event up the hierarchy.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 事件监听：EventTriggerListener.Get(go).onClick = (go, data) => {}
/// 点击、按下、抬起、拖拽开始/中/结束都回调 (物体, 事件数据)
/// Execute&lt;T&gt;(data, ExecuteEvents.X) 把事件接着传给父节点上能处理它的组件(自己挡住了下面的拖拽时用)
/// </summary>
public class EventTriggerListener : EventTrigger
{
    public Action<GameObject, PointerEventData> onClick;
    public Action<GameObject, PointerEventData> onPointerDown;
    public Action<GameObject, PointerEventData> onPointerUp;
    public Action<GameObject, PointerEventData> onBeginDrag;
    public Action<GameObject, PointerEventData> onDrag;
    public Action<GameObject, PointerEventData> onEndDrag;

    public static EventTriggerListener Get(GameObject go)
    {
        // A second Get returns the same component, so assigning onClick with = replaces the
        // earlier handler rather than adding one.
        var listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    /// <summary>
    /// The base method is not called, so entries in the inherited triggers list for these six
    /// events are not run.
    /// </summary>
    public override void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(gameObject, eventData);
        }
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        if (onPointerDown != null)
        {
            onPointerDown(gameObject, eventData);
        }
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        if (onPointerUp != null)
        {
            onPointerUp(gameObject, eventData);
        }
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        if (onBeginDrag != null)
        {
            onBeginDrag(gameObject, eventData);
        }
    }

    public override void OnDrag(PointerEventData eventData)
    {
        if (onDrag != null)
        {
            onDrag(gameObject, eventData);
        }
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        if (onEndDrag != null)
        {
            onEndDrag(gameObject, eventData);
        }
    }

    /// <summary>
    /// 把事件交给父节点链上第一个能处理 T 的物体
    /// </summary>
    public GameObject Execute<T>(BaseEventData eventData, ExecuteEvents.EventFunction<T> functor) where T : IEventSystemHandler
    {
        var parent = transform.parent;
        // Starting at the parent keeps this object's own handler from receiving the event again.
        // The result is the object that handled it, or null when there is no parent or no handler.
        return parent == null ? null : ExecuteEvents.ExecuteHierarchy(parent.gameObject, eventData, functor);
    }
}
