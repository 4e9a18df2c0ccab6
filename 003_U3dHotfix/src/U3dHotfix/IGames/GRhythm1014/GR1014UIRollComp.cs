/*
 * Lays out a horizontal scrolling rhythm score and lets video time anchors drive it. InitUI has to
 * run first: it finds the child transforms and sets up the roll list, in which m_bottom carries
 * every beat and is moved to scroll them. SetData then parses the MIDI data, works out the strip
 * length, sizes the pool through SetRectSize and SetRhythmPoolRect, and parses the skip, play and
 * highlight anchor arrays. Each frame IUpdate fires any pending end-of-measure callback and
 * refreshes the roll list. Video time events pass through OnVideoAnchorEventCal, which matches
 * anchors within 0.06 s, drops repeats and then jumps, plays, practises or highlights measures.
 */
using UnityEngine;
using System.Collections.Generic;
using com.jaltavex.BGT.structs;
using com.jaltavex.common;
using U3dUtils;
using UI00;
using UnityEngine.UI;
using System;
using DG.Tweening;
using CSimpleJSON;

namespace U3dHotfix.IGames.GRhythm1014
{
    public class GR1014UIRollComp
    {
        /// <summary>
        /// Tag passed to CSUtils.CLog for this component's log lines.
        /// </summary>
        const string _tag = "GR1014UIRollComp";

        /// <summary>
        /// Owning game object, set in InitUI; supplies initData, midiData, the screen size and the
        /// _rhythmPlay controller that most methods here call into.
        /// </summary>
        GRhythm1014_ScoreRhythm emplayer;

        RectTransform m_rhythmViewRt; // 节奏乐谱的显示范围
        RectTransform m_rhythmPool; // 显示节奏小节的范围
        ParticleSystem m_effect;
        RectTransform m_videoPlayer; // 播放的视频
        internal RectTransform m_bottom; // 所有节拍在bottom下， 移动bottom就是移动所有节拍
        internal RectTransform m_cursorLine; // 拨弦节奏的线
        internal RectTransform m_jumpBallRt; // 拨弦节奏球
        internal RectTransform m_stringParent;
        internal RectTransform m_beatParent;
        internal RectTransform m_chordParent;
        internal Text m_capoTipsText; // 吉他变音夹提示
        internal CSVideoPlayer videoPlayer;

        /// <summary>
        /// Scrolls horizontally, with m_rhythmPool as its visible box and m_bottom as the content
        /// that moves; UpdateCard runs every frame from IUpdate.
        /// </summary>
        internal UI00.UICompRollList rhythmRollList = new UI00.UICompRollList();

        /// <summary>
        /// Seven sprites loaded in SetData. The folder depends on BgAudio.videoIsExists, so they
        /// are loaded only after SetRectSize has set that flag.
        /// </summary>
        internal Sprite[] arpeggioArr;

        /// <summary>
        /// Parsed from the data_rhythmPlay strings only when isVideoAnchorGame is true and the
        /// string is non-empty; while null, the matching VideoAnchorEvent_ method returns at once.
        /// </summary>
        public JSONArray durationSkipIndexArr = null;
        public JSONArray durationPlayIndexArr = null;
        public JSONArray durationHighlightIndexArr = null;
        /// <summary>
        /// Set true only once a Stave_Play move has finished or the practice countdown reports
        /// back; cleared by a jump, a play start, a measure end, the end of practice and
        /// ClearVideoAnchorEventArr.
        /// </summary>
        public bool isVideoAnochorStavePlaying = false;
        /// <summary>
        /// History of anchors already fired. Each dictionary holds one anchor time mapped to the
        /// modes run at that time, and CheckVideoAnchorEventIsRpeat reads and extends it; only
        /// ClearVideoAnchorEventArr empties it.
        /// </summary>
        List<Dictionary<float, List<VideoAnchorEventMode>>> videoEventTimesArr = new List<Dictionary<float, List<VideoAnchorEventMode>>>();
        /// <summary>
        /// -1 means no end-of-measure watch is pending, and _checkMeasureEnd then does nothing;
        /// CheckMeasureEndEvent sets a measure index and _checkMeasureEnd resets it to -1 before
        /// invoking the callback.
        /// </summary>
        int playEndOfMeasureIndex = -1;
        Action playEndOfMeasureCallback = null;
        /// <summary>
        /// Video time of the current practice section; -1 when no practice is set up.
        /// </summary>
        public float videoSeekTime = -1;
        public Action endPracticeCallback = null;

        /// <summary>
        /// 节奏音符表现高度
        /// </summary>
        internal float beatRenderHeight
        {
            // Starts as the pool's rect height in InitUI and is replaced in SetRhythmPoolRect by
            // the height chosen for the current layout.
            get; private set;
        }


        /// <summary>
        /// 总宽度
        /// </summary>
        internal float totalLen
        {
            // Scroll length of the whole strip: the cursor offset plus the right edge of the last
            // beat. It is computed in SetData before SetRectSize, which uses it as m_bottom's
            // width.
            get; private set;
        }

