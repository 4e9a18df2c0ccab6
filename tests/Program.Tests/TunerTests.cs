using System;
using System.Linq;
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
