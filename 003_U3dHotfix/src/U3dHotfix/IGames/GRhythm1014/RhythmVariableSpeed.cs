/*
 * Drives the playhead (currProgress) of the rhythm game frame by frame and steps through
 * beatCommData.currBeatDataArr. InitSetData must run first. IUpdate then adds speed × deltaTime ×
 * playSpeed, capped by what is left of the current card. When the cursor passes the card's end,
 * IUpdate advances to the next beat, has errorReturn judge a finished measure (which can stop the
 * frame), and recomputes speed in _CurrBeatPlayCalc. On each new beat it fires the card, employer,
 * lyric and final-ball events. Past the last beat the game ends either at once or after an
 * extended move, and _EndCall reports the result.
 */
using System;
using CSUtils;
using UnityEngine;
using com.jaltavex.BGT.structs;

namespace U3dHotfix.IGames.GRhythm1014
{
    /* 游戏里节拍器逻辑处理类
     * 
     * 所有进度、时间计算基于帧间时间——realtimeSinceStartup
     * 
     * 后续所有进度条、光标位置都依赖于Update中的计算结果：currProgress
     * 
     * */
    public class RhythmVariableSpeed
    {
        private const string _tag = "RhythmVariableSpeed";

        /// <summary>
        /// Read once from AppConfig; only gates the verbose per-beat and per-frame logs.
        /// </summary>
        static bool isShowTestLog = AppConfig.GetBool("RhythmVariableSpeed_isShowTestLog", false);

        GRhythm1014_RhythmPlaySing employer;//主控者

        /// <summary>
        /// Both forward to the employer, so they work only after InitSetData has stored it.
        /// </summary>
        GR1014UIRollComp uiRollComp { get { return employer.uiRollComp; } }
        BeatRenderCommData beatCommData { get { return employer.beatCommData; } }

        /// <summary>
        /// Multiplies every frame's movement; any value outside 0.99–1.01 also makes
        /// _CurrBeatPlayCalc use the nominal beat time instead of the time left.
        /// </summary>
        internal float playSpeed = 1f;

        internal float currProgress { get; set; }
        internal int currBeatIndex = 0;
        internal int returnIndex = 0;//只确定返回的索引自己是否还未曾打击过
        /// <summary>
        /// InitSetData sets this to -1, so beat 0 counts as a new beat on the first frame and fires
        /// its collision.
        /// </summary>
        internal int lastBeatIndex = 0;

        public BallJump _ballJump = new BallJump();

        /// <summary>
        /// Units of progress per second for the current beat, recomputed by _CurrBeatPlayCalc on
        /// every beat change or drag.
        /// </summary>
        private float speed;//平均速度  此速度是基于game空间的
        /// <summary>
        /// The cursor position (progress plus offset) past which IUpdate moves to the next beat.
        /// </summary>
        private float currBeatEndPos;//当前小节结束位置
        /// <summary>
        /// Upper bound on a single frame's movement, so one long frame cannot jump far past the
        /// current card.
        /// </summary>
        private float currMoveMaxValue;
        /// <summary>
        /// Added to currProgress wherever progress is compared with card positions, so the cursor
        /// sits this far ahead of the raw progress.
        /// </summary>
        private float _cursorOffsetX;

        public void InitSetData(GRhythm1014_RhythmPlaySing emplayer)
        {
            this.employer = emplayer;
            _cursorOffsetX = emplayer.employer.initData.cursorOffsetX;
            CLog.E(_tag, $"Init...光标偏移........_cursorOffsetX={_cursorOffsetX}",true);

            currProgress = 0;
            currBeatIndex = 0;
            lastBeatIndex = -1;
            playSpeed = 1;
            // The ball needs uiRollComp and stringData from the employer, so this comes after the
            // employer is stored.
            _ballJump.InitSet(emplayer.employer, uiRollComp, emplayer.stringData);
        }



