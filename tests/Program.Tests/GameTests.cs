/*
 * Runs the game framework end to end. Each test gets a fresh class instance, whose constructor
 * starts the course server through Games.Start and whose Dispose stops it. A test then either
 * fetches a game's JSON with Games.Fetch and creates that game with Games.CreateIGame, or opens
 * the course player (IGPlayer) over a lesson. It then pumps frames with Frames.RunUntil until a
 * result callback, a flag or IGPlayer.serverReturnData is set. Games.ClickOption and Games.Find
 * drive and inspect the UI hierarchy. IGPlayer.serverReturnData is static, so Start clears it
 * before each test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoCode;
using AutoCodeUI;
using AutoCodeWeProto;
using CourseServer;
using CSimpleJSON;
using ILComm;
using U3dHotfix.IGames;
using U3dUtils;
using UnityEngine;
using UnityEngine.UI;
using UI00;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The game framework of 003: the single-exercise player and the course player, started as their
    /// callers start them, against the course server stand-in serving 003_U3dHotfix/res. The
    /// registrations are the ones U3dHotFixMain.Init calls.
    /// </summary>
    public class GameTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so every test gets its own server, and
        /// Dispose stops it afterwards.
        /// </summary>
        readonly CourseServerHost server;

        public GameTests()
        {
            server = Games.Start();
        }

        public void Dispose()
        {
            server.Dispose();
        }

        [Fact]
        public void Player1002_Video1003_PlaysToItsEnd_AndPasses()
        {
            var json = Games.Fetch("Games/test_1003.json");
            IGameResultData result = null;
            float start = Time.time;
            // The callback only stores the result; the test learns of the end by polling that
            // variable frame by frame.
            Games.CreateIGame(1003, json, r => result = r);
            Assert.True(Frames.RunUntil(() => result != null));
            Assert.True(result.isPlayComplete);
            Assert.True(result.isGetPast);
            // The result must come 3 to 3.5 s of frame time after creation, so a result that
            // arrived at once would fail here.
            Assert.InRange(Time.time - start, 3f, 3.5f);
        }

        [Fact]
        public void Player1002_Choice1020_RightPassesTheQuestion_WrongLeftWithContinueIsCounted()
        {
            var json = Games.Fetch("Games/test_1020.json");
            IGameResultData result = null;
            var player = Games.CreateIGame(1020, json, r => result = r);
            Transform game = null;
            // The game's root may not exist on the first frames, so the lookup is repeated inside
            // RunUntil; the assignment inside the lambda keeps the match for the lines below.
            Assert.True(Frames.RunUntil(() => (game = Games.Find(player.root, "@.ganswer1020")) != null));
            var subject = game.Find("subject").GetComponent<Text>();
            Assert.Equal("吉他有几根弦？", subject.text);

            // Q1: a wrong pick shows the result panel with retry; continue leaves the question as failed
            Games.ClickOption(game, 0);
            // The result panel is looked up once and reused for both questions.
            var resultPanel = game.Find("resultPanel");
            Assert.True(resultPanel.gameObject.activeSelf);
            Assert.True(resultPanel.Find("result/again").gameObject.activeSelf);
            // Pressing continue instead of again moves on to the second question, and the first
            // one counts as failed.
            resultPanel.Find("result/continue").GetComponent<Button>().onClick.Invoke();
            Assert.Equal("C 和弦的根音是？", subject.text);

            // Q2: the right pick moves on after 0.5 s; the last question ends the game
            Games.ClickOption(game, 0);
            // A right pick never opens the result panel, so it stays hidden while the game moves
            // on.
            Assert.False(resultPanel.gameObject.activeSelf);
            Assert.True(Frames.RunUntil(() => result != null));
            Assert.True(result.isPlayComplete);
            // one of two questions failed: 50 % >= 20 %
            Assert.False(result.isGetPast);
        }

        [Fact]
        public void CoursePlayer_PlaysTheModulesInOrder_ThroughTheStartSequence_PostsEach_AndHandsTheReplyBack()
        {
            bool? complete = null;
            string reply = null;
            // The callback receives the completion flag and the server's reply, and the test
            // stores both.
            IGPlayer.OpenIVPlayer("IGPlayer/IVPlayer_gameData1.json", (c, r) => { complete = c; reply = r; });
            var shown = new List<string>();
            Func<GSimple1001_InteractGameManage> manage = () => IGListData.gamePool.baseGame as GSimple1001_InteractGameManage;
            // Each call records the visible start-tip and count-down texts, adding a value only
            // when it differs from the last one recorded, so a text shown over many frames is
            // counted once. It returns true once the 1001 manager's current game is a playing 1020
            // choice game.
            Func<bool> choicePlaying = () =>
            {
                foreach (var name in new[] { "m_tipsText", "m_showNumText" })
                {
                    var countDown = IGPlayer.Instance == null ? null : Games.Find(IGPlayer.Instance.m_rootRt, "PartIStart321CountDown");
                    var text = countDown == null ? null : Games.Find(countDown, name);
                    var value = text == null || !text.gameObject.activeInHierarchy ? null : text.GetComponent<Text>().text;
                    if (!string.IsNullOrEmpty(value) && (shown.Count == 0 || shown[shown.Count - 1] != value))
                    {
                        shown.Add(value);
                    }
                }
                return manage() != null && manage().igArrData.currGame is GAnswer1020_ChoiceGame && manage().igArrData.currGame.currIsPlay;
            };
            Assert.True(Frames.RunUntil(choicePlaying, 20));
            // module 1 (1003) started after its start tip; module 2 (1020) after the 3-2-1 count-down
            Assert.Equal(new[] { "看视频，认识吉他", "3", "2", "1" }, shown.Where(e => e != "0").ToArray());
            // The index is zero-based, so 1 is the second module, the choice question.
            Assert.Equal(1, manage().igArrData.currGameIndex);

            // Option 1 is picked here, where the single-exercise test above picked option 0.
            Games.ClickOption(manage().igArrData.currGame.root, 1);
            Assert.True(Frames.RunUntil(() => complete != null, 20));
            Assert.True(complete);
            // the reply to the last module's student/complete_module post
            var last = JSON.Parse(reply)["data"];
            // m3 is the third module, so the reply is the one to the last post of the course.
            Assert.Equal("m3", (string)last["module_id"]);
            Assert.Equal("L1", (string)last["lesson_id"]);
            Assert.Equal("1", (string)last["completed"]);
        }

        [Fact]
        public void CoursePlayer_TwoVideosInARow_TheSharedPlayerPlaysBothToTheirEnd()
        {
            bool? complete = null;
            // The lesson is built in the server's reply shape: a 1001 course holding two 1003
            // video modules whose URLs point at this test's server.
            var course = JSON.Parse("{\"data\":{\"id\":\"L2\",\"course_id\":\"C1\",\"interact_type\":1001,\"modules\":["
                + "{\"interact_type\":1003,\"id\":\"v1\",\"name\":\"v1\",\"video_url\":\"" + server.baseUrl + "/media/lesson1.mp4\"},"
                + "{\"interact_type\":1003,\"id\":\"v2\",\"name\":\"v2\",\"video_url\":\"" + server.baseUrl + "/media/lesson2.mp4\"}]}}");
            // A lambda has no type by itself, so it is cast to a delegate type to be passed among
            // the key and value arguments.
            new IGPlayer().OpenObj("jsonNode", course, "onBackEvent", (Action<bool, string>)((c, r) => complete = c));
            Assert.True(Frames.RunUntil(() => complete != null, 20));
            Assert.True(complete);
            // The stored reply names v2, so the second video was also played through and posted.
            Assert.Contains("\"v2\"", IGPlayer.serverReturnData);
        }

        [Fact]
        public void SettlementPanel_ShowsStarsAndGradeBars_AndContinuesByItselfAfterItsCountDown()
        {
            bool continued = false, restarted = false;
            // studyData mixes plain answers with a nested array of answers, and the expected bars
            // below count all four answers.
            var dic = new Dictionary<string, object>
            {
                { "onRestartEvent", (Action)(() => restarted = true) },
                { "onContinueEvent", (Action)(() => continued = true) },
                { "studyData", "[{\"score\":60},{\"score\":0},[{\"score\":50},{\"score\":60}]]" },
                { "score", 55 },
            };
            var panel = UIManage.Open("IGSettlementPanel", dic);
            float opened = Time.time;
            // Frames run for 3.5 s before the stars and bars are read; the return value is not
            // checked.
            Frames.RunUntil(() => Time.time >= opened + 3.5f);
            // Local helper that reads the fill amount of the Image at a path under the panel's
            // root.
            float Fill(string path) => panel.m_rootRt.Find(path).GetComponent<Image>().fillAmount;
            // 55 is two stars; the bars are the shares of 60, 50, 40 and 0 among the four answers
            Assert.Equal(new[] { 1f, 1f, 0f }, new[] { Fill("starArr/starBg0/m_star"), Fill("starArr/starBg1/m_star"), Fill("starArr/starBg2/m_star") });
            Assert.Equal(new[] { 0.5f, 0.25f, 0f, 0.25f }, Enumerable.Range(0, 4).Select(i => Fill("progressState/state" + i)).ToArray());
            var label = panel.m_rootRt.Find("btnArr/m_continueBtn").GetComponent<CButton>().m_text;
            // The label carries the count-down's current value in parentheses, after two spaces.
            Assert.Equal("继续学习  (3)", label.text);
            // Without any click, the count-down runs out, calls onContinueEvent and closes the
            // panel; onRestartEvent is never called.
            Assert.True(Frames.RunUntil(() => continued, 10));
            Assert.False(restarted);
            Assert.False(panel.isOpen);
        }

        [Fact]
        public void CourseDataReset_TurnsAServerLessonIntoTheModulesThePlayerReads()
        {
            // A server lesson: a video module whose materials hold its URL and a reminder, a
            // question module with two options, and a nested 1001 section.
            var lesson = JSON.Parse(@"{""data"":{""is_new_data_structure"":1,""id"":""L9"",""name"":""第九课"",""study_status"":1,""unlockProgress"":2,""modules"":[
                {""interact_type"":1003,""id"":""a"",""name"":""视频"",""is_has_count_down"":1,""study_status"":0,""materials"":[
                    {""type"":0,""second_type"":0,""video_url"":""http://x/v.mp4""},
                    {""type"":4,""second_type"":0,""reminder_txt"":""看视频"",""reminder_time"":2}]},
                {""interact_type"":1020,""id"":""b"",""name"":""题"",""materials"":[
                    {""interact_type"":7,""title_type"":2,""title"":""几根弦"",""option_data_arr"":[{""content"":""4"",""is_correct"":0},{""content"":""6"",""is_correct"":1}]}]},
                {""interact_type"":1001,""id"":""c"",""name"":""小节"",""study_status"":1,""modules"":[{""interact_type"":1003,""id"":""c1"",""name"":""v""}]}]}}");
            // JsonReset is handed the whole reply and returns the course node itself, not a data
            // wrapper.
            var course = CourseDataReset.JsonReset(lesson);
            Assert.Equal(1001, course["interact_type"].AsInt);
            Assert.Equal("L9", (string)course["id"]);
            Assert.Equal(1, course["getPastState"].AsInt);
            var modules = course["modules"].AsArray;
            Assert.Equal(3, modules.Count);
            Assert.Equal("http://x/v.mp4", (string)modules[0]["video_url"]);
            // The reminder material's text is moved onto the module as tipsText_start, beside the
            // URL taken from the video material.
            Assert.Equal("看视频", (string)modules[0]["tipsText_start"]);
            Assert.Equal(1, modules[0]["isHasCountDown"].AsInt);
            var options = modules[1]["subject_data"][0]["optionDataArr"];
            Assert.Equal("几根弦", (string)modules[1]["subject_data"][0]["title"]);
            // The options get indexes in their order, 0 and 1, and is_correct becomes isCorrect.
            Assert.Equal(new[] { 0, 1 }, new[] { options[0]["index"].AsInt, options[1]["index"].AsInt });
            Assert.Equal(1, options[1]["isCorrect"].AsInt);
            // A nested 1001 section stays a course with its own modules array.
            Assert.Equal(1001, modules[2]["interact_type"].AsInt);
            Assert.Equal("c1", (string)modules[2]["modules"][0]["id"]);
        }

        [Fact]
        public void CoursePlayer_SavesTheProgressOfTheLesson_AndReadsItBack()
        {
            // A null callback: this test reads the saved progress, not the player's end.
            IGPlayer.OpenIVPlayer("IGPlayer/IVPlayer_gameData1.json", null);
            Func<GSimple1001_InteractGameManage> manage = () => IGListData.gamePool.baseGame as GSimple1001_InteractGameManage;
            Assert.True(Frames.RunUntil(() => manage() != null && manage().igArrData.currGame != null && manage().igArrData.currGame.currIsPlay, 20));
            // m1 plays: it is the module marked learning, not m3, which shares its video instance
            Assert.Equal(new[] { EGetPastState.e2_learning, EGetPastState.e0_noData, EGetPastState.e0_noData }, manage().igArrData.data.subInitDataArr.Select(e => e.getPastState));
            // Waiting for the second module means the first has ended, so its progress has been
            // saved.
            Assert.True(Frames.RunUntil(() => manage().igArrData.currGameIndex == 1, 20));
            // LocalRead loads the saved copy of the course data, which is compared with the
            // lesson's ids and states.
            var saved = ((GSimple1001_InitData)manage().currInitData).LocalRead();
            Assert.Equal("L1", saved.id);
            Assert.Equal(new[] { "m1", "m2", "m3" }, saved.subInitDataArr.Select(e => e.id).ToArray());
            Assert.Equal(EGetPastState.e1_getPast, saved.subInitDataArr[0].getPastState);
            // The second module has only started, so it is not yet saved as passed.
            Assert.NotEqual(EGetPastState.e1_getPast, saved.subInitDataArr[1].getPastState);
        }

        [Fact]
        public void CourseProgress_ACustomizedCourse_UnlocksOneModuleAStep()
        {
            // a customized course reads one more than it stores: stored 1 reads 2
            var list = new IGListData { data = new GSimple1001_InitData { is_customization = 1, modules = new string[5], unlockProgress = 1, currIndex = 2 } };
            // moduleArr gets as many entries as modules has, five.
            for (int i = 0; i < 5; i++) list.data.moduleArr.Add(new JSONObject());
            // From the stored value 1, read as 2, one step gives 3.
            list.SetNextUnlockProgress();
            Assert.Equal(3, list.unlockProgress);
        }

        [Fact]
        public void CoursePlayer_SkipEndsTheModuleUnpassed_AndBackLeavesTheCourse()
        {
            bool? complete = null;
            IGPlayer.OpenIVPlayer("IGPlayer/IVPlayer_gameData1.json", (c, r) => complete = c);
            Func<GSimple1001_InteractGameManage> manage = () => IGListData.gamePool.baseGame as GSimple1001_InteractGameManage;
            Assert.True(Frames.RunUntil(() => manage() != null && manage().igArrData.currGame != null && manage().igArrData.currGame.currIsPlay, 20));
            // The skip and back buttons sit under the PartIGameBtn bar of the player's root.
            var buttons = Games.Find(IGPlayer.Instance.m_rootRt, "PartIGameBtn");
            buttons.Find("m_skipBtnTop").GetComponent<Button>().onClick.Invoke();
            // The skip posts the first module; the wait ends when the stored reply names m1.
            Assert.True(Frames.RunUntil(() => IGPlayer.serverReturnData != null && IGPlayer.serverReturnData.Contains("\"m1\"")));
            // A skipped module is posted with completed "2", where the other tests' passed modules
            // post "1".
            Assert.Equal("2", (string)JSON.Parse(IGPlayer.serverReturnData)["data"]["completed"]);
            // The first module object keeps the unpassed state, and the player still moves on to
            // the second module.
            Assert.Equal(EGetPastState.e2_noGetPast, manage().igArrData.subIGameObjArr[0].currInitData.getPastState);
            Assert.True(Frames.RunUntil(() => manage().igArrData.currGameIndex == 1));

            buttons.Find("m_backBtn").GetComponent<Button>().onClick.Invoke();
            Assert.True(Frames.RunUntil(() => complete != null));
            // Leaving with back calls the course callback with false.
            Assert.False(complete);
        }
    }

    /// <summary>Starting games as MusicInteract_test and the course player do.</summary>
    static class Games
    {
        /// <summary>
        /// Boot comes first, then the streaming assets are copied and the server is started over
        /// the res folder.
        /// </summary>
        public static CourseServerHost Start()
        {
            Frames.Boot();
            Frames.CopyStreamingAssets();
            var server = CourseServerHost.Start(0, Frames.RepoDir("003_U3dHotfix/res"));
            // Both API roots point at this server; the v4 one ends in "/v4/".
            APIRequest.m_baseUrl = server.baseUrl;
            AppConfig.RegisterData("APIRequest_baseUrlV4", server.baseUrl + "/v4/");
            RegisterUI_CMusicInteract.RegisterUIType();
            RegisterGame_CMusicInteract.RegisterUIType();
            Register_CMusicInteract.RegisterWeProtoType();
            IGPlayer.serverReturnData = null; // the reply an earlier test's course player left
            return server;
        }

        /// <summary>A course file through HttpReqDev, with its media downloaded.</summary>
        public static JSONNode Fetch(string url)
        {
            // The request's success flag is ignored, and node is whatever the callback delivered
            // once done is set.
            JSONNode node = null;
            bool done = false;
            HttpReqDev.ReqCourseUrl(url, (ok, json) => { node = json; done = true; });
            Assert.True(Frames.RunUntil(() => done));
            return node;
        }

        /// <summary>As MusicInteract_test starts a test type.</summary>
        public static InteractGameBase CreateIGame(int typeId, JSONNode json, Action<IGameResultData> onEnd)
        {
            // Starts the sub-game of typeId at once after its init, with the parent's buttons
            // clickable.
            var d = new Dictionary<string, object> { { "sub_typeId", typeId }, { "initEnd_subIGIsPlay", true }, { "parentBtnIsCanClick", true } };
            // The nulls and the empty string are the arguments that the single-exercise start
            // leaves unset.
            return GSimple1002_InteractGamePlayer.CreateIGame(d, null, json, null, onEnd, "");
        }

        /// <summary>Picks option i of a 1020 question and confirms it, as the learner's two taps do.</summary>
        public static void ClickOption(Transform game, int i)
        {
            // Option i is reached by its child name under optionParent.
            var frame = game.Find("optionParent/" + i + "/selectFrame").gameObject;
            // ExecuteEvents.Execute returns whether a handler on the frame took the click, so a
            // frame with no click handler fails here.
            Assert.True(UnityEngine.EventSystems.ExecuteEvents.Execute(frame, new UnityEngine.EventSystems.PointerEventData(null), UnityEngine.EventSystems.ExecuteEvents.pointerClickHandler));
            // The pick takes effect only after the selected button confirms it.
            game.Find("selected").GetComponent<Button>().onClick.Invoke();
        }

        /// <summary>The first object under root whose name starts with prefix.</summary>
        public static Transform Find(Transform root, string prefix)
        {
            // The prefix test ignores case and checks root before its children, so a root such as
            // "@.GAnswer1020(Clone)" matches "@.ganswer1020".
            if (root.name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                return root;
            }
            // Depth-first in child order: the first match found under an earlier child wins, and
            // null means no node under root matches.
            for (int i = 0; i < root.childCount; i++)
            {
                var found = Find(root.GetChild(i), prefix);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
