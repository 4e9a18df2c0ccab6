/*
 * A component that turns UGUI pointer down and up events on its GameObject into assignable
 * callbacks. Each callback is invoked only when set.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace U3dUtils
{
    /// <summary>
    /// UGUI 按下/抬起监听：CUGUI.Get(go).onPress = ui => {}; onLift = ui => {}
    /// </summary>
    public class CUGUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public Action<CUGUI> onPress;
        public Action<CUGUI> onLift;

        public static CUGUI Get(GameObject go)
        {
            // Reuses an existing component. Repeated Get calls on one object share the same
            // callbacks, and a new assignment replaces the old one.
            var ugui = go.GetComponent<CUGUI>();
            if (ugui == null)
            {
                ugui = go.AddComponent<CUGUI>();
            }
            return ugui;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (onPress != null)
            {
                onPress(this);
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (onLift != null)
            {
                onLift(this);
            }
        }
    }
}