        /// <summary>
        /// Computed in SetData by GetIsVideoAnchorGame; when false, the anchor arrays stay null and
        /// video end-of-file does not end the game.
        /// </summary>
        public bool isVideoAnchorGame = false;
        /// <summary>
        /// True when any play anchor has need_practise equal to 1; the scan in SetData stops at the
        /// first such entry.
        /// </summary>
        public bool isVideoAnchorGameHasPractice = false;

        /// <summary>
        /// The control paths are relative to _rhythmViewRt and m_bottom. This method must run
        /// before SetData because every field it fills is used there.
        /// </summary>
        public void InitUI(GRhythm1014_ScoreRhythm emplayer, RectTransform _rhythmViewRt)
        {
            this.emplayer = emplayer;
            m_rhythmViewRt = _rhythmViewRt;

            m_effect = UITools.GetControl<ParticleSystem>(m_rhythmViewRt, "m_effect", false);

            m_rhythmPool = UITools.GetControl<RectTransform>(m_rhythmViewRt, "m_rhythmPool", false);
            m_bottom = UITools.GetControl<RectTransform>(m_rhythmViewRt, "m_rhythmPool/m_bottom", false);
            m_cursorLine = UITools.GetControl<RectTransform>(m_rhythmViewRt, "m_rhythmPool/m_cursorLine", false);
            m_jumpBallRt = UITools.GetControl<RectTransform>(m_rhythmViewRt, "m_rhythmPool/m_jumpBall", false);
            m_stringParent = UITools.GetControl<RectTransform>(m_bottom, "m_stringParent", false);
            m_beatParent = UITools.GetControl<RectTransform>(m_bottom, "m_beatParent", false);
            m_chordParent = UITools.GetControl<RectTransform>(m_bottom, "m_chordParent", false);
            m_capoTipsText = UITools.GetControl<Text>(m_rhythmViewRt, "m_capoTipsText", false);

            m_videoPlayer = UITools.GetControl<RectTransform>(m_rhythmViewRt, "m_videoPlayer", false);
            m_videoPlayer.gameObject.SetActive(false);
            // The video object is hidden here. It is loaded later in SetRectSize, and only when a
            // video layout is chosen.
            videoPlayer = CSVideoPlayer.GetObj(m_videoPlayer);


            // Starts the scroll at zero, so the first beat lies under the cursor offset.
            m_bottom.localPosition = Vector3.zero;

            // 获取节奏音符表现高度
            beatRenderHeight = m_rhythmPool.rect.height;

            m_rhythmViewRt.localPosition = Vector3.forward * 300f;

            // 初始化 滚动列表
            UICompRollList.CParamer param = rhythmRollList.paramer;
            param.isHorizontal = true;
            param.m_optionBox = m_rhythmPool;
            param.m_bottom = m_bottom;
            rhythmRollList.Init();


            // 初始化 轨迹线
            m_cursorLine.gameObject.SetActive(false);
            m_jumpBallRt.gameObject.SetActive(false);
        }

        /// <summary>
        /// 根据 MIDI数据 设置乐谱数据
        /// </summary>
        public void SetData()
        {
            // 解析乐谱 MIDI 数据
            emplayer.midiData = GRhythm1014_MIDIData.initMIDIPlayer(emplayer.initData);
            // Only ratios of 1 or more are replaced, with 0.3 and a log line, because the cursor
            // would otherwise sit at or past the right screen edge.
            if (emplayer.initData.data_rhythmPlay.cursorOffsetScreenRatio >= 1)
            {
                CSUtils.CLog.Ex(_tag, $"光标位置输入错误....光标位置不能大于整个屏幕.");
                emplayer.initData.data_rhythmPlay.cursorOffsetScreenRatio = 0.3f;
            }
            // Clears the strings and roll data built by any earlier SetData, so calling it again
            // does not stack old cards.
            m_stringParent.gameObject.removeAllChildren();
            rhythmRollList.RemoveAllData(true);

            // Converts the ratio into pixels: for example 0.3 × 1920 wide = 576.
            emplayer.initData.cursorOffsetX = emplayer.initData.data_rhythmPlay.cursorOffsetScreenRatio * emplayer.m_currUIScreenSize.x;

            CSUtils.CLog.i(_tag, $"当前光标位置............{m_cursorLine.localPosition}");
            // Strip length is taken from the last beat's right edge. For example, cursorOffsetX
            // 576 with a last beat at offset 10000 and width 200 gives totalLen 10776.
            BeatRender beatRender = emplayer.midiData.beatRenderArr[emplayer.midiData.beatRenderArr.Length - 1];
            totalLen = emplayer.initData.cursorOffsetX + (beatRender.beatOffsetWidth + beatRender.beatWidth);
            if (emplayer.initData.mode == EGRhythm1014_Mode.singleToneWait)
            {
                m_cursorLine.gameObject.SetActive(false);
            }
            else
            {
                m_cursorLine.gameObject.SetActive(true);
            }
            // 变调夹提示
            sbyte capo = emplayer.midiData.musicScoreRender.trackRenderArr[0].capo;
            if (capo > 0)
            {
                m_capoTipsText.text = "变调夹=" + capo;
            }
            else
            {
                m_capoTipsText.text = "";
            }

            // SetRectSize must run after totalLen is set and before the sprite loop, since it
            // writes BgAudio.videoIsExists, which picks the sprite folder.
            SetRectSize();
            arpeggioArr = new Sprite[7];
            for (int i = 0; i < arpeggioArr.Length; i++) {
                arpeggioArr[i] = U3dComm.MainAssetsManager.Load<Sprite>($"MusicInteract/Games/GRhythm1014_ScoreRhythm/Art/arpeggio{(BgAudio.videoIsExists ? "Min" : "Max")}/{i}.png");
            }
            // 视频动画介入游戏
            isVideoAnchorGame = GetIsVideoAnchorGame();

            if (isVideoAnchorGame)
            {
                if (!string.IsNullOrEmpty(emplayer.initData.data_rhythmPlay.duration_skip_index))
                {
                    durationSkipIndexArr = JSON.Parse(emplayer.initData.data_rhythmPlay.duration_skip_index).AsArray;
                }

                if (!string.IsNullOrEmpty(emplayer.initData.data_rhythmPlay.duration_play_index))
                {
                    durationPlayIndexArr = JSON.Parse(emplayer.initData.data_rhythmPlay.duration_play_index).AsArray;
                    if (durationPlayIndexArr != null)
                    {
                        int count = durationPlayIndexArr.Count;
                        for (int i = 0; i < count; i++)
                        {
                            JSONNode node = durationPlayIndexArr[i];
                            // Any single entry that needs practice marks the whole game as having
                            // practice, so the loop stops at the first one.
                            if (node["need_practise"].AsInt == 1)
                            {
                                isVideoAnchorGameHasPractice = true;

                                break;
                            }
                        }
                    }
                }

                if (!string.IsNullOrEmpty(emplayer.initData.data_rhythmPlay.duration_highlight_index))
                {
                    durationHighlightIndexArr = JSON.Parse(emplayer.initData.data_rhythmPlay.duration_highlight_index).AsArray;
                }

                
            }
        }

