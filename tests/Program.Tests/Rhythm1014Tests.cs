using System;
using System.Collections.Generic;
using CourseServer;
using CSimpleJSON;
using com.jaltavex.Audio;
using U3dHotfix.IGames;
using U3dHotfix.IGames.GRhythm1014;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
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
            Art1014.Arrange();
            var module = Games.Fetch("Games/test_1014.json");
            OpenCourse(module, null);
            // the count-in measure, then 9 right notes and 3 wrong ones (C# where E, G, C are due)
            PlayAlong(new[] { 0, 0, 0, 0, 64, 67, 60, 62, 64, 67, 60, 62, 64, 61, 61, 61 }, () => IGPlayer.serverReturnData != null, 20);
            var data = JSON.Parse(IGPlayer.serverReturnData)["data"];
            Assert.Equal("75", (string)data["score"]);   // 9 x 60 of 12 x 60, no error return
            Assert.Equal("1", (string)data["completed"]); // error rate 3/12 under error_back_ratio 0.4
        }

        [Fact]
        public void RhythmPlaySing_ErrorRatioPastErrorBackRatio_ReturnsToTheMeasure_AndCostsFive()
        {
            Art1014.Arrange();
            var module = Games.Fetch("Games/test_1014.json");
            module["data_rhythmPlay"]["error_back_type"] = 1;   // fixed ranges of error_back_bar (1) measure
            OpenCourse(module, null);
            // measure 1 all wrong: back to its first beat (4) after a count-in, then every note right
            PlayAlong(new[] { 0, 0, 0, 0, 61, 61, 61, 61, 64, 67, 60, 62, 64, 67, 60, 62 }, () => IGPlayer.serverReturnData != null, 30,
                4, new[] { 0, 0, 0, 0, 64, 67, 60, 62, 64, 67, 60, 62, 64, 67, 60, 62 });
            var data = JSON.Parse(IGPlayer.serverReturnData)["data"];
            Assert.Equal("95", (string)data["score"]);   // 12 right, less 5 for the one error return
            Assert.Equal("1", (string)data["completed"]);
        }

        [Fact]
        public void SingleToneWait_AdvancesCardByCardOnTheRightNote()
        {
            Art1014.Arrange();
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
        public void SingleToneWait_NothingPlayedFor30s_ShowsTheSkipButton_WhichEndsTheGame()
        {
            Art1014.Arrange();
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

        /// <summary>
        /// The player at the microphone: from when the score starts scrolling, beat k's pitch (0 = rest) sounds
        /// from 50 ms before its time (k x 0.5 s at tempo 120) to 250 ms after. When the score scrolls again
        /// after a stop (an error return), it goes on from beat resumeBeat with the replay pitches.
        /// </summary>
        static void PlayAlong(int[] pitches, Func<bool> done, double seconds, int resumeBeat = 0, int[] replay = null)
        {
            double t0 = -1;
            bool playing = false;
            int starts = 0;
            Frames.RunUntil(() =>
            {
                double t = Time.realtimeSinceStartup;
                bool now = GRhythm1014_RhythmPlaySing._instance != null && GRhythm1014_RhythmPlaySing._instance.IsPlaying();
                if (now && !playing)
                {
                    t0 = starts++ == 0 ? t : t - resumeBeat * 0.5;
                    pitches = starts > 1 ? replay : pitches;
                }
                playing = now;
                if (t0 >= 0 && playing)
                {
                    int k = (int)Math.Floor((t - t0 + 0.05) / 0.5);
                    if (k < pitches.Length && t - t0 - k * 0.5 <= 0.25 && pitches[k] > 0)
                    {
                        AudioProcess.FeedPitches(pitches[k]);
                    }
                }
                return done();
            }, seconds);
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
        static void OpenCourse(JSONNode module, Action<bool, string> onBack)
        {
            var course = JSON.Parse("{\"data\":{\"id\":\"L1014\",\"course_id\":\"C1014\",\"interact_type\":1001,\"modules\":[]}}");
            course["data"]["modules"].Add(module);
            new IGPlayer().OpenObj("jsonNode", course, "onBackEvent", onBack);
        }
    }

    /// <summary>
    /// The parts of the 1014 prefab art its code reads by position or by sprite (the art is not
    /// shipped; the rest of the prefab is the engine's blank placeholder).
    /// </summary>
    static class Art1014
    {
        public static void Arrange()
        {
            var root = Resources.Load<GameObject>("musicinteract/games/grhythm1014_scorerhythm/grhythm1014_scorerhythm").transform;
            var tex = new Texture2D(10, 10);
            foreach (var name in new[] { "tileSprite", "slideSprite", "hammerOnOrPullOff1Sprite", "hammerOnOrPullOff2Sprite", "bend_1", "bend_2", "bend_3", "bend_4", "bend_5" })
            {
                root.Find("sprite/" + name).gameObject.AddComponent<SpriteRenderer>().sprite = Sprite.Create(tex, new Rect(0, 0, 10, 10), Vector2.zero);
            }
            root.Find("m_rhythmPlaySing/m_testView/audioFlow/type0");
            root.Find("m_rhythmPlaySing/m_testView/audioFlow/type1");
            root.Find("m_rhythmPlaySing/m_testView/m_metronomeBtn/Text");
        }
    }
}
