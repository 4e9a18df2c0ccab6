/*
 * Shows the songs of one lesson as a scrolling card list and takes a tapped song into the class
 * player. _Init looks up controls and stores the panel in the static
 * SongCard.CParameter.SongExtend, which the card factory and every card read, so it must run
 * before any card is built. _Open parses the "data" parameter, and InitCard turns each
 * "level_songs" entry into a named SongCardData and hands the names to a UIComp_List that _Update
 * advances each frame. A tap on a card's audition button asks the server for the song lesson
 * details, downloads its resources once per card, and opens IGPlayer. When the player returns a
 * result with "first_lesson_completed", LessonSharePanel is opened and refresh events may be sent.
 */
using CSUtils;
using CSAdapter;
using CSimpleJSON;
using System;
using System.Collections.Generic;
using System.Linq;
using UI00;
using UI02;
using UnityEngine;
using U3dUtils;
using UnityEngine.UI;
using U3dComm;
using U3dHotfix.IGames;

namespace CourseList
{
    public class SongExtendPanel : UI00.UIBase
    {
        /// <summary>
        /// Used as the key for UIManage.Close, and matches the short alias this panel is registered
        /// under.
        /// </summary>
        private const string tag = "SongExtendPanel";

        /// <summary>
        /// When null, the default prefab path below is used.
        /// </summary>
        public static string prefabPath = null;

        /// <summary>
        /// When null, the panel is placed under uiLayer3_ui.
        /// </summary>
        public static Transform parent;

        private Button closeBtn;

        private RectTransform songItemRect;

        private RectTransform m_optionBox;
        private RectTransform m_bottomRect;

        /// <summary>
        /// Rebuilt on every open; a card's dataIndex indexes into it in _ResetInitData.
        /// </summary>
        public SongCardData[] songDataTypeArr;

        /// <summary>
        /// Parsed open data; its "id" is sent as lesson_id when song details are requested.
        /// </summary>
        private JSONNode songData;

        /// <summary>
        /// Holds the last successful song lesson response.
        /// </summary>
        private JSONNode songInfoData;

        protected override string _GetUIPrefabPath()
        {
            return prefabPath != null ? prefabPath : "Prefabs/Course/SongExtendPanel";
        }

        protected override Transform _GetUIParent()
        {
            return parent != null ? parent : uiLayer3_ui;
        }

        protected override void _Init()
        {
            // Lookups chain optionBox, then courseList, then songItem. songItem is only a
            // template: it is hidden here and cloned once for each card.
            closeBtn = UITools.GetControl<Button>(m_rootRt, "close");
            m_optionBox = UITools.GetControl<RectTransform>(m_rootRt, "optionBox");
            m_bottomRect = UITools.GetControl<RectTransform>(m_optionBox, "courseList");
            songItemRect = UITools.GetControl<RectTransform>(m_bottomRect, "songItem");
            songItemRect.gameObject.SetActive(false);

            closeBtn.onClick.AddListener(() =>
            {
                UIManage.Close(tag);
            });
            // The static keeps only the most recently initialized panel, and all cards resolve
            // their panel through it.
            SongCard.CParameter.SongExtend = this;
        }

        protected override void _Open(Dictionary<string, object> paraDic)
        {
            Debug.LogError("SongExtendPanel...Open........");
            //获取录音权限
            bool stateAudio = NativeBridgeHelper.requestPermission(3);
            // On iOS the request result is replaced by the value from getRecordPermisson.
            if (PlatformUtil.isIOS())
            {
                stateAudio = NativeBridgeHelper.getRecordPermisson();
            }
            // The object under "data" is turned into text and parsed into songData, which InitCard
            // reads and GetSongLessonInfo later uses for lesson_id.
            songData = JSON.Parse(paraDic.GetObj<object>("data").ToString());
            InitCard(songData);
        }

        /// <summary>
        /// Created once per panel and reused on each open; InitCard clears its card types before
        /// adding new ones.
        /// </summary>
        UIComp_List selectBox = new UIComp_List();

