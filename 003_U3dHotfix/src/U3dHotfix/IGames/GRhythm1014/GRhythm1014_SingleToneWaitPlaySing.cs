/*
 * Drives a guitar single-note wait-and-play exercise: it lays out up to a configured number of
 * non-empty beats per screen as cards and highlights one card at a time. For each card it starts
 * pitch recognition and waits for the player to play the right note. _BranchSetData builds the
 * first screen through StartNewScreen and SetData_BeatRender. Start, RecognizeStart and
 * RecognizeEnd then form a loop that moves card by card and rebuilds the screen after its last
 * card. A wrong note goes through RecognizeErrorResult, which shows the StudyNoteGuideUI overlay
 * and restarts recognition. When no playable beats remain, End reports per-beat timing and error
 * counts as a JSON study log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using U3dComm;
using U3dUtils;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CSUtils;
using CSimpleJSON;
using com.jaltavex.BGT.structs;
using UI00;
using U3dSound;
using TorneVia.Common.MethodExtend;
using U3dSound.LLiveJuber;

namespace U3dHotfix.IGames.GRhythm1014
{
    /// <summary>
    /// 单音弹奏等待练习
    /// </summary>
    public class GRhythm1014_SingleToneWaitPlaySing : GRhythm1014_PlaySingBase
    {
        #region 值类型参数        
        /// <summary>
        /// Log tag passed to every CLog call in this class.
        /// </summary>
        const string _tag = "GRhythm1014_SingleToneWaitPlaySing";

        /// <summary>
        /// Guide overlay root, found in _InitUI and handed to uiGguide.
        /// </summary>
        RectTransform m_guideRt;
        /// <summary>
        /// Owns the scrolling roll list and the beat, chord and string containers; _SetIsShow lends
        /// these containers to the employer.
        /// </summary>
        private GR1014UIRollComp uiRollComp = new GR1014UIRollComp();


        /// <summary>
        /// Rebuilt in each _BranchSetData from the screen width and the roll component's beat
        /// height, and appended to on every new screen.
        /// </summary>
        internal StringData _stringData;

        internal ChordCardTool chordCardTool;

        private StudyNoteGuideUI uiGguide = new StudyNoteGuideUI();

        /// <summary>
        /// Maps a beat index to its card on the current screen; cleared at the start of every
        /// SetData_BeatRender. Start, RecognizeStart, RecognizeEnd and RecognizeErrorResult index
        /// it directly, so the checked beat must have a card.
        /// </summary>
        internal Dictionary<int, SingleToneWaitCard> beatIndex_singleToneWaitCardDic = new Dictionary<int, SingleToneWaitCard>();

        /// <summary>
        /// Card whose recognition is running; _BranchUpdate adds wait time to it each frame.
        /// </summary>
        SingleToneWaitCard currCard = null;

        /// <summary>
        /// Last beat array index placed on the current screen; the next screen starts at this value
        /// plus one.
        /// </summary>
        int currBeatEndIndex = 0;

        /// <summary>
        /// Plays the recognize-error and tuner tip audio and decides when to show the skip button,
        /// based on wait data stored on each card.
        /// </summary>
        private WaitPlaySingTips m_waitPlaySingTips = new WaitPlaySingTips();

        /// <summary>
        /// 第一个单音音乐数据音符偏移
        /// </summary>
        private int firstBeatIndexOffset = -1;

        /// <summary>
        /// Per-beat tip audio paths, indexed by [beat index minus firstBeatIndexOffset][type],
        /// where type 0 plays before recognition, 1 after an error and 2 after a ByChance result.
        /// </summary>
        private string[][] forced_tips_voice_arr = null;
        #endregion



        #region 参数
        /// <summary>
        /// One array of card data per screen shown, kept across screens so End can report every
        /// beat played.
        /// </summary>
        private List<SingleToneWaitData[]> allWaitDataArrList = new List<SingleToneWaitData[]>();
        /// <summary>
        /// Card data of the current screen in left-to-right order; RecognizeStart uses it to find
        /// the previous card's pitches.
        /// </summary>
        private List<SingleToneWaitData> currDataList = new List<SingleToneWaitData>();

        /// <summary>
        /// 当前屏幕结束的beatindex
        /// </summary>
        int currScreenEndBeatIndex = 0;

        /// <summary>
        /// 当前检查的index
        /// </summary>
        int currCheckBeatIndex = 0;

        /// <summary>
        /// 卡片的宽度
        /// </summary>
        internal float cardWidth = 0;

        /// <summary>
        /// 卡片的间隙
        /// </summary>
        internal float cardInterval = 0;

        /// <summary>
        /// 第一次
        /// </summary>
        bool firstCheck = true;
        #endregion

        #region 开始


        /// <summary>
        /// Runs once to bind controls; _BranchSetData later re-initializes the tips with per-game
        /// audio, so the clips loaded here are the defaults.
        /// </summary>
        protected override void _InitUI(string callLog = "")
        {
            RectTransform m_rhythmView = U3dUtils.UITools.GetControl<RectTransform>(rootRt, "m_rhythmView");

            this.uiRollComp.InitUI(employer, m_rhythmView);

            this.m_guideRt = U3dUtils.UITools.GetControl<RectTransform>(rootRt, "m_guide");
            uiGguide.InitUI(this, m_guideRt);


            WaitPlaySingTips.CParameter m_waitPlaySingTips_para = new WaitPlaySingTips.CParameter();
            {
                m_waitPlaySingTips_para.rootRt = rootRt;
                m_waitPlaySingTips_para.audio_recognizeError = MainAssetsManager.Load<AudioClip>("MusicInteract/Games/Common/Media/Audio/PlaySingErrorTips.mp3", "");
                m_waitPlaySingTips_para.audio_openTuner = MainAssetsManager.Load<AudioClip>("MusicInteract/Games/Common/Media/Audio/TunerErrorTips.mp3", "");
            }
            this.m_waitPlaySingTips.Init(m_waitPlaySingTips_para);
        }

        /// <summary>
        /// On show, points the employer's parent fields at this mode's containers so shared
        /// rendering code draws into them.
        /// </summary>
        protected override void _SetIsShow(bool isShow)
        {
            if (isShow)
            {
                this.employer.m_beatParent = this.uiRollComp.m_beatParent;
                this.employer.m_chordParent = this.uiRollComp.m_chordParent;
                this.employer.m_stringParent = this.uiRollComp.m_stringParent;
                this.employer.rhythmRollList = this.uiRollComp.rhythmRollList;
            }
            else
            {
                // On hide, stops the skip-button timing check and the audio library so recognition
                // cannot fire while the view is hidden.
                WaitPlaySingTips.RemoveCheckWaitTimeIsShowSkipBtn(employer);
                //如果当前音频正在播放启动识别，就停止它
                AudioLib.Stop();
            }
        }

        /// <summary>
        /// Resets all per-game state from the init data, then builds the first screen without
        /// starting playback.
        /// </summary>
        protected override void _BranchSetData(IGInitData _initData, string callLog = "")
        {
            // Each entry path is trimmed and converted; blank entries stay null, and
            // checkAudioIfHasForcedTipsVoice treats null as no audio for that slot.
            this.forced_tips_voice_arr = null;
            if (employer.initData.forced_tips_voice_arr != null
                && employer.initData.forced_tips_voice_arr.Length > 0)
            {
                int beatLen = employer.initData.forced_tips_voice_arr.Length;

                forced_tips_voice_arr = new string[beatLen][];
                for (int i = 0; i < beatLen; i++)
                {
                    int jsonLen = employer.initData.forced_tips_voice_arr[i].Length;
                    forced_tips_voice_arr[i] = new string[jsonLen];

                    for (int j = 0; j < jsonLen; j++)
                    {
                        string url = employer.initData.forced_tips_voice_arr[i][j].Trim();
                        if (!string.IsNullOrEmpty(url))
                        {
                            this.forced_tips_voice_arr[i][j] = CUrlPathUtil.URLToPath(url);
                        }
                    }
                }
            }

            //初始化识别音频
            if (employer.initData.error_wait_voice_arr != null
                && employer.initData.error_wait_voice_arr.Length > 0)
            {
                WaitPlaySingTips.CParameter tipsPara = new WaitPlaySingTips.CParameter();
                {
                    tipsPara.rootRt = rootRt;
                    tipsPara.audio_recognizeErrorMp3 = CUrlPathUtil.URLToPath(employer.initData.error_wait_voice_arr[0]);
                    if (employer.initData.error_wait_voice_arr.Length > 1)
                    {
                        tipsPara.audio_openTunerMp3 = CUrlPathUtil.URLToPath(employer.initData.error_wait_voice_arr[1]);
                    }
                    else
                    {
                        tipsPara.audio_openTuner = MainAssetsManager.Load<AudioClip>("MusicInteract/Games/Common/Media/Audio/TunerErrorTips.mp3", "");
                    }
                }
                this.m_waitPlaySingTips.Init(tipsPara);
            }
            else
            {
                WaitPlaySingTips.CParameter tipsPara = new WaitPlaySingTips.CParameter();
                {
                    tipsPara.rootRt = rootRt;
                    tipsPara.audio_recognizeError = MainAssetsManager.Load<AudioClip>("MusicInteract/Games/Common/Media/Audio/PlaySingErrorTips.mp3", "");
                    tipsPara.audio_openTuner = MainAssetsManager.Load<AudioClip>("MusicInteract/Games/Common/Media/Audio/TunerErrorTips.mp3", "");
                }
                this.m_waitPlaySingTips.Init(tipsPara);
            }


            // Cleared so SetData_BeatRender records the first non-empty beat again while building
            // the screen that starts at 0.
            this.firstBeatIndexOffset = -1;

            // Hexagram rendering is on only in stave mode; BranchSendEvent and the guide's hand
            // color read this flag.
            employer.isHexag6 = (employer.initData.mode == EGRhythm1014_Mode.staveSingleToneWait);

            this.allWaitDataArrList.Clear();
            // The roll component must be set up first, because StringData.CalcData reads its
            // beatRenderHeight.
            this.uiRollComp.SetData();
            this._stringData = StringData.CalcData(employer, employer.m_currUIScreenSize.x, uiRollComp.beatRenderHeight);
            this.m_waitPlaySingTips.para.iGame = employer;


            this.chordCardTool = ChordCardTool.ResetData(employer);


            // SetData loads isUseGuide before EndGuide runs; EndGuide does nothing while that flag
            // is false.
            this.uiGguide.SetData();
            this.uiGguide.EndGuide();
            // isPlay false only lays out the first screen; recognition begins later, when
            // _BranchSetIsPlay(true) calls Start(currCheckBeatIndex, 1f).
            StartNewScreen(0, false);
            this.currCheckBeatIndex = 0;

            // Makes the next Start take the tip-audio path, so type-0 tip audio can play before
            // the first beat.
            this.firstCheck = true;

            AudioLib.InitSinglehord();

            uiRollComp.m_cursorLine.gameObject.SetActive(false);
        }

       

        /// <summary>
        /// Finishes the game if no non-empty beat is left from startBeatIndex onward; otherwise it
        /// clears the roll list and lays out the next batch of cards. If isPlay is true, it starts
        /// checking with a 1.2 second delay.
        /// </summary>
        private void StartNewScreen(int startBeatIndex, bool isPlay)
        {
            #region 是否结束

            // Scans forward for any beat with isEmpty == 0; only empty beats past the start, or a
            // start past the end, means the game is over.
            BeatRender[] beatRenderArr = employer.midiData.beatRenderArr;

            bool isEnd = true;

            for (int i = startBeatIndex; i < beatRenderArr.Length; i++)
            {
                if (beatRenderArr[i].isEmpty == 0)
                {
                    isEnd = false;
                    break;
                }
            }
            #endregion

            CLog.E(_tag, $"切换到新的屏幕..........isPlay={isPlay}.....startBeatIndex={startBeatIndex}....isEnd={isEnd}", isLog: true);

            //关闭
            AudioLib.StartRecognize(null, null, 0.1f, null, (result, dataArr, tonesRepeatCount) =>
            {}, true, false);

            // Reached only when a non-empty beat exists at or after startBeatIndex.
            if (!isEnd)
            {
                // A start past the last beat index ends the game without building a screen.
                if (startBeatIndex < beatRenderArr.Length)
                {
                    uiRollComp.rhythmRollList.RemoveAllData(true);

                    this._stringData.AddStringCardData(employer, ScreenResolution.m_currUIScreenSize.x);

                    int maxNumber = employer.initData.data_singleToneWait.maxNumber;

                    float startEndLenRatio = employer.initData.data_singleToneWait.startEndLenRatio;
                    this.currBeatEndIndex = this.SetData_BeatRender(employer.midiData, startBeatIndex, maxNumber, startEndLenRatio);
                    // Refreshes the roll list after SetData_BeatRender has queued every card with
                    // SetAddData.
                    uiRollComp.rhythmRollList.UpdateCard();

                    if (isPlay)
                    {
                        // Start(0, ...) begins at index 0; Start's while loop then moves forward
                        // until it reaches a beat that has a card on this screen.
                        this.Start(0, 1.2f);
                    }
                }
                else
                {
                    this.End(true);
                }
            }
            else
            {
                // isEnd is true here, so the result is reported as complete.
                this.End(isEnd);
            }
        }


        /// <summary>
        /// Flattens every screen's card data into a JSON array indexed by beat index, with error
        /// count, total wait in seconds to two decimals, and result type. The chord mark name is
        /// added when it is non-empty. The array is sent as the study log.
        /// </summary>
        private void End(bool isComplete)
        {
            JSONArray timeJsonArr = new JSONArray();

            for (int i1 = 0; i1 < this.allWaitDataArrList.Count; i1++)
            {
                SingleToneWaitData[] item = this.allWaitDataArrList[i1];
                for (int i = 0; i < item.Length; i++)
                {
                    SingleToneWaitData singleToneWaitData = item[i];
                    WaitPlaySingTipsData waitPlaySingTipsData = singleToneWaitData.waitPlaySingTipsData;
                    JSONObject timeJson = new JSONObject();
                    timeJson["index"] = waitPlaySingTipsData.index;
                    if (!string.IsNullOrEmpty(singleToneWaitData.chordRender.markName))
                    {
                        timeJson["chord"] = singleToneWaitData.chordRender.markName;
                    }
                    timeJson["error_count"] = waitPlaySingTipsData.recognizeErrorTotalCount;
                    timeJson["duration"] = (waitPlaySingTipsData.totalWiatTime).ToString("0.00");
                    timeJson["result_type"] = (int)waitPlaySingTipsData.eResultType;
                    // Writing by index rather than appending places each entry at its beat
                    // position, whatever the order of screens and cards.
                    timeJsonArr[waitPlaySingTipsData.index] = timeJson;
                }
            }

            string study_LogJSON = timeJsonArr.ToString("  ");
            // The constructor's second argument is isComplete, so End(true) and End(false) report
            // different completion states.
            IGameResultData _resultData = new IGameResultData(true, isComplete);
            {
                _resultData.completeIsHasGetPastAnim = true;
                _resultData.study_log = study_LogJSON;
            }
            this.employer.isCanShowProgressbar = true;
            this.employer.End(_resultData);
        }



        /// <summary>
        /// 设置数据
        /// <param name="startIndex">从哪一个beatRenderIndex开始</param>
        /// </summary>
        private int SetData_BeatRender(GRhythm1014_MIDIData _midiData, int startIndex, int maxNumber, float startEndLenRatio)
        {
            // Old cards are dropped; the dictionary for this screen is filled again as the new
            // cards are created.
            this.beatIndex_singleToneWaitCardDic.Clear();

            int track = employer.midiData.track;

            BeatRender[] beatRenderArr = _midiData.beatRenderArr;
            int beatRenderArrLen = beatRenderArr.Length;

            int visualbeatLen = 0;

            #region 计算当前的屏幕的个数                        

            // First pass counts non-empty beats, stopping at maxNumber, to size the layout before
            // any card is built.
            for (int i = startIndex; i < beatRenderArrLen; i++)
            {
                BeatRender item = beatRenderArr[i];

                bool _isEmpty = (item.isEmpty == 1);

                // Records the array index of the first non-empty beat, but only while building the
                // screen that starts at 0 and only once per game; it shifts indices into
                // forced_tips_voice_arr.
                if (firstBeatIndexOffset == -1
                    && startIndex == 0
                    && _isEmpty == false)
                {
                    this.firstBeatIndexOffset = i;
                }


                if (_isEmpty == false)
                {
                    visualbeatLen++;

                    if (visualbeatLen >= maxNumber)
                    {
                        break;
                    }
                }
            }

            // Shrinks maxNumber when fewer playable beats remain, so the final screen is centered
            // with its own spacing. For example, 3 beats left with maxNumber 8 lays out 3 cards.
            if (maxNumber > visualbeatLen)
            {
                maxNumber = visualbeatLen;
            }
            // Temporary value; the placement loop overwrites it with the beat index of each card,
            // so it ends as the last card's beat index.
            this.currScreenEndBeatIndex = maxNumber;
            #endregion

            #region 设置音符坐标

            int lastBeatIndex = 0;

            float stringUnitLen = _stringData.stringUnitLen;

            //计算出应该和合适的尺寸
            this.cardWidth = Mathf.Clamp(stringUnitLen, 50, 80);

            float width = ScreenResolution.m_currUIScreenSize.x;

                        
            // A single card keeps cardInterval equal to cardWidth and is centered by offect =
            // width / 2.
            this.cardInterval = cardWidth;
            if (maxNumber > 1)
            {
                // Fills the width left after margins of startEndLenRatio on both sides. For
                // example, width 1920, ratio 0.1, cardWidth 80 and 8 cards gives (1536 - 640) / 7
                // = 128.
                this.cardInterval = (width * (1 - (startEndLenRatio*2)) - cardWidth * maxNumber) / (maxNumber - 1);
            }
            
            // Limits spacing to between 0.2 and 1.5 card widths; in the example, 128 is clamped to
            // 120.
            this.cardInterval = Mathf.Clamp(cardInterval, cardWidth*0.2f, cardWidth * 1.5f);

            float offect = width * 0.5f;
            if (maxNumber > 1)
            {
                //加上边框
                offect = (width - (cardWidth * maxNumber + cardInterval * (maxNumber - 1))) * 0.5f;
            }

            List<SingleToneWaitData> singleToneWaitData_arr = new List<SingleToneWaitData>();

            ChordRender[] chordRenderArr = employer.midiData.musicScoreRender.trackRenderArr[track].chordRenderArr;


            this.currDataList.Clear();

            int _i = 0;
            float stratXPOS = offect + cardWidth * 0.5f;

            // Second pass creates a card for each non-empty beat, moving stratXPOS one card width
            // plus one interval per card, up to maxNumber cards.
            for (int beatIndex = startIndex; beatIndex < beatRenderArrLen; beatIndex++)
            {
                BeatRender beatRender = beatRenderArr[beatIndex];

                bool _isEmpty = (beatRender.isEmpty == 1);

                if (_isEmpty)
                {
                    continue;
                }


                //之前的类
                GameBeatStrokeBoxCardData _gameNoteStrokeData = new GameBeatStrokeBoxCardData(beatRender, beatRenderArr
                    , employer.midiData.measureRenderArr, employer.midiData.stringNum);

                //查找对应的和旋
                FindChord(_gameNoteStrokeData.matchChord, beatIndex, chordRenderArr, out ChordRender _chord);

                string prefabKey = null;
                ESingleToneWaitType eType = ESingleToneWaitType.noteRender;


                // Tie strokes, matched ties and arpeggios without a stroke use the arpeggio
                // prefab, other strokes use the arrow prefab, and beats with no stroke leave
                // prefabKey null.
                if (_gameNoteStrokeData.isTieStroke == true)
                {
                    prefabKey = "m_arpeggioRenderPrefab";
                    eType = ESingleToneWaitType.arpeggioRender;
                }
                else if (_gameNoteStrokeData.isMatchTie == true)
                {
                    prefabKey = "m_arpeggioRenderPrefab";
                    eType = ESingleToneWaitType.arpeggioRender;
                }
                else if (_gameNoteStrokeData.hasStroke)
                {
                    if (_gameNoteStrokeData.isArpeggioNoStroke == true)
                    { 
                        prefabKey = "m_arpeggioRenderPrefab";
                        eType = ESingleToneWaitType.arpeggioRender;
                    }
                    else
                    {
                        prefabKey = "m_arrowRenderPrefab";
                        eType = ESingleToneWaitType.arrowRender;
                    }
                }




                //之前的类为空 || 只有一个音符
                if (prefabKey == null
                    || beatRender.noteRenderArr.Length <= 1)
                {
                    prefabKey = "m_noteSingleToneWaitPrefab";
                    eType = ESingleToneWaitType.noteRender;
                }

                // The outer prefab is always the single-tone-wait card; subPrefabName picks the
                // inner body chosen above.
                SingleToneWaitData _tdata = new SingleToneWaitData(uiRollComp.rhythmRollList, "m_singleToneWaitPrefab", cardWidth, stringUnitLen);
                _tdata.subPrefabName = prefabKey;
                _tdata.pefabType = eType;
                _tdata.uiRollComp = uiRollComp;
                _tdata.emplayer = this;
                _tdata.beatIndex = beatRender.beatRenderIndex;
                _tdata.realBeatOffsetWidth = stratXPOS;
                _tdata.beatRender = beatRender;
                _tdata.strokeData = _gameNoteStrokeData;
                _tdata.stringData = _stringData;
                _tdata.chordRender = _chord;
                singleToneWaitData_arr.Add(_tdata);

                Vector3 offectV3 = new Vector3(stratXPOS, 0);
                uiRollComp.rhythmRollList.SetAddData(_tdata, offectV3,_i);
                lastBeatIndex = beatIndex;

                // Uses the beat index as the wait-data index; End later uses the same index as its
                // position in the JSON array.
                _tdata.waitPlaySingTipsData.index = _tdata.beatIndex;
                currDataList.Add(_tdata);

                stratXPOS += cardInterval + cardWidth;

                this.currScreenEndBeatIndex = _tdata.beatIndex;

                _i++;
                if (_i >= maxNumber)
                {
                    break;
                }
            }

            // Each call appends a snapshot of this screen's card data, so End can report every
            // screen.
            this.allWaitDataArrList.Add(currDataList.ToArray());
            #endregion
            return lastBeatIndex;
        }


        /// <summary>
        /// 主题和旋
        /// </summary>
        /// <param name="matchChord">是否匹配了和旋</param>
        /// <param name="beatIndex">当前音符的具体位置</param>
        /// <param name="chordRenderArr">和旋</param>
        /// <param name="_chord">返回和旋</param>
        private void FindChord(bool matchChord, int beatIndex, ChordRender[] chordRenderArr, out ChordRender _chord)
        {
            if (matchChord == false)
            {
                _chord = new ChordRender();
                return;
            }

            ChordRender curr = new ChordRender();
            for (int i = 0; i < chordRenderArr.Length; i++)
            {
                ChordRender item = chordRenderArr[i];
                if (item.beatRenderIndex == beatIndex)
                {
                    //找到了
                    _chord = item;
                    return;
                }
                else if (item.beatRenderIndex > beatIndex)
                {
                    _chord = curr;
                    return;
                }
                curr = item;
            }
            _chord = chordRenderArr[chordRenderArr.Length-1];
        }


        /// <summary>
        /// Stops any running recognition; when play resumes it hides the guide and restarts at the
        /// current beat after a 1 second delay.
        /// </summary>
        protected override void _BranchSetIsPlay(bool isPlay, IGPlayData para, string callLog = "")
        {
            //关闭
            AudioLib.StartRecognize(null, null, 0.1f, null, (result, dataArr, tonesRepeatCount) =>
            {}, true, false);

            if (isPlay)
            {
                this.uiGguide.EndGuide();
                // With recognizeWait 1f on the same beat after the first check, Start skips the
                // pre-play tip audio.
                Start(currCheckBeatIndex, 1f);
            }
            // When isOnlySubGame is set, the cards keep their current play state.
            bool isOnlySubGame = CSUtils.WeProtoCore.WeProtoExtend.AsBool(para, "isOnlySubGame", false);

            if (isOnlySubGame == false)
            {
                var arr = this.beatIndex_singleToneWaitCardDic.Values.ToArray();
                for (int i = 0; i < arr.Length; i++)
                {
                    if (arr[i] != null)
                    {
                        arr[i].SetIsPlay(isPlay);
                    }
                }
            }            
        }

        /// <summary>
        /// 检查身否有辅音频，有的话就播放，没有的话直接就调用回调
        /// </summary>
        /// <param name="beatIndex"></param>
        /// <param name="type">type=0:播放前，type=1:识别失败，type==2:识别成功</param>
        /// <returns>是否有音频</returns>
        private bool checkAudioIfHasForcedTipsVoice(int beatIndex,int type, Action endAudioAction)   
        {
            int newIndex = beatIndex - this.firstBeatIndexOffset;
            if (forced_tips_voice_arr != null
                && forced_tips_voice_arr.Length > newIndex
                && forced_tips_voice_arr[newIndex].Length > type
                && !string.IsNullOrEmpty(forced_tips_voice_arr[newIndex][type]))
            {
                U3dSingleton<AudioManager>.Instance.PlayMp3(forced_tips_voice_arr[newIndex][type],
                      null, (a) => {
                          endAudioAction();                          
                      }, 1f);
                return true;
            }
            else
            {
                endAudioAction();
                return false;
            }
        }

        /// <summary>
        /// 开始，检查目标下标
        /// </summary>
        /// <param name="_checkBeatIndex"></param>
        /// <param name="recognizeWait">等待一会再播放，INT,表示直接播放</param>
        private void Start(int _checkBeatIndex, float recognizeWait = -1f)
        {
            // Advances to the first beat at or after _checkBeatIndex that has a card, selects that
            // card, then starts recognition, either at once or after recognizeWait seconds, with
            // type-0 tip audio first when needed.
            int checkBeatIndex = _checkBeatIndex;

            #region 查询下一个听辨的小节，没有的话切换屏幕
            // Only logs; execution continues even when the requested index is past the screen's
            // last beat.
            if (checkBeatIndex > this.currScreenEndBeatIndex)
            {
                CLog.Ex(_tag, "程序错误.....");
            }

            //循环查找
            while (!this.beatIndex_singleToneWaitCardDic.ContainsKey(checkBeatIndex)
                && checkBeatIndex < this.currScreenEndBeatIndex)
            {
                checkBeatIndex++;
            }
            #endregion


            this.currCheckBeatIndex = checkBeatIndex;
            SingleToneWaitCard _currCard = this.beatIndex_singleToneWaitCardDic[checkBeatIndex];
            _currCard.SetIsSelect(true);


            Action _action = () =>
            {
                if (recognizeWait > 0)
                {
                    // The delay is tied to rootRt via SetCallGo.
                    CDelay delay1 = U3dUtils.CDelay.Wait(recognizeWait, false, "recognizeWait");
                    delay1.SetCallGo(rootRt);
                    delay1.onCallback = (a) => {
                        RecognizeStart(checkBeatIndex, employer.initData.data_singleToneWait.recognize_delay_max_time);
                    };
                }
                else
                {
                    RecognizeStart(checkBeatIndex, employer.initData.data_singleToneWait.recognize_delay_max_time);
                }
            };

            // Same-beat resumes with a positive or explicit wait go straight to recognition. The
            // very first check, any forward skip, and calls with the default -1 from RecognizeEnd
            // play the type-0 tip audio first.
            if (_checkBeatIndex == checkBeatIndex && recognizeWait != -1 && firstCheck == false)
            {
                _action();
            }
            else 
            {
                firstCheck = false;

                //播放辅音频
                checkAudioIfHasForcedTipsVoice(checkBeatIndex, 0, _action);
            }
        }

        /// <summary>
        /// 显示音符错误
        /// </summary>
        private void showErrorBeat(int checkBeatIndex) {
            // Flashes the card for this beat in its error color.
            SingleToneWaitCard mCard = this.beatIndex_singleToneWaitCardDic[checkBeatIndex];
            mCard.SetErrorColorAni();
        }
        /// <summary>
        /// Starts pitch recognition for the card at _checkBeatIndex, matching against the previous
        /// card's pitches. Timeouts flash the card or play tip audio depending on the repeat count.
        /// Any other result goes to RecognizeEnd.
        /// </summary>
        private void RecognizeStart(int _checkBeatIndex, float recognize_delay_max_time)
        {
            int checkBeatIndex = _checkBeatIndex;  

            CLog.E(_tag,
                $"开始声音识别....listererStart...开始....palyIndex={checkBeatIndex}...{recognize_delay_max_time}"
                , isLog: true);

            this.currCard = this.beatIndex_singleToneWaitCardDic[checkBeatIndex];


            //参考音符，实际上就是前一个音符了
            int[] matchPitchArr = null;
            // The reference pitches are taken from the card before this one in currDataList; the
            // first card of a screen passes null.
            if((checkBeatIndex - 1) >= 0){
                SingleToneWaitData currCardData_sWait = beatIndex_singleToneWaitCardDic[checkBeatIndex].data;
                int index = this.currDataList.IndexOf(currCardData_sWait);
                if (index > 0) {
                    int beforIndex = currDataList[index-1].beatIndex;
                    matchPitchArr = beatIndex_singleToneWaitCardDic[beforIndex].data.beatRender.pitchArr;
                }
            }

            //开始识别            
            AudioLib.StartRecognize(currCard.data.beatRender.pitchArr, matchPitchArr, recognize_delay_max_time,
                employer.root.gameObject, (result, dataArr, tonesRepeatCount) =>
            {                
                // Timeout results do not end the check: at 2 or more repeats the card flashes, and
                // at 4 or more the error tip audio also plays.
                if (result == EAuidoJudgeType.Timeout)
                {
                    if (tonesRepeatCount >= 4) { 
                        var _data = this.currCard.data.waitPlaySingTipsData;                        
                        _data.iGame = this.employer;
                        this.m_waitPlaySingTips.ErrorTipsAudio(_data, false, currCard.data.__index);
                    }
                    if (tonesRepeatCount >= 2) {
                        showErrorBeat(_checkBeatIndex);
                    }
                }
                else
                {
                    CLog.E(_tag, "开始声音识别....listererStart....结束....", isLog: true);
                    RecognizeEnd(checkBeatIndex, result);
                }
            });


        }

        private void RecognizeEnd(int _checkBeatIndex, EAuidoJudgeType result)
        {
            int checkBeatIndex = _checkBeatIndex;
            // Results arriving while the game is paused are ignored.
            if (this.employer.currIsPlay == false)
            {
                return;
            }

            //识别结束，播放反馈动画


            if (result == EAuidoJudgeType.Invalid)
            {
                RecognizeErrorResult(checkBeatIndex);
            }
            else
            {
                #region 结束
                SingleToneWaitCard mCard = this.beatIndex_singleToneWaitCardDic[checkBeatIndex];
                mCard.SetIsSelect(false);


                // ByChance is shown in the chance color; every other non-Invalid result, including
                // Timeout from the jump-next event, counts as success.
                if (result == EAuidoJudgeType.ByChance)
                {
                    mCard.SetColor(EPlaySingState.chance);
                }
                else
                {
                    mCard.SetColor(EPlaySingState.success);
                }
                
                uiGguide.EndGuide();

                employer.BranchSendEventToManageObj("tag_setIsShowSkipBtn", "isShow", false);
                employer.BranchSendEventToManageObj("tag_setIsShowSkipCurrBtn", "isShow", false);              

                // Moves to the next beat on this screen, or to a new screen after the last one. It
                // is skipped if currCheckBeatIndex has changed since this check started.
                Action act = () => {
                    int nextBeatIndex = checkBeatIndex+1;
                    if (nextBeatIndex <= this.currScreenEndBeatIndex)
                    {
                        if (checkBeatIndex != this.currCheckBeatIndex)
                        {
                            CLog.E(_tag, string.Format("RecognizeEnd....无法继续....{0}!={1}",checkBeatIndex,this.currCheckBeatIndex), true);
                        }
                        else Start(nextBeatIndex); 
                    }
                    else
                    {
                        this.StartNewScreen(this.currBeatEndIndex + 1, true);
                    }
                };

                if (result == EAuidoJudgeType.ByChance)
                {
                    // After a ByChance result, the type-2 tip audio plays before the game moves
                    // on.
                    checkAudioIfHasForcedTipsVoice(checkBeatIndex, 2, act);
                }
                else {
                    act();
                }
                #endregion
            }
        }


        /// <summary>
        /// 识别错误
        /// </summary>
        private void RecognizeErrorResult(int checkBeatIndex)
        {
            SingleToneWaitCard mCard = this.beatIndex_singleToneWaitCardDic[checkBeatIndex];

            bool isSingleNote = (beatIndex_singleToneWaitCardDic[checkBeatIndex].noteLen == 1);
            // A null chord on the card makes the guide text say open string instead of naming a
            // string and fret.
            bool isNullChord = (mCard.m_chord != null && mCard.m_chord.isNullChord);


            Vector3 targetPos;
            // The guide points at the card's first note when it has notes, otherwise at the card
            // root.
            if (mCard.noteArr != null)
            {
                targetPos = mCard.noteArr[0].rootRt.position;
            }
            else {
                targetPos = mCard.m_rootRt.position;
            }

            // Mask half-gap is half a card plus the smaller of the interval and 0.3 card widths;
            // for example, cardWidth 80 and interval 120 give 40 + 24 = 64.
            this.uiGguide.StartGuide(checkBeatIndex, mCard.data.beatRender, isSingleNote, isNullChord, targetPos,
                cardWidth * 0.5f + Mathf.Min(cardInterval, cardWidth * 0.3f), 0.4f);



            #region 播放错误音频，与时序同上
            Action act_guideDelayCall = () =>
            {
                RecognizeStart(checkBeatIndex, employer.initData.data_singleToneWait.recognize_delay_max_time*2);
            };

            //音频需要支持回调，否则最后一个可能有声音的BUG
            checkAudioIfHasForcedTipsVoice(checkBeatIndex, 1, act_guideDelayCall);
            #endregion
        }



        #region 计算类
        /// <summary>
        /// 主要是时时刷新我们的音效
        /// </summary>
        protected override void _BranchUpdate(float deltaTime, float realtimeSinceStartup, string callLog = "")
        {
            this.uiRollComp.IUpdate(realtimeSinceStartup);

            if (employer.currIsPlay == true)
            {
                if (currCard != null)
                {
                    currCard.data.waitPlaySingTipsData.currWiatTime += deltaTime;
                    currCard.data.waitPlaySingTipsData.totalWiatTime += deltaTime;
                    WaitPlaySingTipsData currCardData = currCard.data.waitPlaySingTipsData;

                    currCardData.iGame = employer;

                    this.m_waitPlaySingTips.CheckWaitTimeIsShowSkipBtn(currCardData, false, currCard.data.__index);
                }
            }
        }

        /// <summary>
        /// This mode has no progress drag bar, so DragEvent has nothing to do.
        /// </summary>
        public override bool isShowDragBar => false;

        /// <summary>
        /// 当前的位置
        /// </summary>
        public override float dragCurrProgress { get; }

        public override void DragEvent(EFingerEvent eventType, float progress)
        {
        }

        protected override void _BranchBack(string callLog = "")
        {
            //识别理论上意义不大，可以自动关闭

            //关闭
            AudioLib.Stop();
        }
        #endregion

        protected override void _BranchSetIsShow(bool isShow, string callLog = "")
        {
        }

        /// <summary>
        /// Answers events from the managing object and always returns a dictionary, creating one if
        /// paraDic is null.
        /// </summary>
        protected internal override Dictionary<string, object> BranchSendEvent(string eventName, Dictionary<string, object> paraDic)
        {
            if (paraDic == null)
            {
                paraDic = new Dictionary<string, object>();
            }

            switch (eventName)
            {
                case "tag_gameSwitchShowType":

                    //测试跳过
                    if (employer.initData.is_can_switch || AppConfig.isDebug)
                    {
                        if (employer.initData.mode == EGRhythm1014_Mode.staveSingleToneWait
                          || employer.initData.mode == EGRhythm1014_Mode.singleToneWait)
                        {
                            {
                                //间奏
                                if (employer.isHexag6)
                                {
                                    paraDic["tag_gameSwitchShowType"] = EGameSwitchShowType.e01_game;
                                }
                                else
                                {
                                    paraDic["tag_gameSwitchShowType"] = EGameSwitchShowType.e02_Hexag;
                                }
                            }
                        }
                    }
                    break;
                case "tag_iGame_jumpNext":
                    //测试一下跳转下一个
                    RecognizeEnd(currCheckBeatIndex, EAuidoJudgeType.Timeout);
                    break;
                case "tag_getIsShowSkipTopBtn":
                    paraDic["tag_getIsShowSkipTopBtn"] = employer.initData.is_skip;
                    break;
                default:
                    break;
            }
            return paraDic;
        }

        /// <summary>
        /// Empties the roll list, destroying the cards of the current screen.
        /// </summary>
        public override void ClearData()
        {
            this.uiRollComp.rhythmRollList.RemoveAllData(true);
        }
        #endregion

        #region UI
        /// <summary>
        /// 新手引导类
        /// </summary>
        public class StudyNoteGuideUI
        {
            internal GRhythm1014_SingleToneWaitPlaySing emplayer;

            private GRhythm1014_InitData initData;

            #region UI参数
            internal RectTransform m_guideRt;

            internal RectTransform m_maskL;
            internal RectTransform m_maskR;
            internal RectTransform m_dialogueBox;
            internal Image m_handL;
            /// <summary>
            /// Default finger label color, set from hex 999999 with gray as the base color passed
            /// to SetColor.
            /// </summary>
            private Color fingerTextDefColor = U3dUtils.CColor.SetColor(Color.gray, "999999");

            internal Text m_dialogueText;
            internal RectTransform[] m_fingerArr;
            internal Text[] m_fingerTextArr;
            /// <summary>
            /// Label colors for the unselected and selected finger, set from hex 9F9F9F and 9E43EC.
            /// </summary>
            private Color color_def = U3dUtils.CColor.SetColor(Color.black, "9F9F9F");
            private Color color_fontSelect = U3dUtils.CColor.SetColor(Color.black, "9E43EC");

            #endregion

            #region 初始化方法   
            private bool isUseGuide = false;

            /// <summary>
            /// Binds controls under m_guideRt and the five finger shapes and labels named finger1
            /// to finger5 under the hand, then hides everything.
            /// </summary>
            public void InitUI(GRhythm1014_SingleToneWaitPlaySing emplayer, RectTransform m_guideRt)
            {
                this.emplayer = emplayer;
                this.m_guideRt = m_guideRt;

                this.initData = emplayer.employer.initData;

                this.m_dialogueBox = U3dUtils.UITools.GetControl<RectTransform>(m_guideRt, "m_dialogueBox");
                this.m_maskL = U3dUtils.UITools.GetControl<RectTransform>(m_guideRt, "m_maskL");
                this.m_maskR = U3dUtils.UITools.GetControl<RectTransform>(m_guideRt, "m_maskR");
                this.m_dialogueBox = UITools.GetControl<RectTransform>(m_guideRt, "m_dialogueBox");
                this.m_dialogueText = UITools.GetControl<Text>(m_guideRt, "m_dialogueBox/m_dialogueText");
                this.m_handL = UITools.GetControl<Image>(m_guideRt, "m_handL");

                this.m_fingerArr = new RectTransform[5];
                this.m_fingerTextArr = new Text[5];
                for (int i = 0; i < m_fingerArr.Length; i++)
                {
                    string key = "finger" + (i + 1);
                    this.m_fingerArr[i] = U3dUtils.UITools.GetControl<RectTransform>(m_handL, key);
                    this.m_fingerTextArr[i] = U3dUtils.UITools.GetControl<Text>(m_handL, key + "Text");
                }

                // Each mask is a full screen in size, so moving its center sets where its inner
                // edge falls.
                Vector2 newSize = ScreenResolution.m_currUIScreenSize;
                this.m_maskL.sizeDelta = newSize;
                this.m_maskR.sizeDelta = newSize;
                SetIsShow(false);
            }

            /// <summary>
            /// Called on each new game: it loads the guide-enabled flag and dims the hand in
            /// hexagram mode.
            /// </summary>
            public void SetData()
            {
                this.isUseGuide = emplayer.employer.initData.data_singleToneWait.singleToneWait_isUseGuide;
                bool _isHexag = emplayer.employer.isHexag6;
                if (_isHexag)
                {
                    m_handL.color = new Color(0.8f, 0.8f, 0.8f);
                }
                else
                {
                    m_handL.color = Color.white;
                }
            }
            #endregion

            #region 开始和结束
            /// <summary>
            /// 开始引导动画
            /// </summary>
            /// <param name="maskOffect">遮挡物的宽度偏差</param>
            public void StartGuide(int _checkBeatIndex, BeatRender beatRender, bool _isSingleNote, bool isNullChord, Vector2 targetPos, float maskOffect, float animStartTime = 0.4f)
            {
                CLog.E("", "识别错误..开始引导动画....." + _checkBeatIndex + ".....{0}".Args(maskOffect), isLog: true);

                if (!isUseGuide) return;

                int checkBeatIndex = _checkBeatIndex;
                bool isSingleNote = _isSingleNote;
                // Only the first note of the beat sets the fret finger and the guide text.
                var noteRender = beatRender.noteRenderArr[0];
                m_guideRt.gameObject.SetActive(true);
                Vector2 newSize = ScreenResolution.m_currUIScreenSize;

                //从主轴的中间 到两边，所以150+一定是无效的

                m_maskL.position = new Vector3(-100, newSize.y * 0.5f);
                // Masks start about 100 units beyond the left and right screen edges, then slide
                // toward the target.
                m_maskR.position = new Vector3(newSize.x + 100, newSize.y * 0.5f);

                //开始关闭提示框
                SetIsShow(false);
                m_maskL.gameObject.SetActive(true);
                m_maskR.gameObject.SetActive(true);

                // The left mask's center ends at targetPos.x minus maskOffect; since it is
                // screen-wide, its inner edge ends half a screen further left.
                m_maskL.DOMove(new Vector3(targetPos.x - maskOffect, newSize.y * 0.5f), animStartTime);
                //等动画播完再放
                m_maskR.DOMove(new Vector3(targetPos.x + maskOffect, newSize.y * 0.5f), animStartTime).onComplete = () =>
                {
                    action();
                };


                m_handL.transform.position = targetPos;
                m_dialogueBox.position = targetPos;

                if (isNullChord == true)
                {
                    m_dialogueText.text = $"空弦";
                }
                else
                {
                    if (noteRender.fret == 0)
                    {
                        // String number is index + 1: index 2 with fret 0 reads as string 3 open,
                        // and with fret 3 as string 3, fret 3.
                        m_dialogueText.text = $"{noteRender.index + 1}弦空弦";
                    }
                    else
                    {
                        m_dialogueText.text = $"{noteRender.index + 1}弦{noteRender.fret}品";
                    }
                }

                // Runs after the slide and does nothing if the game has since moved to another
                // beat. Multi-note beats show only the masks, with no hand or text.
                void action()
                {
                    if (emplayer.currCheckBeatIndex != checkBeatIndex)
                    {
                        return;
                    }

                    SetIsShow(isSingleNote);
                    SetShowFinger(noteRender.fret, isSingleNote);
                    m_dialogueBox.gameObject.SetActive(isSingleNote);

                    m_maskL.gameObject.SetActive(true);
                    m_maskR.gameObject.SetActive(true);
                }

                #region 显示提示音

                // Indexed by the raw beat index, not shifted by firstBeatIndexOffset like the
                // forced tip audio.
                string[] audio_arr = initData.data_singleToneWait.beat_errorTips_mp3Url;
                if (audio_arr != null
                    && 0 <= checkBeatIndex
                    && checkBeatIndex < audio_arr.Length)
                {
                    string url_mp3 = audio_arr[checkBeatIndex];
                    CUrlPathUtil.PlayMp3(url_mp3, null, _ => { }); 
                }


                #endregion
            }

            /// <summary>
            /// 结束引导动画
            /// </summary>
            public void EndGuide()
            {
                // Does nothing while the guide is disabled, so the overlay state is left as it is.
                if (!isUseGuide) return;

                m_guideRt.gameObject.SetActive(false);
                SetIsShow(false);
            }
            #endregion

            #region 方法

            /// <summary>
            /// Shows or hides the masks, dialog box, text and hand together.
            /// </summary>
            private void SetIsShow(bool isShow)
            {
                this.m_maskL.gameObject.SetActive(isShow);
                this.m_maskR.gameObject.SetActive(isShow);
                this.m_dialogueBox.gameObject.SetActive(isShow);
                this.m_dialogueText.gameObject.SetActive(isShow);
                this.m_handL.gameObject.SetActive(isShow);
            }

            /// <summary>
            /// 显示手指
            /// </summary>
            /// <param name="fingerIndex">手指的位置</param>
            private void SetShowFinger(int fingerIndex, bool isShow)
            {
                for (int i = 0; i < m_fingerTextArr.Length; i++)
                {
                    Text mText = m_fingerTextArr[i];
                    mText.gameObject.SetActive(true);
                    RectTransform mRect = m_fingerArr[i];
                    if (fingerIndex != 0)
                    {
                        // For example, fret 5 gives 5 % 4 = 1 and fret 8 gives 0, which becomes 4.
                        int j = fingerIndex % 4;
                        if (j == 0)
                        {
                            j = 4;
                        }
                        if (j == i)
                        {
                            mRect.gameObject.SetActive(true);
                            mText.color = color_fontSelect;
                        }
                        else
                        {
                            mRect.gameObject.SetActive(false);
                            mText.color = color_def;
                        }
                    }
                    else
                    {
                        mRect.gameObject.SetActive(false);
                        mText.color = color_def;
                    }
                }
            }
            #endregion
        }




        #endregion

    }
}
