/*
 * Virtualized scrolling list that lays items of several size types along one axis and keeps card
 * objects only for items inside the visible window. SetCurrDataArr turns the type array into
 * parallel start and end offset arrays and resizes the container. UpdateCard compares those
 * offsets with the window, which runs from the scroll offset to that offset plus the view length;
 * SetIndexPos and SetCurrDataArr end by calling it. ShowCard and DiscardCard move Card objects
 * between the per-index showCardArr slots and the per-type pools. Sizes and onNewCardEvent in
 * paramer must be set before SetCurrDataArr, because positions are computed there.
 */
using System;
using System.Collections.Generic;
using CSUtils;
using UnityEngine;

namespace UI00
{
    /// <summary>
    /// 按卡片类型排的滚动列表：SetCurrDataArr 给每个数据一个类型，按类型的宽高(SetCardTypeInfo)从 startOffect 起
    /// 沿滚动方向排开，间隔 cardInterval；只为看得见的数据建卡片(onNewCardEvent(类型))，
    /// 看不见的卡片 _Discard 后隐藏、按类型放回池里，下一个同类型的数据进入视野时复用(dataIndex 换成新的，再 _ResetInitData)
    /// m_optionBox 是可视区域，m_bottom 是卡片的容器，移动 m_bottom(anchoredPosition)就是滚动
    /// 拥有者每帧调 UpdateCard
    /// </summary>
    public class UIComp_List
    {
        private const string _tag = "UIComp_List";

        /// <summary>
        /// Sizes, startOffect and cardInterval only take effect at the next SetCurrDataArr, since
        /// the offsets are cached there.
        /// </summary>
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
            /// <summary>
            /// 第一个卡片前(和最后一个卡片后)的留白
            /// </summary>
            public float startOffect;
            /// <summary>
            /// Added after each card's end before the next card starts; no interval is counted
            /// after the last card.
            /// </summary>
            public float cardInterval;
            /// <summary>
            /// 新建某类型的卡片，要调 card.InitBase(根物体, 类型)
            /// </summary>
            public Func<string, Card> onNewCardEvent;

            /// <summary>
            /// Only the component along the scroll axis is used, both for layout in SetCurrDataArr
            /// and for pivot placement in ShowCard.
            /// </summary>
            internal Dictionary<string, Vector2> type_sizeDic = new Dictionary<string, Vector2>();

            public void ClearCardType()
            {
                type_sizeDic.Clear();
            }

            /// <summary>
            /// Registering the same type again replaces its size.
            /// </summary>
            public void SetCardTypeInfo(string type, float w, float h)
            {
                type_sizeDic[type] = new Vector2(w, h);
            }
        }

        /// <summary>
        /// Subclasses override the two hooks; the list sets dataIndex, cardType and the position
        /// itself before calling _ResetInitData.
        /// </summary>
        public abstract class Card
        {
            /// <summary>
            /// 显示的是第几个数据
            /// </summary>
            public int dataIndex = -1;
            public RectTransform m_root;
            /// <summary>
            /// Pool key; ShowCard overwrites it with the requested type, so a card goes back to the
            /// pool of the type it was last shown as.
            /// </summary>
            internal string cardType;

            /// <summary>
            /// onNewCardEvent has to call this, because ShowCard rejects a new card whose m_root is
            /// null.
            /// </summary>
            public void InitBase(RectTransform root, string cardType)
            {
                m_root = root;
                this.cardType = cardType;
            }

            /// <summary>
            /// 卡片(新建的或池里复用的)显示第 dataIndex 个数据
            /// </summary>
            protected virtual void _ResetInitData()
            {
            }

            /// <summary>
            /// 卡片离开视野(dataIndex 还是原来的)，之后隐藏并回到池里
            /// </summary>
            protected virtual void _Discard()
            {
            }

            /// <summary>
            /// Internal entry so the list can reach the protected hook; ShowCard catches and logs
            /// anything it throws.
            /// </summary>
            internal void ResetInitData()
            {
                _ResetInitData();
            }

            /// <summary>
            /// Called by DiscardCard, which catches and logs exceptions and still hides and pools
            /// the card.
            /// </summary>
            internal void Discard()
            {
                _Discard();
            }
        }

        public CParamer paramer = new CParamer();

        /// <summary>
        /// cardTypeArr, startPosArr, endPosArr and showCardArr share one length per data index and
        /// are replaced together in SetCurrDataArr.
        /// </summary>
        string[] cardTypeArr = new string[0];
        /// <summary>
        /// Leading-edge offset of each card along the scroll axis, measured from the container's
        /// start; entry 0 equals startOffect.
        /// </summary>
        float[] startPosArr = new float[0];
        /// <summary>
        /// Start plus the card's size along the axis; used for visibility tests and for the content
        /// length.
        /// </summary>
        float[] endPosArr = new float[0];
        /// <summary>
        /// Card now shown for each index, or null while that index is outside the window.
        /// </summary>
        Card[] showCardArr = new Card[0];
        /// <summary>
        /// Hidden cards waiting for reuse, keyed by cardType; kept across SetCurrDataArr calls, so
        /// a new data set reuses cards from the old one.
        /// </summary>
        Dictionary<string, List<Card>> type_poolDic = new Dictionary<string, List<Card>>();

