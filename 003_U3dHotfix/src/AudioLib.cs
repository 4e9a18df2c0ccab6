/*
 * Compares the pitch classes the audio engine hears in each frame with a wanted set, and reports
 * Success, ByChance, Error or Timeout to the game through a callback. StartRecognize builds one
 * Recognition and stores it in the shared s_curr, then gives the engine the chord pitches. Engine
 * frames arrive in OnToneData and are judged in DealFrame, while AudioLibRunner calls Update every
 * Unity frame to count playing time toward maxWaitSec. s_isPlay gates both the comparison and the
 * timing, and s_lastSuccessKey carries the last successful chord from one recognition into the
 * next.
 */
using System;
using System.Collections.Generic;
using CSUtils;
using UnityEngine;

/// <summary>
/// 识别结果。同义的写法取同一个值
/// </summary>
public enum EAuidoJudgeType
{
    /// <summary>想要的音都听到了</summary>
    Success = 1,
    /// <summary>
    /// Several spellings share one value, so comparing or switching on any of them matches the
    /// others, and ToString of a shared value gives back one of the names, not necessarily the one
    /// that was written.
    /// </summary>
    success = 1,
    e1_success = 1,
    Right = 1,
    /// <summary>听到了别的音</summary>
    Error = 2,
    failed = 2,
    e2_timePassEvenFail = 2,
    Invalid = 2,
    /// <summary>maxWaitSec 内没有识别成功(识别继续)</summary>
    Timeout = 3,
    TimeOut = 3,
    e3_timeout = 3,
    timeoutBack = 3,
    NotSound = 3,
    /// <summary>想要的音听到了，但同时有多余的音</summary>
    ByChance = 4,
}

/// <summary>
/// 单音/和弦识别：把引擎(AudioProcess)每帧听到的音和要弹的音比对，结果回调给游戏
/// StartRecognize(pitchArr, refPitchArr, maxWaitSec, owner, cb ...)
///   pitchArr           要弹的音(MIDI)，按音名(pitch % 12)比对；null 或空 = 只关掉上一个识别
///   refPitchArr        可以听到但不算错的音(前一个音、延音、后面的弦 ...)
///   isBlurry           模糊识别：要的音听到就成功，多余的音不算(不回调 Error / ByChance)
///   isAllowTonesRepeat 开始后 0.5 秒内听到和上一次成功完全相同的音也算(否则当作上一次的余音不理)
///   CurScoreAlloweds   听到这些音名(0..11)就够了(不给时要听到 pitchArr 的全部音名)
///   成功(Success / ByChance)后识别结束；错音(Error)每帧回调，识别继续；
///   每过 maxWaitSec(只在 SetIsPlay(true) 时计时)回调一次 Timeout，识别继续
///   tonesRepeatCount：同样的错音连续出现的次数 / 第几次超时
///   owner 销毁后识别自动取消
/// </summary>
public static class AudioLib
{
    private const string _tag = "AudioLib";
    /// <summary>
    /// DealFrame keeps only the newest ten 12-slot frames for callbacks and drops older ones from
    /// the front.
    /// </summary>
    private const int MaxFrameCount = 10;
    /// <summary>
    /// Seconds of playing time after a start during which a chord identical to the previous success
    /// is skipped as its ringing tail, unless isAllowTonesRepeat is set.
    /// </summary>
    private const float RingingTime = 0.5f;

