/*
 * Keeps two separate views of input: the set of pitches held right now, used by wait mode, and a
 * timestamped press log pruned to the last 1000 ms, used by follow mode. In follow mode,
 * CheckPitchRecord either scores a beat at once from presses already logged or parks it in a
 * pending list. Later RecordPitch or CheckPitchRecord calls settle pending beats, so a beat
 * resolves only when one of these calls arrives.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 键盘/USB MIDI 输入的按键记录(时间戳：毫秒)
/// 等待模式：PitchDown/PitchUp 记当前按着的键，CheckPithDown 看要弹的键是否都按着
/// 跟随模式：RecordPitch 记每次按键的时间，CheckPitchRecord 拿拍子时间前后的按键判定：
///   拍子前 500ms 内已按齐 -> 准(5)或早(1，早于 100ms)；否则等到拍子后 500ms，期间按齐 -> 准(5)或晚(4)，没按齐 -> 错(0)
/// </summary>
public class PitchRecorder
{
    private const ulong EarlyWindow = 500;
    private const ulong LateWindow = 500;
    private const ulong PerfectWindow = 100;

    private sealed class PendingCheck
    {
        internal int beatIndex;
        internal int[] pitchArr;
        internal ulong timeStamp;
        internal Action<int, int> callback;
    }

    private readonly List<int> _downPitchList = new List<int>();
    private readonly List<KeyValuePair<ulong, int>> _recordList = new List<KeyValuePair<ulong, int>>();
    private readonly List<PendingCheck> _pendingList = new List<PendingCheck>();

    public void PitchDown(int pitch)
    {
        if (!_downPitchList.Contains(pitch))
        {
            _downPitchList.Add(pitch);
        }
    }

    public void PitchUp(int pitch)
    {
        _downPitchList.Remove(pitch);
    }

    /// <summary>
    /// 要弹的键是否都按着
    /// </summary>
    public bool CheckPithDown(int[] pitchArr)
    {
        // null gives false, but an empty array gives true because no pitch is missing.
        if (pitchArr == null)
        {
            return false;
        }
        foreach (int pitch in pitchArr)
        {
            if (!_downPitchList.Contains(pitch))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 当前按着的键
    /// </summary>
    public int[] curToneIndexArr()
    {
        return _downPitchList.ToArray();
    }

    public void RecordPitch(ulong timeStamp, int pitch)
    {
        _recordList.Add(new KeyValuePair<ulong, int>(timeStamp, pitch));
        // Example: a press at 10000 drops every entry stamped before 9000; this relies on stamps
        // arriving in rising order.
        _recordList.RemoveAll(pair => pair.Key + EarlyWindow + LateWindow < timeStamp);
        foreach (PendingCheck check in _pendingList.ToArray())
        {
            // Timeout is tested before completion, so a press that finishes the chord after beat +
            // 500 still scores 0. Only presses from the beat time onward count here: a beat at
            // 2000 completed at 2080 scores 5, and completed at 2300 it scores 4.
            if (timeStamp > check.timeStamp + LateWindow)
            {
                _pendingList.Remove(check);
                check.callback(check.beatIndex, 0);
            }
            else if (AllPressed(check.pitchArr, check.timeStamp, timeStamp))
            {
                _pendingList.Remove(check);
                check.callback(check.beatIndex, timeStamp - check.timeStamp > PerfectWindow ? 4 : 5);
            }
        }
    }

    public void CheckPitchRecord(int beatIndex, int[] pitchArr, ulong timeStamp, Action<int, int> callback)
    {
        // 之前没等到的拍子到这里都算错
        foreach (PendingCheck old in _pendingList.ToArray())
        {
            if (timeStamp > old.timeStamp + LateWindow)
            {
                _pendingList.Remove(old);
                old.callback(old.beatIndex, 0);
            }
        }
        // Clamping at 0 keeps the unsigned subtraction from wrapping for beats in the first 500
        // ms.
        ulong from = timeStamp > EarlyWindow ? timeStamp - EarlyWindow : 0;
        if (AllPressed(pitchArr, from, timeStamp))
        {
            ulong last = LastPress(pitchArr, from, timeStamp);
            // Example: a beat at 5000 with 60 pressed at 4700 and 64 at 4850 has its latest first
            // press 150 ms early, so it scores 1; with 64 at 4950 the gap is 50 ms, so it scores
            // 5.
            callback(beatIndex, timeStamp - last > PerfectWindow ? 1 : 5);
            return;
        }
        PendingCheck check = new PendingCheck();
        check.beatIndex = beatIndex;
        // A null or empty chord never passes AllPressed, so it stays pending until a later call
        // times it out as 0.
        check.pitchArr = pitchArr ?? new int[0];
        check.timeStamp = timeStamp;
        check.callback = callback;
        _pendingList.Add(check);
    }

    public void ClearRecord()
    {
        _downPitchList.Clear();
        _recordList.Clear();
        // Pending beats are dropped without their callbacks being called.
        _pendingList.Clear();
    }

    private bool AllPressed(int[] pitchArr, ulong from, ulong to)
    {
        if (pitchArr == null || pitchArr.Length == 0)
        {
            return false;
        }
        foreach (int pitch in pitchArr)
        {
            if (!_recordList.Exists(pair => pair.Value == pitch && pair.Key >= from && pair.Key <= to))
            {
                return false;
            }
        }
        return true;
    }

    // 按齐时最后按下的那个键的时间
    private ulong LastPress(int[] pitchArr, ulong from, ulong to)
    {
        ulong last = from;
        foreach (int pitch in pitchArr)
        {
            ulong first = ulong.MaxValue;
            foreach (KeyValuePair<ulong, int> pair in _recordList)
            {
                if (pair.Value == pitch && pair.Key >= from && pair.Key <= to && pair.Key < first)
                {
                    first = pair.Key;
                }
            }
            if (first > last)
            {
                last = first;
            }
        }
        return last;
    }
}
