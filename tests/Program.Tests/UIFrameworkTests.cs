/*
 * Covers UIManage's handling of panels and the two pooled list components. A TestPanel logs its
 * life-cycle callbacks, so tests can check opening by short or full name, parameter reading,
 * parent override, per-frame updates, close events, Destroy and reboot. UICompRollList and
 * UIComp_List are driven with fake cards. Their static counters record creation, reset and
 * discard, and tests check them along with card positions after scrolling. The constructor boots
 * the frame loop and registers the panel before each test. Static counters outlive a test, so each
 * list test zeroes them first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CSUtils;
using UI00;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// UI00: panels opened by name through UIManage, their life cycle on the frame loop, and the
    /// two pooled card lists.
    /// </summary>
    public class UIFrameworkTests
    {
        public UIFrameworkTests()
        {
            Frames.Boot();
            // One registration answers to both names, and the factory runs whenever no live
            // instance exists: at the first open, after Destroy, and after a boot.
            UIManage.RegisterUI(new UIRegisterData("Tests.TestPanel", new[] { "Tests.TestPanel", "TestPanel" }, () => new TestPanel()));
        }

        class TestPanel : UIBase
        {
            /// <summary>
            /// The order of entries is asserted, so each callback appends in the order it fires.
            /// </summary>
            public List<string> calls = new List<string>();
            public int updates;

            protected override string _GetUIPrefabPath() { return "Test/TestPanel"; }
            protected override Transform _GetUIParent() { return uiLayer3_ui; }
            protected override void _Init() { calls.Add("Init"); }
            protected override void _Close() { calls.Add("Close"); }
            protected override void _Update(float deltaTime) { updates++; }

            protected override void _Open(Dictionary<string, object> paraDic)
            {
                // callers pass "isUnlock"/"choiceSong", panels read them in lower case
                calls.Add("Open:" + paraDic.GetInt("isunlock") + "," + paraDic.GetStr("choicesong", "-") + "," + paraDic.GetBool("flag"));
            }
        }

        [Fact]
        public void UIManage_OpensByShortName_InitOnce_OpenEachTime_HonoursParentAndCloseEvent()
        {
            // The log later shows "3" read as the int 3, 2L as the string "2" and 1 as true.
            var panel = (TestPanel)UIManage.OpenObj("TestPanel", "isUnlock", "3", "choiceSong", 2L, "flag", 1);
            Assert.Same(UIBase.uiLayer3_ui, panel.m_rootRt.parent);
            Assert.Equal("TestPanel", panel.m_rootRt.name);

            // the full name reaches the same instance; reopening while open runs _Open again
            var parent = new GameObject("parent").transform;
            var closeLog = panel.calls;
            // "IsUnlock" in mixed case with a double 3.0 still reads as 3. choiceSong and flag are
            // absent, so the defaults "-" and False are logged.
            var paraDic = new Dictionary<string, object> { { "IsUnlock", 3.0 }, { "parent", parent }, { "onCloseEvent", (Action)(() => closeLog.Add("onCloseEvent")) } };
            Assert.Same(panel, UIManage.Open("Tests.TestPanel", paraDic));
            Assert.Same(parent, panel.m_rootRt.parent);
            Assert.True(panel.isOpen);

            UIManage.Close("TestPanel");
            Assert.False(panel.m_rootRt.gameObject.activeSelf);
            // A second Close on a closed panel adds nothing: the log holds one Close, followed by
            // the onCloseEvent passed at open.
            UIManage.Close("TestPanel");
            Assert.Equal(new List<string> { "Init", "Open:3,2,True", "Open:3,-,False", "Close", "onCloseEvent" }, panel.calls);

            // An unregistered name opens nothing and closing it does not throw.
            Assert.Null(UIManage.Open("NoSuchPanel", null));
            UIManage.Close("NoSuchPanel");
        }

        [Fact]
        public void UIManage_UpdatesWhileOpen_DestroyOrBootGivesANewInstance()
        {
            var panel = (TestPanel)UIManage.OpenObj("TestPanel");
            // One _Update per frame while open; after Close the count stays at 3.
            EngineLoop.RunFrames(3);
            Assert.Equal(3, panel.updates);
            UIManage.Close("TestPanel");
            EngineLoop.RunFrames(3);
            Assert.Equal(3, panel.updates);

            // reopening keeps the instance and its root; Destroy drops both
            Assert.Same(panel, UIManage.OpenObj("TestPanel"));
            UIManage.Destroy("TestPanel");
            // A frame is run so the destroy takes effect. m_rootRt then compares equal to null
            // through Unity's equality, hence Assert.True instead of Assert.Null.
            EngineLoop.RunFrame();
            Assert.True(panel.m_rootRt == null);
            var second = (TestPanel)UIManage.OpenObj("TestPanel");
            Assert.NotSame(panel, second);
            Assert.Equal("Init", second.calls[0]);

            // a reboot destroys every object, the panel's root included
            Frames.Boot();
            var third = (TestPanel)UIManage.OpenObj("TestPanel");
            Assert.NotSame(second, third);
            Assert.True(third.m_rootRt.parent == UIBase.uiLayer3_ui);
            EngineLoop.RunFrames(2);
            Assert.Equal(2, third.updates);
        }

        class RollData : UICompRollList.CardData
        {
            public static int created;
            public RectTransform bottom;

            /// <summary>
            /// Each card is 100 by 100, so 20 horizontal cards make content 2000 wide and card i
            /// starts at x = 100 * i.
            /// </summary>
            public RollData(RectTransform bottom) : base("card", 100, 100)
            {
                this.bottom = bottom;
            }

            /// <summary>
            /// Cards are parented under bottom so the active-count helper can see them.
            /// </summary>
            public override UICompRollList.Card OnCreateCard(string prefabName)
            {
                created++;
                var go = new GameObject(prefabName);
                go.transform.SetParent(bottom, false);
                var card = new RollCard();
                card.InitBase((RectTransform)go.transform);
                return card;
            }
        }

        class RollCard : UICompRollList.Card
        {
            public static int resets, discards;
            public RollData data;

            protected override void _ResetInitData(UICompRollList.CardData cardData)
            {
                resets++;
                data = (RollData)cardData;
            }

            protected override void _Discard()
            {
                discards++;
            }
        }

        static RectTransform NewView(Vector2 size, out RectTransform bottom)
        {
            var view = (RectTransform)new GameObject("view").transform;
            view.sizeDelta = size;
            // bottom is the content that moves to scroll; view gives the visible size.
            bottom = (RectTransform)new GameObject("bottom").transform;
            bottom.SetParent(view, false);
            return view;
        }

        [Fact]
        public void UICompRollList_ShowsOnlyVisibleCards_AndReusesThemFromThePool()
        {
            RollData.created = RollCard.resets = RollCard.discards = 0;
            RectTransform bottom;
            var list = new UICompRollList();
            list.paramer.isHorizontal = true;
            list.paramer.m_optionBox = NewView(new Vector2(300, 100), out bottom);
            list.paramer.m_bottom = bottom;
            list.Init();
            var arr = Enumerable.Range(0, 20).Select(i => new RollData(bottom)).ToArray();
            Assert.Equal(2000, list.SetDataArr(arr, Vector2.zero, 0));

            Func<int[]> shown = () => arr.Where(d => d._cardObj != null).Select(d => d.__index).ToArray();
            // Minus one leaves out bottom itself; inactive pooled cards are not returned by
            // GetComponentsInChildren.
            Func<int> active = () => bottom.GetComponentsInChildren<RectTransform>().Length - 1;
            Assert.Equal(new[] { 0, 1, 2 }, shown());
            Assert.Equal(200, arr[2]._cardObj.m_rootRt.anchoredPosition.x);

            // scrolling moves the content left: 0 and 1 leave, 3..5 come in (two of them pooled)
            bottom.anchoredPosition = new Vector2(-250, 0);
            // At -250 the visible span is 250..550, covering cards 2..5. Cards 0 and 1 are
            // discarded, 3 and 4 take them from the pool, and 5 is new. That gives 4 created and 3
            // + 3 = 6 resets.
            list.UpdateCard();
            Assert.Equal(new[] { 2, 3, 4, 5 }, shown());
            Assert.Equal(4, RollData.created);
            Assert.Equal(2, RollCard.discards);
            Assert.Equal(6, RollCard.resets);
            Assert.Same(arr[5], ((RollCard)arr[5]._cardObj).data);

            // 17 * 100 puts content at -1700 and shows 17..19. These three reuse pooled cards, so
            // creation stays at 4 and one card lies inactive.
            list.SetIndexPos(17);
            Assert.Equal(-1700, bottom.anchoredPosition.x);
            Assert.Equal(new[] { 17, 18, 19 }, shown());
            Assert.Equal(4, RollData.created);
            Assert.Equal(3, active());
        }

        class ListCard : UIComp_List.Card
        {
            /// <summary>
            /// Static because the factory is static; the test sets it through NewView's out
            /// parameter.
            /// </summary>
            public static RectTransform bottom;
            public static int created;

            public static UIComp_List.Card NewCardEvent(string cardType)
            {
                created++;
                var go = new GameObject(cardType);
                go.transform.SetParent(bottom, false);
                var card = new ListCard();
                // The card type goes into InitBase, which lets the list hand a recycled card only
                // to data of the same type.
                card.InitBase((RectTransform)go.transform, cardType);
                return card;
            }
        }

        [Fact]
        public void UIComp_List_LaysCardsOutByTypeSize_AndRecyclesByType()
        {
            ListCard.created = 0;
            var list = new UIComp_List();
            var p = list.paramer;
            p.m_optionBox = NewView(new Vector2(100, 200), out ListCard.bottom);
            p.m_bottom = ListCard.bottom;
            // Layout is 20 before the first card and 10 between cards, as traced in the comment
            // below.
            p.startOffect = 20;
            p.cardInterval = 10;
            p.onNewCardEvent = ListCard.NewCardEvent;
            p.SetCardTypeInfo("a", 100, 50);
            p.SetCardTypeInfo("b", 100, 100);
            list.Init();
            // a 20..70, b 80..180, a 190..240, b 250..350, a 360..410; content 410 + 20
            list.SetCurrDataArr(new[] { "a", "b", "a", "b", "a" }, true);
            Assert.Equal(430, ListCard.bottom.rect.height);

            Func<string[]> active = () => ListCard.bottom.Cast<Transform>().Where(t => t.gameObject.activeSelf)
                .Select(t => t.name + ":" + ((RectTransform)t).anchoredPosition.y).OrderBy(n => n).ToArray();
            // pivots are centred: a card's top edge sits on its start
            Assert.Equal(new[] { "a:-215", "a:-45", "b:-130" }, active());
            Assert.Equal(3, ListCard.created);

            // Index 3 starts at 250. Scrolling to 250 - 20 = 230 shows 230..430, which holds
            // indices 2, 3 and 4; indices 0 and 1 leave, and their cards are reused.
            list.SetIndexPos(3);
            Assert.Equal(230, ListCard.bottom.anchoredPosition.y);
            // index 3 (b) reuses the b card, index 4 (a) the a card of index 0
            Assert.Equal(new[] { "a:-215", "a:-385", "b:-300" }, active());
            Assert.Equal(3, ListCard.created);
        }
    }
}
