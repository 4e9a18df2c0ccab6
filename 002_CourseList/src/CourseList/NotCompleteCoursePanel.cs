/*
 * Builds a scrollable, vertical list of course entries from the JSON passed to open the panel,
 * with one card per entry and one practice row per module inside it. `InitInterface` measures each
 * entry, stacks them downward and hands them to the `UICompRollList`. The roll list creates cards
 * through `CourseLessonData.OnCreateCard` and refreshes them every frame from `_Update`. A
 * practice button narrows the entry's modules to the one chosen and waits one second. It then
 * either opens the lesson at once, when its data is already downloaded, or starts a download
 * first. The panel is identified to `UIManage` by the `tag` constant.
 */
namespace CourseList
{
    using CSimpleJSON;
    using CSUtils;
    using DG.Tweening;
    using LitJson;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using U3dComm;
    using U3dHotfix.IGames;
    using U3dUtils;
    using UI00;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;
    using AIMusic;

    /// <summary>
    /// 未全部完成课节面板
    /// </summary>
    public class NotCompleteCoursePanel : UIBase
    {
        //课节节点像素长度
        private float startCourseOff = -50;
        /// <summary>
        /// Gap added below every card before the next one starts.
        /// </summary>
        private float subsectionWidth = 40; //分段距离

        /// <summary>
        /// Key under which `UIManage` knows this panel, used by the close button and when a lesson
        /// is opened.
        /// </summary>
        private const string tag = "NotCompleteCoursePanel";
        /// <summary>
        /// Optional override of the prefab path; when null the built-in default path is used.
        /// </summary>
        public static string prefabPath;
        /// <summary>
        /// Optional override of the parent transform; when null the panel goes on `uiLayer3_ui`.
        /// </summary>
        public static Transform parent;
        public Button closeBtn;

        /// <summary>
        /// Template card cloned for every entry; it is hidden after lookup so only clones show.
        /// </summary>
        public RectTransform notCourseItem;  //课节item

        private RectTransform m_optionBox;
        private RectTransform m_bottomRect;//节奏part
        internal UICompRollList rhythmRollList = new UICompRollList();//音乐的UIroll控制列表

        ScrollRect optionBoxRect;//滚动控制条

        /// <summary>
        /// Height of one module row, read from the template so multi-module cards can be sized
        /// before any clone exists.
        /// </summary>
        float notCompleteLessonHeight;

        JSONNode courseData;

        //每行的节点数组
        public CourseLessonData[] courseLessonDataArr = null;




        private bool istest = false;
        protected override string _GetUIPrefabPath()
        {
            if (prefabPath != null)
            {
                return prefabPath;
            }
            else
            {
                return "Prefabs/Course/NotCompleteCoursePanel";
            }
        }

        protected override Transform _GetUIParent()
        {
            if (parent != null)
            {
                return parent;
            }
            else
                return uiLayer3_ui;
        }

        /// <summary>
        /// Controls must be found first, because the roll list parameters below need `m_optionBox`
        /// and `m_bottomRect`.
        /// </summary>
        protected override void _Init()
        {
            InitParams();
            InitBtnEvent();
            UICompRollList.CParamer rollListParams = rhythmRollList.paramer;
            rollListParams.isHorizontal = false;
            rollListParams.m_optionBox = m_optionBox;
            rollListParams.m_bottom = m_bottomRect;
            rhythmRollList.Init();
        }

        #region private
        private void InitParams()
        {
            closeBtn = UITools.GetControl<Button>(m_rootRt, "top/back");
            m_optionBox = UITools.GetControl<RectTransform>(m_rootRt, "optionBox");
            m_bottomRect = UITools.GetControl<RectTransform>(m_optionBox, "courseList");
            notCourseItem = UITools.GetControl<RectTransform>(m_bottomRect, "courseItem");
            optionBoxRect = m_optionBox.GetComponent<ScrollRect>();
            // Measured before the template is hidden; every extra module adds this much to a
            // card's height.
            notCompleteLessonHeight = UITools.GetControl<RectTransform>(m_bottomRect, "courseItem/notComplete/notCourseItem").rect.height;
            notCourseItem.gameObject.SetActive(false);

        }

