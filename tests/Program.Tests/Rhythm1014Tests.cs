using System;
using System.Collections.Generic;
using CourseServer;
using CSimpleJSON;
using com.jaltavex.Audio;
using U3dHotfix.IGames;
using U3dHotfix.IGames.GRhythm1014;
using U3dUtils;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Game 1014 (the score game) in its modes: the rhythm view, the modes the course player must run (their
    /// code reaches its manager as GSimple1001), started in the course player over a one-module course of
    /// Games/test_1014.json; the single-tone wait as MusicInteract_test starts it. The notes are fed to the
    /// AudioProcess stand-in as the score comes to them.
    /// </summary>
    public class Rhythm1014Tests : IDisposable
    {
        readonly CourseServerHost server;

        public Rhythm1014Tests()
        {
            server = Games.Start();
            // a device that has shown the headset hint before
            PlayerPrefs.SetInt("HeadsetTipsPanel", 1);
        }

        public void Dispose()
        {
            server.Dispose();
        }

        [Fact]
        public void RhythmPlaySing_ScrollsOnTheClock_ScoresFedNotes_AndUploadsTheScore()
        {
            var module = Games.Fetch("Games/test_1014.json");
            module["mode"] = (int)EGRhythm1014_Mode.strokeRhythm;
            OpenCourse(module);
            // the count-in measure, then 9 right notes and 3 wrong ones (C# where E, G, C are due)
            PlayAlong(RhythmClock(0), Uploaded, new[] { 0, 0, 0, 0, 64, 67, 60, 62, 64, 67, 60, 62, 64, 61, 61, 61 });
            var data = JSON.Parse(IGPlayer.serverReturnData)["data"];
            Assert.Equal("75", (string)data["score"]);   // 9 x 60 of 12 x 60, no error return
            Assert.Equal("1", (string)data["completed"]); // error rate 3/12 under error_back_ratio 0.4
        }

        [Fact]
        public void RhythmPlaySing_ErrorRatioPastErrorBackRatio_ReturnsToTheMeasure_AndCostsFive()
        {
            var module = Games.Fetch("Games/test_1014.json");
            module["mode"] = (int)EGRhythm1014_Mode.strokeRhythm;
            module["data_rhythmPlay"]["error_back_type"] = 1;   // fixed ranges of error_back_bar (1) measure
            OpenCourse(module);
            // measure 1 all wrong: back to its first beat (4) after a count-in, then every note right
            PlayAlong(RhythmClock(4), Uploaded,
                new[] { 0, 0, 0, 0, 61, 61, 61, 61 },
                new[] { 0, 0, 0, 0, 64, 67, 60, 62, 64, 67, 60, 62, 64, 67, 60, 62 });
            var data = JSON.Parse(IGPlayer.serverReturnData)["data"];
            Assert.Equal("95", (string)data["score"]);   // 12 right, less 5 for the one error return
            Assert.Equal("1", (string)data["completed"]);
        }

        [Fact]
        public void SingleToneWait_AdvancesCardByCardOnTheRightNote()
        {
            var module = Games.Fetch("Games/test_1014.json");
            module["mode"] = 1;
            IGameResultData result = null;
            StartTest(module, r => result = r);
            // one note each 0.3 s from 1.5 s on; a wrong note (C#) held on the fifth card: it waits for its G
            var notes = new[] { 64, 67, 60, 62, 64, 61, 61, 67, 60, 62, 64, 67, 60, 62 };
            double t0 = Time.realtimeSinceStartup + 1.5;
            Assert.True(Frames.RunUntil(() =>
            {
                int k = (int)Math.Floor((Time.realtimeSinceStartup - t0) / 0.3);
                if (k >= 0 && k < notes.Length)
                {
                    AudioProcess.FeedPitches(notes[k]);
                }
                return result != null;
            }));
            Assert.True(result.isPlayComplete);
            Assert.True(result.isGetPast);
            var log = JSON.Parse(result.study_log);
            Assert.Equal(12, log.Count);
            for (int i = 0; i < log.Count; i++)
            {
                Assert.Equal(4 + i, log[i]["index"].AsInt);
                Assert.Equal((int)EPlaySingState.success, log[i]["result_type"].AsInt);
            }
        }

        [Fact]
        public void SingleToneWait_AScreenOfTheLastBeatAlone_WaitsForItsNote()
        {
            var module = Games.Fetch("Games/test_1014.json");
            module["mode"] = 1;
            module["data_singleToneWait"]["maxNumber"] = 11;   // 12 notes: the second screen holds the last one alone
            IGameResultData result = null;
            StartTest(module, r => result = r);
            var notes = new[] { 64, 67, 60, 62, 64, 67, 60, 62, 64, 67, 60, 62 };
            double t0 = Time.realtimeSinceStartup + 1.5;
            Assert.True(Frames.RunUntil(() =>
            {
                int k = (int)Math.Floor((Time.realtimeSinceStartup - t0) / 0.3);
                if (k >= 0)
                {
                    AudioProcess.FeedPitches(notes[Math.Min(k, notes.Length - 1)]);
                }
                return result != null;
            }));
            var log = JSON.Parse(result.study_log);
            Assert.Equal(12, log.Count);
            Assert.Equal(15, log[11]["index"].AsInt);
            Assert.Equal((int)EPlaySingState.success, log[11]["result_type"].AsInt);
        }

        [Fact]
        public void SingleToneWait_NothingPlayedFor30s_ShowsTheSkipButton_WhichEndsTheGame()
        {
            var module = Games.Fetch("Games/test_1014.json");
            module["mode"] = 1;
            IGameResultData result = null;
            StartTest(module, r => result = r);
            var skip = Games.Find(PartIGameBtn.GetPartIGameBtn().rootRt, "m_skipBtn").GetComponent<Button>();
            RunFor(29);
            Assert.False(skip.gameObject.activeSelf);
            RunFor(2);
            Assert.True(skip.gameObject.activeSelf);
            skip.onClick.Invoke();
            Assert.True(Frames.RunUntil(() => result != null));
            Assert.False(result.isGetPast);
        }

        [Fact]
        public void StavePractice_PlaysTheTabToItsEnd_AndUploadsTheScoreOfFedNotes()
        {
            var module = Games.Fetch("Games/test_1014.json");
            module["mode"] = (int)EGRhythm1014_Mode.stavePractice;
            OpenCourse(module);
            PlayAlong(() => (CCStaveLayer1014._instance == null ? -1 : CCStaveLayer1014._instance.curPlayTime, 0), Uploaded,
                new[] { 0, 0, 0, 0, 64, 67, 60, 62, 64, 67, 60, 62, 64, 61, 61, 61 });
            var data = JSON.Parse(IGPlayer.serverReturnData)["data"];
            Assert.Equal("75", (string)data["score"]);   // judgeRhythm.CalcScore, as in the rhythm view
            Assert.Equal("1", (string)data["completed"]);
        }

        [Fact]
        public void StavePractice_WithNoErrorReturn_ASpeedSegmentRestartsTheTab_WhichPlaysToItsEnd()
        {
            var module = Games.Fetch("Games/test_1014.json");
            module["mode"] = (int)EGRhythm1014_Mode.stavePractice;   // error_back_type 2 as the lesson has it: no check ranges
            OpenCourse(module);
            Assert.True(Frames.RunUntil(() => CCStaveLayer1014._instance != null && CCStaveLayer1014._instance.curPlayTime > 1));
            Games.Find(PartIGameBtn.GetPartIGameBtn().rootRt, "m_segement_speed").Find("1").GetComponent<Toggle>().isOn = true;   // 0.8X
            Assert.True(Frames.RunUntil(() => CCStaveLayer1014._instance.curPlayTime < 1));
            Assert.True(Frames.RunUntil(Uploaded, 30));
        }

        [Fact]
        public void MusicNotation_PlaysTheStaffToItsEnd_AndUploadsTheShareOfHeardBeats()
        {
            var module = Games.Fetch("Games/test_1014.json");
            module["mode"] = (int)EGRhythm1014_Mode.musicNotation;
            module["data_rhythmPlay"]["error_back_type"] = 1;   // its count-in reads the low-speed data an error-return type makes
            OpenCourse(module);
            PlayAlong(ScoreClock(() => Object.FindObjectOfType<MultiScore.MultiScoreLayer>()?.IsRun == 1), Uploaded,
                new[] { 64, 67, 60, 62, 64, 67, 60, 62, 64, 61, 61, 61 });   // no count-in measure here
            var data = JSON.Parse(IGPlayer.serverReturnData)["data"];
            Assert.Equal("75", (string)data["score"]);   // 9 of 12 beats heard
            Assert.Equal("1", (string)data["completed"]);
        }

        [Fact]
        public void MusicNotation_WithNoErrorReturn_CountsInAndPlaysToItsEnd()
        {
            var module = Games.Fetch("Games/test_1014.json");
            module["mode"] = (int)EGRhythm1014_Mode.musicNotation;   // error_back_type 2 as the lesson has it: no low-speed data
            OpenCourse(module);
            PlayAlong(ScoreClock(() => Object.FindObjectOfType<MultiScore.MultiScoreLayer>()?.IsRun == 1), Uploaded,
                new[] { 64, 67, 60, 62, 64, 67, 60, 62, 64, 67, 60, 62 });
            Assert.Equal("100", (string)JSON.Parse(IGPlayer.serverReturnData)["data"]["score"]);
        }

        [Fact]
        public void LowSpeed_SecondErrorReturnOffersSlowerSpeeds_AndTheMeasureReplaysAtTheChosenOne()
        {
            var module = Games.Fetch("Games/test_1014.json");
            module["mode"] = (int)EGRhythm1014_Mode.strokeRhythm;
            module["data_rhythmPlay"]["error_back_type"] = 1;
            OpenCourse(module);
            // measure 1 wrong twice (the first return goes on at 1X), then right at 0.6X
            var wrong = new[] { 0, 0, 0, 0, 61, 61, 61, 61 };
            var takes = new[] { wrong, wrong, new[] { 0, 0, 0, 0, 64, 67, 60, 62 } };
            var clock = RhythmClock(4, 1, 1, 0.6);
            PlayAlong(clock, () => LowSpeedView()?.gameObject.activeSelf == true, takes);
            var view = LowSpeedView();
            Assert.Equal("还不太熟悉，我们降低点速度练习一下！", Games.Find(view, "m_title1Text").GetComponent<Text>().text);
            var speeds = new List<string>();
            Button slowest = null;
            var box = Games.Find(view, "m_speedSelectBox");
            for (int i = 0; i < box.childCount; i++)
            {
                var btn = box.GetChild(i);
                if (btn.gameObject.activeSelf)
                {
                    speeds.Add(btn.Find("Text").GetComponent<Text>().text);
                    slowest = btn.Find("Text").GetComponent<Text>().text == "0.6X" ? btn.GetComponent<Button>() : slowest;
                }
            }
            Assert.Equal(new[] { "0.6X", "0.8X", "1X" }, speeds);
            slowest.onClick.Invoke();
            Games.Find(view, "m_comfirmBtn").GetComponent<Button>().onClick.Invoke();
            Assert.False(view.gameObject.activeSelf);
            // passed at 0.6X: the view offers a faster speed
            PlayAlong(clock, () => view.gameObject.activeSelf, takes);
            Assert.Equal("非常好，现在提升点速度练习一下吧！", Games.Find(view, "m_title1Text").GetComponent<Text>().text);
        }

        [Fact]
        public void VariableSpeed_TheScoreScrollsAtEachBeatsOwnTempo()
        {
            var module = Games.Fetch("Games/test_1014.json");
            module["mode"] = (int)EGRhythm1014_Mode.strokeRhythm;
            // a measure at 120, then one at 60 (its quarter beats last 1 s)
            module["bgt_ms_url"] = "";
            module["ms_data"] = "{\"tracks\":[{\"measures\":[{\"tempo\":120,\"beats\":[{\"notes\":[{\"string\":1,\"fret\":0}]},{\"notes\":[{\"string\":1,\"fret\":3}]},"
                + "{\"notes\":[{\"string\":2,\"fret\":1}]},{\"notes\":[{\"string\":2,\"fret\":3}]}]},"
                + "{\"tempo\":60,\"numerator\":2,\"beats\":[{\"notes\":[{\"string\":1,\"fret\":0}]},{\"notes\":[{\"string\":1,\"fret\":3}]}]}]}]}";
            OpenCourse(module);
            PlayAlong(RhythmClock(0), Uploaded, new[] { 0, 0, 0, 0, 64, 67, 60, 62, 64, 67 }, new[] { 0, 0.5, 1, 1.5, 2, 2.5, 3, 3.5, 4, 5 });
            Assert.Equal("100", (string)JSON.Parse(IGPlayer.serverReturnData)["data"]["score"]);
        }

        [Fact]
        public void VariableSpeed_WithTheCursorAtTheLeftEdge_TheScoreStillScrollsOnTheClock()
        {
            var module = Games.Fetch("Games/test_1014.json");
            module["mode"] = (int)EGRhythm1014_Mode.strokeRhythm;
            module["data_rhythmPlay"]["cursorOffsetScreenRatio"] = 0;   // no cursor offset
            OpenCourse(module);
            PlayAlong(RhythmClock(0), Uploaded, new[] { 0, 0, 0, 0, 64, 67, 60, 62, 64, 67, 60, 62, 64, 67, 60, 62 });
            Assert.Equal("100", (string)JSON.Parse(IGPlayer.serverReturnData)["data"]["score"]);
        }

        [Fact]
        public void KtvLyrics_TheMaskUncoversTheLineBeatByBeat_TwoMeasuresALine()
        {
            var module = Games.Fetch("Games/test_1014.json");
            module["mode"] = (int)EGRhythm1014_Mode.strokeRhythm;
            module["data_rhythmPlay"]["lyricsType"] = 0;   // KTV
            OpenCourse(module);
            var clock = RhythmClock(0);
            Frames.RunUntil(() => GRhythm1014_RhythmPlaySing._instance != null);
            var box = Games.Find(IGPlayer.Instance.m_rootRt, "m_lyricsBoxText").GetComponent<Text>();
            var mask = (RectTransform)box.transform.Find("m_mask");
            float line = box.GetTextStringLength("一闪一闪");
            float first = box.GetTextStringLength("一");
            Assert.True(line > 0);
            // the count-in and measure 1 share a line; half-way through beat 4 ("一") half of it is uncovered
            Assert.True(Frames.RunUntil(() => clock().Item1 >= 2.25));
            Assert.Equal("一闪一闪", box.text);
            Assert.InRange(mask.sizeDelta.x, line - first * 0.75f, line - first * 0.25f);
            // the line is sung to its end with measure 1
            Assert.True(Frames.RunUntil(() => clock().Item1 >= 3.92));
            Assert.InRange(mask.sizeDelta.x, 0, first * 0.25f);
            // measures 2 and 3 are the next line
            Assert.True(Frames.RunUntil(() => clock().Item1 >= 4.1));
            Assert.Equal("亮晶晶", box.text);
        }

        [Fact]
        public void VideoAnchors_PractiseTheirMeasureAtTheirVideoTime_ThenTheVideoGoesOnFromItsEndTime()
        {
            var module = Games.Fetch("Games/test_1014.json");
            module["mode"] = (int)EGRhythm1014_Mode.strokeRhythm;
            module["bgt_video_url"] = server.baseUrl + "/media/rhythm1014.mp4";   // 6 s
            module["data_rhythmPlay"]["is_play_bg_audio"] = true;   // the video plays as the backing
            module["data_rhythmPlay"]["error_back_type"] = 1;
            // at 1 s of video: practise measure 1 (the video from 1 s), then go on from 4 s
            module["data_rhythmPlay"]["duration_play_index"] = "[{\"video_duration\":1.0,\"index\":[1,1],\"need_practise\":1,\"video_practise_duration\":1.0,\"video_end_duration\":4.0}]";
            OpenCourse(module);
            Assert.True(Frames.RunUntil(() => RhythmView() != null));
            var video = Games.Find(RhythmView(), "m_videoPlayer").GetComponent<CSVideoPlayer>();
            var bottom = Games.Find(RhythmView(), "m_bottom");
            // the score waits for the video
            Assert.True(Frames.RunUntil(() => video.currTime() >= 0.8f));
            Assert.Equal(0, bottom.localPosition.x);
            // measure 1 practised (right notes): the video goes on from 4 s, the score moves on to measure 2
            PlayAtCursor(bottom, () => video.currTime() >= 3.9f, new[] { 0, 0, 0, 0, 64, 67, 60, 62 });
            Assert.InRange(video.currTime(), 4f, 4.1f);
            Assert.True(Frames.RunUntil(() => bottom.localPosition.x <= -384));   // after a 0.5 s move
            // the video's end ends the game
            Assert.True(Frames.RunUntil(Uploaded));
            Assert.Equal("1", (string)JSON.Parse(IGPlayer.serverReturnData)["data"]["completed"]);
        }

        [Fact]
        public void GameSwitch_TogglesTheRhythmViewAndTheStavePractice_WhichEachRunTheScore()
        {
            var module = Games.Fetch("Games/test_1014.json");
            module["mode"] = (int)EGRhythm1014_Mode.strokeRhythm;
            OpenCourse(module);
            Assert.True(Frames.RunUntil(() => GRhythm1014_RhythmPlaySing._instance != null && GRhythm1014_RhythmPlaySing._instance.IsPlaying()));
            var buttons = PartIGameBtn.GetPartIGameBtn().rootRt;
            var switchBtn = Games.Find(buttons, "m_gameSwitchBtn");
            // paused, the switch button offers the stave ("hexag" is the rhythm view's own icon)
            Games.Find(buttons, "m_pauseBtn").GetComponent<Button>().onClick.Invoke();
            Assert.True(switchBtn.gameObject.activeInHierarchy);
            Assert.True(switchBtn.Find("game").gameObject.activeSelf);
            switchBtn.GetComponent<Button>().onClick.Invoke();
            Assert.False(RhythmView().gameObject.activeSelf);
            Assert.True(Frames.RunUntil(() => CCStaveLayer1014._instance != null && CCStaveLayer1014._instance.curPlayTime > 1));
            // and back
            Games.Find(buttons, "m_pauseBtn").GetComponent<Button>().onClick.Invoke();
            Assert.True(switchBtn.Find("hexag").gameObject.activeSelf);
            switchBtn.GetComponent<Button>().onClick.Invoke();
            Assert.True(RhythmView().gameObject.activeSelf);
            PlayAlong(RhythmClock(0), Uploaded, new[] { 0, 0, 0, 0, 64, 67, 60, 62, 64, 67, 60, 62, 64, 67, 60, 62 });
            Assert.Equal("100", (string)JSON.Parse(IGPlayer.serverReturnData)["data"]["score"]);
        }

        [Fact]
        public void GameSwitch_SingleToneWait_ToTheStaveWait_WhichWaitsOnTheSameNotes()
        {
            var module = Games.Fetch("Games/test_1014.json");
            module["mode"] = (int)EGRhythm1014_Mode.singleToneWait;
            OpenCourse(module);
            var waitView = RhythmView("m_singleToneWaitPlaySing");
            Assert.True(Frames.RunUntil(() => waitView() != null && waitView().gameObject.activeInHierarchy));
            var buttons = PartIGameBtn.GetPartIGameBtn().rootRt;
            var switchBtn = Games.Find(buttons, "m_gameSwitchBtn");
            Games.Find(buttons, "m_pauseBtn").GetComponent<Button>().onClick.Invoke();
            Assert.True(switchBtn.Find("hexag").gameObject.activeSelf);
            switchBtn.GetComponent<Button>().onClick.Invoke();
            Assert.False(waitView().gameObject.activeSelf);
            Assert.True(RhythmView("m_singleToneWaitPlaySing_hexag6")().gameObject.activeSelf);
            var notes = new[] { 64, 67, 60, 62, 64, 67, 60, 62, 64, 67, 60, 62 };
            double t0 = Time.realtimeSinceStartup + 1.5;
            Assert.True(Frames.RunUntil(() =>
            {
                int k = (int)Math.Floor((Time.realtimeSinceStartup - t0) / 0.3);
                if (k >= 0 && k < notes.Length)
                {
                    AudioProcess.FeedPitches(notes[k]);
                }
                return Uploaded();
            }));
            Assert.Equal("1", (string)JSON.Parse(IGPlayer.serverReturnData)["data"]["completed"]);
        }

        [Fact]
        public void Scoring_LateNotesScore50Of60_AndAnErrorRateAtErrorBackRatioDoesNotPass()
        {
            var module = Games.Fetch("Games/test_1014.json");
            module["mode"] = (int)EGRhythm1014_Mode.strokeRhythm;
            module["data_rhythmPlay"]["error_back_ratio"] = 0.25;
            OpenCourse(module);
            // every note 120-300 ms late (the engine's "late"), the last three wrong
            PlayAlong(RhythmClock(0), Uploaded, new[] { new[] { 0, 0, 0, 0, 64, 67, 60, 62, 64, 67, 60, 62, 64, 61, 61, 61 } }, null, -0.12, 0.3);
            var data = JSON.Parse(IGPlayer.serverReturnData)["data"];
            Assert.Equal("62", (string)data["score"]);      // 9 x 50 of 12 x 60
            Assert.Equal("2", (string)data["completed"]);  // 3/12 is not under 0.25
        }

        [Fact]
        public void ErrorReturn_ChecksRangesOfErrorBackBarMeasures_AndReturnsToTheRangeStart()
        {
            var module = Games.Fetch("Games/test_1014.json");
            module["mode"] = (int)EGRhythm1014_Mode.strokeRhythm;
            module["data_rhythmPlay"]["error_back_type"] = 1;
            module["data_rhythmPlay"]["error_back_bar"] = 2;   // ranges: measures 0-1 and 2-3
            OpenCourse(module);
            // measure 2 wrong, measure 3 right: 4/8 at the end of measure 3, back to measure 2 (beat 8)
            PlayAlong(RhythmClock(8), Uploaded,
                new[] { 0, 0, 0, 0, 64, 67, 60, 62, 61, 61, 61, 61, 64, 67, 60, 62 },
                new[] { 0, 0, 0, 0, 64, 67, 60, 62, 64, 67, 60, 62, 64, 67, 60, 62 });
            Assert.Equal("95", (string)JSON.Parse(IGPlayer.serverReturnData)["data"]["score"]);
        }

        static Transform RhythmView()
        {
            return RhythmView("m_rhythmPlaySing")();
        }

        /// <summary>A mode view of the game, by its name in the prefab.</summary>
        static Func<Transform> RhythmView(string name)
        {
            return () =>
            {
                var game = IGPlayer.Instance == null ? null : Games.Find(IGPlayer.Instance.m_rootRt, "@.grhythm1014");
                return game == null ? null : game.Find(name);
            };
        }

        /// <summary>
        /// The player watching the rhythm view: beat k's pitch (0 = rest) sounds while its card is from 5 units
        /// before the cursor to 24 after (a quarter note is 48 units: -0.05 s to +0.25 s at tempo 120).
        /// </summary>
        static void PlayAtCursor(Transform bottom, Func<bool> done, int[] pitches)
        {
            Assert.True(Frames.RunUntil(() =>
            {
                float x = -bottom.localPosition.x;
                int k = (int)Math.Floor((x + 5) / 48);
                if (k >= 0 && k < pitches.Length && x - k * 48 <= 24 && pitches[k] > 0)
                {
                    AudioProcess.FeedPitches(pitches[k]);
                }
                return done();
            }, 30));
        }

        static Transform LowSpeedView()
        {
            return IGPlayer.Instance == null ? null : Games.Find(IGPlayer.Instance.m_rootRt, "GRhythmLowSpeed");
        }

        /// <summary>
        /// The player at the microphone, on the score's clock (seconds into the score, below 0 before it scrolls;
        /// and which take, counting the times it started scrolling): beat k's pitch of that take (0 = rest)
        /// sounds from 50 ms before the beat (k x 0.5 s at tempo 120) to 250 ms after (or from -lead to +hold).
        /// </summary>
        static void PlayAlong(Func<(double time, int take)> clock, Func<bool> done, params int[][] takes)
        {
            PlayAlong(clock, done, takes, null);
        }

        /// <summary>As above, for one take with beat k starting at starts[k] seconds.</summary>
        static void PlayAlong(Func<(double time, int take)> clock, Func<bool> done, int[] pitches, double[] starts)
        {
            PlayAlong(clock, done, new[] { pitches }, starts);
        }

        static void PlayAlong(Func<(double time, int take)> clock, Func<bool> done, int[][] takes, double[] starts, double lead = 0.05, double hold = 0.25)
        {
            Assert.True(Frames.RunUntil(() =>
            {
                var (t, take) = clock();
                int[] pitches = takes[Math.Clamp(take, 0, takes.Length - 1)];
                int k = (int)Math.Floor((t + lead) / 0.5);
                if (starts != null)
                {
                    k = Array.FindLastIndex(starts, start => start <= t + lead);
                }
                double start = starts != null && k >= 0 ? starts[k] : k * 0.5;
                if (t >= -lead && k >= 0 && k < pitches.Length && t - start <= hold && pitches[k] > 0)
                {
                    AudioProcess.FeedPitches(pitches[k]);
                }
                return done();
            }, 30));
        }

        /// <summary>
        /// The rhythm view's clock: it starts when the score scrolls (after the count-in) and, after an error
        /// return, goes on from resumeBeat.
        /// </summary>
        static Func<(double, int)> RhythmClock(int resumeBeat, params double[] speeds)
        {
            return ScoreClock(() => GRhythm1014_RhythmPlaySing._instance != null && GRhythm1014_RhythmPlaySing._instance.IsPlaying(), resumeBeat, speeds);
        }

        /// <summary>
        /// A score clock that runs while scrolling() holds, from 0, and from resumeBeat when it starts again; take i
        /// runs at speeds[i] (1 when not given).
        /// </summary>
        static Func<(double, int)> ScoreClock(Func<bool> scrolling, int resumeBeat = 0, params double[] speeds)
        {
            double t0 = 0;
            bool playing = false;
            int starts = 0;
            return () =>
            {
                double t = Time.realtimeSinceStartup;
                bool now = scrolling();
                if (now && !playing)
                {
                    t0 = t;
                    starts++;
                }
                playing = now;
                int take = starts - 1;
                double speed = take >= 0 && take < speeds.Length ? speeds[take] : 1;
                return (playing ? (take == 0 ? 0 : resumeBeat * 0.5) + (t - t0) * speed : -1, take);
            };
        }

        static bool Uploaded()
        {
            return IGPlayer.serverReturnData != null;
        }

        /// <summary>Runs frames for this many seconds on the frame clock.</summary>
        static void RunFor(double seconds)
        {
            double end = Time.realtimeSinceStartup + seconds;
            Assert.True(Frames.RunUntil(() => Time.realtimeSinceStartup >= end, 60));
        }

        /// <summary>As MusicInteract_test starts 1014: the recognition session first, freed at the end.</summary>
        static void StartTest(JSONNode module, Action<IGameResultData> onEnd)
        {
            AudioLib.initAudioProcess();
            Games.CreateIGame(1014, module, r =>
            {
                AudioLib.freeAudioProcess();
                onEnd(r);
            });
        }

        /// <summary>The course player over a one-module course of this module, as OpenIVPlayer opens it.</summary>
        static void OpenCourse(JSONNode module)
        {
            var course = JSON.Parse("{\"data\":{\"id\":\"L1014\",\"course_id\":\"C1014\",\"interact_type\":1001,\"modules\":[]}}");
            course["data"]["modules"].Add(module);
            new IGPlayer().OpenObj("jsonNode", course, "onBackEvent", null);
        }
    }
}
