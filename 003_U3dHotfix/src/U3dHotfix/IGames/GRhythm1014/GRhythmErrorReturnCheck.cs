/*
 * Decides, at the end of a measure in a rhythm game, whether to send the player back to an earlier
 * measure, based on the share of wrongly played beats over a range of measures. InitSetData must
 * run first. It stores the parameters, sets the static _instance and builds the checked ranges:
 * fixed-size or custom-position ranges in checkDataArr, or the start point of the sliding window.
 * MeasureEndJudgeCheck is called per measure and goes through _MeasureEndJudgeCheck to
 * ErrorPosCalc. It then logs into resultDataLog, asks GRhythmLowSpeed about speed-change returns,
 * and plays a voice through PlayMeasureEndAudio before invoking para.onErrorReturn. ErrorPosCalc
 * stores its ratio in the static currErrorRate, which PlayMeasureEndAudio later reads, so the two
 * must run in that order. CalcScore turns the final beat results into a score, a JSON study record
 * and a pass flag.
 */
using System;
using System.Collections.Generic;
using CSimpleJSON;
using UnityEngine;

namespace U3dHotfix.IGames.GRhythm1014
{
    /// <summary>
    /// 节奏小游戏错误检测回退类
    /// </summary>
    public class GRhythmErrorReturnCheck
    {
        /// <summary>
        /// Log tag shared by every CLog call here, including those in the static ErrorPosCalc.
        /// </summary>
        private const string _tag = "JudgeRhythmUitls";
        /// <summary>
        /// Set by InitSetData. PlayMeasureEndAudio reads lsData through this static rather than
        /// through this, so the pass test uses the low-speed state of the most recently initialized
        /// instance.
        /// </summary>
        private static GRhythmErrorReturnCheck _instance = null;

        /// <summary>
        /// 错误回退计算类型
        /// </summary>
        private EErrorBackType error_back_type;
        /// <summary>
        /// 频繁回退时开始计算位置
        /// </summary>
        private int returnCheckStartPos;
        /// <summary>
        /// 错误回退小节索引
        /// </summary>
        private int lastErrorReturnIndex;
        /// <summary>
        /// 错误回退重复次数
        /// </summary>
        private int errorReturnRepeatCount;
        /// <summary>
        /// 错误回退前检查小节数量:此参数也用作固定回退检查数量
        /// 错误回退计算前检查小节的数量
        /// </summary>
        private int errorCheckPreCount;
        /// <summary>
        /// 检查的数据列表
        /// </summary>
        public CheckData[] checkDataArr;
        /// <summary>
        /// 参数信息
        /// </summary>
        public CParameter para;
        /// <summary>
        /// 低速类对象
        /// </summary>
        public LowSpeedData lsData;
        /// <summary>
        /// 最后一次小节检查位置.仅将用在判断有没有错误回退再进行错误回退计算.
        /// </summary>
        public int lastMeasureIndex;
        /// <summary>
        /// 当次错误回退时的速度
        /// </summary>
        private static float currErrorRate;

        /// <summary>
        /// 特殊小节用户错误回退计算:主要用在弹片而产生的小区指定错误回退计算
        /// </summary>
        public class SpecialMeasure
        {
            /// <summary>
            /// Supplies para to ErrorPosCalc; it is only set by InitData, which must run before
            /// MeasureEndJudgeCheck.
            /// </summary>
            private GRhythmErrorReturnCheck employer;
            /// <summary>
            /// The single special range. Each SpecialMeasureAdd replaces it, and
            /// SpecialMeasureRemove only clears the flag, so the last range object stays here.
            /// </summary>
            private CheckData data;

            /// <summary>
            /// 是否有特殊检测
            /// </summary>
            public bool isHasSpecialMeasure { get; private set; }

            /// <summary>
            /// Clears the flag but keeps any earlier range in data.
            /// </summary>
            public void InitData(GRhythmErrorReturnCheck employer)
            {
                this.employer = employer;
                isHasSpecialMeasure = false;
            }

            /// <summary>
            /// 设置特殊小节错误检查回退
            /// </summary>
            /// <param name="startMeasureIndex"></param>
            /// <param name="endMeasureIndex"></param>
            public void SpecialMeasureAdd(int startMeasureIndex, int endMeasureIndex)
            {
                isHasSpecialMeasure = true;
                // Only one special range exists at a time; a second add overwrites the first.
                data = new CheckData(startMeasureIndex, endMeasureIndex);
            }

            /// <summary>
            /// 移除特殊小节错误检查回退
            /// </summary>
            public void SpecialMeasureRemove()
            {
                isHasSpecialMeasure = false;
            }