        private void InitBtnEvent()
        {
            // Closing also destroys the panel, so the next open builds it from scratch.
            closeBtn.onClick.AddListener(delegate ()
            {
                UIManage.Close(tag);
                UIManage.Destroy(tag);
            });
        }

        /// <summary>
        /// Runs each frame so the roll list can create or recycle cards as the scroll position
        /// changes.
        /// </summary>
        protected override void _Update(float deltaTime)
        {
            UpdateListItem();
        }

        private void UpdateListItem()
        {
            rhythmRollList.UpdateCard();
        }
        #endregion
        protected override void _Open(Dictionary<string, object> paraDic)
        {

            Debug.LogError("NotCompleteCoursePanel...Open........");

            bool microphoneP = NativeBridgeHelper.requestPermission(3);
            if (PlatformUtil.isIOS())
            {
                microphoneP = NativeBridgeHelper.getRecordPermisson();
            }
            // The `data` entry is turned into text and parsed again, so it may arrive as any
            // object whose `ToString` yields JSON.
            object jsonData = FieldGet_DictionarySO.GetObj<object>(paraDic, "data", null, false);
            courseData = JSON.Parse(jsonData.ToString());
            InitInterface(courseData);



            // For the after-class variant the subtitle is hidden, the title text is replaced and
            // the scroll area is offset by 100 from the top.
            if (courseData.ContainsKey("isKehou") && courseData["isKehou"].AsBool == true)
            {
                PanelExtends.getChildByName(m_rootRt.gameObject, "top/Text").SetActive(false);
                UITools.GetControl<Text>(m_rootRt, "top/title").text = "课程练习";
                PanelExtends.setPositionOffsetTop(m_optionBox.gameObject, 100);
            }
        }

        /**
         * 显示进入
         * **/
        private void InitInterface(JSONNode courseData)
        {
            // A fresh array replaces `courseLessonDataArr` at the end, so entries beyond the new
            // count are dropped.
            CourseLessonData[] hisCourseLessonDataArr = new CourseLessonData[courseData["data"].Count];
            float curPositionY = startCourseOff;


            for (int i = 0; i < courseData["data"].Count; i++)
            {
                CourseLessonData linecardData;
                JSONNode lessonCourseData = courseData["data"][i];
                float height;
                // Card height is the template height plus one row per module beyond the first. For
                // example, a template 200 high, rows 100 high and 3 modules give 200 + 100 × 2 =
                // 400.
                if (lessonCourseData["modules"].Count > 1)
                {
                    height = notCourseItem.rect.height + notCompleteLessonHeight * (lessonCourseData["modules"].Count - 1);
                }
                else
                {
                    height = notCourseItem.rect.height;
                }

                // An existing data object at the same index is reused, and only its fields below
                // are overwritten.
                if (courseLessonDataArr != null && i < courseLessonDataArr.Length && courseLessonDataArr[i] != null)
                {
                    linecardData = courseLessonDataArr[i];
                }
                else
                {
                    linecardData = new CourseLessonData(rhythmRollList, notCourseItem.name, notCourseItem.rect.width, height);
                }


                // Must be set before `SetAddData`, because `OnCreateCard` reads the panel through
                // `emplayer`.
                linecardData.emplayer = this;
                linecardData.isKehou = (courseData.ContainsKey("isKehou") && courseData["isKehou"].AsBool == true) ? true : false;
                linecardData.index = i;
                linecardData.courseItemData = courseData["data"][i];
                linecardData.realChordOffsetHeight = curPositionY;

                hisCourseLessonDataArr[i] = linecardData;
                // X centres the card in the root width; Y is the running offset.
                Vector3 pos = new Vector3((m_rootRt.rect.width - notCourseItem.rect.width) / 2, curPositionY);

                rhythmRollList.SetAddData(linecardData, pos, i);
                //底部距离增加
                curPositionY = curPositionY - (linecardData.realChordHigh + subsectionWidth);

            }
            // Content height is the total distance covered plus 40. With the two cards above, that
            // is 530 + 40 = 570.
            PanelExtends.setContentSizeY(m_bottomRect.gameObject, Mathf.Abs(curPositionY) + 40);
            courseLessonDataArr = hisCourseLessonDataArr;
        }
        public void downloadCallBack()
        {
        }
        //每行的数据
        public class CourseLessonData : UICompRollList.CardData
        {
            public int index = 0;
            /// <summary>
            /// Exposes the height given to the base constructor, which `InitInterface` uses to
            /// advance the stacking offset.
            /// </summary>
            public float realChordHigh { get { return this.high; } }
            public float realChordOffsetHeight = 0;

