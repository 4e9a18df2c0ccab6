/*
 * Shows a horizontal, scrolling row of course cards and lets the user open a course's detail
 * panel. `_Init` runs first and wires up the controls, events and pay and MIDI callbacks that the
 * later methods rely on. `_Open` parses the course JSON it is given and builds the cards through
 * `RefreshCardData`. Each event handler fetches "course/standard2" again and rebuilds the cards
 * from the response. A card click fetches the course detail into `mobileDetailCourseData`, caches
 * it and opens "MobileDetailCourseListPanel". For piano, `piano_is_notation` is shared state:
 * while it is -1, a card click asks the user to pick a notation first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UI00;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using LitJson;
using U3dUtils;
using DG.Tweening;
using com.jaltavex.common;
using CSUtils;
using CSAdapter;
using CSimpleJSON;
using XLua;

namespace UI02
{
    public class CourseListPanel : UIBase
    {
        /// <summary>
        /// Log tag used when a course list response arrives after the panel has been destroyed.
        /// </summary>
        private const string _tag = "CourseListPanel";
        /// <summary>
        /// Optional overrides for the prefab path and parent, read by `_GetUIPrefabPath` and
        /// `_GetUIParent`.
        /// </summary>
        public static string prefabPath;
        public static Transform parent;
        /// <summary>
        /// Number of cards meant to fit on screen. `RefreshCardData` sets it to the card count when
        /// there are 1 to 3 cards, and to 4 otherwise.
        /// </summary>
        public int screenMaxNum = 3;
        public bool isInit = true;
        /// <summary>
        /// Piano notation choice: -1 means not chosen yet, and 0 and 1 are the two toggle states.
        /// It is seeded from the server's "is_notation" value, set by the switch panel's callback
        /// and reset to -1 on a login status change.
        /// </summary>
        private int piano_is_notation = -1;
        /// <summary>
        /// Course detail responses keyed as "id-name-instrument_type". `GetMobileCourseData` and
        /// `GetOldMobileCourseData` fill it, and `RefreshCourseInfoData` or a full clear empties
        /// it.
        /// </summary>
        public Dictionary<string, CSimpleJSON.JSONNode> mobileCourseJsonCacheDic = new Dictionary<string, CSimpleJSON.JSONNode>();
        /// <summary>
        /// Maps a card's data index to the card object currently showing it. Cards add themselves
        /// in `_ResetInitData` and remove themselves in `_Discard`.
        /// </summary>
        public Dictionary<int, CCard> index_cardDic = new Dictionary<int, CCard>();
        /// <summary>
        /// Roll list that lays out and owns the card objects built from `cardDataArr`.
        /// </summary>
        UICompRollList selectBox = new UICompRollList();
        /// <summary>
        /// Course id and lesson id taken from the open parameters, for opening a course straight
        /// away. `jumpId` is cleared after one attempt.
        /// </summary>
        private string jumpId;
        private string jumpLessonId;

        public bool isNeedRefrush;
        public bool isBuyAll;
        private Button buyBtn;
        private Button catalogBtn;
        private Button downLoadBtn;
        private Button introduceVideoBtn;
        private Button connectBtn;
        private GameObject switchPianoBtn;
        private Toggle pianoToggle1;
        private Toggle pianoToggle2;
        public RectTransform courseItemObj;
        private RectTransform optionBoxRect;
        private RectTransform m_bottomRect;
        private RectTransform m_stringsBg;

        /// <summary>
        /// One entry per element of the current JSON "data" array, in the same order, so a card's
        /// `__index` is its position in that array.
        /// </summary>
        public CardData[] cardDataArr;
        private object currData;
        private object mobileDetailParent;
        /// <summary>
        /// Latest course list JSON. `_Open` sets it and `GetCourseData` replaces it.
        /// </summary>
        public CSimpleJSON.JSONNode choiseCourseData;
        /// <summary>
        /// Detail JSON of the course most recently fetched. `OpenPanel` passes it on as "data".
        /// </summary>
        public CSimpleJSON.JSONNode mobileDetailCourseData;

        protected override string _GetUIPrefabPath()
        {
            // A non-null static `prefabPath` wins over the default path.
            if (prefabPath != null) { return CourseListPanel.prefabPath; }
            return "Prefabs/Course/CourseListPanel";
        }

        protected override Transform _GetUIParent()
        {
            // Uses the static parent when one is set; otherwise the panel goes under
            // `uiLayer3_ui`.
            if (parent != null)
            {
                return parent;
            }
            return uiLayer3_ui;
        }

        protected override void _Init()
        {

            // Every control path is relative to the prefab root, and the methods below use these
            // references without null checks. `_Init` must therefore finish before `_Open` or any
            // event handler runs.
            buyBtn = m_rootRt.GetControl<Button>("otherBtns/buyBtn", false);
            downLoadBtn = m_rootRt.GetControl<Button>("otherBtns/downLoadBtn", false);
            introduceVideoBtn = m_rootRt.GetControl<Button>("otherBtns/introduceVideoBtn", false);
            catalogBtn = m_rootRt.GetControl<Button>("otherBtns/catalog", false);
            connectBtn = m_rootRt.GetControl<Button>("otherBtns/connectBtn", false);

            // The device connect button is shown only for piano. `_Open` and `ChangeInstruments`
            // run the same check again.
            connectBtn.gameObject.SetActive(Singleton<ApplicationData>.Instance.instrumentType == InstrumentType.Piano);

            optionBoxRect = m_rootRt.GetControl<RectTransform>("optionBox", false);
            m_bottomRect = m_rootRt.GetControl<RectTransform>("optionBox/courseList", false);
            courseItemObj = m_rootRt.GetControl<RectTransform>("optionBox/courseList/courseItem", false);
            // The course item is only a template. `CardData.OnCreateCard` clones it for each card,
            // so the original stays hidden.
            courseItemObj.gameObject.SetActive(false);
            m_stringsBg = m_rootRt.GetControl<RectTransform>("optionBox/courseList/stringsBg", false);

            switchPianoBtn = m_rootRt.gameObject.getChildByName("optionBox/courseList/switchPianoBtn");
            pianoToggle1 = switchPianoBtn.GetControl<Toggle>("toggle1", false);
            pianoToggle2 = switchPianoBtn.GetControl<Toggle>("toggle2", false);

            switchPianoBtn.SetActive(Singleton<ApplicationData>.Instance.instrumentType == InstrumentType.Piano);
            // Both toggles open the notation switch panel instead of flipping on their own. The
            // switch panel's callback then sets the state.
            ClickListener.Get(pianoToggle1.gameObject).onClick = (go) =>
            {
                U3dSingleton<AudioManager>.Instance.PlayOpenSound();
                showPianoSwitchPanel();
            };
            ClickListener.Get(pianoToggle2.gameObject).onClick = (go) =>
            {
                U3dSingleton<AudioManager>.Instance.PlayOpenSound();
                showPianoSwitchPanel();
            };
            showPianoToggle(piano_is_notation);

            switchPianoBtn.setPositionX(40);
            switchPianoBtn.setContentSizeX(160);

            // The roll list needs its direction and its bottom and option box rects set before
            // `Init`.
            var p = selectBox.paramer;
            p.isHorizontal = true;
            p.m_bottom = m_bottomRect;
            p.m_optionBox = optionBoxRect;
            selectBox.Init();

            // A user who is not logged in is sent to the login panel, and the purchase flow does
            // not start.
            buyBtn.onClick.AddListener(() =>
            {
                ///防止没有登录购买
                if (!Singleton<UserHelper>.Instance.isLogin)
                {
                    Singleton<PanelManager>.Instance.ShowPanel("LoginPanel");
                    return;
                }
                XLuaUtils.lua_OpenGoPayCompulsoryNewPanel(0, "4", -404, true, false);
            });

            downLoadBtn.onClick.AddListener(() =>
            {
                DownLoadBtnClick();
            });

            introduceVideoBtn.onClick.AddListener(() =>
            {
                // Passes the intro video address, and the button to return to, to the guide panel
                // as a Lua table.
                LuaTable table = U3dSingleton<LuaManager>.Instance.GetLuaEnv().NewTable();
                table.Set("videoUrl", Singleton<ApplicationData>.Instance.introduceStandardCourseVideoUrl);
                table.Set("quitTargetPosObj", introduceVideoBtn.gameObject);
                Singleton<PanelManager>.Instance.ShowView("GuideTipPanel", null, table);
            });


            catalogBtn.onClick.AddListener(() =>
            {
                // Opens a fixed course catalog web page, then records a click statistic with the
                // user id and instrument type.
                NativeBridgeHelper.OpenURL("http://s.coursesite.example/web/h5/aiCourseList.html?instrument_type=0&course_ids=[245,250,167]", 0);
                Singleton<StatisticsManager>.Instance.Statistics("AI音乐学园", Singleton<UserHelper>.Instance.UID, Singleton<ApplicationData>.Instance.instrumentTypeInt.ToString(), "click", "课程列表", "");
            });
            connectBtn.onClick.AddListener(() =>
            {
                Singleton<PanelManager>.Instance.ShowPanel("DevicePanel", U3dNoSingleton<MainUIScene>.Instance.uiRoot.transform);
            });

            // Handlers are registered against `m_rootRt`. "RefreshCourseProgress" and
            // "Refresh_CourseListPanel" both reach the same refetch-and-rebuild handler.
            Singleton<CEventManager>.Instance.Register("RefreshCourseInfoData", m_rootRt, RefreshCourseInfoData);
            Singleton<CEventManager>.Instance.Register("RefreshCourseProgress", m_rootRt, RefreshCourseProgress);
            Singleton<CEventManager>.Instance.Register("Refresh_CourseListPanel", m_rootRt, RefreshCourseProgress);
            Singleton<CEventManager>.Instance.Register("choiceTeacherCallBack", m_rootRt, ChoiceTeacherCallBack);
            Singleton<CEventManager>.Instance.Register("ChangeInstruments", m_rootRt, ChangeInstruments);
            Singleton<CEventManager>.Instance.Register("RefreshLoginStatus", m_rootRt, RefreshLoginStatus);
            Singleton<CEventManager>.Instance.Register(AIEventType.U9_BACK.ToString(), m_rootRt, OnMobileDetailCourseListPanelBack);

            ///支付事件注册
            PayHelper.Instance.onPayCallback -= OnPayCallback;
            // Removing the handler before adding it keeps at most one subscription of
            // `OnPayCallback`, even if `_Init` runs more than once.
            PayHelper.Instance.onPayCallback += OnPayCallback;

            MidiUsbControl.Instance.onMidiDeviceChangedCallback += OnMidiDeviceChangedCallback;
            // Called once right away so the connect icon matches the current device state before
            // any change event arrives.
            OnMidiDeviceChangedCallback(true);
        }

        /// <summary>
        /// Moves the active toggle to y 0 at full scale and the other to y -151 at scale 0.8, over
        /// 0.3 s. Both -1 and 0 bring toggle1 forward; 1 brings toggle2 forward; any other value
        /// changes nothing.
        /// </summary>
        private void showPianoToggle(int notaionType)
        {
            if (notaionType == 0 || notaionType == -1)
            {
                (pianoToggle1.gameObject.transform as RectTransform).DOLocalMoveY(0, 0.3f).SetAutoKill(true);
                (pianoToggle1.gameObject.transform as RectTransform).DOScale(1f, 0.3f).SetAutoKill(true);
                (pianoToggle2.gameObject.transform as RectTransform).DOLocalMoveY(-151, 0.3f).SetAutoKill(true);
                (pianoToggle2.gameObject.transform as RectTransform).DOScale(0.8f, 0.3f).SetAutoKill(true);
                // `SetIsOnWithoutNotify` updates the checked state without firing the toggles'
                // value-changed events.
                pianoToggle1.SetIsOnWithoutNotify(true);
                pianoToggle2.SetIsOnWithoutNotify(false);
            }
            else if (notaionType == 1)
            {
                (pianoToggle1.gameObject.transform as RectTransform).DOLocalMoveY(-151, 0.3f).SetAutoKill(true);
                (pianoToggle1.gameObject.transform as RectTransform).DOScale(0.8f, 0.3f).SetAutoKill(true);
                (pianoToggle2.gameObject.transform as RectTransform).DOLocalMoveY(0, 0.3f).SetAutoKill(true);
                (pianoToggle2.gameObject.transform as RectTransform).DOScale(1f, 0.3f).SetAutoKill(true);
                pianoToggle1.SetIsOnWithoutNotify(false);
                pianoToggle2.SetIsOnWithoutNotify(true);
            }
        }

        /// <summary>
        /// Sends the current choice and a callback to "CourseSwitchPanel". The callback stores the
        /// picked value and moves the toggles, so the next card click can open the course.
        /// </summary>
        private void showPianoSwitchPanel()
        {
            LuaTable table = U3dSingleton<LuaManager>.Instance.GetLuaEnv().NewTable();
            table.Set("piano_is_notation", piano_is_notation);
            table.Set("callback", new Action<int>((v) =>
            {
                piano_is_notation = v;
                showPianoToggle(piano_is_notation);

            }));
            Singleton<PanelManager>.Instance.ShowPanel("CourseSwitchPanel", null, table);
        }

        /// <summary>
        /// Lets the roll list update its cards every frame.
        /// </summary>
        protected override void _Update(float deltaTime)
        {
            selectBox.UpdateCard();
        }
        /// <summary>
        /// Reads "data", "mobiledetailparent", "jumpid" and "jumplessonid". With no "data", it
        /// returns before any visibility refresh or card build.
        /// </summary>
        protected override void _Open(Dictionary<string, object> paraDic)
        {
            currData = paraDic.GetObj<object>("data", null);

            mobileDetailParent = paraDic.GetObj<object>("mobiledetailparent", null);

            jumpId = paraDic.GetStr("jumpid", "");
            jumpLessonId = paraDic.GetStr("jumplessonid", "");
            if (currData == null)
            {
                return;
            }

            choiseCourseData = JSON.Parse(currData.ToString());

            // The Lua coupon dialog queue request runs only when no lesson jump was requested.
            if (string.IsNullOrEmpty(jumpLessonId))
            {
                XLuaUtils.lua_GetCouponDialogsRequiredCourseQueueData();
            }

            connectBtn.gameObject.SetActive(Singleton<ApplicationData>.Instance.instrumentType == InstrumentType.Piano);
            OnMidiDeviceChangedCallback(true);

            switchPianoBtn.SetActive(Singleton<ApplicationData>.Instance.instrumentType == InstrumentType.Piano);

            RefreshCardData(choiseCourseData);

            if (!string.IsNullOrEmpty(jumpId))
            {
                // Waits 0.1 s before the jump. `OpenJumpPanel` searches only the cards already
                // registered in `index_cardDic`, and the cards for the new data must exist first.
                CDelay.Delay(0.1f).onCallback = delay1 =>
                {
                    OpenJumpPanel();
                };
            }

            //如果是MidiUsb官方乐库单次跳转，进入必修课列表再次跳转，进一步优化跳转流畅感
            U3dSingleton<LuaManager>.Instance.CallLuaStr("checkIsOpen_requiredCourse()");
        }

        /// <summary>
        /// Rebuilds every card from the course list JSON. It sets the layout from the card count or
        /// from "card_pos", sets the notation toggles, and decides whether the buy button and the
        /// teacher popup appear. All callers pass `choiseCourseData`.
        /// </summary>
        public void RefreshCardData(JSONNode data)
        {

            float cardStart_off0 = 130;
            float cardInterval = 120;
            float cardWidth = 285;
            float cardHeight = 285;
            JSONNode cardPos = data["card_pos"];
            // When "card_pos" is an object, its width and height replace the 285 × 285 default
            // card size.
            if (cardPos != null && cardPos.IsObject)
            {
                cardPos = data["card_pos"];
                cardWidth = cardPos["card_width"].AsFloat;
                cardHeight = cardPos["card_height"].AsFloat;
                cardInterval = cardPos["card_interval"].AsFloat;
            }
            // The server value is used only while no choice exists, and only if it is not -1. A
            // user's pick therefore survives later refreshes.
            if (piano_is_notation == -1)
            {
                if (data["is_notation"].AsInt != -1)
                {
                    piano_is_notation = data["is_notation"].AsInt;
                }
            }
            showPianoToggle(piano_is_notation);

            // `CardData` `i` wraps element `i`. The index that `OpenPanel` later uses to look up
            // "data" depends on this order.
            cardDataArr = new CardData[data["data"].Count];
            for (int i = 0; i < data["data"].Count; i++)
            {
                JSONNode element = data["data"][i];
                CardData cardData = new CardData(selectBox, "CardData", cardWidth, cardHeight);
                cardData.data = element;
                cardData.emploer = this;

                cardDataArr[i] = cardData;
            }
            #region 布局优化
            float viewWidth = m_rootRt.rect.width;
            float childWidth = courseItemObj.rect.width;
            int childNum = data["data"].Count;
            // With 3 cards, four equal gaps share the spare width. For example, a view 1334 wide
            // and a template 285 wide give (1334 − 855) / 4 = 119.75 for both the start offset and
            // the interval.
            if (childNum == 3)
            {
                screenMaxNum = 3;
                float tempInterval = (viewWidth - screenMaxNum * childWidth) / (screenMaxNum + 1);
                cardStart_off0 = tempInterval;
                cardInterval = tempInterval;
            }
            else if (childNum < 3 && childNum > 0)
            {
                screenMaxNum = data["data"].Count;
                cardStart_off0 = viewWidth / (screenMaxNum * 2) - courseItemObj.rect.width / 2;
                cardInterval = viewWidth / screenMaxNum - courseItemObj.rect.width;
            }
            else
            {
                // With 0 or more than 3 cards, both spacings are 35% of the template width: 0.35 ×
                // 285 = 99.75.
                screenMaxNum = 4;
                cardStart_off0 = childWidth * 0.35f;
                cardInterval = childWidth * 0.35f;
            }

            // Server layout values replace the computed ones and are scaled from a 1334-wide
            // design to the UI width. At width 1668 (factor 1.25), an offset of 100 becomes 125,
            // and an interval of 20 with card width 285 becomes (305 × 1.25) − 285 = 96.25.
            if (cardPos != null)
            {
                cardStart_off0 = cardPos["card_start_offect"].AsFloat;
                cardInterval = cardPos["card_interval"].AsFloat;
                var screenScaleFactor = CCanvas.uiScreenSize.x / 1334f;
                cardStart_off0 *= screenScaleFactor;
                cardInterval = (cardWidth + cardInterval) * screenScaleFactor - cardWidth;
            }
            #endregion
            // Old card data is cleared before the new array is set. Cards start at the computed x
            // offset, with y at minus half the option box height.
            selectBox.RemoveAllData(true);
            float optionBoxHight = selectBox.paramer.m_optionBox.rect.height;
            float contextWidth = selectBox.SetDataArr(cardDataArr, new Vector2(cardStart_off0, -optionBoxHight * 0.5f), cardInterval);
            //记录新版是否全部购买 
            isBuyAll = true;
            for (int j = 0; j < data["data"].Count; j++)
            {
                JSONNode node = data["data"][j];
                bool isPurchased = node["purchased"];
                if (!isPurchased)
                {
                    isBuyAll = false;
                    break;
                }
            }
            if (isBuyAll)
            {
                buyBtn.gameObject.SetActive(false);
            }
            else
            {
                buyBtn.gameObject.SetActive(true);
            }
            // Reads the teacher popup data from `choiseCourseData`. When the lookup is non-null it
            // opens "TeacherHelpView" under the panel root with that data; otherwise it hides that
            // view.
            JSONNode wx_teacher_data = choiseCourseData["wx_teacher_popup_data"];
            if (wx_teacher_data != null)
            {
                LuaTable table = U3dSingleton<LuaManager>.Instance.GetLuaEnv().NewTable();
                XLuaUtils.AddData(table, wx_teacher_data);
                Singleton<PanelManager>.Instance.ShowPanel("TeacherHelpView", m_rootRt, table);
            }
            else
            {
                Singleton<PanelManager>.Instance.HideView("TeacherHelpView");
            }
        }

        /// <summary>
        /// Looks for the card whose data "id" matches `jumpId` with an ordinal comparison and
        /// starts the same lesson request a click would. `jumpId` is cleared whether or not a card
        /// matched, so the jump happens at most once.
        /// </summary>
        private void OpenJumpPanel()
        {

            foreach (CCard card in index_cardDic.Values)
            {
                string id = (string)card.cardData.data["id"];
                if (string.CompareOrdinal(id, jumpId) == 0)
                {
                    APIRequestLessons(card.cardData.data, card.cardData.__index);
                    break;
                }
            }
            jumpId = "";
        }

        /// <summary>
        /// Redraws every live card from the current `cardDataArr`, then has the roll list set its
        /// index position.
        /// </summary>
        public void RefreshPanel()
        {

            foreach (var element in index_cardDic)
            {
                element.Value.RefreshUI();
            }
            selectBox.SetIndexPos();
        }


        /// <summary>
        /// On piano with no notation chosen, a click opens the switch panel and no course opens.
        /// Otherwise the detail fetch depends on the course's "instrument_type": if its text parses
        /// as an int, "course/course_info" is used, else the "courses/{id}" request. `OpenPanel`
        /// runs only after a successful response.
        /// </summary>
        public void APIRequestLessons(JSONNode courseData, int index)
        {
            if (Singleton<ApplicationData>.Instance.instrumentType == InstrumentType.Piano && piano_is_notation == -1)
            {
                showPianoSwitchPanel();
            }
            else
            {
                bool IsNew = int.TryParse(courseData["instrument_type"].ToString(), out int _);
                //改版begin
                if (IsNew)
                {
                    GetMobileCourseData((string)courseData["id"], () =>
                    {
                        OpenPanel(courseData, index);
                    });
                }
                else
                {
                    GetOldMobileCourseData((string)courseData["id"], () =>
                    {
                        OpenPanel(courseData, index);
                    });
                }
                //改版end
            }
        }
        /// <summary>
        /// Opens "CourseSubPanel" with the elective label and title. It does nothing when the label
        /// is empty.
        /// </summary>
        public void OnSubCourseLabelClick(JSONNode courseData, int index)
        {
            string course_label = courseData["elective_course_label"];
            string course_title = courseData["elective_course_title"];
            if (!string.IsNullOrEmpty(course_label))
            {
                U3dSingleton<AudioManager>.Instance.PlayOpenSound();
                LuaTable table = U3dSingleton<LuaManager>.Instance.GetLuaEnv().NewTable();
                table.Set("course_label", course_label);
                table.Set("course_title", course_title);
                Singleton<PanelManager>.Instance.ShowPanel("CourseSubPanel", null, table);
            }
        }
        /// <summary>
        /// Builds the parameters for "MobileDetailCourseListPanel". `index` must be the card's
        /// position in the current "data" array, because the chosen course is looked up by it. When
        /// the detail panel closes, it triggers the Lua required-course check again.
        /// </summary>
        public void OpenPanel(JSONNode courseData, int index)
        {
            Action onCloseEvent = () =>
            {
                U3dSingleton<LuaManager>.Instance.CallLuaStr("checkIsOpen_requiredCourse()");
            };

            Dictionary<string, object> paraDic = new Dictionary<string, object>();
            paraDic["data"] = mobileDetailCourseData;
            paraDic["title"] = courseData["name"];
            paraDic["index"] = index;
            paraDic["choiceCourseData"] = choiseCourseData["data"][index];
            paraDic["teacher_show_type"] = choiseCourseData["teacher_show_type"].AsInt;
            paraDic["parent"] = mobileDetailParent;
            paraDic["jumpLessonId"] = jumpLessonId;
            paraDic["onCloseEvent"] = onCloseEvent;

            /// 电钢课程
            if (Singleton<ApplicationData>.Instance.instrumentType == InstrumentType.ElectricGuitar)
            {
                paraDic["isElectricGuitar"] = "1";
            }
            UIManage.Open("MobileDetailCourseListPanel", paraDic);
        }


        /// <summary>
        /// 支付完成回调
        /// </summary>
        /// <param name="ispayOk"></param>
        public void OnPayCallback(bool ispayOk)
        {
            // While the panel is visible, a pay result refetches the list, rebuilds the cards and
            // clears the detail cache. While it is hidden, the panel only sets `isNeedRefrush`.
            if (m_rootRt && m_rootRt.gameObject.activeInHierarchy)
            {
                isBuyAll = true;
                // The cache is cleared right away, while the rebuild waits for the network
                // response.
                GetCourseData(() =>
                {
                    RefreshCardData(choiseCourseData);
                });
                ClearCourseInfoData();
            }
            else
            {
                isNeedRefrush = true;
            }
        }

        public void RefreshCourseProgress(System.Object param)
        {
            // Refetches the list, rebuilds the card data and then redraws the cards already on
            // screen.
            GetCourseData(() =>
            {
                RefreshCardData(choiseCourseData);
                RefreshPanel();
            });
        }
        public void ChoiceTeacherCallBack(System.Object param)
        {
            // After the rebuild, it sends the new course list JSON to "SetTeacherState" listeners.
            GetCourseData(() =>
            {
                RefreshCardData(choiseCourseData);
                Singleton<CEventManager>.Instance.Send("SetTeacherState", new object[] { choiseCourseData });
            });
        }
        public void ChangeInstruments(System.Object[] param)
        {
            // Piano-only controls follow the new instrument before the refetch for that
            // instrument.
            switchPianoBtn.SetActive(Singleton<ApplicationData>.Instance.instrumentType == InstrumentType.Piano);
            connectBtn.gameObject.SetActive(Singleton<ApplicationData>.Instance.instrumentType == InstrumentType.Piano);
            OnMidiDeviceChangedCallback(true);
            GetCourseData(() =>
            {
                RefreshCardData(choiseCourseData);
                Singleton<CEventManager>.Instance.Send("SetTeacherState", new object[] { choiseCourseData });
            });
        }
        public void RefreshLoginStatus(System.Object[] param)
        {
            // Forgets the notation choice so it is taken from the server again. The detail cache
            // is cleared only after the rebuild.
            piano_is_notation = -1;
            GetCourseData(() =>
            {
                RefreshCardData(choiseCourseData);
                mobileCourseJsonCacheDic.Clear();
            });
        }
        public void OnMobileDetailCourseListPanelBack(System.Object[] param)
        {
            // Clears the pending lesson jump when the detail panel goes back, so reopening a
            // course does not jump into that lesson again.
            jumpLessonId = null;

            //如果是MidiUsb官方乐库单次跳转，从MobileDetailCourseListPanel退出，再次跳转到MobileDetailCourseListPanel页，所以这里要设置成null
            XLuaUtils.lua_GetCouponDialogsRequiredCourseQueueData();
        }

        /// <summary>
        /// Drops one cached detail entry. The first parameter must be a string in the
        /// "id-name-instrument_type" key format; anything else is ignored.
        /// </summary>
        public void RefreshCourseInfoData(System.Object[] param)
        {
            if (param != null && param.Length > 0 && param[0] is string && mobileCourseJsonCacheDic.ContainsKey((string)param[0]))
            {
                mobileCourseJsonCacheDic.Remove((string)param[0]);
            }
        }

        public void ClearCourseInfoData()
        {
            mobileCourseJsonCacheDic.Clear();
        }

        #region 课程下载

        /// <summary>
        /// Opens the download panel, then records a download click statistic.
        /// </summary>
        public void DownLoadBtnClick()
        {
            //立马掉下载函数
            Singleton<PanelManager>.Instance.ShowPanel("DownloadPanel");
            Singleton<StatisticsManager>.Instance.Statistics("AI音乐学园", Singleton<UserHelper>.Instance.UID,
            Singleton<ApplicationData>.Instance.instrumentTypeInt.ToString(), "click", "下载", "");
        }
        #endregion
        #region 接口

        // 获取课程接口数据
        public void GetCourseData(Action action)
        {
            // Asks for the list of the current instrument, shown by its integer code. A loading
            // toast stays up until the response arrives, whether it succeeds or fails.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic["instrument_type"] = Singleton<ApplicationData>.Instance.instrumentTypeInt.ToString();

            Singleton<PanelManager>.Instance.ShowToast(2, "正在加载...");
            string url = CommParameterAdapter.getAPIBaseUrlV4() + "course/standard2";
            APIRequest.Create().Send(BestHTTP.HTTPMethods.Get, url, dic, (apiRequest, isSuccess, responseText) =>
            {
                Singleton<PanelManager>.Instance.HideToast();

                // If the panel was destroyed while the request was running, the response is logged
                // and dropped, with no UI update.
                if (m_rootRt == null)
                {
                    CLog.E(_tag, "界面被销毁...CourseListPanel.....course/standard2...无法继续刷新");
                    return;
                }

                if (isSuccess)
                {
                    // The new JSON replaces `choiseCourseData` before the Lua hook and the
                    // callback run, so the callback sees fresh data. On failure, the old data
                    // stays and a network error tip is shown.
                    choiseCourseData = JSON.Parse(responseText);

                    U3dSingleton<LuaManager>.Instance.CallGlobalFun("course_standard2_remove");

                    action?.Invoke();
                }
                else
                {
                    ///  响应数据错误
                    SystemTipsUI.TipsView("网络错误", null);
                }

            });
        }
        /// <summary>
        /// 请求课程详情数据，并打开课程列表的课程详情页
        /// </summary>
        public void GetMobileCourseData(string id, Action action)
        {

            // Fetches one course's detail. On success it stores the detail as
            // `mobileDetailCourseData`, caches it and calls `action`. On failure it shows a
            // network error tip and does not call `action`.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic["course_id"] = id;

            string url = CommParameterAdapter.getAPIBaseUrlV4() + "course/course_info";
            APIRequest.Create().Send(BestHTTP.HTTPMethods.Get, url, dic, (apiRequest, isSuccess, responseText) =>
            {
                if (isSuccess)
                {
                    mobileDetailCourseData = JSON.Parse(responseText);
                    //添加信息到缓存中
                    var data = mobileDetailCourseData["data"];
                    // The cache key joins the id, name and instrument type with dashes. For
                    // example, id "12", name "Intro" and type "0" give "12-Intro-0".
                    string key = (string)data["id"] + "-" + (string)data["name"] + "-" + (string)data["instrument_type"];
                    mobileCourseJsonCacheDic[key] = mobileDetailCourseData;

                    action.Invoke();
                }
                else
                {
                    ///  响应数据错误
                    SystemTipsUI.TipsView("网络错误", null);
                }
            });
        }
        public void GetOldMobileCourseData(string id, Action action)
        {

            // Same flow as `GetMobileCourseData`, but it requests "courses/{id}" with no query
            // parameters.
            string url = "courses/" + id;
            APIRequest.Create().Send(BestHTTP.HTTPMethods.Get, url, null, (apiRequest, isSuccess, responseText) =>
            {
                if (isSuccess)
                {
                    mobileDetailCourseData = JSON.Parse(responseText);
                    //添加信息到缓存中
                    var data = mobileDetailCourseData["data"];
                    string key = (string)data["id"] + "-" + (string)data["name"] + "-" + (string)data["instrument_type"];
                    mobileCourseJsonCacheDic[key] = mobileDetailCourseData;

                    action.Invoke();
                }
                else
                {
                    ///  响应数据错误
                    SystemTipsUI.TipsView("网络错误", null);
                }
            });
        }
        #endregion

        /// <summary>
        /// Updates the connect button icon. For piano, it shows "img_ble" for a BLE device,
        /// "img_usb" for another connected device, and "img_0" when nothing is connected. Other
        /// instruments leave the icons unchanged. The icon state comes from querying
        /// `MidiUsbControl`, not from the argument.
        /// </summary>
        void OnMidiDeviceChangedCallback(bool isConnected)
        {
            if (Singleton<ApplicationData>.Instance.instrumentType != InstrumentType.Piano)
            {

            }
            else if (MidiUsbControl.Instance.IsConnectedDevice())
            {
                if (MidiUsbControl.Instance.isBLEDevice())
                {
                    connectBtn.gameObject.getChildByName("img_0").SetActive(false);
                    connectBtn.gameObject.getChildByName("img_ble").SetActive(true);
                    connectBtn.gameObject.getChildByName("img_usb").SetActive(false);
                }
                else
                {
                    connectBtn.gameObject.getChildByName("img_0").SetActive(false);
                    connectBtn.gameObject.getChildByName("img_ble").SetActive(false);
                    connectBtn.gameObject.getChildByName("img_usb").SetActive(true);
                }

            }
            else
            {
                connectBtn.gameObject.getChildByName("img_0").SetActive(true);
                connectBtn.gameObject.getChildByName("img_ble").SetActive(false);
                connectBtn.gameObject.getChildByName("img_usb").SetActive(false);
            }
        }

        /// <summary>
        /// Card view for one course item. It binds the template clone's controls once in `InitUI`,
        /// and `RefreshUI` fills them whenever the roll list assigns new data.
        /// </summary>
        public class CCard : UICompRollList.Card
        {

            GameObject priceBgObj;
            Image courseItemImg;
            Button m_button;
            Text m_nameText;
            Text m_courseNumText;
            Text m_priceText;
            Image m_subCoverImg;
            Text m_subNameText;
            public CourseListPanel.CardData cardData;

            /// <summary>
            /// Paths are relative to the cloned item. An empty path binds the Button on the root
            /// itself. The sub cover starts hidden until its image has loaded.
            /// </summary>
            public void InitUI(RectTransform m_root)
            {
                m_button = m_root.GetControl<Button>("", false);
                courseItemImg = m_root.GetControl<Image>("courseCover", false);
                m_nameText = m_root.GetControl<Text>("name", false);
                m_courseNumText = m_root.GetControl<Text>("courseNum", false);
                m_subCoverImg = m_root.GetControl<Image>("subCover", false);
                m_subNameText = m_root.GetControl<Text>("subCover/Text", false);
                m_subCoverImg.gameObject.SetActive(false);
                priceBgObj = m_root.GetControl<RectTransform>("priceBg", false).gameObject;
                m_priceText = priceBgObj.GetControl<Text>("Text", false);

                // Clicks use the card's current data and index, so a recycled card opens the
                // course it currently shows.
                m_button.onClick.AddListener(() =>
                {
                    U3dSingleton<AudioManager>.Instance.PlayOpenSound();
                    cardData.emploer.APIRequestLessons(cardData.data, cardData.__index);
                });

                ClickListener.Get(m_subCoverImg.gameObject).onClick = obj =>
                {
                    cardData.emploer.OnSubCourseLabelClick(cardData.data, cardData.__index);
                };
            }

            /// <summary>
            /// Takes the card's data again from the owner's current array by index, which picks up
            /// a rebuilt `cardDataArr`. If the index is past the new array's end, the card is left
            /// unchanged.
            /// </summary>
            public void RefreshUI()
            {
                if (cardData.__index < cardData.emploer.cardDataArr.Length)
                {
                    cardData = cardData.emploer.cardDataArr[cardData.__index];
                    m_nameText.text = cardData.data["name"];
                    m_priceText.text = cardData.data["price"];

                    Singleton<ImageLoader>.Instance.LoadImage(cardData.data["cover_url"], courseItemImg);
                    string elective_course_cover = cardData.data["elective_course_cover"];
                    if (!string.IsNullOrEmpty(elective_course_cover))
                    {
                        m_subNameText.text = cardData.data["elective_course_title"];
                        // The sub cover appears only in the image loader's completion callback. An
                        // empty cover address hides it.
                        Singleton<ImageLoader>.Instance.LoadImage(elective_course_cover, m_subCoverImg, false, () =>
                        {
                            m_subCoverImg.gameObject.SetActive(true);
                        });
                    }
                    else
                    {
                        m_subCoverImg.gameObject.SetActive(false);
                    }

                    ///课程进度
                    string instrumentType = cardData.data["instrument_type"];
                    // Type "0" courses read the singular count keys, and other types read the
                    // plural ones. For example, 3 completed of 12 lessons shows "3/12".
                    if (instrumentType == "0")
                    {
                        m_courseNumText.text = cardData.data["completed_lesson_count"] + "/" + cardData.data["lesson_count"];
                    }
                    else
                    {
                        m_courseNumText.text = cardData.data["completed_lessons_count"] + "/" + cardData.data["lessons_count"];
                    }
                }
            }

            /// <summary>
            /// Runs when the roll list gives this card new data. It redraws the card and registers
            /// it under its index, replacing any card previously stored there.
            /// </summary>
            protected override void _ResetInitData(UICompRollList.CardData _cardData)
            {
                this.cardData = _cardData as CourseListPanel.CardData;
                RefreshUI();
                this.cardData.emploer.index_cardDic[this.cardData.__index] = this;
            }
            /// <summary>
            /// Removes the card's index entry so `OpenJumpPanel` and `RefreshPanel` no longer reach
            /// a discarded card.
            /// </summary>
            protected override void _Discard()
            {
                this.cardData.emploer.index_cardDic.Remove(this.cardData.__index);
            }
        }

        /// <summary>
        /// Roll list entry that holds one course's JSON and the owning panel. The panel sets
        /// `emploer` right after construction, before any card is created from this entry.
        /// </summary>
        public class CardData : UICompRollList.CardData
        {
            public CourseListPanel emploer;
            public string name;
            public JSONNode data;

            public CardData(UICompRollList uiCompRoll, string prefabName, float wide, float high) : base(prefabName, wide, high)
            { }

            /// <summary>
            /// Clones the hidden template under the template's own parent at unit scale. `InitBase`
            /// runs before `InitUI` binds the child controls.
            /// </summary>
            public override UICompRollList.Card OnCreateCard(string prefabName)
            {
                var go = UnityEngine.Object.Instantiate(emploer.courseItemObj, this.emploer.courseItemObj.parent);
                go.localScale = Vector3.one;
                var card = new CCard();

                card.InitBase(go);

                card.InitUI(go);

                return card;
            }
        }

    }
}
