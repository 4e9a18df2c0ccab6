using System;
using System.Collections.Generic;
using System.Linq;
using CourseServer;
using CSimpleJSON;
using com.jaltavex.Audio;
using U3dHotfix.IGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The chord and score games (1013, 1100, 1101, 1102, 1200, 1201, 1202), each started as its callers
    /// start it, with notes fed to the AudioProcess stand-in where the game listens.
    /// </summary>
    public class ScoreGameTests : IDisposable
    {
        readonly CourseServerHost server;

        public ScoreGameTests()
        {
            server = Games.Start();
        }

        public void Dispose()
        {
            server.Dispose();
        }

        static readonly int[] C = { 64, 60, 55, 52, 48 };
        static readonly int[] G = { 67, 59, 55, 50, 47, 43 };
        static readonly int[] Wrong = { 66, 61, 54 };

        [Fact]
        public void Game1013_ChordWait_RightChordMovesOn_WrongIsJudgedWrong()
        {
            IGameResultData result = null;
            AudioLib.initAudioProcess();
            var player = Games.CreateIGame(1013, Games.Fetch("Games/test_1013.json"), r => result = r);
            var content = Games.Find(player.root, "@.grhythm1013").Find("ScrollPanel/Viewport/Content");
            Func<int, Text> chordName = i => content.GetChild(i + 1).Find("chordName").GetComponent<Text>();
            Art.Wait(2);

            for (int i = 0; i < 4; i++)
            {
                AudioProcess.FeedPitches(Wrong);
                Art.Wait(0.1f);
            }
            Assert.Equal("C", chordName(0).text);
            Assert.NotEqual(GRhythm1013_StudyChord.color_success, chordName(0).color);

            AudioProcess.FeedPitches(C);
            Art.Wait(2);
            Assert.Equal(GRhythm1013_StudyChord.color_success, chordName(0).color);
            Assert.Null(result);

            AudioProcess.FeedPitches(G);
            Assert.True(Frames.RunUntil(() => result != null));
            Assert.True(result.isGetPast);
            var log = JSON.Parse(result.study_log);
            Assert.Equal(new[] { "C:1:1", "G:0:1" }, Enumerable.Range(0, 2).Select(i =>
                $"{(string)log[i]["chord"]}:{log[i]["error_count"].AsInt}:{log[i]["result_type"].AsInt}"));
        }

        [Fact]
        public void Game1102_ChordsOneByOne_EachRightChordMovesOn_ToTheEnd()
        {
            IGameResultData result = null;
            var game = Course.Play(1102, r => result = r);
            var meter = game.root.Find("Micphone/Voice/Highlight").GetComponent<Image>();
            Art.Wait(1);
            // the microphone meter stays empty in silence and fills on a strum
            AudioProcess.FeedPitches();
            Assert.Equal(0f, meter.fillAmount);
            AudioProcess.FeedPitches(C);
            Assert.Equal(1f, meter.fillAmount);
            Art.Wait(1);
            AudioProcess.FeedPitches(G);
            Assert.True(Frames.RunUntil(() => result != null));
            Assert.True(result.isGetPast);
        }

        [Fact]
        public void Game1201_WholeScore_PlaysToItsEnd()
        {
            IGameResultData result = null;
            Course.Play(1201, r => result = r);
            float start = Time.time;
            Assert.True(Frames.RunUntil(() => result != null));
            Assert.True(result.isGetPast);
            // one count-in measure and the two measures of the score at 120 bpm
            Assert.InRange(Time.time - start, 6f, 6.5f);
        }

        [Fact]
        public void Game1101_ScoreOverview_ShowsTheScore_TheGuideHighlightsItsChordAndMeasure()
        {
            IGameResultData result = null;
            var game = Course.Play(1101, r => result = r);
            // the preview sits at the top of the score (SetTopPanel)
            var preview = Games.Find(game.root, "ScorePreviewPanel");
            var measures = game.root.Find("MultiScoreLayer/Content/measures");
            Assert.Equal("120", preview.Find("InforPanel/tempoText").GetComponent<Text>().text);
            Assert.Equal(new[] { "C", "G" }, Enumerable.Range(0, 2).Select(i =>
                preview.Find("ChordPanel/ChordNodeItem" + i + "/ChordName").GetComponent<Text>().text));

            // the first clip has been spoken: chord 1 and measure 1 are highlighted while the second plays
            Art.Wait(0.7f);
            Assert.False(preview.Find("ChordPanel/ChordNodeItem0/Highlight").gameObject.activeSelf);
            Assert.True(preview.Find("ChordPanel/ChordNodeItem1/Highlight").gameObject.activeSelf);
            Assert.Equal(Color.clear, measures.Find("measure0").GetComponent<Image>().color);
            Assert.NotEqual(Color.clear, measures.Find("measure1").GetComponent<Image>().color);
            Assert.Null(result);

            Assert.True(Frames.RunUntil(() => result != null));
            Assert.True(result.isGetPast);
        }

        [Fact]
        public void Game1100_Summary_GuideShowsTheChords_ThenTheRhythm_ToItsEnd()
        {
            IGameResultData result = null;
            var game = Course.Play(1100, r => result = r);
            var panel = game.root.Find("BottomChordsPanel");

            // group 1: the chord strip; after its first clip chord G is highlighted
            Art.Wait(0.7f);
            Assert.True(panel.gameObject.activeSelf);
            Assert.True(panel.Find("ChordsScrollPanel").gameObject.activeSelf);
            var chords = panel.Find("ChordsScrollPanel").GetComponentsInChildren<ChordNodeItem>();
            Func<string, Color> highlight = name => chords.First(c => c.transform.Find("ChordName").GetComponent<Text>().text == name)
                .transform.Find("Highlight").GetComponent<Image>().color;
            Assert.NotEqual(highlight("C"), highlight("G"));
            Assert.False(panel.Find("RhyThmScorllPanel").gameObject.activeSelf);

            // group 2: the rhythm stave
            Art.Wait(0.5f);
            Assert.True(panel.Find("RhyThmScorllPanel").gameObject.activeSelf);
            Assert.True(Frames.RunUntil(() => result != null));
            Assert.True(result.isGetPast);
        }

        [Fact]
        public void Game1202_RhythmExercise_JudgesEachBeatOfTheRound()
        {
            IGameResultData result = null;
            Course.Play(1202, r => result = r);
            // four C strums at 120 bpm: the first two are played, the last two are not
            Art.Play(C, 0.6f);
            Assert.True(Frames.RunUntil(() => result != null));

            Assert.True(result.isGetPast);
            var rounds = JSON.Parse(result.study_log);
            Assert.Equal(1, rounds.Count);
            Assert.Equal(new[] { "0:1", "1:1", "2:0", "3:0" }, Enumerable.Range(0, rounds[0].Count).Select(i =>
                $"{rounds[0][i]["index"].AsInt}:{rounds[0][i]["isSucess"].AsInt}"));
        }

        [Fact]
        public void Game1200_RhythmFollow_RightChordIsJudgedRight_WrongIsJudgedWrong()
        {
            IGameResultData result = null;
            Course.Play(1200, r => result = r);
            float start = Time.time;
            // C G C at 120 bpm, a card a beat: the G reaches the line at 2 s, the last C at 4 s
            Art.Wait(start + 1.9f - Time.time);
            Art.Play(Wrong, 0.5f);
            Art.Wait(start + 3.95f - Time.time);
            Art.Play(C, 0.3f);
            Assert.True(Frames.RunUntil(() => result != null));

            // one wrong chord of two is an error rate of 50 %, within the course's error_back_ratio 0.5
            Assert.True(result.isGetPast);
            var log = JSON.Parse(result.study_log);
            Assert.Equal(new[] { "4:G:0", "8:C:60" }, Enumerable.Range(0, log.Count).Select(i =>
                $"{log[i]["index"].AsInt}:{(string)log[i]["chord"]}:{log[i]["score"].AsInt}"));
            Assert.Equal(50, result.score);
        }

        /// <summary>
        /// The whole second course in the course player: each module starts through the control bar (start tips,
        /// count-in), ends, and is reported to the server complete; after the last the player goes back complete.
        /// The player strums C and G in turn, one a frame; the device has seen the headset hint before.
        /// </summary>
        [Fact]
        public void Course2_PlaysThroughInTheCoursePlayer_EachModuleReportedComplete()
        {
            PlayerPrefs.SetInt("HeadsetTipsPanel", 1);
            bool? complete = null;
            var reported = new List<string>();
            IGPlayer.OpenIVPlayer("IGPlayer/IVPlayer_gameData2.json", (isComplete, reply) => complete = isComplete);
            int frame = 0;
            Assert.True(Frames.RunUntil(() =>
            {
                AudioProcess.FeedPitches(++frame % 2 == 0 ? C : G);
                var reply = IGPlayer.serverReturnData == null ? null : JSON.Parse(IGPlayer.serverReturnData)["data"];
                var module = reply == null ? null : $"{(string)reply["module_id"]}:{(string)reply["completed"]}";
                if (module != null && !reported.Contains(module))
                {
                    reported.Add(module);
                }
                return complete != null;
            }, 30));

            Assert.True(complete);
            Assert.Equal(new[] { "m1100:1", "m1101:1", "m1102:1", "m1200:1", "m1201:1", "m1202:1" }, reported);
        }

        /// <summary>
        /// Chord wait (1013 through the single-exercise player): a chord left unplayed for 30 s brings up the
        /// control bar's "skip this one" button; skipping marks the chord red and moves on, and the study log
        /// keeps it unplayed.
        /// </summary>
        [Fact]
        public void Rule1013_ChordWait_UnplayedFor30s_SkipMarksItRed_AndMovesOn()
        {
            IGameResultData result = null;
            AudioLib.initAudioProcess();
            var player = Games.CreateIGame(1013, Games.Fetch("Games/test_1013.json"), r => result = r);
            var content = Games.Find(player.root, "@.grhythm1013").Find("ScrollPanel/Viewport/Content");
            var skip = Games.Find(player.root, "m_skipCurrBtn").GetComponent<Button>();
            Art.Wait(2);
            float waitStart = Time.time;

            Assert.True(Frames.RunUntil(() => skip.gameObject.activeSelf, 30));
            Assert.InRange(Time.time - waitStart, 28f, 31f);
            skip.onClick.Invoke();
            Art.Wait(2);
            Assert.Equal(GRhythm1013_StudyChord.color_fail, content.GetChild(1).Find("chordName").GetComponent<Text>().color);

            AudioProcess.FeedPitches(G);
            Assert.True(Frames.RunUntil(() => result != null));
            var log = JSON.Parse(result.study_log);
            Assert.Equal(new[] { "C:0", "G:1" }, Enumerable.Range(0, 2).Select(i =>
                $"{(string)log[i]["chord"]}:{log[i]["result_type"].AsInt}"));
        }

        /// <summary>
        /// Rhythm follow (1013 through the single-exercise player, whose control bar shows the return and counts in
        /// again): nine chords, nothing played on the first pass, so at the eighth chord the errors reach the
        /// return threshold (8 x error_back_ratio = 4) and the strip goes back to the start; the second pass is
        /// strummed on every beat. The score is the share of the judged chords' points, less 5 per return.
        /// </summary>
        [Fact]
        public void Rule1013_RhythmFollow_TooManyWrongChordsReturnToTheStart_EachReturnCostsFivePoints()
        {
            IGameResultData result = null;
            AudioLib.initAudioProcess();
            var player = Games.CreateIGame(1013, Games.Fetch("Games/test_1013_rhythm.json"), r => result = r);
            var follow = Games.Find(player.root, "@.grhythm1013").Find("ChordFollow");
            var strip = follow.Find("Move/optionBox/courseList");
            var beatPulse = follow.Find("DecisionLine/Anim").gameObject;
            float lastX = strip.localPosition.x;
            bool returned = false, pulse = false;
            var both = C.Concat(G).ToArray();
            Assert.True(Frames.RunUntil(() =>
            {
                // the strip slides back on a return; after it every beat (the decision line's pulse) is strummed
                returned |= strip.localPosition.x > lastX;
                lastX = strip.localPosition.x;
                if (returned && beatPulse.activeSelf && !pulse)
                {
                    AudioProcess.FeedPitches(both);
                }
                pulse = beatPulse.activeSelf;
                return result != null;
            }, 30));

            Assert.True(returned);
            Assert.Equal(1, result.back_count);
            var returns = JSON.Parse((string)result.paraDataDic["error_return_log"]);
            Assert.Equal(1, returns.Count);
            Assert.Equal(0, returns[0]["start_index"].AsInt);
            Assert.Equal("[0,0,0,0,0,0,0,0,0]", returns[0]["score_arr"].ToString());
            var log = JSON.Parse(result.study_log);
            Assert.Equal(Enumerable.Repeat(60, 9), Enumerable.Range(0, log.Count).Select(i => log[i]["score"].AsInt));
            Assert.Equal(100 - 5, result.score);
        }
    }

    /// <summary>
    /// The games reached only through a course: each module of IGPlayer/IVPlayer_gameData2.json is created,
    /// given its data and played as the course manager does with its sub-games, under the manager's control
    /// bar (PartIGameBtn, which the games reach through GetPartIGameBtn).
    /// </summary>
    static class Course
    {
        public static InteractGameBase Play(int typeId, Action<IGameResultData> onEnd)
        {
            var modules = Games.Fetch("IGPlayer/IVPlayer_gameData2.json")["data"]["modules"];
            JSONNode module = null;
            for (int i = 0; i < modules.Count; i++)
            {
                if (modules[i]["interact_type"].AsInt == typeId)
                {
                    module = modules[i];
                }
            }
            AudioLib.initAudioProcess();
            PartIGameBtn.GetObj(null);
            var game = InteractGameBase.Create(typeId, null, null, onEnd);
            game.BranchSetData(module, null);
            game.BranchSetIsPlay(true);
            return game;
        }
    }

    /// <summary>
    /// Frames with notes fed, and the placeholder prefabs of the games given the children their code counts on.
    /// </summary>
    static class Art
    {
        public static Transform Prefab(int typeId)
        {
            return Resources.Load<GameObject>(GameTypeList.gameType_gameInfoDic[typeId].prefabPath).transform;
        }

        /// <summary>Feeds these pitches to the engine every frame for that many seconds.</summary>
        public static void Play(int[] pitches, float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end)
            {
                AudioProcess.FeedPitches(pitches);
                EngineLoop.RunFrame();
            }
        }

        /// <summary>Runs frames for that many seconds of game time.</summary>
        public static void Wait(float seconds)
        {
            float end = Time.time + seconds;
            Frames.RunUntil(() => Time.time >= end, 60);
        }
    }
}