        /// <summary>
        /// Finds the beat under a dragged progress and re-anchors the realStartTime of that beat
        /// and every later one, so playback continues from the current real time.
        /// </summary>
        void _ReCalcBeatTimePos(float realtimeSinceStartup, float _currPregross)
        {
            CLog.E(_tag, $"_ReCalcBeatTimePos...重新设置进度....._currPregross={_currPregross}......_cursorOffsetX={_cursorOffsetX}", true);
            //由于卡顿影响，重新计算当前的位置
            float _currFinalProgress = _currPregross + _cursorOffsetX + 0.01f;
            // Defaults to the last beat for positions beyond every card start. Otherwise the loop
            // picks the beat before the first card that starts later, e.g. starts 0, 100, 200 and
            // position 150 stop at i=2 and give index 1.
            int _currBeatIndex = beatCommData.currBeatDataArr.Length - 1;
            for (int i = 0; i < beatCommData.currBeatDataArr.Length; i++)
            {
                BeatRenderData cell = beatCommData.currBeatDataArr[i];
                if (_currFinalProgress < cell.cardOffsetStartPos)//在上一个节拍中
                {
                    _currBeatIndex = i - 1;
                    break;
                }
            }

            // A position before the first card start yields -1, which becomes beat 0.
            if (_currBeatIndex < 0)
            {
                _currBeatIndex = 0;
            }
            if (_currBeatIndex > beatCommData.currBeatDataArr.Length)
            {
                _currBeatIndex = beatCommData.currBeatDataArr.Length - 1;
            }


            //根据当前进度计算出当前的播放多少时间
            var currData = beatCommData.currBeatDataArr[_currBeatIndex];
            // Distance already covered inside the card, floored at 0 for a position before its
            // start.
            float _currBeatPastOffect = _currFinalProgress - currData.cardOffsetStartPos;//计算卡片已经滑动过的距离(单位：game单位制)
            if (_currBeatPastOffect <= 0)
            {
                _currBeatPastOffect = 0;
            }

            float beatOffsetTime = (float)currData.beatRender.beatOffsetTime;
            // Average card speed is beatWidth / beatTime, e.g. 200 over 2 s gives 100 per second,
            // so 50 units in means 0.5 s past.
            float _currBeatPastCardAvgLen = (float)(currData.beatRender.beatWidth / currData.beatRender.beatTime);
            var _currBeatPastTime = (_currBeatPastOffect / _currBeatPastCardAvgLen);
            for (int i = _currBeatIndex; i < beatCommData.currBeatDataArr.Length; i++)
            {
                var cell = beatCommData.currBeatDataArr[i];
                // Each later beat starts at now plus its offset from the current beat minus the
                // time already past, e.g. offsets 4 and 6 with 0.5 s past put the next beat 1.5 s
                // from now.
                cell.realStartTime = realtimeSinceStartup + cell.beatRender.beatOffsetTime - beatOffsetTime - _currBeatPastTime;
            }

            var _currBeatPastLen = _currBeatPastTime * _currBeatPastCardAvgLen;


            currBeatIndex = _currBeatIndex;
            currProgress = _currPregross;

            CLog.E(_tag, $"_ReCalcBeatTimePos.位置计算...currBeatIndex={currBeatIndex}/currProgress={currProgress}..._currBeatPastOffect={_currBeatPastOffect}/_currBeatPastTime={_currBeatPastTime}...beatEndPos={currData.cardOffsetStartPos + currData.wide}", true);
            //按照拖动进度为节拍进度  重新计算节拍进度
            _CurrBeatPlayCalc(realtimeSinceStartup, _currBeatPastTime, _currBeatPastLen);
        }

