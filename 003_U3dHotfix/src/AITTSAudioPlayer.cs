/*
 * Plays MP3 audio through one AudioSource that the component adds to its own GameObject when it
 * wakes. Byte data is first written to a file: a temp file in persistent data, or an existing file
 * under streaming assets. The same coroutine then loads that file through WWW, sets it as the
 * source's clip and plays it. When a callback is given, a second coroutine waits for the clip's
 * length and then calls it, and _finishCoroutine tracks one such wait at a time. StopMp3 halts
 * playback and all coroutines, which also cancels any pending callback.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using com.immusician.common;
using UnityEngine.Events;
using UnityEngine.Networking;

public class AITTSAudioPlayer : UnitySingleton<AITTSAudioPlayer>
{

    private string soundEffectPath;
    private string audioPath;
    private AudioSource _audioSource;
    private Coroutine _finishCoroutine;
    void Awake()
    {
        // The source is created here, so the other methods that use _audioSource depend on Awake
        // having already run.
        _audioSource = gameObject.AddComponent<AudioSource>();
    }

    public void StopMp3()
    {
        if (_audioSource.isPlaying)
        {
            _audioSource.Stop();
            _audioSource.clip = null;
        }
        // This runs even when nothing is playing, so pending loads and finish callbacks are
        // cancelled in every case.
        StopAllCoroutines();
    }

    public delegate void OnMp3PlayDel(AudioClip clip);

    public void playMp3(string filePath, UnityAction callback = null)
    {
        StartCoroutine(loadPlayLocalAudio(filePath, callback));
    }

    public void playData(byte[] mp3data, UnityAction callback)
    {
        // Every call reuses the same path, so new data replaces the file of the previous clip.
        string filePath = Application.persistentDataPath + "/temp.mp3";
        if (File.Exists(filePath))
        {
            File.Delete(filePath);
        }
        FileStream fs = new FileStream(filePath, FileMode.Create);
        fs.Write(mp3data, 0, mp3data.Length);
        fs.Flush();
        fs.Close();
        fs.Dispose();
        // Stopping coroutines before the load drops any earlier load or pending callback, so only
        // the newest data plays and reports its end.
        StopAllCoroutines();
        StartCoroutine(loadPlayLocalAudio(filePath, callback));
    }

    IEnumerator LoadAndPlayOneShotMusic(string filepath)
    {

        if (File.Exists(filepath))
        {
            // Only paths of existing files get the file scheme prefix; any other string goes to
            // the request unchanged.
            filepath = "file:///" + filepath;
        }

        using (UnityWebRequest uwr = UnityWebRequestMultimedia.GetAudioClip(filepath, AudioType.MPEG))
        {
            yield return uwr.SendWebRequest();

            if (uwr.isNetworkError)
            {
                Debug.LogError(uwr.error);
            }
            else
            {
                AudioClip clip = DownloadHandlerAudioClip.GetContent(uwr);
                // PlayOneShot leaves the source's clip as it is, so this sound can overlap a clip
                // started by loadPlayLocalAudio.
                _audioSource.PlayOneShot(clip);
            }
        }
    }

    /// <summary>
    /// 加载并播放本地音频
    /// </summary>
    /// <param name="mp3Url"></param>
    /// <returns></returns>
    IEnumerator loadPlayLocalAudio(string mp3Url, UnityAction callback)
    {
        // The file prefix is always added here, so callers must pass a local file path.
        WWW www = new WWW("file:///" + mp3Url);
        yield return www;
        if (www.error == null && www.isDone)
        {
            if (_audioSource != null)
            {
                _audioSource.clip = www.GetAudioClip(false, false, AudioType.MPEG);
                _audioSource.Play();
                if (callback != null)
                {
                    // The clip length is in seconds, as WaitForSeconds expects; for a 3.5 s clip
                    // the callback fires about 3.5 s after Play.
                    float waitTime = _audioSource.clip.length;
                    if (_finishCoroutine != null)
                    {
                        // The previous wait is stopped so its callback cannot fire while the new
                        // clip is playing.
                        StopCoroutine(_finishCoroutine);
                    }
                    _finishCoroutine = StartCoroutine(AudioPlayFinished(waitTime, callback));
                }
                else
                {
                    if (_finishCoroutine != null)
                    {
                        StopCoroutine(_finishCoroutine);
                    }
                    // With no callback, a pending callback from the previous clip is cancelled and
                    // the tracker is cleared.
                    _finishCoroutine = null;
                }
            }
            else
            {
                Debug.Log("AudioSource is null");
            }
        }
        else
        {
            Debug.Log("loadPlayLocalAudio failed");
        }
        www.Dispose();
    }

    /// <summary>
    /// 协程调用播放结束的方法
    /// </summary>
    /// <param name="time">时间长度</param>
    /// <param name="callback">回调</param>
    /// <returns></returns>
    IEnumerator AudioPlayFinished(float time, UnityAction callback)
    {

        // WaitForSeconds counts scaled game time, so changing Time.timeScale shifts when the
        // callback runs.
        yield return new WaitForSeconds(time);
        callback();
    }

    public void writeLocalMp3(string name, byte[] mp3data, UnityAction callback)
    {
        string filePath = Application.streamingAssetsPath + "/mp3/baseCourse/" + name + ".mp3";
        // FileMode.Open throws if the file is missing; the truncation that follows keeps leftover
        // bytes of a longer old file from trailing the new data.
        FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite);
        fs.Seek(0, SeekOrigin.Begin);//定位到索引0开始的位置
        fs.SetLength(0);//把索引0后面的所有字符删除
        fs.Write(mp3data, 0, mp3data.Length);
        fs.Flush();
        fs.Close();
        fs.Dispose();
        StopAllCoroutines();
        StartCoroutine(loadPlayLocalAudio(filePath, callback));
    }
}
