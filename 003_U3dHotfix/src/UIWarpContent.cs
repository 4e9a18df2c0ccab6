/*
 * Lays out a horizontal list. Init clears the old cells, sizes the content to hold every cell,
 * then calls refresh. refresh turns the content's scroll offset into a range of visible data
 * indexes, destroys cells outside that range, builds the missing ones at fixed x positions, and
 * passes each visible cell to onInitializeItem. Cells are kept in a dictionary by data index,
 * which refresh and ClearWarpItem both change.
 */
using System.Collections.Generic;
using U3dUtils;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 横向循环列表：Init(数据个数) 按 cellWidth + cellWidthSpace 排出 content 的宽度，
/// 只为看得见的格子建节点，并用 onInitializeItem(格子节点, 数据序号) 让调用方填内容；滚动后 refresh 重新填
/// </summary>
public class UIWarpContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int dataIndex);

    /// <summary>
    /// 填格子内容的回调
    /// </summary>
    public OnInitializeItem onInitializeItem;

    public float cellWidth = 100;
    public float cellWidthSpace = 0;

    private int _dataCount;
    private RectTransform _content;
    /// <summary>
    /// Live cell objects keyed by data index; an entry exists only for an index that was visible at
    /// the last refresh.
    /// </summary>
    private readonly Dictionary<int, GameObject> _index_itemDic = new Dictionary<int, GameObject>();

    /// <summary>
    /// 格子的父节点：ScrollRect 的 content，没有时用子节点 "Content"
    /// </summary>
    public RectTransform content
    {
        get
        {
            if (_content == null)
            {
                ScrollRect scrollRect = GetComponent<ScrollRect>();
                if (scrollRect != null && scrollRect.content != null)
                {
                    _content = scrollRect.content;
                }
                else
                {
                    Transform child = transform.Find("Content");
                    if (child == null)
                    {
                        child = new GameObject("Content", typeof(RectTransform)).transform;
                        child.SetParent(transform, false);
                    }
                    _content = child as RectTransform;
                }
            }
            return _content;
        }
    }

    public void Init(int dataCount)
    {
        ClearWarpItem();
        _dataCount = dataCount;
        // Gaps go only between cells: 5 cells of width 100 with a space of 10 give 5*100 + 4*10 =
        // 540, and 0 cells give 0.
        float width = dataCount * cellWidth + Mathf.Max(0, dataCount - 1) * cellWidthSpace;
        content.gameObject.setContentSizeX(width);
        refresh();
    }

    /// <summary>
    /// 按 content 当前位置算出看得见的格子，建好缺的、收掉看不见的，再逐个调 onInitializeItem
    /// </summary>
    public void refresh()
    {
        float step = cellWidth + cellWidthSpace;
        float viewWidth = gameObject.getContentSize().x;
        if (viewWidth <= 0)
        {
            // A view with no measured width still shows about one cell's worth.
            viewWidth = cellWidth;
        }
        // Scrolling toward later cells moves the content left, so the negated x is how far into
        // the list the view starts.
        float offset = -content.gameObject.getPosition().x;
        // Example: step 110, offset 230 and view 300 give first = floor(230/110) = 2 and last =
        // floor(530/110) = 4, capped at the last data index. A step of 0 or less shows every
        // index.
        int first = step > 0 ? Mathf.Max(0, Mathf.FloorToInt(offset / step)) : 0;
        int last = step > 0 ? Mathf.Min(_dataCount - 1, Mathf.FloorToInt((offset + viewWidth) / step)) : _dataCount - 1;

        List<int> removeList = new List<int>();
        foreach (var item in _index_itemDic)
        {
            if (item.Key < first || item.Key > last)
            {
                removeList.Add(item.Key);
            }
        }
        for (int i = 0; i < removeList.Count; i++)
        {
            Destroy(_index_itemDic[removeList[i]]);
            _index_itemDic.Remove(removeList[i]);
        }

        for (int i = first; i <= last; i++)
        {
            GameObject go;
            if (!_index_itemDic.TryGetValue(i, out go))
            {
                go = new GameObject("item" + i, typeof(RectTransform));
                go.transform.SetParent(content, false);
                go.setContentSize(new Vector2(cellWidth, content.gameObject.getContentSize().y));
                go.setPosition(i * step, 0);
                _index_itemDic[i] = go;
            }
            // The callback runs for every visible cell on each refresh, including cells that
            // already existed, so callers must fill kept cells as well as new ones.
            if (onInitializeItem != null)
            {
                onInitializeItem(go, i);
            }
        }
    }

    /// <summary>
    /// 删除所有格子
    /// </summary>
    public void ClearWarpItem()
    {
        foreach (var item in _index_itemDic)
        {
            Destroy(item.Value);
        }
        _index_itemDic.Clear();
        // With the count at 0, a refresh before the next Init gives last = -1 and builds no cells.
        _dataCount = 0;
    }
}
