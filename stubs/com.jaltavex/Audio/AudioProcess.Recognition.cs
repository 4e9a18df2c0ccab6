// Stand-in for the maker's native audio engine (com.jaltavex.AudioProcess), its microphone / pitch / chord / beat recognition: there is
// no microphone, so the engine reports to its registered callbacks only what a run or a test feeds it, on the frame clock (Time.
// realtimeSinceStartup) and on the main thread (the feeding call itself, or the end of a frame):
//   AudioProcess.FeedTunerFrequency(fre, amp)  one tuner reading -> the kTunerFreCallBack callback, while tune calculation is on;
//   AudioProcess.FeedPitches(midi...)          one analysed frame in which these MIDI pitches sound (none = silence) -> the tuner callback
//                                              (first pitch), the kChordToneCallBack callback (ToneData, while chord calculation is on) and
//                                              the beats sent with audioDispatch (strict_result_dispatch callback).
// Nothing is reported unless the session is started (start) and calculation is on (enableCal(1)). A dispatched beat is answered 5
// (right) when a fed frame holds every pitch class it wants, from 0.15 s before its timeStamp to the end of its duration (at least
// 0.2 s), with offsetTime the ms from timeStamp to that frame; otherwise 0 once the window has passed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.jaltavex.Audio
{
    public static partial class AudioProcess
    {
        private const double EarlyWindow = 0.15;
        private const double MinLateWindow = 0.2;

        private sealed class Frame
        {
            internal double time;
            internal int[] pitches;
        }

        private sealed class PendingEvent
        {
            internal AudioEvent ev;
            internal double time;
            internal double end;
            internal bool heardSound;
        }

        private static bool s_created;
        private static bool s_started;
        private static bool s_calEnabled;
        private static bool s_tuneCal;
        private static bool s_chordCal;
        private static bool s_onsetCal;
        private static bool s_esEnabled;
        private static int s_tuneType;
        private static int s_playType;
        private static int[] s_chordPitchArr = new int[0];
        private static readonly Dictionary<APCallbackType, Delegate> s_callbacks = new Dictionary<APCallbackType, Delegate>();
        private static readonly List<Frame> s_frames = new List<Frame>();
        private static readonly List<PendingEvent> s_pending = new List<PendingEvent>();
        private static readonly Dictionary<IntPtr, ToneData[]> s_toneHandles = new Dictionary<IntPtr, ToneData[]>();
        private static int s_nextToneHandle;
        private static int s_recognitionEpoch = -1;
        private static bool s_recognitionTickHooked;

        // ---- session ----

        public static void resetAudioSession(int category)
        {
            PrepareRecognition();
            Debug.Log("AudioProcess resetAudioSession " + category);
        }

        public static void create(int sampleRate, APMode mode)
        {
            PrepareRecognition();
            s_created = true;
            Debug.Log("AudioProcess create " + sampleRate + " " + mode);
        }

        public static void audioInit()
        {
            PrepareRecognition();
            s_created = true;
        }

        public static void start()
        {
            PrepareRecognition();
            s_started = true;
            Debug.Log("AudioProcess start");
        }

        public static void pause()
        {
            PrepareRecognition();
            s_started = false;
            Debug.Log("AudioProcess pause");
        }

        // The native engine's debug switch for its memory bookkeeping; the session goes on.
        public static void debugFree(int flag)
        {
            PrepareRecognition();
            Debug.Log("AudioProcess debugFree " + flag);
        }

        public static void audioCallBackWith<T>(T callback, APCallbackType type) where T : Delegate
        {
            PrepareRecognition();
            if (callback == null)
            {
                s_callbacks.Remove(type);
            }
            else
            {
                s_callbacks[type] = callback;
            }
        }

        // ---- switches ----

        public static void enableCal(int enable)
        {
            PrepareRecognition();
            s_calEnabled = enable != 0;
        }

        public static void enableTuneCal(int enable)
        {
            PrepareRecognition();
            s_tuneCal = enable != 0;
        }

        public static void enableChordCal(int enable)
        {
            PrepareRecognition();
            s_chordCal = enable != 0;
        }

        public static void enableOnsetCal(int enable)
        {
            PrepareRecognition();
            s_onsetCal = enable != 0;
        }

        // Echo suppression of the app's own playback; nothing to suppress here.
        public static void enableES(int enable)
        {
            PrepareRecognition();
            s_esEnabled = enable != 0;
        }

        public static void setTuneType(int type)
        {
            PrepareRecognition();
            s_tuneType = type;
        }

        public static void setPlayType(int type)
        {
            PrepareRecognition();
            s_playType = type;
        }

        // The pitches the chord calculation checks each frame against (ToneData.chord_status).
        public static void setChordPitchArr(int[] pitchArr)
        {
            PrepareRecognition();
            s_chordPitchArr = pitchArr ?? new int[0];
        }

        // Starts a new recording file; nothing is recorded here.
        public static void resetWriteRecordFile()
        {
            PrepareRecognition();
            Debug.Log("AudioProcess resetWriteRecordFile");
        }

        // ---- recognition ----

        public static void audioDispatch(AudioEvent audioEvent)
        {
            PrepareRecognition();
            if (!Listening())
            {
                Debug.Log("AudioProcess audioDispatch " + audioEvent.beatIndex + " ignored: not listening");
                return;
            }
            PendingEvent pending = new PendingEvent();
            pending.ev = audioEvent;
            pending.time = audioEvent.timeStamp / 1000.0;
            pending.end = pending.time + Math.Max(audioEvent.duration, MinLateWindow);
            foreach (Frame frame in s_frames)
            {
                if (frame.time >= pending.time - EarlyWindow && Judge(pending, frame))
                {
                    return;
                }
            }
            s_pending.Add(pending);
        }

        // 5 (right) becomes 1 (early) or 4 (late) when the sound was more than 100 ms off.
        public static int getNewStatus(int status, int offsetTime)
        {
            if (status != 5)
            {
                return status;
            }
            if (offsetTime < -100)
            {
                return 1;
            }
            if (offsetTime > 100)
            {
                return 4;
            }
            return status;
        }

        // Milliseconds on the frame clock.
        public static ulong getTimeStamp()
        {
            return (ulong)Math.Round(Time.realtimeSinceStartup * 1000.0);
        }

        public static float[] convertPitchArrToFreArr(int[] pitchArr)
        {
            if (pitchArr == null)
            {
                return new float[0];
            }
            float[] freArr = new float[pitchArr.Length];
            for (int i = 0; i < pitchArr.Length; i++)
            {
                freArr[i] = PitchToFre(pitchArr[i]);
            }
            return freArr;
        }

        public static ToneData[] convertToneDataArr(IntPtr toneDataArrPtr, int length)
        {
            ToneData[] tones;
            if (!s_toneHandles.TryGetValue(toneDataArrPtr, out tones))
            {
                return new ToneData[0];
            }
            if (length < tones.Length)
            {
                Array.Resize(ref tones, Math.Max(0, length));
            }
            return tones;
        }

        // ---- feeding (the microphone's part) ----

        public static void FeedTunerFrequency(float fre, float amp)
        {
            PrepareRecognition();
            if (!Listening() || !s_tuneCal)
            {
                return;
            }
            TuneCallBackDelegate tune = Callback<TuneCallBackDelegate>(APCallbackType.kTunerFreCallBack);
            if (tune != null)
            {
                tune(fre, amp);
            }
        }

        public static void FeedPitches(params int[] midiPitches)
        {
            PrepareRecognition();
            if (!Listening())
            {
                return;
            }
            Frame frame = new Frame();
            frame.time = Time.realtimeSinceStartup;
            frame.pitches = midiPitches ?? new int[0];
            s_frames.Add(frame);
            s_frames.RemoveAll(f => f.time < frame.time - 1.0);

            if (s_tuneCal && frame.pitches.Length > 0)
            {
                FeedTunerFrequency(PitchToFre(frame.pitches[0]), 1f);
            }
            if (s_chordCal)
            {
                ChordToneCallBackDelegate chord = Callback<ChordToneCallBackDelegate>(APCallbackType.kChordToneCallBack);
                if (chord != null)
                {
                    IntPtr handle = new IntPtr(++s_nextToneHandle);
                    s_toneHandles[handle] = new ToneData[] { Tone(frame.pitches) };
                    try
                    {
                        chord(handle, 1);
                    }
                    finally
                    {
                        s_toneHandles.Remove(handle);
                    }
                }
            }
            foreach (PendingEvent pending in s_pending.ToArray())
            {
                if (frame.time <= pending.end && Judge(pending, frame))
                {
                    s_pending.Remove(pending);
                }
            }
        }

        // ---- inside ----

        private static void PrepareRecognition()
        {
            if (!s_recognitionTickHooked)
            {
                s_recognitionTickHooked = true;
                EngineLoop.onFrameEnd += TickRecognition;
            }
            if (s_recognitionEpoch != EngineLoop.epoch)
            {
                s_recognitionEpoch = EngineLoop.epoch;
                s_created = false;
                s_started = false;
                s_calEnabled = false;
                s_tuneCal = false;
                s_chordCal = false;
                s_onsetCal = false;
                s_esEnabled = false;
                s_tuneType = 0;
                s_playType = 0;
                s_chordPitchArr = new int[0];
                s_callbacks.Clear();
                s_frames.Clear();
                s_pending.Clear();
                s_toneHandles.Clear();
            }
        }

        private static bool Listening()
        {
            return s_created && s_started && s_calEnabled;
        }

        private static T Callback<T>(APCallbackType type) where T : Delegate
        {
            Delegate d;
            return s_callbacks.TryGetValue(type, out d) ? d as T : null;
        }

        // Answers a beat from one frame; false when the frame does not settle it.
        private static bool Judge(PendingEvent pending, Frame frame)
        {
            if (frame.pitches.Length == 0)
            {
                return false;
            }
            pending.heardSound = true;
            HashSet<int> heard = new HashSet<int>();
            foreach (int p in frame.pitches)
            {
                heard.Add(((p % 12) + 12) % 12);
            }
            float[] wanted = pending.ev.sfft_referFreArr ?? new float[0];
            foreach (float fre in wanted)
            {
                if (!heard.Contains(((FreToPitch(fre) % 12) + 12) % 12))
                {
                    return false;
                }
            }
            int offset = (int)Math.Round((frame.time - pending.time) * 1000.0);
            Report(pending, 5, offset);
            return true;
        }

        private static void Report(PendingEvent pending, int status, int offsetTime)
        {
            Debug.Log("AudioProcess beat " + pending.ev.beatIndex + " status=" + status + " offsetTime=" + offsetTime);
            CallBackDelegate result = Callback<CallBackDelegate>(APCallbackType.strict_result_dispatch);
            if (result != null)
            {
                result(status, pending.ev.beatIndex, pending.heardSound ? 1 : 0, offsetTime, 0, pending.ev.beatIndex);
            }
        }

        private static void TickRecognition()
        {
            PrepareRecognition();
            double now = Time.realtimeSinceStartup;
            foreach (PendingEvent pending in s_pending.ToArray())
            {
                if (now > pending.end + EngineLoop.TimeEpsilon)
                {
                    s_pending.Remove(pending);
                    Report(pending, 0, 0);
                }
            }
        }

        private static ToneData Tone(int[] pitches)
        {
            ToneData tone = new ToneData();
            tone.chord_freArr = new float[pitches.Length];
            HashSet<int> heard = new HashSet<int>();
            for (int i = 0; i < pitches.Length; i++)
            {
                tone.chord_freArr[i] = PitchToFre(pitches[i]);
                heard.Add(((pitches[i] % 12) + 12) % 12);
            }
            if (pitches.Length > 0)
            {
                tone.fre = tone.chord_freArr[0];
                tone.freAmp = 1f;
            }
            HashSet<int> wanted = new HashSet<int>();
            foreach (int p in s_chordPitchArr)
            {
                wanted.Add(((p % 12) + 12) % 12);
            }
            tone.chord_status = wanted.Count > 0 && heard.IsSupersetOf(wanted) ? 1 : 0;
            tone.chord_validStatus = heard.IsSubsetOf(wanted) ? 0 : 1;
            return tone;
        }

        private static float PitchToFre(int pitch)
        {
            return 440f * (float)Math.Pow(2.0, (pitch - 69) / 12.0);
        }

        private static int FreToPitch(float fre)
        {
            return fre <= 0f ? 0 : (int)Math.Round(69 + 12 * Math.Log(fre / 440.0, 2.0));
        }
    }
}
