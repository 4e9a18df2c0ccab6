/*
 * Wraps an AVPro MediaPlayer on a UI node to play local video files, reporting through one
 * callback. GetObj attaches the component and runs Init once, which wires the media events and
 * click handlers, so it must come before Load. Load opens a file without playing it; Prepare,
 * Play, Pause, Stop and SetPlay then drive playback, with isPlaying as the shared flag that
 * suppresses repeated Play or Pause events. OnMediaEvent maps AVPro events onto EVideoPlayerState,
 * and Update refreshes the time text and, on request, sends per-frame progress.
 */
using System;
using System.IO;
using CSUtils;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 视频播放器的事件。代码里同一个事件有几种写法，写法共用一个值
/// </summary>
public enum EVideoPlayerState
{
    非请求状态 = 0,
    OpenMovie = 1,
    /// <summary>视频文件不在本地</summary>
    VideoResourceNotReady = 2,
    Error = 3,
    /// <summary>
    /// Aliases share one value, so a handler cannot tell asyncUpdateFail from Error.
    /// </summary>
    asyncUpdateFail = Error,
    Ready = 4,
    prepared = Ready,
    FirstFrameReady = 5,
    asyncUpdateComplete = FirstFrameReady,
    playBegin = 6,
    /// <summary>播放中每帧一次(Load 时 isSendPlayProgress)</summary>
    playing = 7,
    /// <summary>播放中每帧一次，紧跟 playing(Load 时 isSendPlayProgress)</summary>
    time = 8,
    PlayProger = time,
    paused = 9,
    playPause = paused,
    playStop = 10,
    /// <summary>播到结尾</summary>
    Finished = 11,
    endOfFile = Finished,
    playComplete = Finished,
    PlayLoading_End = Finished,
}

/// <summary>
/// 视频播放器：在给定节点上用 AVPro 的 MediaPlayer 播本地视频，画面在子节点 m_rawImage 上(没有就建一个铺满)
/// 节点下可选：m_title 标题，m_timeText 进度时间(parameter.isShowPregrossTime)，m_playPauseBtn 小播放/暂停按钮(parameter.isShowMinPlayPauseBtn)
/// 点画面暂停/继续(parameter.bgIsCanClick)；播完按 parameter.palyEnd 循环或停在最后一帧
/// 画面适配(parameter.videoAdapt)在同一目录的 CSVideoPlayer.VideoAdapt.cs
/// 事件经 Load 传入的回调报出
/// </summary>
public partial class CSVideoPlayer : MonoBehaviour
{
    private const string _tag = "CSVideoPlayer";

    /// <summary>
    /// 播完以后：repeat/LoopCurrent 从头再播，其余停在最后一帧(都先报 Finished)
    /// </summary>
    public enum PalyEnd
    {
        /// <summary>
        /// Only repeat (alias LoopCurrent) is checked in OnMediaEvent; callback and PalyEnd end the
        /// same way as 暂停最后一帧.
        /// </summary>
        暂停最后一帧 = 0,
        repeat = 1,
        LoopCurrent = repeat,
        callback = 2,
        PalyEnd = 3,
    }

    public partial class Parameter
    {
        public PalyEnd palyEnd = PalyEnd.暂停最后一帧;
        public bool bgIsCanClick = true;
        public bool isShowMinPlayPauseBtn = true;
        public bool isShowPregrossTime = true;
        /// <summary>画面适配用的显示大小</summary>
        public Vector2 videoShowSize;
    }

    /// <summary>
    /// Load applies the two visibility flags only when it runs. bgIsCanClick, palyEnd and
    /// isShowPregrossTime (for the text update) are read each time they are used.
    /// </summary>
    public Parameter parameter = new Parameter();
    public RawImage m_rawImage;

    private MediaPlayer m_mediaPlayer;
    private Text m_title;
    private Text m_timeText;
    private Button m_playPauseBtn;
    private Action<EVideoPlayerState, string> onEvent;
    private bool isSendPlayProgress;
    private bool isPlaying;
    private string videoPath = "";

    public Parameter para
    {
        get { return parameter; }
    }

    /// <summary>
    /// 视频总长(秒)，未加载好时为 0
    /// </summary>
    public double videoTotalLen
    {
        get { return m_mediaPlayer.Info.GetDuration(); }
    }

    public static CSVideoPlayer GetObj(GameObject go)
    {
        return GetObj(go.transform);
    }

