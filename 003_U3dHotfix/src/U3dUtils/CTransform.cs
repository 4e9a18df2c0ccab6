/*
 * Extension helpers on Component and Transform. They set only the x or y of a position while
 * keeping the other axes, and destroy every child of a Transform.
 */
using UnityEngine;

namespace U3dUtils
{
    /// <summary>
    /// Transform 辅助(也是扩展方法)：只改 x 或 y(isAnchoredPos 时 RectTransform 改 anchoredPosition，否则改 localPosition)，销毁所有子物体
    /// </summary>
    public static class CTransform
    {
        public static void SetPositionX(this Component component, float x, bool isAnchoredPos = true)
        {
            // The cast yields null for a plain Transform. That case falls back to localPosition,
            // the same as isAnchoredPos = false.
            var rt = component.transform as RectTransform;
            if (rt != null && isAnchoredPos)
            {
                rt.anchoredPosition = new Vector2(x, rt.anchoredPosition.y);
            }
            else
            {
                var pos = component.transform.localPosition;
                component.transform.localPosition = new Vector3(x, pos.y, pos.z);
            }
        }

        public static void SetPositionY(this Component component, float y, bool isAnchoredPos = true)
        {
            var rt = component.transform as RectTransform;
            if (rt != null && isAnchoredPos)
            {
                rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, y);
            }
            else
            {
                var pos = component.transform.localPosition;
                component.transform.localPosition = new Vector3(pos.x, y, pos.z);
            }
        }

        public static void DestroyAllChildren(this Transform tr)
        {
            // Object.Destroy only takes effect at the end of the frame. Until then the children
            // stay attached and are still counted by childCount.
            for (int i = tr.childCount - 1; i >= 0; i--)
            {
                Object.Destroy(tr.GetChild(i).gameObject);
            }
        }
    }
}