            /// <summary>
            /// 有特殊小节检查时的检查回退
            /// </summary>
            /// <param name="measureIndex"></param>
            /// <returns></returns>
            public int MeasureEndJudgeCheck(int measureIndex)
            {
                // The range is judged only at its last measure. Any other index gives -1, meaning
                // no check. Otherwise the result is ErrorPosCalc's code: the range start to go
                // back to, -2 when the range passed, or -3 when it held nothing to judge.
                if (data.checkEndPos != measureIndex)
                {
                    return -1;
                }
                return ErrorPosCalc(data.checkStartPos, data.checkEndPos, employer.para);
            }
        }
        /// <summary>
        /// 错误回退检查数据结构
        /// </summary>
        public class CheckData
        {
            /// <summary>
            /// Inclusive, 0-based measure indices; both ends belong to the range.
            /// </summary>
            public int checkStartPos;
            public int checkEndPos;

            /// <summary>
            /// The second argument becomes checkEndPos.
            /// </summary>
            public CheckData(int checkStartPos, int checkPos)
            {
                this.checkStartPos = checkStartPos;
                this.checkEndPos = checkPos;
            }

            public override string ToString()
            {
                // A range from measure 3 to measure 7 prints as "3_7".
                return string.Format("{0}_{1}", checkStartPos, checkEndPos);
            }
        }
        /// <summary>
        /// 错误回退计算----日志类
        /// </summary>
        public class ResultDataLog
        {
            private GRhythmErrorReturnCheck employer;
            /// <summary>
            /// One entry per error or speed-change return, in the order they happened, until
            /// InitData clears it.
            /// </summary>
            private List<ErrorReturnData> _list = new List<ErrorReturnData>();
            /// <summary>
            /// The entry added last, so SetCurrState can mark it after the player chooses what to
            /// do.
            /// </summary>
            private ErrorReturnData currData;

            public void InitData(GRhythmErrorReturnCheck employer)
            {
                this.employer = employer;
                // Re-initializing throws away all earlier log entries.
                _list.Clear();
            }

            /// <summary>
            /// 添加数据
            /// </summary>
            /// <param name="startMeasure"></param>
            /// <param name="endMeasure"></param>
            /// <param name="speed"></param>
            /// <param name="measureDataArr"></param>
            public void AddData(int startMeasure, int endMeasure, float speed, CMeasureData0[] measureDataArr)
            {
                // Both arguments are measure indices. The stored entry uses the first beat of the
                // start measure and the last beat of the end measure, so each of these measures
                // needs at least one beat.
                CMeasureData0 startMeasureData = measureDataArr[startMeasure];
                CMeasureData0 endMeasureData = measureDataArr[endMeasure];

                // The entry's start and end are beat indices, not measure indices.
                ErrorReturnData data = new ErrorReturnData(startMeasureData.beatArr[0].index, 
                    endMeasureData.beatArr[endMeasureData.beatArr.Length - 1].index, speed);
                int index = 0;
                int errorCount = 0;
                int totalScore = 0;

                JSONArray scoreArrString = new JSONArray();
                string chordName = "";
                for (int i = startMeasure ; i <= endMeasure; i++)
                {
                    JSONArray arr = new JSONArray();
                    CMeasureData0 measureData = measureDataArr[i];

                    CBeatData0[] dataArr = measureData.beatArr;
                    for (int j = 0; j < dataArr.Length; j++)
                    {
                        CBeatData0 data0 = dataArr[j];
                        // Skips empty beats, beats with no result (e00_none) and beats marked
                        // e04_defCorrect; CalcScore uses the same filter.
                        if (data0.beatRender.isEmpty == 1 || data0.resultUserPlaySingState == EPlaySingState.e00_none || data0.resultUserPlaySingState == EPlaySingState.e04_defCorrect)
                        {
                            continue;
                        }
                        if (data0.resultUserPlaySingState == EPlaySingState.e02_error)
                        {
                            errorCount++;
                        }
                        totalScore += data0.resultScore;

                        JSONObject obj = new JSONObject();
                        // markName wins over chordName. A beat that has neither reuses the name
                        // from the previous logged beat, because chordName is not reset between
                        // beats or measures.
                        if (!string.IsNullOrEmpty(data0.beatRender.markName))
                        {
                            chordName = data0.beatRender.markName;
                        }
                        else if (!string.IsNullOrEmpty(data0.beatRender.chordName))
                        {
                            chordName = data0.beatRender.chordName;
                        }
                        obj["index"] = data0.index;
                        // This log stores data0.score, while CalcScore stores resultScore for the
                        // same key.
                        obj["score"] = data0.score;
                        obj["chord"] = chordName;
                        if (data0.beatRender.fretArr != null)
                        {
                            // Fret values are joined into one comma-separated string, such as
                            // "0,2,2".
                            obj["fretArr"] = string.Join(",", data0.beatRender.fretArr);
                        }
                        arr[index] = obj;
                        index++;
                    }
                    // Each measure's beat list is keyed by its absolute measure index, not by its
                    // position within the range.
                    scoreArrString[i] = arr;
                }
                data.scoreArrString = scoreArrString;

                // Kept separately from the list so the next SetCurrState reaches this entry.
                currData = data;
                _list.Add(data);
            }

            /// <summary>
            /// 设置当前数据放回检查的状态
            /// </summary>
            /// <param name="isSkip">true:过关  false:选择跳过.replay</param>
            public void SetCurrState(bool isSkip)
            {
                // Before any AddData there is no current entry and the call does nothing.
                if (currData != null)
                {
                    currData.isSkip = isSkip;
                }
            }