    /// <summary>
    /// 取节点上的播放器，没有就挂一个
    /// </summary>
    public static CSVideoPlayer GetObj(Transform tr)
    {
        var player = tr.GetComponent<CSVideoPlayer>();
        if (player == null)
        {
            player = tr.gameObject.AddComponent<CSVideoPlayer>();
        }
        // Init runs only while m_mediaPlayer is unset, so repeated GetObj calls do not add the
        // listeners twice.
        if (player.m_mediaPlayer == null)
        {
            player.Init();
        }
        return player;
    }

    void Init()
    {
        m_mediaPlayer = GetComponent<MediaPlayer>();
        if (m_mediaPlayer == null)
        {
            m_mediaPlayer = gameObject.AddComponent<MediaPlayer>();
        }
        m_mediaPlayer.Events.AddListener(OnMediaEvent);

        var rawTr = transform.Find("m_rawImage");
        if (rawTr == null)
        {
            // A created image stretches over the whole node (anchors 0..1, zero sizeDelta);
            // SetParent with false keeps these local values.
            var go = new GameObject("m_rawImage", typeof(RectTransform), typeof(RawImage));
            var rt = go.GetComponent<RectTransform>();
            rt.SetParent(transform, false);
            rt.anchorMin = Vector2.zero;
            rt.anchorMax = Vector2.one;
            rt.sizeDelta = Vector2.zero;
            rawTr = rt;
        }
        m_rawImage = rawTr.GetComponent<RawImage>();
        if (m_rawImage == null)
        {
            m_rawImage = rawTr.gameObject.AddComponent<RawImage>();
        }
        // Black with no texture shows a dark rectangle until FirstFrameReady sets the texture and
        // turns the tint white.
        m_rawImage.color = Color.black;
        var bgBtn = m_rawImage.GetComponent<Button>();
        if (bgBtn == null)
        {
            bgBtn = m_rawImage.gameObject.AddComponent<Button>();
        }
        bgBtn.onClick.AddListener(() =>
        {
            if (parameter.bgIsCanClick)
            {
                // Toggling follows isPlaying, so it stays in step with the Play/Pause guards.
                SetPlay(!isPlaying);
            }
        });

        m_title = FindChild<Text>("m_title");
        m_timeText = FindChild<Text>("m_timeText");
        m_playPauseBtn = FindChild<Button>("m_playPauseBtn");
        if (m_playPauseBtn != null)
        {
            m_playPauseBtn.onClick.AddListener(() => SetPlay(!isPlaying));
        }
    }

    T FindChild<T>(string name) where T : Component
    {
        var tr = transform.Find(name);
        return tr == null ? null : tr.GetComponent<T>();
    }

    /// <summary>
    /// 打开本地视频(不自动播放)；文件不在时报 VideoResourceNotReady
    /// isSendPlayProgress：播放中每帧报 playing 和 time(视频锚点用)
    /// </summary>
    public void Load(string path, string title, Action<EVideoPlayerState, string> onEvent = null, bool isSendPlayProgress = false)
    {
        // The callback is replaced, not added to, so only the handler from the latest Load
        // receives events.
        this.onEvent = onEvent;
        this.isSendPlayProgress = isSendPlayProgress;
        videoPath = path ?? "";
        isPlaying = false;
        if (m_title != null)
        {
            m_title.text = title;
        }
        if (m_timeText != null)
        {
            m_timeText.gameObject.SetActive(parameter.isShowPregrossTime);
        }
        if (m_playPauseBtn != null)
        {
            m_playPauseBtn.gameObject.SetActive(parameter.isShowMinPlayPauseBtn);
        }
        // Clearing the texture hides the previous video's frame until the new first frame arrives.
        m_rawImage.texture = null;
        if (!File.Exists(videoPath))
        {
            CLog.E(_tag, "视频文件不存在......" + videoPath);
            m_mediaPlayer.CloseMedia();
            SendEvent(EVideoPlayerState.VideoResourceNotReady, videoPath);
            return;
        }
        // The false argument opens without autoplay, so playback starts only through Play.
        m_mediaPlayer.OpenMedia(MediaPathType.AbsolutePathOrURL, videoPath, false);
        SendEvent(EVideoPlayerState.OpenMovie, videoPath);
    }