        void _CurrBeatPlayCalc(float realtimeSinceStartup, float _currBeatPastTime, float _currBeatPastLen)
        {
            BeatRenderData currCell = beatCommData.currBeatDataArr[currBeatIndex];


            //最小移动速度计算 每个小节 始于1小节
            float minSwitch = ((currCell.cardWidth / currCell.beatRender.beatTime) * 0.2f);
            float beatEndTime = (float)(currCell.realStartTime + (double)currCell.beatRender.beatTime);
             
            // Seconds until the beat's scheduled end, floored at 0.0001 so the division below can
            // be neither zero nor negative.
            float _calcUseTime = beatEndTime - realtimeSinceStartup;//此时计算出来的时间量是基于游戏的全局时间域
            if (_calcUseTime < 0.0001f)
            {
                _calcUseTime = 0.0001f;
            }

            // While the speed is changed, the full beat time is used; the changed rate itself is
            // then applied by playSpeed in IUpdate.
            if (playSpeed > 1.01f || playSpeed < 0.99f)//挛速的时候直接以播放时间为移动时间
            {
                _calcUseTime = currCell.beatRender.beatTime;
            }

            // Remaining width over remaining time, e.g. width 200, 50 already covered and 1.5 s
            // left gives 100.
            speed = (float)((currCell.cardWidth - _currBeatPastLen) / _calcUseTime);

            if (speed < minSwitch)
            {
                speed = minSwitch;
            }

            currBeatEndPos = currCell.cardOffsetStartPos + currCell.cardWidth;//当前的结束位置
            // Distance from the cursor to the card's end; if the cursor is already past it, a full
            // card width is allowed instead.
            currMoveMaxValue = currBeatEndPos - (currProgress + _cursorOffsetX);            //计算出当前小节的卡片还能移动多少距离
            if (currMoveMaxValue < 0)
            {
                currMoveMaxValue = currCell.cardWidth;//大进度修改了，相对的 小节进度/小节max也需要修改
            }


            if(employer.employer.initData.mode == EGRhythm1014_Mode.strokeRhythm)
            {
                _ballJump.SetBallPosArr(currCell, realtimeSinceStartup, _calcUseTime );
            }
            


            //歌词的偏移 计算
            employer.lyricsPart.Collision(currBeatIndex, _currBeatPastTime);

            if (isShowTestLog) CLog.E(_tag, $"_CurrBeatPlayCalc...index={currBeatIndex}.....speed={speed}...cardWidth={currCell.cardWidth}..._calcUseTime={_calcUseTime}....realtime={realtimeSinceStartup}/realStartTime={currCell.realStartTime}.....cardOffsetStartPos={currCell.cardOffsetStartPos}/currBeatEndPos={currBeatEndPos}/currMoveMaxValue={currMoveMaxValue}", true);
        }


