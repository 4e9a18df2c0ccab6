using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Utils;
using com.jaltavex.Audio;
using CourseServer;
using U3dHotfix.IGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The tuner (TunerScene1004 / TunerLand1004): game 1004 in the course player, and the tuner the
    /// branch timeline creates. The microphone is the AudioProcess stand-in, fed tuner frequencies.
    /// </summary>
    public class TunerTests : IDisposable
    {
        readonly CourseServerHost server;

        public TunerTests()
        {
            server = Games.Start();
        }

        public void Dispose()
        {
            server.Dispose();
        }

        [Fact]
        public void CoursePlayer_Tuner1004_TunesEachString_ThenEndsComplete()
        {
            bool? complete = null;
            IGPlayer.OpenIVPlayer("IGPlayer/IVPlayer_tuner.json", (c, reply) => complete = c);
            Assert.True(Frames.RunUntil(() => UnityEngine.Object.FindObjectOfType<TunerLand1004>() != null));
            var tuner = UnityEngine.Object.FindObjectOfType<TunerLand1004>();
            var model = Games.Find(tuner.transform, "GuitarLandModel");
            int[] midi = { 64, 59, 55, 50, 45, 40 };

            // Far off the highlighted (6th) string: the needle says too high, then too low.
            var pitchText = Games.Find(tuner.transform, "pitchText").GetComponent<Text>();
            Assert.True(Tuner.Play(() => Tuner.Feed(82.4f + 8f, pitchText, "高啦！"), 3));
            Assert.True(Tuner.Play(() => Tuner.Feed(82.4f - 8f, pitchText, "低啦！"), 3));
            Assert.Equal(5, Enumerable.Range(0, 6).Single(i => Tuner.Mark(model, i, "check")));
            Assert.DoesNotContain(Enumerable.Range(0, 6), i => Tuner.Mark(model, i, "select"));

            // The player plays the string the tuner highlights, 0.3 Hz sharp, until each is marked tuned.
            Assert.True(Tuner.Play(() =>
            {
                var current = Enumerable.Range(0, 6).FirstOrDefault(i => Tuner.Mark(model, i, "check"));
                AudioProcess.FeedTunerFrequency(PitchUtil.getFreNew(midi[current]) + 0.3f, 1f);
                return Enumerable.Range(0, 6).All(i => Tuner.Mark(model, i, "select"));
            }, 40));

            // All tuned: the game listens for the open strings together, then ends complete (the course
            // player reports after the server's answer).
            Assert.True(Frames.RunUntil(() =>
            {
                AudioProcess.FeedPitches(midi);
                return complete != null;
            }));
            Assert.True(complete);
        }

        /// <summary>The single-exercise player gives no end on all strings tuned; its skip button ends the step complete, not passed.</summary>
        [Fact]
        public void Player1002_Tuner1004_SkipButton_EndsNotPassed()
        {
            IGameResultData result = null;
            Games.CreateIGame(1004, Games.Fetch("Games/test_1004.json"), r => result = r);
            Assert.True(Frames.RunUntil(() => UnityEngine.Object.FindObjectOfType<TunerLand1004>() != null));
            var skip = Games.Find(UnityEngine.Object.FindObjectOfType<TunerLand1004>().transform, "m_skipBtn");
            Assert.True(skip.gameObject.activeSelf);
            skip.GetComponent<Button>().onClick.Invoke();
            Assert.True(Frames.RunUntil(() => result != null));
            Assert.True(result.isPlayComplete);
            Assert.False(result.isGetPast);
        }

        [Fact]
        public void BranchTimeline_CreatesTuner_TunedStrings_ReachSuccessCallback()
        {
            var land = Tuner.Timeline();
            Assert.IsType<TunerLand1004>(land);
            int[] midi = { 64, 59, 55, 50, 45, 40 };
            var heard = new List<float>();
            bool success = false;
            land.registerTunerDataCallback((res, fre) => heard.Add(fre));
            land.setSuccessCallback(() => success = true);
            Tuner.Show(land, "Standard(E A D G B E)", "E,B,G,D,A,E", midi);
            Assert.True(land.isShowing());

            // The player plays the strings in turn, each 0.3 Hz sharp until the tuner marks it tuned.
            var model = Games.Find(land.transform, "GuitarLandModel");
            foreach (int i in new[] { 5, 4, 3, 2, 1, 0 })
            {
                Assert.True(Tuner.Play(() =>
                {
                    AudioProcess.FeedTunerFrequency(PitchUtil.getFreNew(midi[i]) + 0.3f, 1f);
                    return Tuner.Mark(model, i, "select");
                }, 5), "string " + (i + 1));
            }
            Assert.True(success);
            Assert.Contains(heard, f => Math.Abs(f - (PitchUtil.getFreNew(40) + 0.3f)) < 0.01f);
        }

        /// <summary>A reading counts only when 3 of the last 4 lie within 1 Hz of their median; it is their mean.</summary>
        [Fact]
        public void Filter_NeedsThreeOfFourReadingsAgreeing()
        {
            var land = Tuner.Timeline();
            var heard = new List<float>();
            land.registerTunerDataCallback((res, fre) => heard.Add(fre));
            Tuner.Show(land, "Standard(E A D G B E)", "E,B,G,D,A,E", new[] { 64, 59, 55, 50, 45, 40 });

            float[] wavering = { 110f, 112f, 114f, 116f };
            for (int i = 0; i < 40; i++)
            {
                AudioProcess.FeedTunerFrequency(wavering[i % 4], 1f);
            }
            Assert.Empty(heard);

            float[] oneStray = { 110.2f, 110.5f, 300f, 110.8f };
            for (int i = 0; i < 4; i++)
            {
                AudioProcess.FeedTunerFrequency(oneStray[i], 1f);
            }
            Assert.Equal(110.5f, Assert.Single(heard), 3);
        }

        /// <summary>A special tuning from the lesson (PitchUtil.initSpecialTuner) moves the strings' targets and names; the player picks the string.</summary>
        [Fact]
        public void DroppedD_SixthStringTunesToD()
        {
            var land = Tuner.Timeline();
            Tuner.Show(land, "Dropped D(D A D G B E)", "E,B,G,D,A,D", new[] { 64, 59, 55, 50, 45, 38 });
            var model = Games.Find(land.transform, "GuitarLandModel");
            var sixth = Games.Find(model, "StringName6");
            Assert.Equal("D", sixth.Find("name").GetComponent<Text>().text);
            sixth.GetComponent<Button>().onClick.Invoke();

            Assert.False(Tuner.Play(() => { AudioProcess.FeedTunerFrequency(PitchUtil.getFreNew(40), 1f); return Tuner.Mark(model, 5, "select"); }, 4));
            Assert.True(Tuner.Play(() => { AudioProcess.FeedTunerFrequency(PitchUtil.getFreNew(38), 1f); return Tuner.Mark(model, 5, "select"); }, 4));
        }
    }

    static class Tuner
    {
        /// <summary>Runs frames (frame-clock seconds), calling step once per frame until it answers true.</summary>
        public static bool Play(Func<bool> step, float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end)
            {
                if (step())
                {
                    return true;
                }
                EngineLoop.RunFrame();
            }
            return false;
        }

        /// <summary>
        /// A timeline tuner from BITBranchTimelineLayer.onCreateTunerEvent, set as the host sets it (it calls every
        /// [RuntimeInitializeOnLoadMethod] of the program before the first scene), with the audio engine started.
        /// </summary>
        public static ITunerLand Timeline()
        {
            foreach (var m in typeof(GameTypeList).Assembly.GetTypes()
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(m => m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() != null))
            {
                m.Invoke(null, null);
            }
            AudioLib.initAudioProcess();
            return BITBranchTimelineLayer.onCreateTunerEvent();
        }

        /// <summary>Shows the tuner on the timeline for a guitar tuning, listening at once.</summary>
        public static void Show(ITunerLand land, string name, string keys, int[] values)
        {
            var info = new BIT.TunerInfo { name = name, keys = keys.Split(','), values = values };
            var data = new BIT.TunerData { type = (int)BIT.InstrumentType.guitar, tunerInfo = info };
            land.Show(new GameObject("timeline"), new BIT.BITResource { id = 1, data = data }, BIT.BITShowMode.NoDelay);
        }

        /// <summary>Feeds one reading; true once the needle's text shows.</summary>
        public static bool Feed(float fre, Text text, string shows)
        {
            AudioProcess.FeedTunerFrequency(fre, 1f);
            return text.text == shows && text.gameObject.activeInHierarchy;
        }

        /// <summary>Whether string index i (0 = 1st string) shows the given mark ("check": the one to tune; "select": tuned).</summary>
        public static bool Mark(Transform model, int i, string mark)
        {
            var button = Games.Find(model, "StringName" + (i + 1));
            var child = button == null ? null : button.Find(mark);
            return child != null && child.gameObject.activeSelf;
        }
    }
}