    /// <summary>
    /// Holds the state of one recognition; each StartRecognize replaces it rather than resetting
    /// it.
    /// </summary>
    private sealed class Recognition
    {
        /// <summary>
        /// Pitch classes 0..11 of pitchArr; hearing them never counts as wrong.
        /// </summary>
        internal HashSet<int> wanted = new HashSet<int>();
        /// <summary>
        /// Pitch classes of refPitchArr, which may be heard without counting as wrong.
        /// </summary>
        internal HashSet<int> accepted = new HashSet<int>();
        /// <summary>
        /// The classes that must all sound in one frame for success; this is either
        /// CurScoreAlloweds or the very same set object as wanted.
        /// </summary>
        internal HashSet<int> required = new HashSet<int>();
        internal float maxWaitSec;
        internal GameObject owner;
        /// <summary>
        /// Separates "no owner given" from "owner destroyed later", because a destroyed
        /// UnityEngine.Object compares equal to null.
        /// </summary>
        internal bool hasOwner;
        internal Action<EAuidoJudgeType, float[][], int> callback;
        internal bool isBlurry;
        internal bool isAllowTonesRepeat;
        /// <summary>
        /// Reset to 0 at each Timeout, so waitTime + timeoutCount * maxWaitSec is the total playing
        /// time since the start.
        /// </summary>
        internal float waitTime;
        internal int timeoutCount;
        internal string lastErrorKey;
        /// <summary>
        /// Length of the current run of Errors that carry the same wrong set (lastErrorKey).
        /// </summary>
        internal int errorRepeatCount;
        internal List<float[]> frames = new List<float[]>();
        /// <summary>
        /// Set on success; it stops both DealFrame and Update for this object.
        /// </summary>
        internal bool isEnd;
    }

    /// <summary>
    /// Only one recognition is active at a time; every stop or cancel path just nulls this, so
    /// later engine frames find nothing to match.
    /// </summary>
    private static Recognition s_curr;
    /// <summary>
    /// Sorted key of the classes heard at the last success, e.g. "0,4,7"; it outlives the
    /// recognition it came from.
    /// </summary>
    private static string s_lastSuccessKey;
    private static bool s_isPlay = true;
    private static Action<float> s_volumeCallback;
    /// <summary>
    /// Kept in a static readonly field so the delegate handed to native code stays referenced and
    /// is not collected while the engine can still call it.
    /// </summary>
    private static readonly ChordToneCallBackDelegate s_toneCallback = OnToneData;

    public static bool hasBackAudioFile
    {
        get { return AudioProcess.AudioTrackCount > 0; }
    }

    public static void initAudioProcess()
    {
        CLog.i(_tag, "initAudioProcess");
        s_curr = null;
        s_isPlay = true;
        // The engine is reset, created in recognize mode at 32000, initialised and started before
        // the chord callback is registered.
        AudioProcess.resetAudioSession(12);
        AudioProcess.create(32000, APMode.AP_RECOGNIZE);
        AudioProcess.audioInit();
        AudioProcess.start();
        AudioProcess.audioCallBackWith<ChordToneCallBackDelegate>(s_toneCallback, APCallbackType.kChordToneCallBack);
        // Enables the runner so that Update keeps ticking the wait timer.
        AudioLibRunner.Instance.enabled = true;
    }

    public static void freeAudioProcess()
    {
        CLog.i(_tag, "freeAudioProcess");
        // s_curr is cleared before the engine is paused, so any frames still arriving are ignored;
        // passing null unregisters the chord callback.
        s_curr = null;
        AudioProcess.enableCal(0);
        AudioProcess.pause();
        AudioProcess.audioCallBackWith<ChordToneCallBackDelegate>(null, APCallbackType.kChordToneCallBack);
    }

    /// <summary>
    /// 单音/和弦识别模式
    /// </summary>
    public static void InitSinglehord()
    {
        AudioProcess.setPlayType(0);
        // Registers the chord callback again, since freeAudioProcess clears it.
        AudioProcess.audioCallBackWith<ChordToneCallBackDelegate>(s_toneCallback, APCallbackType.kChordToneCallBack);
        AudioProcess.enableChordCal(1);
        AudioProcess.enableCal(1);
    }

    /// <summary>
    /// 节奏识别模式(逐拍，见 AudioLibRhythm)
    /// </summary>
    public static void InitRhythm()
    {
        AudioProcess.setPlayType(1);
        AudioProcess.enableOnsetCal(1);
        AudioProcess.enableCal(1);
    }

    /// <summary>
    /// 节奏识别模式2(静态谱练习)
    /// </summary>
    public static void InitRhythmMode2()
    {
        AudioProcess.setPlayType(2);
        AudioProcess.enableOnsetCal(1);
        AudioProcess.enableCal(1);
    }

