// Stand-in for the maker's native audio engine (com.jaltavex.Audio.AudioProcess), its track playback: no sound; a track plays its
// files one after another on the frame clock and, when it ends, calls the registered callback once on the main thread.
// A file lasts its real length if it is a WAV file, one second if it is anything else, and nothing if it is missing. setTrackSpeed
// scales how fast every track's position moves.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

namespace com.jaltavex.Audio
{
    public delegate void PlayEndCallbackDelegate(int index, float time);

    public static partial class AudioProcess
    {
        private sealed class Track
        {
            internal int index;
            internal string[] files;
            internal float[] fileSeconds;
            internal float length;
            internal PlayEndCallbackDelegate endCallback;
            internal float startTime;
            internal double position;
            internal double lastTick;
            internal bool playing;
            internal int playingFile = -1;
            // Bumped by play and stop, so an end already posted for an earlier run is dropped.
            internal int run;
        }

        private static readonly List<Track> s_tracks = new List<Track>();
        private static bool s_trackPlayEnabled = true;
        private static float s_trackSpeed = 1f;
        private static int s_trackEpoch = -1;
        private static bool s_trackTickHooked;

        public static void addAudioTrackAppendFileNameArr(string[] fileNameArr, PlayEndCallbackDelegate callback)
        {
            PrepareTracks();
            Track track = new Track();
            track.index = s_tracks.Count;
            track.files = fileNameArr ?? new string[0];
            track.fileSeconds = new float[track.files.Length];
            track.endCallback = callback;
            for (int i = 0; i < track.files.Length; i++)
            {
                track.fileSeconds[i] = FileSeconds(track.files[i]);
                track.length += track.fileSeconds[i];
            }
            s_tracks.Add(track);
            Debug.Log("AudioProcess addAudioTrack " + track.index + ": " + track.files.Length + " files, " + track.length.ToString("0.###") + " s");
        }

        public static void addAudioTrackFileName(string fileName, PlayEndCallbackDelegate callback)
        {
            addAudioTrackAppendFileNameArr(new string[] { fileName }, callback);
        }

        public static int AudioTrackCount
        {
            get
            {
                PrepareTracks();
                return s_tracks.Count;
            }
        }

        public static void setTrackStartTime(int index, float time)
        {
            Track track = FindTrack(index, "setTrackStartTime");
            if (track == null)
            {
                return;
            }
            track.startTime = Math.Max(0f, Math.Min(time, track.length));
            if (!track.playing)
            {
                track.position = track.startTime;
            }
        }

        public static void playTrack(int index)
        {
            Track track = FindTrack(index, "playTrack");
            if (track == null)
            {
                return;
            }
            track.run++;
            track.position = track.startTime;
            track.lastTick = Time.s_unscaledTime;
            track.playing = true;
            track.playingFile = -1;
            NoteFilePlaying(track);
        }

        public static void stopTrack(int index)
        {
            PrepareTracks();
            if (index < 0 || index >= s_tracks.Count)
            {
                return;
            }
            Track track = s_tracks[index];
            track.run++;
            track.playing = false;
        }

        // Stops every track (they fall silent until played again).
        public static void stopAllTracks()
        {
            PrepareTracks();
            foreach (Track track in s_tracks)
            {
                track.run++;
                track.playing = false;
            }
        }

        // Lets a track that stopAllTracks silenced sound again when it plays; with no sound, only the track is checked.
        public static void resumeSilentTrack(int index)
        {
            FindTrack(index, "resumeSilentTrack");
        }

        public static void setTrackSpeed(float speed)
        {
            PrepareTracks();
            s_trackSpeed = speed;
            Debug.Log("AudioProcess setTrackSpeed " + speed);
        }

        public static void clearAllTracks()
        {
            PrepareTracks();
            foreach (Track track in s_tracks)
            {
                track.run++;
                track.playing = false;
            }
            s_tracks.Clear();
        }

        // 0 holds every track where it is, 1 lets them play on.
        public static void enableAPTrackPlay(int enable)
        {
            PrepareTracks();
            s_trackPlayEnabled = enable != 0;
            Debug.Log("AudioProcess enableAPTrackPlay " + enable);
        }

        // ---- the track clock ----

        private static void PrepareTracks()
        {
            if (!s_trackTickHooked)
            {
                s_trackTickHooked = true;
                EngineLoop.onFrameEnd += TickTracks;
            }
            if (s_trackEpoch != EngineLoop.epoch)
            {
                s_trackEpoch = EngineLoop.epoch;
                s_tracks.Clear();
                s_trackPlayEnabled = true;
                s_trackSpeed = 1f;
            }
        }

        private static Track FindTrack(int index, string what)
        {
            PrepareTracks();
            if (index < 0 || index >= s_tracks.Count)
            {
                Debug.LogError("AudioProcess " + what + ": no track " + index);
                return null;
            }
            return s_tracks[index];
        }

        private static float FileSeconds(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                Debug.LogWarning("AudioProcess: no audio file " + path);
                return 0f;
            }
            return WebLoad.MakeClip(path, File.ReadAllBytes(path)).length;
        }

        private static void TickTracks()
        {
            PrepareTracks();
            double now = Time.s_unscaledTime;
            foreach (Track track in s_tracks.ToArray())
            {
                if (!track.playing)
                {
                    continue;
                }
                if (s_trackPlayEnabled)
                {
                    track.position += (now - track.lastTick) * s_trackSpeed;
                }
                track.lastTick = now;
                if (track.position < track.length - EngineLoop.TimeEpsilon)
                {
                    NoteFilePlaying(track);
                    continue;
                }
                track.playing = false;
                Track ended = track;
                int run = track.run;
                float played = track.length - track.startTime;
                Debug.Log("AudioProcess track " + track.index + " ended after " + played.ToString("0.###") + " s");
                if (ended.endCallback != null)
                {
                    EngineLoop.PostIfEpoch(s_trackEpoch, () =>
                    {
                        if (ended.run == run)
                        {
                            ended.endCallback(ended.index, played);
                        }
                    });
                }
            }
        }

        private static void NoteFilePlaying(Track track)
        {
            double end = 0;
            for (int i = 0; i < track.files.Length; i++)
            {
                end += track.fileSeconds[i];
                if (track.position < end - EngineLoop.TimeEpsilon)
                {
                    if (i != track.playingFile)
                    {
                        track.playingFile = i;
                        Debug.Log("AudioProcess track " + track.index + " plays " + track.files[i]);
                    }
                    return;
                }
            }
        }
    }
}
