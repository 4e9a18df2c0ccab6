/*
 * Shows a tab bar built from the "label_arr" of the opened data, with a CourseListPanel for the
 * selected tab below it. _Open rebuilds the tabs only on the first open or when the label count
 * changes. Init_selectBox reuses tab clones kept in labelDic by label id, clones new ones from the
 * hidden CourseType template, and selects the first tab. Selecting a tab in tabOnClick moves the
 * CheckMask highlight, recolors the tabs, and calls GetCourseStandard. That method loads
 * "course/standard" for the tab, caching by tab name, id and login state, and then ShowCoursePanel
 * opens CourseListPanel inside CoursePanelParent. currData is overwritten by each fetched or
 * cached course response.
 */
using CourseList;
using CSAdapter;
using CSUtils;
using CSimpleJSON;
using System;
using System.Collections.Generic;
using System.Linq;
using UI00;
using UI02;
using UnityEngine;
using U3dUtils;
using UnityEngine.UI;
using DG.Tweening;
namespace CourseList
{
    public class StandardCoursePanel : UI00.UIBase
    {
        private const string tag = "StandardCoursePanel";

        public static string prefabPath = null;

        public static Transform parent;
        private RectTransform coursePanelParentRt;
        private RectTransform tabTogglePanel;
        private RectTransform checkMaskRt;
        private RectTransform courseTypeRt;
        private GameObject currentClickLabel;
        /// <summary>
        /// First holds the open data, then each course response that GetCourseStandard loads.
        /// ShowCoursePanel passes whatever it holds at that moment.
        /// </summary>
        private JSONNode currData;
        /// <summary>
        /// 选中分辨率课程json数据
        /// </summary>
        private JSONNode choiceCourseData;
        /// <summary>
        /// 选中课程对应标签json数据
        /// </summary>
        private JSONNode currTabData;
        /// <summary>
        /// True until the tabs are first built; _Open sets it back to true when the label count
        /// changes.
        /// </summary>
        public bool isInit = true;

        /// <summary>
        /// Worked example: a tab 200 wide gets a mask 170 wide placed at the tab's x plus 15,
        /// because the padding is negative.
        /// </summary>
        private float tabBgPadding = -30;//选中标签时check ugi比标签 宽出的尺寸
        private float selectTypeA = 1;    //选中标签颜色
        private float notSelectTypeA = 0.5f;//未选中标签颜色
        private float selectTypeColorR = 0.25f;
        private float selectTypeColorG = 0.2f;
        private float selectTypeColorB = 0.41f;
        private int notselectTypeColor = 255;
        /// <summary>
        /// Keyed by label id. Entries are never removed, only hidden by ClearTabStatue and shown
        /// again when a label with that id returns.
        /// </summary>
        Dictionary<int, LabelData> labelDic = new Dictionary<int, LabelData>();
        /// <summary>
        /// The selected tab; GetCourseStandard reads its name and id to build the cache key.
        /// </summary>
        private LabelData currChoiceTabData;
        /// <summary>
        /// Lives as long as the panel instance, so revisiting a tab skips the network request.
        /// </summary>
        public Dictionary<string, JSONNode> standardCourseJsonCacheDic = new Dictionary<string, JSONNode>();

        protected override string _GetUIPrefabPath()
        {
            return prefabPath != null ? prefabPath : "Prefabs/Course/StandardCoursePanel";
        }

        protected override Transform _GetUIParent()
        {
            return parent != null ? parent : uiLayer3_ui;
        }

        protected override void _Init()
        {
            InitParams();

        }

        private void InitParams()
        {
            coursePanelParentRt = UITools.GetControl<RectTransform>(m_rootRt, "CoursePanelParent");
            tabTogglePanel = UITools.GetControl<RectTransform>(m_rootRt, "TabTogglePanel");
            // The highlight mask and the tab template both sit under Tabbar/Content, the same
            // parent new tabs are attached to.
            checkMaskRt = UITools.GetControl<RectTransform>(tabTogglePanel, "Tabbar/Content/CheckMask");
            courseTypeRt = UITools.GetControl<RectTransform>(tabTogglePanel, "Tabbar/Content/CourseType");
        }

        protected override void _Update(float deltaTime)
        {

        }
        protected override void _Open(Dictionary<string, object> paraDic)
        {
            // The "data" node is turned into text and parsed again before it is compared.
            JSONNode data = JSON.Parse(paraDic.GetObj<JSONNode>("data").ToString());
            // On the first open currData is null, so the tabs are built. Later opens rebuild only
            // when the label count differs from currData's, and after a tab click currData is the
            // course response, so that response's label_arr is what gets compared. With an equal
            // count currData is replaced, but the tabs and course panel stay as they are.
            if (currData != null && data["label_arr"].Count != currData["label_arr"].Count)
            {
                isInit = true;
            }
            currData = data;
            if (isInit)
            {
                Debug.LogError("打开课程界面");
                isInit = false;
                Init_selectBox(currData);
            }
        }

