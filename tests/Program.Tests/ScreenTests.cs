/*
 * Boots the frame loop, copies streaming assets and starts a local course server over the repo's
 * 002_CourseList/res files, then points both API base URLs at it before any panel opens. Each test
 * opens a registered panel through UIManage with key/value parameters, advances frames, clicks
 * controls through the EventSystem and checks the panel's text, layout, audio, Lua hooks and
 * callbacks. xUnit builds a new instance per test, so the constructor and Dispose run around every
 * test and each one gets a fresh server, login state and panel stack.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CourseList;
using CourseServer;
using CSimpleJSON;
using FixCommon;
using UI00;
using UI02;
using U3dUtils;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// 002's course screens that need no game, opened through UIManage by name as their callers open
    /// them, against the course server stand-in serving 002_CourseList/res.
    /// </summary>
    public class ScreenTests : IDisposable
    {
        /// <summary>
        /// Owned by this fixture and disposed after each test; the StartAction test disposes it
        /// early to force a network failure.
        /// </summary>
        readonly CourseServerHost server;

        public ScreenTests()
        {
            Frames.Boot();
            Frames.CopyStreamingAssets();
            // The server must be started before the next two lines, because they read the base URL
            // it was given.
            server = CourseServerHost.Start(0, Frames.RepoDir("002_CourseList/res"));
            APIRequest.m_baseUrl = server.baseUrl;
            AppConfig.RegisterData("APIRequest_baseUrlV4", server.baseUrl + "/v4/");
            // Logged out, so the buy button in the course-list test leads to LoginPanel instead of
            // a purchase.
            Singleton<UserHelper>.Instance.isLogin = false;
            // Cleared so that panelStack.Last() in a test can only be a panel that test pushed.
            Singleton<PanelManager>.Instance.panelStack.Clear();
            Register<UI_Test02>("UI_Test02");
            Register<ScorePanel>("UI02.ScorePanel");
            Register<HomePagePanel>("UI02.HomePagePanel");
            Register<CourseListPanel>("UI02.CourseListPanel");
            Register<HeadsetTipsPanel>("CourseList.HeadsetTipsPanel");
            Register<StandardCoursePanel>("CourseList.StandardCoursePanel");
            Register<ChoiceSongPanel>("CourseList.ChoiceSongPanel");
            Register<LightingCourseTipPanel>("CourseList.LightingCourseTipPanel");
        }

        public void Dispose()
        {
            server.Dispose();
        }

        // the form of AutoCodeUI.RegisterUI_U3dFixMain
        static void Register<T>(string fullName) where T : UIBase, new()
        {
            // Registers each panel under its full name and under the segment after the last dot,
            // so "UI02.ScorePanel" answers to both "UI02.ScorePanel" and "ScorePanel"; for
            // "UI_Test02" both aliases are the same string.
            UIManage.RegisterUI(new UIRegisterData(fullName, new[] { fullName, fullName.Split('.').Last() }, () => new T()));
        }

        static void Click(Transform control)
        {
            // Sends the click straight to the object's handlers without a raycast, so covering or
            // layout does not matter; Execute returns false when no click handler is found, which
            // fails the test.
            Assert.True(ExecuteEvents.Execute(control.gameObject, new PointerEventData(null), ExecuteEvents.pointerClickHandler));
        }

        static string TextOf(UIBase panel, string path)
        {
            // A wrong path makes Find return null, and the test then fails with a
            // NullReferenceException rather than an assertion.
            return panel.m_rootRt.Find(path).GetComponent<Text>().text;
        }

        static string PlayingClip()
        {
            // Takes the first AudioManager source that is playing; returning null when none plays
            // is what lets tests check that closing a panel stopped its audio.
            var source = AudioManager.Instance.GetComponents<AudioSource>().FirstOrDefault(e => e.isPlaying);
            return source == null ? null : source.clip.name;
        }

        [Fact]
        public void ScorePanel_AndUI_Test02_OpenOnTheUiLayer_AndCloseRunsOnCloseEvent()
        {
            bool closed = false;
            // The lambda is cast to Action because the parameters are passed as plain objects, and
            // a lambda has no type of its own there.
            var score = UIManage.OpenObj("ScorePanel", "onCloseEvent", (Action)(() => closed = true));
            var test = UIManage.OpenObj("UI_Test02");
            Assert.Same(UIBase.uiLayer3_ui, score.m_rootRt.parent);
            Assert.Same(UIBase.uiLayer3_ui, test.m_rootRt.parent);
            // The close callback has run before any frame advances, and the root is deactivated,
            // not destroyed.
            UIManage.Close("ScorePanel");
            Assert.True(closed);
            Assert.False(score.m_rootRt.gameObject.activeSelf);
        }

        [Fact]
        public void HomePagePanel_RunsItsLuaHooks_InOrder_UpdateEachFrame_OnDestroyOnClose()
        {
            // The "data"/"home" pair reaches the Lua side as HomePagePanel.params.data.
            var panel = UIManage.OpenObj("HomePagePanel", "data", "home");
            var lua = U3dSingleton<LuaManager>.Instance.luaenv;
            Func<string> calls = () => (string)lua.DoString("return table.concat(HomePagePanel.calls, ',')")[0];
            Assert.Equal("Awake,OnEnable,OnShow,Start", calls());
            Assert.Equal("home", (string)lua.DoString("return HomePagePanel.params.data")[0]);
            Assert.Equal(panel.m_rootRt.name, (string)lua.DoString("return HomePagePanel.gameObject.name")[0]);

            // One Update per frame: three frames give an updateCount of 3, and the two frames
            // after closing leave it at 3 while OnDestroy is appended.
            EngineLoop.RunFrames(3);
            Assert.Equal(3.0, (double)lua.DoString("return HomePagePanel.updateCount")[0]);
            UIManage.Close("HomePagePanel");
            EngineLoop.RunFrames(2);
            Assert.Equal("Awake,OnEnable,OnShow,Start,OnDestroy", calls());
            Assert.Equal(3.0, (double)lua.DoString("return HomePagePanel.updateCount")[0]);
        }

        [Fact]
        public void StartAction_ReportsSuccess_AndAFailedStartOffersToAskAgain()
        {
            bool? result = null;
            // Against the running server the start succeeds.
            StartAction.Start(ok => result = ok);
            Assert.True(Frames.RunUntil(() => result != null));
            Assert.True(result);

            // no server: the failure tip, whose confirm sends the request again
            server.Dispose();
            // Reset so the final Assert.Null shows that a failed start never calls back.
            result = null;
            StartAction.Start(ok => result = ok);
            Assert.True(Frames.RunUntil(() => SystemTipsUI.uiRoot.Find("TipsView") != null));
            var tips = SystemTipsUI.uiRoot.Find("TipsView");
            Assert.Equal("请检查网络，重新请求", tips.Find("msg").GetComponent<Text>().text);
            Click(tips.Find("okBtn"));
            // The tip shows again after confirming, which means the request was sent again and
            // failed again.
            Assert.True(Frames.RunUntil(() => SystemTipsUI.uiRoot.Find("TipsView") != null));
            Assert.Null(result);
        }

        [Fact]
        public void HeadsetTipsPanel_EitherButtonCloses_AndHandsBackThroughTheCallback()
        {
            int called = 0;
            // A counter, not a flag, so the Assert.Equal(1, ...) below also catches a callback
            // that runs twice.
            var panel = UIManage.OpenObj("HeadsetTipsPanel", "callback", (Action)(() => called++));
            Click(panel.m_rootRt.Find("bg/continue"));
            Assert.Equal(1, called);
            Assert.False(panel.isOpen);
        }

        [Fact]
        public void StandardCoursePanel_BuildsATabPerLabel_AndEachTabShowsItsCoursesInTheCourseList()
        {
            // each tab serves four courses: the list lays out four cards, all in view
            using var fourCourses = CourseServerHost.Start(0, Frames.DataDir("course"), Frames.RepoDir("002_CourseList/res"));
            // This test's courses come from the second server; the fixture's server stays up, and
            // using var disposes this one when the method ends.
            APIRequest.m_baseUrl = fourCourses.baseUrl;
            var labels = JSON.Parse(File.ReadAllText(Frames.RepoDir("002_CourseList/res/HomePage/json_1_course_test_data.json")));
            var panel = UIManage.OpenObj("StandardCoursePanel", "data", labels);
            var tabs = panel.m_rootRt.Find("TabTogglePanel/Tabbar/Content");
            Assert.Equal("吉他入门", tabs.Find("1").GetComponent<Text>().text);
            Assert.Equal("弹唱进阶", tabs.Find("2").GetComponent<Text>().text);

            // the first tab is selected: its courses open in the course list under CoursePanelParent
            var coursePanelParent = panel.m_rootRt.Find("CoursePanelParent");
            // The Wait overlay hides once the first tab's course request has finished, so the list
            // below opens on loaded data.
            Assert.True(Frames.RunUntil(() => !SystemTipsUI.uiRoot.Find("Wait").gameObject.activeSelf));
            // The "parent" parameter puts the list under CoursePanelParent instead of the UI
            // layer.
            var list = (CourseListPanel)UIManage.OpenObj("CourseListPanel", "parent", coursePanelParent);
            Assert.Same(coursePanelParent, list.m_rootRt.parent);
            Assert.Equal("入门课 1-1", (string)list.cardDataArr[0].data["name"]);

            Click(tabs.Find("2"));
            // Clicking tab 2 fetches its courses again; the loop waits until the first card shows
            // that tab's data.
            Assert.True(Frames.RunUntil(() => list.cardDataArr[0].data["name"] == "入门课 2-1"));
            // One more frame so the cards are laid out before their keys and end positions are
            // checked.
            EngineLoop.RunFrames(1);
            Assert.Equal(new[] { 0, 1, 2, 3 }, list.index_cardDic.Keys.OrderBy(e => e));
            Assert.All(list.cardDataArr, e => Assert.InRange(e.endPos, 0, list.m_rootRt.Find("optionBox").GetComponent<RectTransform>().rect.width));
        }

        [Fact]
        public void CourseListPanel_ShowsItsCards_LoginGuardsBuying_ACardTapFetchesTheCourse()
        {
            // The placeholders are filled in so that the course names carry 7 (for example "入门课
            // 7-1") and the links in the data point at the local server.
            var data = JSON.Parse(File.ReadAllText(Frames.RepoDir("002_CourseList/res/api/course/standard.json")).Replace("${instrument_type}", "7").Replace("${host}", server.baseUrl));
            var panel = (CourseListPanel)UIManage.OpenObj("CourseListPanel", "data", data);
            // Two frames for the panel to build its cards before index_cardDic is read.
            EngineLoop.RunFrames(2);
            var card = panel.index_cardDic[0];
            Assert.Equal("入门课 7-1", card.m_rootRt.Find("name").GetComponent<Text>().text);
            Assert.Equal("1/12", card.m_rootRt.Find("courseNum").GetComponent<Text>().text);
            Assert.True(panel.m_rootRt.Find("otherBtns/buyBtn").gameObject.activeSelf);

            Click(panel.m_rootRt.Find("otherBtns/buyBtn"));
            // Logged out (see constructor), so buying pushes LoginPanel onto the panel stack.
            Assert.Equal("LoginPanel", Singleton<PanelManager>.Instance.panelStack.Last().name);
            Click(panel.m_rootRt.Find("otherBtns/catalog"));
            // Opened URLs are recorded by NativeBridgeHelper, so the test can read the last one.
            Assert.Contains("aiCourseList.html", NativeBridgeHelper.openedUrls.Last());

            Click(card.m_rootRt);
            Assert.True(Frames.RunUntil(() => panel.mobileDetailCourseData != null));
            // The fetched course is cached under its course key.
            Assert.True(panel.mobileCourseJsonCacheDic.ContainsKey("1071-入门课-0"));
        }

        [Fact]
        public void ChoiceSongPanel_PreviewsAndPicksASong_ConfirmSubmitsItAndHandsBack()
        {
            // The second song has an empty song_url, which is why its audition button stays hidden
            // below.
            var songs = JSON.Parse("[{\"id\":\"s1\",\"name\":\"小星星\",\"song_url\":\"" + server.baseUrl + "/media/song1.mp3\"},{\"id\":\"s2\",\"name\":\"童年\",\"song_url\":\"\"}]");
            var refreshed = new List<object>();
            // Collects the first argument of each RefreshCourseInfoData event; the final check
            // expects exactly the "key" passed to the panel.
            Singleton<CEventManager>.Instance.Register("RefreshCourseInfoData", null, args => refreshed.Add(args[0]));
            bool completed = false;
            var para = new object[] { "data", JSON.Parse("{\"id\":\"L1\"}"), "key", "101-入门课-0", "choiceSong", songs, "onCompleteCallback", (Action)(() => completed = true) };
            var panel = (ChoiceSongPanel)UIManage.OpenObj("ChoiceSongPanel", para);
            EngineLoop.RunFrames(2);
            Assert.Equal("请选择接下来您想要弹唱的歌曲", TextOf(panel, "title"));
            var rows = panel.index_songCardDic[0].itemCardArr;
            Assert.Equal(new[] { "小星星", "童年" }, rows.Select(e => e.songNameText.text));
            Assert.False(rows[1].songAudition.gameObject.activeSelf);
            // Confirming is disabled until a song row has been picked.
            Assert.False(panel.m_rootRt.Find("selectBtn").GetComponent<Button>().interactable);

            Click(rows[0].songAudition.transform);
            Assert.True(Frames.RunUntil(() => PlayingClip() == "song1"));
            Click(rows[0].rootRt);
            Assert.True(panel.m_rootRt.Find("selectBtn").GetComponent<Button>().interactable);

            Click(panel.m_rootRt.Find("selectBtn"));
            // Confirming opens selectTip, and the submission goes ahead only when its generate
            // button is clicked.
            Click(panel.m_rootRt.Find("selectTip/courseSelect/generate"));
            Assert.True(Frames.RunUntil(() => completed));
            Assert.False(panel.isOpen);
            // Closing the panel stopped the audition clip.
            Assert.Null(PlayingClip());
            Assert.Equal(new object[] { "101-入门课-0" }, refreshed);
        }

        [Fact]
        public void LightingCourseTipPanel_LevelReached_ThenSongsUnlock_NotLitOffersPractice()
        {
            var lesson = "{\"level\":3,\"course_id\":\"101\",\"song_count\":12,\"level_finish_audio_url\":\"" + server.baseUrl + "/media/level_finish.mp3\",\"song_audio_url\":\"" + server.baseUrl + "/media/song_unlock.mp3\",\"level_unfinish_audio_url\":\"" + server.baseUrl + "/media/level_unfinish.mp3\"}";
            // Level 3 with 12 songs and isUnlock 1, which shows the achievement branch first.
            var panel = UIManage.OpenObj("LightingCourseTipPanel", "data", lesson, "isUnlock", 1);
            Assert.Equal("恭喜达到3级成就", TextOf(panel, "center/achievementBg/describeText"));
            Assert.True(Frames.RunUntil(() => PlayingClip() == "level_finish"));
            // each stage drops a fragment, cloned from one of specialEffect's five templates
            var effect = panel.m_rootRt.Find("specialEffect");
            Assert.True(Frames.RunUntil(() => effect.childCount == 6));

            // after 3 s the song-unlock stage counts up to the number of songs
            Assert.True(Frames.RunUntil(() => TextOf(panel, "center/unlockSongBg/unlockSongBg/unlockSongNum") == "x12", 6));
            Assert.Equal("x12", TextOf(panel, "center/unlockSongBg/songNumBg/songNumText"));
            Assert.Equal("song_unlock", PlayingClip());
            // Seven children: the five templates, the level fragment and the song-unlock fragment.
            Assert.Equal(7, effect.childCount);
            Click(panel.m_rootRt.Find("close"));
            Assert.False(panel.isOpen);
            Assert.Null(PlayingClip());

            // closed before the songs unlock: no song-unlock stage follows
            UIManage.OpenObj("LightingCourseTipPanel", "data", lesson, "isUnlock", 1);
            Click(panel.m_rootRt.Find("close"));
            float closed = Time.time;
            // Waits more than 5 s, well past the 3 s after which the song-unlock stage would
            // start.
            Frames.RunUntil(() => Time.time > closed + 5);
            Assert.False(panel.m_rootRt.Find("center/unlockSongBg").gameObject.activeSelf);
            Assert.Null(PlayingClip());

            // isUnlock 0 takes the not-lit branch: no achievement text, and a practice button that
            // closes the panel.
            UIManage.OpenObj("LightingCourseTipPanel", "data", lesson, "isUnlock", 0);
            Assert.False(panel.m_rootRt.Find("center/achievementBg").gameObject.activeSelf);
            Assert.Equal("完成未通过的练习 可点亮3级成就，解锁更多歌曲", TextOf(panel, "center/notLitLevelBg/describeText"));
            Click(panel.m_rootRt.Find("center/notLitLevelBg/practice"));
            Assert.True(Frames.RunUntil(() => !panel.isOpen));
        }
    }
}
