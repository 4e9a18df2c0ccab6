// Stand-in for RenderHeads AVPro Video's MediaPlayer: no decoding, no picture, no sound. The shipped
// video files are placeholders, so a file's length is read from the file itself: a small JSON text
// {"duration":3.0,"width":1280,"height":720} (seconds, pixels), and 5 s at 1280x720 for any other file.
// Opening loads on the next frame (MetaDataReady, ReadyToPlay, then Started once it plays, FirstFrameReady);
// a missing file raises Error. Playback time runs on the frame clock (Time) times the playback rate,
// and FinishedPlaying fires when the duration has passed, unless Loop starts it over.
using System;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    /// <summary>
    /// A playback clock stands in for decoding: m_time holds the position at the last commit and
    /// m_lastTick the frame time then, so Position adds elapsed frame time times m_rate while
    /// playing and started, capped at the duration once loaded. Commit folds that sum into m_time,
    /// which is why SetPlaybackRate and Pause call it before changing state. The private Playback
    /// object, made on first use, is returned as Control, Info and TextureProducer, and it forwards
    /// each call to the player's fields. Fire reaches listeners only after Events has been read,
    /// since it skips a null m_events.
    /// </summary>
    public enum MediaPathType
    {
        AbsolutePathOrURL,
        RelativeToDataFolder,
        RelativeToPersistentDataFolder,
    }

    public enum ErrorCode
    {
        None = 0,
        LoadFailed = 100,
    }

    public class MediaPath
    {
        public MediaPath()
        {
            Path = "";
        }

        public MediaPath(string path, MediaPathType pathType)
        {
            Path = path ?? "";
            PathType = pathType;
        }

        public string Path { get; private set; }

        public MediaPathType PathType { get; private set; }

        public string GetResolvedFullPath()
        {
            switch (PathType)
            {
                case MediaPathType.RelativeToDataFolder:
                    return System.IO.Path.Combine(Application.dataPath, Path);
                case MediaPathType.RelativeToPersistentDataFolder:
                    return System.IO.Path.Combine(Application.persistentDataPath, Path);
                default:
                    return Path;
            }
        }
    }

    public interface IMediaControl
    {
        bool CanPlay();

        void Pause();

        void Seek(double time);

        double GetCurrentTime();

        void MuteAudio(bool mute);

        void SetPlaybackRate(float rate);
    }

    public interface IMediaInfo
    {
        double GetDuration();
    }

    public interface ITextureProducer
    {
        Texture GetTexture(int index = 0);
    }

    public static class Android
    {
        public enum VideoApi
        {
            MediaPlayer,
            ExoPlayer,
        }
    }

    public class MediaPlayer : MonoBehaviour
    {
        public const double cDefaultDuration = 5.0;
        public const int cDefaultWidth = 1280;
        public const int cDefaultHeight = 720;

        // Larger files are real videos, not placeholders; they get the default length.
        private const int cMaxPlaceholderBytes = 4096;

        public class OptionsAndroid
        {
            public Android.VideoApi videoApi = Android.VideoApi.ExoPlayer;
        }

        private enum State
        {
            Closed,
            Opening,
            Ready,
            Failed,
        }

        private sealed class Playback : IMediaControl, IMediaInfo, ITextureProducer
        {
            private readonly MediaPlayer m_player;

            internal Playback(MediaPlayer player)
            {
                m_player = player;
            }

            public bool CanPlay()
            {
                return m_player.m_state == State.Ready;
            }

            public void Pause()
            {
                m_player.Pause();
            }

            public void Seek(double time)
            {
                m_player.SeekTo(time);
            }

            public double GetCurrentTime()
            {
                return m_player.Position;
            }

            public void MuteAudio(bool mute)
            {
                // Only the flag that AudioMuted also reads is set; the library's player silences
                // its audio output, while here there is no audio to silence.
                m_player.m_muted = mute;
            }

            public void SetPlaybackRate(float rate)
            {
                m_player.Commit();
                m_player.m_rate = rate;
            }

            public double GetDuration()
            {
                return m_player.m_state == State.Ready ? m_player.m_duration : 0.0;
            }

            // A blank frame of the video's size once its metadata is known.
            public Texture GetTexture(int index = 0)
            {
                return m_player.m_frame;
            }
        }

        public OptionsAndroid PlatformOptionsAndroid = new OptionsAndroid();

        // The app's own addition to the library: when set, OpenMedia starts playing whatever its
        // autoPlay argument says.
        public bool isForceAutoPlay;

        private MediaPlayerEvent m_events;
        private Playback m_playback;
        private MediaPath m_mediaPath = new MediaPath();
        private State m_state = State.Closed;
        private bool m_loop;
        private bool m_playing;
        private bool m_started;
        private bool m_firstFrameReady;
        private bool m_seekDone;
        private bool m_muted;
        private float m_rate = 1f;
        private double m_time;
        private double m_lastTick;
        private double m_duration;
        private Texture2D m_frame;

        public MediaPlayerEvent Events
        {
            get
            {
                if (m_events == null)
                {
                    m_events = new MediaPlayerEvent();
                }
                return m_events;
            }
        }

        public IMediaControl Control
        {
            get { return PlaybackObj; }
        }

        public IMediaInfo Info
        {
            get { return PlaybackObj; }
        }

        public MediaPath MediaPath
        {
            get { return m_mediaPath; }
        }

        public bool Loop
        {
            get { return m_loop; }
            set { m_loop = value; }
        }

        public bool AudioMuted
        {
            get { return m_muted; }
            set { m_muted = value; }
        }

        public ITextureProducer TextureProducer
        {
            get { return PlaybackObj; }
        }

        private Playback PlaybackObj
        {
            get
            {
                if (m_playback == null)
                {
                    m_playback = new Playback(this);
                }
                return m_playback;
            }
        }

        private double Position
        {
            get
            {
                double t = m_time;
                if (m_playing && m_started)
                {
                    t += (Time.timeAsDouble - m_lastTick) * m_rate;
                }
                if (m_state == State.Ready)
                {
                    t = Math.Min(t, m_duration);
                }
                return t;
            }
        }

        public bool OpenMedia(MediaPathType pathType, string path, bool autoPlay = true)
        {
            if (m_state != State.Closed)
            {
                CloseMedia();
            }
            m_mediaPath = new MediaPath(path, pathType);
            m_state = State.Opening;
            m_playing = autoPlay || isForceAutoPlay;
            m_started = false;
            m_firstFrameReady = false;
            m_seekDone = false;
            m_time = 0.0;
            return true;
        }

        public void CloseMedia()
        {
            if (m_state == State.Closed)
            {
                return;
            }
            m_state = State.Closed;
            m_playing = false;
            m_started = false;
            m_time = 0.0;
            m_frame = null;
            Fire(MediaPlayerEvent.EventType.Closing, ErrorCode.None);
        }

        // Playing again after the end starts from the beginning.
        public void Play()
        {
            if (m_state == State.Closed || m_state == State.Failed || m_playing)
            {
                return;
            }
            if (m_state == State.Ready && !m_loop && m_time >= m_duration)
            {
                m_time = 0.0;
            }
            m_playing = true;
            m_lastTick = Time.timeAsDouble;
        }

        public void Pause()
        {
            Commit();
            m_playing = false;
        }

        // As in the library, Stop only pauses; the position stays.
        public void Stop()
        {
            Pause();
        }

        private void Commit()
        {
            m_time = Position;
            m_lastTick = Time.timeAsDouble;
        }

        private void SeekTo(double time)
        {
            // Before the media has loaded, a seek only sets where playback starts.
            m_time = Math.Max(0.0, time);
            m_lastTick = Time.timeAsDouble;
            if (m_state == State.Ready)
            {
                m_time = Math.Min(m_time, m_duration);
                m_seekDone = true;
            }
        }

        private void Update()
        {
            if (m_state == State.Opening)
            {
                Load();
            }
            if (m_state != State.Ready)
            {
                return;
            }
            if (m_seekDone)
            {
                m_seekDone = false;
                Fire(MediaPlayerEvent.EventType.FinishedSeeking, ErrorCode.None);
            }
            if (m_state == State.Ready && m_playing && !m_started)
            {
                m_started = true;
                m_lastTick = Time.timeAsDouble;
                Fire(MediaPlayerEvent.EventType.Started, ErrorCode.None);
            }
            if (m_state == State.Ready && !m_firstFrameReady)
            {
                m_firstFrameReady = true;
                Fire(MediaPlayerEvent.EventType.FirstFrameReady, ErrorCode.None);
            }
            if (m_state == State.Ready && m_playing && m_started)
            {
                double t = m_time + (Time.timeAsDouble - m_lastTick) * m_rate;
                if (t >= m_duration - EngineLoop.TimeEpsilon)
                {
                    if (m_loop)
                    {
                        m_time = m_duration > 0.0 ? t % m_duration : 0.0;
                        m_lastTick = Time.timeAsDouble;
                    }
                    else
                    {
                        m_time = m_duration;
                        m_playing = false;
                        Fire(MediaPlayerEvent.EventType.FinishedPlaying, ErrorCode.None);
                    }
                }
            }
        }

        private void Load()
        {
            string file = m_mediaPath.GetResolvedFullPath();
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
            {
                m_state = State.Failed;
                Debug.LogError("[AVProVideo] Loading failed, file not found: " + file);
                Fire(MediaPlayerEvent.EventType.Error, ErrorCode.LoadFailed);
                return;
            }
            int width;
            int height;
            ReadPlaceholder(file, out m_duration, out width, out height);
            m_frame = new Texture2D(width, height);
            m_frame.name = Path.GetFileNameWithoutExtension(file);
            m_time = Math.Min(m_time, m_duration);
            m_state = State.Ready;
            Fire(MediaPlayerEvent.EventType.MetaDataReady, ErrorCode.None);
            if (m_state == State.Ready)
            {
                Fire(MediaPlayerEvent.EventType.ReadyToPlay, ErrorCode.None);
            }
        }

        private static void ReadPlaceholder(string file, out double duration, out int width, out int height)
        {
            duration = cDefaultDuration;
            width = cDefaultWidth;
            height = cDefaultHeight;
            if (new FileInfo(file).Length > cMaxPlaceholderBytes)
            {
                return;
            }
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
                {
                    JsonElement root = doc.RootElement;
                    if (root.ValueKind != JsonValueKind.Object)
                    {
                        return;
                    }
                    JsonElement e;
                    double d;
                    int n;
                    if (root.TryGetProperty("duration", out e) && e.ValueKind == JsonValueKind.Number && e.TryGetDouble(out d) && d > 0.0)
                    {
                        duration = d;
                    }
                    if (root.TryGetProperty("width", out e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out n) && n > 0)
                    {
                        width = n;
                    }
                    if (root.TryGetProperty("height", out e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out n) && n > 0)
                    {
                        height = n;
                    }
                }
            }
            catch (JsonException)
            {
            }
        }

        private void Fire(MediaPlayerEvent.EventType type, ErrorCode code)
        {
            if (m_events != null)
            {
                m_events.Invoke(this, type, code);
            }
        }
    }
}