        private void InitCard(JSONNode data)
        {
            float spaceX = (m_optionBox.rect.width - songItemRect.rect.width) / 2;
            // The list gets the bottom container, the option box, a start offset and card gap of
            // 20 each, and SongCard.NewCardEvent as its card factory. ClearCardType drops the
            // types added by an earlier open.
            var paramer = selectBox.paramer;
            paramer.m_bottom = m_bottomRect;
            paramer.m_optionBox = m_optionBox;
            paramer.startOffect = 20;
            paramer.cardInterval = 20;
            paramer.onNewCardEvent = SongCard.NewCardEvent;
            paramer.ClearCardType();

            // One entry per song. With three songs the names are song_0, song_1 and song_2, and
            // each is registered as a card type with the template's width and height. An empty
            // array gives no cards.
            songDataTypeArr = new SongCardData[data["level_songs"].Count];
            for (int i = 0; i < data["level_songs"].Count; i++)
            {
                JSONNode node = data["level_songs"][i];
                SongCardData songCardData = new SongCardData();
                songCardData.data = node;
                songCardData.name = string.Format("song_{0}", i);
                songDataTypeArr[i] = songCardData;
                paramer.SetCardTypeInfo(songCardData.name, songItemRect.rect.width, songItemRect.rect.height);
            }
            selectBox.Init();
            // Names go in the same order as songDataTypeArr, which keeps dataIndex and the array
            // in step.
            selectBox.SetCurrDataArr(songDataTypeArr.Select(n => n.name).ToArray(), true);
        }

        /// <summary>
        /// One instance per cloned card view. Its data comes from the panel reached through
        /// CParameter.
        /// </summary>
        public class SongCard : UIComp_List.Card
        {
            public class CParameter
            {
                public static SongExtendPanel SongExtend;
            }
            public Image songBgImg;
            public Text songIndexText;
            public Text songNameText;
            public Button songBgBtn;

            public Button songAudition;

            public GameObject playObj; // 播放图标
            public GameObject suspendObj; //暂停图标

            public RectTransform songIndexBgRt;

            /// <summary>
            /// Set from the panel array each time the list assigns the card a new dataIndex.
            /// </summary>
            public SongCardData itemSongData;

            /// <summary>
            /// Becomes true only after a successful download. While it is true, OpenSongPractice
            /// opens the class without downloading again.
            /// </summary>
            public bool isDownload = false;

            /// <summary>
            /// Finds the card's child controls by name under the clone's root. The click handler
            /// reads itemSongData when it fires, so it uses whatever song the card shows at that
            /// moment.
            /// </summary>
            public void Init(RectTransform m_root)
            {
                songBgBtn = m_root.GetComponent<Button>();
                songBgImg = m_root.GetComponent<Image>();
                songIndexBgRt = UITools.GetControl<RectTransform>(m_root, "songIndexBg");
                songIndexText = UITools.GetControl<Text>(songIndexBgRt, "songIndex");
                songNameText = UITools.GetControl<Text>(m_root, "songName");
                songAudition = UITools.GetControl<Button>(m_root, "songAudition");
                playObj = UITools.GetControl<RectTransform>(songAudition, "play").gameObject;
                suspendObj = UITools.GetControl<RectTransform>(songAudition, "suspend").gameObject;

                songAudition.onClick.AddListener(() =>
                {
                    // First fetch the song lesson details, then hand the response to
                    // OpenSongPractice. The callback only runs when the request succeeds.
                    CParameter.SongExtend.GetSongLessonInfo(itemSongData.data, data =>
                    {
                        OpenSongPractice(data);
                    });
                });
            }

            protected override void _ResetInitData()
            {
                itemSongData = CParameter.SongExtend.songDataTypeArr[dataIndex];

                // Numbering shown to the user starts at 1, so dataIndex 0 displays "1".
                songIndexText.text = (dataIndex + 1).ToString();
                songNameText.text = (string)itemSongData.data["name"];
            }

            protected override void _Discard()
            {

            }

            /// <summary>
            /// Clones the hidden template under its own parent at unit scale. Init binds the
            /// controls before InitBase registers the clone with the list under cardType.
            /// </summary>
            public static UIComp_List.Card NewCardEvent(string cardType)
            {
                var go = UnityEngine.GameObject.Instantiate(CParameter.SongExtend.songItemRect);
                go.SetParent(CParameter.SongExtend.songItemRect.parent);
                go.localScale = Vector3.one;

                SongCard card = new SongCard();
                card.Init(go);
                card.InitBase(go, cardType);
                return card;
            }
            #region --私有函数--
            /// <summary>
            /// 提示资源下载
            /// </summary>
            /// <param name="data"></param>
            private void DownLoadLesson(JSONNode data)
            {
                // Downloads the resources listed in the detail response, keyed by its data.id.
                // Progress is ignored. The completion callback closes the spinner left open by
                // GetSongLessonInfo, then opens the class on success or shows a failure tip. Any
                // exception raised while handling the result is logged instead of thrown.
                U3dSingleton<CJsonFileDownloadManager>.Instance.ParseDownload(data,
                    (string)data["data"]["id"],
                     delegate (bool success, float progress)
                     {
                     },
                      delegate (bool isSuccess)
                      {
                          SystemTipsUI.WaitClose();
                          try
                          {
                              if (isSuccess)
                              {
                                  isDownload = true;
                                  //回调
                                  OpenInClass(data);
                              }
                              else
                              {
                                  SystemTipsUI.TipsView("课程数据下载失败", null);
                              }
                          }
                          catch (Exception e)
                          {
                              CLog.Ex("SongDownload", "数据处理出错... ", e);
                          }
                      }
                     );
            }

