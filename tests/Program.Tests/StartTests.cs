/*
 * Boots the player stubs and starts a local course server over two repository resource folders for
 * each test, pointing APIRequest and the v4 base URL config at it. xUnit builds and disposes one
 * instance per test, so each test gets its own server. Start registers the test type, invokes
 * every static method marked RuntimeInitializeOnLoadMethod in U3dHotFixMain's assembly, then calls
 * Init. Tests then step frames with Frames.RunUntil until a tips dialog with the expected text
 * appears or the course player closes.
 */
using System;
using System.Linq;
using System.Reflection;
using CourseServer;
using CSUtils;
using CSUtils.WeProtoCore;
using U3dHotfix.IGames;
using U3dUtils;
using UI00;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The program's start, U3dHotFixMain.Init, as the player (stubs/UnityPlayer) runs it: the
    /// [RuntimeInitializeOnLoadMethod] methods first, then Init, then frames; the test session it opens
    /// for the AppConfig key interactGame_testType.
    /// </summary>
    public class StartTests : IDisposable
    {
        readonly CourseServerHost server;

        public StartTests()
        {
            Frames.Boot();
            Frames.CopyStreamingAssets();
            server = CourseServerHost.Start(0, Frames.RepoDir("002_CourseList/res"), Frames.RepoDir("003_U3dHotfix/res"));
            // Both addresses are set before any test calls Start, so requests made from Init
            // onward go to this test's server.
            APIRequest.m_baseUrl = server.baseUrl;
            AppConfig.RegisterData("APIRequest_baseUrlV4", server.baseUrl + "/v4/");
        }

        public void Dispose()
        {
            server.Dispose();
        }

        static void Start(string testType)
        {
            // Registered before the init methods run, so they and Init can read it.
            AppConfig.RegisterData("interactGame_testType", testType);
            foreach (var method in typeof(U3dHotFixMain).Assembly.GetTypes()
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(m => m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() != null))
            {
                // A null target and no arguments suit static, parameterless methods; a marked
                // method taking parameters would make Invoke throw.
                method.Invoke(null, null);
            }
            U3dHotFixMain.Init();
        }

        /// <summary>Whether a dialog with this message is open.</summary>
        static bool TipsShown(string msg)
        {
            var root = SystemTipsUI.uiRoot;
            for (int i = 0; i < root.childCount; i++)
            {
                var tips = root.GetChild(i);
                // The name is checked first, so Find("msg") is only called on TipsView children.
                if (tips.name == "TipsView" && tips.Find("msg").GetComponent<Text>().text == msg)
                {
                    return true;
                }
            }
            return false;
        }

        [Fact]
        public void Init_RegistersEveryScreen_Game_AndDataRecord()
        {
            Start("0");
            Assert.IsType<UI02.HomeTabbarPanel>(UIManage.OpenObj("HomeTabbarPanel"));
            Assert.IsType<IGSettlementPanel>(UIManage.OpenObj("IGSettlementPanel"));
            foreach (var info in GameTypeList.gameInfoList)
            {
                var game = info.onGetNewInteractObj();
                Assert.IsType(info.gameClassType, game);
                // The record registered at CInt4(1, 1, typeId) must have the same type as that
                // game's fresh init data.
                Assert.IsType(game.GetNewInitData().GetType(), WeProto.GetWeProtoObj(CInt4.Get(1, 1, info.typeId), true));
            }
            // 001's protocol records, beside their siblings
            Assert.IsType<LansaVio.Req_heartbeat>(WeProto.GetWeProtoObj(CInt4.Get(0, 0, 1, 1), true));
        }

        [Fact]
        public void TestSession_PlaysTheTestTypeFromItsCourseFile_ToTheGameOverDialog()
        {
            Start("1003");
            Assert.True(Frames.RunUntil(() => TipsShown("游戏结束")));
        }

        [Fact]
        public void TestSession_ACourseFileTheServerLacks_ShowsTheDownloadFailedTip()
        {
            Start("1008");
            Assert.True(Frames.RunUntil(() => TipsShown("课程数据下载失败")));
        }

        [Fact]
        public void TestSession_TheDefaultOpensTheCoursePlayer_WhichPlaysTheCourseToItsEnd()
        {
            Start("0");
            // A delegate rather than a value, because baseGame is read again on each poll while
            // frames run.
            Func<GSimple1001_InteractGameManage> manage = () => IGListData.gamePool.baseGame as GSimple1001_InteractGameManage;
            Assert.True(Frames.RunUntil(() => manage() != null && manage().igArrData.currGame is GAnswer1020_ChoiceGame && manage().igArrData.currGame.currIsPlay, 20));
            // While the course player is running, the main scene's object is inactive.
            Assert.False(U3dNoSingleton<MainUIScene>.Instance.gameObject.activeSelf);
            Games.ClickOption(manage().igArrData.currGame.root, 1);
            // the course player closes and the main scene is shown again
            Assert.True(Frames.RunUntil(() => IGPlayer.Instance == null, 20));
            Assert.True(U3dNoSingleton<MainUIScene>.Instance.gameObject.activeSelf);
        }
    }
}
