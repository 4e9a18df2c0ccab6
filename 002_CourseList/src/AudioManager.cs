/*
 * Plays one long clip at a time on one AudioSource and short effects on a second source; both
 * sources are added in Awake. PlayUrl ends any current clip, stores the new callbacks and starts a
 * load coroutine. Once loading finishes, Update reports progress each frame and calls Mp3End when
 * the source stops. Mp3End is the single exit for load failure, natural end, StopMp3 and
 * destruction, and the isMp3Playing flag makes its callbacks fire once per clip.
 */
using System;
using System.Collections;
using System.IO;
using CSUtils;
using U3dComm;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// mp3 播放结束的方式
/// </summary>
public enum EAudioEndType
{
    /// <summary>播完(加载失败也算播完)</summary>
    normal = 0,
    /// <summary>AudioManager 被销毁</summary>
    e4_Destroy = 4,
    /// <summary>被 StopMp3 或下一个播放打断</summary>
    e5_Break = 5,
}

/// <summary>
/// 音频播放：课程里的网络/本地 mp3 用一个 AudioSource 播(后播的打断前面的)，按钮音效用 PlayOneShot
/// 播放中每帧回调进度(进度 0~1, 秒)，结束时回调结束方式
/// </summary>
public class AudioManager : U3dSingleton<AudioManager>
{
    private const string _tag = "AudioManager";
    private const string cOpenSoundPath = "Audios/open_sound.mp3";
    private const string cSoundEffectDir = "Audios/SoundEffect/";

    /// <summary>
    /// 按钮等音效，文件为 Audios/SoundEffect/名字.mp3
    /// </summary>
    public enum SoundEffect
    {
        Button,
        CLICK,
        ClickBtnCommon,
        LessonOne,
        Pop,
    }

    AudioSource mp3Source;
    AudioSource effectSource;
    Coroutine loadCoroutine;
    /// <summary>
    /// True from PlayUrl until Mp3End, so it covers the loading time as well as playback.
    /// </summary>
    bool isMp3Playing;
    Action<float, float> mp3ProgressCallback;
    Action<EAudioEndType> mp3EndCallback;
    Action mp3EndAction;

    /// <summary>
    /// mp3 开始播放时回调(加载失败时参数为 null)
    /// </summary>
    public Action<AudioClip> OnMp3PlayCall;

    void Awake()
    {
        mp3Source = gameObject.AddComponent<AudioSource>();
        effectSource = gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// 有 mp3 在加载或播放
    /// </summary>
    public bool isPlaying()
    {
        return isMp3Playing;
    }

    /// <summary>
    /// 打开界面的按钮音效
    /// </summary>
    public void PlayOpenSound()
    {
        PlayEffect(cOpenSoundPath);
    }

    public void PlaySoundEffect(SoundEffect effect)
    {
        // The enum name becomes the file name, e.g. Pop loads Audios/SoundEffect/Pop.mp3; a clip
        // that fails to load is skipped silently.
        PlayEffect(cSoundEffectDir + effect + ".mp3");
    }

    void PlayEffect(string path)
    {
        var clip = MainAssetsManager.Load<AudioClip>(path);
        if (clip != null)
        {
            effectSource.PlayOneShot(clip);
        }
    }

    /// <summary>
    /// 播放网络地址(http)或本地路径的音频
    /// </summary>
    public void PlayUrl(string url, Action<float, float> progressCallback = null, Action<EAudioEndType> endCallback = null)
    {
        // Stopping first fires the previous clip's callbacks with e5_Break before the new ones are
        // stored. An empty url leaves nothing playing and never calls the new callbacks.
        StopMp3();
        if (string.IsNullOrEmpty(url))
        {
            CLog.E(_tag, "PlayUrl...地址为空");
            return;
        }
        mp3ProgressCallback = progressCallback;
        mp3EndCallback = endCallback;
        mp3Source.volume = 1;
        isMp3Playing = true;
        loadCoroutine = StartCoroutine(LoadAndPlay(url));
    }

    /// <summary>
    /// 播放课程音频：已下载到本地的网络地址播本地文件，其余同 PlayUrl；volume 音量 0~1
    /// </summary>
    public void PlayMp3(string path, Action<float, float> progressCallback = null, Action<EAudioEndType> endAction = null, float volume = 1)
    {
        var localPath = path.URLToPath();
        PlayUrl(File.Exists(localPath) ? localPath : path, progressCallback, endAction);
        // Set after PlayUrl because PlayUrl resets the volume to 1.
        mp3Source.volume = volume;
    }

    public void PlayMp3(string path, Action<float, float> progressCallback, Action<EAudioEndType> endCallback)
    {
        PlayMp3(path, progressCallback, endCallback, 1);
    }

    /// <summary>
    /// 当前 mp3 结束(播完或被打断)时调用一次
    /// </summary>
    public void SetMp3EndCallback(Action callback)
    {
        // Call this after PlayUrl or PlayMp3. Starting a clip while another is playing ends the
        // old one, and that fires and clears this action.
        mp3EndAction = callback;
    }

    public void StopMp3()
    {
        if (loadCoroutine != null)
        {
            // Stopping the load coroutine first keeps a pending download from starting playback
            // after the stop.
            StopCoroutine(loadCoroutine);
            loadCoroutine = null;
        }
        mp3Source.Stop();
        Mp3End(EAudioEndType.e5_Break);
    }

    IEnumerator LoadAndPlay(string url)
    {
        var uri = url.StartsWith("http") || url.StartsWith("file:") ? url : "file://" + url;
        using (var req = UnityWebRequestMultimedia.GetAudioClip(uri, AudioType.MPEG))
        {
            yield return req.SendWebRequest();
            // Cleared before either branch, so Update starts checking the source only after
            // loading ends.
            loadCoroutine = null;
            if (req.result != UnityWebRequest.Result.Success)
            {
                CLog.E(_tag, "音频加载失败...." + url + "..." + req.error);
                OnMp3PlayCall?.Invoke(null);
                Mp3End(EAudioEndType.normal);
                yield break;
            }
            mp3Source.clip = DownloadHandlerAudioClip.GetContent(req);
            mp3Source.Play();
            OnMp3PlayCall?.Invoke(mp3Source.clip);
        }
    }

    void Update()
    {
        // Skipping during loading keeps a source that has not yet started from being read as
        // finished.
        if (!isMp3Playing || loadCoroutine != null)
        {
            return;
        }
        if (mp3Source.isPlaying)
        {
            float length = mp3Source.clip.length;
            // Progress is time over length, e.g. 50 s into a 200 s clip reports 0.25 and 50; a
            // zero length reports 1.
            mp3ProgressCallback?.Invoke(length > 0 ? mp3Source.time / length : 1, mp3Source.time);
        }
        else
        {
            Mp3End(EAudioEndType.normal);
        }
    }

    void OnDestroy()
    {
        Mp3End(EAudioEndType.e4_Destroy);
    }

    /// <summary>
    /// 结束当前 mp3，回调只调一次(回调里可以接着播下一个)
    /// </summary>
    void Mp3End(EAudioEndType endType)
    {
        if (!isMp3Playing)
        {
            return;
        }
        isMp3Playing = false;
        // The callbacks are copied and the fields cleared before invoking, so a callback that
        // starts the next clip keeps its own new callbacks. endCallback runs before endAction.
        var endCallback = mp3EndCallback;
        var endAction = mp3EndAction;
        mp3ProgressCallback = null;
        mp3EndCallback = null;
        mp3EndAction = null;
        endCallback?.Invoke(endType);
        endAction?.Invoke();
    }
}