            //课节item根目录
            public RectTransform _rootObj;

            public JSONNode courseItemData;
            internal NotCompleteCoursePanel emplayer;

            //是否是课后练习标识
            public bool isKehou = false;

            /// <summary>
            /// Width and height go to the base card data; the roll list argument is not stored
            /// here.
            /// </summary>
            public CourseLessonData(UICompRollList uiCompRoll, string prefabName, float wide, float high)
                : base(prefabName, wide, high)
            {
            }
            //读取资源动态生成
            public override UICompRollList.Card OnCreateCard(string prefabName)
            {
                _rootObj = GameObject.Instantiate(emplayer.notCourseItem);
                _rootObj.SetParent(emplayer.notCourseItem.parent);
                _rootObj.localScale = Vector3.one;
                ShowLesson();
                CourseLessonCard lineScore = new CourseLessonCard();
                lineScore.Init(_rootObj, emplayer);
                lineScore.InitBase(_rootObj);
                return lineScore;
            }

            //不显示课节列表
            private void ShowLesson()
            {
                // Hides the module-row template inside the clone; visible rows are later cloned
                // from it by the card.
                U3dUtils.UITools.GetControl<RectTransform>(_rootObj, "notComplete/notCourseItem").gameObject.SetActive(false);
            }

            public static float widthScaleRatio = 1f;
        }

        /// <summary>
        /// View for one course card; it creates a row per module and runs the download-and-open
        /// flow when a practice button is pressed.
        /// </summary>
        public class CourseLessonCard : UICompRollList.Card
        {
            private const string _tag = "ChordRenderCard";

            //当前数据是否下载完成
            public bool isDownload = false;

            public Text courseParentText;

            public Text courseTitleText;

            public RectTransform notCompleteRt;

            public RectTransform notCourseItemRt;

            public RectTransform m_rootRt;

            /// <summary>
            /// Last module JSON shown by `SetLessonData`.
            /// </summary>
            public JSONNode curData;

            public CourseLessonData data;

            /// <summary>
            /// Full module list saved on the first button press after a rebind, so the list can be
            /// put back after it is narrowed to one module.
            /// </summary>
            public JSONArray tempArray;

            //存储课程的课节情况
            public List<LessonObjData> lessonList = new List<LessonObjData>();

            /// <summary>
            /// Files queued for the non-numeric download job. Entries stay here across presses on
            /// the same card.
            /// </summary>
            LitJson.JsonData filesDatas = new LitJson.JsonData();
            /// <summary>
            /// URLs already queued in `filesDatas`, so the same URL is not added twice.
            /// </summary>
            private Dictionary<string, int> urlDic = new Dictionary<string, int>();