    /// <summary>
    /// 暂停时不计时、不比对
    /// </summary>
    public static void SetIsPlay(bool isPlay)
    {
        s_isPlay = isPlay;
    }

    /// <summary>
    /// 停止识别，引擎不再计算
    /// </summary>
    public static void Stop()
    {
        // Unlike RecognizeCancel, this also switches off chord, onset and overall calculation in
        // the engine.
        s_curr = null;
        AudioProcess.enableChordCal(0);
        AudioProcess.enableOnsetCal(0);
        AudioProcess.enableCal(0);
    }

    public static void RecognizeCancel()
    {
        s_curr = null;
    }

    /// <summary>
    /// 当前没有进行中的识别
    /// </summary>
    public static bool IsEnd()
    {
        // Also true after a success, so callers cannot tell a finished recognition from no
        // recognition at all.
        return s_curr == null || s_curr.isEnd;
    }

    /// <summary>
    /// 每帧的音量(dB，听到的最大振幅，没声音 -160)
    /// </summary>
    public static void SetVolumeCallback(Action<float> callback)
    {
        // Called for every ToneData the engine delivers, even when no recognition is active.
        s_volumeCallback = callback;
    }

    /// <summary>
    /// 和弦必须听到的音名(0..11)：根音(和弦名的第一个字母，可带 #/b)，和前一个和弦没有的音。
    /// 例：C(60,64,67) 前一个 G(55,59,62,67) -> 根音 0，加上 4 = [0, 4]
    /// </summary>
    public static int[] GetMustHaveToneIndexArr(string chordName, int[] pitchArr, int[] prePitchArr)
    {
        // Null arrays give empty sets, so with no previous chord every class of the chord is
        // required; the root is added only when its letter is among pitchArr's classes. Example:
        // "Am", (57,60,64), previous null gives root 9, then 0 and 4.
        List<int> list = new List<int>();
        int root = RootToneIndex(chordName);
        HashSet<int> chordTones = ToneIndexSet(pitchArr);
        if (root >= 0 && chordTones.Contains(root))
        {
            list.Add(root);
        }
        HashSet<int> preTones = ToneIndexSet(prePitchArr);
        foreach (int tone in chordTones)
        {
            if (!preTones.Contains(tone) && !list.Contains(tone))
            {
                list.Add(tone);
            }
        }
        return list.ToArray();
    }

    public static void StartRecognize(int[] pitchArr, int[] refPitchArr, float maxWaitSec, GameObject owner,
        Action<EAuidoJudgeType, float[][], int> callback, bool isBlurry = false, bool isAllowTonesRepeat = false,
        int[] CurScoreAlloweds = null)
    {
        // The previous recognition is dropped first, so a null or empty pitchArr leaves nothing
        // active and the engine flags untouched.
        s_curr = null;
        if (pitchArr == null || pitchArr.Length == 0)
        {
            return;
        }
        Recognition r = new Recognition();
        r.wanted = ToneIndexSet(pitchArr);
        r.accepted = ToneIndexSet(refPitchArr);
        // Example: pitchArr {48,64,67} with no CurScoreAlloweds gives wanted = required = {0,4,7};
        // CurScoreAlloweds {0} would need only C.
        r.required = CurScoreAlloweds != null && CurScoreAlloweds.Length > 0 ? new HashSet<int>(CurScoreAlloweds) : r.wanted;
        r.maxWaitSec = maxWaitSec;
        r.owner = owner;
        r.hasOwner = owner != null;
        r.callback = callback;
        r.isBlurry = isBlurry;
        r.isAllowTonesRepeat = isAllowTonesRepeat;
        // Stored before the engine is switched on, so the first frames after enableCal already
        // find it.
        s_curr = r;
        CLog.i(_tag, "StartRecognize pitchArr=" + string.Join(",", pitchArr) + " maxWaitSec=" + maxWaitSec);
        AudioLibRunner.Instance.enabled = true;
        AudioProcess.audioCallBackWith<ChordToneCallBackDelegate>(s_toneCallback, APCallbackType.kChordToneCallBack);
        AudioProcess.setChordPitchArr(pitchArr);
        AudioProcess.enableChordCal(1);
        AudioProcess.enableCal(1);
    }