            /// <summary>
            /// 获取数据
            /// </summary>
            /// <returns></returns>
            public string GetData()
            {
                return GetData(_list);
            }

            /// <summary>
            /// 获取数据
            /// </summary>
            /// <returns></returns>
            public static string GetData(List<ErrorReturnData> list)
            {
                // Static so that any list of entries can be serialized. Each entry gets its list
                // position as "index", and speed is written as text with one decimal, so 0.75
                // becomes "0.8". "is_skip" appears only when true.
                JSONArray arr = new JSONArray();
                for (int i = 0; i < list.Count; i++)
                {
                    ErrorReturnData data = list[i];

                    JSONObject obj = new JSONObject();
                    obj["index"] = i;
                    obj["start_index"] = data.startIndex;
                    obj["end_index"] = data.endIndex;
                    obj["speed"] = data.speed.ToString("0.0");
                    if (data.isSkip)
                    {
                        obj["is_skip"] = true;
                    }
                    obj["score_arr"] = data.scoreArrString;
                    arr[i] = obj;
                }

                // The whole array is rendered as one indented JSON string.
                return arr.ToString("  ");
            }
        }

        /// <summary>
        /// Created with the object; InitSetData clears it for a new song.
        /// </summary>
        public ResultDataLog resultDataLog = new ResultDataLog();

        /// <summary>
        /// 达到过关条件时的回调
        /// </summary>
        public Action passCallback = null;
        /// <summary>
        /// videoPauseCallback and videoPlayCallback are used by PlayMeasureEndAudio only around a
        /// pass, to pause the video before passCallback and resume it after the voice.
        /// </summary>
        public Action videoPauseCallback = null;
        public Action videoPlayCallback = null;

        public void InitSetData(CParameter para)
        {
            // para must be stored before the range building and the delayed audio setup below read
            // it.
            this.para = para;
            // Starting at -1 lets the first checked measure pass the "already returned here" guard
            // in MeasureEndJudgeCheck.
            lastMeasureIndex = -1;

            lsData = new LowSpeedData();
            // The low-speed object is rebuilt for every init, so speed state from an earlier song
            // is dropped.
            lsData.data = para.initData.data_rhythmPlay.low_speed;

            //这里需要设置一次拍数...界面效果,这里是真正检查是的拍数所以在这里进行设置
            if (PartIGameBtn.GetPartIGameBtn() != null)
            {
                PartIGameBtn.GetPartIGameBtn().ChangeSpeedSegementTgWioutNoti(2);
            }

            // Set before any check runs, because PlayMeasureEndAudio reads the low-speed state
            // through this static.
            _instance = this;
            error_back_type = para.initData.data_rhythmPlay.error_back_type;
            errorCheckPreCount = para.initData.data_rhythmPlay.error_back_bar;
            // The fixed-size loop advances by errorCheckPreCount, so a zero or negative value
            // would never move forward. The clamp to 1 is written back into the init data so other
            // readers see the same value.
            if (errorCheckPreCount <= 0)
            {
                errorCheckPreCount = 1;
                para.initData.data_rhythmPlay.error_back_bar = errorCheckPreCount;
            }

            //本曲有音符显示的起始小节号
            int startMeasurePos = 0;
            // Finds the first measure that has anything to play. If every measure is empty it
            // stops at the last index; with no measures it stays 0.
            for (int i = 0; i < para.measureDataArr.Length; i++)
            {
                startMeasurePos = i;
                if (!para.measureDataArr[i].isAllEmpty)
                {
                    break;
                }
            }

            // Example: errorCheckPreCount 2 and notes starting at measure 3 give 5. The
            // sliding-window mode then starts checking at measure 4, which is returnCheckStartPos
            // - 1.
            returnCheckStartPos = errorCheckPreCount + startMeasurePos;
            resultDataLog.InitData(this);

            _Init_CalcCheckPos();

            // One frame later, each low-speed backing track found on disk is registered as an
            // audio track; missing files are only logged.
            U3dUtils.CDelay.DelayFrame(1, false).onCallback = (delay) =>
            {
                GRhythmLowSpeedData lowSpeed = para.initData.data_rhythmPlay.low_speed;
                if (lowSpeed != null && lowSpeed.low_bg_audio_url_arr != null)
                {
                    string[] low_bg_audio_url_arr = lowSpeed.low_bg_audio_url_arr;
                    for (int i = 0; i < low_bg_audio_url_arr.Length; i++)
                    {
                        // The configured URL is mapped to a local file path before the existence
                        // check.
                        string url = U3dComm.CUrlPathUtil.URLToPath(low_bg_audio_url_arr[i]);
                        if (System.IO.File.Exists(url))
                        {
                            com.jaltavex.Audio.AudioProcess.addAudioTrackFileName(url, null);
                            CSUtils.CLog.E(_tag, string.Format("低速伴奏背景音乐..{0}....{1}.{2}", i, com.jaltavex.Audio.AudioProcess.AudioTrackCount, url));
                        }
                        else
                        {
                            CSUtils.CLog.Ex(_tag, string.Format("低速伴奏背景音乐.不存在...{0}.......{1}", i, url));
                        }
                    }
                }
            };
        }