            internal NotCompleteCoursePanel emplayer;
            /// <summary>
            /// Finds the card's controls by path under the cloned root; it must run before the card
            /// receives data.
            /// </summary>
            public virtual void Init(RectTransform _root, NotCompleteCoursePanel emplayer)
            {
                this.emplayer = emplayer;
                m_rootRt = _root;
                this.notCompleteRt = UITools.GetControl<RectTransform>(_root, "notComplete");
                this.notCourseItemRt = UITools.GetControl<RectTransform>(notCompleteRt, "notCourseItem");
                this.courseParentText = UITools.GetControl<Text>(_root, "courseTitleParent");
                this.courseTitleText = UITools.GetControl<Text>(courseParentText, "courseTitle/courseTitleText");

                
            }


            /// <summary>
            /// Called when the roll list binds data to this card, including on reuse. It clears the
            /// saved module list and destroys the previous rows before building new ones.
            /// </summary>
            protected override void _ResetInitData(UICompRollList.CardData cardData)
            {
                data = cardData as CourseLessonData;
                courseParentText.text = (string)(data.courseItemData["name"]);
                courseTitleText.text = (string)(data.courseItemData["name"]);
                tempArray = null;
                //清空前面的课节
                for (int i = 0; i < lessonList.Count; i++)
                {
                    GameObject.Destroy(lessonList[i].notCourseItemObj);
                }
                lessonList.Clear();
                ShowLesson();
            }
            /// <summary>
            /// Because the list was just cleared, each module index equals the current row count,
            /// so every module goes to `CreatLessonList`.
            /// </summary>
            private void ShowLesson()
            {
                for (int i = 0; i < data.courseItemData["modules"].Count; i++)
                {
                    if (i < lessonList.Count)
                    {
                        SetLessonData(lessonList[i], data.courseItemData["modules"][i]);
                    }
                    else
                    {
                        CreatLessonList(data.courseItemData["modules"][i], i);
                    }
                }
            }

            private void SetLessonData(LessonObjData objData, JSONNode data)
            {
                curData = data;
                //设置数据
                objData.nameText.text = (string)data["name"];
            }
            private void CreatLessonList(JSONNode data, int index)
            {
                // Each row is a clone of the hidden row template placed under the same
                // `notComplete` parent.
                GameObject lessonObj = GameObject.Instantiate(notCourseItemRt.gameObject);
                lessonObj.setParent(notCompleteRt.gameObject);
                // Rows step down a fixed 100 from the template's Y. Index 2, for example, sits 200
                // below the template.
                lessonObj.setPosition(lessonObj.transform.localPosition.x, (notCourseItemRt.gameObject.getPosition().y - (100 * index)));
                lessonObj.SetActive(true);

                LessonObjData objData = new LessonObjData();
                objData.notCourseItemObj = lessonObj;
                objData.nameText = UITools.GetControl<Text>(lessonObj, "name");
                objData.goPracticeBtn = UITools.GetControl<Button>(lessonObj, "goPractice");
                objData.lineObj = lessonObj.getChildByName("line");
                // Stored so the button handler knows which module of the saved list to open.
                objData.lineIndex = index;
                lessonList.Add(objData);


                SetLessonData(objData, data);
                //绑定按钮事件
                SetBtnEvent(objData);

            }




            /// <summary>
            /// True when the text parses as a 32-bit integer. This decides whether the JSON-file
            /// path or the lesson-package path is used.
            /// </summary>
            private bool checkIsNumber(string instrument_type)
            {
                int a;
                return Int32.TryParse(instrument_type, out a);
            }


