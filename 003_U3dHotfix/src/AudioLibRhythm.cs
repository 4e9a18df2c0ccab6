/*
 * Judges rhythm beats. When a beat reaches the line, Collision either sends the engine an
 * AudioEvent with the beat's expected and tied frequencies, or, in click-screen mode, queues the
 * beat for a tap. Results come from OnAudioResult, from ClickScreenRecognize on a tap, or from a
 * 0.3 s delay that judges an untapped beat as state 0. All of them pass through Judge, which
 * reports each beat to the game once. startAudioProcess must run first, since it stores the beats,
 * the track and the callback in static fields that every path reads.
 */
using System;
using System.Collections.Generic;
using CSUtils;
using U3dUtils;
using UnityEngine;

/// <summary>
/// 节奏识别结果：isSuccess，state(引擎状态 0 错 / 1 早 / 4 晚 / 5 准)，拍子索引，分数(0/40/50/60)
/// </summary>
public delegate void OnRecognizeCallback(bool isSuccess, int state, int beatIndex, int score);

/// <summary>
/// 节奏识别：拍子走到判定线时 Collision 把这一拍交给引擎(AudioProcess.audioDispatch)，
/// 引擎按拍子时间前后听到的音回调结果，换算成 state/分数 回调给游戏
/// recognizeType 0 = 清掉判定记录；1 = 要听到这一拍的音；其它(扫弦 4 ...) = 听到声音就算；送出拍子时引擎开始计算(AudioLib.Stop 之后也是)
/// 点屏识别(isClickScreen)：不听声音，拍子到判定线后 0.3 秒内点一下屏幕算弹了最早一个还没判定的拍子，没点算错
/// </summary>
public class AudioLibRhythm
{
    private const string _tag = "AudioLibRhythm";
    private const float ClickWindow = 0.3f;

    private static BeatRender[] s_beatRenderArr;
    private static TrackRender s_trackRender;
    private static bool s_hasBgAudio;
    private static bool s_isClickScreen;
    private static bool s_isMetronomeOn;
    private static OnRecognizeCallback s_callback;
    /// <summary>
    /// Beats already reported; cleared by recognizeType 0 or by a new start.
    /// </summary>
    private static readonly HashSet<int> s_judgedBeats = new HashSet<int>();
    /// <summary>
    /// Beats waiting for a tap, each with the real time it reached the line, oldest first.
    /// </summary>
    private static readonly List<KeyValuePair<int, float>> s_clickBeats = new List<KeyValuePair<int, float>>();
    /// <summary>
    /// The static field keeps the native-called delegate alive.
    /// </summary>
    private static readonly CallBackDelegate s_resultCallback = OnAudioResult;

    public static void startAudioProcess(BeatRender[] beatRenderArr, TrackRender trackRender, int stringNum, bool hasBgAudio,
        bool isClickScreen, OnRecognizeCallback callback)
    {
        CLog.i(_tag, $"startAudioProcess beats={(beatRenderArr == null ? 0 : beatRenderArr.Length)} stringNum={stringNum} hasBgAudio={hasBgAudio} isClickScreen={isClickScreen}");
        s_beatRenderArr = beatRenderArr;
        s_trackRender = trackRender;
        s_hasBgAudio = hasBgAudio;
        s_isClickScreen = isClickScreen;
        s_callback = callback;
        s_judgedBeats.Clear();
        s_clickBeats.Clear();
        AudioProcess.audioCallBackWith<CallBackDelegate>(s_resultCallback, APCallbackType.strict_result_dispatch);
        // Background audio or the metronome turns on the engine's filtering of known sound.
        AudioProcess.enableES(s_hasBgAudio || s_isMetronomeOn ? 1 : 0);
        AudioProcess.enableOnsetCal(1);
        AudioProcess.enableCal(1);
    }

    /// <summary>
    /// 节拍器开着时引擎要滤掉它的声音
    /// </summary>
    public static void SetMetronomeOn(bool isOn)
    {
        s_isMetronomeOn = isOn;
        AudioProcess.enableES(s_hasBgAudio || s_isMetronomeOn ? 1 : 0);
    }

