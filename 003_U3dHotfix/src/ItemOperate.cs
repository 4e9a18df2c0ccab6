/*
 * An operation bar with remove and recognize children, attached to a timeline resource item and
 * pinned to a point on it.
 */
using U3dUtils;
using UnityEngine;

/// <summary>
/// 时间轴资源的操作条：移除按钮(remove)、识别按钮(recognize)；addToItem 把它挂到资源上
/// </summary>
public class ItemOperate : MonoBehaviour
{
    private const string _tag = "ItemOperate";

    public GameObject removeObj;
    public GameObject recognizeObj;

    /// <summary>
    /// Awake only runs once the object is active, so both fields stay unset until then.
    /// </summary>
    void Awake()
    {
        removeObj = gameObject.getChildByName("remove");
        recognizeObj = gameObject.getChildByName("recognize");
    }

    /// <summary>
    /// 挂到资源 item 下：anchor 为 item 上的锚点，pivot 为操作条自己的轴心，position 为相对锚点的偏移
    /// 例：anchor(1,0) pivot(1,1) position(0,0)，操作条右上角贴在 item 右下角
    /// </summary>
    public void addToItem(GameObject item, BIT.ResourceType resourceType, Vector2 anchor, Vector2 pivot, Vector2 position)
    {
        CSUtils.CLog.i(_tag, string.Format("addToItem.......{0}....{1}", item.name, resourceType));
        RectTransform rt = transform as RectTransform;
        // With worldPositionStays false the bar keeps its local values; equal min and max anchors
        // keep it at its own size instead of stretching.
        rt.SetParent(item.transform, false);
        rt.anchorMin = anchor;
        rt.anchorMax = anchor;
        rt.pivot = pivot;
        rt.anchoredPosition = position;
        gameObject.SetActive(true);
    }
}
