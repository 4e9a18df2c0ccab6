/*
 * Opens the app's course screens by name through UIManage.OpenObj and drives them with pointer
 * clicks, checking the text they show, the panels and scenes they lead to and the course-player
 * sessions they start. The constructor boots the frame loop, copies the streaming assets, and
 * serves the course-list and course-player data from one local server whose URL goes into
 * APIRequest and AppConfig. It also logs the user out, empties the panel stack and registers the
 * UI, game and WeProto types; Dispose stops the server. Tests wait with Frames.RunUntil or a fixed
 * EngineLoop.RunFrames count, and OpenFirstCourse, OpenLessonPractice and OpenLessonReport bring
 * up the screens that several tests share.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts.Utils;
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
            // The v4 API base and the old AI base also point at the test server, under /v4/ and /
            // respectively.
            AppConfig.RegisterData("APIRequest_baseUrlV4", server.baseUrl + "/v4/");
            AppConfig.RegisterData("APIRequest_AIOldUrl", server.baseUrl + "/");
            // Login state and the panel stack live in singletons that outlive a single test, and
            // some tests turn login on, so both are reset here.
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
            // Sends the click straight to the object's click handler without any raycast. The
            // assert fails when the object itself has no handler, because Execute looks at that
            // object only.
            Assert.True(ExecuteEvents.Execute(control.gameObject, new PointerEventData(null), ExecuteEvents.pointerClickHandler));
        }

        /// <summary>The shown objects of that name under root, in hierarchy order.</summary>
        static List<Transform> FindAll(Transform root, string name)
        {
            var found = new List<Transform>();
            // An inactive object hides its whole subtree, so the search stops there and its
            // shown-looking children are not collected.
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

        /// <summary>The shown screen of that prefab name on the UI layer, or null.</summary>
        static Transform Shown(string name)
        {
            // Find with a plain name looks only at the layer's direct children.
            var screen = UIBase.uiLayer3_ui.Find(name);
            return screen != null && screen.gameObject.activeSelf ? screen : null;
        }

        /// <summary>The main scene's UI root (made with the UI layers on their first use).</summary>
        static Transform MainUiRoot()
        {
            Assert.NotNull(UIBase.uiLayer3_ui);
            return U3dNoSingleton<MainUIScene>.Instance.uiRoot.transform;
        }

        /// <summary>The list manager of the next course-player session (the one that follows the current one).</summary>
        static Func<GSimple1001_InteractGameManage> NextCoursePlayer()
        {
            // The game current at call time is captured. The returned function gives null until a
            // different game has replaced it, and also gives null when the new game is not a
            // GSimple1001_InteractGameManage.
            var before = IGListData.gamePool.baseGame;
            return () => IGListData.gamePool.baseGame == before ? null : IGListData.gamePool.baseGame as GSimple1001_InteractGameManage;
        }

        static string PlayingClip()
        {
            // Gives the clip name of the first AudioSource on the AudioManager that is playing, or
            // null when none is playing.
            var source = AudioManager.Instance.GetComponents<AudioSource>().FirstOrDefault(e => e.isPlaying);
            return source == null ? null : source.clip.name;
        }

        [Fact]
        public void HomeTabbarPanel_OpensOnTheRequiredCourses_AndEachTabOpensItsScreen()
        {
            // Opening the tab bar brings up StandardCoursePanel on its own, and its first tab must
            // read 吉他入门.
            var tabbar = UIManage.OpenObj("HomeTabbarPanel");
            var column = tabbar.m_rootRt.Find("top/typeColumn");
            Assert.True(Frames.RunUntil(() => Shown("StandardCoursePanel") != null));
            Assert.Equal("吉他入门", Shown("StandardCoursePanel").Find("TabTogglePanel/Tabbar/Content/1").GetComponent<Text>().text);

            // The elective tab reuses StandardCoursePanel, and the wait ends once that panel has a
            // fourth tab.
            Click(column.Find("electiveCourse"));
            Assert.True(Frames.RunUntil(() => Shown("StandardCoursePanel")?.Find("TabTogglePanel/Tabbar/Content/4") != null));

            // Each tab hides the previous screen. The home page's params are read through Lua, and
            // their data must carry the guitar instrument type.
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

        [Fact]
        public void HomeTabbarPanel_ToolKitTuner_OnAFreshStart_TunesFromFedFrequencies()
        {
            PartIGameBtn._instance = null; // a fresh start: no course player has made its buttons yet
            var tabbar = UIManage.OpenObj("HomeTabbarPanel");
            Click(tabbar.m_rootRt.Find("top/toolColumn/toolKit"));
            TunerLand1004 tuner = null;
            // The tuner is searched for every frame until it exists and is active in the
            // hierarchy; the last one found is kept in tuner.
            Assert.True(Frames.RunUntil(() => (tuner = UnityEngine.Object.FindObjectOfType<TunerLand1004>()) != null && tuner.gameObject.activeInHierarchy));
            var model = Games.Find(tuner.transform, "GuitarLandModel");
            var pitchText = Games.Find(tuner.transform, "pitchText").GetComponent<Text>();
            // Frequencies 8 Hz above and below 82.4 Hz, fed through Tuner.Feed, must bring up the
            // too-high and too-low texts on pitchText.
            Assert.True(Tuner.Play(() => Tuner.Feed(82.4f + 8f, pitchText, "高啦！"), 3));
            Assert.True(Tuner.Play(() => Tuner.Feed(82.4f - 8f, pitchText, "低啦！"), 3));

            // the tool's tuner follows the string played: each, played 0.3 Hz sharp, is marked tuned
            int[] midi = { 64, 59, 55, 50, 45, 40 };
            // Strings are played from index 5 down to 0. For i = 5, getFreNew(midi[5]) =
            // getFreNew(40) plus 0.3 Hz is fed, and the model's string at index 5 must be marked
            // select; a failure message names string 6.
            foreach (int i in new[] { 5, 4, 3, 2, 1, 0 })
            {
                Assert.True(Tuner.Play(() =>
                {
                    com.jaltavex.Audio.AudioProcess.FeedTunerFrequency(PitchUtil.getFreNew(midi[i]) + 0.3f, 1f);
                    return Tuner.Mark(model, i, "select");
                }, 5), "string " + (i + 1));
            }
        }

        /// <summary>The course list of the required courses, as StandardCoursePanel opens it; tapping its first card opens that course's lesson list.</summary>
        MobileDetailCourseListPanel OpenFirstCourse()
        {
            // standard.json is a template: the instrument type placeholder becomes 7 and the host
            // placeholder becomes the test server's URL, so the card links reach that server.
            var standard = File.ReadAllText(Frames.RepoDir("002_CourseList/res/api/course/standard.json")).Replace("${instrument_type}", "7").Replace("${host}", server.baseUrl);
            var list = (CourseListPanel)UIManage.OpenObj("CourseListPanel", "data", JSON.Parse(standard));
            EngineLoop.RunFrames(2);
            Click(list.index_cardDic[0].m_rootRt);
            Assert.True(Frames.RunUntil(() => Shown("MobileDetailCourseListPanel") != null));
            EngineLoop.RunFrames(1);
            // The detail panel is taken from the static CourseCard.CParameter.mobileDetail, not
            // looked up in the UI tree.
            return MobileDetailCourseListPanel.CourseCard.CParameter.mobileDetail;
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
            // Stars show through fillAmount: two full and one empty.
            Assert.Equal(new[] { 1f, 1f, 0f }, first.starArr.Select(e => e.fillAmount));

            // a logged-in learner taps the lesson: its lesson info is fetched, its media downloaded, and the course player plays it
            Singleton<UserHelper>.Instance.isLogin = true;
            // Frames run until Time.time passes 1 before the tap, and the result of that wait is
            // not asserted.
            Frames.RunUntil(() => Time.time > 1);
            // manage is taken before the tap so that only a session started by the tap counts.
            var manage = NextCoursePlayer();
            Click(first.m_rootRt);
            // A longer limit (20) is given here because the tap fetches the lesson info and
            // downloads its media before the player starts.
            Assert.True(Frames.RunUntil(() => manage() != null && manage().igArrData.currGame != null && manage().igArrData.currGame.currIsPlay, 20));
            // The session is for lesson L1, its current game is module m1, and LessonData records
            // L1 as the lesson.
            Assert.Equal("L1", manage().currInitData.id);
            Assert.Equal("m1", manage().igArrData.currGame.currInitData.id);
            Assert.Equal("L1", Singleton<LessonData>.Instance.lessonId);
        }

        [Fact]
        public void MobileDetailCourseListPanel_ALessonTap_AsksToLogIn_AndAnUnpaidLessonGoesToPayment()
        {
            var detail = OpenFirstCourse();
            var lua = U3dSingleton<LuaManager>.Instance.luaenv;
            // Defines the Lua global lua_OpenGoPayCompulsoryNewPanel so that a call stores its
            // payPath in the Lua global payOpened, which is read back at the end.
            lua.DoString("function lua_OpenGoPayCompulsoryNewPanel(type, payPath) payOpened = payPath end");
            Frames.RunUntil(() => Time.time > 1);
            Click(detail.lessonCourseCard[0].m_rootRt);
            // Logged out, the tap pushes LoginPanel onto the panel stack.
            Assert.Equal("LoginPanel", Singleton<PanelManager>.Instance.panelStack.Last().name);

            // (the list drops taps within a second of the last)
            Singleton<UserHelper>.Instance.isLogin = true;
            // tapped holds the time of the first tap, so the wait covers a full second after it.
            float tapped = Time.time;
            Frames.RunUntil(() => Time.time > tapped + 1);
            // L3 is the locked lesson: its card shows lockObj, and a tap calls the Lua payment
            // hook with the path 5_1071.
            var unpaid = detail.lessonCourseCard.First(e => e.itemData.data["id"] == "L3");
            Assert.True(unpaid.lockObj.activeSelf);
            Click(unpaid.m_rootRt);
            Assert.Equal("5_1071", (string)lua.DoString("return payOpened")[0]);
        }

        /// <summary>The practice of lesson L1, opened from its card's practice button in the lesson list.</summary>
        Transform OpenLessonPractice()
        {
            var detail = OpenFirstCourse();
            Singleton<UserHelper>.Instance.isLogin = true;
            // Logged in, the practice button on L1's card opens NotCompleteCoursePanel under the
            // main scene's UI root rather than on uiLayer3_ui; two frames then run before the
            // panel is returned.
            Click(detail.lessonCourseCard[0].practiceBtn.transform);
            var uiRoot = MainUiRoot();
            Transform panel = null;
            Assert.True(Frames.RunUntil(() => (panel = uiRoot.Find("NotCompleteCoursePanel")) != null && panel.gameObject.activeSelf));
            EngineLoop.RunFrames(2);
            return panel;
        }

        [Fact]
        public void NotCompleteCoursePanel_ListsTheLessonPractice_AndAPickedModuleAloneRunsInTheCoursePlayer()
        {
            var panel = OpenLessonPractice();
            Assert.Equal("课程练习", panel.Find("top/title").GetComponent<Text>().text);
            // The panel's top/Text is hidden, and the three practice modules are listed in order.
            Assert.False(panel.Find("top/Text").gameObject.activeSelf);
            Assert.Equal(new[] { "看视频复习", "选择题", "跟着唱" }, FindAll(panel, "name").Select(e => e.GetComponent<Text>().text));

            var manage = NextCoursePlayer();
            // The second module's goPractice starts a session holding only module p2, a
            // GAnswer1020_ChoiceGame. IGPlayer.isKehou is set, and the practice panel is hidden.
            Click(FindAll(panel, "goPractice")[1]);
            Assert.True(Frames.RunUntil(() => manage() != null && manage().igArrData.currGame is GAnswer1020_ChoiceGame && manage().igArrData.currGame.currIsPlay, 20));
            Assert.Equal(new[] { "p2" }, manage().igArrData.subIGameObjArr.Select(e => e.currInitData.id));
            Assert.True(IGPlayer.Instance.isKehou);
            Assert.False(panel.gameObject.activeSelf);
        }

        [Fact]
        public void NotCompleteCoursePanel_ALessonPackageIsDownloadedFirst_ThenOpensInTheLessonPlayerScene()
        {
            var panel = OpenLessonPractice();
            var progress = new List<string>();
            // OnLessonDownloading passes a done flag and a progress fraction; each call is
            // recorded as flag/fraction.
            Singleton<CEventManager>.Instance.Register("OnLessonDownloading", null, args => progress.Add(args[0] + "/" + args[1]));
            Click(FindAll(panel, "goPractice")[2]);
            Assert.True(Frames.RunUntil(() => progress.Contains("True/1")));
            // The package reports 0.5, then 1, then completion. The first tap only downloads:
            // lesson.json and lesson1.mp4 land under lesson/B1 and no scene is loaded.
            Assert.Equal(new[] { "False/0.5", "False/1", "True/1" }, progress);
            var lessonDir = Application.persistentDataPath + "/lesson/B1/";
            Assert.True(File.Exists(lessonDir + "lesson_b1/lesson.json"));
            Assert.True(File.Exists(lessonDir + "lesson1.mp4"));
            Assert.False(LessonDownloadManager.Instance.isDownloading);
            Assert.Equal("", AIMusic.AISceneManager.Instance.currentSceneName);

            // downloaded: the next tap opens the lesson with its one picked module
            Click(FindAll(panel, "goPractice")[2]);
            // The second tap finds the package and switches to the BITPlayer scene with lesson B1,
            // combine 0, and lessonJs whose first module is b1.
            var scenes = AIMusic.AISceneManager.Instance;
            Assert.True(Frames.RunUntil(() => scenes.currentSceneName == "BITPlayer"));
            Assert.Equal("B1", scenes.GetParams("lessonId"));
            Assert.Equal("0", scenes.GetParams("combine"));
            Assert.Equal("b1", (string)JSON.Parse(scenes.GetParams("lessonJs"))["modules"][0]["id"]);
        }

        [Fact]
        public void NotCompleteCoursePanel_ALessonPackageWhoseVideoIsAlreadyThere_DownloadsThePackage()
        {
            var panel = OpenLessonPractice();
            var lessonDir = Application.persistentDataPath + "/lesson/B1/";
            // An empty lesson1.mp4 is placed in the lesson folder first. The tap must still
            // download the package and write lesson.json, so a video already present does not
            // count as a downloaded lesson.
            Directory.CreateDirectory(lessonDir);
            File.WriteAllText(lessonDir + "lesson1.mp4", "");
            var progress = new List<string>();
            Singleton<CEventManager>.Instance.Register("OnLessonDownloading", null, args => progress.Add(args[0] + "/" + args[1]));
            Click(FindAll(panel, "goPractice")[2]);
            Assert.True(Frames.RunUntil(() => progress.Contains("True/1")));
            Assert.True(File.Exists(lessonDir + "lesson_b1/lesson.json"));
        }

        [Fact]
        public void SongExtendPanel_ListsTheLevelSongs_AndASongOpensItsLessonInTheCoursePlayer()
        {
            var detail = OpenFirstCourse();
            // The level's song card is the entry of type 3, and its count reads x2.
            var songCard = detail.lessonCourseCard.First(e => e.itemData.type == "3");
            Assert.Equal("x2", songCard.songNumText.text);
            Click(songCard.m_rootRt);
            var uiRoot = MainUiRoot();
            Transform panel = null;
            Assert.True(Frames.RunUntil(() => (panel = uiRoot.Find("SongExtendPanel")) != null && panel.gameObject.activeSelf));
            EngineLoop.RunFrames(1);
            // The songs are listed in order, with indexes starting at 1.
            Assert.Equal(new[] { "小星星", "童年" }, FindAll(panel, "songName").Select(e => e.GetComponent<Text>().text));
            Assert.Equal(new[] { "1", "2" }, FindAll(panel, "songIndex").Select(e => e.GetComponent<Text>().text));

            var manage = NextCoursePlayer();
            // Auditioning the second song starts a course-player session whose current game is
            // s2-1.
            Click(FindAll(panel, "songAudition")[1]);
            Assert.True(Frames.RunUntil(() => manage() != null && manage().igArrData.currGame != null && manage().igArrData.currGame.currIsPlay, 20));
            Assert.Equal("s2-1", manage().igArrData.currGame.currInitData.id);
        }

        [Fact]
        public void SongExtendPanel_ASongTapWithNoNetwork_TellsSo_AndTakesTheSpinnerDown()
        {
            var detail = OpenFirstCourse();
            Click(detail.lessonCourseCard.First(e => e.itemData.type == "3").m_rootRt);
            Transform panel = null;
            Assert.True(Frames.RunUntil(() => (panel = MainUiRoot().Find("SongExtendPanel")) != null && panel.gameObject.activeSelf));
            EngineLoop.RunFrames(1);
            // The server is stopped only after the panel has loaded. The song tap then fails: the
            // 网络错误 tip opens and the wait spinner is hidden again.
            server.Dispose();
            Click(FindAll(panel, "songAudition")[0]);
            Assert.True(Frames.RunUntil(() => SystemTipsUI.uiRoot.Find("TipsView") != null));
            Assert.Equal("网络错误", SystemTipsUI.uiRoot.Find("TipsView/msg").GetComponent<Text>().text);
            Assert.False(SystemTipsUI.uiRoot.Find("Wait").gameObject.activeSelf);
        }

        /// <summary>The report after lesson L1 of course 101, opened as the lesson list opens it when the lesson ends (next lesson L3).</summary>
        UIBase OpenLessonReport(int nextLesson)
        {
            // The lesson-end record the report reads: 1 of 12 lessons done, three stars, a finish
            // audio on the test server, next lesson L3 marked purchased, and two hint lines.
            var lessonEnd = JSON.Parse("{\"lesson_id\":\"L1\",\"course_id\":\"101\",\"course_name\":\"入门课\",\"completed_lesson_count\":1,\"lesson_count\":12,\"lesson_star\":3,"
                + "\"getpast_tips_audio_url\":\"" + server.baseUrl + "/media/level_finish.mp3\",\"next_lesson_id\":\"L3\",\"is_need_select_song\":0,\"songs\":[],"
                + "\"is_next_lesson_purchased\":1,\"free_experience\":0,\"hint_content\":[\"认识了吉他的构造\",\"右手拨弦更稳了\"]}");
            var lesson = JSON.Parse("{\"data\":{\"id\":\"L1\",\"name\":\"第一课 认识吉他\",\"sub_name\":\"吉他的构造\"}}");
            var levelSongs = JSON.Parse("{\"level\":1,\"course_id\":\"101\",\"song_count\":2}");
            // OpenObj takes its arguments as name and value pairs, and the report goes under the
            // main scene's UI root. nextLesson 0 is the no-next-lesson case below: the progress
            // row is hidden and continue gives a toast instead.
            return UIManage.OpenObj("LessonSharePanel", "data", lessonEnd, "songData", levelSongs, "isUnlock", 1, "currLessonData", lesson, "nextLesson", nextLesson,
                "isNotChoiceSong", false, "parent", MainUiRoot(), "is_customization", 0);
        }

        [Fact]
        public void LessonSharePanel_ReportsTheLesson_AndAfterItsCountDownLoadsTheNextLesson()
        {
            Singleton<UserHelper>.Instance.isLogin = true;
            var report = OpenLessonReport(1);
            Func<string, string> text = path => report.m_rootRt.Find(path).GetComponent<Text>().text;
            // Name and sub-name are joined with two spaces, and progress shows completed/total.
            Assert.Equal("第一课 认识吉他  吉他的构造", text("lessonName"));
            Assert.Equal("1/12", text("progress/Text"));
            Assert.Equal("恭喜你通过本节课程", text("complete"));
            Assert.Equal(new[] { "认识了吉他的构造", "右手拨弦更稳了" }, FindAll(report.m_rootRt.Find("tip"), "content").Select(e => e.GetComponent<Text>().text));
            // The report plays the audio at getpast_tips_audio_url, whose clip carries the file's
            // name, and it stores next_lesson_id in LessonData.
            Assert.True(Frames.RunUntil(() => PlayingClip() == "level_finish"));
            Assert.Equal("L3", Singleton<LessonData>.Instance.next_lesson_id);

            // The count-down shows 继续学习 (4) on the way. About 6 s after opened is taken (5.9 to
            // 6.2 s allowed), it loads LoadResourceScene with redirect MainNewUIScene, lesson L3
            // and course 101, and then the report closes.
            float opened = Time.time;
            Assert.True(Frames.RunUntil(() => text("continue/Text") == "继续学习 (4)"));
            var scenes = AIMusic.AISceneManager.Instance;
            Assert.True(Frames.RunUntil(() => scenes.currentSceneName == "LoadResourceScene"));
            Assert.InRange(Time.time - opened, 5.9f, 6.2f);
            Assert.Equal("MainNewUIScene", scenes.GetParams("redirect"));
            Assert.Equal("L3", scenes.GetParams("lessonId"));
            Assert.Equal("101", scenes.GetParams("courseId"));
            Assert.True(Frames.RunUntil(() => !report.isOpen));
        }

        [Fact]
        public void LessonSharePanel_Buttons_SaveRestartBack_AndContinueNeedsLoginAndANextLesson()
        {
            // save: the shot of the UI camera (the host scene's "Canvas_cam") goes to Screenshot.png, without the buttons, which come back after 0.5 s
            new GameObject("Canvas_cam").AddComponent<Camera>();
            var report = OpenLessonReport(1);
            Click(report.m_rootRt.Find("preservation"));
            Assert.False(report.m_rootRt.Find("restart").gameObject.activeSelf);
            // Screenshot.png exists as soon as the click returns, with no frames run in between.
            Assert.True(File.Exists(Application.persistentDataPath + "/Screenshot.png"));
            Assert.True(Frames.RunUntil(() => report.m_rootRt.Find("restart").gameObject.activeSelf));

            var sent = new List<object>();
            // Restart fires OpenLessonCourse with the current lesson's data and closes the report.
            Singleton<CEventManager>.Instance.Register("OpenLessonCourse", null, args => sent.Add(args[0]));
            Click(report.m_rootRt.Find("restart"));
            Assert.False(report.isOpen);
            Assert.Equal("L1", (string)((JSONNode)sent.Single())["data"]["id"]);

            // back: the level reached, with its unlocked songs
            OpenLessonReport(1);
            // report is not reassigned, so the clicks on the reopened report go through the object
            // returned by the first OpenObj call.
            Click(report.m_rootRt.Find("back"));
            var tip = Shown("LightingCourseTipPanel");
            // Back shows LightingCourseTipPanel with the level-1 achievement text.
            Assert.Equal("恭喜达到1级成就", tip.Find("center/achievementBg/describeText").GetComponent<Text>().text);
            // closed by back (or restart), the report stops its count-down: 7 s on, no next lesson is asked for (here the login page)
            float closed = Time.time;
            Frames.RunUntil(() => Time.time > closed + 7);
            Assert.Empty(Singleton<PanelManager>.Instance.panelStack);

            // continue, not logged in: the login page, and the report closes
            OpenLessonReport(1);
            Click(report.m_rootRt.Find("continue"));
            Assert.Equal("LoginPanel", Singleton<PanelManager>.Instance.panelStack.Last().name);
            Assert.False(report.isOpen);

            // continue with no next lesson: a tip, and the report closes
            Singleton<UserHelper>.Instance.isLogin = true;
            OpenLessonReport(0);
            // With nextLesson 0 the progress row is hidden.
            Assert.False(report.m_rootRt.Find("progress").gameObject.activeSelf);
            Click(report.m_rootRt.Find("continue"));
            // The no-next-lesson text shows as a Toast, not a TipsView, and no scene is loaded.
            Assert.Equal("没有下一课了", SystemTipsUI.uiRoot.Find("Toast/msg").GetComponent<Text>().text);
            Assert.False(report.isOpen);
            Assert.Equal("", AIMusic.AISceneManager.Instance.currentSceneName);
        }
    }
}