        /// <summary>
        /// Only checks and logs missing settings; it neither throws nor builds anything, and the
        /// other methods skip their work when m_bottom or m_optionBox is null.
        /// </summary>
        public void Init()
        {
            if (paramer.m_bottom == null || paramer.m_optionBox == null || paramer.onNewCardEvent == null)
            {
                CLog.E(_tag, "Init...m_bottom、m_optionBox或onNewCardEvent没有设置......" + paramer.m_bottom + "/" + paramer.m_optionBox);
            }
        }

        /// <summary>
        /// 设数据(每个数据的卡片类型)：回收所有卡片，重新排位置，把 m_bottom 沿滚动方向的长度设为内容长度；
        /// resetPos 时滚回开头
        /// </summary>
        public void SetCurrDataArr(string[] cardTypes, bool resetPos)
        {
            // Old cards go back to the pools first, while showCardArr still matches the old data;
            // replacing the arrays first would lose them.
            for (int i = 0; i < showCardArr.Length; i++)
            {
                if (showCardArr[i] != null)
                {
                    DiscardCard(i);
                }
            }
            // Null counts as an empty list: no cards and a content length of 0.
            cardTypeArr = cardTypes ?? new string[0];
            startPosArr = new float[cardTypeArr.Length];
            endPosArr = new float[cardTypeArr.Length];
            showCardArr = new Card[cardTypeArr.Length];
            // Example, vertical with startOffect 10, interval 5 and heights 100 and 50: offsets
            // become 10–110 and 115–165, and the content length becomes 175.
            float pos = paramer.startOffect;
            for (int i = 0; i < cardTypeArr.Length; i++)
            {
                Vector2 size;
                // A type with no SetCardTypeInfo is logged and gets a zero size, so it takes no
                // length and only adds one interval.
                if (!paramer.type_sizeDic.TryGetValue(cardTypeArr[i], out size))
                {
                    CLog.E(_tag, "SetCurrDataArr...卡片类型没有设置大小(SetCardTypeInfo)......" + cardTypeArr[i]);
                }
                startPosArr[i] = pos;
                endPosArr[i] = pos + (paramer.isHorizontal ? size.x : size.y);
                pos = endPosArr[i] + paramer.cardInterval;
            }
            if (paramer.m_bottom != null)
            {
                // Sets the container's length along the scroll axis while keeping its anchors, so
                // the scroll range matches the layout.
                paramer.m_bottom.SetSizeWithCurrentAnchors(paramer.isHorizontal ? RectTransform.Axis.Horizontal : RectTransform.Axis.Vertical, GetContentLen());
            }
            if (resetPos)
            {
                // Scroll offset 0 puts the container at its anchored origin, which shows the
                // leading startOffect gap.
                SetScrollPos(0);
            }
            // Refreshing here shows cards for the new data at the current (or reset) offset
            // straight away.
            UpdateCard();
        }

        /// <summary>
        /// 滚到第 index 个卡片(第一个卡片前的留白也算在开头)
        /// </summary>
        public void SetIndexPos(int index = 0)
        {
            // An out-of-range index is only logged at info level and ignored.
            if (index < 0 || index >= startPosArr.Length)
            {
                CLog.i(_tag, "SetIndexPos...没有这个卡片......" + index + "/" + startPosArr.Length);
                return;
            }
            // Subtracting startOffect makes index 0 scroll to 0. Example: content 1000, view 400,
            // startOffect 10, card starting at 900: 890 is clamped to 600, the last full view.
            float scrollPos = startPosArr[index] - paramer.startOffect;
            // The Max(0, …) collapses the range to 0 when the content is shorter than the view.
            SetScrollPos(Mathf.Clamp(scrollPos, 0, Mathf.Max(0, GetContentLen() - GetShowRegionLen())));
            UpdateCard();
        }

        /// <summary>
        /// 按当前滚动位置：离开视野的卡片回收，进入视野的数据建(或复用)卡片
        /// </summary>
        public void UpdateCard()
        {
            // Without a container there is no scroll offset to read, so nothing is updated.
            if (paramer.m_bottom == null)
            {
                return;
            }
            float start = GetScrollPos();
            // Example: scroll offset 200 and view length 400 give the window 200–600.
            float end = start + GetShowRegionLen();
            // 先回收，池里有了再给新进来的用
            for (int i = 0; i < showCardArr.Length; i++)
            {
                // The strict comparisons need a real overlap, so a card ending exactly at start or
                // starting exactly at end counts as outside; with the window 200–600, a card at
                // 600–700 is discarded.
                if (showCardArr[i] != null && !(endPosArr[i] > start && startPosArr[i] < end))
                {
                    DiscardCard(i);
                }
            }
            for (int i = 0; i < showCardArr.Length; i++)
            {
                // Only empty slots are filled, so cards that are already shown keep their state
                // and are not initialized again.
                if (showCardArr[i] == null && endPosArr[i] > start && startPosArr[i] < end)
                {
                    ShowCard(i);
                }
            }
        }

