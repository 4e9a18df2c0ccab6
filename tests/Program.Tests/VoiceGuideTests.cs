/*
 * Drives the voice guide and the count-down through simulated engine frames and checks when each
 * event and caption arrives. InitGuide writes three short WAV clips where the rule's urls resolve,
 * copies the pause clips and writes the caption table. It then loads the rule with callbacks that
 * stamp every event and every active caption with Time.time. Each test starts the guide, runs
 * frames until the expected events are in, then runs 30 more frames so any late or repeated
 * arrival would show up in the lists. AssertWholeGroup holds the order and timing of one full
 * pass, offset by the time the guide was started.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AITTS;
using com.jaltavex.Midi;
using U3dComm;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using EventType = VoiceGuideManager.VoiceGuideEventType;

namespace Program.Tests
{
    /// <summary>
    /// The voice guide speaks a rule through AITTSPlayer on the native engine's track clock; the count-down beats.
    /// </summary>
    public class VoiceGuideTests
    {
        // A rule as the games pass it: clip urls (downloaded to CUrlPathUtil.URLToPath) and events at clip indexes.
        const string Rule = "[{\"mp3_list\":[\"http://cdn.example/voice/a.wav\",\"http://cdn.example/voice/b.wav\",\"http://cdn.example/voice/c.wav\"],"
            + "\"event\":[{\"index\":0,\"type\":\"highlight_chord\",\"data\":{\"chord\":\"C\"}},"
            + "{\"index\":1,\"type\":\"wait\",\"wait_time\":0.5},"
            + "{\"index\":1,\"type\":\"move_measure\",\"data\":{\"measure\":2}}]}]";

        /// <summary>
        /// Filled by the InitData callback and cleared on every InitGuide, so a reload drops
        /// anything recorded before it.
        /// </summary>
        readonly List<(EventType type, float time)> events = new List<(EventType, float)>();
        readonly List<(string caption, float time)> captions = new List<(string, float)>();

        public VoiceGuideTests()
        {
            // xUnit builds a new instance for each test, so each test boots the frame loop afresh;
            // the first test's offset of 0 relies on the clock starting there.
            Frames.Boot();
        }

        static void WriteWav(string path, float seconds)
        {
            // 8000 one-byte samples per second, so 0.3 s gives 2400 data bytes.
            int n = (int)(8000 * seconds);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var w = new BinaryWriter(File.Create(path)))
            {
                // A 44-byte header: the RIFF size counts the 36 header bytes after it plus the
                // data, and the fmt chunk declares PCM, mono, 8000 Hz, 8000 bytes per second,
                // 1-byte blocks and 8 bits.
                w.Write("RIFF".ToCharArray()); w.Write(36 + n); w.Write("WAVEfmt ".ToCharArray());
                w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
                // The samples are all zero bytes; the clip's length comes from n alone.
                w.Write("data".ToCharArray()); w.Write(n); w.Write(new byte[n]);
            }
        }

        /// <summary>
        /// The clips (0.3, 0.2, 0.3 s), their texts (the first ends in "。", a 0.4 s pause; the second in "，", 0.2 s),
        /// the shipped pause clips, and a fresh guide whose events and captions are timed.
        /// </summary>
        void InitGuide()
        {
            WriteWav(CUrlPathUtil.URLToPath("http://cdn.example/voice/a.wav"), 0.3f);
            WriteWav(CUrlPathUtil.URLToPath("http://cdn.example/voice/b.wav"), 0.2f);
            WriteWav(CUrlPathUtil.URLToPath("http://cdn.example/voice/c.wav"), 0.3f);
            var root = AppContext.BaseDirectory;
            // Walks up from the test output folder to the folder holding Program.csproj, under
            // which the shipped pause clips are found.
            while (!File.Exists(Path.Combine(root, "Program.csproj")))
            {
                root = Path.GetDirectoryName(root.TrimEnd('/', '\\'));
            }
            var mp3Dir = Application.streamingAssetsPath + "/mp3";
            Directory.CreateDirectory(mp3Dir);
            foreach (var wav in Directory.GetFiles(Path.Combine(root, "003_U3dHotfix/res/StreamingAssets/mp3"), "empty*.wav"))
            {
                // Overwrite is on because some tests run InitGuide more than once.
                File.Copy(wav, Path.Combine(mp3Dir, Path.GetFileName(wav)), true);
            }
            // Keys match the clip file names; for a, the caption the tests expect is the part
            // after the bar.
            File.WriteAllText(Application.streamingAssetsPath + "/" + AITLocalizationConfig.fileName, "a=第一句。|第一句\nb=第二句，\nc=第三句\n");

            events.Clear();
            captions.Clear();
            // Each event is logged with the frame time it arrives at, which AssertWholeGroup
            // compares against the clip timeline.
            VoiceGuideManager.InitData(Rule, e => events.Add((e.eventType, Time.time)));
            AITTSPlayer.Instance.onCaptionCallback = (isActive, caption) =>
            {
                // Only captions being shown are kept, so hide calls do not pad the list.
                if (isActive)
                {
                    captions.Add((caption, Time.time));
                }
            };
        }

        static void AssertAt(float expected, float time)
        {
            // the end of a clip reaches the guide on the next frames
            Assert.InRange(time, expected - 0.001f, expected + 0.15f);
        }

        void AssertWholeGroup(float start)
        {
            // captions[0] is a, shown at the start; b and c follow at the times checked below.
            Assert.Equal(new[] { "第一句", "第二句，", "第三句" }, captions.ConvertAll(c => c.caption));
            Assert.Equal(new[] { EventType.Highlight_Chord, EventType.Move_Measure, EventType.EndGroup }, events.ConvertAll(e => e.type));
            // a + 0.4 s pause; b + 0.2 s pause, then the 0.5 s wait; c
            AssertAt(start + 0.7f, events[0].time);
            // The index-0 event and b's caption arrive together once a and its pause have
            // finished.
            AssertAt(start + 0.7f, captions[1].time);
            // b and its pause end at 1.1 s, and the 0.5 s wait from the second event gives 1.6 s;
            // move_measure and c's caption both come there.
            AssertAt(start + 1.6f, events[1].time);
            AssertAt(start + 1.6f, captions[2].time);
            // c's 0.3 s ends the group at 1.9 s, which raises EndGroup.
            AssertAt(start + 1.9f, events[2].time);
        }

        [Fact]
        public void Start_SpeaksTheClipsInOrderWithTheirPauses_AndRaisesTheEventsAtTheirClips()
        {
            InitGuide();
            VoiceGuideManager.Start();
            Assert.True(VoiceGuideManager.IsPlaying());

            Assert.True(Frames.RunUntil(() => events.Count == 3));
            // These extra frames let any stray event land before the lists are checked.
            EngineLoop.RunFrames(30);

            AssertWholeGroup(0f);
            Assert.False(VoiceGuideManager.IsPlaying());
            Assert.Equal(1, VoiceGuideManager.GetCurrentIndex());
            Assert.True(VoiceGuideManager.Instance.isGroupSpeakEnd);
        }

        [Fact]
        public void StoppedAsAClipEnds_TheStoppedClipsEndDoesNotReachTheRestartedGuide()
        {
            InitGuide();
            VoiceGuideManager.Play();
            // the first group (0.7 s) has just ended on the engine; its end reaches the player next frame
            Frames.RunUntil(() => Time.time >= 0.7f);
            // Stop, a full InitGuide, then Play. If the old clip's end leaked through, events
            // would come early or twice, and AssertWholeGroup(restart) would fail.
            VoiceGuideManager.Stop();
            InitGuide();
            // Offsets are measured from the restart, not from zero.
            float restart = Time.time;
            VoiceGuideManager.Play();

            Assert.True(Frames.RunUntil(() => events.Count == 3));
            EngineLoop.RunFrames(30);

            AssertWholeGroup(restart);
        }

        [Fact]
        public void ReloadedDuringAWait_TheOldWaitDoesNotReachTheNewGuide()
        {
            InitGuide();
            VoiceGuideManager.Start();
            // b and its pause end at 1.1 s; the wait runs until 1.6 s
            Frames.RunUntil(() => Time.time >= 1.3f);
            // Reloads without Stop while the 0.5 s wait is pending; a stale wait would fire
            // move_measure before restart + 1.6 s or add a fourth event.
            InitGuide();
            float restart = Time.time;
            VoiceGuideManager.Start();

            Assert.True(Frames.RunUntil(() => events.Count == 3));
            EngineLoop.RunFrames(30);

            AssertWholeGroup(restart);
        }

        [Fact]
        public void ARuleWhoseItemHasNoEvents_LoadsAndSpeaks()
        {
            InitGuide();
            // One clip and an empty event list replace the rule InitGuide loaded.
            VoiceGuideManager.InitData("[{\"mp3_list\":[\"http://cdn.example/voice/a.wav\"],\"event\":[]}]", e => events.Add((e.eventType, Time.time)));
            VoiceGuideManager.Start();

            Assert.True(Frames.RunUntil(() => events.Count == 2));
            // With no events, the test expects a DoNothing event for the clip before the group
            // end.
            Assert.Equal(new[] { EventType.DoNothing, EventType.EndGroup }, events.ConvertAll(e => e.type));
            Assert.Equal(new[] { "第一句" }, captions.ConvertAll(c => c.caption));
        }

        [Fact]
        public void CountDown_BeatsFourTimesAtTheTempo_ThenHidesAndCallsDone()
        {
            // A count-down on its own object with its own Text; no voice guide is involved.
            var util = new GameObject("countDown").AddComponent<AICountDownUtil>();
            util.countDownText = new GameObject("countDownText").AddComponent<Text>();
            var beats = new List<(int count, float tempoTime, float time, string text)>();
            int done = 0;
            float doneAt = 0;

            // At 120 the beat is 60 / 120 = 0.5 s, matching tempoTime below: beats at 0, 0.5, 1.0
            // and 1.5 s, and done at 2.0 s.
            util.Begin(120, 4, 4, () => { done++; doneAt = Time.time; }, (count, tempoTime) => beats.Add((count, tempoTime, Time.time, util.countDownText.text)));
            Assert.True(util.IsCounting);
            Assert.True(Frames.RunUntil(() => done > 0));
            EngineLoop.RunFrames(30);

            Assert.Equal(new[] { 4, 3, 2, 1 }, beats.ConvertAll(b => b.count));
            Assert.Equal(new[] { "4", "3", "2", "1" }, beats.ConvertAll(b => b.text));
            for (int i = 0; i < 4; i++)
            {
                Assert.Equal(0.5f, beats[i].tempoTime);
                AssertAt(0.5f * i, beats[i].time);
            }
            // The first beat's note differs from the other three.
            Assert.Equal(new List<int> { 76, 73, 73, 73 }, MidiToolbox.playedNotes);
            Assert.Equal(1, done);
            AssertAt(2f, doneAt);
            Assert.False(util.IsCounting);
            Assert.False(util.gameObject.activeSelf);
            // Hiding keeps the last text shown.
            Assert.Equal("1", util.countDownText.text);
        }
    }
}