            /// <summary>
            /// 进入曲谱课详情
            /// </summary>
            /// <param name="data"></param>
            private void OpenSongPractice(JSONNode data)
            {
                // The jump is deferred through CDelay and tied to m_root. When it fires, a card
                // that has already downloaded closes the spinner and opens the class directly.
                // Otherwise DownLoadLesson runs and closes the spinner in its own callback.
                CDelay.Delay(1, 1, "jumpLesson").SetCallGo(m_root).onCallback = (delay) =>
                {
                    if (isDownload)
                    {
                        SystemTipsUI.WaitClose();
                        OpenInClass(data);
                    }
                    else
                    {
                        DownLoadLesson(data);
                    }
                };
            }
            /// <summary>
            /// 进入课堂
            /// </summary>
            /// <param name="lessonData"></param>
            private void OpenInClass(JSONNode lessonData)
            {

                // The player gets the lesson JSON and a callback that it invokes when the user
                // leaves the class.
                IGPlayer igPlayer = new IGPlayer();
                Action<bool, string> onBackEvent = (isComplete, data) =>
                {

                    // A null result string does nothing. Otherwise LessonSharePanel opens only
                    // when data.first_lesson_completed is present; it gets an empty songData array
                    // with isUnlock and nextLesson set to 0. The two refresh events are sent only
                    // when that flag equals 1.
                    if (data != null)
                    {
                        JSONNode result = JSONNode.Parse(data);
                        JSONNode songData = new JSONArray();
                        if (result["data"]["first_lesson_completed"] != null)
                        {
                            //是否是首个入门课
                            int first_lesson_completed = (int)result["data"]["first_lesson_completed"];
                            UIManage.OpenObj("LessonSharePanel", "data", result["data"], "songData", songData, "isUnlock", 0, "currLessonData", lessonData, "nextLesson", 0);
                            if (first_lesson_completed == 1)
                            {
                                Singleton<CEventManager>.Instance.Send("RefreshCourseLessonInfoUI", null);
                                Singleton<CEventManager>.Instance.Send("RefreshCourseProgress");
                            }
                        }
                    }
                };
                igPlayer.OpenObj("jsonNode", lessonData, "onBackEvent", onBackEvent);
            }

            #endregion 
        }
        #region --曲谱课数据--
        /// <summary>
        /// Pairs the generated card name with that song's JSON entry.
        /// </summary>
        public class SongCardData
        {
            public string name;
            public JSONNode data;
        }
        #endregion
        #region -- 获取课程详情--
        /// <summary>
        /// Plays the open sound, shows a spinner and requests the song lesson details. action runs
        /// only on success, and the spinner is then left open. On failure the spinner is closed, a
        /// network error tip is shown and action is skipped.
        /// </summary>
        public void GetSongLessonInfo(JSONNode data, Action<JSONNode> action)
        {
            U3dSingleton<AudioManager>.Instance.PlayOpenSound();

            SystemTipsUI.WaitOpen("加载中...", EWaitType.LoadingSpinner, "", -1);

            Dictionary<string, string> par = new Dictionary<string, string>();
            // lesson_id comes from the panel's open data, while song_id comes from the tapped
            // card's song.
            par["lesson_id"] = (string)songData["id"];
            par["song_id"] = (string)data["id"];
            
            // The full URL is built from the V4 API base plus the song lesson path.
            string api = CommParameterAdapter.getAPIBaseUrlV4() + "lesson/song_lesson_info";

            APIRequest.Create("").Send(BestHTTP.HTTPMethods.Get, api, par, (apiRequest, isSuccess, responseText) =>
            {

                if (isSuccess)
                {
                    // The response is stored on the panel before action runs, and the spinner
                    // stays open for the download or jump step that follows.
                    songInfoData = JSONNode.Parse(responseText);
                    action(songInfoData);
                }
                else
                {
                    SystemTipsUI.WaitClose();
                    SystemTipsUI.TipsView("网络错误", null);
                }
            });
        }
        #endregion

        /// <summary>
        /// The card list only advances through this per-frame call.
        /// </summary>
        protected override void _Update(float deltaTime)
        {
            selectBox.UpdateCard();
        }
    }
}