        public void IUpdate(float deltaTime, float realtimeSinceStartup)
        {
             
            // Once isEnd is set, only the extended end move runs and no beat logic is touched.
            if (employer.isEnd)
            {
                _EndExtendMove(deltaTime);
            }
            else
            {
                // Every frame before the end clears the extended-move state, so it starts from
                // zero when the game ends.
                endExtendMoveLen = 0;
                extendMoveIsEnd = false;
                //反馈出当前时间对应的进度
                float _moveLen = deltaTime * speed;//计算当前帧  运动量
                // The clamp is applied before playSpeed, so the cap limits the unscaled frame
                // movement.
                _moveLen = Mathf.Clamp(_moveLen, 0, currMoveMaxValue);

                currProgress += (_moveLen * playSpeed);        //所有污渍进度都基于currProgress 计算出来的变化量
                float _currFinalProgress = currProgress + _cursorOffsetX;
                //进度更换引起的小节重新计算
                if (uiRollComp.isVideoAnchorGame)//视频
                {
                    if (uiRollComp.isVideoAnochorStavePlaying)
                    {
                        // At most one beat is stepped per frame, even if the cursor passed several
                        // card ends.
                        if (_currFinalProgress > currBeatEndPos)
                        {
                            currBeatIndex++;

                            if (currBeatIndex < beatCommData.currBeatDataArr.Length)
                            {
                                var nextBeatData = beatCommData.currBeatDataArr[currBeatIndex];
                                // When the new beat opens a measure, the previous measure (index -
                                // 1) is judged first. A non-negative result ends this frame with
                                // currBeatIndex already advanced and without the speed
                                // recalculation below. endVoiceisOK is passed by ref and set back
                                // to true by the callback.
                                if (nextBeatData.measureData.firstBeatData.index == currBeatIndex)
                                {
                                    int returnIndex = employer.errorReturn.MeasureEndJudgeCheck(nextBeatData.measureData.index - 1, ref this.endVoiceisOK, () =>
                                    {
                                        this.endVoiceisOK = true;
                                    });
                                    if (returnIndex >= 0)
                                    {
                                        return;
                                    }
                                }

                                // Reaching the final beat index leaves a copy of the ball on that
                                // beat's card.
                                if (beatCommData.endBeatIndex == currBeatIndex)
                                {
                                    _ballJump.EndJump(beatCommData, currBeatIndex);
                                }
                                // The new beat's speed is computed from its start with nothing yet
                                // covered.
                                _CurrBeatPlayCalc(realtimeSinceStartup, 0, 0);
                            }
                            else
                            {
                                // Past the last beat nothing is done while a return is in
                                // progress.
                                if (employer.isReturning)
                                {
                                    return;
                                }

                                // The final measure is judged before the game may end, and a
                                // non-negative return index waits instead.
                                int _measueIndex = beatCommData.currBeatDataArr[beatCommData.currBeatDataArr.Length - 1].measureData.index;
                                int returnIndex = employer.errorReturn.MeasureEndJudgeCheck(_measueIndex, ref endVoiceisOK, () =>
                                {
                                    endVoiceisOK = true;
                                });
                                if (returnIndex >= 0)
                                {
                                    return;
                                }

                                // In low-speed mode without skip, the game only refreshes the
                                // video mute state and does not end.
                                if (CBeatData0.isLowSpeedMode && !GRhythmLowSpeed._instance.lsData.isSkip)
                                {
                                    employer.rhythmVariableSpeed.CheckVideoIsMuteAudio();
                                    return;
                                }

                                if (uiRollComp.isVideoAnchorGame)
                                {
                                    // While more than 1 s of video remains, its audio is unmuted
                                    // and ending waits.
                                    if (uiRollComp.videoPlayer.videoTotalLen - uiRollComp.videoPlayer.currTime() > 1.0f)
                                    {
                                        uiRollComp.videoPlayer.SetMuteAudio(false);
                                        return;
                                    }
                                }
                                employer.isEnd = true;

                                // An empty final beat (isEmpty == 1) finishes immediately;
                                // otherwise the cursor keeps scrolling through _EndExtendMove.
                                if (this.beatCommData.endBeatData.beatRender.isEmpty == 1)
                                {
                                    endExtendMoveLen = 0f;
                                    extendMoveIsEnd = true;
                                    CLog.E(_tag, $"游戏结束......{currBeatIndex}/{beatCommData.currBeatDataArr.Length}", true);
                                    _EndCall();
                                }
                                else
                                {
                                    _EndExtendMove(deltaTime);
                                }
                            }
                        }
                    }
                }
                else//音频
                {
                    if (_currFinalProgress > currBeatEndPos)
                    {
                        currBeatIndex++;

                        if (currBeatIndex < beatCommData.currBeatDataArr.Length)
                        {
                            var nextBeatData = beatCommData.currBeatDataArr[currBeatIndex];
                            if (nextBeatData.measureData.firstBeatData.index == currBeatIndex)//进入新的小节
                            {
                                int returnIndex = employer.errorReturn.MeasureEndJudgeCheck(nextBeatData.measureData.index - 1, ref this.endVoiceisOK, () =>
                                {
                                    this.endVoiceisOK = true;
                                    // If the extended move finished before the judged measure's
                                    // callback arrives, the callback ends the game.
                                    if (extendMoveIsEnd)
                                    {
                                        _EndCall();
                                    }
                                });
                                if (returnIndex >= 0)
                                {
                                    return;
                                }
                            }


                            if (beatCommData.endBeatIndex == currBeatIndex)
                            {
                                _ballJump.EndJump(beatCommData, currBeatIndex);
                            }

                            _CurrBeatPlayCalc(realtimeSinceStartup, 0, 0);
                        }
                        else
                        {
                            if (employer.isReturning)
                            {
                                return;
                            }

                            // Same rule for the final measure: the callback ends the game only
                            // once extendMoveIsEnd is set.
                            Action _call = () =>
                            {
                                endVoiceisOK = true;
                                if (extendMoveIsEnd)
                                {
                                    _EndCall();
                                }
                            };
                            int _measueIndex = beatCommData.currBeatDataArr[beatCommData.currBeatDataArr.Length - 1].measureData.index;
                            int returnIndex = employer.errorReturn.MeasureEndJudgeCheck(_measueIndex, ref endVoiceisOK, _call);
                            if (returnIndex >= 0)
                            {
                                return;
                            }

                            if (uiRollComp.isVideoAnchorGame)
                            {
                                if (uiRollComp.videoPlayer.videoTotalLen - uiRollComp.videoPlayer.currTime() > 1.0f)
                                {
                                    uiRollComp.videoPlayer.SetMuteAudio(false);
                                    return;
                                }
                            }
                            employer.isEnd = true;

                            if (this.beatCommData.endBeatData.beatRender.isEmpty == 1)
                            {
                                endExtendMoveLen = 0f;
                                extendMoveIsEnd = true;
                                CLog.E(_tag, $"游戏结束......{currBeatIndex}/{beatCommData.currBeatDataArr.Length}", true);
                                // Ending waits for endVoiceisOK; when it is false, _call later
                                // sees extendMoveIsEnd, which was set just above, and calls
                                // _EndCall.
                                if (endVoiceisOK)
                                    _EndCall();
                            }
                            else
                            {
                                _EndExtendMove(deltaTime);
                            }
                        }
                    }
                }




                // After stepping past the last beat, the per-beat work below would index out of
                // range, so the frame stops here.
                if (currBeatIndex >= beatCommData.currBeatDataArr.Length)
                {
                    return;
                }
                //获取当前节拍
                BeatRenderData currCell = beatCommData.currBeatDataArr[currBeatIndex];
                BeatRender beatRender = currCell.beatRender;

                if (uiRollComp.isVideoAnchorGame)
                {
                    if (uiRollComp.isVideoAnochorStavePlaying)
                    {
                        // Runs once per beat change: card jump, employer collision, a lyric reset
                        // with 0 s past and, on the final beat, the ball copy.
                        if (lastBeatIndex != currBeatIndex)
                        {
                            CLog.i(_tag, $"小球碰撞弹跳........returnIndex={returnIndex}/currBeatIndex={currBeatIndex}...currProgress={currProgress}/currBeatEndPos={currBeatEndPos}", true);
                            lastBeatIndex = currBeatIndex;
                            currCell.CollisionJump();
                            this.employer.Collision(currBeatIndex);

                            employer.lyricsPart.Collision(currBeatIndex, 0f);
                            if (beatCommData.endBeatIndex == currBeatIndex)
                            {
                                _ballJump.EndJump(beatCommData, currBeatIndex);
                            }
                        }


                        // The ball and line colour move only while playing, outside
                        // single-tone-wait mode and before endBeatIndex, so the final beat shows
                        // the copy from EndJump.
                        if (employer.employer.currIsPlay && employer.employer.initData.mode != EGRhythm1014_Mode.singleToneWait)
                        {
                            if (currBeatIndex < beatCommData.endBeatIndex)
                            {
                                // Both values are the cursor's distance past a start: jumpDiff
                                // from the beat's ball jump start, cardDiff from the card's start.
                                float jumpDiff = currProgress + _cursorOffsetX - currCell.ballJumpStartPos;
                                _ballJump.IUpdate(realtimeSinceStartup, jumpDiff, currCell);

                                float cardDiff = currProgress + _cursorOffsetX - currCell.cardOffsetStartPos;
                                beatCommData.GetCard(currBeatIndex)?.RefreshLineColor(cardDiff);
                            }
                        }

                        // Shifting the bottom root left by the progress scrolls the content under
                        // a cursor that stays still.
                        uiRollComp.m_bottom.localPosition = Vector3.right * -(currProgress);
                    }
                }
                else
                {
                    //# 节拍器碰撞
                    if (lastBeatIndex != currBeatIndex)
                    {
                        CLog.i(_tag, $"小球碰撞弹跳........returnIndex={returnIndex}/currBeatIndex={currBeatIndex}...currProgress={currProgress}/currBeatEndPos={currBeatEndPos}", true);
                        lastBeatIndex = currBeatIndex;
                        currCell.CollisionJump();
                        this.employer.Collision(currBeatIndex);

                        employer.lyricsPart.Collision(currBeatIndex, 0f);

                        if (beatCommData.endBeatIndex == currBeatIndex)
                        {
                            _ballJump.EndJump(beatCommData, currBeatIndex);
                        }
                    }


                    if (employer.employer.currIsPlay && employer.employer.initData.mode != EGRhythm1014_Mode.singleToneWait)
                    {
                        //节拍器位移
                        if (currBeatIndex < beatCommData.endBeatIndex)
                        {
                            float jumpDiff = currProgress + _cursorOffsetX - currCell.ballJumpStartPos;
                            _ballJump.IUpdate(realtimeSinceStartup, jumpDiff, currCell);

                            //卡片线进度位置被碰撞位置位移
                            float cardDiff = currProgress + _cursorOffsetX - currCell.cardOffsetStartPos;
                            beatCommData.GetCard(currBeatIndex)?.RefreshLineColor(cardDiff);
                        }
                    }


                    uiRollComp.m_bottom.localPosition = Vector3.right * -(currProgress);
                }


                float _useTime = (realtimeSinceStartup - currCell.realStartTime);
                if (isShowTestLog) CLog.i(_tag, $"_BranchUpdate...index={currBeatIndex}/{beatCommData.currBeatDataArr.Length}.....deltaTime={deltaTime}....beatWidth={beatRender.beatWidth}/beatTime={beatRender.beatTime}.....useTime={_useTime}......speed={speed}/移动量={_moveLen}.....currProgress={currProgress + _cursorOffsetX}/currBeatEndPos={currBeatEndPos}/totalLen={uiRollComp.totalLen}", false);


                // Background audio is requested every frame unless dragging or returning;
                // SetMideIsPlay returns early when it is already playing. In video mode a
                // return-pause also blocks it.
                if (!employer.isDraging && !employer.isReturning)
                {
                    if (uiRollComp.isVideoAnchorGame)
                    {
                        if (!employer.isReturningMidIsPause)
                        {
                            SetMideIsPlay(true);
                        }
                    }
                    else
                    {
                        SetMideIsPlay(true);
                    }
                }                
            }
        }