            private void SetBtnEvent(LessonObjData objData)
            {
                // Copied to a local so the closure keeps this row's index rather than reading the
                // field later.
                int index = objData.lineIndex;
                objData.goPracticeBtn.onClick.AddListener(delegate ()
                {
                    //播放按钮声音
                    AudioManager.Instance.PlayOpenSound();
                    // Records the chosen row on the entry JSON, which is passed on to the opened
                    // lesson.
                    data.courseItemData["showItemIndex"] = index;
                    U3dUtils.SystemTipsUI.WaitOpen("加载中...", U3dUtils.EWaitType.LockTime, "", -1);
                    // tempArray is taken once per lesson, before modules is first replaced, so it
                    // always holds the whole list rather than an earlier single-module array.
                    if (tempArray == null)
                    {
                        tempArray = data.courseItemData["modules"].AsArray;
                    }

                    // The chosen module is cloned and becomes the only element of `modules`, so
                    // later code reading `modules[0]` sees the module the user picked.
                    JSONNode moduleData = JSON.Clone(tempArray[index]);
                    JSONArray arr = new JSONArray();
                    arr.Add(moduleData);


                    data.courseItemData["modules"] = arr;

                    // The check runs after a one-second delay, tied to this card's root object.
                    U3dUtils.CDelay.Delay(1.0f, 1, "jumplesson").SetCallGo(m_rootRt).onCallback = delegate (U3dUtils.CDelay delay1)
                    {
                        //乐谱
                        if (checkIsNumber(data.courseItemData["instrument_type"].ToString()))
                        {
                            // Numeric instrument types are checked with the JSON-file manager, and
                            // other types with the lesson-package manager. The manager chosen here
                            // matches the one used in `JumpCourse`.
                            isDownload = CJsonFileDownloadManager.Instance.CheckIsDownLoad(data.courseItemData["id"], data.courseItemData["course_id"]);

                        }
                        else
                        {
                            isDownload = LessonDownloadManager.Instance.CheckIsDownLoad(data.courseItemData["id"], data.courseItemData["course_id"]);
                        }
                        if (isDownload)
                        {
                            SystemTipsUI.WaitClose();
                            OpenInClass();
                        }
                        else
                        {
                            JumpCourse();
                        }
                    };
                });
            }


            //跳转课程选择
            private void JumpCourse()
            {
            
                // Numeric instrument types download through `ParseDownload`; its progress callback
                // does nothing, and its completion callback closes the wait tip and opens the
                // lesson on success.
                if (checkIsNumber(data.courseItemData["instrument_type"].ToString()))
                {
                    CJsonFileDownloadManager.Instance.ParseDownload(data.courseItemData, data.courseItemData["id"], (bool success, float progress) =>
                    {
                    }, (isSuccess) =>
                    {
                        //打开或关闭等待界面
                        SystemTipsUI.WaitClose();
                        // Clears the lesson manager's downloading flag once this download has
                        // finished.
                        LessonDownloadManager.Instance.isDownloading = false;
                        try
                        {
                            if (isSuccess)
                            {
                                OpenInClass();
                            }
                            else
                            {
                                U3dUtils.SystemTipsUI.TipsView("课程数据下载失败", null);
                            }
                        }
                        catch (Exception Ex)
                        {
                            // Errors while opening after the download are logged and do not
                            // propagate out of the completion callback.
                            CLog.Ex("LessonDownload", "数据处理出错... ", Ex);
                        }

                    });
                }
                else
                {
                    // Builds a download job with the lesson fields and its zip target. Note that
                    // `zip_src` is sent as `zip_url`.
                    JsonData jsonData = new JsonData();
                    string tempStr = (string)data.courseItemData["id"];
                    jsonData["id"] = tempStr;
                    tempStr = (string)data.courseItemData["name"];
                    jsonData["name"] = tempStr;
                    tempStr = (string)data.courseItemData["cover_url"];
                    jsonData["cover_url"] = tempStr;
                    tempStr = (string)data.courseItemData["course_id"];
                    jsonData["course_id"] = tempStr;
                    tempStr = (string)data.courseItemData["zip_src"];
                    jsonData["zip_url"] = tempStr;
                    jsonData["zip_savaPath"] = LessonUtil.URLtoLessonPath(tempStr, data.courseItemData["id"], false);
                    // Queues the video, if any; `addFileListData` skips files already present or
                    // already queued.
                    addFileListData(data.courseItemData["id"], data.courseItemData["video_url"], DownloadFileType.Normal);
                    // Forces the file list to be a JSON array, so it still serializes as an array
                    // when nothing was queued.
                    filesDatas.SetJsonType(JsonType.Array);
                    jsonData["total"] = filesDatas.Count;
                    jsonData["files"] = filesDatas;

                    // Combination lessons use the array download call, and others use the simple
                    // one.
                    if (data.courseItemData["is_combination"]) //是否组合课节
                    {
                        LessonDownloadManager.Instance.DownloadLessonArrData(jsonData.ToJson());
                    }
                    else
                    {
                        LessonDownloadManager.Instance.DownloadLessonDataSimple(jsonData.ToJson());
                    }
                }
            }

