/*
 * Shows one course as a horizontal, scrolling list of cards built from course JSON, and routes
 * taps on those cards to login, payment, song choice, lesson download and lesson playback. _Open
 * reads the parameters, and RefreshCard flattens the "lessons" array into dataTypeArr entries
 * typed "1" to "5". Through NewCardEvent, the UIComp_List creates a CourseCard for each entry
 * type, and RefreshUI binds each card to its entry. Cards reach the panel only through the static
 * CourseCard.CParameter.mobileDetail, which _Init sets, so _Init must run before any card exists.
 * A lesson tap goes ClickDownLoadBack, then ReqLessonInfo (which fills currLessonData), then
 * OpenInClass or DownLoadLesson; when a lesson player returns, OpenLessonCourse's onBackEvent
 * shows result panels and requests the course again, which rebuilds the list.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UI00;
using UnityEngine.UI;
using U3dUtils;
using LitJson;
using CSUtils;
using XLua;
using System.Linq;
using U3dHotfix.IGames;
using CSAdapter;
using DG.Tweening;


namespace CourseList
{
    public class MobileDetailCourseListPanel : UIBase
    {
        private const string _tag = "MobileDetailCourseListPanel";
        /// <summary>
        /// When not null, _GetUIPrefabPath returns this instead of the default prefab path. It is
        /// static, so it applies to every instance of the panel.
        /// </summary>
        public static string prefabPath = null;
        /// <summary>
        /// When not null, _GetUIParent uses this transform as the panel's parent instead of
        /// uiLayer3_ui. Like prefabPath, it is shared by every instance.
        /// </summary>
        public static Transform parent = null;

        /// <summary>
        /// A single list card. Which of the fields below are assigned depends on CParameter.type at
        /// the moment Init runs; the controls that belong to other card types stay null. For one
        /// card, Init, RefreshUI and the click handlers all work on the same fields.
        /// </summary>
        public class CourseCard : UIComp_List.Card
        {
            public Text nameText;
            public Text contentText;
            public Text courseNumText;
            public Text songNumText;
            public Text levelText;

            public Text notLevelNumText;
            public Text levelNumText;

            public UnityEngine.UI.Image[] starArr;

            public Button courseBtn;
            public Button extendBtn;
            public Button trophyBtn;
            public Button practiceBtn;

            public GameObject downObj;
            public GameObject notLightSongNumObj;
            public GameObject lightSongNumObj;
            public GameObject cursorEffectObj;

            public GameObject notLightTrophyObj;
            public GameObject lightTrophyObj;

            public GameObject courseNumObj;
            public GameObject courseNumParentObj;
            public GameObject m_courseStarObj;
            public GameObject hollowNumObj;
            public GameObject downLoadObj;
            public GameObject lockObj;
            public GameObject notLoadState;

            public GameObject coverFrameObj;
            public Image headImg;
            public Image downloadProgressObj;

            /// <summary>
            /// Target local Y for the bobbing download icon. DownLoadAnim flips it between 10 and
            /// -10 after each tween, so the icon moves 10, -10, 10 and so on for as long as
            /// downLoadObj is active.
            /// </summary>
            public int downLoadY = 10;
            public RectTransform m_rootRt = null;

            /// <summary>
            /// Guards courseBtn against repeated taps. A tap sets it to false, a one-second CDelay
            /// sets it back to true, and RefreshUI also resets it because a reused card may be
            /// bound to a different entry.
            /// </summary>
            bool isCanClick = true;

            /// <summary>
            /// Copied from the entry's level_completed in RefreshUI, for card types "2" and "3"
            /// only. OnclickBack branches on the values 1, 2 and 0; any other value makes a tap do
            /// nothing.
            /// </summary>
            public int levelTypeNum = 0;
            /// <summary>
            /// RefreshUI resets isLock and isNotPurchased to false and then sets them from
            /// study_status. Resetting first matters because a card can be rebound to a different
            /// lesson.
            /// </summary>
            public bool isLock = false;
            public bool isNotPurchased = false;
            /// <summary>
            /// True once the lesson files are on the device. RefreshUI sets it from the matching
            /// download manager, ClickDownLoadBack sets it after ReqLessonInfo, and both download
            /// completion paths set it as well.
            /// </summary>
            public bool isDownloadEnd = false;
            /// <summary>
            /// Set by DownLoadLesson and cleared when a download ends. RefreshUI shows the download
            /// icon only when this flag and the panel's isLoading are both true, so only the card
            /// that started the download shows it.
            /// </summary>
            public bool isLessonDownLoading = false;

            /// <summary>
            /// The lesson's study_status as text, captured in RefreshUI for type "1" cards.
            /// </summary>
            public string study_status;

            private JsonData filesDatas = new JsonData();
            private Dictionary<string, int> urlDic = new Dictionary<string, int>();

            /// <summary>
            /// The dataTypeArr entry this card shows. RefreshUI assigns it, and every click handler
            /// and download step reads its data and index.
            /// </summary>
            public CourseData itemData;

            /// <summary>
            /// Static state shared by every card. mobileDetail is the panel the cards call back
            /// into, and _Init assigns it. type is the card type that the next Init call builds,
            /// and NewCardEvent sets it just before calling Init.
            /// </summary>
            public class CParameter
            {
                public static MobileDetailCourseListPanel mobileDetail = null;
                public static string type = null;
            }

            /// <summary>
            /// Looks up the controls for the card type held in CParameter.type and attaches the
            /// click handlers. It is called once per card, right after the card's prefab is
            /// instantiated. The handlers read itemData when they run, not when they are attached,
            /// so they always act on the entry most recently bound by RefreshUI.
            /// </summary>
            public void Init(RectTransform m_root)
            {
                m_rootRt = m_root;
                // Type "1" is a lesson card: cover, name, serial number, three stars, a download
                // icon, a lock and a practice button.
                if (CParameter.type == "1")
                {
                    nameText = m_root.GetControl<Text>("name");
                    contentText = m_root.GetControl<Text>("content");
                    courseNumText = m_root.GetControl<Text>("courseNumBg/courseNum");
                    courseNumParentObj = m_root.GetControl<RectTransform>("courseNumBg").gameObject;
                    courseNumObj = m_root.GetControl<RectTransform>("courseNumBg/courseNumImg").gameObject;
                    m_courseStarObj = m_root.GetControl<RectTransform>("courseNumBg/learnedCourseNumImg").gameObject;
                    hollowNumObj = m_root.GetControl<RectTransform>("courseNumBg/hollowNumImg").gameObject;
                    coverFrameObj = m_root.GetControl<RectTransform>("coverFrame").gameObject;
                    headImg = m_root.GetControl<Image>("coverFrame/cover/coverImg");
                    downLoadObj = m_root.GetControl<RectTransform>("coverFrame/download").gameObject;
                    lockObj = m_root.GetControl<RectTransform>("coverFrame/lock").gameObject;
                    notLoadState = m_root.GetControl<RectTransform>("coverFrame/cover/notLoadState").gameObject;
                    downloadProgressObj = m_root.GetControl<Image>("coverFrame/downloadProgress");
                    downObj = m_root.GetControl<RectTransform>("down").gameObject;
                    practiceBtn = m_root.GetControl<Button>("practice");
                    // Three star images whose fill starts at 0; RefreshUI later sets each fill
                    // from the lesson's star value.
                    starArr = new Image[3];
                    for (int i = 0; i < starArr.Length; i++)
                    {
                        starArr[i] = m_root.GetControl<Image>(string.Format("starArr/starBg{0}/m_star", i));
                        starArr[i].fillAmount = 0;
                    }

                    // The download icon starts hidden. DownLoadLesson shows it, and RefreshUI
                    // shows it again only while this card's download is still running.
                    downLoadObj.SetActive(false);

                    courseBtn = m_root.GetControl<Button>("");
                    courseBtn.onClick.AddListener(
                        () =>
                        {
                            // Taps that arrive while isCanClick is false are ignored. The delayed
                            // callback leaves the flag alone when courseBtn is null.
                            if (!isCanClick)
                            {
                                return;
                            }
                            isCanClick = false;
                            CDelay.Delay(1, false).onCallback += delegate (CDelay delay)
                            {
                                if (courseBtn == null)
                                {
                                    return;
                                }
                                isCanClick = true;
                            };
                            U3dSingleton<AudioManager>.Instance.PlayOpenSound();

                            // sex_change comes from the course JSON and is compared with this
                            // lesson's position in the lessons array. For example, with sex_change
                            // 3, lessons at index 3 or later open ChangeSexPanel, and lessons at
                            // index 0 to 2 fall through to the next checks. A sex_change of 0 or
                            // less never triggers the panel here.
                            int sexChange = CParameter.mobileDetail.currCourseInfoData["data"]["sex_change"].AsInt;
                            //是否显示换性别面板
                            if (sexChange > 0 && sexChange <= itemData.index)
                            {
                                System.Action callback = () =>
                                {
                                    // After ChangeSexPanel finishes, the course data is requested
                                    // again, so the list is rebuilt with the changed data.
                                    CParameter.mobileDetail.ReReqServerData(null);
                                };
                                LuaTable tb = U3dSingleton<LuaManager>.Instance.GetLuaEnv().NewTable();
                                tb.Set<string, Action>("callback", callback);

                                Singleton<PanelManager>.Instance.ShowPanel("ChangeSexPanel", null, tb);
                            }
                            else if (Singleton<ApplicationData>.Instance.instrumentType == InstrumentType.UKULELE && sexChange > 0)
                            {
                                //任意下载乐器判断是否需要替换
                                System.Action callback = () =>
                                {
                                    CParameter.mobileDetail.ReReqServerData(null);
                                };
                                LuaTable tb = U3dSingleton<LuaManager>.Instance.GetLuaEnv().NewTable();
                                tb.Set<string, Action>("callback", callback);

                                Singleton<PanelManager>.Instance.ShowPanel("ChangeSexPanel", null, tb);
                                return;
                            }
                            else
                            {
                                // Runs once microphone permission is known. On Android and the
                                // macOS editor the lesson is held back while android_audio_delay
                                // is -1: TestAudioDelayPanel is shown, and its callback resumes
                                // only if the value is no longer -1. The callback also clears
                                // itself, so it fires at most once.
                                var goOnAction = new System.Action(() =>
                                {
                                    //临时添加一个检查设备相关的逻辑
                                    bool canGoOn = true;
                                    if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.OSXEditor)
                                    {
                                        canGoOn = Singleton<ApplicationData>.Instance.android_audio_delay != -1f;
                                    }

                                    if (canGoOn)
                                    {
                                        this.ClickDownLoadBack(this.itemData);
                                    }
                                    else
                                    {
                                        AudioDelayTest.delayTimeCallback = (f, f1) =>
                                        {
                                            if (Singleton<ApplicationData>.Instance.android_audio_delay != -1f)
                                            {

                                                ClickDownLoadBack(itemData);
                                            }
                                            AudioDelayTest.delayTimeCallback = null;
                                        };

                                        Singleton<PanelManager>.Instance.ShowPanel("TestAudioDelayPanel");
                                    }
                                });

                                // The static permission callback is replaced on every tap, and
                                // only the result "1" continues. If both this callback and the
                                // direct check below reach goOnAction, the one-second
                                // lastClickTime guard in ClickDownLoadBack drops the second call.
                                NativeBridgeHelper.onRecordPermissionCallback = delegate (string result)
                                {
                                    if (result == "1")
                                    {
                                        goOnAction();
                                    }
                                };

                                // requestPermission(3) gives the answer on most platforms, but on
                                // iOS it is replaced by getRecordPermisson. When the answer is
                                // false, the lesson can still open later through
                                // onRecordPermissionCallback.
                                bool hasRecordPermisson = NativeBridgeHelper.requestPermission(3);
                                if (PlatformUtil.isIOS())
                                {
                                    hasRecordPermisson = NativeBridgeHelper.getRecordPermisson();
                                }

                                if (hasRecordPermisson)
                                {
                                    goOnAction();
                                }
                            }
                        }
                        );


                    // The practice button checks, in order: login, lesson_status 2 (the lesson is
                    // not released yet), is_open false, then study_status unpaid or locked. Each
                    // check shows a toast or the login panel and stops. Only after all of them
                    // does it pick one of two practice screens, based on instrument_type.
                    practiceBtn.onClick.AddListener(
                        () =>
                        {
                            U3dSingleton<AudioManager>.Instance.PlayOpenSound();
                            if (!Singleton<UserHelper>.Instance.isLogin)
                            {
                                Singleton<PanelManager>.Instance.ShowPanel("LoginPanel");

                                return;
                            }

                            if (itemData.data["lesson_status"] == 2)
                            {
                                Singleton<PanelManager>.Instance.ShowToast(ETootType.Middle, "即将上线");
                                return;
                            }
                            if (itemData.data["is_open"] == false)
                            {
                                Singleton<PanelManager>.Instance.ShowToast(ETootType.Middle, "请先通过前面的课程");
                                return;
                            }

                            string studyStatus = itemData.data["study_status"];

                            if (studyStatus == "unpaid")
                            {
                                Singleton<PanelManager>.Instance.ShowToast(ETootType.Middle, "购买课程后才可进入课后练习哦");
                            }
                            else if (studyStatus == "locked")
                            {
                                Singleton<PanelManager>.Instance.ShowToast(ETootType.Middle, itemData.data["study_status_prompt"]);
                            }
                            else if (CheckIsNumber(itemData.data["instrument_type"].ToString()))
                            {
                                // For numeric instrument types, the practice data is fetched from
                                // lesson/new_practise with the lesson id. isKehou is set on the
                                // parsed response before it is handed to NotCompleteCoursePanel.
                                Dictionary<string, string> parmDic3 = new Dictionary<string, string>();
                                parmDic3["lesson_id"] = itemData.data["id"];
                                string url3 = CommParameterAdapter.getAPIBaseUrlV4() + "lesson/new_practise/";

                                APIRequest request = APIRequest.Create("");
                                request.Send(BestHTTP.HTTPMethods.Get, url3, parmDic3, (APIRequest apiRequest, bool isSuccess, string responseText) =>
                                {
                                    if (isSuccess)
                                    {
                                        var jsonNode = CSimpleJSON.JSON.Parse(responseText);
                                        jsonNode["isKehou"] = true;

                                        UIManage.OpenObj("NotCompleteCoursePanel", "data", jsonNode, "parent", U3dNoSingleton<MainUIScene>.Instance.uiRoot.transform);

                                    }
                                    else
                                    {
                                        SystemTipsUI.TipsView("网络错误", null);
                                    }
                                });
                            }
                            else
                            {
                                // Other instrument types open HomeworkPanel. It receives a
                                // positional Lua table: 1 is the lesson id, 2 is false, 3 is the
                                // course's is_combination flag, and 4 is the course id.
                                LuaTable tb = U3dSingleton<LuaManager>.Instance.GetLuaEnv().NewTable();
                                string lessonId = itemData.data["id"];
                                string course_id = itemData.data["course_id"];
                                bool is_combination = CParameter.mobileDetail.currCourseInfoData["is_combination"];
                                tb.Set<int, string>(1, lessonId);
                                tb.Set<int, bool>(2, false);
                                tb.Set<int, bool>(3, is_combination);
                                tb.Set<int, string>(4, course_id);
                                Singleton<PanelManager>.Instance.ShowPanel("HomeworkPanel", null, tb);
                            }
                        }
                        );
                }
                else if (CParameter.type == "2")
                {
                    // Type "2" is the level card. Its trophy button holds two texts and two trophy
                    // images; RefreshUI switches between the lit and unlit versions.
                    trophyBtn = m_root.GetControl<Button>("trophy");
                    notLevelNumText = trophyBtn.GetControl<Text>("notLevelNum");
                    levelNumText = trophyBtn.GetControl<Text>("levelNum");
                    notLightTrophyObj = trophyBtn.GetControl<RectTransform>("notLightTrophy").gameObject;
                    lightTrophyObj = trophyBtn.GetControl<RectTransform>("lighttrophy").gameObject;

                    // Both the level card and the song-count card route taps through OnclickBack,
                    // which chooses a panel from levelTypeNum.
                    trophyBtn.onClick.AddListener(
                        () =>
                        {
                            U3dSingleton<AudioManager>.Instance.PlayOpenSound();
                            OnclickBack();
                        }
                        );
                }
                else if (CParameter.type == "3")
                {
                    // Type "3" is the song-count card. It is moved to the first sibling position
                    // under its parent, so Unity UI draws it before the other cards.
                    m_root.transform.SetAsFirstSibling();
                    extendBtn = m_root.GetControl<Button>("");
                    songNumText = extendBtn.GetControl<Text>("songNumText");
                    levelText = extendBtn.GetControl<Text>("levelText");
                    notLightSongNumObj = extendBtn.GetControl<RectTransform>("notLightSongNumImg").gameObject;
                    lightSongNumObj = extendBtn.GetControl<RectTransform>("lightSongNumImg").gameObject;
                    cursorEffectObj = extendBtn.GetControl<RectTransform>("cursorEffect").gameObject;

                    extendBtn.onClick.AddListener(
                        () =>
                        {
                            U3dSingleton<AudioManager>.Instance.PlayOpenSound();

                            OnclickBack();
                        }
                        );
                }
                else if (CParameter.type == "4")
                {
                    // Type "4" is the graduation badge card. The whole card root is clickable and
                    // opens DiplomaPanelNew, passing the entry's data (graduated_data) as Lua
                    // index 1.
                    ClickListener.Get(m_root.gameObject, 0f).onClick = delegate (GameObject go)
                    {
                        U3dSingleton<AudioManager>.Instance.PlayOpenSound();
                        LuaTable tb = U3dSingleton<LuaManager>.Instance.GetLuaEnv().NewTable();
                        tb.Set<int, CSimpleJSON.JSONNode>(1, itemData.data);

                        Singleton<PanelManager>.Instance.ShowPanel("DiplomaPanelNew", null, tb);
                    };
                }
                else if (CParameter.type == "5")
                {
                    // Type "5" is the teacher card. It reads the avatar from dataTypeArr[0], which
                    // relies on RefreshCard inserting the teacher entry at index 0.
                    Image headImg = m_root.gameObject.getChildByName("coverFrame/cover/coverImg").GetComponent<Image>();
                    Singleton<ImageLoader>.Instance.LoadImage(CParameter.mobileDetail.dataTypeArr[0].data["user"]["avatar_url"], headImg, false, null, true, false);
                    ClickListener.Get(m_root.gameObject, 0f).onClick = delegate (GameObject go)
                    {
                        U3dSingleton<AudioManager>.Instance.PlayOpenSound();
                        // When the user is not logged in, the login panel opens and this whole
                        // panel closes. Otherwise ChooseTeacherPanel opens with teacherData,
                        // courseIndex, a callback that sends "choiceTeacherCallBack", and type 1.
                        // This is the same table that the panel's top teacher button builds.
                        if (!Singleton<UserHelper>.Instance.isLogin)
                        {
                            Singleton<PanelManager>.Instance.ShowPanel("LoginPanel");
                            UIManage.Close(MobileDetailCourseListPanel._tag);
                        }
                        else
                        {

                            LuaTable tb = U3dSingleton<LuaManager>.Instance.GetLuaEnv().NewTable();
                            int type = 1;
                            tb.Set<int, CSimpleJSON.JSONNode >(1, CParameter.mobileDetail.teacherData);
                            tb.Set<int, int>(2, CParameter.mobileDetail.courseIndex);
                            tb.Set<int, okBtnCallBack>(3, delegate {
                                Singleton<CEventManager>.Instance.Send("choiceTeacherCallBack");
                            });
                            tb.Set<int, int>(4, type);
                            Singleton<PanelManager>.Instance.ShowView("ChooseTeacherPanel", null, tb);
                        }
                    };
                }
            }

            /// <summary>
            /// Binds the card to dataTypeArr[dataIndex] and redraws it for that entry's type. It
            /// returns early when the card root is missing or inactive, or when dataIndex is
            /// outside 0 to dataTypeArr.Count - 1. An out-of-range index is logged.
            /// </summary>
            public void RefreshUI()
            {
                if (m_rootRt == null || !m_rootRt.gameObject.activeSelf)
                {
                    return;
                }

                if (dataIndex < 0 || dataIndex >= CParameter.mobileDetail.dataTypeArr.Count)
                {
                    CLog.Ex(_tag, string.Format("索引越界......{0}/{1}", dataIndex, CParameter.mobileDetail.dataTypeArr.Count));
                    return;
                }

                itemData = CParameter.mobileDetail.dataTypeArr[dataIndex];

                isCanClick = true;

                if (itemData.type == "1")
                {
                    study_status = itemData.data["study_status"].Value;
                    int lesson_status = (int)itemData.data["lesson_status"];
                    // Any lesson with at least one song records its list index here. When several
                    // cards refresh, the last such card to refresh sets the panel's
                    // choiceSongIndex.
                    if (itemData.data["songs"].Count >= 1)
                    {
                        CParameter.mobileDetail.choiceSongIndex = dataIndex;
                    }
                    // has_material shows or hides both the practice button and the "down" object
                    // together.
                    bool has_material = itemData.data["has_material"];
                    if (has_material)
                    {
                        practiceBtn.gameObject.SetActive(true);
                        downObj.SetActive(true);
                    }
                    else
                    {
                        practiceBtn.gameObject.SetActive(false);
                        downObj.SetActive(false);
                    }

                    // Registers this card under the lesson's name; a later card with the same name
                    // overwrites it. RefreshCard clears this dictionary, and ChoiceSongCallBack
                    // takes a card from it.
                    CParameter.mobileDetail.lessonCourseCardDic[itemData.data["name"]] = this;
                    CLoadImage.LoadImage(itemData.data["cover_url"], headImg);
                    nameText.text = itemData.data["name"];
                    string data_str = itemData.data["sub_name"];
                    contentText.text = data_str;
                    courseNumText.text = itemData.data["serial_number"];
                    isNotPurchased = false;
                    isLock = false;
                    m_courseStarObj.SetActive(false);
                    hollowNumObj.SetActive(false);
                    // Maps study_status to the lock and progress visuals. unpaid, or lesson_status
                    // 2, marks the card not purchased and locked. locked marks it locked.
                    // completed shows the star image and the number. studying and studied show the
                    // number. none, and any other value, only unlock the card.
                    if (study_status == "unpaid" || lesson_status == 2)
                    {
                        isNotPurchased = true;
                        lockObj.SetActive(true);
                    }
                    else if (study_status == "locked")
                    {
                        isLock = true;
                        lockObj.SetActive(true);
                    }
                    else if (study_status == "completed")
                    {
                        lockObj.SetActive(false);
                        m_courseStarObj.SetActive(true);
                        courseNumParentObj.SetActive(true);
                    }
                    else if (study_status == "none")
                    {
                        lockObj.SetActive(false);
                    }
                    else if (study_status == "studying")
                    {
                        lockObj.SetActive(false);
                        courseNumParentObj.SetActive(true);
                    }
                    else if (study_status == "studied")
                    {
                        lockObj.SetActive(false);
                        courseNumParentObj.SetActive(true);
                    }
                    else
                    {
                        lockObj.SetActive(false);
                    }


                    // The download icon is shown only while a download is running (panel
                    // isLoading) and this card started it (isLessonDownLoading).
                    if (CParameter.mobileDetail.isLoading && isLessonDownLoading)
                    {
                        downLoadObj.SetActive(true);
                    }
                    else
                    {
                        downLoadObj.SetActive(false);
                    }
                    // Two download stores exist. When instrument_type's text parses as an integer,
                    // CJsonFileDownloadManager is used; otherwise LessonDownloadManager is used.
                    // The same test appears in ClickDownLoadBack, DownLoadLesson, OpenInClass and
                    // ReqLessonInfo, so a lesson always uses the same path throughout.
                    if (CheckIsNumber(itemData.data["instrument_type"].ToString()))
                    {
                        isDownloadEnd = U3dSingleton<U3dComm.CJsonFileDownloadManager>.Instance.CheckIsDownLoad(itemData.data["id"], itemData.data["course_id"]);
                    }
                    else
                    {
                        isDownloadEnd = LessonDownloadManager.Instance.CheckIsDownLoad(itemData.data["id"], itemData.data["course_id"]);
                    }

                    // A downloaded lesson hides the not-loaded marker and sets the cover frame
                    // alpha to 0.3. A missing lesson shows the marker, sets alpha 0.1 and empties
                    // the progress fill.
                    if (isDownloadEnd)
                    {
                        notLoadState.SetActive(false);
                        coverFrameObj.setAlpha(0.3f);
                    }
                    else
                    {
                        notLoadState.SetActive(true);
                        coverFrameObj.setAlpha(0.1f);

                        downloadProgressObj.fillAmount = 0;
                    }

                    // The star value is halved and spread over the three images, each filled
                    // between 0 and 1. For example, star 3 gives 1.5, so the fills are 1, 0.5 and
                    // 0; star 6 or more fills all three.
                    double star = itemData.data["star"].AsDouble * 0.5;

                    m_courseStarObj.SetActive(false);
                    for (int i = 0; i < starArr.Length; i++)
                    {
                        float percent = (float)(star - i);
                        percent = Mathf.Clamp01(percent);
                        starArr[i].fillAmount = percent;
                    }
                }
                else if (itemData.type == "2")
                {
                    // For level cards, level_completed 1 lights the trophy and shows the numbered
                    // text. Any other value shows only the unlit version. Both texts always
                    // receive the level.
                    levelTypeNum = itemData.data["level_completed"];
                    if (levelTypeNum == 1)
                    {
                        lightTrophyObj.SetActive(true);
                        levelNumText.gameObject.SetActive(true);
                    }
                    else
                    {
                        lightTrophyObj.SetActive(false);
                        levelNumText.gameObject.SetActive(false);
                    }
                    notLevelNumText.text = itemData.data["level"];
                    levelNumText.text = itemData.data["level"];
                }
                else if (itemData.type == "3")
                {
                    // For song-count cards, level_completed 1 shows the lit count image and the
                    // cursor effect. songNumText shows "x" followed by song_count, and levelText
                    // embeds the level in a fixed sentence.
                    levelTypeNum = itemData.data["level_completed"];
                    if (levelTypeNum == 1)
                    {
                        lightSongNumObj.SetActive(true);
                        cursorEffectObj.SetActive(true);
                    }
                    else
                    {
                        lightSongNumObj.SetActive(false);
                        cursorEffectObj.SetActive(false);
                    }
                    songNumText.text = "x" + itemData.data["song_count"];
                    levelText.text = "达成" + itemData.data["level"] + "级成就解锁";
                }
                else if (itemData.type == "4")
                {
                    // Badge cards have nothing that changes with data; their tap handler reads
                    // itemData when it runs.
                    return;
                }
                else if (itemData.type == "5")
                {
                    // Teacher cards reload the avatar from the first dataTypeArr entry each time
                    // they are bound.
                    Image headImg = m_root.gameObject.getChildByName("coverFrame/cover/coverImg").GetComponent<Image>();
                    Singleton<ImageLoader>.Instance.LoadImage(CParameter.mobileDetail.dataTypeArr[0].data["user"]["avatar_url"], headImg, false, null, true, false);
                }
            }

            /// <summary>
            /// Called by the list component's base card; it rebuilds the visuals for the current
            /// dataIndex.
            /// </summary>
            protected override void _ResetInitData()
            {
                RefreshUI();
            }

            protected override void _Discard()
            {
            }
            /// <summary>
            /// Decides what tapping a lesson does: log in, pay, choose a song, or fetch the lesson
            /// and then open or download it. It is reached from courseBtn and from the panel's
            /// jumpSelectLesson.
            /// </summary>
            public void ClickDownLoadBack(CourseData courseData)
            {
                //1秒内禁止再次点击事件.去除双击造成的创建界面bug.
                if (Time.time - CParameter.mobileDetail.lastClickTime < 1f)
                {
                    return;
                }

                CParameter.mobileDetail.lastClickTime = Time.time;

                if (!Singleton<UserHelper>.Instance.isLogin)
                {
                    Singleton<PanelManager>.Instance.ShowPanel("LoginPanel");

                    return;
                }

                // Checks run in order: unpaid opens the Lua pay panel with the path "5_" plus
                // course_id, and locked shows the server's prompt. A lesson that requires song
                // selection and has songs opens ChoiceSongPanel. Only when all of these fall
                // through is the lesson fetched.
                CSimpleJSON.JSONNode songsData = courseData.data["songs"];
                if (courseData.data["study_status"].Value == "unpaid")
                {
                    XLuaUtils.lua_OpenGoPayCompulsoryNewPanel(0, "5_" + courseData.data["course_id"], -404, true);
                }
                else if (courseData.data["study_status"].Value == "locked")
                {
                    Singleton<PanelManager>.Instance.ShowToast(ETootType.Middle, itemData.data["study_status_prompt"]);
                }
                else if (courseData.data["is_need_select_song"].AsInt == 1 && songsData.Count > 0)
                {

                    CSimpleJSON.JSONNode courseData1 = CParameter.mobileDetail.currCourseInfoData["data"];
                    // The key has the form id-name-instrument_type, built from the course (not the
                    // lesson). onBackEvent sends the same format with "RefreshCourseInfoData".
                    string key = courseData1["id"] + "-" + courseData1["name"] + "-" + courseData1["instrument_type"];
                    UIManage.OpenObj("ChoiceSongPanel", "data", courseData.data, "key", key, "choiceSong", songsData);
                }
                else
                {
                    Debug.LogError("is_need_select_song:" + courseData.data["is_need_select_song"] + "," + "CParameter.mobileDetail.choiceSongData.Count :" + CParameter.mobileDetail.choiceSongData.Count);

                    // Stores this lesson's array index under a key built from the instrument type,
                    // the login flag and the user id.
                    PlayerPrefs.SetInt(Singleton<ApplicationData>.Instance.instrumentTypeString + "-" + Singleton<UserHelper>.Instance.isLogin + "-" + Singleton<UserHelper>.Instance.UID + "_RCCurrentOpen", itemData.index);
                    // Only one lesson download may run at a time, because isLoading is panel-wide.
                    // While it is true, the tap only shows a toast.
                    if (!CParameter.mobileDetail.isLoading)
                    {
                        // ReqLessonInfo fills the panel's currLessonData before this callback
                        // runs. The download check is repeated here because the files may have
                        // arrived since the last RefreshUI.
                        CParameter.mobileDetail.ReqLessonInfo(this, () =>
                        {
                            if (CheckIsNumber(itemData.data["instrument_type"].ToString()))
                            {
                                isDownloadEnd = U3dSingleton<U3dComm.CJsonFileDownloadManager>.Instance.CheckIsDownLoad(itemData.data["id"], itemData.data["course_id"]);
                            }
                            else
                            {
                                isDownloadEnd = LessonDownloadManager.Instance.CheckIsDownLoad(itemData.data["id"], itemData.data["course_id"]);
                            }


                            // Song-customization lessons always count as downloaded, so they go
                            // straight to OpenInClass.
                            if (CParameter.mobileDetail.isSongCustomize)
                            {
                                isDownloadEnd = true;
                            }

                            if (isDownloadEnd)
                            {
                                OpenInClass();
                            }
                            else
                            {
                                DownLoadLesson();
                            }
                        });
                    }
                    else
                    {
                        Singleton<PanelManager>.Instance.ShowToast(ETootType.Middle, "已有课程正在下载，请稍后再试");
                    }
                }
            }

            /// <summary>
            /// Chooses the panel for a level or song-count card tap from levelTypeNum. For 1,
            /// SongExtendPanel opens if the entry has a song extension or is a song-count card;
            /// otherwise LightingCourseTipPanel opens with isUnlock 2. For 2,
            /// LightingCourseTipPanel opens with isUnlock 0. For 0, the panel's mask tip is shown.
            /// </summary>
            void OnclickBack()
            {
                if (levelTypeNum == 1)
                {
                    if (itemData.isHaveSongExtend || itemData.type == "3")
                    {
                        UIManage.OpenObj("SongExtendPanel", "data", itemData.data, "parent", U3dNoSingleton<MainUIScene>.Instance.uiRoot.transform);
                    }
                    else
                    {
                        UIManage.OpenObj("LightingCourseTipPanel", "data", itemData.data, "isUnlock", 2, "parent", U3dNoSingleton<MainUIScene>.Instance.uiRoot.transform);
                    }
                }
                else if (levelTypeNum == 2)
                {
                    UIManage.OpenObj("LightingCourseTipPanel", "data", itemData.data, "isUnlock", 0, "parent", U3dNoSingleton<MainUIScene>.Instance.uiRoot.transform);
                }
                else if (levelTypeNum == 0)
                {
                    CParameter.mobileDetail.maskTipRt.gameObject.SetActive(true);
                }
            }

            /// <summary>
            /// Starts downloading the lesson held in the panel's currLessonData, so ReqLessonInfo
            /// must have run first. The card's progress image becomes the panel's current one, the
            /// icon starts bobbing, and isLoading blocks other downloads until a completion path
            /// clears it.
            /// </summary>
            public void DownLoadLesson()
            {
                CParameter.mobileDetail.currDownloadProgressImg = downloadProgressObj;
                downLoadObj.SetActive(true);
                // downLoadObj is activated just before this call, so the animation loop keeps
                // going until a completion path hides the icon.
                DownLoadAnim();
                isLessonDownLoading = true;
                CParameter.mobileDetail.isLoading = true;

                if (CheckIsNumber(CParameter.mobileDetail.currLessonData["data"]["instrument_type"].ToString()))
                {
                    LessonDownloadManager.Instance.isDownloading = true;
                    // The numeric path downloads through CJsonFileDownloadManager and reports
                    // progress to both the global progress tip and this card's fill image.
                    U3dSingleton<U3dComm.CJsonFileDownloadManager>.Instance.ParseDownload(CParameter.mobileDetail.currLessonData["data"],
                        CParameter.mobileDetail.currLessonData["data"]["id"],
                        (success, progress) =>
                        {

                            U3dUtils.SystemTipsUI.LoadProgre(progress, "正在下载");

                            downloadProgressObj.fillAmount = progress;
                        },
                    (isSuccess) =>
                    {
                        U3dUtils.SystemTipsUI.WaitClose();
                        LessonDownloadManager.Instance.isDownloading = false;
                        isLessonDownLoading = false;
                        if (isSuccess)
                        {
                            notLoadState.SetActive(false);
                            downLoadObj.SetActive(false);
                            coverFrameObj.setAlpha(0.3f);
                            CParameter.mobileDetail.isLoading = false;
                            isDownloadEnd = true;

                            OpenInClass();
                            downloadProgressObj.fillAmount = 0;

                        }
                        else
                        {
                            CParameter.mobileDetail.isLoading = false;
                        }
                    }
                    );
                }
                else
                {
                    // The other path hands the download to Lua through lua_CheckLessonFileStatus,
                    // passing the lesson JSON, the lesson id and the course id. Progress then
                    // arrives through the "OnLessonDownloading" event, tied to this card's root.
                    // When the panel's onDownloadProgress sees it finish, it calls the
                    // downloadCallBack stored here.
                    var lessonDataStr = CParameter.mobileDetail.currLessonData["data"];
                    Singleton<CEventManager>.Instance.Register("OnLessonDownloading", m_rootRt, CParameter.mobileDetail.onDownloadProgress);
                    CParameter.mobileDetail.downloadCallBack = downloadCallBack;
                    LuaTable tb = U3dSingleton<LuaManager>.Instance.GetLuaEnv().NewTable();
                    tb.Set<string, string>("dataStr", CParameter.mobileDetail.currLessonData.AsStr);
                    tb.Set<string, string>("lessonId", lessonDataStr["id"].AsStr);
                    tb.Set<string, string>("courseId", lessonDataStr["course_id"].AsStr);
                    Debug.LogError("下载课程........lessonId=" + lessonDataStr["id"] + "....courseId=" + lessonDataStr["course_id"]);
                    U3dSingleton<LuaManager>.Instance.CallGlobalFun("lua_CheckLessonFileStatus", tb);
                    LessonDownloadManager.Instance.isDownloading = true;
                }
            }



            /// <summary>
            /// Starts the lesson in currLessonData. First it copies course_id, lesson id and, when
            /// present, score_lesson_id into LessonData. Numeric instrument types open through
            /// OpenLessonCourse; the rest open the BITPlayer scene.
            /// </summary>
            void OpenInClass()
            {
                Singleton<LessonData>.Instance.courseData.courseId = CParameter.mobileDetail.currLessonData["data"]["course_id"];
                Singleton<LessonData>.Instance.lessonId = CParameter.mobileDetail.currLessonData["data"]["id"];
                if (CParameter.mobileDetail.currLessonData["data"]["score_lesson_id"] != null)
                {
                    Singleton<LessonData>.Instance.courseData.score_lesson_id = CParameter.mobileDetail.currLessonData["data"]["score_lesson_id"];
                }

                if (CheckIsNumber(itemData.data["instrument_type"].ToString()))
                {
                    // The newClass flag makes OpenLessonCourse use currLessonData and this entry,
                    // and mark the list for a refresh when the player returns.
                    object[] param = { CSimpleJSON.JSONNode.Parse("{\"newClass\":1}"), itemData };

                    CParameter.mobileDetail.OpenLessonCourse(param);
                }
                else
                {
                    Dictionary<string, string> paraDict = new Dictionary<string, string>();

                    // Combined lessons pass combine "1" plus transfer_tips. Otherwise combine is
                    // "0". Both pass play mode, the lesson id and the full lesson JSON.
                    if (CParameter.mobileDetail.currLessonData["data"]["is_combination"])
                    {
                        paraDict["mode"] = "play";
                        paraDict["combine"] = "1";
                        paraDict["lessonId"] = itemData.data["id"];
                        paraDict["transferTips"] = CParameter.mobileDetail.currLessonData["data"]["transfer_tips"];
                        paraDict["lessonJs"] = CParameter.mobileDetail.currLessonData.AsStr;
                        U3dSingleton<AIMusic.AISceneManager>.Instance.Open("BITPlayer", paraDict,false,false);
                    }
                    else
                    {
                        paraDict["mode"] = "play";
                        paraDict["combine"] = "0";
                        paraDict["lessonId"] = itemData.data["id"];
                        paraDict["lessonJs"] = CParameter.mobileDetail.currLessonData.AsStr;
                        U3dSingleton<AIMusic.AISceneManager>.Instance.Open("BITPlayer", paraDict,false,false);
                    }
                }
            }

            /// <summary>
            /// Completion handler for the Lua download path. It mirrors the success branch of the
            /// numeric path: it clears the icon and flags, marks the lesson as downloaded and opens
            /// it.
            /// </summary>
            public void downloadCallBack()
            {
                notLoadState.SetActive(false);
                downLoadObj.SetActive(false);
                coverFrameObj.setAlpha(0.3f);
                isLessonDownLoading = false;
                CParameter.mobileDetail.isLoading = false;
                LessonDownloadManager.Instance.isDownloading = false;
                isDownloadEnd = true;
                downloadProgressObj.fillAmount = 0;
                OpenInClass();
            }

            /// <summary>
            /// Called by the panel's BackCourse for every created card.
            /// </summary>
            public void RefreshState()
            {
                RefreshUI();
            }

            /// <summary>
            /// Factory handed to the list as onNewCardEvent. It sets CParameter.type, instantiates
            /// the template for that type next to the templates, runs Init and then InitBase, and
            /// records the card in lessonCourseCard. cardType must be "1" to "5"; any other value
            /// leaves cardObj null.
            /// </summary>
            public static UIComp_List.Card NewCardEvent(string cardType)
            {
                CParameter.type = cardType;
                RectTransform cardObj = null;
                if (cardType == "1")
                {
                    cardObj = GameObject.Instantiate(CParameter.mobileDetail.courseItemRt);
                }
                else if (cardType == "2")
                {
                    cardObj = GameObject.Instantiate(CParameter.mobileDetail.exiendItemRt);
                }
                else if (cardType == "3")
                {
                    cardObj = GameObject.Instantiate(CParameter.mobileDetail.songNumItemRt);
                }
                else if (cardType == "4")
                {
                    cardObj = GameObject.Instantiate(CParameter.mobileDetail.badgeItemRt);
                }
                else if (cardType == "5")
                {
                    cardObj = GameObject.Instantiate(CParameter.mobileDetail.teacherChooseItemRt);
                }
                cardObj.SetParent(CParameter.mobileDetail.courseItemRt.parent);
                cardObj.localScale = Vector3.one;

                CourseCard card = new CourseCard();
                card.Init(cardObj);

                card.InitBase(cardObj, cardType);

                CParameter.mobileDetail.lessonCourseCard.Add(card);
                return card;
            }

            /// <summary>
            /// Moves the download icon to downLoadY over 0.5 seconds, with pixel snapping. On
            /// completion it flips the target and starts again, but only while downLoadObj is still
            /// active. Hiding the icon is what ends the loop.
            /// </summary>
            public void DownLoadAnim()
            {
                downLoadObj.transform.DOLocalMoveY(downLoadY, 0.5f, true).SetAutoKill().OnComplete(
                    () =>
                    {
                        if (downLoadY < 0)
                        {
                            downLoadY = 10;
                        }
                        else
                        {
                            downLoadY = -10;
                        }
                        if (downLoadObj.activeSelf)
                        {
                            DownLoadAnim();
                        }
                    }
                    );
            }
        }

        /// <summary>
        /// One list entry. type chooses the card template. index is the position in the lessons
        /// array for lesson and song-count entries; level, badge and teacher entries leave it at 0.
        /// data holds the lesson JSON, graduated_data or teacherData.
        /// </summary>
        public class CourseData
        {
            public string name;
            public string type;
            public int index;
            public bool isHaveSongExtend;
            public CSimpleJSON.JSONNode data;
        }

        //slider大最大数
        public int screenMaxNum = 5;
        //当前选择的歌曲索引
        public int choiceSongIndex = -1;
        //iparamArray 转板索引
        public int courseIndex = 0;

        /// <summary>
        /// 下载控制器，标识 开始歌曲下载
        /// 0：默认状态已经下载
        /// 1：点击进入界面下载课程
        /// </summary>
        public int isDownload = 0;
        /// <summary>
        /// Panel-wide flag: true while a lesson download runs. ClickDownLoadBack refuses to start
        /// another, and _Open resets it.
        /// </summary>
        public bool isLoading = false;
        public bool isSelectedSong = false;
        public bool isCombination = false;
        /// <summary>
        /// Set by OpenLessonCourse. When the lesson player returns, onBackEvent clears it and calls
        /// BackCourse once.
        /// </summary>
        public bool isRefreshState = false;
        /// <summary>
        /// Raw lesson response from the non-numeric ReqLessonInfo path, stored before "${url}" is
        /// replaced.
        /// </summary>
        public string currLessonDataStr = null;

        /// <summary>
        /// Lesson id from _Open. When not empty, OpenLesson scrolls to that lesson, and opens it
        /// when module_index is also set.
        /// </summary>
        private string jumpLessonId = null;

        /// <summary>
        /// Maps lesson id to its entry. RefreshCard clears and refills it; Dictionary.Add throws if
        /// two lessons share an id.
        /// </summary>
        public Dictionary<string, CourseData> lessonsIndexDic = new Dictionary<string, CourseData>();

        private object courseTitle;//一级课程名

        /// <summary>
        /// Overlay shown when a level card with levelTypeNum 0 is tapped; closeMaskTipBtn hides it.
        /// </summary>
        public RectTransform maskTipRt;
        private Button closeMaskTipBtn;
        /// <summary>
        /// Card templates, hidden in _Init and cloned by NewCardEvent. New cards are parented under
        /// courseItemRt's parent, and RefreshCard uses each template's rect size as its type's card
        /// size.
        /// </summary>
        public RectTransform courseItemRt;
        public RectTransform exiendItemRt;
        public RectTransform songNumItemRt;
        public RectTransform badgeItemRt;
        public RectTransform teacherChooseItemRt;
        /// <summary>
        /// Top-bar teacher switch. RefreshCard shows it only when there is more than one teacher
        /// and teacher_show_type is 0.
        /// </summary>
        RectTransform teacherRt = null;
        RectTransform m_optionBox = null;
        RectTransform m_bottomRect = null;
        Button goScoreSenceBtn = null;
        Button recustomBtn = null;

        private Button teacherBtn;
        private Button closePanelBtn;
        private Text courseTitletext;

        /// <summary>
        /// Progress image of the card whose download is running. onDownloadProgress writes to it,
        /// and the close button empties it.
        /// </summary>
        public Image currDownloadProgressImg;
        /// <summary>
        /// The horizontal card list. _Update calls UpdateCard every frame, and RefreshCard
        /// configures it and hands it the entry types.
        /// </summary>
        UIComp_List selectBox = new UIComp_List();

        Image teacherHeadImg;

        /// <summary>
        /// Every card NewCardEvent has created, in creation order. OpenLesson and jumpSelectLesson
        /// look cards up in it by position, and BackCourse refreshes all of them.
        /// </summary>
        public List<CourseCard> lessonCourseCard = new List<CourseCard>();
        public Dictionary<string, CourseCard> lessonCourseCardDic = new Dictionary<string, CourseCard>();

        /// <summary>
        /// Delegate type for the callbacks placed in the ChooseTeacherPanel Lua tables.
        /// </summary>
        public delegate void okBtnCallBack();

        /// <summary>
        /// Set by a card's DownLoadLesson on the Lua path. onDownloadProgress calls it when the
        /// download reports finished.
        /// </summary>
        public System.Action downloadCallBack = null;

        // 一级课程信息
        public List<CourseData> dataTypeArr = null;

        /// <summary>
        /// Lesson detail JSON from ReqLessonInfo. DownLoadLesson, OpenInClass, OpenLessonCourse and
        /// the result panels all read it, so it must be fetched before any of them run.
        /// </summary>
        private CSimpleJSON.JSONNode currLessonData { set; get; }

        /// <summary>
        /// Course JSON, with lessons and flags under "data". _Open sets it, and every course
        /// request replaces it before RefreshCard runs.
        /// </summary>
        public CSimpleJSON.JSONNode currCourseInfoData;

        /// <summary>
        /// Teacher data for this course: "users" gives the teacher count, and "user" holds the
        /// current teacher's avatar and id. SetTeacherState replaces it.
        /// </summary>
        public CSimpleJSON.JSONNode teacherData;

        /// <summary>
        /// 0 shows teacher switching as the top button. Any other value adds a teacher card at the
        /// start of the list instead, when there is more than one teacher.
        /// </summary>
        public int teacher_show_type = 0;

        //课程完成等级数据
        public List<CSimpleJSON.JSONNode> levelData = new List<CSimpleJSON.JSONNode>();

        public CSimpleJSON.JSONNode choiceSongData = null;

        /// <summary>
        /// Time of the last accepted ClickDownLoadBack, used for its one-second guard.
        /// </summary>
        private float lastClickTime;
        /// <summary>
        /// score_lesson_id, score_id, score_name and score_author come from _Open and feed the
        /// score and customization requests. The rebuild callbacks replace score_lesson_id.
        /// </summary>
        private string score_lesson_id;
        private string score_id;
        private string score_name;
        private string score_author;

        /// <summary>
        /// Returns the static prefabPath when set, otherwise the default course list prefab.
        /// </summary>
        protected override string _GetUIPrefabPath()
        {
            if (prefabPath != null)
            {
                return prefabPath;
            }
            return "Prefabs/Course/MobileDetailCourseListPanel";
        }

        /// <summary>
        /// Returns the static parent when set, otherwise the base UI layer.
        /// </summary>
        protected override Transform _GetUIParent()
        {
            if (parent != null)
            {
                return parent;
            }
            return uiLayer3_ui;
        }

        protected override float __updataInternalTime
        {
            get { return 0; }
        }

        /// <summary>
        /// Finds the controls, hides the templates, attaches the top-bar buttons, and registers
        /// panel events against m_rootRt. It sets CourseCard.CParameter.mobileDetail last; cards
        /// are only created later, when RefreshCard hands data to the list.
        /// </summary>
        protected override void _Init()
        {
            closePanelBtn = m_rootRt.GetControl<Button>("top/close");
            courseTitletext = m_rootRt.GetControl<Text>("top/courseName");
            m_optionBox = m_rootRt.GetControl<RectTransform>("optionBox");
            m_bottomRect = m_rootRt.GetControl<RectTransform>("optionBox/courseList");
            courseItemRt = m_bottomRect.GetControl<RectTransform>("courseItem");
            exiendItemRt = m_bottomRect.GetControl<RectTransform>("extendItem");
            songNumItemRt = m_bottomRect.GetControl<RectTransform>("songNumItem");
            badgeItemRt = m_bottomRect.GetControl<RectTransform>("BadgeItem");
            teacherChooseItemRt = m_bottomRect.GetControl<RectTransform>("ChangeTeacherItem");
            teacherRt = m_rootRt.GetControl<RectTransform>("top/choiceTeacher");
            goScoreSenceBtn = m_rootRt.GetControl<Button>("top/goScoreSenceBtn");
            recustomBtn = m_rootRt.GetControl<Button>("top/recustomBtn");

            maskTipRt = m_rootRt.GetControl<RectTransform>("maskTip");
            closeMaskTipBtn = maskTipRt.GetControl<Button>("Image/Button");

            teacherBtn = teacherRt.GetControl<Button>("");
            teacherHeadImg = teacherRt.GetControl<Image>("mask/teacherHead");
            courseItemRt.gameObject.SetActive(false);
            exiendItemRt.gameObject.SetActive(false);
            songNumItemRt.gameObject.SetActive(false);
            badgeItemRt.gameObject.SetActive(false);
            teacherChooseItemRt.gameObject.SetActive(false);

            // Closing empties the progress fill, unregisters the download event and cancels
            // CJsonFileDownloadManager downloads. It then closes the panel and sends
            // ON_END_COURSE_JUMP.
            closePanelBtn.onClick.AddListener(
                () =>
                {
                    U3dSingleton<AudioManager>.Instance.PlayOpenSound();
                    if (currDownloadProgressImg != null)
                    {
                        currDownloadProgressImg.fillAmount = 0;
                    }
                    Singleton<CEventManager>.Instance.UnRegister("OnLessonDownloading", onDownloadProgress);
                    U3dSingleton<U3dComm.CJsonFileDownloadManager>.Instance.Cancel();

                    UIManage.Close(_tag);

                    Singleton<CEventManager>.Instance.Send(AIEventType.ON_END_COURSE_JUMP.ToString());
                }
                );

            // 切换老师
            teacherBtn.onClick.AddListener(
                () =>
                {
                    if (!Singleton<UserHelper>.Instance.isLogin)
                    {
                        Singleton<PanelManager>.Instance.ShowPanel("LoginPanel");

                        UIManage.Close(_tag);
                    }
                    else
                    {

                        LuaTable tb = U3dSingleton<LuaManager>.Instance.GetLuaEnv().NewTable();
                        int type = 1;
                        tb.Set<int, CSimpleJSON.JSONNode >(1, teacherData);
                        tb.Set<int, int>(2, courseIndex);
                        tb.Set<int, okBtnCallBack>(3, delegate {
                            Singleton<CEventManager>.Instance.Send("choiceTeacherCallBack");
                        });
                        tb.Set<int, int>(4, type);
                        Singleton<PanelManager>.Instance.ShowView("ChooseTeacherPanel", null, tb);
                    }
                }
                );
            // Opens the score scene. Only Android checks android_audio_delay here; the macOS
            // editor is not included as it is for lessons. On iPhone it calls getRecordPermisson,
            // but the decision still rests only on canGoOn.
            goScoreSenceBtn.onClick.AddListener(
                 () =>
                 {
                     U3dSingleton<AudioManager>.Instance.PlayOpenSound();
                     if (!Singleton<UserHelper>.Instance.isLogin)
                     {
                         Singleton<PanelManager>.Instance.ShowPanel("LoginPanel");

                         UIManage.Close(_tag);
                     }
                     else
                     {
                         //临时添加一个检查设备相关的逻辑
                         bool canGoOn = true;
                         if (Application.platform == RuntimePlatform.Android)
                         {
                             canGoOn = Singleton<ApplicationData>.Instance.android_audio_delay != -1f;
                         }
                         if (Application.platform == RuntimePlatform.IPhonePlayer)
                         {
                             NativeBridgeHelper.getRecordPermisson();
                         }

                         if (canGoOn)
                         {
                             JumpToMultiScoreSence();
                         }
                         else
                         {
                             AudioDelayTest.delayTimeCallback = (f, f1) =>
                             {
                                 if (Singleton<ApplicationData>.Instance.android_audio_delay != -1f)
                                 {
                                     JumpToMultiScoreSence();
                                 }
                                 AudioDelayTest.delayTimeCallback = null;
                             };

                             Singleton<PanelManager>.Instance.ShowPanel("TestAudioDelayPanel");
                         }
                     }
                 }
                 );

            recustomBtn.onClick.AddListener(
                () =>
                {
                    U3dSingleton<AudioManager>.Instance.PlayOpenSound();
                    recustom();
                }
                );


            closeMaskTipBtn.onClick.AddListener(() =>
            {
                maskTipRt.gameObject.SetActive(false);
            });

            // Refresh and login events both re-request the course. BackCoursePage refreshes the
            // list, OpenLessonCourse starts a lesson, and SetTeacherState switches the teacher.
            // Each event is registered with m_rootRt as its owner.
            Singleton<CEventManager>.Instance.Register("RefreshCourseLessonInfoUI", m_rootRt, ReReqServerData);
            Singleton<CEventManager>.Instance.Register("BackCoursePage", m_rootRt, BackCourse);
            Singleton<CEventManager>.Instance.Register("OpenLessonCourse", m_rootRt, OpenLessonCourse);
            Singleton<CEventManager>.Instance.Register("SetTeacherState", m_rootRt, SetTeacherState);
            Singleton<CEventManager>.Instance.Register("RefreshLoginStatus", m_rootRt, ReReqServerData);

            // Removing before adding keeps exactly one pay subscription even if _Init runs again
            // on the same panel.
            PayHelper.Instance.onPayCallback -= OnPayCallback;
            PayHelper.Instance.onPayCallback += OnPayCallback;

            CourseCard.CParameter.mobileDetail = this;
        }

        /// <summary>
        /// Fetches score/view_score for score_lesson_id and opens MultiScoreSence with the
        /// response. It also passes purchase data from the first lesson's is_buy_score and
        /// unbuy_score_data, the score name and author, and segement when that is not empty. The
        /// scene's jump parent is set to this panel's parent object.
        /// </summary>
        void JumpToMultiScoreSence(String segement="")
        {
            string url_base = CommParameterAdapter.getAPIBaseUrlV4();
            string url = url_base + "score/view_score";
            Dictionary<string, string> paraDict = new Dictionary<string, string>();
            paraDict["score_lesson_id"] = score_lesson_id;
            paraDict["instrument_type"] = Singleton<ApplicationData>.Instance.instrumentTypeInt.ToString();
            Singleton<PanelManager>.Instance.ShowToast(U3dUtils.ETootType.Loading, "正在加载");

            APIRequest.Create("").Send(BestHTTP.HTTPMethods.Get, url, paraDict, (APIRequest request, bool success, string text) =>
            {
                Singleton<PanelManager>.Instance.HideToast();
                if (success)
                {
                    CSimpleJSON.JSONNode jsonData = CSimpleJSON.JSONNode.Parse(text);

                    if (jsonData["error"].AsInt == 0)
                    {
                        IGameResultData resultData = new IGameResultData(true, false);
                        resultData.score = 0;


                        CSimpleJSON.JSONNode NotPurchasedData = currCourseInfoData["data"]["lessons"][0]["unbuy_score_data"];

                        Dictionary<string, string> param1 = new Dictionary<string, string>();

                        param1["is_buy_score"] = currCourseInfoData["data"]["lessons"][0]["is_buy_score"].ToString();
                        param1["data"] = text;
                        param1["source_type"] = NotPurchasedData["source_type"].ToString();
                        param1["limit_study_time"] = NotPurchasedData["limit_study_time"].ToString();
                        param1["score_name"] = score_name;
                        param1["score_author"] = score_author;
                        if (!String.IsNullOrEmpty(segement))
                        {
                            param1["segement"] = segement;
                        }

                        U3dSingleton<AIMusic.AISceneManager>.Instance.jumpParentObj = this.m_rootRt.parent.gameObject;

                        U3dSingleton<AIMusic.AISceneManager>.Instance.Open("MultiScoreSence", param1, false, true);
                    }
                    else
                    {
                        // A response with error other than 0 shows the server's msg; a failed
                        // request shows a generic network toast.
                        Singleton<PanelManager>.Instance.ShowToast(ETootType.Middle, (string)(jsonData["msg"]));
                    }

                }
                else
                {
                    Singleton<PanelManager>.Instance.ShowToast(ETootType.Middle, "网络错误!");
                }
            });
        }
        /// <summary>
        /// Set from _Open's "isSongCustomize" == "1". It switches course and lesson requests to the
        /// score endpoints and treats every lesson as already downloaded.
        /// </summary>
        bool isSongCustomize = false;
        /// <summary>
        /// isShowTab shows the score-scene button in customization mode. is_need_rebuild makes
        /// _Open start recustom. is_user_custom_rebuild sends recustom through the server rebuild
        /// check.
        /// </summary>
        bool isShowTab = false;
        bool is_need_rebuild = false;
        bool is_user_custom_rebuild = false;

        /// <summary>
        /// Sent with lesson info requests and written into the lesson data. onBackEvent clears it
        /// after a lesson returns normally.
        /// </summary>
        string module_index = "";
        /// <summary>
        /// True when _Open received a non-empty segement. After the lesson player returns,
        /// onBackEvent clears it and jumps back to the score scene with that segement, once.
        /// </summary>
        bool isBackToMultiscoreSence = false;
        string segementStr = "";

        /// <summary>
        /// Copied into the lesson data as isElectricGuitar when the app's instrument is electric
        /// guitar.
        /// </summary>
        int isElectricGuitar = 0;

        /// <summary>
        /// Drives the card list every frame, and closes the panel when Escape (the Android back
        /// key) is pressed.
        /// </summary>
        protected override void _Update(float deltaTime)
        {
            selectBox.UpdateCard();
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Close(false, null);
            }
        }

        /// <summary>
        /// Reads the open parameters, resets the per-open flags, builds the list and, when
        /// requested, jumps to a lesson. "data" and "choiceCourseData" arrive as objects whose
        /// ToString is parsed as JSON.
        /// </summary>
        protected override void _Open(Dictionary<string, object> paraDic)
        {
            isBackToMultiscoreSence = false;
            currCourseInfoData = CSimpleJSON.JSON.Parse(paraDic.GetObj<object>("data").ToString());
            teacherData = CSimpleJSON.JSON.Parse(paraDic.GetObj<object>("choiceCourseData").ToString());
            teacher_show_type = paraDic.GetInt("teacher_show_type");//老师切换顺序
            courseTitle = paraDic.GetObj<object>("title");//一级课程名
            courseIndex = paraDic.GetInt("index");//一级课程排序
            jumpLessonId = paraDic.GetStr("jumpLessonId");//跳转二级课程
            isLoading = false;
            score_lesson_id = paraDic.GetStr("score_lesson_id");
            score_id = paraDic.GetStr("score_id");

            isSongCustomize = paraDic.GetStr("isSongCustomize") == "1";
            score_name = paraDic.GetStr("score_name");
            score_author = paraDic.GetStr("score_author");

            is_need_rebuild = paraDic.GetStr("is_need_rebuild") == "1";
            is_user_custom_rebuild = paraDic.GetBool("is_user_custom_rebuild");

            isShowTab = paraDic.GetStr("isShowTab") == "1";

            module_index = paraDic.GetStr("module_index");

            segementStr=paraDic.GetStr("segement");

            isElectricGuitar = this.paraDic.GetInt("isElectricGuitar");

            isBackToMultiscoreSence = !String.IsNullOrEmpty(segementStr);

            // In customization mode with is_need_rebuild, the rebuild dialog opens straight away
            // and the rebuild button stays visible. Without is_need_rebuild the button is hidden.
            if (isSongCustomize)
            {
                if (is_need_rebuild)
                {
                    recustom();
                    recustomBtn.gameObject.SetActive(true);
                }
                else
                {
                    recustomBtn.gameObject.SetActive(false);
                }
            }

            // true resets the list's scroll position; later refreshes pass false to keep it.
            RefreshCard(currCourseInfoData, true);
            // OpenLesson walks lessonCourseCard, which fills as the list creates cards, so the
            // jump runs 0.1 seconds later through CDelay instead of here.
            if (jumpLessonId != "")
            {


                U3dUtils.CDelay.Delay(0.1f, false).onCallback += delegate (CDelay delay1)
                {
                    OpenLesson();
                };
            }
        }

        /// <summary>
        /// 请求服务器课程数据
        /// </summary>
        /// <param name="instrument_type"></param>
        /// <param name="id"></param>
        public void ReqServerCourseData(string instrument_type, string id)
        {
            Debug.LogError("请求二级课程列表...............course/course_info");
            if (isSongCustomize)
            {
                ReqCustomData(delegate ()
                {
                    RefreshCard(currCourseInfoData, false);
                });
            }
            else
            {
                if (CheckIsNumber(instrument_type))
                {
                    Req2CourseData(id, delegate ()
                    {
                        RefreshCard(currCourseInfoData, false);

                    });

                }
                else
                {
                    ReqOld2CourseData(id, delegate ()
                    {
                        RefreshCard(currCourseInfoData, false);
                    });
                }
            }
        }

        /// <summary>
        /// True only when the text parses as a 32-bit integer. For example, "12" gives true, while
        /// "", "abc" and null give false.
        /// </summary>
        static bool CheckIsNumber(string instrument_type)
        {
            int instrumentTypeValue;

            bool isNum = Int32.TryParse(instrument_type, out instrumentTypeValue);

            return isNum;
        }

        /// <summary>
        /// When the user is not logged in, it returns without a request, so the callback (and the
        /// refresh) never runs.
        /// </summary>
        void ReqCustomData(System.Action action)
        {
            if (!Singleton<UserHelper>.Instance.isLogin)
            {
                return;
            }
            Dictionary<string, string> paraDict = new Dictionary<string, string>();
            paraDict["id"] = score_lesson_id;
            paraDict["score_id"] = score_id;

            paraDict["instrument_type"] = Singleton<ApplicationData>.Instance.instrumentTypeInt.ToString();
            Singleton<PanelManager>.Instance.ShowToast(ETootType.Loading, "加载中...");
            string url = CommParameterAdapter.getAPIBaseUrlV4() + "score/get_lessons";
            // On success it replaces currCourseInfoData and runs the callback. On failure only a
            // tip is shown and the list keeps its old data.
            APIRequest.Create("").Send(BestHTTP.HTTPMethods.Get, url, paraDict, (APIRequest apiRequest, bool isSuccess, string responseText) =>
           {
               Singleton<PanelManager>.Instance.HideToast();
               if (isSuccess)
               {
                   currCourseInfoData = CSimpleJSON.JSON.Parse(responseText);

                   action();
               }
               else
               {
                   SystemTipsUI.TipsView("网络错误");
               }


           });
        }


        /// <summary>
        /// 主版本课程（数字队列）
        /// </summary>
        /// <param name="id"></param>
        void Req2CourseData(string id, System.Action action)
        {
            Dictionary<string, string> paraDict = new Dictionary<string, string>();
            paraDict["course_id"] = id;
            Singleton<PanelManager>.Instance.ShowToast(ETootType.Loading, "加载中...");
            string url = CommParameterAdapter.getAPIBaseUrlV4() + "course/course_info";
            APIRequest.Create("").Send(BestHTTP.HTTPMethods.Get, url, paraDict, (APIRequest apiRequest, bool isSuccess, string responseText) =>
            {
                Singleton<PanelManager>.Instance.HideToast();
                if (isSuccess)
                {
                    currCourseInfoData = CSimpleJSON.JSON.Parse(responseText);

                    action();
                }
                else
                {
                    SystemTipsUI.TipsView("网络错误");
                }


            });

        }

        /// <summary>
        /// 旧课程（蛙蛙队列）
        /// </summary>
        /// <param name="id"></param>
        void ReqOld2CourseData(string id, System.Action action)
        {
            // A relative "courses/{id}" path with no parameters and no loading toast. Unlike the
            // other two course requests, it checks m_rootRt after the response and stops when it
            // is gone.
            string url = "courses/" + id;

            APIRequest.Create("").Send(BestHTTP.HTTPMethods.Get, url, null, (apiRequest, isSuccess, responseText) =>
            {
                if (isSuccess)
                {
                    if (this.m_rootRt == null)
                    {
                        CLog.E(_tag, "界面已经被销毁....");
                        return;
                    }
                    currCourseInfoData = CSimpleJSON.JSON.Parse(responseText);
                    action();
                }
                else
                {
                    SystemTipsUI.TipsView("网络错误");
                }
            }
            );

        }




        /// <summary>
        /// 刷新课程卡片
        /// </summary>
        /// <param name="data"></param>
        void RefreshCard(CSimpleJSON.JSONNode data, bool isResetBottomPos = false)
        {
            courseTitletext.text = data["data"]["name"];
            choiceSongData = data["data"]["songs"];
            isCombination = data["data"]["is_combination"];
            if (isSongCustomize)
            {
                if (isShowTab)
                {
                    goScoreSenceBtn.gameObject.SetActive(true);
                }
                else
                {
                    goScoreSenceBtn.gameObject.SetActive(false);
                }
            }
            else
            {
                goScoreSenceBtn.gameObject.SetActive(false);
                recustomBtn.gameObject.SetActive(false);
            }

            if (data["data"]["everyday_turner_voice"] != null)
            {
                Singleton<LessonData>.Instance.everyDayTunerAudioUrl = data["data"]["everyday_turner_voice"];
            }


            Singleton<ImageLoader>.Instance.LoadImage(teacherData["user"]["avatar_url"], teacherHeadImg, false, null, true, false);
            // Saves the chosen teacher's user id under a key made of the instrument type and the
            // teacher data id; SetTeacherState writes the same key.
            PlayerPrefs.SetInt(Singleton<ApplicationData>.Instance.instrumentTypeString + (string)teacherData["id"], teacherData["user"]["id"]);

            UIComp_List.CParamer prama = selectBox.paramer;
            prama.isHorizontal = true;
            prama.m_optionBox = m_optionBox;
            prama.m_bottom = m_bottomRect;
            // Cards are laid out horizontally, starting 80 units in, with 70 units between cards.
            float startOffect = 80;
            float cardInterval = 70;
            prama.startOffect = startOffect;
            prama.cardInterval = cardInterval;
            prama.onNewCardEvent = CourseCard.NewCardEvent;
            prama.ClearCardType();

            dataTypeArr = new List<CourseData>();
            lessonsIndexDic.Clear();
            lessonCourseCardDic.Clear();
            int index = 0;

            bool isHaveCurrent = false;
            {
                for (int i = 0; i < data["data"]["lessons"].Count; i++)
                {
                    CSimpleJSON.JSONNode itemData = data["data"]["lessons"][i];

                    CourseData courseData = new CourseData();
                    courseData.data = itemData;
                    // Lesson type 1 becomes a song-count card ("3"); every other type becomes a
                    // lesson card ("1"). Both register courseItemRt's size for their type.
                    int lessonType = itemData["type"];
                    if (lessonType == 1)
                    {
                        courseData.type = "3";
                    }
                    else
                    {
                        courseData.type = "1";
                    }

                    courseData.name = string.Format("Course_{0}", index);
                    courseData.index = i;
                    dataTypeArr.Add(courseData);
                    lessonsIndexDic.Add(itemData["id"], courseData);

                    prama.SetCardTypeInfo(courseData.type, courseItemRt.rect.width, courseItemRt.rect.height);

                    if (!string.Equals((string)itemData["study_status"], "completed") && !string.Equals((string)itemData["study_status"], "unpaid") && !isHaveCurrent)
                    {
                        isHaveCurrent = true;
                    }
                    // A type-0 lesson with level 1 or more gets an extra level entry ("2") right
                    // after it, sharing the lesson's data. For example, lessons A (type 0, level
                    // 1), B (type 1) and C (type 0, no level) give the entries A "1", A "2", B
                    // "3", C "1". A's level entry gets isHaveSongExtend true, because B is type 1.
                    if (itemData["level"] != null && int.Parse(itemData["level"]) >= 1 && lessonType == 0)
                    {
                        CourseData courseDataEx = new CourseData();
                        if (i + 1 < data["data"]["lessons"].Count)
                        {
                            int lessonTypeEx = data["data"]["lessons"][i + 1]["type"];
                            if (lessonTypeEx == 1)
                            {
                                courseDataEx.isHaveSongExtend = true;
                            }
                            else
                            {
                                courseDataEx.isHaveSongExtend = false;
                            }
                        }
                        courseDataEx.data = itemData;
                        courseDataEx.type = "2";
                        courseDataEx.name = string.Format("Course_extend_{0}", index);

                        dataTypeArr.Add(courseDataEx);

                        levelData.Add(courseDataEx.data);
                        prama.SetCardTypeInfo(courseDataEx.type, exiendItemRt.rect.width, exiendItemRt.rect.height);

                    }
                }
            }


            //是否需要显示课程通过奖章
            if (data["data"]["has_graduated"] != null && data["data"]["has_graduated"].AsInt == 1)
            {
                CourseData itemData = new CourseData();
                itemData.isHaveSongExtend = false;
                itemData.type = "4";
                itemData.name = string.Format("Course_extend_{0}", index);
                itemData.data = data["data"]["graduated_data"];
                dataTypeArr.Add(itemData);
                prama.SetCardTypeInfo(itemData.type, badgeItemRt.rect.width, badgeItemRt.rect.height);
            }

            // With more than one teacher, teacher_show_type 0 shows the top button. Any other
            // value hides the button and inserts a teacher entry ("5") at position 0. That
            // insertion shifts every later entry by one, and teacher cards read dataTypeArr[0] for
            // the avatar.
            if (teacherData["users"].Count > 1)
            {
                if (teacher_show_type == 0)
                {
                    teacherRt.gameObject.SetActive(true);
                }
                else
                {
                    teacherRt.gameObject.SetActive(false);
                    CourseData itemData = new CourseData();
                    itemData.isHaveSongExtend = false;
                    itemData.type = "5";
                    itemData.name = string.Format("Course_extend_{0}", index);
                    itemData.data = teacherData;
                    dataTypeArr.Insert(0, itemData);
                    prama.SetCardTypeInfo(itemData.type, teacherChooseItemRt.rect.width, teacherChooseItemRt.rect.height);
                }
            }
            else
            {
                teacherRt.gameObject.SetActive(false);
            }



            selectBox.Init();

            // The list receives only the type strings. Each card finds its own entry by dataIndex
            // in RefreshUI.
            selectBox.SetCurrDataArr(dataTypeArr.Select((CourseData n) => (n.type)).ToArray(), isResetBottomPos);

            // isDownload 1 comes from ReReqServerData's parameter. It is consumed once: reset to
            // 0, and 0.5 seconds after the rebuild ChoiceSongCallBack scrolls to the start and
            // downloads a lesson.
            if (isDownload == 1)
            {
                isDownload = 0;
                CDelay.Delay(0.5f, false).onCallback += delegate (CDelay delay1)
                {
                    ChoiceSongCallBack();
                };
                return;
            }
        }
        /// <summary>
        /// Finds the lesson whose id matches jumpLessonId, with quotes removed from the id's JSON
        /// text, and scrolls the list to that position in the lessons array. Only when module_index
        /// is set does it also find the matching card and open the lesson.
        /// </summary>
        private void OpenLesson()
        {
            for (int i = 0; i < currCourseInfoData["data"]["lessons"].Count; i++)
            {
                CSimpleJSON.JSONNode itemData = currCourseInfoData["data"]["lessons"][i];
                string jumpLessonIdJson = itemData["id"].ToString();
                jumpLessonIdJson = jumpLessonIdJson.Replace("\"", "");


                if (jumpLessonIdJson == jumpLessonId)
                {
                    selectBox.SetIndexPos(i);
                    if (!String.IsNullOrEmpty(module_index))
                    {
                        for (int j = 0; j < CourseCard.CParameter.mobileDetail.lessonCourseCard.Count; j++)
                        {
                            var cardItemData1 = CourseCard.CParameter.mobileDetail.lessonCourseCard[j].itemData;
                            CSimpleJSON.JSONNode itemData1 = cardItemData1.data;

                            string jumpLessonIdJson1 = itemData1["id"];

                            if (jumpLessonIdJson1 == jumpLessonId)
                            {
                                jumpSelectLesson(j);
                                break;
                            }
                        }
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Opens the card at the given position in lessonCourseCard. It uses the same
        /// microphone-permission and audio-delay gate as a lesson card tap, then calls that card's
        /// ClickDownLoadBack with its current entry.
        /// </summary>
        void jumpSelectLesson(int index)
        {
            Action goOnAction = () =>
            {
                //临时添加一个检查设备相关的逻辑
                bool canGoOn = true;
                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.OSXEditor)
                {
                    canGoOn = Singleton<ApplicationData>.Instance.android_audio_delay != -1f;
                }

                if (canGoOn)
                {
                    CourseCard.CParameter.mobileDetail.lessonCourseCard[index].ClickDownLoadBack(CourseCard.CParameter.mobileDetail.lessonCourseCard[index].itemData);
                }
                else
                {
                    AudioDelayTest.delayTimeCallback = (f, f1) =>
                    {
                        if (Singleton<ApplicationData>.Instance.android_audio_delay != -1f)
                        {
                            CourseCard.CParameter.mobileDetail.lessonCourseCard[index].ClickDownLoadBack(CourseCard.CParameter.mobileDetail.lessonCourseCard[index].itemData);
                        }
                        AudioDelayTest.delayTimeCallback = null;
                    };

                    Singleton<PanelManager>.Instance.ShowPanel("TestAudioDelayPanel");
                }
            };

            NativeBridgeHelper.onRecordPermissionCallback = delegate (string result)
            {
                if (result == "1")
                {
                    goOnAction();
                }
            };

            bool hasRecordPermisson = NativeBridgeHelper.requestPermission(3);
            if (PlatformUtil.isIOS())
            {
                hasRecordPermisson = NativeBridgeHelper.getRecordPermisson();
            }

            if (hasRecordPermisson)
            {
                goOnAction();
            }
        }

        /// <summary>
        /// Handler for "OnLessonDownloading". param[0] is the finished flag, and param[1] is a
        /// progress value that Convert.ToSingle accepts. For example, {false, "0.4"} sets the fill
        /// to 0.4. A finished report calls downloadCallBack and unregisters the handler, but only
        /// while currDownloadProgressImg is set.
        /// </summary>
        public void onDownloadProgress(object[] param)
        {
            bool downloadFinish = (bool)param[0];
            string progress = param[1].ToString();
            
            
            float lessonProgress = Convert.ToSingle(progress);

            if (currDownloadProgressImg != null)
            {
                currDownloadProgressImg.fillAmount = lessonProgress;
            }
            
            if ( currDownloadProgressImg != null&& downloadFinish)
            {
                if (downloadCallBack != null)
                {
                    downloadCallBack();
                }

                Singleton<CEventManager>.Instance.UnRegister("OnLessonDownloading", onDownloadProgress);
            }
        }

        /// <summary>
        /// 请求课程数据 
        /// </summary>
        /// <param name="card"></param>
        /// <param name="action"></param>
        public void ReqLessonInfo(CourseCard card, System.Action action)
        {
            var data = card.itemData.data;
            int index = card.itemData.index;
            // When the test config flag is on, the first lesson (index 0) loads a bundled JSON
            // file instead of the server, and is marked as downloaded.
            if (index == 0 && AppConfig.GetBool("test_isLocalCourseData", false, false))
            {
                ILComm.HttpReqDev.ReqCourseUrl("IGPlayer/IVPlayer_gameData1.json", (isSuccess, jsonNode) =>
                {

                    if (isSuccess)
                    {
                        card.isDownloadEnd = true;
                        currLessonData = jsonNode;
                        action();
                    }
                    else
                    {
                        U3dUtils.SystemTipsUI.TipsView("课程数据下载失败");
                    }
                }
                    );
            }
            else if (isSongCustomize)
            {
                Dictionary<string, string> paraDict = new Dictionary<string, string>();
                paraDict["id"] = data["id"];
                paraDict["score_lesson_id"] = score_lesson_id;
                paraDict["instrument_type"] = Singleton<ApplicationData>.Instance.instrumentTypeInt.ToString();
                if (!String.IsNullOrEmpty(module_index))
                {
                    paraDict["module_index"] = module_index;

                }
                string url = CommParameterAdapter.getAPIBaseUrlV4() + "score/get_lesson_info/";
                Singleton<PanelManager>.Instance.ShowToast(ETootType.Loading, "加载中...");
                APIRequest.Create("").Send(BestHTTP.HTTPMethods.Get, url, paraDict, (APIRequest apiRequest, bool isSuccess, string responseText) =>
                {
                    Singleton<PanelManager>.Instance.HideToast();
                    if (isSuccess)
                    {
                        responseText = responseText.Replace("${url}", APIRequest.testUrl);
                        currLessonData = CSimpleJSON.JSON.Parse(responseText);

                        action?.Invoke();
                    }
                    else
                    {
                        SystemTipsUI.TipsView("网络错误");
                    }

                });

            }
            else if (CheckIsNumber(data["instrument_type"].ToString()))
            {
                Dictionary<string, string> paraDict = new Dictionary<string, string>();
                paraDict["course_id"] = data["course_id"];
                paraDict["lesson_id"] = data["id"];
                string url = CommParameterAdapter.getAPIBaseUrlV4() + "lesson/lesson_info/";


                APIRequest.Create("").Send(BestHTTP.HTTPMethods.Get, url, paraDict, (apiRequest, isSuccess, responseText) =>
                {
                    if (isSuccess)
                    {
                        responseText = responseText.Replace("${url}", APIRequest.testUrl);
                        currLessonData = CSimpleJSON.JSON.Parse(responseText);

                        action();
                    }
                    else
                    {
                        SystemTipsUI.TipsView("网络错误");
                    }
                }
                    );

            }
            else
            {
                Dictionary<string, string> paraDict = new Dictionary<string, string>();
                string url = "";

                // Older lessons use "lessons/{id}" with query flags when they are not combined.
                // Combined courses use lessons/lesson_info with the lesson and course ids.
                if (!currCourseInfoData["data"]["is_combination"])
                {
                    url = "lessons/" + data["id"] + "?include_children=false&split_materials=1";
                }
                else
                {
                    url = "lessons/lesson_info";
                    paraDict["lesson_id"] = data["id"];
                    paraDict["course_id"] = data["course_id"];
                }


                APIRequest.Create("").Send(BestHTTP.HTTPMethods.Get, url, paraDict, (apiRequest, isSuccess, responseText) =>
                {
                    if (isSuccess)
                    {
                        currLessonDataStr = responseText;
                        responseText = responseText.Replace("${url}", APIRequest.testUrl);

                        currLessonData = CSimpleJSON.JSON.Parse(responseText);

                        action();
                    }
                    else
                    {
                        SystemTipsUI.TipsView("网络错误");
                    }
                }
                    );
            }
        }

        /// <summary>
        /// 弹出课程完成等级界面
        /// </summary>
        /// <param name="jsonData"></param>
        /// <param name="isComplete"></param>
        void ShowLightingLevelPanel(CSimpleJSON.JSONNode jsonData, bool isComplete)
        {
            CSimpleJSON.JSONNode levelSongData = new CSimpleJSON.JSONArray();
            int level = jsonData["course_level"].AsInt;

            bool isNotChoiceSong;

            if (choiceSongData != null && choiceSongData.Count >= 1)
            {
                isNotChoiceSong = true;
            }
            else
            {
                isNotChoiceSong = false;
            }

            if (isComplete)
            {
                Action onEndView = () =>
                {
                    // When the next lesson is not bought, a logged-in user is sent to payment. The
                    // external pay URL is opened when Global_PayURL and GetPayUrl exist, unless
                    // the app is in review on iOS; otherwise the Lua pay panel opens with path
                    // "6_" plus course_id. A logged-out user without free_experience gets the
                    // login panel.
                    if (!Singleton<LessonData>.Instance.is_next_lesson_purchased)
                    {
                        if (Singleton<UserHelper>.Instance.isLogin)
                        {
                            string payServerUrl = U3dSingleton<LuaManager>.Instance.GetLuaEnv().Global.Get<string>("Global_PayURL");
                            LuaFunction luaFunGetPayUrl = U3dSingleton<LuaManager>.Instance.GetLuaEnv().Global.Get<LuaFunction>("GetPayUrl");

                            if (!string.IsNullOrEmpty(payServerUrl) && luaFunGetPayUrl != null && (!Singleton<ApplicationData>.Instance.in_review || !PlatformUtil.isIOS()))
                            {
                                PayHelper.Instance.SetParentObj(this.m_rootRt.gameObject);
                                NativeBridgeHelper.OpenURL(payServerUrl + luaFunGetPayUrl.Call(null, true)[0].ToString(), 0);
                            }
                            else
                            {
                                XLuaUtils.lua_OpenGoPayCompulsoryNewPanel(0, "6_" + jsonData["course_id"], -404, true);
                            }
                        }
                        else if (!Singleton<UserHelper>.Instance.isLogin && !Singleton<LessonData>.Instance.free_experience)
                        {
                            Singleton<PanelManager>.Instance.ShowPanel("LoginPanel");
                            UIManage.Close("LessonSharePanel");
                        }
                    }
                    else
                    {
                        // When the next lesson is bought, LessonSharePanel opens. It gets isUnlock
                        // 1 when first_level_completed is 1 and 0 otherwise, plus a customization
                        // flag of 1 or 0.
                        if (jsonData["first_level_completed"] == 1)
                        {//true
                            UIManage.OpenObj("LessonSharePanel", "data", jsonData, "songData", levelSongData, "isUnlock", 1, "currLessonData", currLessonData, "nextLesson", 1, "isNotChoiceSong", isNotChoiceSong, "parent", U3dNoSingleton<MainUIScene>.Instance.uiRoot.transform, "is_customization", isSongCustomize ? 1 : 0);
                        }
                        else
                        {//false
                            UIManage.OpenObj("LessonSharePanel", "data", jsonData, "songData", levelSongData, "isUnlock", 0, "currLessonData", currLessonData, "nextLesson", 1, "isNotChoiceSong", isNotChoiceSong, "parent", U3dNoSingleton<MainUIScene>.Instance.uiRoot.transform, "is_customization", isSongCustomize ? 1 : 0);
                        }
                    }
                };

                Action checkCouponAct = () =>
                {
                    Dictionary<string, object> dic = new Dictionary<string, object>();
                    dic["showType"] = "0";
                    dic["couponTable"] = jsonData["coupon"].ToString();
                    dic["fromOtherScene"] = "1";
                    dic["callback"] = onEndView;
                    dic["payPath"] = "6_" + jsonData["course_id"];
                    Singleton<CouponManager>.Instance.SetExperienceClassBackCall(dic);
                };

                // IsAddTeacher comes first. When it returns true it handles the flow itself and
                // calls back, and onEndView runs only if its result is false. Otherwise a coupon
                // goes through CouponManager with onEndView as the callback, and with no coupon
                // onEndView runs directly.
                if (IGDataUtils.IsAddTeacher(jsonData, m_rootRt, (isOk) =>
                {
                    if (!isOk)
                    {
                        onEndView();
                    }
                }))
                {
                }
                else if (jsonData["has_coupon"].AsBool)
                {
                    checkCouponAct();
                }
                else
                {
                    onEndView();
                }
            }
        }


        /// <summary>
        /// 刷新数据接口
        /// </summary>
        /// <param name="param"></param>
        void ReReqServerData(object[] param)
        {
            if (param != null && param.Length != 0)
            {
                isDownload = int.Parse(param[0].ToString());
            }
            else
            {
                UnityEngine.Debug.LogError("RefreshCourseLessonInfoUI 方法的参数 为空");
            }

            choiceSongIndex = -1;
            if (currCourseInfoData != null)
            {
                string instrument_type = "0";
                if (currCourseInfoData["data"]["instrument_type"] != null)
                {
                    instrument_type = currCourseInfoData["data"]["instrument_type"];
                }
                else
                {
                    if (currCourseInfoData["data"]["lessons"][0]["instrument_type"] != null)
                    {
                        instrument_type = currCourseInfoData["data"]["lessons"][0]["instrument_type"];
                    }
                }

                string id = currCourseInfoData["data"]["id"];
                if (isSongCustomize)
                {
                    id = score_lesson_id;
                }

                ReqServerCourseData(instrument_type, id);
            }
        }

        /// <summary>
        /// Any pay result, success or not, reloads the course, but only while the panel is active
        /// and has course data.
        /// </summary>
        void OnPayCallback(bool ispayOk)
        {
            if (m_rootRt && m_rootRt.gameObject.activeInHierarchy && currCourseInfoData != null)
            {
                ReqServerCourseData(currCourseInfoData["data"]["instrument_type"], currCourseInfoData["data"]["id"]);
            }
        }

        /// <summary>
        /// Sends a new course request and then refreshes every created card at once. The cards
        /// redraw from the current dataTypeArr, and the rebuild from the response happens later in
        /// the request callback.
        /// </summary>
        void BackCourse(object param)
        {
            if (m_rootRt == null || !m_rootRt.gameObject.activeInHierarchy)
            {
                return;
            }
            ReReqServerData(null);

            for (int i = 0; i < lessonCourseCard.Count; i++)
            {
                lessonCourseCard[i].RefreshState();
            }
        }

        /// <summary>
        /// Opens the lesson player. With no parameters it uses currLessonData. With newClass 1
        /// (from OpenInClass) it also uses currLessonData and takes the entry from param[1]. Any
        /// other param[0] is used as given, with start_paly_index reset to 0 at both levels. The
        /// last two cases set isRefreshState.
        /// </summary>
        void OpenLessonCourse(object[] param)
        {
            CSimpleJSON.JSONNode currLessonData1 = null;

            CourseData oldItem = null;

            if (param == null)
            {
                currLessonData1 = currLessonData;
            }
            else
            {
                currLessonData1 = param[0] as CSimpleJSON.JSONNode;

                if (currLessonData1["newClass"] != null && currLessonData1["newClass"].AsInt == 1)
                {
                    currLessonData1 = currLessonData;

                    oldItem = param[1] as CourseData;

                    isRefreshState = true;
                }
                else
                {
                    currLessonData1["start_paly_index"] = 0;
                    currLessonData1["data"]["start_paly_index"] = 0;

                    isRefreshState = true;
                }
            }

            if(isSongCustomize)
            {
                // In customization mode the entry is found by lesson id when none was passed. The
                // first entry with type "overview" gets isOverview, and every lesson gets
                // enterType and, when set, module_index, both at the top level and under "data".
                if(oldItem==null)
                {
                    for (int i = 0; i < dataTypeArr.Count; i++)
                    {
                        CourseData itemData = dataTypeArr[i];

                        string lessonId = itemData.data["id"];
                        if (lessonId.Equals((string)currLessonData1["data"]["id"]))
                        {
                            oldItem = itemData;
                            
                            break;
                        }
                    }
                }

                Singleton<LessonData>.Instance.courseData.score_lesson_id = currLessonData["data"]["score_lesson_id"];

                string type = oldItem.data["type"];
                if (oldItem.index == 0 && type.Equals("overview"))
                {
                    currLessonData1["isOverview"] = 1;
                    currLessonData1["data"]["isOverview"] = 1;
                }

                currLessonData1["enterType"] = type;
                currLessonData1["data"]["enterType"] = type;

                if (!String.IsNullOrEmpty(module_index))
                {
                    currLessonData1["module_index"] = module_index;
                    currLessonData1["data"]["module_index"] = module_index;
                }
            }
            else
            {
                if (Singleton<ApplicationData>.Instance.instrumentType == InstrumentType.GUITAR_ELECTRIC)
                {
                    currLessonData1["data"]["isElectricGuitar"] = isElectricGuitar;
                }
            }

            U3dHotfix.IGames.IGPlayer iPlayer = new U3dHotfix.IGames.IGPlayer();

            // Runs when the player closes. dataStr is null when there is no result; otherwise its
            // "data" holds the completion result. When "data" is missing, the pay panel, list
            // refresh and score-scene jump each run once and the handler returns early, leaving
            // module_index as it was.
            Action<bool, string> onBackEvent = delegate (bool isComplete, string dataStr)
            {
                if (dataStr != null)
                {
                    CSimpleJSON.JSONNode dataJsonNode = CSimpleJSON.JSON.Parse(dataStr);
                    CSimpleJSON.JSONNode jsonData = dataJsonNode["data"];

                    if (jsonData == null)
                    {
                        if (Singleton<LessonData>.Instance.isNeedOpenGoPayPanel)
                        {
                            Singleton<LessonData>.Instance.isNeedOpenGoPayPanel = false;
                            XLuaUtils.lua_OpenGoPayCompulsoryNewPanel(0, "custom", -404, true);
                        }
                        if (isRefreshState)
                        {
                            isRefreshState = false;
                            this.BackCourse(null);
                        }


                        if(isBackToMultiscoreSence)
                        {
                            isBackToMultiscoreSence = false;
                            JumpToMultiScoreSence(  segementStr);
                        }

                        return;
                    }

                    // Stores next-lesson purchase state and id for ShowLightingLevelPanel. A first
                    // completion sends RefreshCourseProgress and shows a points toast when
                    // points_completed_lesson is above 0. It then re-requests the course and sends
                    // "RefreshCourseInfoData" with the id-name-instrument_type key.
                    Singleton<LessonData>.Instance.is_next_lesson_purchased = jsonData["is_next_lesson_purchased"].AsInt == 1;
                    Singleton<LessonData>.Instance.next_lesson_id = jsonData["next_lesson_id"];

                    ShowLightingLevelPanel(jsonData, isComplete);

                    if (jsonData["first_lesson_completed"].AsBool)
                    {

                        Singleton<CEventManager>.Instance.Send("RefreshCourseProgress");

                        if (Singleton<ApplicationData>.Instance.points_completed_lesson > 0)
                        {
                            SystemTipsUI.ToastPoints("+" + Singleton<ApplicationData>.Instance.points_completed_lesson + "积分", EToastType.Points, -1, 0.5f);

                        }
                    }

                    //刷新界面
                    this.ReReqServerData(null);

                    CSimpleJSON.JSONNode kk = currCourseInfoData["data"];
                    string key = kk["id"] + "-" + kk["name"] + "-" + kk["instrument_type"];
                    Singleton<CEventManager>.Instance.Send("RefreshCourseInfoData", key);
                }
                else
                {
                    if (Singleton<LessonData>.Instance.isNeedOpenGoPayPanel)
                    {
                        Singleton<LessonData>.Instance.isNeedOpenGoPayPanel = false;
                        XLuaUtils.lua_OpenGoPayCompulsoryNewPanel(0, "custom", -404, true);
                    }
                }

                // Each one-shot flag is cleared before it acts, so BackCourse and
                // JumpToMultiScoreSence run at most once per return.
                module_index = "";
                if (isRefreshState)
                {
                    isRefreshState = false;
                    this.BackCourse(null);
                }

                if (isBackToMultiscoreSence)
                {
                    isBackToMultiscoreSence = false;
                    JumpToMultiScoreSence(segementStr);
                }
            };

            iPlayer.OpenObj("jsonNode", currLessonData1, "onBackEvent", onBackEvent);
        }

        /// <summary>
        /// 选择老师回调
        /// </summary>
        public void SetTeacherState(object[] param)
        {

            CSimpleJSON.JSONNode jsond = CSimpleJSON.JSON.Parse(param[0].ToString());
            teacherData = jsond["data"][courseIndex];//老师头像
            ReqServerCourseData((string)teacherData["instrument_type"], (string)teacherData["id"]);
            Singleton<ImageLoader>.Instance.LoadImage(teacherData["user"]["avatar_url"], teacherHeadImg, false, null, true, false);
            PlayerPrefs.SetInt(Singleton<ApplicationData>.Instance.instrumentTypeString + (string)teacherData["id"], teacherData["user"]["id"]);
            Singleton<CEventManager>.Instance.Send("RefreshCourseProgress", null);
        }

        /// <summary>
        /// 选择一课会跳转到下一个课程列表
        /// </summary>
        void ChoiceSongCallBack()
        {

            selectBox.SetIndexPos(0);

            foreach (var item in lessonCourseCardDic.Values)
            {
                ReqLessonInfo(item, delegate ()
                {
                    item.DownLoadLesson();
                });
                break;
            }
        }

        /// <summary>
        /// Starts regenerating a customized song. It does nothing while the panel root is missing
        /// or inactive. With is_user_custom_rebuild it asks the server first through
        /// request_check_rebuild; otherwise it asks the user directly and opens
        /// CustomizingAinmationPanel.
        /// </summary>
        void recustom()
        {
            if (this.m_rootRt==null || !this.m_rootRt.gameObject.activeSelf)
            {
                return;
            }

            if(this.is_user_custom_rebuild)
            {
                request_check_rebuild();
                return;
            }

            SystemTipsUI.TipsView_SetShow(true, false);
            SystemTipsUI.TipsView2("", "当前歌曲有更新版本，重新生成需从头开始学习！", "重新生成", "取消", (b) =>
            {
                if (b)
                {
                    LuaTable tb = U3dSingleton<LuaManager>.Instance.GetLuaEnv().NewTable();
                    tb.Set<string, string>("score_lesson_id", score_lesson_id);
                    tb.Set<string, string>("score_id", score_id);
                    tb.Set<string, string>("score_name", score_name);
                    tb.Set<string, string>("score_author", score_author);

                    tb.Set<string, bool>("is_user_custom_rebuild", this.is_user_custom_rebuild);
                    // Once regeneration finishes, the new score_lesson_id replaces the stored one,
                    // the rebuild flag and button are cleared, and "RefreshSongCustomizationPanel"
                    // is sent.
                    Action<string> callback = (s) =>
                    {
                        score_lesson_id = s;
                        is_need_rebuild = false;

                        this.recustomBtn.gameObject.SetActive(false);
                        Singleton<CEventManager>.Instance.Send("RefreshSongCustomizationPanel");
                    };
                    tb.Set<string, Action<string>>("callback", callback);

                    Singleton<PanelManager>.Instance.ShowView("CustomizingAinmationPanel", m_rootRt, tb);
                }
            });

            
        }

        /// <summary>
        /// Asks score/check_rebuild_material whether the material changed, then shows the same
        /// confirm dialog. The Lua table carries is_need_rebuild "1" and the raw response.
        /// is_change 0 opens CustomizingAinmationPanel, and any other value opens
        /// SongCustomizationCustomPanel. A non-zero error shows the server's msg.
        /// </summary>
        void request_check_rebuild()
        {
            string url = CommParameterAdapter.getAPIBaseUrlV4() + "score/check_rebuild_material";
            Dictionary<string, string> paraDict = new Dictionary<string, string>();
            paraDict["score_lesson_id"] = score_lesson_id;
            paraDict["instrument_type"] = Singleton<ApplicationData>.Instance.instrumentTypeInt.ToString();
            Singleton<PanelManager>.Instance.ShowToast(ETootType.Loading, "正在加载");

            APIRequest.Create("").Send(BestHTTP.HTTPMethods.Get, url, paraDict, (APIRequest request, bool success, string text) =>
            {
                Singleton<PanelManager>.Instance.HideToast();
                if (success)
                {

                    CSimpleJSON.JSONNode jsonData = CSimpleJSON.JSONNode.Parse(text);

                    if (jsonData["error"].AsInt == 0)
                    {
                        CSimpleJSON.JSONNode data = jsonData["data"];

                        LuaTable tb = U3dSingleton<LuaManager>.Instance.GetLuaEnv().NewTable();
                        tb.Set<string, string>("score_lesson_id", score_lesson_id);
                        tb.Set<string, string>("score_id", score_id);
                        tb.Set<string, string>("score_name", score_name);
                        tb.Set<string, string>("score_author", score_author);

                        tb.Set<string, bool>("is_user_custom_rebuild", this.is_user_custom_rebuild);

                        tb.Set<string, string>("is_need_rebuild", "1");

                        tb.Set<string, string>("rebuildData", text);

                        Action<string> callback = (s) =>
                        {
                            score_lesson_id = s;
                            is_need_rebuild = false;

                            this.recustomBtn.gameObject.SetActive(false);
                            Singleton<CEventManager>.Instance.Send("RefreshSongCustomizationPanel");
                        };
                        tb.Set<string, Action<string>>("callback", callback);

                        if (data["is_change"].AsInt == 0)
                        {
                            SystemTipsUI.TipsView_SetShow(true, false);
                            SystemTipsUI.TipsView2("", "当前歌曲有更新版本，重新生成需从头开始学习！", "重新生成", "取消", (b) =>
                            {
                                if (b)
                                {
                                    Singleton<PanelManager>.Instance.ShowView("CustomizingAinmationPanel", m_rootRt, tb);
                                }
                            });
                        }
                        else
                        {
                            SystemTipsUI.TipsView_SetShow(true, false);
                            SystemTipsUI.TipsView2("", "当前歌曲有更新版本，重新生成需从头开始学习！", "重新生成", "取消", (b) =>
                            {
                                if (b)
                                {
                                    Singleton<PanelManager>.Instance.ShowPanel("SongCustomizationCustomPanel", null, tb);
                                }
                            });
                        }



                    }
                    else
                    {
                        Singleton<PanelManager>.Instance.ShowToast(ETootType.Middle, (string)(jsonData["msg"]));
                    }

                }
                else
                {
                    Singleton<PanelManager>.Instance.ShowToast(ETootType.Middle, "网络错误!");
                }
            });
        }

    }
}