        #region 错误回退位置计算
        /// <summary>
        /// 初始化检查数据
        /// </summary>
        private void _Init_CalcCheckPos()
        {
            // Custom check positions are 1-based measure numbers that end each range.
            int[] errorCheckPosArr = para.initData.data_rhythmPlay.errorCheckPosArr;
            if (error_back_type == EErrorBackType.e02_noBack)
            {
                // With no-back mode there are no ranges; _MeasureEndJudgeCheck returns -1 before
                // it would read them.
                checkDataArr = null;
            }
            else
            {
                List<CheckData> checkDataList = new List<CheckData>();

                int startMeasureIndex = 0;
                int tempIndex = 0;
                // Custom positions take priority over fixed-size ranges whenever they are present.
                // They are also built in sliding-window mode, though that mode ignores
                // checkDataArr.
                if (errorCheckPosArr != null && errorCheckPosArr.Length > 0)
                {
                    for (int i = 0; i < errorCheckPosArr.Length; i++)
                    {
                        // Example: positions {4, 8} with 12 measures give the ranges (0,3) and
                        // (4,7), and the tail step below adds (8,11).
                        int currIndex = errorCheckPosArr[i] - 1;

                        //越界,必须得小于等于总小节数
                        if (currIndex < startMeasureIndex)
                        {
                            continue;
                        }
                        if (startMeasureIndex >= para.measureDataArr.Length)
                        {
                            break;
                        }
                        // A position past the song's end is clamped to the last measure.
                        if (currIndex >= para.measureDataArr.Length)
                        {
                            currIndex = para.measureDataArr.Length - 1;
                        }
                        CheckData newData = new CheckData(startMeasureIndex, currIndex);
                        checkDataList.Add(newData);

                        //继续往下检测
                        startMeasureIndex = currIndex + 1;
                    }
                    // Holds the raw 1-based last position, which the tail step uses as a 0-based
                    // start. With {4, 8} this gives 8, the measure right after range (4,7).
                    tempIndex = errorCheckPosArr[errorCheckPosArr.Length - 1];

                }
                else if (error_back_type == EErrorBackType.e01_fixedBack)
                {
                    // Example: errorCheckPreCount 4 with 10 measures gives (0,3) and (4,7), and
                    // the loop stops at 11. tempIndex becomes 7, so the tail step adds (7,9).
                    int currIndex = errorCheckPreCount - 1;
                    while (currIndex < para.measureDataArr.Length)
                    {
                        CheckData newData = new CheckData(startMeasureIndex, currIndex);
                        checkDataList.Add(newData);

                        startMeasureIndex = currIndex + 1;
                        currIndex += errorCheckPreCount;
                    }

                    if (checkDataList.Count > 0)
                    {
                        tempIndex = checkDataList[checkDataList.Count - 1].checkEndPos;
                    }
                }

                int endMeasureIndex = para.measureDataArr.Length - 1;
                if (tempIndex < endMeasureIndex)
                {
                    CheckData newData = new CheckData(tempIndex, endMeasureIndex);
                    checkDataList.Add(newData);
                }
                // Fallback so that at least one range exists: the whole song as one range.
                if (checkDataList.Count == 0)
                {
                    CheckData newData = new CheckData(0, endMeasureIndex);
                    checkDataList.Add(newData);
                }

                //移除全部是空白的校验数据
                {
                    // Makes sure the ranges reach the last measure. It adds a range from just
                    // after the last range's end to the song's end, unless that would be a single,
                    // all-empty final measure.
                    CheckData lastData = checkDataList[checkDataList.Count - 1];
                    int lastCheckIndex = para.measureDataArr.Length - 1;

                    startMeasureIndex = lastData.checkEndPos + 1;
                    if (startMeasureIndex <= lastCheckIndex)
                    {
                        if (lastCheckIndex - startMeasureIndex == 0 && para.measureDataArr[lastCheckIndex].isAllEmpty)
                        {

                        }
                        else
                        {
                            CheckData newData = new CheckData(startMeasureIndex, lastCheckIndex);
                            checkDataList.Add(newData);
                        }
                    }
                }

                //位置小节全要素为空的情况先删除位置优先插入错误回退位置
                for (int i = 0; i < checkDataList.Count; i++)
                {
                    CheckData lastData = checkDataList[i];

                    bool isAdd = true;
                    for (int j = lastData.checkStartPos; j <= lastData.checkEndPos; j++)
                    {
                        if (para.onGetMeasureData(j) == null)
                        {
                            continue;
                        }
                        CMeasureData0 measureData0 = para.onGetMeasureData(j);
                        if (!measureData0.isAllEmpty)
                        {
                            isAdd = false;
                            break;
                        }
                    }

                    if (isAdd)
                    {
                        checkDataList.RemoveAt(i);
                        // Steps back after RemoveAt so the element that moved into slot i is not
                        // skipped.
                        i--;
                    }
                }

                // The array can end up empty if every range was empty; then no measure matches a
                // range end.
                checkDataArr = checkDataList.ToArray();

                for (int i = 0; i < checkDataArr.Length; i++)
                {
                    CheckData data = checkDataArr[i];
                    // Prints each built range to the Unity console at error level.
                    Debug.LogError(string.Format("错误检查位置..{0}......{1}/{2}", i, data.checkStartPos, data.checkEndPos));
                }
            }
        }