        /// <summary>
        /// Distance scrolled since the game ended, compared with 200 in _EndExtendMove.
        /// </summary>
        float endExtendMoveLen = 0;//结束后长时间未弹出的时间
        bool extendMoveIsEnd = false;//是否结束拓展移动

        /// <summary>
        /// Keeps scrolling at the last beat's speed after the end, so a non-empty final beat can
        /// pass the cursor before the game closes.
        /// </summary>
        void _EndExtendMove(float deltaTime)
        {
            if (extendMoveIsEnd)
            {
                return;
            }

            float _moveLen = deltaTime * speed;
            _moveLen = Mathf.Clamp(_moveLen, 0, currMoveMaxValue);

            endExtendMoveLen += _moveLen * playSpeed;
            currProgress += (_moveLen * playSpeed);        //所有污渍进度都基于currProgress 计算出来的变化量


            // In video mode the root is not moved here.
            if (!uiRollComp.isVideoAnchorGame)
            {
                uiRollComp.m_bottom.localPosition = Vector3.right * -(currProgress);
            }

            // E.g. a speed of 100 with playSpeed 1 reaches 200 units after about 2 s; the game
            // then ends once, because extendMoveIsEnd blocks later calls.
            if (endExtendMoveLen > 200 && endVoiceisOK)//移动超过200px 动画结束
            {
                extendMoveIsEnd = true;
                CLog.E(_tag, $"游戏结束......_EndExtendMove", true);
                _EndCall();
            }
        }
        bool endVoiceisOK = true;

