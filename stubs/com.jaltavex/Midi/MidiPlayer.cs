// Stand-in for the maker's native score player (com.jaltavex.Midi.MidiPlayer): no sound; it plays a BGTParse render (by its handle) on
// the frame clock at the set speed, keeps which tracks are on (track index trackNum is the metronome) and stops at the end of the score,
// calling the playing callback each frame and the end callback once. A class with static members (not a static class) so that
// com.immusician.Midi.MidiPlayer can name it too.
using System;
using System.Collections.Generic;
using com.jaltavex.BGT;
using com.jaltavex.BGT.structs;
using UnityEngine;

namespace com.jaltavex.Midi
{
    public abstract class MidiPlayer
    {
        private static bool s_hasRender;
        private static MusicScoreRender s_render;
        private static Action<float> s_playingCallback;
        private static Action s_playEndCallback;
        private static bool s_playing;
        private static double s_time;
        private static double s_lastTick;
        private static float s_speed = 1f;
        private static readonly HashSet<int> s_offTracks = new HashSet<int>();
        private static readonly Dictionary<int, int> s_trackInstruments = new Dictionary<int, int>();
        private static int s_epoch = -1;
        private static bool s_tickHooked;

        public static void createWithMSRender(IntPtr msRender, string sf2Path, Action<float> playingCallback = null, Action playEndCallback = null)
        {
            Prepare();
            s_playing = false;
            s_time = 0;
            s_offTracks.Clear();
            s_trackInstruments.Clear();
            s_hasRender = BGTParse.TryGetRender(msRender, out s_render);
            s_playingCallback = playingCallback;
            s_playEndCallback = playEndCallback;
            if (!s_hasRender)
            {
                Debug.LogError("MidiPlayer createWithMSRender: no render " + msRender);
                return;
            }
            Debug.Log("MidiPlayer created: " + s_render.trackNum + " tracks, " + s_render.totalTime.ToString("0.###") + " s, soundfont " + sf2Path);
        }

        // Plays on from where it stopped.
        public static void start()
        {
            Prepare();
            Play(s_time);
        }

        public static void startAtTime(float time)
        {
            Prepare();
            Play(time);
        }

        public static void stop()
        {
            Prepare();
            if (s_playing)
            {
                Debug.Log("MidiPlayer stop at " + s_time.ToString("0.###") + " s");
            }
            s_playing = false;
        }

        public static void free()
        {
            Prepare();
            s_playing = false;
            s_hasRender = false;
            s_render = default(MusicScoreRender);
            s_time = 0;
            s_playingCallback = null;
            s_playEndCallback = null;
        }

        public static void setSpeed(float speed)
        {
            Prepare();
            s_speed = speed;
        }

        // startTime >= 0 also restarts playing there; -1 only switches the track.
        public static void turnOnTrack(int track, float startTime = -1)
        {
            Prepare();
            s_offTracks.Remove(track);
            if (startTime >= 0)
            {
                Play(startTime);
            }
        }

        public static void turnOffTrack(int track, float startTime = -1)
        {
            Prepare();
            s_offTracks.Add(track);
            if (startTime >= 0)
            {
                Play(startTime);
            }
        }

        public static void midi_changeTrackInstrument(int type, int track, int instrument)
        {
            Prepare();
            s_trackInstruments[track] = instrument;
            Debug.Log("MidiPlayer track " + track + " instrument " + instrument + " (type " + type + ")");
        }

        // ---- the clock ----

        private static void Play(double time)
        {
            if (!s_hasRender)
            {
                Debug.LogError("MidiPlayer: nothing to play");
                return;
            }
            s_time = Math.Max(0, time);
            s_lastTick = Time.realtimeSinceStartup;
            s_playing = true;
            Debug.Log("MidiPlayer play from " + s_time.ToString("0.###") + " s at speed " + s_speed + ", tracks on: " + TracksOn());
        }

        private static string TracksOn()
        {
            List<string> on = new List<string>();
            for (int i = 0; i <= s_render.trackNum; i++)
            {
                if (!s_offTracks.Contains(i))
                {
                    on.Add(i == s_render.trackNum ? "metronome" : i.ToString());
                }
            }
            return on.Count == 0 ? "none" : string.Join(",", on);
        }

        private static void Prepare()
        {
            if (!s_tickHooked)
            {
                s_tickHooked = true;
                EngineLoop.onFrameEnd += Tick;
            }
            if (s_epoch != EngineLoop.epoch)
            {
                s_epoch = EngineLoop.epoch;
                s_hasRender = false;
                s_render = default(MusicScoreRender);
                s_playingCallback = null;
                s_playEndCallback = null;
                s_playing = false;
                s_time = 0;
                s_speed = 1f;
                s_offTracks.Clear();
                s_trackInstruments.Clear();
            }
        }

        private static void Tick()
        {
            Prepare();
            if (!s_playing)
            {
                return;
            }
            double now = Time.realtimeSinceStartup;
            s_time += (now - s_lastTick) * s_speed;
            s_lastTick = now;
            if (s_playingCallback != null)
            {
                s_playingCallback((float)Math.Min(s_time, s_render.totalTime));
            }
            if (s_time < s_render.totalTime - EngineLoop.TimeEpsilon)
            {
                return;
            }
            s_playing = false;
            s_time = s_render.totalTime;
            Debug.Log("MidiPlayer ended at " + s_render.totalTime.ToString("0.###") + " s");
            if (s_playEndCallback != null)
            {
                s_playEndCallback();
            }
        }
    }
}
