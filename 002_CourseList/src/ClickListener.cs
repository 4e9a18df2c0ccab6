/*
 * Forwards pointer clicks on its GameObject to onClick and drops clicks that come within interval
 * seconds of the last accepted one. Get reuses an existing component but always overwrites its
 * interval.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 点击监听：ClickListener.Get(go).onClick = go => {}；interval 秒内的重复点击忽略
/// </summary>
public class ClickListener : MonoBehaviour, IPointerClickHandler
{
    public Action<GameObject> onClick;
    public float interval;

    float lastClickTime = float.MinValue;

    public static ClickListener Get(GameObject go, float interval = 0)
    {
        var listener = go.GetComponent<ClickListener>();
        if (listener == null)
        {
            listener = go.AddComponent<ClickListener>();
        }
        listener.interval = interval;
        return listener;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // With an interval of 0.5, a click at 1.0 s passes and one at 1.3 s is dropped; a dropped
        // click does not move lastClickTime.
        if (Time.unscaledTime - lastClickTime < interval)
        {
            return;
        }
        lastClickTime = Time.unscaledTime;
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
}
