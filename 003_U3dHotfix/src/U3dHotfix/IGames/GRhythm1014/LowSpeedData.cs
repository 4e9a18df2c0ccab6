/*
 * Holds the low-speed state that the rhythm game and GRhythmLowSpeed share: the current and
 * previously confirmed speed index, the speed multiplier, the repeat-error count, the jump
 * measure, and a LowSpeedPara with the measure range and the onLowSpeed callback. At normal speed
 * (index 0), CheckRecordData snapshots the score and play state of every beat in that range, in
 * beat-index order.
 */
using MusicInteract;
using System;
using System.Linq;
using U3dUtils;
using UnityEngine;
using System.Collections.Generic;
using CSUtils;

namespace U3dHotfix.IGames.GRhythm1014
{
    public class LowSpeedData
    {
        const string _tag = "LowSpeedData";

        /// <summary>
        /// 是否正确回退,向下跳转
        /// </summary>
        public bool _isCorrectReturn = false;

        /// <summary>
        /// Speed multiplier, where 1 is normal. GRhythmLowSpeed sets it together with
        /// lowSpeedIndex.
        /// </summary>
        public float lowSpeed { get; internal set; } = 1;

        /// <summary>
        /// 错误回退重复错误计数
        /// </summary>
        public int repeatErrorCount = 0;

        /// <summary>
        /// 低速索引
        /// </summary>
        public int lowSpeedIndex { get; internal set; }

        /// <summary>
        /// The index in force when the popup opened. Close restores it, and confirm compares
        /// against it to decide whether to reset repeatErrorCount.
        /// </summary>
        public int lowSpeedIndex_last { get; internal set; }

        /// <summary>
        /// 当前跳转的小节索引
        /// </summary>
        public int currJumpMeasureIndex = -1;

        /// <summary>
        /// 低速数据
        /// </summary>
        public GRhythmLowSpeedData data;

        /// <summary>
        /// 这里是数组下标,从0开始
        /// </summary>
        public int _startBeatIndex { get; private set; }
        /// <summary>
        /// With _startBeatIndex, gives the smallest and largest beat index in the snapshot.
        /// </summary>
        public int _endBeatIndex { get; private set; }
        /// <summary>
        /// Parallel to the sorted beats: entry i belongs to the i-th beat in index order, not to
        /// beat index i.
        /// </summary>
        public int[] _beatScoreArr { get; private set; }
        public EPlaySingState[] _beatStateArr { get; private set; }

        public LowSpeedPara para = new LowSpeedPara();

        public void CheckRecordData()
        {

            // Records only at normal speed, and forces lowSpeed back to 1 there.
            if (lowSpeedIndex == 0)
            {
                lowSpeed = 1;
                //*保存
                List<CBeatData0> beatDataList = new List<CBeatData0>();
                // The measure range is inclusive. returnMeasureIndex through originMeasureIndex
                // must lie inside measureDataArr and hold at least one beat, because the first
                // element is read below.
                for (int i = para.returnMeasureIndex; i < (para.originMeasureIndex + 1); i++)
                {
                    CMeasureData0 md = para.measureDataArr[i];
                    beatDataList.AddRange(md.beatArr);
                }
                // Sorting makes the first and last elements the smallest and largest beat indexes.
                var beatDataArr = beatDataList.OrderBy(n => n.index).ToArray();
                _startBeatIndex = beatDataArr[0].index;
                _endBeatIndex = beatDataArr[beatDataArr.Length - 1].index;

                _beatScoreArr = new int[beatDataArr.Length];
                _beatStateArr = new EPlaySingState[beatDataArr.Length];

                for (int i = 0; i < beatDataArr.Length; i++)
                {
                    CBeatData0 bd = beatDataArr[i];
                    _beatScoreArr[i] = bd.score;
                    _beatStateArr[i] = bd.userPlaySingState;

                    CLog.i(_tag, string.Format("错误回退.数据记录.......{0}/{1}/{2}", bd.index, bd.score, bd.userPlaySingState));
                }
            }
        }
        /// <summary>
        /// Set true by the skip button and false each time the popup opens.
        /// </summary>
        public bool isSkip = false;
    }

    public class LowSpeedPara
    {
        public InteractGameBase igame;
        public GRhythm1014_InitData initData;
        public int originMeasureIndex;
        public int returnMeasureIndex;
        public int errorReturnRepeatCount;
        public GRhythmErrorReturnCheck judgeRhythm;
        /// <summary>
        /// Receives false after a skip, and true after confirm, close or an immediate continue. The
        /// float is the speed to use.
        /// </summary>
        public Action<bool, float> onLowSpeed;
        public CMeasureData0[] measureDataArr;
    }
}