        /// <summary>
        /// 设置UI背景和西奥谱的位置
        /// </summary>
        void SetRectSize()
        {
            // Reads the screen size from ScreenResolution, whereas SetData uses
            // emplayer.m_currUIScreenSize.
            Vector2 currUIScreenSize = ScreenResolution.m_currUIScreenSize;

             string path = emplayer.initData.bgt_video_url;
            string bgtKeyPath = path;
            // A video layout is used only when the URL is non-empty and the mode is strokeRhythm;
            // in any other case the path is cleared and the static BgAudio.videoIsExists is set
            // false.
            if (!string.IsNullOrEmpty(path) && emplayer.initData.mode == EGRhythm1014_Mode.strokeRhythm)
            {
                bgtKeyPath = U3dComm.CUrlPathUtil.URLToPath(path);
                BgAudio.videoIsExists = true;
            }
            else
            {
                bgtKeyPath = "";
                BgAudio.videoIsExists = false;
            }
            

            // Video layout: narrow chord tables, with the score taking 95% of the screen height
            // and the video a fixed 300.
            if (BgAudio.videoIsExists) {
                CChord.chordTableWidth = 50;

                var scoreHeight = currUIScreenSize.y * 0.95f;

                var videoHeight = 300f;

                m_videoPlayer.transform.SetSiblingIndex(0);
                m_videoPlayer.localPosition = new Vector3(currUIScreenSize.x * 0.5f , currUIScreenSize.y + videoHeight, 150f);
                m_videoPlayer.sizeDelta = new Vector2(currUIScreenSize.x, scoreHeight);

                // The video repeats at its end and reports its states to OnVideoEvent2, which is
                // how the time anchors get their ticks.
                videoPlayer.para.palyEnd = CSVideoPlayer.PalyEnd.repeat;
                videoPlayer.m_rawImage.gameObject.setPivot(new Vector2(0.5f, 0f));
                videoPlayer.m_rawImage.gameObject.setAnchorsPoint(new Vector2(0.5f, 0f));
                videoPlayer.m_rawImage.gameObject.setPosition(Vector2.zero);
                videoPlayer.Load(bgtKeyPath, "", OnVideoEvent2, true);

                var chordHeight = CChord.chordTableWidth * 1.6f;
                var blank = 25f;
                var bottomHegith = 40f;
                // Worked example at 1080 high: scoreHeight 1026 and topHeight 1080 − 726 − 40 =
                // 314. A chord track takes 80 off, giving 234; a blank of 25 gives 209;
                // bottomHegith2 = 1080 − 25 − 209 = 846, so the pool is 209 high and 846 down.
                var topHeight = currUIScreenSize.y - (scoreHeight - videoHeight) - bottomHegith;
                // A lyrics track widens the gap from 25 to 50.
                if (emplayer.midiData.musicScoreRender.lyricsTrackIndex != -1) {
                    blank = 50f;
                }
                if (emplayer.midiData.trackRender.hasChord == 1) {
                    topHeight -= chordHeight; 
                }

                topHeight -= blank;
                var bottomHegith2 = currUIScreenSize.y - blank - topHeight;

                SetRhythmPoolRect(currUIScreenSize, bottomHegith2, topHeight);
            }
            else {
                // No video: wider chord tables and a pool whose height is a fraction of the
                // screen, chosen by mode and by whether the instrument is guitar.
                CChord.chordTableWidth = 80;

                var h = currUIScreenSize.y * 0.45f;
                
                var startHigh = (currUIScreenSize.y - h) / 2 + 50;

                m_videoPlayer.gameObject.SetActive(false);

                // 非视频不非节拍器模式
                if (emplayer.initData.mode == EGRhythm1014_Mode.staveSingleToneWait) {
                    if (emplayer.midiData.isGuitar) {
                        h = currUIScreenSize.y * 0.4f;
                    }
                    else {
                        h = currUIScreenSize.y * 0.35f;
                    }
                    startHigh = (currUIScreenSize.y - h) / 2 + 50;
                }
                else {
                    if (emplayer.midiData.isGuitar) {
                        h = currUIScreenSize.y * 0.54f;
                    }
                    else {
                        h = currUIScreenSize.y * 0.46f;
                    }
                    // Example for a guitar outside staveSingleToneWait at 1080 high: h = 583.2 and
                    // startHigh = (1080 − 583.2) / 2 + 40 = 288.4.
                    startHigh = (currUIScreenSize.y - h) / 2 + 40;
                }

                SetRhythmPoolRect(currUIScreenSize, startHigh, h);
            }
        }