            private void OpenLessonCourse()
            {
                // After a button press, `modules` holds only the chosen module, so index 0 is that
                // module.
                JSONObject firstModules = data.courseItemData["modules"][0].AsObject;
                // This branch is for instrument type 4 with a module of type 1014 and notation
                // mode 1. It opens the load-resource scene with score parameters; every other case
                // goes to the game player.
                if (data.courseItemData["instrument_type"].AsInt == 4 && firstModules["type"].AsInt == 1014 && firstModules["music_notation_mode"].AsInt == 1)
                {
                    U3dUtils.SystemTipsUI.WaitClose();
                    Dictionary<string, string> parems = new Dictionary<string, string>();

                    parems["redirect"] = "MultiScorePianoScene";
                    parems["course_id"] = data.courseItemData["id"]; //选中课程的id
                    parems["module_id"] = firstModules["id"]; //当前模块id 
                    parems["is_homework"] = "2"; //0 => 自由练习 1 => 作业；模式；2=>预习
                    parems["error_back_ratio"] = firstModules["error_back_ratio"].ToString();
                    parems["game_mode"] = firstModules["game_mode"].ToString();
                    parems["set_hand"] = firstModules["set_hand"].ToString();
                    // The PDF URL is passed only when the module has a non-empty value for it.
                    if (firstModules.ContainsKey("bgt_pdf_url") && !string.IsNullOrEmpty(firstModules["bgt_pdf_url"].ToString()))
                    {
                        parems["bgt_pdf_url"] = firstModules["bgt_pdf_url"].ToString();
                    }

                    JSONArray materials_data = firstModules["materials"].AsArray;
                    int lenInner = materials_data.Count;
                    // Scans the materials: type 1 supplies `bgt_url`, and type 3 with interact
                    // type 3 supplies `audio_url`. A later match overwrites an earlier one.
                    for (int j = 0; j < lenInner; j++)
                    {
                        if (materials_data[j]["type"].AsInt == 1)
                        {  //文件类型：1 => bgt文件
                            parems["bgt_url"] = materials_data[j]["bgt_url"];//bgt文件地址
                        }
                        if (materials_data[j]["type"].AsInt == 3)
                        {
                            if (materials_data[j]["interact_type"].AsInt == 3)
                            {
                                parems["audio_url"] = materials_data[j]["reminder_audio_url"];
                            }
                        }
                    }
                    Singleton<StavePracticeData>.Instance.scoreName = firstModules["name"];
                    AIMusic.AISceneManager.Instance.Open("LoadResourceScene", parems);
                }
                else
                {
                    U3dHotfix.IGames.IGPlayer Player = new U3dHotfix.IGames.IGPlayer();

                    System.Action<bool, string> callback = delegate (bool isComplete, string backData)
                    {
                        // When the player returns, the full module list saved on the button press
                        // is put back in place of the one-module list.
                        if (tempArray != null)
                        {
                            data.courseItemData["modules"] = tempArray;
                        }

                        if (backData != null)
                        {
                            //如果是课后课节直接返回
                            if (data.isKehou == true)
                            {
                                return;
                            }

                            //没有学科下返回时，直接调用以下弹出报告页面
                            JSONNode backJson = JSON.Parse(backData);
                            JSONNode songData = new JSONArray();
                            if (backJson["data"]["first_lesson_completed"] != null)
                            {
                                int first_lesson_completed = (int)backJson["data"]["first_lesson_completed"];
                                UI00.UIManage.OpenObj("LessonSharePanel", "data", backJson["data"], "songData", songData,
                                    "isUnlock", 0, "currLessonData", this.data.courseItemData, "nextLesson", 0);
                                if (first_lesson_completed == 1)
                                {
                                    CEventManager.Instance.Send("RefreshCourseLessonInfoUI");
                                    CEventManager.Instance.Send("RefreshCourseProgress");
                                }
                            }

                        }
                    };
                    // Set before `OpenObj` so the player starts with this flag.
                    Player.isKehou = true;//料课后课节的标识
                    Player.OpenObj("jsonNode", data.courseItemData, "onBackEvent", callback);
                    // The panel is only closed here, not destroyed, so the callback above can
                    // still use this card's data.
                    UIManage.Close(NotCompleteCoursePanel.tag);
                }
            }