        private void Init_selectBox(JSONNode data)
        {
            // fontSize is used only to measure the label text, and 80 is added to each measured
            // width. The spacing and leading padding are both zero.
            int fontSize = 24;
            int paddingValue = 80;
            float spaceSize = 0;
            float lablePaddingValue = 0;
            float clonePaddingValue = 0;
            float nextPostion = 0;

            // With one label or none the bar is hidden, but tabs are still built and the first one
            // is still selected.
            if (data["label_arr"].Count <= 1)
            {
                tabTogglePanel.gameObject.SetActive(false);
            }
            else
            {
                tabTogglePanel.gameObject.SetActive(true);
            }
            // Hides every existing clone so that only labels in the new label_arr become visible
            // again.
            ClearTabStatue();
            choiceCourseData = data;
            currTabData = data["label_arr"];
            // Cleared so the first label in this data becomes the selection below.
            currChoiceTabData = null;

            for (int i = 0; i < currTabData.Count; i++)
            {
                // A reused tab keeps its old position and width. Those values are read back so
                // that any new tab after it is placed right after it.
                if (labelDic.ContainsKey((int)currTabData[i]["id"]))
                {
                    SetTabData(labelDic[(int)currTabData[i]["id"]], currTabData[i]);
                    nextPostion = PanelExtends.getPosition(labelDic[(int)currTabData[i]["id"]].clonTab).x;
                    clonePaddingValue = PanelExtends.getContentSize(labelDic[(int)currTabData[i]["id"]].clonTab).x;
                    if (i == 0)
                    {
                        currChoiceTabData = labelDic[(int)currTabData[i]["id"]];
                    }
                }
                else
                {
                    GameObject clonTab = UnityEngine.GameObject.Instantiate(courseTypeRt.gameObject);
                    Text labelName = clonTab.GetComponent<Text>();
                    labelName.text = (string)currTabData[i]["name"];
                    if (i == 0)
                    {
                        // At index 0 clonePaddingValue is still 0, so the first new tab goes to x
                        // 0.
                        nextPostion = clonePaddingValue + lablePaddingValue;
                    }
                    else
                    {
                        // Each new tab starts where the previous one ends. If the first tab's text
                        // measures 100, it is 180 wide at x 0 and the second tab starts at x 180.
                        nextPostion = nextPostion + clonePaddingValue + spaceSize;
                    }
                    clonePaddingValue = PanelExtends.GetPreferredWidthForFontSize(labelName, fontSize) + paddingValue;
                    CreatTab(currTabData[i], i, clonTab, nextPostion, clonePaddingValue);
                }
            }

            // With an empty label_arr nothing is selected and no course panel is opened.
            if (currChoiceTabData != null)
            {
                tabOnClick(currChoiceTabData.clonTab);
            }
            // The template is hidden after cloning; clones are activated in CreatTab, so only they
            // stay visible.
            courseTypeRt.gameObject.SetActive(false);
        }
        /// <summary>
        /// 设置标签数据
        /// </summary>
        private void SetTabData(LabelData labelData, JSONNode tabData)
        {
            // Only the data, the text and visibility are updated. The clone keeps the position,
            // width and arrow state it was created with.
            labelData.label_type = (int)tabData["label_type"];
            labelData.id = (int)tabData["id"];
            labelData.name = (string)tabData["name"];
            labelData.tabNameText.text = (string)tabData["name"];
            labelData.clonTab.SetActive(true);
        }
        /// <summary>
        /// 创建标签
        /// </summary>
        private void CreatTab(JSONNode tabData, int index, GameObject clonTab, float positionX, float width)
        {
            PanelExtends.setParent(clonTab, courseTypeRt.parent.gameObject);
            PanelExtends.setPositionX(clonTab, positionX);
            PanelExtends.setContentSizeX(clonTab, width);
            clonTab.SetActive(true);
            // The name is set to the label id because tabOnClick parses obj.name back into the
            // labelDic key, so names must stay numeric.
            clonTab.name = (string)tabData["id"];
            ClickListener.Get(clonTab).onClick = tabOnClick;
            LabelData labelData = new LabelData();
            labelData.label_type = (int)tabData["label_type"];
            labelData.id = (int)tabData["id"];
            labelData.name = (string)tabData["name"];
            labelData.tabNameText = clonTab.GetComponent<Text>();
            labelData.clonTab = clonTab;
            labelData.arrowObj = PanelExtends.getChildByName(clonTab, "arrow");
            labelData.tipObj = PanelExtends.getChildByName(clonTab, "tipImg");
            labelDic[labelData.id] = labelData;
            // The arrow is shown only for label_type 1.
            if (labelData.label_type == 1)
            {
                labelData.arrowObj.SetActive(true);
            }
            else
            {
                labelData.arrowObj.SetActive(false);
            }
            if (index == 0)
            {
                currChoiceTabData = labelData;
            }
        }