        public void SetPlay(bool isPlay)
        {
            if (BgAudio.videoIsExists)
            {
                if (isPlay)
                {
                }
                else
                {
                }
            }
        }



        /// <summary>
        /// startHigh is how far down the pool sits and high is its height. m_bottom gets the full
        /// totalLen width so the whole strip can scroll under the screen-wide pool.
        /// </summary>
        private void SetRhythmPoolRect(Vector2 currUIScreenSize, float startHigh, float high)
        {
            var myRect = new Vector2(currUIScreenSize.x, high);
            m_rhythmPool.sizeDelta = myRect;
            m_rhythmPool.gameObject.setPosition(new Vector2(0, -startHigh));
            m_bottom.sizeDelta = new Vector2(this.totalLen, high);
            m_beatParent.sizeDelta = myRect;
            m_chordParent.sizeDelta = myRect;
            m_stringParent.sizeDelta = myRect;
            beatRenderHeight = high;
            // The cursor sits at cursorOffsetX and at half the pool height. It is 110 taller than
            // the pool, and the ball is then placed on it, 50 nearer in z.
            m_cursorLine.localPosition = new Vector3(emplayer.initData.cursorOffsetX, -beatRenderHeight * 0.5f, -50);
            m_cursorLine.SetSizeDelta(new Vector2(m_cursorLine.rect.width, beatRenderHeight + 110));
            m_jumpBallRt.position = m_cursorLine.position + Vector3.forward * -50;
            rhythmRollList.SetUIShowRegionLen(currUIScreenSize.x);
        }


        /// <summary>
        /// Runs once per frame; the measure-end check runs before the card refresh.
        /// </summary>
        public void IUpdate(float realtimeSinceStartup)
        {
            _checkMeasureEnd();
            // 刷新 节奏列表, 显示 符头.
            rhythmRollList.UpdateCard();
        }

        /// <summary>
        /// 设置视频播放监听
        /// </summary>
        /// <param name="state"></param>
        /// <param name="msg"></param>
        public void OnVideoEvent2(EVideoPlayerState state, string msg)
        {
            // Only endOfFile and time act here. endOfFile ends the run only in a video-anchored
            // game, and time feeds the current video time to the anchor checks.
            switch (state)
            {
                case EVideoPlayerState.playing:
                    break;
                case EVideoPlayerState.paused:
                    break;
                case EVideoPlayerState.prepared:
                    break;
                case EVideoPlayerState.endOfFile:
                    if (isVideoAnchorGame)
                    {
                        emplayer._rhythmPlay.rhythmVariableSpeed._EndCall();
                    }
                    break;
                case EVideoPlayerState.time:
                    OnVideoAnchorEvent(videoPlayer.currTime());
                    break;
            }
        }