            /// <summary>
            /// Numeric instrument types go through `OpenLessonCourse`; others open the `BITPlayer`
            /// scene with the entry JSON as text.
            /// </summary>
            private void OpenInClass()
            {
                if (checkIsNumber(data.courseItemData["instrument_type"].ToString()))
                {
                    OpenLessonCourse();
                }
                else
                {
                    Dictionary<string, string> paramedic = new Dictionary<string, string>();
                    // The combined form also passes `transfer_tips`; apart from that and the
                    // `combine` flag, the parameters match.
                    if (data.courseItemData["is_combination"])
                    {
                        paramedic["mode"] = "play";
                        paramedic["combine"] = "1";  //是否组合课节 0 不是 1是
                        paramedic["lessonId"] = data.courseItemData["id"];
                        paramedic["transferTips"] = data.courseItemData["transfer_tips"];   //跳转提示
                        paramedic["lessonJs"] = data.courseItemData.ToString();
                        AIMusic.AISceneManager.Instance.Open("BITPlayer", paramedic);
                    }
                    else
                    {
                        paramedic["mode"] = "play";
                        paramedic["combine"] = "0";   //是否组合课节 0 不是 1是
                        paramedic["lessonId"] = data.courseItemData["id"];
                        paramedic["lessonJs"] = data.courseItemData.ToString();
                        AIMusic.AISceneManager.Instance.Open("BITPlayer", paramedic);
                    }
                }
            }

            /// <summary>
            /// Adds a file to the download list unless the URL is empty, the target file already
            /// exists, or the URL was queued before on this card.
            /// </summary>
            public void addFileListData(string lessonId, string url, DownloadFileType type)
            {
                if (String.IsNullOrEmpty(url))
                {
                    return;
                }

                // The third argument is true only for normal files.
                string p = LessonUtil.URLtoLessonPath(url, lessonId, type == DownloadFileType.Normal);
                if (File.Exists(p))
                {
                    return;
                }

                if (type == DownloadFileType.Normal)
                {
                    // For normal files, a copy saved under the same path without `.mp4` is renamed
                    // into place instead of being downloaded again.
                    string np = p.Replace(".mp4", "");
                    if (File.Exists(np))
                    {
                        File.Move(np, p);
                        return;
                    }
                }

                if (urlDic.ContainsKey(url))
                {
                    return;
                }

                urlDic[url] = 1;


                var js = new LitJson.JsonData();
                js["url"] = url;
                // The file type is stored as its integer value.
                js["type"] = System.Convert.ToInt32(type);

                filesDatas.Add(js);
            }

            protected override void _Discard()
            {
            }
        }



        /// <summary>
        /// References to one cloned module row, kept so the card can destroy the rows when it is
        /// rebound.
        /// </summary>
        public class LessonObjData
        {
            public Text nameText;

            public Button goPracticeBtn;

            public GameObject lineObj;

            public GameObject notCourseItemObj;

            /// <summary>
            /// Index of the row's module within the entry's `modules` array.
            /// </summary>
            public int lineIndex;



        }
    }
}
