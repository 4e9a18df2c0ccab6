/*
 * Drives a vertical, scrollable list panel of course or exercise cards for an interactive game, in
 * a first-level and a second-level variant. Init looks up the UI nodes, sizes them to the current
 * UI screen, wires the arrow and close buttons and registers for the "RefreshIGListViewData"
 * event. InitData then stores the list data and builds the CardData array, and UICompRollList
 * turns those entries into CCard views through CardData.OnCreateCard. BranchSetIsPlay,
 * ReceiveEvent and the button handlers slide the panel in or out through _SetViewOpen with a
 * DOTween move, and card clicks go back through SetSelectCardEvent to the manager game. The user's
 * open or closed choice is kept in PlayerPrefs, and static fields hold the latest first- and
 * second-level instances.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using CSUtils;
using CSimpleJSON;
using fw;
using UI00;
using U3dUtils;
using DG.Tweening;

namespace U3dHotfix.IGames
{
    /// <summary>
    /// 交互游戏。目录面板脚本
    /// </summary>
    public class IGListView
    {
        //view
        private string _tag = "IGListView.课程列表";
        /// <summary>
        /// Root node of the whole panel, passed to Init; SetIsShow, BranchSetIsPlay and
        /// ReceiveEvent activate or deactivate it as a unit.
        /// </summary>
        public RectTransform m_root;
        private Image m_rootImg;
        /// <summary>
        /// Manager game that receives card selections through SelectGame; its
        /// currInitData.CalcIsGetPast is called before cards are refreshed.
        /// </summary>
        private GSimple1001_InteractGameManage igManage;
        /// <summary>
        /// Sliding container: _SetViewOpen moves its localPosition between openLPos and a position
        /// offset by the list width.
        /// </summary>
        private RectTransform list;
        /// <summary>
        /// Viewport handed to UICompRollList as m_optionBox; _SetViewOpen shows it before a
        /// slide-in and hides it after a slide-out finishes.
        /// </summary>
        private RectTransform listBox;
        private RectTransform m_bottom;
        /// <summary>
        /// Vertical progress line whose height is set from the combined height of finished cards in
        /// RefreshIGListViewData and Update.
        /// </summary>
        private RectTransform m_line;
        /// <summary>
        /// 卡片的预制体
        /// </summary>
        private RectTransform m_prefab;
        /// <summary>
        /// 关闭列表的按钮
        /// </summary>
        private Button m_arrowCloseBtn;
        /// <summary>
        /// 打开列表的按钮
        /// </summary>
        private Button m_arrowOpenBtn;
        /// <summary>
        /// 关闭（2级）列表的按钮
        /// </summary>
        private Button m_closeBtn;
        /// <summary>
        /// 打开的位置
        /// </summary>
        private Vector3 openLPos;

        //private data
        internal Dictionary<int, CCard> index_cardDic = new Dictionary<int, CCard>();
        /// <summary>
        /// Source data set by InitData. Button handlers, BranchSetIsPlay and SetSelectCardEvent
        /// read it without a null check, so InitData must have run before any of them fires.
        /// </summary>
        internal IGListData igArrData;
        /// <summary>
        /// One entry per card shown, rebuilt by RefreshIGListViewData. BranchSetIsPlay and
        /// ReceiveEvent index it with igArrData.currGameIndex, so that index has to fall inside
        /// this array.
        /// </summary>
        private CardData[] currDataArr;
        /// <summary>
        /// Roll list that lays out the cards and creates and discards CCard views as they scroll.
        /// </summary>
        private UICompRollList uiCompRoll = new UICompRollList();
        /// <summary>
        /// Card most recently clicked, written by the CCard click handler.
        /// </summary>
        internal CCard lastCard;
        /// <summary>
        /// Card of the game currently playing, set by BranchSetIsPlay and the
        /// "tag_clickOpenListView" event. Update skips its restricted-mode recount while this is
        /// null, and _SetIsShow reads its callSubGame.
        /// </summary>
        CardData cardData;//当前显示的卡片数据引用
        /// <summary>
        /// Index last sent to SelectGame. SetSelectCardEvent ignores a repeat of it, and
        /// _SetViewOpen resets it to -1 after each move so the same card can be chosen again.
        /// </summary>
        int lastIndex;
        /// <summary>
        /// Voice-guide index copied into each card's voiceGuideSelectIndex by BranchSetIsPlay and
        /// ChangeVoiceGuildSelectIndex.
        /// </summary>
        private int voiceGuideDataIndex = 0;
        /// <summary>
        /// 是否是2级列表
        /// </summary>
        public bool isLevel2ListPanel = false;//IGListData设置
        /// <summary>
        /// 大课题图标
        /// </summary>
        private Image m_titleIcon;
        /// <summary>
        /// Sprites read from the prefab's icon_music and icon_video nodes in Init.
        /// </summary>
        internal Sprite icon_music;
        internal Sprite icon_video;
        //标题
        private Text m_title;
        private Text m_index;
        private Text m_total;
        /// <summary>
        /// Backing field; Init loads it once from PlayerPrefs and later reads go through the getter
        /// without touching PlayerPrefs.
        /// </summary>
        private bool _arrowUserIsOpen;
        /// <summary> // 用户是否想（true打开/false收起）标记完成，新的键 
        /// </summary>
        private string tag_arrow_UserIsOpen;//key
        /// <summary>
        /// Every write is persisted as 1 or 0 under tag_arrow_UserIsOpen. That key is built from
        /// isLevel2ListPanel in RefreshIGListViewData, so the first and second level keep separate
        /// stored values.
        /// </summary>
        public bool arrowUserIsOpen
        {
            get => _arrowUserIsOpen;
            set
            {
                _arrowUserIsOpen = value;
                PlayerPrefs.SetInt(tag_arrow_UserIsOpen, _arrowUserIsOpen ? 1 : 0);
            }
        }

        public IGListView()
        {
            // The hash code is appended so that log lines from the two panel instances can be told
            // apart.
            _tag = "IGListView.课程列表." + this.GetHashCode();
        }

        /// <summary>
        /// 初始化（先于initData）
        /// </summary>
        /// <param name="m_root">列表根节点</param>
        public void Init(RectTransform m_root, GSimple1001_InteractGameManage igManage)
        {
            // Must be called before InitData. It caches every node, sizes the panel, loads the
            // saved open state and wires all button listeners.
            this.m_root = m_root;
            this.igManage = igManage;
            m_rootImg = m_root.GetComponent<Image>();

            // Each GetControl call resolves a child by its path under m_root; the paths describe
            // the prefab's hierarchy, so renaming a node in the prefab breaks the matching lookup.
            list = UITools.GetControl<RectTransform>(m_root, "list");
            var imgMusic = UITools.GetControl<Image>(m_root, "prefab/icon_music");
            var imgVideo = UITools.GetControl<Image>(m_root, "prefab/icon_video");

            listBox = UITools.GetControl<RectTransform>(m_root, "list/listBox");
            m_bottom = UITools.GetControl<RectTransform>(m_root, "list/listBox/m_bottom");
            m_line = UITools.GetControl<RectTransform>(m_root, "list/listBox/m_bottom/m_line");
            m_prefab = UITools.GetControl<RectTransform>(m_root, "list/listBox/m_bottom/m_prefab");
            m_arrowCloseBtn = UITools.GetControl<Button>(m_root, "list/m_arrowCloseBtn");
            m_arrowOpenBtn = UITools.GetControl<Button>(m_root, "list/m_arrowOpenBtn");
            m_closeBtn = UITools.GetControl<Button>(m_root, "list/m_closeBtn");
            //
            m_titleIcon = UITools.GetControl<Image>(m_root, "list/m_titleIcon");
            m_title = UITools.GetControl<Text>(m_root, "list/m_titleIcon/m_title");
            m_index = UITools.GetControl<Text>(m_root, "list/m_titleIcon/m_title/indexBox/m_index");
            m_total = UITools.GetControl<Text>(m_root, "list/m_titleIcon/m_title/indexBox/m_index/m_total");
            //
            CEventManager.Instance.Register("RefreshIGListViewData", RefreshIGListViewData);

            // The icon sprites are copied off the prefab nodes so that cards can use them without
            // those Image components.
            icon_music = imgMusic.sprite;
            icon_video = imgVideo.sprite;

            //变量
            Vector2 uIScreenSize = ScreenResolution.m_currUIScreenSize;
            // The list is stretched to the full UI screen height while keeping its own width.
            list.sizeDelta = new Vector2(list.rect.width, uIScreenSize.y);

            // 126 units are reserved at the top. listBox is placed one full width to the left,
            // with its top at half the screen height minus that gap, and it is shortened by the
            // same gap. With a screen height of 1080, listBox y is 540 - 126 = 414 and its height
            // is 954. The progress line is then 954 minus one card height.
            float diff = 126f;
            listBox.localPosition = new Vector3(-listBox.rect.width, uIScreenSize.y * 0.5f - diff);
            listBox.sizeDelta = new Vector2(listBox.rect.width, uIScreenSize.y - diff);
            m_bottom.sizeDelta = new Vector2(0, uIScreenSize.y); ;
            m_line.sizeDelta = new Vector2(3, listBox.sizeDelta.y - m_prefab.rect.height);

            //
            index_cardDic.Clear();
            lastCard = null;

            //数据：用户想（true打开/false收起）标记完成
            if (PlayerPrefs.HasKey(tag_arrow_UserIsOpen))
            {
                // A stored 1 means open. When no value is stored, the panel defaults to open.
                _arrowUserIsOpen = PlayerPrefs.GetInt(tag_arrow_UserIsOpen) == 1;
            }
            else
            {
                _arrowUserIsOpen = true;
            }

            //事件
            m_prefab.gameObject.SetActive(false);
            // The roll list is set up as vertical, with listBox as the viewport and m_bottom as
            // the content, before uiCompRoll.Init is called.
            UICompRollList.CParamer p = uiCompRoll.paramer;
            p.isHorizontal = false;
            p.m_optionBox = this.listBox;
            p.m_bottom = this.m_bottom;
            uiCompRoll.Init();
            this.openLPos = new Vector3(uIScreenSize.x, uIScreenSize.y * 0.5f, 0);
            // The final open position is (half the screen width, 0, 0); _SetViewOpen measures
            // every slide from this point.
            this.openLPos = new Vector3(uIScreenSize.x * 0.5f, 0, 0);
            //
            m_closeBtn.onClick.AddListener(() =>
            {
                arrowUserIsOpen = false;
                BranchSetIsPlay(true, true, igArrData.currGame, () => { });
            });
            // Before sliding closed, the handler records whether the list was already collapsed,
            // judging by its position. Left/right mode counts x beyond openLPos.x plus half the
            // list width as collapsed. For example, with openLPos.x = 960 and a width of 400, any
            // x above 1160 counts as collapsed.
            m_arrowCloseBtn.onClick.AddListener(() =>
            {
                Vector3 point = list.localPosition;
                if (isLevel2ListPanel && isUseUpDownAnim)
                {//上下动画: 注意2级列表，以 1级列表滚动条高度 作为 标准的高
                    arrowUserIsOpen = point.y > list.rect.height;//在顶部：说明收起的
                }
                else
                {//左右动画
                    arrowUserIsOpen = point.x > (openLPos.x + list.rect.width * 0.5f);//在右边：说明收起的
                }
                _SetViewOpen(false, true);
            });
            // Same position check as the close handler, then the panel slides open and
            // SetSelectCardEvent(false, -1) reselects the current game unless it equals lastIndex.
            m_arrowOpenBtn.onClick.AddListener(() =>
            {
                Vector3 point = list.localPosition;
                if (isLevel2ListPanel && isUseUpDownAnim)
                {//上下动画: 注意2级列表，以 1级列表滚动条高度 作为 标准的高
                    arrowUserIsOpen = point.y > list.rect.height;//在顶部：说明收起的。
                }
                else
                {//左右动画
                    arrowUserIsOpen = point.x > (openLPos.x + list.rect.width * 0.5f);//在右边：说明收起的
                }
                _SetViewOpen(true, true);
                SetSelectCardEvent(false, -1);
            });
            //这两这对：该位置的值最准备
            m_root.gameObject.SetActive(false);
            Vector3 closeLPos = -Vector3.right * list.rect.width;
            m_arrowCloseBtn.transform.localPosition = closeLPos;
            m_arrowOpenBtn.transform.localPosition = closeLPos;
        }

        /// <summary>
        /// 获得真正数据的课程索引
        /// </summary>
        public int GetIndex(int index)
        {
            // Maps a card position to the course index stored in its data. With no data, or a
            // position at or beyond the array length, the input is returned unchanged.
            if (currDataArr == null || index >= currDataArr.Length)
            {//异常值
                return index;
            }
            return currDataArr[index].igInitData.index;
        }

        /// <summary>
        /// 刷新视图数据。
        /// </summary>
        /// <param name="param"></param>
        private void RefreshIGListViewData(params object[] param)
        {
            // Handler for the "RefreshIGListViewData" event, also called directly by InitData; it
            // does nothing until both data and root exist.
            if (igArrData == null || this.m_root == null)
            {
                return;
            }
            // The root list and the second-level list get different titles; the text is then
            // auto-sized with 15 as the size argument.
            m_title.text = igArrData.isRootListView ? "本节目录" : "练习进度表";
            CText.GetTextAutoSize(m_title, 15);
            _tag = "IGListView.课程列表." + this.GetHashCode() + m_title.text;

            // Old roll-list entries are removed before the array is rebuilt, so a refresh never
            // leaves stale cards behind.
            uiCompRoll.RemoveAllData();

            int dataLength = igArrData.dataLength;
            bool is_IG1051 = false;
            float _line_high = 0;
            Rect m_prefab_rect = m_prefab.rect;
            List<int> visibleIndexList = new List<int>();
            bool isHide = false;

            #region 课程限制
            // In restricted mode (is_customization == 1), hidden exercises are dropped from the
            // list and the unlock progress may be raised.
            int is_customization = igArrData.data.is_customization;
            IGInitData.EnterType enterType = igArrData.data.enterType;
            if (is_customization == 1)//点播 且 限制
            {
                JSONArray modules = null;
                // The module list is read from the first sub entry, so restricted data needs at
                // least one sub entry here.
                if (igArrData.data.subInitDataArr[0].initJsonNode["modules"] != null)
                {
                    modules = igArrData.data.subInitDataArr[0].initJsonNode["modules"].AsArray;
                }
                //不显示：“播放进度”按钮
                if (dataLength == 1 && (modules == null || modules.Count < 2))
                {//就一节课程，且最多就只有一个练习题目
                    list.gameObject.SetActive(false);
                }
                else
                {
                    list.gameObject.SetActive(true);
                }

                // is_IG1051 is set to false above, so this counting runs in every restricted
                // refresh.
                if (!is_IG1051)
                {
                    // This counts exercises with is_hide 0 and records their positions in
                    // visibleIndexList, so card i later maps to
                    // subInitDataArr[visibleIndexList[i]]. For example, is_hide values [1,0,0]
                    // give dataLength 2, visibleIndexList [1,2] and isHide true.
                    dataLength = 0;
                    // This counts exercises with is_hide 0 and records their positions in
                    // visibleIndexList, so card i later maps to subInitDataArr[visibleIndexList[i]].
                    for (int i = 0; i < igArrData.data.subInitDataArr.Length; i++)
                    {//2024年9月24日16:47:18.1016作业论音符价值a 解锁列表展示逻辑.jpg
                        if (igArrData.data.subInitDataArr[i].is_hide == 0)
                        {
                            dataLength++;
                            visibleIndexList.Add(i);
                        }
                    }
                    // When every entry is hidden, all of them are shown and isHide stays false, so
                    // cards map to sub entries by position.
                    if (dataLength == 0)
                    {//都隐藏，就显示全部
                        dataLength = igArrData.dataLength;
                    }
                    else
                    {
                        isHide = true;
                    }
                }
                if (isHide)
                {
                    // The first visible exercise is made reachable. For example, if its index is 3
                    // and unlockProgress is 1, then SetNextUnlockProgress(3) is called.
                    var index = visibleIndexList[0];
                    if (index < igArrData.data.subInitDataArr.Length)
                    {
                        if (igArrData.unlockProgress < igArrData.data.subInitDataArr[index].index)
                        {//2024年09月27日20:39:55.626作业论音符价值a 解锁列表展示逻辑优化.jpg
                            igArrData.SetNextUnlockProgress(igArrData.data.subInitDataArr[index].index);
                        }
                    }
                }
            }

            #endregion

            // 每组具体数据
            currDataArr = new CardData[dataLength];
            for (int i = 0; i < dataLength; i++)
            {
                // Each card's size is taken from the prefab rect, so every card has the same
                // height.
                CardData cardData = new CardData(uiCompRoll, m_prefab.name, m_prefab_rect.width, m_prefab_rect.height);
                cardData.emploer = this;
                IGInitData igInitData = null;
                // Only restricted, non-subsection entry uses the visible-index mapping. Every
                // other case maps card i to sub entry i.
                if (is_customization == 1 && enterType != IGInitData.EnterType.subsection)//点播 且 限制 播放子游戏
                {
                    if (is_IG1051)
                    {
                        igInitData = igArrData.data.subInitDataArr[0];
                    }
                    else
                    {
                        if (isHide)
                        {
                            igInitData = igArrData.data.subInitDataArr[visibleIndexList[i]];
                        }
                        else
                        {
                            igInitData = igArrData.data.subInitDataArr[i];
                        }
                    }
                }
                else//非限制
                {
                    igInitData = igArrData.data.subInitDataArr[i];
                }
                cardData.igInitData = igInitData;
                cardData.gameType = igInitData.interact_type;
                cardData.is_customization = is_customization;
                cardData.enterType = enterType;
                currDataArr[i] = cardData;
                // _line_high adds up the heights of finished cards, meaning any state other than
                // null or learning. Three finished cards of height 100 give 300, and the line is
                // then set to 300 - 100 = 200.
                if (igInitData.getPastState != EGetPastState.e0_null && 
                    igInitData.getPastState != EGetPastState.e2_learning)
                {//做过的题
                    _line_high += cardData.high;
                }
            }
            // Show types are computed before the array is handed to the roll list.
            RefreshShowTypeOfCardData();
            // Cards are laid out with a (24, 0) offset.
            float currHeigh = uiCompRoll.SetDataArr(currDataArr, new Vector2(24, 0));//子课程初始化完成
            m_line.sizeDelta = new Vector2(m_line.rect.width, _line_high - m_prefab_rect.height);
            // The PlayerPrefs key depends on the level. Writes to arrowUserIsOpen after this point
            // use the key for this panel's level.
            tag_arrow_UserIsOpen = string.Format("InteractGameListView.m_arrow_UserIsOpen_{0}", this.isLevel2ListPanel);
            m_root.name = this.isLevel2ListPanel ? "IGListView.2级" : "IGListView.1级";
            if (this.isLevel2ListPanel)
            {
                // The second-level list canvas gets sortingOrder 3.
                list.GetComponent<Canvas>().sortingOrder = 3;
            }
            // The first level uses the two arrow buttons and the second level uses only the close
            // button.
            m_arrowCloseBtn.gameObject.SetActive(!this.isLevel2ListPanel);
            m_arrowOpenBtn.gameObject.SetActive(!this.isLevel2ListPanel);
            m_closeBtn.gameObject.SetActive(this.isLevel2ListPanel);
        }

        /// <summary>
        /// Sets showType on each card, in restricted mode only; otherwise cards keep their current
        /// value. Normal entry: finished cards, and unfinished cards whose __index + 1 is within
        /// unlockProgress, get 0. Unfinished cards beyond that get 0 only if a module has a nonzero
        /// study_status, and 1 otherwise. When such a card has no modules, only the current game's
        /// card gets 0. Subsection entry: cards with is_hide 0 get 0 and the others are left
        /// unchanged. Example: unlockProgress 2 and __index 2 gives 3 &gt; 2, so the card counts as
        /// beyond.
        /// </summary>
        public void RefreshShowTypeOfCardData()
        {
            if (currDataArr == null || currDataArr.Length == 0)
                return;
            if (igArrData == null)
                return;

            int is_customization = igArrData.data.is_customization;
            IGInitData.EnterType enterType = igArrData.data.enterType;
            if (is_customization == 1)//点播 且 限制
            {
                int unlockProgress = igArrData.unlockProgress;
                for (int i = 0; i < currDataArr.Length; i++)
                {
                    CardData cardData = currDataArr[i];
                    if (enterType != IGInitData.EnterType.subsection)//点播 且 限制(正常的情况，不是子游戏)
                    {
                        if (cardData.igInitData.getPastState == EGetPastState.e0_null ||
                            cardData.igInitData.getPastState == EGetPastState.e2_learning)
                        {
                            if (cardData.__index + 1 > unlockProgress)
                            {
                                //判断子游戏有没有开始学习
                                bool isOk = false;
                                // The loop stops at the first module that has started, meaning its
                                // study_status is present and not 0.
                                JSONArray modules = cardData.igInitData.initJsonNode["modules"].AsArray;
                                if (modules != null && modules.Count > 0)
                                {
                                    for (int j = 0; j < modules.Count; j++)
                                    {
                                        if (modules[j]["study_status"] != null)
                                        {//是否开始学习
                                            if (modules[j]["study_status"].AsInt != 0)
                                            {
                                                isOk = true;
                                                break;
                                            }
                                        }
                                    }
                                    if (isOk)
                                    {
                                        cardData.showType = 0;
                                    }
                                    else
                                    {
                                        cardData.showType = 1;
                                    }
                                }
                                else
                                {//2024年09月24日17:19:18.216-春2024暑期课件及新课件-UI优化1-性能优化.jpg
                                    // A card that is beyond the unlock point and has no modules
                                    // stays shown only if it is the game currently being played.
                                    if (cardData.__index == igArrData.currGameIndex)
                                    {
                                        cardData.showType = 0;
                                    }
                                    else
                                    {
                                        cardData.showType = 1;
                                    }
                                }
                            }
                            else
                            {
                                cardData.showType = 0;
                            }
                        }
                        else
                        {
                            cardData.showType = 0;
                        }
                    }
                    else//点播 且 限制 (限子游戏)
                    {
                        if (cardData.igInitData.is_hide == 0)
                        {
                            cardData.showType = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 初始化视图
        /// </summary>
        internal void InitData(IGListData igArrData)
        {
            // Sets the level from isRootListView, stores the panel in the matching static slot,
            // then builds the cards.
            this.igArrData = igArrData;
            isLevel2ListPanel = !igArrData.isRootListView;
            if (isLevel2ListPanel)
            {
                _instanceLv2 = this;
            }
            else
            {
                _instanceLv1 = this;
            }
            RefreshIGListViewData();//课程卡片创建
        }

        /// <summary>
        /// Called every frame. In restricted mode, with a current card set, it recomputes show
        /// types and recounts how many cards the progress line covers, then always lets the roll
        /// list update its cards.
        /// </summary>
        internal void Update()
        {
            if (uiCompRoll == null)
                return;
            if (igArrData != null && igArrData.data != null && igArrData.data.is_customization == 1)//点播 且 限制
            {
                if (this.cardData != null)
                {
                    RefreshShowTypeOfCardData();
                    // length counts the cards the line covers and index is the current card's
                    // position. isShow records whether the current card itself was counted:
                    // subsection counts every card, and otherwise finished cards and unfinished
                    // cards with a started module are counted.
                    int length = 0;
                    int index = 0;
                    bool isShow = false;
                    for (int i = 0; i < currDataArr.Length; i++)
                    {
                        CardData cardData = currDataArr[i];
                        bool flag = false;
                        if (this.cardData.__index == cardData.__index)
                        {
                            index = i;
                            flag = true;
                        }
                        if (igArrData.data.enterType == IGInitData.EnterType.subsection)
                        {
                            length++;
                        }
                        else
                        {
                            if (cardData.igInitData.getPastState == EGetPastState.e0_null ||
                                cardData.igInitData.getPastState == EGetPastState.e2_learning)
                            {
                                //判断子游戏有没有开始学习
                                CSimpleJSON.JSONArray modules = cardData.igInitData.initJsonNode["modules"].AsArray;
                                if (modules != null && modules.Count > 0)
                                {
                                    for (int j = 0; j < modules.Count; j++)
                                    {
                                        if (modules[j]["study_status"] != null)
                                        {//是否开始学习
                                            if (modules[j]["study_status"].AsInt != 0)
                                            {
                                                length++;
                                                if(flag)
                                                {
                                                    isShow = true;
                                                }
                                                break;
                                            }
                                        }
                                    }
                                }//2024年09月24日17:19:18.2165 - 春2024暑期课件及新课件-UI优化1 - 性能优化.jpg
                            }
                            else
                            {
                                length++;
                                if (flag)
                                {
                                    isShow = true;
                                }
                            }
                        }
                    }//for
                    // If the current card sits right after the counted cards and was not counted
                    // itself, one more card is added so that the line reaches it.
                    if (index == length)
                    {
                        if (!isShow)
                        {
                            length++;
                        }
                    }
                    // Example: cards of height 100, two finished cards and the current card at
                    // position 2 not yet started give length 3, so the line height is 300 - 100 =
                    // 200.
                    m_line.sizeDelta = new Vector2(m_line.rect.width, this.currDataArr[0].high * length - m_prefab.rect.height);
                }
                else
                {
                    // Restricted mode with no current card yet only logs the data.
                    Debug.Log($"igArrData: {igArrData}");
                }
            }
            uiCompRoll.UpdateCard();
        }

        // 分支控制面板的显示和隐藏
        public void BranchSetIsPlay(bool isPlay, bool isBtnClickOpen, InteractGameBase callSubGame, Action callback, string callLog = "")
        {
            // When the user triggered the call, isPlay true means the user chose closed and false
            // means open.
            Vector2 uIScreenSize = ScreenResolution.m_currUIScreenSize;
            Vector3 openLPos = new Vector3(uIScreenSize.x * 0.5f, uIScreenSize.y * 0.5f, 0);
            if (isBtnClickOpen)
            { //点击了关闭
                //IG内部处理
                arrowUserIsOpen = !isPlay;
            }
            // currIndex must be a valid position in currDataArr, because both branches index the
            // array with it.
            int currIndex = igArrData.currGameIndex;
            CLog.E(_tag, $"BranchSetIsPlay..列表显示与隐藏.{this.m_root.name}.....isPlay={isPlay}....isBtnClickOpen={isBtnClickOpen}/{currIndex}/isShowPlayManageClickView={igArrData.currGame.currInitData.isShowPlayManageClickView}/{this.m_root.name}.....{callLog}");
            // All selection marks are cleared and every card gets the current voice-guide index
            // before one card is marked again.
            foreach (var item in currDataArr)
            {
                item.cardSelectCount = 0;
                item.voiceGuideSelectIndex = voiceGuideDataIndex;
            }
            // Play mode marks the current card, resolves its sub game and slides the panel out
            // with isPause false. The callback runs after the move, immediately when there is no
            // animation, and the animation is skipped for the tuner game type.
            if (isPlay)
            {
                this.cardData = currDataArr[currIndex];
                cardData.cardSelectCount = 1;
                cardData.iGame = igArrData.GetSubIGame(currIndex, "");
                cardData.callSubGame = callSubGame;
                this._SetViewOpen(false, false, () =>
                {
                    callback?.Invoke();//执行子游戏初始化数据
                }, callSubGame.gameData.typeId != GWait1004_TunerGame.typeId_1004);
            }
            else
            {
                // Review mode recomputes pass states, shows the root and updates the counter. In
                // restricted normal entry the total reads "/?" except on the last card. With 5
                // cards, currIndex 2 shows "3/?", while currIndex 4 shows "5/5".
                igManage.currInitData.CalcIsGetPast();
                //试听回顾过来的。刷新视图
                this.m_root.gameObject.SetActive(true);
                m_index.text = $"{currIndex + 1}";
                if (igArrData.data.is_customization == 1 && igArrData.data.enterType != IGInitData.EnterType.subsection)
                {
                    m_total.text = $"/?";//从界面上不知道 有多少题目
                    if ((igArrData.currGameIndex + 1) == currDataArr.Length)
                    {
                        m_total.text = $"/{currDataArr.Length}";//小火龙界面的最后一题（针对上边的回调：callSubGame.gameData.typeId == 1004）
                    }
                }
                else
                {
                    m_total.text = $"/{currDataArr.Length}";
                }
                foreach (var item in index_cardDic)
                {
                    item.Value.Refresh();
                }
                // Review mode always opens the panel, whatever state was stored, except for the
                // kehou entry type, which stays closed.
                this.arrowUserIsOpen = true;
                if (igManage.currInitData.enterType == IGInitData.EnterType.kehou)
                {//为让 课后练习 不要展开
                    this.arrowUserIsOpen = false;
                }
                if (this.arrowUserIsOpen)
                {
                    // Scrolls so that the current card is visible. For cards after the first, the
                    // start is moved up by half a card: startPos 300 with a height of 100 becomes
                    // 250.
                    CardData currCardData = currDataArr[currIndex];
                    float startPos = currCardData.startPos;
                    if (currCardData.__index > 0) { startPos -= currCardData.high * 0.5f; }
                    uiCompRoll.SetCurrShowPos(startPos, currCardData.endPos);
                    this._SetViewOpen(arrowUserIsOpen, true, callback);
                }
                else
                {
                    // The closed path only updates the buttons; there is no slide and the callback
                    // is not invoked.
                    this._SetIsShow(arrowUserIsOpen, true);
                }
            }
        }

        /// <summary>
        /// 切换语音引导选中的索引
        /// </summary>
        public void ChangeVoiceGuildSelectIndex(int index)
        {
            // Positions at or beyond the card count are ignored. A valid call also clears every
            // card's selection mark.
            if (currDataArr == null || index >= currDataArr.Length)
            {
                return;
            }
            voiceGuideDataIndex = index;
            foreach (var item in currDataArr)
            {
                item.cardSelectCount = 0;
                item.voiceGuideSelectIndex = voiceGuideDataIndex;
            }
        }

        /// <summary>
        /// Only sets button and root visibility; it never hides the root. The second level shows
        /// only its close button, while the first level shows exactly one of its two arrows.
        /// isPause false hides all buttons, and then, if the current sub game does not show the
        /// play-manage click view and is not restricted, the root is activated.
        /// </summary>
        private void _SetIsShow(bool isViewOpen, bool isPause)
        {
            if (this.isLevel2ListPanel)
            {//二级：只能由用户点击关闭
                m_arrowCloseBtn.gameObject.SetActive(false);
                m_arrowOpenBtn.gameObject.SetActive(false);
                m_closeBtn.gameObject.SetActive(true);
            }
            else
            {//一级：关闭 和 打开，互斥
                if (isViewOpen)
                {
                    m_arrowCloseBtn.gameObject.SetActive(true);
                    m_arrowOpenBtn.gameObject.SetActive(false);
                }
                else
                {
                    m_arrowCloseBtn.gameObject.SetActive(false);
                    m_arrowOpenBtn.gameObject.SetActive(!this.isLevel2ListPanel);
                }
                m_closeBtn.gameObject.SetActive(false);
            }
            if (isViewOpen)
            {
                m_root.gameObject.SetActive(true);
            }

            if (!isPause)
            {//只有切换到下一题的时候（播放动画时）。。不能显得任何按钮
                m_arrowCloseBtn.gameObject.SetActive(false);
                m_arrowOpenBtn.gameObject.SetActive(false);
                m_closeBtn.gameObject.SetActive(false);

                /////////////////////////////////////////////////////回到进度面板

                if (cardData != null && !cardData.callSubGame.currInitData.isShowPlayManageClickView)
                {
                    if (cardData.callSubGame.currInitData.is_customization != 1)//不限制
                    {
                        this.m_root.gameObject.SetActive(true);
                    }
                }
            }
        }

        /// <summary> 上下动画开关：应该是动画有些同学看不懂 </summary>
        private bool isUseUpDownAnim = false;
        /// <summary>
        /// Open state passed in the latest _SetViewOpen call.
        /// </summary>
        private bool lastViewIsOpen = true;
        /// <summary>
        /// 收起显示视图
        /// </summary>
        /// <param name="isViewOpen"></param>
        private void _SetViewOpen(bool isViewOpen, bool isPause, Action callback = null, bool isAnim = true)
        {
            // The closed target is openLPos moved right by the list width, or up by 1.5 list
            // heights in up/down mode. With openLPos.x = 960 and a width of 400, the closed x is
            // 1360.
            _SetIsShow(isViewOpen, isPause);

            Vector3 startPos = Vector3.zero;
            Vector3 targetLPos = Vector3.zero;
            Rect listRect = list.rect;
            if (isLevel2ListPanel && isUseUpDownAnim)
            {
                targetLPos = this.openLPos + Vector3.up * (isViewOpen ? 0 : listRect.height * 1.5f);
            }
            else
            {
                targetLPos = this.openLPos + Vector3.right * (isViewOpen ? 0 : listRect.width);
            }
            // A copy is captured by the completion callback so that it uses this call's value.
            bool _isViewOpen = isViewOpen;
            lastViewIsOpen = isViewOpen;
            CLog.E(_tag, $"{ this.m_root.name}..动画......isViewOpen={isViewOpen}......isPause={isPause}.....startPos={startPos}/targetLPos={targetLPos}");
            // Without animation the list jumps to the target and the callback runs synchronously.
            if (!isAnim)
            {
                list.localPosition = targetLPos;
                lastIndex = -1;
                callback?.Invoke();
            }
            else
            {
                // When opening, content is shown before the slide so that it is visible while
                // moving in. When closing, it is hidden only after the 0.2 s slide completes.
                if (_isViewOpen)
                {//打开：1.在动画开始前
                    listBox.gameObject.SetActive(true);
                    m_titleIcon.gameObject.SetActive(true);
                }
                list.DOLocalMove(targetLPos, 0.2f).onComplete = () =>
                {
                    lastIndex = -1;//位移完了
                    listBox.gameObject.SetActive(_isViewOpen);
                    m_titleIcon.gameObject.SetActive(_isViewOpen);
                    callback?.Invoke();
                }; ;
            }
            
        }

        /// <summary>
        /// 显示还是隐藏
        /// </summary>
        /// <param name="isShow"></param>
        public void SetIsShow(bool isShow)
        {
            // Does nothing if the root is already in the requested state, which also avoids a
            // repeated log line.
            if (this.m_root.gameObject.activeSelf == isShow)
            {
                return;
            }
            CLog.E(_tag, $"SetIsShow....是否显示.....{isShow}");
            this.m_root.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// 选择卡片
        /// </summary>
        private void SetSelectCardEvent(bool isSelect, int index = -1)
        {
            // A negative index means the current game. A repeat of lastIndex is ignored.
            if (index < 0)
            {
                index = igArrData.currGameIndex;
            }
            if (index >= 0 && index == lastIndex)
            {
                return;
            }
            // Cards beyond unlockProgress are refused with a toast unless skipping is allowed;
            // lastIndex is then left unchanged. For example, unlockProgress 2 blocks index 3.
            if (index > igArrData.unlockProgress)
            {
                if (!IGListData.courseIsCanSkip)
                {
                    U3dUtils.SystemTipsUI.Toast("请先学完前面的课程", EToastType.Warning, -1, 0.5f);
                    return;
                }
            }
            lastIndex = index;
            voiceGuideDataIndex = index;
            // Both branches make the same SelectGame call.
            if (igArrData.currGame.currInitData.interact_type == 1101)
            {
                Debug.Log($"选择卡片.事件.3....index={index}....isSelect={isSelect}");
                igManage.SelectGame(index, isSelect);
            }
            else
            {
                Debug.Log($"选择卡片.事件.3....index={index}....isSelect={isSelect}");
                igManage.SelectGame(index, isSelect);
            }
        }

        /// <summary>
        /// Dispatches list events by name; unknown names are ignored.
        /// </summary>
        public void ReceiveEvent(string eventName, Dictionary<string, object> paraDic)
        {
            switch (eventName)
            {
                #region  新格式
                // Plays or reviews through BranchSetIsPlay without counting it as a user click, so
                // the stored choice is left alone.
                case "tag_isPlayToParent"://播放状态给父游戏 (同时也设置显示和隐藏)
                    bool isPlay = FieldGet_DictionarySO.GetBool(paraDic, "isPlay");
                    InteractGameBase callGame = FieldGet_DictionarySO.GetObj<InteractGameBase>(paraDic, "callGame");
                    BranchSetIsPlay(isPlay, false, callGame, () => { });
                    break;
                // Refreshes pass states and visible cards, shows the root, scrolls to the current
                // card, updates the counter with the same rules as BranchSetIsPlay, and slides
                // open.
                case "tag_clickOpenListView":// 1级列表.打开了卡片的子列表
                    CLog.E(_tag, $"一级列表打开二级列表................");
                    igManage.currInitData.CalcIsGetPast();
                    foreach (var item in index_cardDic)
                    {
                        item.Value.Refresh();
                    }
                    this.m_root.gameObject.SetActive(true);
                    {
                        this.cardData = currDataArr[igArrData.currGameIndex];
                        float startPos = cardData.startPos;
                        if (cardData.__index > 0) { startPos -= cardData.high * 0.5f; }
                        m_index.text = $"{igArrData.currGameIndex + 1}";
                        if (igArrData.data.is_customization == 1 && igArrData.data.enterType != IGInitData.EnterType.subsection)
                        {
                            m_total.text = $"/?";//从界面上不知道 有多少题目
                            if ((igArrData.currGameIndex + 1) == currDataArr.Length)
                            {
                                m_total.text = $"/{currDataArr.Length}";//小火龙界面的最后一题（针对上边的回调：callSubGame.gameData.typeId == 1004）
                            }
                        }
                        else
                        {
                            m_total.text = $"/{currDataArr.Length}";
                        }
                        uiCompRoll.SetCurrShowPos(startPos, cardData.endPos);
                        _SetViewOpen(true, true);
                    }
                    break;
                // Slides out with isPause false, which hides every button.
                case "tag_clickCloseListView":// 1级列表.关闭了卡片的子列表（也是2级列表右边按钮的作用）
                    this._SetViewOpen(false, false);
                    break;
                // Refreshes only the views currently registered in index_cardDic.
                case "tag_refreshCardOfListView":// 1级列表.刷新列表里卡片的状态
                    if (index_cardDic != null)
                    {
                        foreach (var item in index_cardDic)
                        {
                            item.Value.Refresh();
                        }
                    }
                    break;
                #endregion
                default://未知原因的时候
                    break;
            }

        }

        ///////////////////////////////////////////////////////////////////////////////
        // 数据
        public static IGListView _instanceLv1 = null;//:1级列表
        /// <summary>
        /// Latest instance of each level, assigned by InitData.
        /// </summary>
        public static IGListView _instanceLv2 = null;//:2级列表

        /// <summary>
        /// Per-card data given to the roll list; emploer links back to the view so that created
        /// cards can reach the prefab and the card map.
        /// </summary>
        public class CardData : UICompRollList.CardData
        {
            public IGListView emploer;

            public IGInitData igInitData;
            /// <summary> 卡片的选择数：0未被选择，1被选择
            /// </summary>
            public int cardSelectCount = 0;
            public InteractGameBase iGame;//公共数据
            public InteractGameBase callSubGame;//公共数据
            public int gameType;//课程类型 1001，1003，1004，1006，1005
            public IGInitData.EnterType enterType;
            /// <summary>
            /// 是否是定制（限制）试听。0 否。1 是。
            /// </summary>
            public int is_customization = 0;
            public int voiceGuideSelectIndex = -1;

            public CardData(UICompRollList uiCompRoll, string prefabName, float wide, float high) 
                : base(prefabName, wide, high) { }

            // 3.监听子类呼叫基类相关的方法
            public override UICompRollList.Card OnCreateCard(string prefabName)
            {
                // Clones the hidden prefab under the same parent with unit scale, then runs base
                // InitBase before this class's Init.
                RectTransform prefab = GameObject.Instantiate<RectTransform>(emploer.m_prefab);
                prefab.SetParent(emploer.m_prefab.parent);
                prefab.localScale = Vector3.one;
                CCard card = new CCard();
                card.emploer = this.emploer;
                card.InitBase(prefab);
                card.Init(prefab);
                return card;
            }

            /// <summary>
            /// Shows the course index and name.
            /// </summary>
            public override string ToString() => $"{igInitData.index}..{igInitData.name}";
        }

        //绑定工具类.// 1、RectTransform和Image。2、CanvasGroup
        public class CCard : UICompRollList.Card
        {
            /// <summary>
            /// A card view that the roll list reuses: _ResetInitData binds it to a data entry and
            /// _Discard unbinds it.
            /// </summary>
            private const string _tag = "CCard";
            // 自己的数据
            private static Color color_select = Color.white;
            private static Color color_def = Color.gray;
            /// <summary>
            /// Status colours made with CColor.SetColor from gray and a hex value; color_past marks
            /// passed cards and color_noPast marks cards played but not passed.
            /// </summary>
            private static Color color_past = CColor.SetColor(Color.gray, "20D08F");
            private static Color color_noPast = CColor.SetColor(Color.gray, "EE5F5F");
            public Image m_bg;//背景图
            public Image m_rootImg;
            public Image m_iconImg;//课程图标
            public Image m_indexBox;
            public Text m_name;
            public Text m_indexTex;
            public Button m_button;
            public CardData data;
            /// <summary>
            /// True when the bound course is a manager game (typeId_1001); it also controls the
            /// icon.
            /// </summary>
            private bool isIGManage;//当前有父游戏
            internal IGListView emploer;//
            /// <summary>
            /// Click rules: clicking the card of the current game, when that card is a manager
            /// game, sends "tag_clickOpenListView" to that manager. Any other click selects the
            /// card, and on the second level it also asks the manager to close this list.
            /// </summary>
            public void Init(RectTransform m_root)
            {
                m_rootImg = m_root.GetComponent<Image>();
                m_bg = UITools.GetControl<Image>(m_root, "m_bg");
                m_iconImg = UITools.GetControl<Image>(m_root, "m_icon");
                m_name = UITools.GetControl<Text>(m_root, "m_name");
                m_indexBox = UITools.GetControl<Image>(m_root, "m_indexBox");
                m_indexTex = UITools.GetControl<Text>(m_root, "m_indexBox/m_indexTex");
                m_button = UITools.GetControl<Button>(m_root, "");
                m_button.onClick.AddListener(() =>
                {
                    emploer.lastCard = this;
                    if (isIGManage && data == emploer.cardData)
                    {//重点点击：打开区域
                        // 只给父游戏发送设置“播放状态给父游戏”
                        GSimple1001_InteractGameManage callGame = data.iGame as GSimple1001_InteractGameManage;
                        if (callGame != null)
                        {
                            callGame.SendEventToManage("tag_clickOpenListView", null);
                        }
                        else
                        {
                            CLog.E(_tag, $"程序错误....{data.iGame}....{data.callSubGame}..");
                            U3dUtils.SystemTipsUI.Toast("程序错误", EToastType.Normal);
                        }
                    }
                    else
                    {
                        //重点点击：选择区域.试听 或 回顾 正式的
                        emploer.SetSelectCardEvent(true, data.__index);
                        if (emploer.isLevel2ListPanel)
                        {//面授二级列表备课回调
                            //给manage
                            emploer.igArrData.igMange.BranchSendEventToManage("tag_clickCloseListView", null);
                        }
                    }
                });
                // The selection background starts hidden; Refresh turns it on for the current
                // card.
                m_bg.gameObject.SetActive(false);
            }
            /// <summary>
            /// Binds this view to a data entry and registers it under __index, so loops over
            /// index_cardDic reach only cards that exist. The number shown is 1-based.
            /// </summary>
            protected override void _ResetInitData(UICompRollList.CardData cardData)
            {
                data = cardData as CardData;
                emploer.index_cardDic[data.__index] = this;
                //任何游戏加载前的信息
                m_name.text = data.igInitData.name;
                m_indexTex.text = (data.__index + 1).ToString();
                isIGManage = data.igInitData.interact_type == GSimple1001_InteractGameManage.typeId_1001;//父游戏
                m_iconImg.gameObject.SetActive(isIGManage);
                Refresh();
            }

            /// <summary>
            /// Unregisters the view so that later refresh loops skip it.
            /// </summary>
            protected override void _Discard()
            {
                emploer.index_cardDic.Remove(data.__index);
            }

            /// <summary>
            /// Shows the background only on the current game's card. Unfinished cards use
            /// color_select when current and color_def otherwise, passed and failed cards use their
            /// status colours, and any other state leaves the colour unchanged.
            /// </summary>
            public void Refresh()
            {
                m_bg.gameObject.SetActive(false);
                bool _isCurrSelect = emploer.igArrData.currGameIndex == data.__index;
                if (_isCurrSelect)
                {//选中的
                    m_bg.gameObject.SetActive(true);
                }
                //状态的颜色显示
                EGetPastState gpState = data.igInitData.getPastState;
                switch (gpState)
                {
                    case EGetPastState.e0_null:
                    case EGetPastState.e2_learning:
                        if (_isCurrSelect)
                        {//选中的
                            m_indexBox.color = color_select;
                        }
                        else
                        {//未选中的
                            m_indexBox.color = color_def;
                        }
                        break;
                    case EGetPastState.e1_getPast://过去题
                        m_indexBox.color = color_past;
                        break;
                    case EGetPastState.e2_noGetPast://没过去但游戏时
                        m_indexBox.color = color_noPast;
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