        /// <summary>
        /// 小节结束判断及错误检测回调方法：小节数从0开始
        /// </summary>
        /// <param name="measureIndex">小节序号.</param>
        /// <param name="playEndAction">错误回退检测结束后调用.含错误回退计算时的</param>
        /// <returns>错误回退取回的位置，用于恢复现场.返回-1：无回退信息>=0:有回退 </returns>
        public int MeasureEndJudgeCheck(int measureIndex, ref bool isPlayEndAudio, Action playEndAction = null)
        {
            int[] errorCheckPosArr = para.initData.data_rhythmPlay.errorCheckPosArr;

            //评价试听模式没必要执行错误回退计算
            if (InteractGameBase.isAuditionPlay)
            {
                return -1;
            }

            if (measureIndex < 0 || measureIndex >= para.measureDataArr.Length)
            {
                return -1;
            }

            int errorReturnMeasureIndex = -1;

            //当前检查的是不需要检查的
            if (lsData.currJumpMeasureIndex >= measureIndex)
            {
                CSUtils.CLog.E(_tag, string.Format("当前检查要跳过的小节.22....{0}....", measureIndex));
                return -1;
            }
            //错误回退的小节不能再错误回退
            if (lastMeasureIndex > measureIndex)
            {
                CSUtils.CLog.E(_tag, string.Format("错误回退的小节不能在错误回退...{0}/{1}....", lastMeasureIndex, measureIndex));
                return -1;
            }

            //每一行最后一个小节结束
            CSUtils.CLog.i(_tag, string.Format("小节检查位置.....{0}.....重复次数={1}", measureIndex, errorReturnRepeatCount));
            // Codes: a value of 0 or more is the measure to go back to, -1 means no check here, -2
            // means the range passed and -3 means the range had nothing to judge.
            errorReturnMeasureIndex = _MeasureEndJudgeCheck(measureIndex);
            if (errorReturnMeasureIndex >= 0)
            {

                //添加结果数据
                resultDataLog.AddData(errorReturnMeasureIndex, measureIndex, lsData.lowSpeed, para.measureDataArr);

                // Both views are told a return is coming before the voice plays.
                GRhythm1014_RhythmPlaySing.onPrepareErrorReturn();
                CCStaveLayer1014.onPrepareErrorReturn();

                // Consecutive returns to the same target count up. Example: three returns to
                // measure 4 give 3, and a return to another measure resets the count to 1.
                if (lastErrorReturnIndex == errorReturnMeasureIndex)
                {
                    errorReturnRepeatCount++;
                }
                else
                {
                    lastErrorReturnIndex = errorReturnMeasureIndex;
                    errorReturnRepeatCount = 1;
                }
                lastMeasureIndex = measureIndex;

                // Tells the caller that the measure-end audio is handled here, so it should not
                // play its own.
                isPlayEndAudio = false;
                // para.onErrorReturn runs only after the voice ends, or at once when no voice is
                // played.
                PlayMeasureEndAudio(measureIndex, () =>
                {
                    para.onErrorReturn(measureIndex, errorReturnMeasureIndex, errorReturnRepeatCount);

                    if (playEndAction != null)
                    {
                        playEndAction();
                    }
                });
            }
            else if (errorReturnMeasureIndex == -3)
            {
                //当前小节全部都是空拍
                return -1;
            }
            else
            {
                //错误回退为-1或-2的情况才进行分层变速判断
                if (errorReturnMeasureIndex == -2)
                {
                    // On a pass, the low-speed correct-return state is reset first, and the span
                    // from the low-speed return point is logged.
                    GRhythmLowSpeed.GetObj().ResetLowSpeedCorrectReturn();
                    resultDataLog.AddData(lsData.para.returnMeasureIndex, measureIndex, lsData.lowSpeed, para.measureDataArr);
                }

                //加速，减速回退判断.
                bool isCorrect = GRhythmLowSpeed.GetObj().CorrectReturnSelect(measureIndex, lsData);
                if (isCorrect)
                {
                    lastMeasureIndex = measureIndex;
                    GRhythm1014_RhythmPlaySing.onPrepareErrorReturn();
                    CCStaveLayer1014.onPrepareErrorReturn();

                    isPlayEndAudio = false;
                    PlayMeasureEndAudio(measureIndex, () =>
                    {
                        // The repeat count is passed unchanged, because speed-change returns do
                        // not update it.
                        para.onErrorReturn(measureIndex, lsData.para.returnMeasureIndex, errorReturnRepeatCount);

                        if (playEndAction != null)
                        {
                            playEndAction();
                        }
                    });
                }
                else
                {
                    // A plain pass still gets its voice feedback. For -1 nothing plays and
                    // isPlayEndAudio is left as the caller set it.
                    if (errorReturnMeasureIndex == -2)
                    {
                        isPlayEndAudio = false;
                        PlayMeasureEndAudio(measureIndex, playEndAction);
                    }
                }
            }
            // The raw code is returned, so a scheduled speed-change return still shows as -1 or -2
            // to the caller.
            return errorReturnMeasureIndex;
        }

