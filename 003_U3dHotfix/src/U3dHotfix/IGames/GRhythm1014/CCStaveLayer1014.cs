// Stands in for the maker's tab-stave layer (CCStaveLayer1014), the stave twin of the game-score view (GR1014UIRollComp +
// GRhythm1014_RhythmPlaySing): it loads the score, keeps a node per beat and measure, plays on the frame clock (MIDI player, backing
// tracks), sends each beat to the rhythm recogniser, judges each measure end with GRhythm1014_StavePractice.judgeRhythm (which it
// initialises with its measures), does the error returns, and reports game over with a GameScore of what the recogniser answered.
using System;
using System.Collections.Generic;
using System.IO;
using com.jaltavex.Audio;
using com.jaltavex.Midi;
using CSUtils;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace U3dHotfix.IGames.GRhythm1014
{
    /// <summary>
    /// 四线谱的游戏模式：练习、评分、回放，按钮、个人(进/出)
    /// </summary>
    public enum GameMode
    {
        /// <summary>
        /// Only Practice and Score switch recognition on in IsRecognizeMode; the other modes play
        /// and scroll without judging beats.
        /// </summary>
        Practice = 0,
        Score = 1,
        Replay = 2,
        Button = 3,
        PersonalIn = 4,
        PersonalOut = 5,
    }

    /// <summary>
    /// 四线谱显示：展开(大)、收起(小，给视频让位)
    /// </summary>
    public enum StaveShowStyle
    {
        /// <summary>
        /// setStaveShowStyle turns Shrink into a shrinkScale (0.6) scale on the Content node and
        /// Expand into a scale of 1.
        /// </summary>
        Expand = 0,
        Shrink = 1,
    }

    /// <summary>
    /// 伴奏音轨的类型：伴奏、吉他音轨
    /// </summary>
    public enum TrackAudioType
    {
        /// <summary>
        /// Used as keys of _type_trackDic, so each type maps to one AudioProcess track index at a
        /// time.
        /// </summary>
        Accompanyment = 0,
        GuitarTrack = 1,
    }

    /// <summary>
    /// Plays one track of the parsed score on its own clock. Update advances curPlayTime by frame
    /// time and speed and fires each beat as the clock passes its offset time. A measure closes
    /// when the next measure's first beat arrives, and each measure end goes through the one-shot
    /// callback, the A-B loop and then the error-return judge. Beat results come back through
    /// CallbackLibJudge and are scored by CalcGameScore. Create must set _stavePractice before
    /// InitData, since judgeRhythm, game and initData all read through it.
    /// </summary>
    public class CCStaveLayer1014 : MonoBehaviour, BIT.IBITResourceObject
    {
        /// <summary>
        /// Also used as the name of the GameObject that Create makes.
        /// </summary>
        const string _tag = "CCStaveLayer1014";
        /// <summary>
        /// Height of every measure and beat node, and the render's view height.
        /// </summary>
        const float beatHeight = 240f;
        const float shrinkScale = 0.6f;

        /// <summary>
        /// Create points this at the newest layer; onPrepareErrorReturn acts on it.
        /// </summary>
        public static CCStaveLayer1014 _instance = null;

        /// <summary>
        /// Invoked by GameOver with the final score; GameOver runs its body at most once until
        /// Reset.
        /// </summary>
        public class OnStaveGameOverEvent : UnityEvent<GameScore>
        {
        }

        /// <summary>
        /// Invoked after every recognition result, with a score recomputed over all beats.
        /// </summary>
        public class OnGameScoreChangedEvent : UnityEvent<GameScore>
        {
        }

        /// <summary>
        /// 小节数据：小节里的拍
        /// </summary>
        public class StaveMeasureData : CMeasureData0
        {
            /// <summary>
            /// Holds beats in the order Add receives them, which BuildMeasureData makes rising beat
            /// index.
            /// </summary>
            internal readonly List<CBeatData0> list = new List<CBeatData0>();
            /// <summary>
            /// Mirrors the bg child's active state as set by SetMeasureBgActive.
            /// </summary>
            internal bool isMeasureBgActive;

            public StaveMeasureData(int index, MeasureRender measureRender, int[] regionRecognizeMeasureArr)
                : base(null, "staveMeasure", measureRender.measureWidth, beatHeight)
            {
                this.index = index;
                this.measureRender = measureRender;
                // Decides whether beats in this measure go to the recogniser and have results
                // stored; practice and highlight calls overwrite it later.
                isCanRecognize = GRhythm1014_Tools.IsCanRecognize(regionRecognizeMeasureArr, index);
            }

            public override CBeatData0[] beatArr
            {
                // List.ToArray returns a fresh copy on each read, so changes to the returned array
                // do not reach the measure.
                get { return list.ToArray(); }
            }

            internal void Add(StaveBeatData beat)
            {
                // isAllEmpty is only ever cleared here, by the first beat whose isEmpty is 0;
                // nothing in this class sets it back.
                beat.measureData0 = this;
                list.Add(beat);
                if (beat.beatRender.isEmpty == 0)
                {
                    isAllEmpty = false;
                }
            }

            public override UI00.UICompRollList.Card OnCreateCard(string prefabName)
            {
                // The card gets a bare RectTransform with no parent and no visuals; the beat card
                // below is built the same way.
                StaveCard card = new StaveCard();
                card.InitBase(new GameObject(prefabName, typeof(RectTransform)).GetComponent<RectTransform>());
                return card;
            }
        }

        /// <summary>
        /// 拍数据：识别状态在 CBeatData0 里
        /// </summary>
        public class StaveBeatData : CBeatData0
        {
            public StaveBeatData(int index, BeatRender beatRender)
                : base(null, "staveBeat", beatRender.beatWidth, beatHeight)
            {
                this.index = index;
                this.beatRender = beatRender;
            }

            public override UI00.UICompRollList.Card OnCreateCard(string prefabName)
            {
                StaveCard card = new StaveCard();
                card.InitBase(new GameObject(prefabName, typeof(RectTransform)).GetComponent<RectTransform>());
                return card;
            }
        }

        public class StaveCard : UI00.UICompRollList.Card
        {
        }

        //---------- 回调 ----------
        public OnStaveGameOverEvent onStaveGameOverEvent = new OnStaveGameOverEvent();
        public OnGameScoreChangedEvent onGameScoreChanged = new OnGameScoreChangedEvent();
        /// <summary>
        /// 错误回退时调用，参数为回退到的小节
        /// </summary>
        public Action<int> errorCallback;
        /// <summary>
        /// 进入新小节时调用
        /// </summary>
        public Action<int> measureIndexChangeedCallback;
        /// <summary>
        /// 播到有和弦的拍时调用(小节号, 小节内拍号)
        /// </summary>
        public Action<int, int> chordChangedCallback;
        public Action<ChordNodeInfor> onChordClickEvent;
        /// <summary>
        /// Called once, when playback first reaches totalTime, before the run-out wait that leads
        /// to GameOver.
        /// </summary>
        private Action<BIT.IBITResourceObject> _endCallback;
        /// <summary>
        /// Called from every UpdatePosition with play progress 0..1 and 0.
        /// </summary>
        private Action<BIT.IBITResourceObject, float, float> _scrollCallback;

        //---------- 曲谱 ----------
        public bool enableSelectBeat;
        /// <summary>
        /// 客户端生成的谱子没有简谱轨道(索引 1)
        /// </summary>
        public bool _hiddenJianpu;
        /// <summary>
        /// Result of the latest InitData parse; holds an empty "{}" score when no source was found.
        /// </summary>
        public BgtInfor? bgtInfor;
        public MusicScoreRender musicScoreRender;
        /// <summary>
        /// One entry per measure of the current track, each a StaveMeasureData once
        /// BuildMeasureData runs; empty with no tracks or after Clear.
        /// </summary>
        public CMeasureData0[] measureDataArr = new CMeasureData0[0];
        /// <summary>
        /// An index here is the beat's position in the track's beatRenderArr and also its key in
        /// _beatNodeDic.
        /// </summary>
        private StaveBeatData[] _beatDataArr = new StaveBeatData[0];
        private int _curTrack;

        //---------- 播放 ----------
        public float totalTime;
        /// <summary>
        /// Score time in seconds: Update adds deltaTime * _speed, and MoveToTime clamps it to
        /// 0..totalTime.
        /// </summary>
        public float curPlayTime;
        /// <summary>
        /// Reset by BuildMeasureData and Reset and raised once per ErrorReturn; the judge reads it
        /// live through the onErrorReturnTotalCount lambda.
        /// </summary>
        public int errorReturnTotalCount;
        private bool _isPlaying;
        /// <summary>
        /// True from onPrepareErrorReturn until the countdown after an error return calls Play;
        /// Update does not advance time in between.
        /// </summary>
        private bool _isReturning;
        /// <summary>
        /// True between reaching totalTime and GameOver, while _runOutTime counts down.
        /// </summary>
        private bool _isEnding;
        /// <summary>
        /// 播完后谱子再走的时间(秒)：和 GR1014 一样再走 200 单位(按最后一拍的速度)才结束，最后一拍的识别结果那时已经回来
        /// </summary>
        private float _runOutTime;
        /// <summary>
        /// Blocks Play and makes GameOver run only once; only Reset clears it.
        /// </summary>
        private bool _isGameOver;
        /// <summary>
        /// The judge sets this false while an end-of-measure voice plays, and GameOver waits for it
        /// to turn true.
        /// </summary>
        private bool _endVoiceIsOK = true;
        /// <summary>
        /// First beat the cursor has not reached yet, kept within 0..beat count; a value equal to
        /// the count means every beat has fired.
        /// </summary>
        private int _nextBeatIndex;
        private float _speed = 1;
        private GameMode _gameMode = GameMode.Practice;
        private bool _isRecognizeEnable;
        /// <summary>
        /// Zero-based measures for the A-B loop; -1 in _cycleTo turns the loop off.
        /// </summary>
        private int _cycleFrom = -1;
        private int _cycleTo = -1;
        /// <summary>
        /// One-shot: OnMeasureEnd clears it before calling the callback.
        /// </summary>
        private int _playEndOfMeasureIndex = -1;
        private Action _playEndOfMeasureCallback;
        private Action _endPracticeCallback;
        /// <summary>
        /// Video time to seek to after an error return; -1 means no seek.
        /// </summary>
        private float _videoSeekTime = -1;

        //---------- 音轨 ----------
        private readonly Dictionary<TrackAudioType, int> _type_trackDic = new Dictionary<TrackAudioType, int>();
        private bool _isBackAudioEnable;
        private bool _isMetronomeOn;

        private GRhythm1014_StavePractice _stavePractice;
        /// <summary>
        /// Beat index → beat node; BuildNodes rebuilds it, and RefreshBeatNode and
        /// EnableHighlightBeats read it.
        /// </summary>
        private readonly Dictionary<int, GameObject> _beatNodeDic = new Dictionary<int, GameObject>();
        private readonly List<GameObject> _measureNodeList = new List<GameObject>();

        private GRhythmErrorReturnCheck judgeRhythm
        {
            get { return _stavePractice.judgeRhythm; }
        }

        private GRhythm1014_ScoreRhythm game
        {
            // The game object sits two employer links above the practice object.
            get { return _stavePractice.employer.employer; }
        }

        private GRhythm1014_InitData initData
        {
            get { return game.initData; }
        }

        public static CCStaveLayer1014 Create(GRhythm1014_StavePractice stavePractice)
        {
            // The object is made without a parent, so the caller has to place it in the UI; Create
            // is the only code here that sets _stavePractice.
            GameObject go = new GameObject(_tag, typeof(RectTransform));
            CCStaveLayer1014 layer = go.AddComponent<CCStaveLayer1014>();
            layer._stavePractice = stavePractice;
            _instance = layer;
            return layer;
        }

        /// <summary>
        /// 错误回退前暂停(回退动画和低速弹窗结束后再继续)
        /// </summary>
        public static void onPrepareErrorReturn()
        {
            // Only a playing layer is paused; _isReturning is set after Pause, so Update stays
            // halted until the countdown's Play clears it.
            if (_instance != null && _instance._isPlaying)
            {
                _instance.Pause();
                _instance._isReturning = true;
            }
        }

        #region 曲谱

        /// <summary>
        /// 读谱：path 为本地 bgt/ms 文件，不存在时用课程里的 ms_data / ms；读完排版、建 MIDI 播放器、初始化错误回退检查
        /// </summary>
        public void InitData(string name, string path, string scoreKey)
        {
            BgtConfig config = new BgtConfig(initData.musicScore_headNum);
            BGTParse.bgt_free();
            if (!string.IsNullOrEmpty(path) && File.Exists(path))
            {
                // Sources are tried in order: an existing local file first (a .txt is read and
                // parsed as text, any other extension is parsed from the path), then
                // initData.ms_data, then initData.ms.
                bgtInfor = path.EndsWith(".txt") ? BGTParse.parseStr(File.ReadAllText(path), config) : BGTParse.parse(path, config);
            }
            else if (!string.IsNullOrEmpty(initData.ms_data))
            {
                bgtInfor = BGTParse.parseStr(initData.ms_data, config);
            }
            else if (!string.IsNullOrEmpty(initData.ms))
            {
                bgtInfor = BGTParse.parseStr(initData.ms, config);
            }
            else
            {
                CLog.Ex(_tag, "曲谱不存在......" + name + "......" + path);
                // With no source the error is logged and "{}" is parsed, so the rest of the setup
                // still runs, on an empty score.
                bgtInfor = BGTParse.parseStr("{}", config);
            }

            RenderInfor renderInfor = new RenderInfor();
            renderInfor.baseNoteWidth = initData.musicScore_baseNoteWidth;
            renderInfor.spaceHeight = 60;
            // Screen.width is in pixels, not UI units.
            renderInfor.viewWidth = Screen.width;
            renderInfor.viewHeight = beatHeight;
            renderInfor.type = (int)RenderInfor.TYPE.MusicScore;
            musicScoreRender = BGTParse.render(renderInfor, null, null);
            // totalTime comes from the render, so Update and getPlayProgress both measure against
            // the rendered score.
            totalTime = musicScoreRender.totalTime;
            CLog.i(_tag, string.Format("曲谱加载完成......{0}...tracks={1}...measures={2}...time={3}", name, musicScoreRender.trackNum, musicScoreRender.measureNum, totalTime));

            // Every score track is then muted, so the MIDI player sounds only the metronome track
            // (index trackNum), and only when the metronome is on.
            MidiPlayer.createWithMSRender(BGTParse.currentMSRenderPtr(), Application.streamingAssetsPath + "/MIDI/default.sf2");
            for (int track = 0; track < musicScoreRender.trackNum; track++)
            {
                MidiPlayer.turnOffTrack(track, -1);
            }
            // Reapplies the stored metronome flag to the new player.
            SetMetronome(_isMetronomeOn);

            // Math.Max keeps the upper bound at 0 for a score without tracks; for example,
            // musicScore_track 3 with 2 tracks gives 1.
            _curTrack = Mathf.Clamp(initData.musicScore_track, 0, Math.Max(0, musicScoreRender.trackNum - 1));
            BuildMeasureData();
        }

        /// <summary>
        /// 按当前轨道建小节和拍数据、节点，再用它们初始化错误回退检查(和 GRhythm1014_RhythmPlaySing 一样)
        /// </summary>
        private void BuildMeasureData()
        {
            errorReturnTotalCount = 0;
            int[] regionArr = GRhythm1014_Tools.Init_regionRecognize(initData.data_rhythmPlay.regionRecognizeMeasureArr);
            // With no tracks the arrays are emptied, but nodes, playback state and the judge are
            // still reset against the empty arrays.
            if (musicScoreRender.trackNum == 0)
            {
                measureDataArr = new CMeasureData0[0];
                _beatDataArr = new StaveBeatData[0];
            }
            else
            {
                TrackRender trackRender = musicScoreRender.trackRenderArr[_curTrack];
                StaveMeasureData[] measures = new StaveMeasureData[trackRender.measureRenderArr.Length];
                for (int i = 0; i < measures.Length; i++)
                {
                    measures[i] = new StaveMeasureData(i, trackRender.measureRenderArr[i], regionArr);
                }
                _beatDataArr = new StaveBeatData[trackRender.beatRenderArr.Length];
                for (int i = 0; i < _beatDataArr.Length; i++)
                {
                    _beatDataArr[i] = new StaveBeatData(i, trackRender.beatRenderArr[i]);
                    // Each beat's measureRenderIndex must be a valid index into the same track's
                    // measures; the beat joins that measure in index order.
                    measures[trackRender.beatRenderArr[i].measureRenderIndex].Add(_beatDataArr[i]);
                }
                measureDataArr = measures;
            }
            // Nodes are built before ResetPlay, whose MoveToTime → UpdatePosition moves Content;
            // the judge is set up last so it receives the new arrays.
            BuildNodes();
            ResetPlay();

            judgeRhythm.InitSetData(new GRhythmErrorReturnCheck.CParameter
            {
                initData = initData,
                igame = game,
                measureDataArr = measureDataArr,
                onGetMeasureData = (int index) => {
                    // Out-of-range indexes give null instead of throwing.
                    return index >= 0 && index < measureDataArr.Length ? measureDataArr[index] : null;
                },
                currBeatDataArr = _beatDataArr,
                onErrorReturn = ErrorReturn,
                onErrorReturnTotalCount = () => {
                    // A lambda, so the judge reads the current count rather than a copy taken now.
                    return errorReturnTotalCount;
                },
            });
        }

        private void BuildNodes()
        {
            GameObject content = PanelExtends.getOrNewChild(gameObject, "Content");
            // Rebuilds from scratch: old child nodes are removed and both lookups emptied before
            // new nodes are made.
            content.removeAllChildren();
            _beatNodeDic.Clear();
            _measureNodeList.Clear();
            for (int m = 0; m < measureDataArr.Length; m++)
            {
                MeasureRender measureRender = measureDataArr[m].measureRender;
                GameObject measureNode = PanelExtends.newChild(content, "measure" + m);
                measureNode.setPosition(measureRender.measureOffsetWidth, 0);
                measureNode.setContentSize(new Vector2(measureRender.measureWidth, beatHeight));
                // The bg child starts hidden; SetMeasureBgActive shows it.
                PanelExtends.getOrNewChild(measureNode, "bg").SetActive(false);
                _measureNodeList.Add(measureNode);
            }
            // Beat nodes are added after all measure nodes, so as later siblings they draw over
            // the measures.
            for (int i = 0; i < _beatDataArr.Length; i++)
            {
                BeatRender beatRender = _beatDataArr[i].beatRender;
                GameObject beatNode = PanelExtends.newChild(content, "beat" + i);
                beatNode.setPosition(beatRender.beatOffsetWidth, 0);
                beatNode.setContentSize(new Vector2(beatRender.beatWidth, beatHeight));
                beatNode.AddComponent<Image>();
                // This arrow child is what EnableHighlightBeats recolours.
                PanelExtends.newChild(beatNode, "arrow").AddComponent<Image>().color = Color.black;
                _beatNodeDic[i] = beatNode;
                RefreshBeatNode(i);
            }
        }

        public int getMeasureCount()
        {
            return measureDataArr.Length;
        }

        /// <summary>
        /// 换成按第 trackIndex 轨演奏和识别
        /// </summary>
        public void ChangeTrack(int trackIndex)
        {
            // Invalid or unchanged indexes are ignored. A real change pauses and rebuilds, which
            // resets the error count, rewinds to 0 and reinitialises the judge.
            if (trackIndex < 0 || trackIndex >= musicScoreRender.trackNum || trackIndex == _curTrack)
            {
                return;
            }
            Pause();
            _curTrack = trackIndex;
            BuildMeasureData();
        }

        public void setStaveShowStyle(StaveShowStyle style)
        {
            float scale = style == StaveShowStyle.Shrink ? shrinkScale : 1;
            PanelExtends.getOrNewChild(gameObject, "Content").transform.localScale = new Vector3(scale, scale, 1);
        }

        /// <summary>
        /// 铺满屏幕宽度
        /// </summary>
        public void changeScrollViewSize()
        {
            gameObject.setContentSize(new Vector2(Screen.width, beatHeight));
        }

        public void setGameMode(GameMode mode)
        {
            _gameMode = mode;
        }

        public void setRecognizeEnable(bool isEnable)
        {
            _isRecognizeEnable = isEnable;
        }

        #endregion

        #region 音轨

        public void initAudioWarp()
        {
            AudioProcess.enableAPTrackPlay(1);
        }

        public void clearAllTracks()
        {
            AudioProcess.clearAllTracks();
            _type_trackDic.Clear();
        }

        public void addAudioTrackName(string path, TrackAudioType type)
        {
            // The stored index is AudioTrackCount before the add, so with two tracks present the
            // new one is taken as index 2; adding the same type again replaces only the dictionary
            // entry.
            _type_trackDic[type] = AudioProcess.AudioTrackCount;
            AudioProcess.addAudioTrackFileName(path, null);
        }

        public void setBackAudioEnable(bool isEnable)
        {
            _isBackAudioEnable = isEnable;
            // While paused the flag is only stored; the next Play or seek applies it.
            if (_isPlaying)
            {
                PlayBackAudio(isEnable);
            }
        }

        public void turnOnMetronome()
        {
            SetMetronome(true);
        }

        public void turnOffMetronome()
        {
            SetMetronome(false);
        }

        /// <summary>
        /// 节拍器是 MIDI 播放器里曲谱轨道之后的那一轨
        /// </summary>
        private void SetMetronome(bool isOn)
        {
            _isMetronomeOn = isOn;
            // Tracks 0..trackNum-1 are the score, and index trackNum is the metronome track.
            SetIsTurnOnTrack(isOn, musicScoreRender.trackNum);
        }

        public void SetIsTurnOnTrack(bool isOn, int track)
        {
            if (isOn)
            {
                MidiPlayer.turnOnTrack(track, -1);
            }
            else
            {
                MidiPlayer.turnOffTrack(track, -1);
            }
        }

        public void TurnOffAllTrack()
        {
            MidiPlayer.stop();
            // Runs up to trackNum inclusive so the metronome track is muted as well.
            for (int track = 0; track <= musicScoreRender.trackNum; track++)
            {
                MidiPlayer.turnOffTrack(track, -1);
            }
            AudioProcess.stopAllTracks();
        }

        public void setSpeed(float speed)
        {
            // Update's clock, the MIDI player and the audio tracks all take the same factor, which
            // keeps them aligned.
            _speed = speed;
            MidiPlayer.setSpeed(speed);
            AudioProcess.setTrackSpeed(speed);
        }

        /// <summary>
        /// 按错误回退检查里的低速播放
        /// </summary>
        public void RefreshPalyLowSpeed()
        {
            // Falls back to normal speed 1 when the judge has no low-speed data.
            setSpeed(judgeRhythm.lsData != null ? judgeRhythm.lsData.lowSpeed : 1);
        }

        private void PlayBackAudio(bool isPlay)
        {
            foreach (var item in _type_trackDic)
            {
                // Each registered track is seeked to curPlayTime and played only when playback is
                // wanted and back audio is enabled; otherwise it is stopped.
                if (isPlay && _isBackAudioEnable)
                {
                    AudioProcess.setTrackStartTime(item.Value, curPlayTime);
                    AudioProcess.playTrack(item.Value);
                }
                else
                {
                    AudioProcess.stopTrack(item.Value);
                }
            }
        }

        #endregion

        #region 播放

        /// <summary>
        /// 从 time 秒开始播放
        /// </summary>
        public void Play(float time)
        {
            // FirstBeatAt picks the first beat starting at or after time, so a beat starting
            // exactly there fires on the next Update instead of being skipped.
            MoveToTime(time, FirstBeatAt(time));
            Play();
        }

        public void Play()
        {
            // No playback after game over (until Reset) or when there are no beats.
            if (_isGameOver || _beatDataArr.Length == 0)
            {
                return;
            }
            _isPlaying = true;
            _isReturning = false;
            MidiPlayer.startAtTime(curPlayTime);
            PlayBackAudio(true);
            // The recogniser is restarted on each Play with the current track's beats. Its fourth
            // argument is true when backing tracks or a video exist, and results come back through
            // CallbackLibJudge.
            if (IsRecognizeMode())
            {
                TrackRender trackRender = musicScoreRender.trackRenderArr[_curTrack];
                AudioLibRhythm.startAudioProcess(trackRender.beatRenderArr, trackRender, trackRender.stringNum,
                    _type_trackDic.Count > 0 || _stavePractice.videoIsExists, initData.data_rhythmPlay.is_click_screen_recognize, CallbackLibJudge);
            }
        }

        public void Pause()
        {
            // curPlayTime is kept, so a later Play() resumes from the same spot.
            _isPlaying = false;
            MidiPlayer.stop();
            PlayBackAudio(false);
            AudioLib.Stop();
        }

        public void BITPause(BIT.BITEvent? bitEvent, bool userPaused)
        {
            Pause();
        }

        /// <summary>
        /// 回到开头：识别状态、错误回退次数清掉
        /// </summary>
        public void Reset()
        {
            Pause();
            _isGameOver = false;
            errorReturnTotalCount = 0;
            // para stays null until the judge has been initialised.
            if (judgeRhythm.para != null)
            {
                judgeRhythm.lastMeasureIndex = -1;
            }
            // Clears results as well, since SetBeatState is called with isClearResultScore true.
            clearBeatNodeStatus();
            ResetPlay();
        }

        private void ResetPlay()
        {
            _isPlaying = false;
            _isReturning = false;
            _isEnding = false;
            _runOutTime = 0;
            // Starts true so no stale end-voice wait holds up the next GameOver.
            _endVoiceIsOK = true;
            MoveToTime(0, 0);
        }

        public void Hidden()
        {
            // Only deactivates the object; Unity stops calling Update, so the clock freezes while
            // MIDI and audio are left as they are.
            gameObject.SetActive(false);
        }

        /// <summary>
        /// 停止并释放曲谱、MIDI 播放器和音轨
        /// </summary>
        public void Clear()
        {
            // musicScoreRender and totalTime keep their old values; the arrays are emptied and
            // BuildNodes clears the Content node.
            Pause();
            MidiPlayer.free();
            clearAllTracks();
            BGTParse.bgt_free();
            measureDataArr = new CMeasureData0[0];
            _beatDataArr = new StaveBeatData[0];
            BuildNodes();
        }

        /// <summary>
        /// 马上结束(视频锚点课视频播完)
        /// </summary>
        public void EndStavelayer()
        {
            Pause();
            // Ends at once, skipping the run-out wait; does nothing if the game is already over.
            GameOver();
        }

        public float getPlayProgress()
        {
            // Example: 30 s into a 120 s score gives 0.25, and a zero-length score gives 0.
            return totalTime > 0 ? curPlayTime / totalTime : 0;
        }

        /// <summary>
        /// 曲谱当前时间对应的视频时间
        /// </summary>
        public float GetVideoPlayTime()
        {
            // Score time is returned as it is, so the video runs on the score's own timeline.
            return curPlayTime;
        }

        /// <summary>
        /// 有视频时：能识别的小节静音视频(免得视频声音被识别)，其它小节放出声音
        /// </summary>
        public void CheckVideoIsMuteAudio()
        {
            if (!_stavePractice.videoIsExists)
            {
                return;
            }
            // At the end _nextBeatIndex equals the beat count, so the clamp looks at the last beat
            // instead.
            int beatIndex = Mathf.Clamp(_nextBeatIndex, 0, _beatDataArr.Length - 1);
            // The video is muted during audition play, or when the next beat's measure is
            // recognisable and recognition is on.
            bool isMute = InteractGameBase.isAuditionPlay
                || (_beatDataArr.Length > 0 && _beatDataArr[beatIndex].measureData0.isCanRecognize && IsRecognizeMode());
            _stavePractice.videoPlayer.SetMuteAudio(isMute);
        }

        private bool IsRecognizeMode()
        {
            return _isRecognizeEnable && (_gameMode == GameMode.Practice || _gameMode == GameMode.Score);
        }

        private void Update()
        {
            // Ending phase: run-out time drains at play speed. If the end voice is still playing
            // when it reaches 0, the voice callback set in OnMeasureEnd calls GameOver instead.
            if (_isEnding && _runOutTime > 0)
            {
                _runOutTime -= Time.deltaTime * _speed;
                // 最后一小节的结束语音播完再结束
                if (_runOutTime <= 0 && _endVoiceIsOK)
                {
                    GameOver();
                }
                return;
            }
            if (!_isPlaying || _isReturning)
            {
                return;
            }
            curPlayTime += Time.deltaTime * _speed;
            // A loop, so a long frame fires every beat it passed; it stops as soon as something
            // pauses playback.
            while (_isPlaying && _nextBeatIndex < _beatDataArr.Length && _beatDataArr[_nextBeatIndex].beatRender.beatOffsetTime <= curPlayTime)
            {
                int beatIndex = _nextBeatIndex;
                StaveBeatData beatData = _beatDataArr[beatIndex];
                int measureIndex = beatData.measureData0.index;
                // 进入新小节：先检查上一小节(错误回退)、A-B 循环和小节结束事件
                if (beatData.beatRender.beatInMeasureIndex == 0 && measureIndex > 0)
                {
                    if (!OnMeasureEnd(measureIndex - 1))
                    {
                        // Leaves _nextBeatIndex untouched, so this beat fires later or is reset by
                        // the move that stopped it; UpdatePosition is skipped this frame.
                        return;
                    }
                    if (measureIndexChangeedCallback != null)
                    {
                        measureIndexChangeedCallback(measureIndex);
                    }
                }
                // Advanced before Collision, so a callback that inspects or moves the cursor sees
                // this beat as already fired.
                _nextBeatIndex++;
                Collision(beatIndex);
            }
            if (!_isPlaying)
            {
                return;
            }
            if (curPlayTime >= totalTime && !_isEnding)
            {
                curPlayTime = totalTime;
                // The last measure is closed here because no later beat will close it; an error
                // return stops the ending.
                if (measureDataArr.Length > 0 && !OnMeasureEnd(measureDataArr.Length - 1))
                {
                    return;
                }
                _isEnding = true;
                Pause();
                if (_endCallback != null)
                {
                    _endCallback(this);
                }
                BeatRender lastBeat = _beatDataArr[_beatDataArr.Length - 1].beatRender;
                // Example: a last beat 0.5 s long and 100 units wide gives 200 * 0.5 / 100 = 1 s
                // of score time; a zero width gives 0.0001, so the ending branch still runs once.
                _runOutTime = lastBeat.beatWidth > 0 ? 200f * lastBeat.beatTime / lastBeat.beatWidth : 0.0001f;
            }
            UpdatePosition();
        }

        /// <summary>
        /// 小节 measureIndex 播完：错误回退检查、A-B 循环、小节结束事件；返回 false 表示不再往下播
        /// </summary>
        private bool OnMeasureEnd(int measureIndex)
        {
            if (_playEndOfMeasureIndex == measureIndex)
            {
                // 先清掉再调，回调里可以再设新的
                _playEndOfMeasureIndex = -1;
                // Copied and cleared before the call, so the callback can register a new one; if
                // the callback paused playback, the measure stops here.
                Action callback = _playEndOfMeasureCallback;
                _playEndOfMeasureCallback = null;
                callback?.Invoke();
                if (!_isPlaying)
                {
                    return false;
                }
            }
            if (_cycleTo >= 0 && measureIndex == _cycleTo)
            {
                // Jumps back before the judge runs, so the loop's last measure is never judged;
                // returning false leaves the beat to the cursor that MoveWithMeasureIndex set.
                // Example: a loop from 2 to 4 is stored as 1 and 3, so the first beat of
                // zero-based measure 4 closes measure 3 and sends play back to measure 1.
                MoveWithMeasureIndex(_cycleFrom);
                return false;
            }
            if (IsRecognizeMode())
            {
                _endVoiceIsOK = true;
                // _endVoiceIsOK goes in by ref so the judge can set it false while an end voice
                // plays; the lambda sets it back and ends the game if the run-out already
                // finished. A return index of 0 or more means an error return has taken over.
                int returnIndex = judgeRhythm.MeasureEndJudgeCheck(measureIndex, ref _endVoiceIsOK, () =>
                {
                    _endVoiceIsOK = true;
                    if (_isEnding && _runOutTime <= 0)
                    {
                        GameOver();
                    }
                });
                if (returnIndex >= 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 拍到光标：空拍算对，试听/不识别的小节按对(60 分)，其它送去识别，识别回调 CallbackLibJudge 给结果
        /// </summary>
        private void Collision(int beatIndex)
        {
            StaveBeatData data = _beatDataArr[beatIndex];
            BeatRender beatRender = data.beatRender;
            // Fires in every mode, for non-empty beats that carry frets.
            if (chordChangedCallback != null && beatRender.isEmpty == 0 && beatRender.fretArr != null && beatRender.fretArr.Length > 0)
            {
                chordChangedCallback(data.measureData0.index, beatRender.beatInMeasureIndex);
            }
            if (!IsRecognizeMode())
            {
                return;
            }
            if (beatRender.isEmpty == 1)
            {
                // Empty beats count as correct with score -1; CalcGameScore skips empty beats
                // anyway.
                SetBeatState(beatIndex, EPlaySingState.e01_correct, -1);
            }
            else if (InteractGameBase.isAuditionPlay)
            {
                SetBeatState(beatIndex, EPlaySingState.e01_correct, 60);
            }
            else if (!data.measureData0.isCanRecognize)
            {
                // SetBeatState keeps results only for recognisable measures, so this 60 colours
                // the node but does not reach the result fields that CalcGameScore reads.
                SetBeatState(beatIndex, EPlaySingState.e01_correct, 60);
            }
            else
            {
                // The state is cleared to pending first; the recogniser's answer arrives later in
                // CallbackLibJudge with the same index.
                SetBeatState(beatIndex, EPlaySingState.e00_null, 0);
                AudioLibRhythm.Collision(1, beatIndex, gameObject);
            }
        }

        private void CallbackLibJudge(bool isSuccess, int state, int beatIndex, int score)
        {
            if (beatIndex < 0 || beatIndex >= _beatDataArr.Length)
            {
                // Out-of-range indexes are logged and dropped.
                CLog.Ex(_tag, string.Format("识别回调..索引越界.......{0}/{1}", beatIndex, _beatDataArr.Length));
                return;
            }
            SetBeatState(beatIndex, isSuccess ? EPlaySingState.e01_correct : EPlaySingState.e02_error, score);
            // The whole score is recomputed over all beats for each result.
            onGameScoreChanged.Invoke(CalcGameScore());
        }

        /// <summary>
        /// 和 BeatRenderCommData.SetUserPlaySingIsCorrect 一样：低速时只记当前状态；没弹对时清掉结果，弹对的只在能识别的小节记结果
        /// </summary>
        private void SetBeatState(int beatIndex, EPlaySingState state, int score, bool isClearResultScore = true)
        {
            StaveBeatData data = _beatDataArr[beatIndex];
            data.userPlaySingState = state;
            data.score = score;
            // In low-speed mode only the current state changes; the result fields stay as they
            // were.
            if (!CBeatData0.isLowSpeedMode)
            {
                if (state == EPlaySingState.e00_null)
                {
                    // Clearing a result is optional, so the error-return restore (which passes
                    // false) cannot wipe stored results.
                    if (isClearResultScore)
                    {
                        data.resultUserPlaySingState = state;
                        data.resultScore = score;
                    }
                }
                else if (data.measureData0.isCanRecognize)
                {
                    data.resultUserPlaySingState = state;
                    data.resultScore = score;
                }
            }
            RefreshBeatNode(beatIndex);
        }

        /// <summary>
        /// 弹过的拍(非空拍)：早 40、晚 50、准 60 分，满分 60
        /// </summary>
        private GameScore CalcGameScore()
        {
            GameScore gameScore = new GameScore();
            int points = 0;
            for (int i = 0; i < _beatDataArr.Length; i++)
            {
                StaveBeatData data = _beatDataArr[i];
                if (data.beatRender.isEmpty == 1)
                {
                    continue;
                }
                // Every non-empty beat counts toward the maximum, whether it was played or not.
                gameScore.involveCount++;
                if (data.resultUserPlaySingState == EPlaySingState.e01_correct)
                {
                    // Slots 0, 1 and 2 count results of 40, 50 and 60; other correct scores add
                    // points but fill no slot.
                    if (data.resultScore == 40)
                    {
                        gameScore.statusExclusiveCountArr[0]++;
                    }
                    else if (data.resultScore == 50)
                    {
                        gameScore.statusExclusiveCountArr[1]++;
                    }
                    else if (data.resultScore == 60)
                    {
                        gameScore.statusExclusiveCountArr[2]++;
                    }
                    points += Math.Max(0, data.resultScore);
                }
            }
            // Example: 10 involved beats with six at 60 and two at 50 give 460 points, and 460 *
            // 100 / 600 ≈ 76.7.
            gameScore.curTotalScore = gameScore.involveCount > 0 ? points * 100f / (gameScore.involveCount * 60f) : 0;
            return gameScore;
        }

        private void GameOver()
        {
            if (_isGameOver)
            {
                return;
            }
            _isGameOver = true;
            // Clearing _isEnding stops Update's run-out branch.
            _isEnding = false;
            GameScore gameScore = CalcGameScore();
            CLog.i(_tag, string.Format("游戏结束......score={0}...involve={1}", gameScore.curTotalScore, gameScore.involveCount));
            onStaveGameOverEvent.Invoke(gameScore);
        }

        public void registerEndCallback(Action<BIT.IBITResourceObject> callback)
        {
            // Single slot: a new registration replaces the old one.
            _endCallback = callback;
        }

        public void registerScrollCallback(Action<BIT.IBITResourceObject, float, float> callback)
        {
            _scrollCallback = callback;
        }

        #endregion

        #region 错误回退(同 GRhythm1014_RhythmPlaySing.ErrorReturn)

        private void ErrorReturn(int originMeasureIndex, int returnMeasureIndex, int errorReturnRepeatCount)
        {
            errorReturnTotalCount++;
            CLog.E(_tag, string.Format("错误回退......{0} -> {1}......{2}", originMeasureIndex, returnMeasureIndex, errorReturnRepeatCount));

            // The low-speed data is filled with this return's context before CheckRecordData runs;
            // lsData has to exist at this point.
            LowSpeedData lsData = judgeRhythm.lsData;
            LowSpeedPara para = lsData.para;
            para.igame = game;
            para.initData = initData;
            para.originMeasureIndex = originMeasureIndex;
            para.returnMeasureIndex = returnMeasureIndex;
            para.errorReturnRepeatCount = errorReturnRepeatCount;
            para.judgeRhythm = judgeRhythm;
            para.measureDataArr = measureDataArr;
            lsData.CheckRecordData();
            // Runs when the low-speed step ends. An error return (true) restarts at the return
            // measure; a pass (false) continues at the next measure, or ends the game after the
            // last one.
            lsData.para.onLowSpeed = (isErrorReturn, lowSpeed) =>
            {
                judgeRhythm.resultDataLog.SetCurrState(!isErrorReturn);
                RefreshPalyLowSpeed();
                int measureIndex = returnMeasureIndex;
                if (!isErrorReturn)
                {
                    // 过关：从下一小节继续，最后一小节过关就结束
                    measureIndex = originMeasureIndex + 1;
                    if (measureIndex >= measureDataArr.Length)
                    {
                        _isReturning = false;
                        GameOver();
                        return;
                    }
                    if (_endPracticeCallback != null)
                    {
                        // Copied before ClearPracticeMeasureIndex nulls the field, then called.
                        Action callback = _endPracticeCallback;
                        ClearPracticeMeasureIndex();
                        callback();
                    }
                }
                // 回退范围内的拍恢复成回退前记下的状态
                for (int i = 0; i < (lsData._endBeatIndex - lsData._startBeatIndex); i++)
                {
                    SetBeatState(lsData._startBeatIndex + i, lsData._beatStateArr[i], lsData._beatScoreArr[i], false);
                }
                ErrorReturnEndStartPlay(measureIndex);
            };

            if (errorCallback != null)
            {
                errorCallback(returnMeasureIndex);
            }

            // Moves now, then hands lsData to the low-speed selection once the manager has shown
            // the error image.
            Action onMoveEvent = () =>
            {
                MoveWithMeasureIndex(returnMeasureIndex);
                GRhythmLowSpeed.GetObj().ErrorReturnSelect(judgeRhythm.lsData);
            };
            // 要么弹低速窗，要么管理器显示错误回退图后调 onMoveEvent
            if (GRhythmLowSpeed.GetObj().CheckIsShowLowSpeedView(judgeRhythm.lsData))
            {
                GRhythmLowSpeed.GetObj().ErrorReturnSelectPop();
            }
            else
            {
                game.BranchSendEventToManageObj(new object[] { "tag_showRrrorReturnImage", "callback", onMoveEvent });
            }
        }

        /// <summary>
        /// 从小节 measureIndex 重新开始：它之后的拍清掉状态，倒数 3-2-1 后继续播放
        /// </summary>
        private void ErrorReturnEndStartPlay(int measureIndex)
        {
            MoveWithMeasureIndex(measureIndex);
            int firstBeatIndex = _nextBeatIndex;
            // From the restart beat to the end, states go back to pending while stored results
            // stay.
            for (int i = firstBeatIndex; i < _beatDataArr.Length; i++)
            {
                SetBeatState(i, EPlaySingState.e00_null, 0, false);
            }
            if (_videoSeekTime >= 0)
            {
                _stavePractice.SetVideoSeek(_videoSeekTime, measureIndex);
            }
            // Runs after the 3-2-1 countdown: clears _isReturning, resumes playback and refreshes
            // video muting.
            Action<EStartWait> go = (EStartWait a) =>
            {
                _isReturning = false;
                Play();
                CheckVideoIsMuteAudio();
            };
            game.BranchSendEventToManageObj(new object[] { "tag_play321CountDown", "iGame", game, "callback", go });
        }

        #endregion

        #region 小节和拍(同 GR1014UIRollComp)

        /// <summary>
        /// 移到小节开头；小节不存在时不动也不调回调
        /// </summary>
        public void MoveWithMeasureIndex(int measureIndex, Action moveEndCallback = null)
        {
            // Out-of-range indexes leave the position unchanged and skip moveEndCallback.
            if (measureIndex < 0 || measureIndex >= measureDataArr.Length)
            {
                return;
            }
            float time = measureDataArr[measureIndex].measureRender.measureOffsetTime;
            MoveToTime(time, FirstBeatAt(time));
            moveEndCallback?.Invoke();
        }

        /// <summary>
        /// 小节 measureIndex 播完时调一次 endCallback；只记最后一次设置的
        /// </summary>
        public void CheckMeasureEndEvent(int measureIndex, Action endCallback)
        {
            // Only one measure can be pending at a time; OnMeasureEnd fires the callback when that
            // measure closes.
            _playEndOfMeasureIndex = measureIndex;
            _playEndOfMeasureCallback = endCallback;
        }

        /// <summary>
        /// 练习 startIndex~endIndex 小节：只检查这一段，过关后调 endPracticeCallback
        /// </summary>
        public void SetPracticeMeasureIndex(int startIndex, int endIndex, float video_practice_time, Action endPracticeCallback)
        {
            _videoSeekTime = video_practice_time;
            _endPracticeCallback = endPracticeCallback;
            // The end is stored exclusive, so start 2 and end 4 give {2, 5}.
            initData.data_rhythmPlay.errorCheckPosArr = new int[] { startIndex, endIndex + 1 };
            judgeRhythm.lastMeasureIndex = endIndex;
            judgeRhythm.lsData.currJumpMeasureIndex = endIndex - 1;
            judgeRhythm.checkDataArr = new GRhythmErrorReturnCheck.CheckData[] {
                new GRhythmErrorReturnCheck.CheckData(startIndex, endIndex)
            };
            // passCallback and the video callbacks clear themselves on first use, so each fires
            // once per setup.
            judgeRhythm.passCallback = () =>
            {
                judgeRhythm.passCallback = null;
                endPracticeCallback();
            };
            judgeRhythm.videoPlayCallback = () =>
            {
                judgeRhythm.videoPlayCallback = null;
                Play();
            };
            judgeRhythm.videoPauseCallback = () =>
            {
                judgeRhythm.videoPauseCallback = null;
                Pause();
            };
            // Marks start..end recognisable, capped at the measure count; other measures keep
            // their flags.
            for (int i = startIndex; i <= endIndex && i < measureDataArr.Length; i++)
            {
                measureDataArr[i].isCanRecognize = true;
            }
        }

        public void ClearPracticeMeasureIndex()
        {
            _videoSeekTime = -1;
            initData.data_rhythmPlay.errorCheckPosArr = new int[] { };
            judgeRhythm.checkDataArr = new GRhythmErrorReturnCheck.CheckData[] { };
            for (int i = 0; i < measureDataArr.Length; i++)
            {
                measureDataArr[i].isCanRecognize = false;
            }
            // An end index of Length - 1 covers every measure; ClearAllHighlightBeats then marks
            // all measures unrecognisable again.
            SetMeasureBgActive(0, measureDataArr.Length - 1, false);
            ClearAllHighlightBeats();
            _endPracticeCallback = null;
        }

        public void SetMeasureBgActive(int start, int end, bool isActive)
        {
            // Start is floored at 0 and end capped by the count; the cast relies on measureDataArr
            // holding StaveMeasureData, as BuildMeasureData fills it.
            for (int i = Math.Max(0, start); i <= end && i < measureDataArr.Length; i++)
            {
                ((StaveMeasureData)measureDataArr[i]).isMeasureBgActive = isActive;
                PanelExtends.getOrNewChild(_measureNodeList[i], "bg").SetActive(isActive);
            }
        }

        /// <summary>
        /// 高亮指定拍(拍号)的箭头；任何高亮变化都把所有小节设为不识别(练习段之后再设)
        /// </summary>
        public void EnableHighlightBeats(List<int> beatArr)
        {
            // null resets every arrow to black; a list paints the matching arrows in the highlight
            // colour.
            Color color = beatArr != null ? new Color(0.7058824f, 0.03529412f, 1f, 1f) : Color.black;
            // Every call marks all measures unrecognisable, so SetPracticeMeasureIndex has to come
            // after it.
            for (int i = 0; i < measureDataArr.Length; i++)
            {
                measureDataArr[i].isCanRecognize = false;
            }
            for (int i = 0; i < _beatDataArr.Length; i++)
            {
                // Matched against beatRenderIndex, not against the position in _beatDataArr.
                if (beatArr == null || beatArr.Contains(_beatDataArr[i].beatRender.beatRenderIndex))
                {
                    PanelExtends.getOrNewChild(_beatNodeDic[i], "arrow").setColor(color);
                }
            }
        }

        public void ClearAllHighlightBeats()
        {
            EnableHighlightBeats(null);
        }

        public void ClearAllBeatNodeRecognizeColor()
        {
            for (int i = 0; i < _beatDataArr.Length; i++)
            {
                // isClearResultScore defaults to true, so outside low-speed mode the results are
                // cleared too.
                SetBeatState(i, EPlaySingState.e00_null, 0);
            }
        }

        public void clearBeatNodeStatus()
        {
            ClearAllBeatNodeRecognizeColor();
        }

        /// <summary>
        /// A-B 循环：播完第 to 小节回到第 from 小节(输入框里的小节号从 1 数)
        /// </summary>
        public void setCycleSelectFromTo(int from, int to)
        {
            // Example: (2, 4) stores 1 and 3.
            _cycleFrom = from - 1;
            _cycleTo = to - 1;
        }

        public void clearCycleSelect()
        {
            _cycleFrom = -1;
            _cycleTo = -1;
        }

        #endregion

        #region 位置

        private void MoveToTime(float time, int nextBeatIndex)
        {
            // Clamping keeps time within the score and the cursor within 0..beat count.
            curPlayTime = Mathf.Clamp(time, 0, totalTime);
            _nextBeatIndex = Mathf.Clamp(nextBeatIndex, 0, _beatDataArr.Length);
            // While playing, MIDI and backing audio restart at the new time; only Play restarts
            // the recogniser.
            if (_isPlaying)
            {
                MidiPlayer.startAtTime(curPlayTime);
                PlayBackAudio(true);
            }
            UpdatePosition();
        }

        private int FirstBeatAt(float time)
        {
            for (int i = 0; i < _beatDataArr.Length; i++)
            {
                // A 0.5 ms tolerance keeps float rounding at a measure start from skipping its
                // first beat; the beat count is returned when no beat is left.
                if (_beatDataArr[i].beatRender.beatOffsetTime >= time - 0.0005f)
                {
                    return i;
                }
            }
            return _beatDataArr.Length;
        }

        /// <summary>
        /// 曲谱随时间左移，报告滚动进度
        /// </summary>
        private void UpdatePosition()
        {
            float width = 0;
            for (int i = 0; i < _beatDataArr.Length; i++)
            {
                BeatRender b = _beatDataArr[i].beatRender;
                // The last beat that has already started wins: its offset width plus the elapsed
                // fraction of its width. Example: a beat starting at 2.0 s that lasts 0.5 s, at
                // offset 300 and 100 wide, gives 350 at 2.25 s, so Content moves to x = -350.
                if (curPlayTime >= b.beatOffsetTime)
                {
                    float part = b.beatTime > 0 ? Mathf.Clamp01((curPlayTime - b.beatOffsetTime) / b.beatTime) : 1;
                    width = b.beatOffsetWidth + part * b.beatWidth;
                }
            }
            PanelExtends.getOrNewChild(gameObject, "Content").setPositionX(-width);
            if (_scrollCallback != null)
            {
                _scrollCallback(this, getPlayProgress(), 0);
            }
        }

        private void RefreshBeatNode(int beatIndex)
        {
            GameObject node;
            if (!_beatNodeDic.TryGetValue(beatIndex, out node))
            {
                return;
            }
            // White while pending, green when correct, red on error.
            Color color = Color.white;
            switch (_beatDataArr[beatIndex].userPlaySingState)
            {
                case EPlaySingState.e01_correct:
                    color = Color.green;
                    break;
                case EPlaySingState.e02_error:
                    color = Color.red;
                    break;
            }
            node.GetComponent<Image>().color = color;
        }



        #endregion
    }
}
