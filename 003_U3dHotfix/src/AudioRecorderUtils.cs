/*
 * Tracks practice-recording state on the Unity side: which GameObject owns the recording, its
 * unscaled running time, and the upload token and key. Starting for a different owner resets the
 * time and makes the engine begin a new record file, and Update stops counting once the owner has
 * been destroyed.
 */
using CSUtils;
using UnityEngine;

/// <summary>
/// 练习录音：录音本身在设备上，这里只记录状态(录了多久、属于哪个游戏物体、上传凭证)，
/// 每次新开录音时让引擎新建录音文件
/// </summary>
public class AudioRecorderUtils : U3dSingleton<AudioRecorderUtils>
{
    private const string _tag = "AudioRecorderUtils";

    private bool _isRecording;
    private float _recordSeconds;
    private string _uploadToken;
    private string _uploadKey;
    private GameObject _owner;

    public void startAudioRecorder(GameObject owner)
    {
        // Resuming for the same owner after a pause keeps both the accumulated time and the
        // current file.
        if (_owner != owner)
        {
            _owner = owner;
            _recordSeconds = 0;
            AudioProcess.resetWriteRecordFile();
        }
        _isRecording = true;
        CLog.i(_tag, "开始录音 " + (owner == null ? "" : owner.name));
    }

    public void pauseAudioRecorder()
    {
        _isRecording = false;
        CLog.i(_tag, "暂停录音 " + _recordSeconds.ToString("0.##") + "s");
    }

    public void GameEnd()
    {
        _isRecording = false;
        _owner = null;
        CLog.i(_tag, "录音结束 " + _recordSeconds.ToString("0.##") + "s");
    }

    public void SetUploadInfo(string token, string key)
    {
        _uploadToken = token;
        _uploadKey = key;
        CLog.i(_tag, "上传信息 key=" + _uploadKey + " token=" + (string.IsNullOrEmpty(_uploadToken) ? "无" : "有"));
    }

    void Update()
    {
        // 录音对象销毁了就停
        if (_isRecording && _owner == null)
        {
            _isRecording = false;
        }
        if (_isRecording)
        {
            // Unscaled time keeps counting even when Time.timeScale is 0.
            _recordSeconds += Time.unscaledDeltaTime;
        }
    }
}