        /// <summary>
        /// 根据小节号， 移动节奏
        /// </summary>
        public void MoveWithMeasureIndex(int measureIndex, Action moveEndCallback, bool isJumpBallActive= true)
        {
            // The shared ball is turned on only when it is hidden and was asked for, the mode is
            // not singleToneWait and play has not ended; first, every ball attached to a current
            // beat card is destroyed.
            if (!emplayer._rhythmPlay.uiRollComp.m_jumpBallRt.gameObject.activeSelf && isJumpBallActive)
            {
                if (emplayer.initData.mode != EGRhythm1014_Mode.singleToneWait && !emplayer._rhythmPlay.isEnd)
                {
                    // 销毁所有小球
                    for (int i = 0; i < emplayer._rhythmPlay.beatCommData.currBeatDataArr.Length; i++)
                    {
                        BeatRenderData beatData = emplayer._rhythmPlay.beatCommData.currBeatDataArr[i];
                        if (beatData != null && beatData.m_cardObj != null && beatData.m_cardObj.m_jumpBallRt != null)
                        {
                            UnityEngine.Object.Destroy(beatData.m_cardObj.m_jumpBallRt.gameObject);
                        }
                    }
                    // 创建小球
                    emplayer._rhythmPlay.uiRollComp.m_jumpBallRt.gameObject.SetActive(true);
                }
            }



            // An unknown measure index stops here, after the ball handling above: nothing moves
            // and moveEndCallback is never called.
            if (!CMeasureData.measureIndex_measureDataDic.ContainsKey(measureIndex))
            {
                return;
            }

            CMeasureData mapMeasureData = CMeasureData.measureIndex_measureDataDic[measureIndex];

            BeatRenderData firstBeatData = mapMeasureData.firstBeatData;
            // Scroll distance that brings the measure's first beat under the cursor: for example,
            // start 2000 with cursor 576 gives 1424, so m_bottom tweens to x −1424 over 0.5 s.
            float newProgress = firstBeatData.cardOffsetStartPos - emplayer.initData.cursorOffsetX;


            m_bottom.DOLocalMove(Vector3.right * -newProgress, 0.5f).onComplete = () =>
            {
                // The playback progress is updated only after the tween completes, followed by the
                // caller's callback.
                emplayer._rhythmPlay.rhythmVariableSpeed.SetDargProgress(newProgress);
                moveEndCallback?.Invoke();

            };
        }

        /// <summary>
        /// Only one watch can be pending; a new call replaces the earlier index and callback.
        /// </summary>
        public void CheckMeasureEndEvent(int measureIndex, Action endCalback)
        {
            playEndOfMeasureIndex = measureIndex;
            playEndOfMeasureCallback = endCalback;
        }

        void _checkMeasureEnd()
        {
            if (playEndOfMeasureIndex == -1)
            {
                return;
            }

            // Compares how far m_bottom has scrolled with the end of the watched measure.
            var t0 = Mathf.Abs(m_bottom.gameObject.getPosition().x);
            float t;

            CMeasureData mapMeasureData = CMeasureData.measureIndex_measureDataDic[playEndOfMeasureIndex];
            BeatRenderData firstBeatData = mapMeasureData.firstBeatData;

            // End point is the first beat's start minus the cursor offset, plus the first beat's
            // width times the measure's beat count, minus 5. For example, 2000 − 576 + 100 × 4 − 5
            // = 1819.
            t = firstBeatData.cardOffsetStartPos - emplayer.initData.cursorOffsetX + (firstBeatData.cardWidth * (firstBeatData.measureData.beatArr.Length)) - 5;

            if (t0 >= t)
            {
                // The index is reset before the callback runs, so the callback fires once and is
                // free to register a new watch.
                playEndOfMeasureIndex = -1;
                playEndOfMeasureCallback?.Invoke();
            }
        }


        /// <summary>
        /// 设置练习小节的位置
        /// </summary>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        public void SetPracticeMeasureIndex(int startIndex, int endIndex, float video_practice_time, Action endPracticeCallback)
        {
            this.videoSeekTime = video_practice_time;
            this.endPracticeCallback = endPracticeCallback;
            // The end index is stored as one past the last measure: start 3 and end 5 give {3, 6}.
            emplayer.initData.data_rhythmPlay.errorCheckPosArr = new int[] { startIndex, endIndex + 1 };
            GRhythmErrorReturnCheck.CheckData checkData = new GRhythmErrorReturnCheck.CheckData(startIndex, endIndex);
            emplayer._rhythmPlay.errorReturn.lastMeasureIndex = endIndex;
            emplayer._rhythmPlay.errorReturn.lsData.currJumpMeasureIndex = endIndex - 1;
            emplayer._rhythmPlay.errorReturn.checkDataArr = new GRhythmErrorReturnCheck.CheckData[] {
                checkData
            };
            // Each of the three callbacks clears itself after its first run, so it fires at most
            // once per setup. passCallback calls the endPracticeCallback parameter captured here,
            // not the field.
            emplayer._rhythmPlay.errorReturn.passCallback = () => {
                endPracticeCallback();
                emplayer._rhythmPlay.errorReturn.passCallback = null;
            };
            emplayer._rhythmPlay.errorReturn.videoPlayCallback = () =>
            {
                emplayer._rhythmPlay.BranchSetIsPlay(true);
                emplayer._rhythmPlay.errorReturn.videoPlayCallback = null;
            };
            emplayer._rhythmPlay.errorReturn.videoPauseCallback = () =>
            {
                emplayer._rhythmPlay.BranchSetIsPlay(false);
                emplayer._rhythmPlay.errorReturn.videoPauseCallback = null;
            };
            // Marks every measure in the inclusive range as recognisable; each index must exist in
            // measureIndex_measureDataDic.
            for (int i = startIndex; i <= endIndex; i++)
            {
                CMeasureData.measureIndex_measureDataDic[i].isCanRecognize = true;
            }
        }