        /// <summary>
        /// Marks the progress bar as showable and removes the ball's Canvas. After 0.5 s it builds
        /// the game result and hands it to the employer's End.
        /// </summary>
        internal void _EndCall()
        {
            employer.employer.isCanShowProgressbar = true;

            if (uiRollComp != null && uiRollComp.m_jumpBallRt != null)
            {
                var jumpBallCanvas = uiRollComp.m_jumpBallRt.GetComponent<Canvas>();
                if (jumpBallCanvas != null)
                {
                    jumpBallCanvas.destroy();
                }
            }

            endVoiceisOK = true;
            // The delay is tied to rootRt, and the callback also returns when the employer or root
            // is gone or inactive, so a closed game reports nothing.
            U3dUtils.CDelay.Delay(0.5f).SetCallGo(employer.rootRt).onCallback = (delay) =>
            {
                if (employer == null || employer.rootRt == null || !employer.rootRt.gameObject.activeInHierarchy)
                {
                    return;
                }


                // The score and study log come from the error-return judge, and its bool becomes
                // the result's second constructor argument.
                bool noMiss_1_isSucc = employer.errorReturn.CalcScore(out int score, out string study_log);
                string errJson = employer.errorReturn.resultDataLog.GetData();


                var res = new IGameResultData(true, noMiss_1_isSucc);
                res.paraDataDic["error_return_log"] = errJson;
                res.back_count = employer.errorReturnTotalCount;
                res.score = score;
                res.study_log = study_log;
                res.completeIsHasGetPastAnim = true;
                res.isShowSettlementPanel = employer.employer.initData.data_rhythmPlay.is_show_score_page;
                employer.employer.End(res);
            };
        }