        /// <summary>
        /// 选择type
        /// </summary>
        private void tabOnClick(GameObject obj)
        {
            // The previous tab is reset to the unselected color with alpha 0.5.
            if (currentClickLabel != null)
            {
                PanelExtends.setColor(currentClickLabel, new Color(notselectTypeColor, notselectTypeColor, notselectTypeColor, 0.5f));
            }
            currentClickLabel = obj;
            float contentSizeWith = PanelExtends.getContentSize(obj).x;
            PanelExtends.setContentSizeX(checkMaskRt.gameObject, contentSizeWith + tabBgPadding);
            // The mask slides over 0.3 seconds to the tab's x minus half the padding. The selected
            // color is applied only when the slide completes.
            checkMaskRt.DOAnchorPosX(PanelExtends.getPosition(obj).x - tabBgPadding / 2, 0.3f).SetAutoKill().OnComplete(() =>
            {
                PanelExtends.setColor(obj, new Color(selectTypeColorR, selectTypeColorG, selectTypeColorB, selectTypeA));
            });
            currChoiceTabData = labelDic[(int.Parse(obj.name))];
            // The label id is sent as instrument_type. The cache key is built from
            // currChoiceTabData, which was set just above.
            GetCourseStandard(currChoiceTabData.id.ToString(), () =>
             {
                 // Runs after currData has been set to this tab's course data, whether it came
                 // from the cache or the network.
                 ShowCoursePanel(currData);
             }
            );
        }

        private void ShowCoursePanel(JSONNode data)
        {
            // CourseListPanel is opened inside this panel's CoursePanelParent, with the loaded
            // data.
            UIManage.OpenObj("CourseListPanel", "data", data, "parent", coursePanelParentRt);
            if (currChoiceTabData.label_type == 1)
            {
            }
            else if (currChoiceTabData.label_type == 2)
            {
            }
        }

        private void ClearTabStatue()
        {
            foreach (var item in labelDic.Values)
            {
                item.clonTab.SetActive(false);
            }
        }

        /// <summary>
        /// 获取课程数据
        /// </summary>
        /// <param name="type"></param>
        private void GetCourseStandard(string type, Action action)
        {
            // Example key: name "Piano", id 3 and logged in give "Piano_3_Truecourse/standard".
            // Logged-in and logged-out data are cached apart.
            string cacheKey = currChoiceTabData.name + "_" + currChoiceTabData.id.ToString() + "_" + Singleton<UserHelper>.Instance.isLogin.ToString() + "course/standard";
            if (standardCourseJsonCacheDic.ContainsKey(cacheKey))
            {
                currData = standardCourseJsonCacheDic[cacheKey];
                action();
            }
            else
            {
                // The spinner is shown only when the cache misses, and it is closed before the
                // response is handled.
                SystemTipsUI.WaitOpen("加载中...", EWaitType.LoadingSpinner, "", -1);

                Dictionary<string, string> par = new Dictionary<string, string>();
                par["instrument_type"] = type;

                // On failure nothing is cached and action does not run, so clicking the tab again
                // repeats the request.
                APIRequest.Create("").Send(BestHTTP.HTTPMethods.Get, "course/standard", par, (apiRequest, isSuccess, responseText) =>
                {
                    SystemTipsUI.WaitClose();

                    if (isSuccess)
                    {
                        currData = JSONNode.Parse(responseText);
                        Debug.LogError(currData);
                        standardCourseJsonCacheDic[cacheKey] = currData;
                        action();
                    }
                    else
                    {
                        SystemTipsUI.TipsView("网络错误", null);
                    }
                });
            }
        }
    }

    /// <summary>
    /// Holds one tab's view objects together with the server label data.
    /// </summary>
    public class LabelData
    {
        public Text tabNameText;
        public GameObject clonTab;
        public GameObject arrowObj;
        public GameObject tipObj;
        public int label_type = 0; //这个变量是label标签类型 // 1 类型大标签; 2:具体课程标签
        public int id;//对应服务器lesson标签表属性
        public string name;//对应服务器lesson标签表属性
    }
}