        /// <summary>
        /// Undoes the practice setup: no seek time, empty check arrays, and every measure back to
        /// no background, not recognisable and black arrows. The errorReturn callbacks are left as
        /// they are.
        /// </summary>
        public void ClearPracticeMeasureIndex()
        {
            videoSeekTime = -1;
            emplayer.initData.data_rhythmPlay.errorCheckPosArr = new int[] { };
            emplayer._rhythmPlay.errorReturn.checkDataArr = new GRhythmErrorReturnCheck.CheckData[] { };
            CMeasureData[] listTmp = CMeasureData.measureDataArr;
            for (int i = 0; i < listTmp.Length; i++)
            {
                CMeasureData data = listTmp[i];
                data.isMeasureBgActive = false;
                data.isCanRecognize = false;

                for (int j = 0; j < data.list.Count; j++)
                {
                    data.list[j].m_cardObj?.HighlightCardArrow(Color.black);
                }
            }
            endPracticeCallback = null;
        }


        /// <summary>
        /// Matches on each measure's own index, with both ends included, rather than on its
        /// position in the array; cards that are not created yet only get the flag stored.
        /// </summary>
        public void SetMeasureBgActive(int start, int end, bool isActive)
        { // 设置小节背景颜色
            CMeasureData[] listTmp = CMeasureData.measureDataArr;
            if (listTmp == null)
            {
                return;
            }
            for (int i = 0; i < listTmp.Length; i++)
            {
                CMeasureData data = listTmp[i];
                if (data.index >= start && data.index <= end)
                {
                    data.isMeasureBgActive = isActive;

                    CMeasureCard card = (CMeasureCard)data._cardObj;
                    card?.SetMeasureBgActive(isActive);
                }
            }
        }


        /// <summary>
        /// 同时设置多个音符颜色高亮
        /// </summary>
        /// <param name="beatArr"></param>
        /// <param name="isEnable"></param>
        public void EnableHighlightBeats(List<int> beatArr = null, bool isEnable = false)
        {
            // Every measure is also marked not recognisable, whatever arguments are passed.
            CMeasureData[] listTmp = CMeasureData.measureDataArr;
            if (listTmp == null)
            {
                return;
            }

            // The highlight colour is used only when isEnable is true and a list is given. With a
            // null list every card is set to black, which is how ClearAllHighlightBeats resets
            // them.
            Color newColor = Color.black;
            if (isEnable && beatArr != null)
            {// 设置颜色
                newColor = new Color(0.7058824f, 0.03529412f, 1f, 1f);
            }

            for (int i = 0; i < listTmp.Length; i++)
            {
                CMeasureData data = listTmp[i];
                data.isCanRecognize = false;
                for (int j = 0; j < data.list.Count; j++)
                {
                    BeatRenderData beatData = data.list[j];
                    if (beatData.m_cardObj == null)
                    {
                        continue;
                    }

                    // With a list, only beats whose beatRenderIndex is in it are recoloured; the
                    // others keep their colour, so callers clear everything first.
                    if (beatArr != null)
                    {
                        if (beatArr.Contains(beatData.beatRender.beatRenderIndex))
                        {
                            beatData.m_cardObj.HighlightCardArrow(newColor);
                        }
                    }
                    else
                    {
                        beatData.m_cardObj.HighlightCardArrow(newColor);
                    }
                }
            }
        }


        public void ClearAllHighlightBeats()
        {
            EnableHighlightBeats();
        }

        /// <summary>
        /// 清除节拍识别状态.
        /// </summary>
        public void ClearAllBeatRecognizeColor()
        {
            // Resets every current beat's play state to e00_null, which removes the shown
            // recognition result.
            for (int i = 0; i < emplayer._rhythmPlay.beatCommData.currBeatDataArr.Length; i++) {
                emplayer._rhythmPlay.beatCommData.SetUserPlaySingIsCorrect(i, EPlaySingState.e00_null, 0, false);
            }
        }

