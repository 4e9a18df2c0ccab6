/*
 * Virtualizes a scrolling list. Every CardData keeps a one-dimensional span along the scroll axis,
 * and UpdateCard compares these spans with the visible window taken from m_bottom's anchored
 * position. Cards whose data leaves the window are discarded, hidden and pooled by prefab name.
 * Data entering the window takes a pooled card or asks its OnCreateCard for a new one. Layout
 * through SetDataArr or SetAddData only records positions, and the scroll helpers clamp the
 * position to the content length before refreshing. The data list and the pools are private state
 * shared by all these methods.
 */
using System;
using System.Collections.Generic;
using CSUtils;
using UnityEngine;

namespace UI00
{
    /// <summary>
    /// 滚动卡片列表：只为看得见的数据建卡片，看不见的卡片 _Discard 后隐藏、按 prefabName 放回池里，
    /// 下一个同 prefabName 的数据进入视野时复用(_ResetInitData)，池里没有才 OnCreateCard 新建
    /// m_optionBox 是可视区域，m_bottom 是卡片的容器，移动 m_bottom(anchoredPosition)就是滚动
    /// 卡片位置是 m_bottom 下的坐标：横向 x 往右增大，竖向 y 往下减小(负数)；
    /// startPos/endPos 是卡片沿滚动方向的起止距离(横向 x，竖向 -y)
    /// 拥有者每帧(或滚动后)调 UpdateCard
    /// </summary>
    public class UICompRollList
    {
        private const string _tag = "UICompRollList";

        public class CParamer
        {
            public bool isHorizontal;
            /// <summary>
            /// 卡片的容器，移动它来滚动
            /// </summary>
            public RectTransform m_bottom;
            /// <summary>
            /// 可视区域
            /// </summary>
            public RectTransform m_optionBox;
        }

        /// <summary>
        /// 一个卡片的数据；在视野里时 _cardObj 是显示它的卡片，否则为 null
        /// </summary>
        public abstract class CardData
        {
            public string prefabName;
            public float wide;
            public float high;
            /// <summary>
            /// SetDataArr 里的下标，或 SetAddData 给的 index
            /// </summary>
            public int __index;
            /// <summary>
            /// 0 显示，其它不显示(不建卡片，位置照留)
            /// </summary>
            public int showType;
            public float startPos;
            public float endPos;
            /// <summary>
            /// 卡片显示时设给它根物体的缩放
            /// </summary>
            public Vector3 localScale = Vector3.one;
            /// <summary>
            /// The list sets this in ShowCard and clears it in DiscardCard; a non-null value means
            /// a card is currently showing this data.
            /// </summary>
            public Card _cardObj;
            /// <summary>
            /// Anchored position inside m_bottom, given when the data is added and copied to the
            /// card when it is shown.
            /// </summary>
            public Vector3 m_lPos;

            public CardData(string prefabName, float wide, float high)
            {
                this.prefabName = prefabName;
                this.wide = wide;
                this.high = high;
            }

            /// <summary>
            /// 新建卡片(池里没有同 prefabName 的时)，要调 card.InitBase(根物体)
            /// </summary>
            public abstract Card OnCreateCard(string prefabName);
        }

        public abstract class Card
        {
            /// <summary>
            /// Must be set through InitBase before the list uses the card. A null or destroyed root
            /// keeps the card out of display and out of the pools.
            /// </summary>
            public RectTransform m_rootRt;

            public void InitBase(RectTransform rootRt)
            {
                m_rootRt = rootRt;
            }

            /// <summary>
            /// 卡片(新建的或池里复用的)显示 cardData
            /// </summary>
            protected virtual void _ResetInitData(CardData cardData)
            {
            }

            /// <summary>
            /// 卡片离开视野，之后隐藏并回到池里
            /// </summary>
            protected virtual void _Discard()
            {
            }

            internal void ResetInitData(CardData cardData)
            {
                _ResetInitData(cardData);
            }

            internal void Discard()
            {
                _Discard();
            }
        }

        public CParamer paramer = new CParamer();

        List<CardData> dataList = new List<CardData>();
        /// <summary>
        /// Hidden cards pooled per prefab name; a null name is stored under the empty string.
        /// </summary>
        Dictionary<string, List<Card>> prefabName_poolDic = new Dictionary<string, List<Card>>();
        /// <summary>
        /// Zero or less means the size of m_optionBox is used instead; see GetShowRegionLen.
        /// </summary>
        float showRegionLen;

        public void Init()
        {
            if (paramer.m_bottom == null || paramer.m_optionBox == null)
            {
                CLog.E(_tag, "Init...m_bottom或m_optionBox没有设置......" + paramer.m_bottom + "/" + paramer.m_optionBox);
            }
            // Init also discards the cards of any earlier data, so it can reset a list that is
            // reused.
            RemoveAllData();
        }