        /// <summary>
        /// 小节结束判断及错误检测：小节数从0开始
        /// </summary>
        /// <param name="measureIndex"></param>
        /// <returns></returns>
        private int _MeasureEndJudgeCheck(int measureIndex)
        {
            if (error_back_type == EErrorBackType.e02_noBack)
            {
                return -1;
            }

            // In range mode only the range ending exactly at measureIndex is judged; every other
            // measure gives -1.
            if (checkDataArr != null && error_back_type != EErrorBackType.e00_freBack)
            {
                CheckData checkData = null;
                for (int i = 0; i < checkDataArr.Length; i++)
                {
                    CheckData data = checkDataArr[i];
                    if (data.checkEndPos == measureIndex)
                    {
                        checkData = data;
                        break;
                    }
                }

                if (checkData == null)
                {
                    return -1;
                }

                return ErrorPosCalc(checkData.checkStartPos, checkData.checkEndPos, para, passCallback, videoPlayCallback, videoPauseCallback);
            }
            else
            {
                // Sliding-window mode judges every measure from returnCheckStartPos - 1 onward and
                // moves that start up to the latest judged measure. After going back, earlier
                // measures below the new start are not judged again.
                if (error_back_type == EErrorBackType.e00_freBack)
                {
                    if (measureIndex >= returnCheckStartPos - 1)
                    {
                        if (returnCheckStartPos < measureIndex)
                        {
                            returnCheckStartPos = measureIndex;
                        }

                        // The window holds errorCheckPreCount + 1 measures. Example:
                        // errorCheckPreCount 2 at measure 5 judges measures 3 to 5; at measure 1
                        // the start is clamped to 0.
                        int startCheckPos = measureIndex - errorCheckPreCount;
                        startCheckPos = startCheckPos < 0 ? 0 : startCheckPos;
                        return ErrorPosCalc(startCheckPos, measureIndex, para, passCallback, videoPlayCallback, videoPauseCallback);
                    }
                }
            }
            return -1;
        }
        #endregion

        /// <summary>
        /// 错误回退位置计算
        /// </summary>
        /// <param name="startCheckIndex"></param>
        /// <param name="endCheckIndex"></param>
        /// <returns></returns>
        public static int ErrorPosCalc(int startCheckIndex, int endCheckIndex, CParameter para, Action passCallback = null, Action videoPlayCallback = null, Action videoPuaseCallback = null)
        {
            //整个回改检测位置的播放数量
            int errorNum = 0;
            //有效按弦数量
            int stringCheckedNum = 0;
            // Walks the inclusive range. Unlike the range builder, this loop reads measureData
            // without a null check, so onGetMeasureData must return a measure for every index in
            // the range.
            for (int i = startCheckIndex; i <= endCheckIndex; i++)
            {
                CMeasureData0 measureData = para.onGetMeasureData(i);
                if (measureData.isAllEmpty)
                {
                    continue;
                }

                //检查音符演奏是否正确
                CBeatData0[] dataArr = measureData.beatArr;
                for (int j = 0; j < dataArr.Length; j++)
                {
                    CBeatData0 data0 = dataArr[j];
                    // Judges the live userPlaySingState, while the log and CalcScore use
                    // resultUserPlaySingState.
                    if (data0.userPlaySingState == EPlaySingState.e00_none || data0.beatRender.isEmpty == 1)
                    {
                        continue;
                    }
                    if (data0.userPlaySingState == EPlaySingState.e02_error)
                    {
                        errorNum++;
                    }
                    stringCheckedNum++;
                }
            }

            // A range with no judged beats divides by 1 instead of 0, giving a ratio of 0.
            int tempvalue = stringCheckedNum;
            if (stringCheckedNum == 0)
            {
                tempvalue = 1;
            }

            float error_back_ratio = para.initData.data_rhythmPlay.error_back_ratio;
            // Example: 3 errors out of 10 judged beats give 0.3.
            float curr_error_back_ratio = (errorNum * 1f) / tempvalue;
            CSUtils.CLog.i(_tag, string.Format("错误回退计算.........{0}/{1}.....{2}/{3}", errorNum, tempvalue, curr_error_back_ratio, error_back_ratio));

            // Kept in a static so the next PlayMeasureEndAudio can turn it into a correctness
            // value; the SpecialMeasure path overwrites it too.
            currErrorRate = curr_error_back_ratio;
            //错误比例不小于给出的比率需要错误回退.回退率为1时不回退
            if (curr_error_back_ratio != 0 && curr_error_back_ratio >= error_back_ratio && error_back_ratio != 1)
            {
                // Example: ratio 0.3 against a threshold of 0.3 goes back to the range start. A
                // ratio of 0 never goes back, and a threshold of exactly 1 turns returns off.
                return startCheckIndex;
            }
            else if (stringCheckedNum != 0)
            {
                //错误率没超过回退率.视为过关
                return -2;
            }
            else
            {
                //本段节奏全是空白
                return -3;
            }
        }