        /// <summary>
        /// The current real time becomes the anchor from which all later beat start times are
        /// rebuilt.
        /// </summary>
        public void SetDargProgress(float newProgress)
        {
            float realtimeSinceStartup = Time.realtimeSinceStartup;
            _ReCalcBeatTimePos(realtimeSinceStartup, newProgress);
        }
         

        public void SetMideIsPlay(bool isPlay)
        {
            // Background audio is used only when the play data enables it or in audition play.
            if (!employer.employer.initData.data_rhythmPlay.is_play_bg_audio && !InteractGameBase.isAuditionPlay)
            {
                return;
            }

            if (employer.bgAudio == null)
            {
                return;
            }

            if (isPlay)
            {
                if (employer.bgAudio.currBgIsPlay)
                {
                    return;
                }
                // In video mode playback resumes at the video's own time. Otherwise the MIDI time
                // is shifted by bgtHeadTime and floored at 0, e.g. 12 s with a 2 s head starts at
                // 10 s.
                float currTime = GetCurrMidiPlayTime();
                if (uiRollComp.isVideoAnchorGame)
                {
                    employer.bgAudio.Play(uiRollComp.videoPlayer.currTime());
                }
                else
                {
                    float len = currTime - employer.employer.midiData.bgtHeadTime;
                    if(len < 0)
                    {
                        len = 0;
                    }
                    employer.bgAudio.Play(len);
                }
            }
            else
            {
          
                employer.bgAudio.Stop();
            }
        }



        /// <summary>
        /// 检测视频是否静音
        /// </summary>
        internal void CheckVideoIsMuteAudio()
        {
            // Beat out of range unmutes the video. Audition play mutes it, and a recognisable
            // measure mutes it or, in a video-anchor game, follows the stave playing state. Any
            // other measure unmutes it.
            if (!BgAudio.videoIsExists)
            {
                return;
            }
            int _currBeatIndex = this.currBeatIndex;
            if (_currBeatIndex < 0 || _currBeatIndex >= this.beatCommData.currBeatDataArr.Length)
            {
                employer.uiRollComp.videoPlayer.SetMuteAudio(false);
                return;
            }

            var measureData = this.beatCommData.currBeatDataArr[_currBeatIndex].measureData;
            if (InteractGameBase.isAuditionPlay)//如果是仅仅试听情况
            {
                employer.uiRollComp.videoPlayer.SetMuteAudio(true); //视频为伴奏，静音
            }
            else if (measureData.isCanRecognize)
            {
                if (employer.uiRollComp.isVideoAnchorGame)
                {
                    employer.uiRollComp.videoPlayer.SetMuteAudio(employer.uiRollComp.isVideoAnochorStavePlaying);//伴奏跟随谱面状态
                }
                else
                {
                    employer.uiRollComp.videoPlayer.SetMuteAudio(true); //视频为伴奏，静音
                }
            }
            else
            {
                employer.uiRollComp.videoPlayer.SetMuteAudio(false); //不需识谱时，以视频为准
            }
        }

        public float GetCurrMidiPlayTime()
        {
            // Maps progress onto score time, e.g. progress 300 of realBeatTotalLen 1200 with
            // totalTime 60 s gives 15 s. A negative ratio is logged and set to 0, and Clamp01 caps
            // it at 1.
            float _currProgressRatio = this.currProgress / this.beatCommData.realBeatTotalLen;
            if (_currProgressRatio < 0f)
            {
                CLog.Ee(_tag, $"拖动进度错误.......{_currProgressRatio}", true);
                _currProgressRatio = 0f;
            }

            _currProgressRatio = Mathf.Clamp01(_currProgressRatio);
            float _resTime = employer.employer.midiData.musicScoreRender.totalTime * _currProgressRatio;

            return _resTime;
        }

    }
}