    // ---- 引擎回调 ----

    [AOT.MonoPInvokeCallback(typeof(ChordToneCallBackDelegate))]
    private static void OnToneData(IntPtr toneDataArrPtr, int length)
    {
        // The engine passes a native pointer and a count; each converted ToneData is handled in
        // order.
        ToneData[] toneDataArr = AudioProcess.convertToneDataArr(toneDataArrPtr, length);
        foreach (ToneData toneData in toneDataArr)
        {
            if (s_volumeCallback != null)
            {
                // Decibels are 20·log10(amplitude); e.g. freAmp 0.1 gives -20, and zero or
                // negative amplitude gives -160.
                s_volumeCallback(toneData.freAmp > 0f ? 20f * (float)Math.Log10(toneData.freAmp) : -160f);
            }
            DealFrame(toneData);
        }
    }

    private static void DealFrame(ToneData toneData)
    {
        // Works on one local snapshot, even if s_curr is replaced while this frame is being
        // handled.
        Recognition r = s_curr;
        // A frame that arrives while paused, after the end, with no recognition or with a dead
        // owner is dropped without being stored.
        if (r == null || r.isEnd || !s_isPlay || !OwnerAlive(r))
        {
            return;
        }
        // Twelve slots, one per pitch class, with 1 for each class heard; this is the format
        // handed to the callback.
        float[] frame = new float[12];
        HashSet<int> heard = new HashSet<int>();
        if (toneData.chord_freArr != null)
        {
            foreach (float fre in toneData.chord_freArr)
            {
                int tone = FreToToneIndex(fre);
                if (tone >= 0)
                {
                    heard.Add(tone);
                    frame[tone] = 1f;
                }
            }
        }
        // Silent frames neither get stored nor break the Error streak.
        if (heard.Count == 0)
        {
            return;
        }
        string heardKey = ToneKey(heard);
        // Elapsed playing time is waitTime plus the completed timeouts. Within the first 0.5 s,
        // hearing exactly the last success again (e.g. "0,4,7" right after C major) is treated as
        // ringing and skipped before it is stored or judged.
        if (!r.isAllowTonesRepeat && r.waitTime + r.timeoutCount * r.maxWaitSec < RingingTime && heardKey == s_lastSuccessKey)
        {
            return;
        }
        r.frames.Add(frame);
        if (r.frames.Count > MaxFrameCount)
        {
            r.frames.RemoveAt(0);
        }
        // Wrong classes are those heard that are neither wanted nor accepted.
        List<int> wrong = new List<int>();
        foreach (int tone in heard)
        {
            if (!r.wanted.Contains(tone) && !r.accepted.Contains(tone))
            {
                wrong.Add(tone);
            }
        }
        // Extra classes do not block success. Example: required {0,4,7} and heard {0,2,4,7}, where
        // 2 is not accepted, gives ByChance, or Success when isBlurry.
        if (heard.IsSupersetOf(r.required))
        {
            r.isEnd = true;
            // isEnd and the key are set before the callback, so a StartRecognize issued from
            // inside the callback already sees the new key.
            s_lastSuccessKey = heardKey;
            EAuidoJudgeType result = wrong.Count > 0 && !r.isBlurry ? EAuidoJudgeType.ByChance : EAuidoJudgeType.Success;
            Callback(r, result, 1);
        }
        else if (wrong.Count > 0 && !r.isBlurry)
        {
            string key = ToneKey(wrong);
            // Each Error that carries the same sorted wrong set as the previous Error adds one, so
            // "1" three times gives 1, 2, 3, then "1,6" restarts at 1.
            r.errorRepeatCount = key == r.lastErrorKey ? r.errorRepeatCount + 1 : 1;
            r.lastErrorKey = key;
            Callback(r, EAuidoJudgeType.Error, r.errorRepeatCount);
        }
    }