        /// <summary>
        /// 视频时间锚点事件 触发
        /// </summary>
        /// <param name="node"></param>
        /// <param name="mode"></param>
        void OnVideoAnchorEventCal(float realTime, JSONNode node, VideoAnchorEventMode mode)
        {

            // An anchor fires when the video time is within 0.06 s of its video_duration. Several
            // ticks can land in that window (for example 11.95 and 12.03 for an anchor at 12.00),
            // so the repeat check lets only the first one through.
            float video_duration = node["video_duration"].AsFloat;
            // 跟当前运行时间差距 0.06 秒.
            if (Mathf.Abs(video_duration - realTime) <= 0.06)
            {
                // 判断是否重复锚点, 返回true 代表退出函数. 返回false代表继续.
                if (CheckVideoAnchorEventIsRpeat(mode, video_duration))
                {
                    return;
                }
                // 执行事件逻辑.
                switch (mode)
                {
                    // Jump: scrolls to the measure given by index with no callback and removes any
                    // highlight.
                    case VideoAnchorEventMode.Stave_Jump: // 跳转小节
                        {
                            isVideoAnochorStavePlaying = false;
                            int index = node["index"].AsInt;
                            MoveWithMeasureIndex(index, null);

                            ClearAllHighlightBeats();
                        }
                        break;
                    case VideoAnchorEventMode.Stave_Play: // 播放小节
                        {
                            isVideoAnochorStavePlaying = false;
                            // For play anchors, index holds two entries: the first and last
                            // measure, both included.
                            int m_start_index = (int)node["index"][0];
                            int m_end_index = (int)node["index"][1];
                            ClearAllHighlightBeats();
                            ClearAllBeatRecognizeColor();
                            // need_practise 0 is watch-only: after the scroll it shows the
                            // background, starts the metronome from the current MIDI time, plays
                            // track 0 when a back audio file exists, and ends at the last measure.
                            if (node["need_practise"].AsInt == 0)
                            {
                                MoveWithMeasureIndex(m_start_index, () => {

                                    #region  动作
                                    // 显示背景
                                    SetMeasureBgActive(m_start_index, m_end_index, true);
                                    isVideoAnochorStavePlaying = true;
                                    // 开始打拍子
                                    emplayer._rhythmPlay.bgAudio.SetOpenMetronome(emplayer._rhythmPlay.rhythmVariableSpeed.GetCurrMidiPlayTime());
                                    // 播放音频
                                    if (AudioLib.hasBackAudioFile && isVideoAnchorGame)
                                    { // 有背景音频
                                        if (isVideoAnochorStavePlaying)
                                        {
                                            com.jaltavex.Audio.AudioProcess.playTrack(0);
                                        }
                                    }
                                    #endregion

                                    // 检查小节是否结束
                                    CheckMeasureEndEvent(m_end_index, () =>
                                    {
                                        SetMeasureBgActive(m_start_index, m_end_index, false); // 去掉背景显示
                                        isVideoAnochorStavePlaying = false;
                                        emplayer._rhythmPlay.bgAudio.StopMidiPlayer();
                                    });
                                }, true);
                            }
                            else
                            {
                                // Practice branch: play is paused first, then after the scroll the
                                // practice range is set up. Its completion callback seeks the
                                // video to video_end_duration, clears the practice state, moves to
                                // the measure after the range without the ball and stops the
                                // metronome.
                                float video_practice_time = node["video_practise_duration"].AsFloat;
                                float video_end_time = node["video_end_duration"].AsFloat;
                                emplayer._rhythmPlay.BranchSetIsPlay(false);
                                MoveWithMeasureIndex(m_start_index, () => {
                                    // 设置小节练习的范围, 以及结束回调
                                    SetPracticeMeasureIndex(m_start_index, m_end_index, video_practice_time, () =>
                                    {

                                        #region 动作
                                        isVideoAnochorStavePlaying = false;

                                        emplayer._rhythmPlay.uiRollComp.videoPlayer.Seek(video_end_time);
                                        // 清理, 以前设置过的 识别范围
                                        ClearPracticeMeasureIndex();
    
                                        emplayer._rhythmPlay.rhythmVariableSpeed.CheckVideoIsMuteAudio();

                                        MoveWithMeasureIndex(m_end_index + 1, null, false); // 移动到下一个小节
                                        // 清理识别结果
                                        ClearAllBeatRecognizeColor();

                                        emplayer._rhythmPlay.bgAudio.StopMidiPlayer(); // 停止打拍子

                                        #endregion
                                    });
                                    #region 动作
                                    // The audio is moved to the practice start before the
                                    // countdown begins.
                                    emplayer._rhythmPlay.bgAudio.Seek(video_practice_time);

                                    // Countdown finished resumes play; countdown interrupted keeps
                                    // it paused. Both set the playing flag.
                                    Action<EStartWait> _Play321CD_Callback = (EStartWait obj) =>
                                    {
                                        isVideoAnochorStavePlaying = true;
                                        emplayer._rhythmPlay.BranchSetIsPlay(true);
                                    };

                                    Action _Play321CD_Callback2 = () =>
                                    {
                                        isVideoAnochorStavePlaying = true;
                                        emplayer._rhythmPlay.BranchSetIsPlay(false);
                                    };

                                    // 设置 歌曲视频锚点跳 321 倒计时, 包含开始视频播放.
                                    object[] para = new object[]{ "tag_play321CountDown", "iGame", emplayer._rhythmPlay.employer,
                                      "callback", _Play321CD_Callback,
                                      "breakCallback", _Play321CD_Callback2};
                                    emplayer._rhythmPlay.employer.BranchSendEventToManageObj(para);
                                    #endregion

                                }, true);
                            }

                        }
                        break;
                    case VideoAnchorEventMode.Stave_Highlight: // 高亮小节
                        {
                            ClearAllHighlightBeats();
                            // Entries are beat render indexes, compared with beatRenderIndex in
                            // EnableHighlightBeats.
                            JSONArray indexArr = node["index"].AsArray;
                            if (indexArr != null) {
                                List<int> beatArr = new List<int>();
                                for (int i = 0; i < indexArr.Count; i++) {
                                    beatArr.Add(indexArr[i]);
                                }
                                EnableHighlightBeats(beatArr, true);
                            }
                        }
                        break;

                }
            }
        }