    /// <summary>
    /// 准备播放：停在开头等 Play(Stop 后会重新打开)
    /// </summary>
    public void Prepare()
    {
        // Reopens the stored path only when the player cannot play and the file now exists;
        // otherwise the open video is just paused and rewound.
        if (!m_mediaPlayer.Control.CanPlay() && File.Exists(videoPath))
        {
            m_mediaPlayer.OpenMedia(MediaPathType.AbsolutePathOrURL, videoPath, false);
        }
        // Pause sends paused only if the video was playing, while Seek(0) always runs.
        Pause();
        Seek(0);
    }

    public void Play()
    {
        // This guard keeps a second Play from sending playBegin again; Pause mirrors it.
        if (isPlaying)
        {
            return;
        }
        isPlaying = true;
        m_mediaPlayer.Play();
        SendEvent(EVideoPlayerState.playBegin, "");
    }

    public void Pause()
    {
        if (!isPlaying)
        {
            return;
        }
        isPlaying = false;
        m_mediaPlayer.Pause();
        SendEvent(EVideoPlayerState.paused, "");
    }

    /// <summary>
    /// 停止：暂停并回到开头
    /// </summary>
    public void Stop()
    {
        // Unlike Pause, Stop has no guard and always sends playStop, even when already stopped.
        isPlaying = false;
        m_mediaPlayer.Stop();
        m_mediaPlayer.Control.Seek(0);
        SendEvent(EVideoPlayerState.playStop, "");
    }

    public void SetPlay(bool isPlay)
    {
        if (isPlay)
        {
            Play();
        }
        else
        {
            Pause();
        }
    }

    public void Seek(double time)
    {
        m_mediaPlayer.Control.Seek(time);
    }

    public void SetSpeed(float speed)
    {
        m_mediaPlayer.Control.SetPlaybackRate(speed);
    }

    public void SetMuteAudio(bool isMute)
    {
        m_mediaPlayer.Control.MuteAudio(isMute);
    }

    public void SetActive(bool isActive)
    {
        gameObject.SetActive(isActive);
    }

    /// <summary>
    /// 当前播放位置(秒)
    /// </summary>
    public float currTime()
    {
        return (float)m_mediaPlayer.Control.GetCurrentTime();
    }

    void Update()
    {
        if (m_mediaPlayer == null)
        {
            return;
        }
        if (m_timeText != null && parameter.isShowPregrossTime)
        {
            // Example: at 125.7 s of a 300 s video the text reads "02:05/05:00".
            m_timeText.text = ToMmSs(currTime()) + "/" + ToMmSs(videoTotalLen);
        }
        // Progress goes out as a pair, playing then time, once per frame, and only while the Load
        // flag is set and the player can play.
        if (isPlaying && isSendPlayProgress && m_mediaPlayer.Control.CanPlay())
        {
            SendEvent(EVideoPlayerState.playing, "");
            SendEvent(EVideoPlayerState.time, "");
        }
    }

    static string ToMmSs(double seconds)
    {
        int s = (int)seconds;
        // Minutes are not folded into hours, so 6000 s prints "100:00".
        return string.Format("{0:00}:{1:00}", s / 60, s % 60);
    }

    void OnMediaEvent(MediaPlayer mp, MediaPlayerEvent.EventType et, ErrorCode errorCode)
    {
        switch (et)
        {
            case MediaPlayerEvent.EventType.ReadyToPlay:
                SendEvent(EVideoPlayerState.Ready, "");
                break;
            case MediaPlayerEvent.EventType.FirstFrameReady:
                var texture = mp.TextureProducer.GetTexture();
                m_rawImage.texture = texture;
                m_rawImage.color = Color.white;
                AdaptVideoSize(texture);
                SendEvent(EVideoPlayerState.FirstFrameReady, "");
                break;
            case MediaPlayerEvent.EventType.FinishedPlaying:
                // isPlaying is cleared before Finished is sent, so the handler may call Play
                // itself; the !isPlaying check then skips the automatic restart, so the video is
                // not started twice.
                isPlaying = false;
                SendEvent(EVideoPlayerState.Finished, "");
                if (parameter.palyEnd == PalyEnd.repeat && !isPlaying)
                {
                    mp.Control.Seek(0);
                    Play();
                }
                break;
            case MediaPlayerEvent.EventType.Error:
                CLog.E(_tag, "视频播放失败......" + videoPath + "...." + errorCode);
                isPlaying = false;
                SendEvent(EVideoPlayerState.Error, errorCode.ToString());
                break;
        }
    }

    partial void AdaptVideoSize(Texture texture);

    void SendEvent(EVideoPlayerState state, string msg)
    {
        if (onEvent != null)
        {
            onEvent(state, msg);
        }
    }
}