    /// <summary>
    /// 每帧：播放中累计等待时间，到 maxWaitSec 回调 Timeout
    /// </summary>
    internal static void Update(float deltaTime)
    {
        Recognition r = s_curr;
        if (r == null || r.isEnd)
        {
            return;
        }
        // Checked before the pause test, so a destroyed owner clears s_curr even while paused.
        if (!OwnerAlive(r))
        {
            CLog.i(_tag, "识别对象已销毁，取消识别");
            s_curr = null;
            return;
        }
        if (!s_isPlay)
        {
            return;
        }
        r.waitTime += deltaTime;
        // The small epsilon lets float sums that fall just short still fire. Example: maxWaitSec 3
        // fires at 3 s with count 1, then at 6 s of playing time with count 2.
        if (r.waitTime + 0.0001f >= r.maxWaitSec)
        {
            r.waitTime = 0;
            r.timeoutCount++;
            Callback(r, EAuidoJudgeType.Timeout, r.timeoutCount);
        }
    }

    private static void Callback(Recognition r, EAuidoJudgeType result, int tonesRepeatCount)
    {
        CLog.i(_tag, "识别结果 " + result + " tonesRepeatCount=" + tonesRepeatCount);
        if (r.callback == null)
        {
            return;
        }
        // An exception from the game's callback is logged here and does not reach the engine
        // callback or Update; frames goes out as a new outer array over the same frame arrays.
        try
        {
            r.callback(result, r.frames.ToArray(), tonesRepeatCount);
        }
        catch (Exception ex)
        {
            CLog.Ex(_tag, "识别回调出错", ex);
        }
    }

    private static bool OwnerAlive(Recognition r)
    {
        return !r.hasOwner || r.owner != null;
    }

    private static HashSet<int> ToneIndexSet(int[] pitchArr)
    {
        HashSet<int> set = new HashSet<int>();
        if (pitchArr != null)
        {
            foreach (int pitch in pitchArr)
            {
                if (pitch >= 0)
                {
                    // Only the pitch class matters, so 60 and 72 both give 0, and negative pitches
                    // are skipped.
                    set.Add(pitch % 12);
                }
            }
        }
        return set;
    }

    private static string ToneKey(IEnumerable<int> tones)
    {
        List<int> list = new List<int>(tones);
        // Sorting makes the key independent of set order: {7,0,4} gives "0,4,7".
        list.Sort();
        return string.Join(",", list);
    }

    private static int FreToToneIndex(float fre)
    {
        if (fre <= 0f)
        {
            return -1;
        }
        // Nearest MIDI note, taking 440 Hz as 69 and 12 steps per octave; e.g. 261.63 Hz gives 60,
        // which is class 0. The double modulo keeps negative pitches inside 0..11.
        int pitch = (int)Math.Round(69 + 12 * Math.Log(fre / 440.0, 2.0));
        return ((pitch % 12) + 12) % 12;
    }

    private static int RootToneIndex(string chordName)
    {
        if (string.IsNullOrEmpty(chordName))
        {
            return -1;
        }
        // A letter's position in the spaced string is its semitone: C 0, D 2, E 4, F 5, G 7, A 9,
        // B 11. The first letter may be lowercase, but the flat sign must be a lowercase b.
        int index = "C D EF G A B".IndexOf(char.ToUpperInvariant(chordName[0]));
        if (index < 0)
        {
            return -1;
        }
        if (chordName.Length > 1 && chordName[1] == '#')
        {
            index++;
        }
        else if (chordName.Length > 1 && chordName[1] == 'b')
        {
            index--;
        }
        // Sharps and flats wrap around: Cb gives -1, which becomes 11, and B# gives 12, which
        // becomes 0.
        return (index + 12) % 12;
    }
}

/// <summary>
/// 每帧驱动 AudioLib 的等待计时
/// </summary>
public class AudioLibRunner : U3dSingleton<AudioLibRunner>
{
    void Update()
    {
        // Uses the scaled delta, so wait time does not advance while Time.timeScale is 0.
        AudioLib.Update(Time.deltaTime);
    }
}