    public static void Collision(int recognizeType, int beatIndex, GameObject go)
    {
        if (recognizeType == 0)
        {
            s_judgedBeats.Clear();
            s_clickBeats.Clear();
            return;
        }
        if (s_beatRenderArr == null || beatIndex < 0 || beatIndex >= s_beatRenderArr.Length)
        {
            CLog.Ex(_tag, $"Collision 拍子索引越界....{beatIndex}");
            return;
        }
        // Removing the index lets the same beat be judged again when it comes round a second time.
        s_judgedBeats.Remove(beatIndex);
        BeatRender beatRender = s_beatRenderArr[beatIndex];
        if (s_isClickScreen)
        {
            // Unscaled real time, so the tap offset is not affected by Time.timeScale.
            KeyValuePair<int, float> clickBeat = new KeyValuePair<int, float>(beatIndex, Time.realtimeSinceStartup);
            s_clickBeats.Add(clickBeat);
            CDelay.Delay(ClickWindow, false).onCallback = (delay) =>
            {
                // Remove succeeds only if no tap took this beat, which is then judged as state 0
                // with score 0; a tapped beat is already gone, so nothing happens here.
                if (s_clickBeats.Remove(clickBeat))
                {
                    Judge(0, clickBeat.Key);
                }
            };
            return;
        }
        List<int> pitchList = new List<int>();
        List<int> tieList = new List<int>();
        // Only type 1 collects notes; other types send empty frequency lists. The pitch comes from
        // pitchArr by note position, falling back to the note's fret when pitchArr is missing or
        // too short, and tied notes are sent separately.
        if (recognizeType == 1 && beatRender.noteRenderArr != null)
        {
            for (int i = 0; i < beatRender.noteRenderArr.Length; i++)
            {
                NoteRender note = beatRender.noteRenderArr[i];
                int pitch = beatRender.pitchArr != null && i < beatRender.pitchArr.Length ? beatRender.pitchArr[i] : note.fret;
                if (note.isTied == 1)
                {
                    tieList.Add(pitch);
                }
                else
                {
                    pitchList.Add(pitch);
                }
            }
        }
        AudioEvent audioEvent = new AudioEvent();
        audioEvent.beatIndex = beatIndex;
        audioEvent.soundArr = beatRender.soundArr;
        audioEvent.duration = beatRender.beatTime;
        audioEvent.timeStamp = AudioProcess.getTimeStamp();
        audioEvent._tuneArr = s_trackRender.tuneArr;
        audioEvent._adKey = s_trackRender._adKey;
        audioEvent.sfftFlag = 1;
        audioEvent.sfft_isFirst = 1;
        audioEvent.sfft_enableDetectEndPoint = 1;
        audioEvent.sfft_referFreArr = AudioProcess.convertPitchArrToFreArr(pitchList.ToArray());
        audioEvent.sfft_tieFreArr = AudioProcess.convertPitchArrToFreArr(tieList.ToArray());
        audioEvent.sfft_validFreArr = new float[0];
        // 暂停(AudioLib.Stop)后接着走的拍子(错误回退倒计时后)也要识别：送拍子时引擎开始计算
        AudioProcess.enableOnsetCal(1);
        AudioProcess.enableCal(1);
        AudioProcess.audioDispatch(audioEvent);
    }

    /// <summary>
    /// 点屏：最早一个还没判定、在判定窗口内的拍子算弹中
    /// </summary>
    public void ClickScreenRecognize()
    {
        float now = Time.realtimeSinceStartup;
        // First discards beats that an earlier path already judged, then takes the oldest beat
        // still waiting.
        s_clickBeats.RemoveAll(pair => s_judgedBeats.Contains(pair.Key));
        if (s_clickBeats.Count == 0)
        {
            return;
        }
        KeyValuePair<int, float> beat = s_clickBeats[0];
        s_clickBeats.RemoveAt(0);
        // Milliseconds since the beat reached the line; e.g. a tap 0.12 s later gives 120, which
        // is mapped through getNewStatus with state 5.
        int offsetTime = (int)Math.Round((now - beat.Value) * 1000f);
        Judge(AudioProcess.getNewStatus(5, offsetTime), beat.Key);
    }

    [AOT.MonoPInvokeCallback(typeof(CallBackDelegate))]
    private static void OnAudioResult(int status, int reserve, int isExistEndPoint, int offsetTime, int packageLength, int collisionIndex)
    {
        // The reserve argument carries the beat index that was dispatched.
        Judge(AudioProcess.getNewStatus(status, offsetTime), reserve);
    }

    private static void Judge(int state, int beatIndex)
    {
        // 同一拍只回调一次(点屏和引擎都可能给结果)
        if (!s_judgedBeats.Add(beatIndex))
        {
            return;
        }
        // States 5, 2 and 3 score 60, state 4 scores 50, state 1 scores 40, and anything else
        // scores 0; isSuccess is simply state != 0.
        int score = state == 5 || state == 2 || state == 3 ? 60 : state == 4 ? 50 : state == 1 ? 40 : 0;
        CLog.i(_tag, $"识别结果 beatIndex={beatIndex} state={state} score={score}");
        if (s_callback != null)
        {
            s_callback(state != 0, state, beatIndex, score);
        }
    }
}