        /// <summary>
        /// 可视区域沿滚动方向的长度；不设时用 m_optionBox 的宽(横向)或高(竖向)
        /// </summary>
        public void SetUIShowRegionLen(float len)
        {
            showRegionLen = len;
        }

        /// <summary>
        /// 从 startPos 起沿滚动方向一个接一个排(间隔 interval)，加到列表里；
        /// 把 m_bottom 沿滚动方向的长度设为排到的最远处，并返回它
        /// </summary>
        public float SetDataArr(CardData[] dataArr, Vector2 startPos, float interval = 0, bool isUpdateCard = true)
        {
            // Vertical positions become positive distances by negating y. Example: vertical,
            // startPos (0, -20), heights 100 and interval 10 give spans 20..120 and 130..230, and
            // a content length of 230.
            float pos = paramer.isHorizontal ? startPos.x : -startPos.y;
            for (int i = 0; i < dataArr.Length; i++)
            {
                CardData data = dataArr[i];
                data.__index = i;
                // The cross-axis coordinate stays at startPos for every card, so this lays out a
                // single row or column.
                AddData(data, paramer.isHorizontal ? new Vector3(pos, startPos.y, 0) : new Vector3(startPos.x, -pos, 0));
                pos = data.endPos + interval;
            }
            // The length is the farthest endPos of all data in the list, including data added
            // earlier, not just this array.
            float len = GetContentLen();
            if (paramer.m_bottom != null)
            {
                paramer.m_bottom.SetSizeWithCurrentAnchors(paramer.isHorizontal ? RectTransform.Axis.Horizontal : RectTransform.Axis.Vertical, len);
            }
            if (isUpdateCard)
            {
                UpdateCard();
            }
            return len;
        }

        /// <summary>
        /// 加一个数据，放在 pos(m_bottom 下的坐标)；同一个数据再加就是挪位置(它的卡片重新显示)
        /// </summary>
        public void SetAddData(CardData data, Vector3 pos, int index, bool isUpdateCard = true)
        {
            data.__index = index;
            AddData(data, pos);
            if (isUpdateCard)
            {
                UpdateCard();
            }
        }

        void AddData(CardData data, Vector3 pos)
        {
            // Data that is already showing is discarded first, so its card is placed again on the
            // next UpdateCard.
            if (data._cardObj != null)
            {
                DiscardCard(data);
            }
            data.m_lPos = pos;
            data.startPos = paramer.isHorizontal ? pos.x : -pos.y;
            data.endPos = data.startPos + (paramer.isHorizontal ? data.wide : data.high);
            // Contains keeps re-added data from appearing twice, while its index and position are
            // still updated.
            if (!dataList.Contains(data))
            {
                dataList.Add(data);
            }
        }

        /// <summary>
        /// 回收所有卡片并清空数据；isResetPos 时滚回开头
        /// </summary>
        public void RemoveAllData(bool isResetPos = false)
        {
            for (int i = 0; i < dataList.Count; i++)
            {
                if (dataList[i]._cardObj != null)
                {
                    DiscardCard(dataList[i]);
                }
            }
            dataList.Clear();
            if (isResetPos)
            {
                SetScrollPos(0);
            }
        }

