// Stand-in for the maker's multi-track score renderer (MultiScore.MultiScoreLayer): it lays the score out through BGTParse, keeps a node
// per beat and per measure under "Content" (a beat node's colour shows the judgement its caller reports), and while running moves the
// play time on the frame clock, scrolls, fires a collision for each micro beat (the beats of the shown tracks that start together, in
// time order) and game over at the end. No drawing of notes.
using System;
using System.Collections.Generic;
using com.jaltavex.BGT;
using com.jaltavex.BGT.structs;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MultiScore
{
    public class MultiScoreLayer : MonoBehaviour, IPointerClickHandler
    {
        // The cursor's distance from the left margin, and the space a shown track takes.
        private const float CursorBaseOffset = 200f;
        private const float TrackHeight = 200f;
        private const float MeasureSplitWidth = 4f;
        private const float DefaultBaseNoteWidth = 48f;
        private const float DefaultSpaceHeight = 20f;

        private static readonly Color s_normalColor = Color.white;
        private static readonly Color s_highlightColor = new Color(1f, 0.9f, 0.3f, 1f);

        // A test switch its callers read (they then report every beat right); the layer itself does not look at it.
        public static bool isRight;

        public Action<int, int[]> onMicroBeatCollisionDelegate;
        public Action onGameOverDelegate;
        public Action onScoreClick;
        // (content position, play progress 0..1)
        public Action<Vector2, float> onScrollValueChanged;

        public bool _hiddenJianpu;
        public ChordNodeInfor[] chordNodeInforArr;

        public PlayMode CurPlayMode { get; set; }
        // How far (view units) ahead of the cursor a beat collides.
        public float CollisionOffset { get; set; }
        public float LeftMargin { get; set; }
        public bool EnableSelectBeat { get; set; }
        public bool HiddenEmptyNode { get; set; }
        public bool HiddenMeasureSplit { get; set; }
        public bool ShowJudgeLineNode { get; set; }

        public bool ShowCursorNode
        {
            get { return m_showCursor; }
            set
            {
                m_showCursor = value;
                Node(transform, "cursor").gameObject.SetActive(value);
            }
        }

        public BgtInfor BgtInfor { get; private set; }

        public MusicScoreRender MusicScoreRender
        {
            get { return m_render; }
        }

        public List<TrackInfor> ShowTrackList { get; private set; } = new List<TrackInfor>();

        public int CurMainTrackIndex { get; private set; }

        // 1 while playing, 0 otherwise.
        public int IsRun { get; private set; }

        public float CursorOffsetWidth
        {
            get { return LeftMargin + CursorBaseOffset; }
        }

        // Play speed (1 = the score's tempo) and play time, set by MultiScorePractice.
        internal float speed = 1f;
        internal float curTime;
        // Called at the end after onGameOverDelegate, and at each micro beat before onMicroBeatCollisionDelegate, for MultiScorePractice.
        internal Action onPlayEnd;
        internal Action<int> onMicroBeatInternal;

        private MusicScoreRender m_render;
        private RenderInfor m_renderInfor;
        private NotationType m_notationType;
        private bool m_showCursor = true;
        private bool m_enableScroll = true;
        private float m_scrollToBottomSpeed;

        // Micro beats: start time, and the (track, beat) pairs that start then.
        private readonly List<float> m_microTimes = new List<float>();
        private readonly List<int[]> m_microTracks = new List<int[]>();
        private readonly List<int[]> m_microBeats = new List<int[]>();
        private int m_nextMicro;

        private readonly Dictionary<long, int> m_beatStatus = new Dictionary<long, int>();
        private readonly Dictionary<long, GameObject> m_beatNodes = new Dictionary<long, GameObject>();
        private readonly List<GameObject> m_measureNodes = new List<GameObject>();
        private readonly HashSet<int> m_highlightBeats = new HashSet<int>();
        private readonly HashSet<int> m_highlightMeasures = new HashSet<int>();
        private readonly Dictionary<int, float> m_trackAlpha = new Dictionary<int, float>();

        // ---- loading ----

        // Parses an "ms" score and lays it out as a scrolling guitar rhythm score.
        public void initScoreStr(string ms)
        {
            BgtInfor = BGTParse.parseStr(ms, new BgtConfig(0));
            Render(ShowMode.ScreenScroll, ScoreType.RhythmGuitar, -1, null);
        }

        // Lays the parsed score out again: trackIndex -1 shows every track.
        public void initUI(ShowMode showMode, ScoreType scoreType, int trackIndex, bool isShowChord)
        {
            Render(showMode, scoreType, trackIndex, null);
        }

        internal void SetBgtInfor(BgtInfor infor)
        {
            BgtInfor = infor;
        }

        internal void Render(ShowMode showMode, ScoreType scoreType, int trackIndex, MSStyleConfig styleConfig)
        {
            m_renderInfor = styleConfig != null ? styleConfig.renderInfor : default(RenderInfor);
            if (m_renderInfor.baseNoteWidth <= 0)
            {
                m_renderInfor.baseNoteWidth = DefaultBaseNoteWidth;
            }
            if (m_renderInfor.spaceHeight <= 0)
            {
                m_renderInfor.spaceHeight = DefaultSpaceHeight;
            }
            if (m_renderInfor.viewWidth <= 0)
            {
                m_renderInfor.viewWidth = ViewSize().x;
            }

            List<int> tracks = new List<int>();
            if (trackIndex >= 0)
            {
                tracks.Add(trackIndex);
            }
            else
            {
                // Without numbered notation the client's score has no track 1 to show.
                for (int i = 0; i < BgtInfor.trackNum; i++)
                {
                    if (!(_hiddenJianpu && i == 1 && BgtInfor.trackNum > 1))
                    {
                        tracks.Add(i);
                    }
                }
            }
            m_render = BGTParse.render(m_renderInfor, tracks.ToArray(), null);

            ShowTrackList = new List<TrackInfor>();
            for (int i = 0; i < m_render.trackNum; i++)
            {
                TrackInfor infor = new TrackInfor();
                infor.trackIndex = i;
                infor.trackType = scoreType == ScoreType.NUMNER_SIGN ? TrackType.NumberNotation : TrackType.Staff;
                ShowTrackList.Add(infor);
            }
            CurMainTrackIndex = 0;
            BuildMicroBeats();
            resetPoolFor1014();
            BuildNodes();
            ResetPlay();
        }

        private void BuildMicroBeats()
        {
            m_microTimes.Clear();
            m_microTracks.Clear();
            m_microBeats.Clear();
            SortedDictionary<long, List<long>> byTime = new SortedDictionary<long, List<long>>();
            for (int t = 0; t < m_render.trackNum; t++)
            {
                BeatRender[] beats = m_render.trackRenderArr[t].beatRenderArr;
                for (int b = 0; b < beats.Length; b++)
                {
                    long ms = (long)Math.Round(beats[b].beatOffsetTime * 1000.0);
                    List<long> list;
                    if (!byTime.TryGetValue(ms, out list))
                    {
                        list = new List<long>();
                        byTime[ms] = list;
                    }
                    list.Add(Key(t, b));
                }
            }
            foreach (KeyValuePair<long, List<long>> item in byTime)
            {
                m_microTimes.Add(item.Key / 1000f);
                int[] trackArr = new int[item.Value.Count];
                int[] beatArr = new int[item.Value.Count];
                for (int i = 0; i < item.Value.Count; i++)
                {
                    trackArr[i] = (int)(item.Value[i] >> 32);
                    beatArr[i] = (int)(item.Value[i] & 0xffffffff);
                }
                m_microTracks.Add(trackArr);
                m_microBeats.Add(beatArr);
            }
            // Every track counts the micro beats of the whole layout.
            for (int t = 0; t < m_render.trackNum; t++)
            {
                m_render.trackRenderArr[t].microBeatRenderLength = m_microTimes.Count;
            }
        }

        private void BuildNodes()
        {
            Transform content = Node(transform, "Content");
            for (int t = 0; t < m_render.trackNum; t++)
            {
                Transform trackNode = Node(content, "track" + t);
                trackNode.localPosition = new Vector3(0, -t * TrackHeight, 0);
                BeatRender[] beats = m_render.trackRenderArr[t].beatRenderArr;
                for (int b = 0; b < beats.Length; b++)
                {
                    GameObject node = NewNode(trackNode, "beat" + b);
                    node.transform.localPosition = new Vector3(beats[b].beatOffsetWidth + CursorOffsetWidth, 0, 0);
                    node.AddComponent<Image>();
                    node.SetActive(!(HiddenEmptyNode && beats[b].isEmpty == 1));
                    m_beatNodes[Key(t, b)] = node;
                    RefreshBeatNode(t, b);
                }
            }
            if (m_render.trackNum > 0)
            {
                MeasureRender[] measures = m_render.trackRenderArr[0].measureRenderArr;
                Transform measureParent = Node(content, "measures");
                for (int m = 0; m < measures.Length; m++)
                {
                    GameObject node = NewNode(measureParent, "measure" + m);
                    node.transform.localPosition = new Vector3(measures[m].measureOffsetWidth + CursorOffsetWidth, 0, 0);
                    node.AddComponent<Image>().color = m_highlightMeasures.Contains(m) ? s_highlightColor : Color.clear;
                    m_measureNodes.Add(node);
                }
            }
        }

        // Drops the beat and measure nodes and the judgements.
        public void resetPoolFor1014()
        {
            Transform content = Node(transform, "Content");
            for (int i = content.childCount - 1; i >= 0; i--)
            {
                Transform child = content.GetChild(i);
                if (child.name.StartsWith("track") || child.name == "measures")
                {
                    child.SetParent(null);
                    Destroy(child.gameObject);
                }
            }
            m_beatNodes.Clear();
            m_measureNodes.Clear();
            m_beatStatus.Clear();
        }

        public void setNotationType(NotationType notationType)
        {
            m_notationType = notationType;
        }

        // ---- the score ----

        public TrackRender getTrackRender(int trackIndex)
        {
            return m_render.trackRenderArr[trackIndex];
        }

        public BeatRender getBeatRender(int trackIndex, int beatIndex)
        {
            return m_render.trackRenderArr[trackIndex].beatRenderArr[beatIndex];
        }

        public GameObject getBeatNodeObj(int trackIndex, int beatIndex)
        {
            GameObject node;
            return m_beatNodes.TryGetValue(Key(trackIndex, beatIndex), out node) ? node : null;
        }

        // The beats that start at micro beat `microBeatIndex`; 0 when it is out of range.
        public int getBeatIndexWithMicroBeatIndex(int microBeatIndex, out int[] trackIndexArr, out int[] beatIndexArr)
        {
            if (microBeatIndex < 0 || microBeatIndex >= m_microTimes.Count)
            {
                trackIndexArr = new int[0];
                beatIndexArr = new int[0];
                return 0;
            }
            trackIndexArr = (int[])m_microTracks[microBeatIndex].Clone();
            beatIndexArr = (int[])m_microBeats[microBeatIndex].Clone();
            return trackIndexArr.Length;
        }

        // The width of a measure's closing bar line; 0 for a measure that is not there or hidden splits.
        public float getMeasureSplitArr(int measureIndex)
        {
            if (HiddenMeasureSplit || m_render.trackNum == 0 || measureIndex < 0 || measureIndex >= m_render.trackRenderArr[0].measureRenderLength)
            {
                return 0f;
            }
            return MeasureSplitWidth;
        }

        public float _getContentX()
        {
            return Node(transform, "Content").localPosition.x;
        }

        // A whole-note head is 1.3 staff spaces wide.
        public float _getHeadWholeNoteWidth()
        {
            return m_renderInfor.spaceHeight * 1.3f;
        }

        // A numbered-notation digit sits half a staff space right of the beat start.
        public float _getNSNodeOffset()
        {
            return m_renderInfor.spaceHeight * 0.5f;
        }

        // ---- judgements and highlights ----

        // status: 0 wrong, 1 early, 4 late, 2/3/5 right.
        public void changeBeatNodeColor(int status, int trackIndex, int beatIndex, bool isShowEffect = false, bool isShowEffectOnce = false)
        {
            m_beatStatus[Key(trackIndex, beatIndex)] = status;
            RefreshBeatNode(trackIndex, beatIndex);
        }

        // trackIndex -1 clears every track.
        public void clearBeatColors(int trackIndex = -1)
        {
            List<long> keys = new List<long>(m_beatStatus.Keys);
            foreach (long key in keys)
            {
                int t = (int)(key >> 32);
                if (trackIndex < 0 || t == trackIndex)
                {
                    m_beatStatus.Remove(key);
                    RefreshBeatNode(t, (int)(key & 0xffffffff));
                }
            }
        }

        public void changeTrackIndexAlpha(int trackShowIndex, float alpha)
        {
            m_trackAlpha[trackShowIndex] = alpha;
            if (trackShowIndex < 0 || trackShowIndex >= ShowTrackList.Count)
            {
                return;
            }
            int t = ShowTrackList[trackShowIndex].trackIndex;
            for (int b = 0; b < m_render.trackRenderArr[t].beatRenderArr.Length; b++)
            {
                RefreshBeatNode(t, b);
            }
        }

        // Highlights beats of the main track; null clears.
        public void setBeatHighlight(int[] beatIndexArr)
        {
            m_highlightBeats.Clear();
            if (beatIndexArr != null)
            {
                m_highlightBeats.UnionWith(beatIndexArr);
            }
            if (m_render.trackNum > 0)
            {
                for (int b = 0; b < m_render.trackRenderArr[CurMainTrackIndex].beatRenderArr.Length; b++)
                {
                    RefreshBeatNode(CurMainTrackIndex, b);
                }
            }
        }

        // Highlights measures in place of the ones highlighted before; null clears. isMoveTo scrolls to the first of them.
        public void setMeasureHighlight(int[] measureIndexArr, bool isMoveTo = false)
        {
            m_highlightMeasures.Clear();
            if (measureIndexArr != null)
            {
                m_highlightMeasures.UnionWith(measureIndexArr);
            }
            RefreshMeasureNodes();
            if (isMoveTo && measureIndexArr != null && measureIndexArr.Length > 0)
            {
                scrollToMeasure(measureIndexArr[0]);
            }
        }

        public void clearMeasureHighlight()
        {
            m_highlightMeasures.Clear();
            RefreshMeasureNodes();
        }

        public void moveAndHightlightToMeasure(int measureIndex)
        {
            scrollToMeasure(measureIndex, true);
            setMeasureHighlight(new int[] { measureIndex });
        }

        // A judge line on shown track `trackShowIndex` at a beat; beatIndex -1 hides it.
        public void showJudgeLineNode(int trackShowIndex, int trackIndex, int beatIndex)
        {
            Transform line = Node(Node(transform, "Content"), "judgeLine" + trackShowIndex);
            bool isShow = beatIndex >= 0 && trackIndex >= 0 && trackIndex < m_render.trackNum
                && beatIndex < m_render.trackRenderArr[trackIndex].beatRenderArr.Length;
            line.gameObject.SetActive(isShow);
            if (isShow)
            {
                BeatRender beat = m_render.trackRenderArr[trackIndex].beatRenderArr[beatIndex];
                line.localPosition = new Vector3(beat.beatOffsetWidth + CursorOffsetWidth, -trackShowIndex * TrackHeight, 0);
            }
        }

        // One judge line across the tracks at a micro beat; -1 hides it.
        public void showJudgeLineNodeWithMicroBeatIndex(int microBeatIndex)
        {
            Transform line = Node(Node(transform, "Content"), "judgeLine");
            bool isShow = microBeatIndex >= 0 && microBeatIndex < m_microTimes.Count;
            line.gameObject.SetActive(isShow);
            if (isShow)
            {
                line.localPosition = new Vector3(WidthAt(m_microTimes[microBeatIndex]) + CursorOffsetWidth, 0, 0);
            }
        }

        public void setCursorNodeActive(bool isActive)
        {
            ShowCursorNode = isActive;
        }

        public void setEnableScroll(bool isEnable)
        {
            m_enableScroll = isEnable;
        }

        // Puts a panel at the top of the scrolling content.
        public void SetTopPanel(GameObject panel)
        {
            panel.transform.SetParent(Node(transform, "Content"), false);
            panel.transform.SetAsFirstSibling();
        }

        // ---- moving ----

        // Moves the play position to the start of a measure; the next collision is that measure's first micro beat.
        public void scrollToMeasure(int measureIndex, bool isAnimation = false, float duration = 0.3f, bool isNotify = false)
        {
            if (m_render.trackNum == 0)
            {
                return;
            }
            MeasureRender[] measures = m_render.trackRenderArr[CurMainTrackIndex].measureRenderArr;
            if (measures.Length == 0)
            {
                return;
            }
            MeasureRender measure = measures[Mathf.Clamp(measureIndex, 0, measures.Length - 1)];
            MoveTo(measure.measureOffsetTime, FirstMicroAt(measure.measureOffsetTime), isAnimation ? duration : 0f, isNotify);
        }

        public void scrollToMicrobeatIndex(int microBeatIndex, bool isAnimation = false, float duration = 0.3f)
        {
            if (microBeatIndex < 0 || microBeatIndex >= m_microTimes.Count)
            {
                return;
            }
            MoveTo(m_microTimes[microBeatIndex], microBeatIndex, isAnimation ? duration : 0f, false);
        }

        // Micro beat `microBeatIndex` is done: play goes on from it with the next one.
        public void SetCurMicroBeatIndex(int microBeatIndex)
        {
            if (microBeatIndex < 0 || microBeatIndex >= m_microTimes.Count)
            {
                return;
            }
            MoveTo(m_microTimes[microBeatIndex], microBeatIndex + 1, 0f, false);
        }

        // Screen-scroll scores: moves to the line holding the score width line x view width; -1 goes to the top.
        public void scrollToLine(int line)
        {
            m_scrollToBottomSpeed = 0;
            Transform content = Node(transform, "Content");
            content.localPosition = new Vector3(content.localPosition.x, Mathf.Clamp(line, 0, LineCount() - 1) * TrackHeight * Math.Max(1, m_render.trackNum), 0);
            NotifyScroll();
        }

        // Screen-scroll scores: scrolls down at `speed` view units a second until the last line; 0 stops.
        public void scrollToBottom(float speed)
        {
            m_scrollToBottomSpeed = speed;
        }

        // A tap on the score.
        public void OnPointerClick(PointerEventData eventData)
        {
            if (onScoreClick != null)
            {
                onScoreClick();
            }
        }

        // ---- playing (MultiScorePractice) ----

        internal void Run(bool isRun)
        {
            IsRun = isRun && m_microTimes.Count > 0 ? 1 : 0;
        }

        internal void ResetPlay()
        {
            IsRun = 0;
            curTime = 0f;
            m_nextMicro = 0;
            UpdatePosition();
        }

        // Judged beats of the shown tracks against their played beats.
        internal GameScore BuildGameScore()
        {
            GameScore score = new GameScore();
            for (int t = 0; t < m_render.trackNum; t++)
            {
                foreach (BeatRender beat in m_render.trackRenderArr[t].beatRenderArr)
                {
                    if (beat.isEmpty == 0)
                    {
                        score.involveCount++;
                    }
                }
            }
            foreach (KeyValuePair<long, int> item in m_beatStatus)
            {
                BeatRender beat = getBeatRender((int)(item.Key >> 32), (int)(item.Key & 0xffffffff));
                if (beat.isEmpty == 0)
                {
                    score.AddBeat(StatusPoints(item.Value));
                }
            }
            return score;
        }

        private void Update()
        {
            if (IsRun != 1)
            {
                if (m_scrollToBottomSpeed > 0)
                {
                    Transform content = Node(transform, "Content");
                    float bottom = (LineCount() - 1) * TrackHeight * Math.Max(1, m_render.trackNum);
                    float y = Mathf.Min(bottom, content.localPosition.y + m_scrollToBottomSpeed * Time.deltaTime);
                    content.localPosition = new Vector3(content.localPosition.x, y, 0);
                    if (y >= bottom)
                    {
                        m_scrollToBottomSpeed = 0;
                    }
                    NotifyScroll();
                }
                return;
            }
            curTime += Time.deltaTime * speed;
            while (IsRun == 1 && m_nextMicro < m_microTimes.Count && CollideTime(m_nextMicro) <= curTime)
            {
                int index = m_nextMicro++;
                if (onMicroBeatInternal != null)
                {
                    onMicroBeatInternal(index);
                }
                if (onMicroBeatCollisionDelegate != null)
                {
                    onMicroBeatCollisionDelegate(index, (int[])m_microBeats[index].Clone());
                }
            }
            if (IsRun != 1)
            {
                return;
            }
            UpdatePosition();
            NotifyScroll();
            if (curTime >= m_render.totalTime)
            {
                curTime = m_render.totalTime;
                IsRun = 0;
                Debug.Log("MultiScoreLayer game over at " + curTime.ToString("0.##") + " s");
                if (onGameOverDelegate != null)
                {
                    onGameOverDelegate();
                }
                if (onPlayEnd != null)
                {
                    onPlayEnd();
                }
            }
        }

        private void MoveTo(float time, int nextMicro, float duration, bool isNotify)
        {
            curTime = time;
            m_nextMicro = Mathf.Clamp(nextMicro, 0, m_microTimes.Count);
            UpdatePosition(duration);
            if (isNotify)
            {
                NotifyScroll();
            }
        }

        // The content scrolls under the cursor (STAVE) or the cursor runs along the content (LINE).
        private void UpdatePosition(float duration = 0f)
        {
            Transform content = Node(transform, "Content");
            Transform cursor = Node(transform, "cursor");
            float width = WidthAt(curTime);
            float contentX = CurPlayMode == PlayMode.STAVE ? -width : 0f;
            float cursorX = CurPlayMode == PlayMode.STAVE ? CursorOffsetWidth : CursorOffsetWidth + width;
            if (duration > 0)
            {
                content.DOLocalMoveX(contentX, duration);
            }
            else
            {
                content.localPosition = new Vector3(contentX, content.localPosition.y, 0);
            }
            cursor.localPosition = new Vector3(cursorX, 0, 0);
        }

        private void NotifyScroll()
        {
            if (onScrollValueChanged != null)
            {
                Vector3 p = Node(transform, "Content").localPosition;
                float progress = m_render.totalTime > 0 ? Mathf.Clamp01(curTime / m_render.totalTime) : 0f;
                onScrollValueChanged(new Vector2(p.x, p.y), progress);
            }
        }

        // When micro beat i collides: CollisionOffset view units before it reaches the cursor.
        private float CollideTime(int microIndex)
        {
            float time = m_microTimes[microIndex];
            if (CollisionOffset == 0)
            {
                return time;
            }
            BeatRender beat = getBeatRender(m_microTracks[microIndex][0], m_microBeats[microIndex][0]);
            float secondsPerWidth = beat.beatWidth > 0 ? beat.beatTime / beat.beatWidth : 0f;
            return time - CollisionOffset * secondsPerWidth;
        }

        private int FirstMicroAt(float time)
        {
            for (int i = 0; i < m_microTimes.Count; i++)
            {
                if (m_microTimes[i] >= time - 0.0005f)
                {
                    return i;
                }
            }
            return m_microTimes.Count;
        }

        // Score width at a play time, along the main track's beats.
        private float WidthAt(float time)
        {
            if (m_render.trackNum == 0)
            {
                return 0f;
            }
            BeatRender[] beats = m_render.trackRenderArr[CurMainTrackIndex].beatRenderArr;
            for (int i = 0; i < beats.Length; i++)
            {
                BeatRender b = beats[i];
                if (time < b.beatOffsetTime + b.beatTime || i == beats.Length - 1)
                {
                    float part = b.beatTime > 0 ? Mathf.Clamp01((time - b.beatOffsetTime) / b.beatTime) : 0f;
                    return b.beatOffsetWidth + part * b.beatWidth;
                }
            }
            return 0f;
        }

        private int LineCount()
        {
            float width = m_render.trackNum > 0 ? WidthAt(m_render.totalTime) : 0f;
            float view = m_renderInfor.viewWidth > 0 ? m_renderInfor.viewWidth : ViewSize().x;
            return Math.Max(1, Mathf.CeilToInt(width / view));
        }

        private void RefreshBeatNode(int trackIndex, int beatIndex)
        {
            GameObject node;
            if (!m_beatNodes.TryGetValue(Key(trackIndex, beatIndex), out node))
            {
                return;
            }
            int status;
            Color color = s_normalColor;
            if (m_beatStatus.TryGetValue(Key(trackIndex, beatIndex), out status))
            {
                color = StatusColor(status);
            }
            else if (trackIndex == CurMainTrackIndex && m_highlightBeats.Contains(beatIndex))
            {
                color = s_highlightColor;
            }
            float alpha;
            if (m_trackAlpha.TryGetValue(trackIndex, out alpha))
            {
                color.a = alpha;
            }
            node.GetComponent<Image>().color = color;
        }

        private void RefreshMeasureNodes()
        {
            for (int m = 0; m < m_measureNodes.Count; m++)
            {
                m_measureNodes[m].GetComponent<Image>().color = m_highlightMeasures.Contains(m) ? s_highlightColor : Color.clear;
            }
        }

        private static Color StatusColor(int status)
        {
            switch (StatusPoints(status))
            {
                case 40:
                    return new Color(1f, 0.8f, 0.2f, 1f);
                case 50:
                    return new Color(1f, 0.5f, 0.1f, 1f);
                case 60:
                    return Color.green;
                default:
                    return Color.red;
            }
        }

        private static int StatusPoints(int status)
        {
            switch (status)
            {
                case 1:
                    return 40;
                case 4:
                    return 50;
                case 2:
                case 3:
                case 5:
                    return 60;
                default:
                    return 0;
            }
        }

        private Vector2 ViewSize()
        {
            RectTransform rt = transform as RectTransform;
            if (rt != null && rt.rect.width > 0)
            {
                return new Vector2(rt.rect.width, rt.rect.height);
            }
            return new Vector2(Screen.width, Screen.height);
        }

        private static long Key(int trackIndex, int beatIndex)
        {
            return ((long)trackIndex << 32) | (uint)beatIndex;
        }

        // A child found by name (prefab nodes are reused), else made.
        private static Transform Node(Transform parent, string name)
        {
            Transform child = parent.Find(name);
            return child != null ? child : NewNode(parent, name).transform;
        }

        private static GameObject NewNode(Transform parent, string name)
        {
            GameObject go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            return go;
        }
    }
}
