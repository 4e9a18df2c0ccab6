// Stand-in for UnityEngine.AudioClip and AudioSource: no sound; a source "plays" on the frame clock for the clip's length.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Playback is tracked against Time.s_unscaledTime: Play records the start time, and UnPause
    /// moves that start later by the time spent paused. isPlaying holds while the position is below
    /// the clip's length less EngineLoop.TimeEpsilon, or while loop is set. For example, a 2 s clip
    /// played at 10 s stops playing at 12 s. PlayOneShot only extends an end time by the clip's
    /// length. volume, pitch and mute change nothing here.
    /// </summary>
    public enum AudioType
    {
        UNKNOWN = 0,
        AIFF = 2,
        MPEG = 13,
        OGGVORBIS = 14,
        WAV = 20,
    }

    public sealed class AudioClip : Object
    {
        private int m_samples;
        private int m_channels;
        private int m_frequency;

        private AudioClip()
        {
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip c = new AudioClip();
            c.name = name;
            c.m_samples = Math.Max(0, lengthSamples);
            c.m_channels = Math.Max(1, channels);
            c.m_frequency = Math.Max(1, frequency);
            return c;
        }

        internal static AudioClip OfSeconds(string name, float seconds)
        {
            return Create(name, (int)Math.Round(seconds * 44100.0), 1, 44100, false);
        }

        public float length
        {
            get { return m_samples / (float)m_frequency; }
        }

        public int samples
        {
            get { return m_samples; }
        }

        public int channels
        {
            get { return m_channels; }
        }

        public int frequency
        {
            get { return m_frequency; }
        }
    }

    public sealed class AudioSource : Behaviour
    {
        private AudioClip m_clip;
        private bool m_playing;
        private bool m_paused;
        private double m_startedAt;
        private double m_pausedAt;
        private double m_oneShotUntil;

        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;

        private static double Now
        {
            get { return Time.s_unscaledTime; }
        }

        public AudioClip clip
        {
            get { return m_clip; }
            set { m_clip = value; }
        }

        private double Position
        {
            get { return m_paused ? m_pausedAt - m_startedAt : Now - m_startedAt; }
        }

        private bool ClipRunning
        {
            get
            {
                if (!m_playing || m_clip == null)
                {
                    return false;
                }
                return loop || Position < m_clip.length - EngineLoop.TimeEpsilon;
            }
        }

        public bool isPlaying
        {
            get
            {
                if (m_paused)
                {
                    return false;
                }
                return ClipRunning || Now < m_oneShotUntil - EngineLoop.TimeEpsilon;
            }
        }

        // Seconds into the clip; 0 once a clip that does not loop has finished.
        public float time
        {
            get
            {
                if (!ClipRunning)
                {
                    return 0f;
                }
                double p = Position;
                return (float)(loop && m_clip.length > 0f ? p % m_clip.length : p);
            }
            set
            {
                double t = Math.Max(0.0, value);
                m_startedAt = (m_paused ? m_pausedAt : Now) - t;
            }
        }

        public void Play()
        {
            if (m_clip == null)
            {
                return;
            }
            m_playing = true;
            m_paused = false;
            m_startedAt = Now;
        }

        public void Stop()
        {
            m_playing = false;
            m_paused = false;
            m_oneShotUntil = 0;
        }

        public void Pause()
        {
            if (ClipRunning && !m_paused)
            {
                m_paused = true;
                m_pausedAt = Now;
            }
        }

        public void UnPause()
        {
            if (m_paused)
            {
                m_paused = false;
                m_startedAt += Now - m_pausedAt;
            }
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null)
            {
                return;
            }
            m_oneShotUntil = Math.Max(m_oneShotUntil, Now + clip.length);
        }
    }
}
