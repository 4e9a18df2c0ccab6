using System.Collections;
using CSUtils;
using U3dComm;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// 音频播放：课程里的网络/本地 mp3 用一个 AudioSource 播(后播的打断前面的)，按钮音效用 PlayOneShot
/// </summary>
public class AudioManager : U3dSingleton<AudioManager>
{
    private const string _tag = "AudioManager";
    private const string cOpenSoundPath = "Audios/open_sound.mp3";

    AudioSource mp3Source;
    AudioSource effectSource;
    Coroutine loadCoroutine;

    void Awake()
    {
        mp3Source = gameObject.AddComponent<AudioSource>();
        effectSource = gameObject.AddComponent<AudioSource>();
    }

    public bool isPlaying
    {
        get { return mp3Source.isPlaying; }
    }

    /// <summary>
    /// 打开界面的按钮音效
    /// </summary>
    public void PlayOpenSound()
    {
        var clip = MainAssetsManager.Load<AudioClip>(cOpenSoundPath);
        if (clip != null)
        {
            effectSource.PlayOneShot(clip);
        }
    }

    /// <summary>
    /// 播放网络地址(http)或本地路径的音频
    /// </summary>
    public void PlayUrl(string url)
    {
        StopMp3();
        if (string.IsNullOrEmpty(url))
        {
            CLog.E(_tag, "PlayUrl...地址为空");
            return;
        }
        loadCoroutine = StartCoroutine(LoadAndPlay(url));
    }

    public void StopMp3()
    {
        if (loadCoroutine != null)
        {
            StopCoroutine(loadCoroutine);
            loadCoroutine = null;
        }
        mp3Source.Stop();
    }

    IEnumerator LoadAndPlay(string url)
    {
        var uri = url.StartsWith("http") || url.StartsWith("file:") ? url : "file://" + url;
        using (var req = UnityWebRequestMultimedia.GetAudioClip(uri, AudioType.MPEG))
        {
            yield return req.SendWebRequest();
            loadCoroutine = null;
            if (req.result != UnityWebRequest.Result.Success)
            {
                CLog.E(_tag, "音频加载失败...." + url + "..." + req.error);
                yield break;
            }
            mp3Source.clip = DownloadHandlerAudioClip.GetContent(req);
            mp3Source.Play();
        }
    }
}
