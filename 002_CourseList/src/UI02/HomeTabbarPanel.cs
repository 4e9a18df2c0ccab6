/*
 * Drives the home page's bottom navigation bar. A tab button moves an animated cursor under
 * itself, closes the content panel opened before and opens another one, fed with JSON fetched over
 * HTTP. The fetched JSON is cached by panel name, data path, login state and user id, so returning
 * to a tab as the same user skips the request. GetData writes each successful response into the
 * shared courseData field before it calls its callback, and that is how both ShowPanel and the
 * tuner button read the result. Opening the bar shows the required-course tab.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

using XLua;

using U3dUtils;
using U3dHotfix.IGames;
using BestHTTP;
using CSimpleJSON;

namespace UI02
{
	//主页底部导航
	public class HomeTabbarPanel : UI00.UIBase
	{
		private const string tag= "HomeTabbarPanel";
		
		/// <summary>
		/// When set before the panel is built, these static overrides replace the default prefab
		/// path and the default uiLayer3_ui parent.
		/// </summary>
		public static string prefabPath;
		public static Transform parent;

		/// <summary>
		/// Name of the content panel currently opened through ShowPanel; it is empty before the
		/// first tab opens, so nothing is closed that time.
		/// </summary>
		string currentClickLabelName = "";

		float moveDuration =0.5f;
		/// <summary>
		/// Alpha values for a tab label's text when it is selected and when it is not.
		/// </summary>
		float selectTypeA =1;
		float notSelectTypeA =0.6f;		
		
		private Text userNameText ;
		private Text userGradeText;
		
		private Image headPortraitImg;
		
		private Button homePageBtn;
		private Button studyBtn;
		private Button scoreBtn;
		private Button musicLiveCourseBtn;
		private Button iTVBtn;
		private Button toolsBtn;

		private Button taskCenterBtn;
		private Button achievementCenterBtn;
		private Button toolKitBtn;
		
		private Button requiredCourseBtn;
		private Button electiveCourseBtn;
		
		private RectTransform topRt;
		private RectTransform cursorObj;
		private RectTransform typeColumnRt;
		
		private GameObject currentClickLabel;

		//私有数据
		private JSONNode courseData;
		private TextAsset gameData;
		private InteractGameBase iGame;
		
		//公有数据
		//缓存当前标准课
		public Dictionary<string, JSONNode> standardCourseJsonCacheDic = new Dictionary<string, JSONNode>();
		
		protected override string _GetUIPrefabPath ()
		{
			if (prefabPath == null) return "Prefabs/HomePage/HomeTabbarPanel-new";
			return prefabPath;
		}
		protected override Transform _GetUIParent ()
		{
			if(parent != null) return parent;
			return uiLayer3_ui;
		}
		
		protected override void _Init ()
		{
			
			InitParams();
			InitBtnEvent();
			
		}
		
		private void InitParams(){
			topRt = UITools.GetControl<RectTransform>(this.m_rootRt, "top");
			cursorObj = UITools.GetControl<RectTransform>(topRt, "typeColumn/homePage/cursor");
			
			headPortraitImg = UITools.GetControl<Image>(topRt, "headPortrait");
			userNameText = UITools.GetControl<Text>(topRt, "headPortrait/name");
			userGradeText = UITools.GetControl<Text>(topRt, "headPortrait/grade");
			
			typeColumnRt = UITools.GetControl<RectTransform>(topRt, "typeColumn");
			
			homePageBtn = UITools.GetControl<Button>(typeColumnRt, "homePage");
			studyBtn = UITools.GetControl<Button>(typeColumnRt, "study");
			scoreBtn = UITools.GetControl<Button>(typeColumnRt, "score");
			
			musicLiveCourseBtn = UITools.GetControl<Button>(typeColumnRt, "musicLiveCourse");
			iTVBtn = UITools.GetControl<Button>(typeColumnRt, "kTV");
			toolsBtn = UITools.GetControl<Button>(typeColumnRt, "tools");
			
			taskCenterBtn = UITools.GetControl<Button>(topRt, "toolColumn/taskCenter");
			achievementCenterBtn = UITools.GetControl<Button>(topRt, "toolColumn/achievementCenter");
			toolKitBtn = UITools.GetControl<Button>(topRt, "toolColumn/toolKit");
			
			requiredCourseBtn = UITools.GetControl<Button>(typeColumnRt, "requiredCourse");
			electiveCourseBtn = UITools.GetControl<Button>(typeColumnRt, "electiveCourse");
		
		
			// Places the cursor at y = -(top height - grid top padding - half the cursor height).
			// For example, a top 200 high, padding 20 and a cursor 10 high give -175.
			cursorObj.gameObject.setPositionY (-(topRt.sizeDelta.y - typeColumnRt.GetComponent<GridLayoutGroup> ().padding.top - cursorObj.sizeDelta.y/2));
		}
		
		private void InitBtnEvent()
		{
			// The base URL is read once at init and captured by the home tab's listener, so later
			// config changes do not reach it.
			string aiOldUrl = AppConfig.GetStr("APIRequest_AIOldUrl", "");

			homePageBtn.onClick.AddListener (delegate {
				ShowPanel("HomePagePanel",homePageBtn.gameObject,aiOldUrl + "home_new?instrument_type=guitar");
			});
			
			studyBtn.onClick.AddListener (delegate {
				ShowPanel("StandardCoursePanel",studyBtn.gameObject);
			});
			
			requiredCourseBtn.onClick.AddListener (delegate {
				ShowPanel("StandardCoursePanel",requiredCourseBtn.gameObject,"HomePage/json_1_course_test_data.json");
			});
			
			electiveCourseBtn.onClick.AddListener (delegate {
				ShowPanel("StandardCoursePanel",electiveCourseBtn.gameObject,"HomePage/json_4_course_test_data.json");
			});
			
			scoreBtn.onClick.AddListener (delegate {
				ShowPanel("ScorePanel",scoreBtn.gameObject);
			});
			
			musicLiveCourseBtn.onClick.AddListener (delegate {
				
			});
			
			iTVBtn.onClick.AddListener (delegate {
				
			});
			
			toolsBtn.onClick.AddListener (delegate {
				
			});
			
			taskCenterBtn.onClick.AddListener (delegate {
				ShowPanel("TaskCenterPanel");
			});
			
			
			achievementCenterBtn.onClick.AddListener (delegate {
				ShowPanel("AchievementCenterPanel");
			});
			
			toolKitBtn.onClick.AddListener (delegate {
				// The tuner game is created on the first click and then reused, but each click
				// fetches the test data again before setting it and starting play.
				if(iGame == null){
					//调用--调音器
					iGame = InteractGameBase.Create(GWait1004_TunerGame.typeId_1004,this.m_rootRt.parent,null,TunerEndCallback);
				}
				GetData("HomePage/json_game_test_data.json", ()=>{
					iGame.BranchSetData(courseData, null);
					iGame.BranchSetIsPlay(true);
				});
				
			});
			
		}
		
		private void ShowPanel(string name, GameObject obj = null, string tabName = ""){
			
			// Clicking the tab that is already selected does nothing; tabs are compared by
			// GameObject name. Calls that pass no button, such as those from the tool column, skip
			// this check and the cursor move.
			if(obj != null && currentClickLabel != null && currentClickLabel.name == obj.name){
				return;
			}
			
			if(obj != null){
				cursorSwitch(obj);
			}
			
			// Cache key made from panel, data path, login flag and user id. For example,
			// StandardCoursePanel with the required-course path and logged-in user 42 gives
			// StandardCoursePanel_HomePage/json_1_course_test_data.json-True-42-courses/standard_course,
			// so a change of user or login state forces a new request.
			string key = name + "_" + tabName + "-" + Singleton<UserHelper>.Instance.isLogin.ToString() + "-" + Singleton<UserHelper>.Instance.UID + "-courses/standard_course";

			// Closes the panel opened by the previous ShowPanel call before the next one opens.
			if (currentClickLabelName != "") {
				UI00.UIManage.Close(currentClickLabelName);
			}
			
			currentClickLabelName = name;
			
			if(standardCourseJsonCacheDic.ContainsKey(key)){
				JSONNode cacheData = standardCourseJsonCacheDic[key];
				UI00.UIManage.OpenObj(name,"data",cacheData);
			}else{
				// On a cache miss the panel opens only after a successful response. A failed
				// request therefore opens nothing, even though the previous panel is already
				// closed and the new name already recorded.
				GetData(tabName, ()=>{
					standardCourseJsonCacheDic[key] = courseData;
					UI00.UIManage.OpenObj(name,"data",courseData);
				});
			}
		}
		
		//光标切换
		private void cursorSwitch(GameObject obj){
			
			// Dims the old label's text and brightens the new one, then reparents the cursor into
			// the clicked button and tweens its x anchor to 0 over moveDuration with the
			// overshooting OutBack ease.
			if(currentClickLabel != null)
				currentClickLabel.getChildByName("Text").setColor(new Color(255,255,255, notSelectTypeA));
			
			currentClickLabel = obj;
			
			currentClickLabel.getChildByName("Text").setColor(new Color(255,255,255, selectTypeA));
			
			cursorObj.SetParent (obj.transform);
			cursorObj.DOAnchorPosX(0, moveDuration, false)
				.SetEase(Ease.OutBack)
				.SetAutoKill (true);

		}
		
		//调音器关闭回调
		private void TunerEndCallback(IGameResultData resultData)
		{
			Debug.LogError("调音器关闭回调");
		}
		
		//正常入参方式
		protected override void _Open (Dictionary<string, object> paraDic)
		{
			Debug.LogError("HomeTabbarPanel...Open........");
			InitInterface();
			// Every open selects the required-course tab as the default view.
			ShowPanel("StandardCoursePanel",requiredCourseBtn.gameObject,"HomePage/json_1_course_test_data.json");
		}
		
		private void InitInterface(){
		}
		
		//获取数据
		private void GetData(string url, System.Action action)
		{
			// Shows a loading tip while the request runs; the response handler closes it on both
			// success and failure.
			SystemTipsUI.WaitOpen("加载中...", EWaitType.Loading);
			APIRequest.Create().Send(HTTPMethods.Get, url, null,(apiRequest, isSuccess, responseText)=> {
				SystemTipsUI.WaitClose();
				if (isSuccess)
				{
					// The parsed response overwrites the shared courseData field that the
					// callbacks read, so the callback has to run after this assignment.
					courseData = JSON.Parse(responseText);
					action();
				}
				else
				{
					SystemTipsUI.TipsView("网络错误");
				}
			});
		}
	}
}