        /// <summary>
        /// 播放小节结束语音
        /// </summary>
        /// <param name="endCheckIndex"></param>
        /// <param name="playAudioEndCallback"></param>
        public void PlayMeasureEndAudio(int endCheckIndex, Action playAudioEndCallback)
        {
            // The voice is chosen only when exactly three thresholds and at least one voice group
            // are configured and the low-speed view is not shown.
            float[] score_voice_dividing = para.initData.data_rhythmPlay.score_voice_dividing;
            float error_back_ratio = para.initData.data_rhythmPlay.error_back_ratio;
            string[][] score_voice = para.initData.data_rhythmPlay.score_voice2;

            //低速判断
            bool isLowSpeed = GRhythmLowSpeed.GetObj().CheckIsShowLowSpeedView(lsData);

            if (score_voice_dividing != null && score_voice_dividing.Length == 3 && score_voice != null && score_voice.Length > 0 && !isLowSpeed)
            {
                CMeasureData0 measureData = para.onGetMeasureData(endCheckIndex);

                // Only recognizable measures get voice feedback. Otherwise no audio plays and
                // playAudioEndCallback runs at once.
                if (measureData.isCanRecognize)
                {
                    // Correctness is the complement of the last error ratio; 0.3 errors give 0.7.
                    float score_value = 1 - currErrorRate;

                    // Picks the first threshold the correctness reaches, or index 3 when it
                    // reaches none. Example: with thresholds 0.9, 0.75 and 0.6, a correctness of
                    // 0.8 picks group 1 and 0.5 picks group 3.
                    int currIndex = score_voice_dividing.Length;
                    for (int i = 0; i < score_voice_dividing.Length; i++)
                    {
                        if (score_value >= score_voice_dividing[i])
                        {
                            currIndex = i;
                            break;
                        }
                    }

                    string[] voiceArr = score_voice[currIndex];
                    // One clip is chosen at random from the group; the int overload of
                    // Random.Range excludes the upper bound.
                    string url = voiceArr[UnityEngine.Random.Range(0, voiceArr.Length)];

                    // Only used in the test toast. It shows the matched threshold, or this fixed
                    // value when no threshold matched.
                    float rate = 0.59f;
                    if (currIndex < score_voice_dividing.Length)
                    {
                        rate = score_voice_dividing[currIndex];
                    }
                    U3dUtils.SystemTipsUI.ToastTest(string.Format("正确率={0}%, 语音编号={1}, 分段: {2}", score_value * 100, currIndex, rate * 100));

                    // Passing here needs both low-speed indexes at 0 and the error rate strictly
                    // below error_back_ratio. The video pauses, passCallback runs, and the video
                    // resumes 10 frames after the voice ends.
                    if (_instance.lsData.lowSpeedIndex == 0 && _instance.lsData.lowSpeedIndex_last == 0 && currErrorRate < error_back_ratio)
                    {
                        // On a pass, passCallback runs before the voice starts, and
                        // playAudioEndCallback runs after it ends.
                        if (passCallback != null)
                        {
                            if (videoPauseCallback != null)
                            {
                                videoPauseCallback();
                            }
                            passCallback();

                            U3dSingleton<AudioManager>.Instance.PlayUrl(url, null, (type) =>
                            {
                                if (playAudioEndCallback != null)
                                {
                                    playAudioEndCallback();
                                }

                                // The video resumes ten frames after the voice-end callback, not
                                // at the same moment.
                                U3dUtils.CDelay.DelayFrame(10, false).onCallback = (delay) =>
                                {
                                    if (videoPlayCallback != null)
                                    {
                                        videoPlayCallback();
                                    }
                                };
                            });
                        }
                        else
                        {
                            U3dSingleton<AudioManager>.Instance.PlayUrl(url, null, (type) =>
                            {
                                if (playAudioEndCallback != null)
                                {
                                    playAudioEndCallback();
                                }
                            });
                        }
                    }
                    else
                    {
                        U3dSingleton<AudioManager>.Instance.PlayUrl(url, null, (type) =>
                        {
                            if (playAudioEndCallback != null)
                            {
                                playAudioEndCallback();
                            }
                        });
                    }
                }
                else
                {
                    if (playAudioEndCallback != null)
                    {
                        playAudioEndCallback();
                    }
                }
            }
            else
            {
                // Without a voice the end callback runs first and the pass check follows. Here
                // passCallback runs without the video pause and resume.
                if (playAudioEndCallback != null)
                {
                    playAudioEndCallback();
                }

                if (_instance.lsData.lowSpeedIndex == 0 && _instance.lsData.lowSpeedIndex_last == 0 && currErrorRate < error_back_ratio)
                {
                    if (passCallback != null)
                    {
                        passCallback();
                    }
                }
            }
        }

