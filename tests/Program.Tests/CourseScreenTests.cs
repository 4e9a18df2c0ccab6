using System;
using System.Collections.Generic;
using System.Linq;
using AutoCode;
using AutoCodeUI;
using AutoCodeWeProto;
using CourseServer;
using CSimpleJSON;
using U3dHotfix.IGames;
using U3dUtils;
using UI00;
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
    }
}
