/*
 * Converts MIDI notes to frequencies and turns a tuning's note list into frequency windows, one
 * per string. initSpecialTuner calls getFreNew for each note, sorts the string indices by pitch,
 * and derives each window from its neighbours in that order.
 */
using System;
using Assets.Scripts.Tuner;
using UnityEngine;

namespace Assets.Scripts.Utils
{
    /// <summary>
    /// 音高换算：midi 音高与频率，特殊调弦的调音规则
    /// </summary>
    public static class PitchUtil
    {
        /// <summary>
        /// 标准调弦表里每 Hz 偏移的指针步长
        /// </summary>
        private const int cursorStep = 6;

        /// <summary>
        /// midi 音高的频率(十二平均律，A4=69=440Hz)：64 → 329.63Hz，40 → 82.41Hz
        /// </summary>
        public static float getFreNew(int midi)
        {
            // Dividing by 12f keeps the exponent fractional; e.g. 57 gives 2^-1, i.e. 220 Hz.
            return 440f * Mathf.Pow(2f, (midi - 69) / 12f);
        }

        /// <summary>
        /// 按一种调弦生成各弦的调音规则，规则 i 对应 info 的第 i 根弦(音名 keys[i]，音高 values[i])
        /// 各弦按频率高低排开，相邻两弦以两者频率的中点分界(低的一根到中点，高的一根从中点+0.01 起)，
        /// 最低弦往下、最高弦往上各留 semitoneRange 个半音
        /// 例：标准调弦 B3(246.94) 与 E4(329.63) 在 288.28 分界
        /// </summary>
        public static TunerRule[] initSpecialTuner(BIT.TunerInfo info, int semitoneRange)
        {
            if (info == null || info.values == null)
            {
                return null;
            }

            // With one string, both bounds come from rangeRatio; with none, an empty array is
            // returned.
            int count = info.values.Length;
            float[] freArr = new float[count];
            int[] order = new int[count];
            for (int i = 0; i < count; i++)
            {
                freArr[i] = getFreNew(info.values[i]);
                order[i] = i;
            }
            // 由低到高的弦序，同频率按原顺序
            Array.Sort(order, (a, b) => freArr[a] != freArr[b] ? freArr[a].CompareTo(freArr[b]) : a.CompareTo(b));

            // Example: semitoneRange 2 gives 2^(2/12) ≈ 1.1225, so 82.41 Hz reaches down to about
            // 73.42 and 329.63 Hz up to about 370.0.
            float rangeRatio = Mathf.Pow(2f, semitoneRange / 12f);
            TunerRule[] rules = new TunerRule[count];
            for (int k = 0; k < count; k++)
            {
                int i = order[k];
                float fre = freArr[i];
                // A frequency exactly on a midpoint falls in the lower string's window, which ends
                // there.
                float minFre = k == 0 ? fre / rangeRatio : (freArr[order[k - 1]] + fre) / 2 + 0.01f;
                float maxFre = k == count - 1 ? fre * rangeRatio : (fre + freArr[order[k + 1]]) / 2;
                string key = info.keys != null && i < info.keys.Length ? info.keys[i] : "";
                // Stored at the original index i, not at the sorted position, so rules[i] matches
                // string i of info.
                rules[i] = new TunerRule(i, key, fre, minFre, maxFre, cursorStep, key);
            }
            return rules;
        }
    }
}
