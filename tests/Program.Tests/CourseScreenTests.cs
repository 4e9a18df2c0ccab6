using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AutoCode;
using AutoCodeUI;
using AutoCodeWeProto;
using CourseList;
using CourseServer;
using CSimpleJSON;
using U3dHotfix.IGames;
using U3dUtils;
using UI00;
using UI02;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// 002's remaining screens (the home tab bar, a course's lesson list, the practice list, the
    /// lesson report, a level's songs), registered as U3dHotFixMain.Init registers them and opened
    /// by name as their callers open them, against the course server stand-in serving
    /// 002_CourseList/res and 003_U3dHotfix/res (the course player's data).
    /// </summary>
    public class CourseScreenTests : IDisposable
    {
        readonly CourseServerHost server;

        public CourseScreenTests()
        {
            Frames.Boot();
            Frames.CopyStreamingAssets();
            server = CourseServerHost.Start(0, Frames.RepoDir("002_CourseList/res"), Frames.RepoDir("003_U3dHotfix/res"));
            APIRequest.m_baseUrl = server.baseUrl;
            AppConfig.RegisterData("APIRequest_baseUrlV4", server.baseUrl + "/v4/");
            AppConfig.RegisterData("APIRequest_AIOldUrl", server.baseUrl + "/");
            Singleton<UserHelper>.Instance.isLogin = false;
            Singleton<PanelManager>.Instance.panelStack.Clear();
            RegisterGame_U3dFixMain.RegisterUIType();
            RegisterUI_U3dFixMain.RegisterUIType();
            RegisterUI_CMusicInteract.RegisterUIType();
            RegisterGame_CMusicInteract.RegisterUIType();
            Register_CMusicInteract.RegisterWeProtoType();
        }

        public void Dispose()
        {
            server.Dispose();
        }

        static void Click(Transform control)
        {
            Assert.True(ExecuteEvents.Execute(control.gameObject, new PointerEventData(null), ExecuteEvents.pointerClickHandler));
        }

        /// <summary>The list manager of the next course-player session (the one that follows the current one).</summary>
        static Func<GSimple1001_InteractGameManage> NextCoursePlayer()
        {
            var before = IGListData.gamePool.baseGame;
            return () => IGListData.gamePool.baseGame == before ? null : IGListData.gamePool.baseGame as GSimple1001_InteractGameManage;
        }

        /// <summary>The shown screen of that prefab name on the UI layer, or null.</summary>
        static Transform Shown(string name)
        {
            var screen = UIBase.uiLayer3_ui.Find(name);
            return screen != null && screen.gameObject.activeSelf ? screen : null;
        }

        [Fact]
        public void HomeTabbarPanel_OpensOnTheRequiredCourses_AndEachTabOpensItsScreen()
        {
            var tabbar = UIManage.OpenObj("HomeTabbarPanel");
            var column = tabbar.m_rootRt.Find("top/typeColumn");
            Assert.True(Frames.RunUntil(() => Shown("StandardCoursePanel") != null));
            Assert.Equal("吉他入门", Shown("StandardCoursePanel").Find("TabTogglePanel/Tabbar/Content/1").GetComponent<Text>().text);

            Click(column.Find("electiveCourse"));
            Assert.True(Frames.RunUntil(() => Shown("StandardCoursePanel")?.Find("TabTogglePanel/Tabbar/Content/4") != null));

            Click(column.Find("homePage"));
            Assert.True(Frames.RunUntil(() => Shown("HomePagePanel") != null));
            Assert.Null(Shown("StandardCoursePanel"));
            var lua = U3dSingleton<LuaManager>.Instance.luaenv;
            Assert.Contains("\"instrument_type\":\"guitar\"", (string)lua.DoString("return tostring(HomePagePanel.params.data)")[0]);

            Click(column.Find("score"));
            Assert.True(Frames.RunUntil(() => Shown("ScorePanel") != null));
            Assert.Null(Shown("HomePagePanel"));

            // the tool kit creates the tuner (game 1004) beside the tab bar
            Click(tabbar.m_rootRt.Find("top/toolColumn/toolKit"));
            Assert.NotNull(Games.Find(tabbar.m_rootRt.parent, "@.GWait1004_TunerGame"));
        }

        /// <summary>The course list of the required courses, as StandardCoursePanel opens it; tapping its first card opens that course's lesson list.</summary>
        MobileDetailCourseListPanel OpenFirstCourse()
        {
            var standard = File.ReadAllText(Frames.RepoDir("002_CourseList/res/api/course/standard.json")).Replace("${instrument_type}", "7").Replace("${host}", server.baseUrl);
            var list = (CourseListPanel)UIManage.OpenObj("CourseListPanel", "data", JSON.Parse(standard));
            EngineLoop.RunFrames(2);
            Click(list.index_cardDic[0].m_rootRt);
            Assert.True(Frames.RunUntil(() => Shown("MobileDetailCourseListPanel") != null));
            var detail = MobileDetailCourseListPanel.CourseCard.CParameter.mobileDetail;
            // the prefab's card row spans the screen; the blank placeholder's is 100 x 100
            ((RectTransform)detail.m_rootRt.Find("optionBox")).sizeDelta = CCanvas.uiScreenSize;
            EngineLoop.RunFrames(1);
            return detail;
        }

        [Fact]
        public void MobileDetailCourseListPanel_ListsTheCourseLessons_AndATapStartsTheLessonInTheCoursePlayer()
        {
            var detail = OpenFirstCourse();
            Assert.Equal("入门课", detail.m_rootRt.Find("top/courseName").GetComponent<Text>().text);
            // a lesson card, the level trophy after it, the level's song card, the next lesson
            Assert.Equal(new[] { "1", "2", "3", "1" }, detail.dataTypeArr.Select(e => e.type));
            var first = detail.lessonCourseCard[0];
            Assert.Equal("第一课 认识吉他", first.nameText.text);
            Assert.Equal("1", first.courseNumText.text);
            Assert.Equal(new[] { 1f, 1f, 0f }, first.starArr.Select(e => e.fillAmount));

            // a logged-in learner taps the lesson: its lesson info is fetched, its media downloaded, and the course player plays it
            Singleton<UserHelper>.Instance.isLogin = true;
            Frames.RunUntil(() => Time.time > 1);
            var manage = NextCoursePlayer();
            Click(first.m_rootRt);
            Assert.True(Frames.RunUntil(() => manage() != null && manage().igArrData.currGame != null && manage().igArrData.currGame.currIsPlay, 20));
            Assert.Equal("L1", manage().currInitData.id);
            Assert.Equal("m1", manage().igArrData.currGame.currInitData.id);
            Assert.Equal("L1", Singleton<LessonData>.Instance.lessonId);
        }

        /// <summary>The shown objects of that name under root, in hierarchy order.</summary>
        static List<Transform> FindAll(Transform root, string name)
        {
            var found = new List<Transform>();
            if (!root.gameObject.activeSelf)
            {
                return found;
            }
            if (root.name == name)
            {
                found.Add(root);
            }
            for (int i = 0; i < root.childCount; i++)
            {
                found.AddRange(FindAll(root.GetChild(i), name));
            }
            return found;
        }

        [Fact]
        public void NotCompleteCoursePanel_ListsTheLessonPractice_AndAPickedModuleAloneRunsInTheCoursePlayer()
        {
            var detail = OpenFirstCourse();
            Singleton<UserHelper>.Instance.isLogin = true;
            Click(detail.lessonCourseCard[0].practiceBtn.transform);
            var uiRoot = U3dNoSingleton<MainUIScene>.Instance.uiRoot.transform;
            Transform panel = null;
            Assert.True(Frames.RunUntil(() => (panel = uiRoot.Find("NotCompleteCoursePanel")) != null && panel.gameObject.activeSelf));
            // the prefab's list fills the screen below the top bar (the code moves its top edge); the blank placeholder is 100 x 100
            var optionBox = (RectTransform)panel.Find("optionBox");
            optionBox.anchorMin = Vector2.zero;
            optionBox.anchorMax = Vector2.one;
            optionBox.offsetMin = Vector2.zero;
            ((RectTransform)panel).sizeDelta = CCanvas.uiScreenSize;
            EngineLoop.RunFrames(2);
            Assert.Equal("课程练习", panel.Find("top/title").GetComponent<Text>().text);
            Assert.False(panel.Find("top/Text").gameObject.activeSelf);
            Assert.Equal(new[] { "看视频复习", "选择题" }, FindAll(panel, "name").Select(e => e.GetComponent<Text>().text));

            var manage = NextCoursePlayer();
            Click(FindAll(panel, "goPractice")[1]);
            Assert.True(Frames.RunUntil(() => manage() != null && manage().igArrData.currGame is GAnswer1020_ChoiceGame && manage().igArrData.currGame.currIsPlay, 20));
            Assert.Equal(new[] { "p2" }, manage().igArrData.subIGameObjArr.Select(e => e.currInitData.id));
            Assert.True(IGPlayer.Instance.isKehou);
            Assert.False(panel.gameObject.activeSelf);
        }

        [Fact]
        public void SongExtendPanel_ListsTheLevelSongs_AndASongOpensItsLessonInTheCoursePlayer()
        {
            var detail = OpenFirstCourse();
            var songCard = detail.lessonCourseCard.First(e => e.itemData.type == "3");
            Assert.Equal("x2", songCard.songNumText.text);
            Click(songCard.m_rootRt);
            var uiRoot = U3dNoSingleton<MainUIScene>.Instance.uiRoot.transform;
            Transform panel = null;
            Assert.True(Frames.RunUntil(() => (panel = uiRoot.Find("SongExtendPanel")) != null && panel.gameObject.activeSelf));
            // the prefab's song list is as high as the screen; the blank placeholder's is 100
            ((RectTransform)panel.Find("optionBox")).sizeDelta = CCanvas.uiScreenSize;
            EngineLoop.RunFrames(1);
            Assert.Equal(new[] { "小星星", "童年" }, FindAll(panel, "songName").Select(e => e.GetComponent<Text>().text));
            Assert.Equal(new[] { "1", "2" }, FindAll(panel, "songIndex").Select(e => e.GetComponent<Text>().text));

            var manage = NextCoursePlayer();
            Click(FindAll(panel, "songAudition")[1]);
            Assert.True(Frames.RunUntil(() => manage() != null && manage().igArrData.currGame != null && manage().igArrData.currGame.currIsPlay, 20));
            Assert.Equal("s2-1", manage().igArrData.currGame.currInitData.id);
        }
    }
}