        /// <summary>
        /// 按当前滚动位置：离开视野的卡片回收，进入视野的数据建(或复用)卡片
        /// </summary>
        public void UpdateCard()
        {
            if (paramer.m_bottom == null)
            {
                return;
            }
            // The window is measured as distance along the scroll axis. For example, vertical
            // m_bottom at y 300 with a view 500 tall shows spans that overlap 300..800.
            float start = GetScrollPos();
            float end = start + GetShowRegionLen();
            // 先回收，池里有了再给新进来的用
            var arr = dataList.ToArray();
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i]._cardObj != null && !IsShow(arr[i], start, end))
                {
                    DiscardCard(arr[i]);
                }
            }
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i]._cardObj == null && IsShow(arr[i], start, end))
                {
                    ShowCard(arr[i]);
                }
            }
        }

        /// <summary>
        /// 滚到 __index 为 index 的卡片(第一个卡片前的留白也算在开头)
        /// </summary>
        public void SetIndexPos(int index = 0)
        {
            // When several data share the index, Find takes the first one in the list.
            CardData data = dataList.Find(d => d.__index == index);
            if (data == null)
            {
                CLog.i(_tag, "SetIndexPos...没有这个卡片......" + index);
                return;
            }
            // Leading space before the earliest card is subtracted. Example: with cards starting
            // at 20 and 130, the second card's index scrolls to 110, then the value is clamped.
            float first = float.MaxValue;
            for (int i = 0; i < dataList.Count; i++)
            {
                first = Mathf.Min(first, dataList[i].startPos);
            }
            SetScrollPos(ClampScrollPos(data.startPos - first));
            UpdateCard();
        }

        /// <summary>
        /// 让 startPos..endPos 这一段看得见：已经在视野里不动，否则滚到 startPos
        /// </summary>
        public void SetCurrShowPos(float startPos, float endPos)
        {
            float start = GetScrollPos();
            // The view moves only when the segment is partly hidden. It then aligns startPos with
            // the window start, clamped so the view does not scroll past the content end.
            if (startPos < start || endPos > start + GetShowRegionLen())
            {
                SetScrollPos(ClampScrollPos(startPos));
            }
            UpdateCard();
        }

        bool IsShow(CardData data, float start, float end)
        {
            // The comparisons are strict, so a card that only touches the window edge counts as
            // hidden.
            return data.showType == 0 && data.endPos > start && data.startPos < end;
        }

        void ShowCard(CardData data)
        {
            Card card = null;
            List<Card> pool;
            // Cards are taken from the end of the pool; destroyed ones are dropped until a live
            // card is found or the pool is empty.
            if (prefabName_poolDic.TryGetValue(data.prefabName ?? "", out pool))
            {
                while (card == null && pool.Count > 0)
                {
                    card = pool[pool.Count - 1];
                    pool.RemoveAt(pool.Count - 1);
                    if (card.m_rootRt == null)
                    {
                        // 根物体已被销毁
                        card = null;
                    }
                }
            }
            if (card == null)
            {
                card = data.OnCreateCard(data.prefabName);
                // Without a root, the data gets no card and an error is logged; later UpdateCard
                // calls try again.
                if (card == null || card.m_rootRt == null)
                {
                    CLog.E(_tag, "OnCreateCard...没有建出卡片(或没调InitBase)......" + data.prefabName + "/" + data.__index);
                    return;
                }
            }
            data._cardObj = card;
            RectTransform rt = card.m_rootRt;
            rt.gameObject.SetActive(true);
            rt.anchoredPosition3D = data.m_lPos;
            try
            {
                card.ResetInitData(data);
            }
            catch (Exception ex)
            {
                CLog.Ex(_tag, "卡片_ResetInitData出错......" + data.prefabName + "/" + data.__index, ex);
            }
            // Scale is applied after _ResetInitData, so data.localScale overrides any scale the
            // callback sets.
            rt.localScale = data.localScale;
        }

        void DiscardCard(CardData data)
        {
            Card card = data._cardObj;
            try
            {
                card.Discard();
            }
            catch (Exception ex)
            {
                CLog.Ex(_tag, "卡片_Discard出错......" + data.prefabName + "/" + data.__index, ex);
            }
            data._cardObj = null;
            // A card whose root was destroyed is not put back in a pool.
            if (card.m_rootRt == null)
            {
                return;
            }
            card.m_rootRt.gameObject.SetActive(false);
            List<Card> pool;
            if (!prefabName_poolDic.TryGetValue(data.prefabName ?? "", out pool))
            {
                pool = new List<Card>();
                prefabName_poolDic[data.prefabName ?? ""] = pool;
            }
            pool.Add(card);
        }

        /// <summary>
        /// 滚动位置：横向 -x，竖向 y
        /// </summary>
        float GetScrollPos()
        {
            Vector2 pos = paramer.m_bottom.anchoredPosition;
            // Scrolling forward moves m_bottom left (negative x) when horizontal and up (positive
            // y) when vertical, so both give a growing, non-negative scroll distance.
            return paramer.isHorizontal ? -pos.x : pos.y;
        }

        void SetScrollPos(float scrollPos)
        {
            if (paramer.m_bottom == null)
            {
                return;
            }
            Vector2 pos = paramer.m_bottom.anchoredPosition;
            paramer.m_bottom.anchoredPosition = paramer.isHorizontal ? new Vector2(-scrollPos, pos.y) : new Vector2(pos.x, scrollPos);
        }

        float ClampScrollPos(float scrollPos)
        {
            // Example: content of 230 in a view of 100 allows 0..130; content shorter than the
            // view allows only 0.
            return Mathf.Clamp(scrollPos, 0, Mathf.Max(0, GetContentLen() - GetShowRegionLen()));
        }

        float GetShowRegionLen()
        {
            // A positive length set by the caller wins. With no m_optionBox, the unset value is
            // returned as it is.
            if (showRegionLen > 0 || paramer.m_optionBox == null)
            {
                return showRegionLen;
            }
            Rect rect = paramer.m_optionBox.rect;
            return paramer.isHorizontal ? rect.width : rect.height;
        }

        float GetContentLen()
        {
            float len = 0;
            for (int i = 0; i < dataList.Count; i++)
            {
                // Uses the farthest end rather than a sum, so gaps and overlapping cards are
                // handled; an empty list gives 0.
                len = Mathf.Max(len, dataList[i].endPos);
            }
            return len;
        }
    }
}