        /// <summary>
        /// Returns true when this anchor time already ran this mode. Otherwise it records the pair
        /// and returns false: it adds the mode to the existing time entry, or adds a new one-key
        /// dictionary when the time is new. Keys are compared as exact floats taken from the same
        /// node, so the same anchor always gives the same key.
        /// </summary>
        bool CheckVideoAnchorEventIsRpeat(VideoAnchorEventMode mode, float anchorTime)
        {
            bool anchorTimeIsRepeat = false; // 是否重复锚点
            for (int i = 0; i < videoEventTimesArr.Count; i++)
            {
                Dictionary<float, List<VideoAnchorEventMode>> obj = videoEventTimesArr[i];
                if (obj.ContainsKey(anchorTime))
                {
                    anchorTimeIsRepeat = true;
                    List<VideoAnchorEventMode> arr = obj[anchorTime];
                    if (arr.Contains(mode))
                    {
                        return true;
                    }
                    arr.Add(mode);
                    obj[anchorTime] = arr;
                    videoEventTimesArr[i] = obj;
                }
            }
            if (!anchorTimeIsRepeat)
            {
                Dictionary<float, List<VideoAnchorEventMode>> dic = new Dictionary<float, List<VideoAnchorEventMode>>();
                List<VideoAnchorEventMode> arr = new List<VideoAnchorEventMode>();
                arr.Add(mode);
                dic.Add(anchorTime, arr);
                videoEventTimesArr.Add(dic);
            }

            return false;
        }

        void OnVideoAnchorEvent(float realTime)
        {
            // Audition play ignores every anchor.
            if (InteractGameBase.isAuditionPlay)
            {
                return;
            }

        // Jump anchors run before play anchors, which run before highlight anchors, when they
        // share one tick.
        VideoAnchorEvent_Jump(realTime);
        VideoAnchorEvent_Play(realTime);
        VideoAnchorEvent_Highlight(realTime);
        }

        /// <summary>
        /// 跳小节锚点事件
        /// </summary>
        /// <param name="realTime"></param>
        void VideoAnchorEvent_Jump(float realTime)
        {
            // Null when the string was empty, the game is not video-anchored or the JSON is not an
            // array.
            if (durationSkipIndexArr == null)
            {
                return;
            }
            
            for (int i = 0; i < durationSkipIndexArr.Count; i++)
            {
                OnVideoAnchorEventCal(realTime, durationSkipIndexArr[i], VideoAnchorEventMode.Stave_Jump);
            }
        }
        /// <summary>
        /// 播放小节锚点事件
        /// </summary>
        /// <param name="realTime"></param>
        void VideoAnchorEvent_Play(float realTime)
        {
            if (durationPlayIndexArr == null)
            {
                return;
            }

            for (int i = 0; i < durationPlayIndexArr.Count; i++)
            {
                OnVideoAnchorEventCal(realTime, durationPlayIndexArr[i], VideoAnchorEventMode.Stave_Play);
            }
        }
        /// <summary>
        /// 高亮小节锚点事件
        /// </summary>
        /// <param name="realTime"></param>
        void VideoAnchorEvent_Highlight(float realTime)
        {
            if (durationHighlightIndexArr == null)
            {
                return;
            }

            for (int i = 0; i < durationHighlightIndexArr.Count; i++)
            {
                OnVideoAnchorEventCal(realTime, durationHighlightIndexArr[i], VideoAnchorEventMode.Stave_Highlight);
            }
        }

        /// <summary>
        /// 清除视频锚点事件数据
        /// </summary>
        public void ClearVideoAnchorEventArr()
        {
            // Emptying the history lets every anchor fire again.
            isVideoAnochorStavePlaying = false;
            videoEventTimesArr.Clear();
        }

        /// <summary>
        /// 判断全串联地图状态 是否为视频动画介入游戏
        /// </summary>
        /// <returns></returns>
        public bool GetIsVideoAnchorGame()
        {
            // 如果在播放 试听游戏, 全程都是 非 视频控制游戏.
            if (InteractGameBase.isAuditionPlay)
            {
                // Strings of five characters or fewer count as empty. The game is video-anchored
                // only when at least one of the three anchor strings is longer than five
                // characters.
                return false;
            }

            var skipIndex = emplayer.initData.data_rhythmPlay.duration_skip_index;
            var playIndex = emplayer.initData.data_rhythmPlay.duration_play_index;
            var highlightIndex = emplayer.initData.data_rhythmPlay.duration_highlight_index;

            if ((string.IsNullOrEmpty(skipIndex) && string.IsNullOrEmpty(playIndex) && string.IsNullOrEmpty(highlightIndex))
                || ((skipIndex == null || skipIndex.Length <= 5) && (playIndex == null || playIndex.Length <= 5) && (highlightIndex == null || highlightIndex.Length <= 5)))
            {
                return false;
            }

            return true;
        }


    }
}