        /// <summary>
        /// Fills one slot: reuse the most recently pooled card of the type or create one, then
        /// activate it, place it on the axis and call _ResetInitData.
        /// </summary>
        void ShowCard(int index)
        {
            string type = cardTypeArr[index];
            Card card = null;
            List<Card> pool;
            if (type_poolDic.TryGetValue(type, out pool))
            {
                // Pops from the end (last discarded first) and drops entries whose root object was
                // destroyed, until a live card is found or the pool is empty.
                while (card == null && pool.Count > 0)
                {
                    card = pool[pool.Count - 1];
                    pool.RemoveAt(pool.Count - 1);
                    if (card.m_root == null)
                    {
                        // 根物体已被销毁
                        card = null;
                    }
                }
            }
            if (card == null)
            {
                // With no factory the slot stays null, and the next UpdateCard tries this index
                // again.
                if (paramer.onNewCardEvent == null)
                {
                    return;
                }
                card = paramer.onNewCardEvent(type);
                // A failed creation is logged and the slot left null, so the next UpdateCard
                // retries it.
                if (card == null || card.m_root == null)
                {
                    CLog.E(_tag, "onNewCardEvent...没有建出卡片(或没调InitBase)......" + type);
                    return;
                }
            }
            // Set on fresh cards as well, so the pool key follows the requested type whatever
            // InitBase was given.
            card.cardType = type;
            card.dataIndex = index;
            showCardArr[index] = card;
            RectTransform rt = card.m_root;
            rt.gameObject.SetActive(true);
            // 按卡片的轴心放，让它的边正好在 startPos 上；另一个方向不动
            Vector2 pos = rt.anchoredPosition;
            // A type with no registered size is placed as if its size were zero, with its pivot on
            // the start offset.
            Vector2 size = paramer.type_sizeDic.ContainsKey(type) ? paramer.type_sizeDic[type] : Vector2.zero;
            if (paramer.isHorizontal)
            {
                // Example: start 20, width 200, pivot.x 0.5 gives x = 120, which puts the left
                // edge at 20.
                pos.x = startPosArr[index] + size.x * rt.pivot.x;
            }
            else
            {
                // Vertical offsets run downward, hence the minus sign. Example: start 20, height
                // 100, pivot.y 0.5 gives y = -70, which puts the top edge at -20.
                pos.y = -(startPosArr[index] + size.y * (1 - rt.pivot.y));
            }
            rt.anchoredPosition = pos;
            // If the hook fails, the error is logged and the card still stays shown for this
            // index.
            try
            {
                card.ResetInitData();
            }
            catch (Exception ex)
            {
                CLog.Ex(_tag, "卡片_ResetInitData出错......" + type + "/" + index, ex);
            }
        }

        void DiscardCard(int index)
        {
            Card card = showCardArr[index];
            // The slot is cleared before the hook runs, so an exception in _Discard cannot leave
            // the index marked as shown.
            showCardArr[index] = null;
            try
            {
                card.Discard();
            }
            catch (Exception ex)
            {
                CLog.Ex(_tag, "卡片_Discard出错......" + card.cardType + "/" + index, ex);
            }
            // A card whose root was destroyed is not pooled; it is just dropped.
            if (card.m_root == null)
            {
                return;
            }
            card.m_root.gameObject.SetActive(false);
            List<Card> pool;
            // A pool for a cardType is created on its first discard.
            if (!type_poolDic.TryGetValue(card.cardType, out pool))
            {
                pool = new List<Card>();
                type_poolDic[card.cardType] = pool;
            }
            pool.Add(card);
        }

        /// <summary>
        /// 滚动位置：横向 -x，竖向 y
        /// </summary>
        float GetScrollPos()
        {
            // Example: a horizontal container at x = -300, or a vertical one at y = 300, is
            // scrolled by 300.
            Vector2 pos = paramer.m_bottom.anchoredPosition;
            return paramer.isHorizontal ? -pos.x : pos.y;
        }

        void SetScrollPos(float scrollPos)
        {
            if (paramer.m_bottom == null)
            {
                return;
            }
            Vector2 pos = paramer.m_bottom.anchoredPosition;
            // Only the scroll-axis coordinate changes; the other coordinate is kept.
            paramer.m_bottom.anchoredPosition = paramer.isHorizontal ? new Vector2(-scrollPos, pos.y) : new Vector2(pos.x, scrollPos);
        }

        float GetShowRegionLen()
        {
            if (paramer.m_optionBox == null)
            {
                return 0;
            }
            // Reads the current rect each call, so resizing the view takes effect at the next
            // UpdateCard.
            Rect rect = paramer.m_optionBox.rect;
            return paramer.isHorizontal ? rect.width : rect.height;
        }

        /// <summary>
        /// 内容长度：最后一个卡片的末端再加一个 startOffect 的留白
        /// </summary>
        float GetContentLen()
        {
            // Empty data gives 0, and SetCurrDataArr applies that length to the container.
            return endPosArr.Length == 0 ? 0 : endPosArr[endPosArr.Length - 1] + paramer.startOffect;
        }
    }
}