        /// <summary>
        /// 计算得分
        /// </summary>
        /// <param name="totalScore">总得分</param>
        public bool CalcScore(out int totalScore, out string studyData)
        {
            // Scores every measure of the song using the final per-beat results; the same beat
            // filter as the log applies.
            totalScore = 0;
            int singCount = 0;
            int errorCount = 0;
            int score = 0;

            JSONArray scoreArr = new JSONArray();
            string chordName = "";
            for (int i = 0; i < para.measureDataArr.Length; i++)
            {
                JSONArray arr = new JSONArray();

                CBeatData0[] dataArr = para.measureDataArr[i].beatArr;
                for (int j = 0; j < dataArr.Length; j++)
                {
                    CBeatData0 data0 = dataArr[j];
                    if (data0.beatRender.isEmpty == 1 || data0.resultUserPlaySingState == EPlaySingState.e00_none || data0.resultUserPlaySingState == EPlaySingState.e04_defCorrect)
                    {
                        continue;
                    }
                    if (data0.resultUserPlaySingState == EPlaySingState.e02_error)
                    {
                        errorCount++;
                    }
                    score += data0.resultScore;

                    JSONObject obj = new JSONObject();
                    if (!string.IsNullOrEmpty(data0.beatRender.markName))
                    {
                        // markName wins over chordName, and a beat that has neither reuses the
                        // previous beat's name.
                        chordName = data0.beatRender.markName;
                    }
                    else if (!string.IsNullOrEmpty(data0.beatRender.chordName))
                    {
                        chordName = data0.beatRender.chordName;
                    }
                    obj["index"] = data0.index;
                    obj["score"] = data0.resultScore;
                    obj["chord"] = chordName;
                    if (data0.beatRender.fretArr != null)
                    {
                        obj["fretArr"] = string.Join(",", data0.beatRender.fretArr);
                    }
                    arr[singCount] = obj;
                    singCount++;
                }

                scoreArr[i] = arr;
            }
            studyData = scoreArr.ToString("  ");

            // Each error return costs 5 points, capped at 20. Example: 3 returns cost 15, and 5 or
            // more cost 20.
            int errorReturnCount = para.onErrorReturnTotalCount() * 5;
            if (errorReturnCount > 20)
            {
                errorReturnCount = 20;
            }
            // With no judged beats, both counts become 1 so the division below stays defined.
            if (singCount < 1)
            {
                singCount = 1;
                score = 1;
            }
            // Integer arithmetic. Example: 10 judged beats with a total score of 480 give
            // 480*100/600 = 80, and 3 returns bring it to 65. Many returns can push the result
            // below zero.
            totalScore = (score * 100 / (singCount * 60)) - errorReturnCount;

            float curr_error_back_ratio = (errorCount * 1f) / singCount;
            // Passes when the error ratio is strictly below the threshold, the same rule under
            // which ErrorPosCalc does not send the player back.
            bool currState = curr_error_back_ratio < para.initData.data_rhythmPlay.error_back_ratio;

            return currState;
        }

        /// <summary>
        /// 参数信息
        /// </summary>
        public class CParameter
        {
            public InteractGameBase igame;
            public GRhythm1014_InitData initData;
            public CMeasureData0[] measureDataArr;
            /// <summary>
            /// Measure lookup used by the range builder, ErrorPosCalc and PlayMeasureEndAudio;
            /// other paths index measureDataArr directly.
            /// </summary>
            public Func<int, CMeasureData0> onGetMeasureData;
            public CBeatData0[] currBeatDataArr;
            /// <summary>
            /// 错误回退时调用[0:回退前小节号
            /// 1:回退后小节号
            /// 2:错误的回退次数,即重复回退同一个位置时
            /// ]
            /// </summary>
            public Action<int, int, int> onErrorReturn;
            /// <summary>
            /// 发生错误回退的总次数.用于计算扣分
            /// </summary>
            public Func<int> onErrorReturnTotalCount;
        }
    }

    /// <summary>
    /// One logged return. AddData fills startIndex and endIndex with beat indices, even though the
    /// constructor names its parameters after measures.
    /// </summary>
    public class ErrorReturnData
    {
        public int startIndex;
        public int endIndex;
        public float speed;
        /// <summary>
        /// Set through ResultDataLog.SetCurrState after the player decides; it is written to JSON
        /// only when true.
        /// </summary>
        public bool isSkip = false;
        /// <summary>
        /// Holds a JSONArray of per-measure beat lists, not a string.
        /// </summary>
        public JSONArray scoreArrString;
        public ErrorReturnData(int startMeasure, int endMeasure, float speed)
        {
            this.startIndex = startMeasure;
            this.endIndex = endMeasure;
            this.speed = speed;
        }
    }
}
