// Stand-in for the maker's one-line rhythm stave (RhythmStaveManager): it puts a node per beat of one track of a laid-out score under a
// given item object ("beats/beat{i}", coloured by its caller), and its Player runs a cursor over the beats on the frame clock, calling
// onBeatCollisionCallback as the cursor reaches each beat and onGameOverCallback at the end of every pass; a playing pass starts again
// from the first beat. No drawing of notes.
using System;
using System.Collections.Generic;
using com.jaltavex.BGT.structs;
using UnityEngine;
using UnityEngine.UI;

public class RhythmStaveManager : MonoBehaviour
{
    private const float BallJumpHeight = 60f;

    // Plays the beats of the stave set by initPlayer.
    public class StavePlayer
    {
        internal GameObject itemObj;
        internal BeatRender[] beats = new BeatRender[0];
        internal float totalTime;
        internal float time;
        internal int nextBeat;
        internal bool isPlaying;

        public void Play()
        {
            isPlaying = beats.Length > 0;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        // Back to the first beat; a playing player goes on from there.
        public void Reset()
        {
            time = 0f;
            nextBeat = 0;
        }
    }

    // Where the first beat sits from the left of the item object.
    public float cursorOffsetWidth;
    // The beat nodes are kept for reuse; false rebuilds them on the next ShowRhytmStave.
    public bool isInitPools = true;
    public Action<int, BeatRender> onBeatCollisionCallback;
    public Action onGameOverCallback;

    private readonly StavePlayer m_player = new StavePlayer();
    private readonly Dictionary<GameObject, int> m_itemTracks = new Dictionary<GameObject, int>();
    private GameObject m_ballItem;
    private float m_ballTime;
    private float m_ballWaitTime;

    public StavePlayer Player
    {
        get { return m_player; }
    }

    // One node per beat of track `trackIndex`, in `color`; rests get a node only when isShowRest.
    public void ShowRhytmStave(GameObject itemObj, MusicScoreRender msRender, int trackIndex, bool isShowRest, Color color)
    {
        m_itemTracks[itemObj] = trackIndex;
        Transform beatsNode = Node(itemObj.transform, "beats");
        if (!isInitPools)
        {
            for (int i = beatsNode.childCount - 1; i >= 0; i--)
            {
                Transform child = beatsNode.GetChild(i);
                child.SetParent(null);
                Destroy(child.gameObject);
            }
            isInitPools = true;
        }
        BeatRender[] beats = Beats(msRender, trackIndex);
        for (int i = 0; i < beats.Length; i++)
        {
            Transform beat = Node(beatsNode, "beat" + i);
            beat.localPosition = new Vector3(cursorOffsetWidth + beats[i].beatOffsetWidth, 0, 0);
            beat.gameObject.SetActive(isShowRest || beats[i].isEmpty == 0);
            Image image = beat.GetComponent<Image>();
            if (image == null)
            {
                image = beat.gameObject.AddComponent<Image>();
            }
            image.color = color;
        }
        for (int i = beatsNode.childCount - 1; i >= beats.Length; i--)
        {
            Transform child = beatsNode.GetChild(i);
            child.SetParent(null);
            Destroy(child.gameObject);
        }
    }

    public void showHightlight(GameObject itemObj, bool isShow, bool isAnimation, Color color)
    {
        Transform highlight = Node(itemObj.transform, "highlight");
        highlight.gameObject.SetActive(isShow);
        Image image = highlight.GetComponent<Image>();
        if (image == null)
        {
            image = highlight.gameObject.AddComponent<Image>();
        }
        image.color = color;
    }

    // The player runs over the stave of `itemObj` (the track ShowRhytmStave showed there, else track 0).
    public void initPlayer(GameObject itemObj, MusicScoreRender msRender)
    {
        int trackIndex;
        if (!m_itemTracks.TryGetValue(itemObj, out trackIndex))
        {
            trackIndex = 0;
        }
        m_player.itemObj = itemObj;
        m_player.beats = Beats(msRender, trackIndex);
        m_player.totalTime = 0f;
        foreach (BeatRender beat in m_player.beats)
        {
            m_player.totalTime = Mathf.Max(m_player.totalTime, beat.beatOffsetTime + beat.beatTime);
        }
        m_player.isPlaying = false;
        m_player.Reset();
        Node(itemObj.transform, "cursor").gameObject.SetActive(false);
        MoveCursor();
    }

    public void showPlayer()
    {
        if (m_player.itemObj != null)
        {
            Node(m_player.itemObj.transform, "cursor").gameObject.SetActive(true);
            MoveCursor();
        }
    }

    // The ball over the player's stave makes one jump lasting waitTime seconds.
    public void doBallJump(float waitTime)
    {
        if (m_player.itemObj == null)
        {
            return;
        }
        m_ballItem = m_player.itemObj;
        m_ballTime = 0f;
        m_ballWaitTime = Mathf.Max(0.01f, waitTime);
        Node(m_ballItem.transform, "ball").gameObject.SetActive(true);
    }

    public void changeBeatColor(GameObject itemObj, int beatIndex, Color color, bool isAnimation)
    {
        Transform beat = Node(itemObj.transform, "beats").Find("beat" + beatIndex);
        if (beat == null)
        {
            return;
        }
        Image image = beat.GetComponent<Image>();
        if (image == null)
        {
            image = beat.gameObject.AddComponent<Image>();
        }
        image.color = color;
    }

    public void resetBeatColor(GameObject itemObj, Color color)
    {
        Transform beatsNode = Node(itemObj.transform, "beats");
        for (int i = 0; i < beatsNode.childCount; i++)
        {
            Image image = beatsNode.GetChild(i).GetComponent<Image>();
            if (image != null)
            {
                image.color = color;
            }
        }
    }

    private void Update()
    {
        if (m_ballItem != null)
        {
            m_ballTime += Time.deltaTime;
            Transform ball = Node(m_ballItem.transform, "ball");
            float t = Mathf.Clamp01(m_ballTime / m_ballWaitTime);
            ball.localPosition = new Vector3(cursorOffsetWidth, BallJumpHeight * Mathf.Sin(Mathf.PI * t), 0);
            if (t >= 1f)
            {
                m_ballItem = null;
            }
        }

        if (!m_player.isPlaying)
        {
            return;
        }
        m_player.time += Time.deltaTime;
        while (m_player.isPlaying && m_player.nextBeat < m_player.beats.Length && m_player.beats[m_player.nextBeat].beatOffsetTime <= m_player.time)
        {
            int index = m_player.nextBeat++;
            if (onBeatCollisionCallback != null)
            {
                onBeatCollisionCallback(index, m_player.beats[index]);
            }
        }
        if (m_player.isPlaying && m_player.time >= m_player.totalTime)
        {
            // The pass is over: the next one starts from the first beat.
            float over = m_player.time - m_player.totalTime;
            m_player.Reset();
            m_player.time = over;
            if (onGameOverCallback != null)
            {
                onGameOverCallback();
            }
        }
        MoveCursor();
    }

    private void MoveCursor()
    {
        if (m_player.itemObj == null)
        {
            return;
        }
        float width = 0f;
        foreach (BeatRender beat in m_player.beats)
        {
            if (m_player.time >= beat.beatOffsetTime)
            {
                float part = beat.beatTime > 0 ? Mathf.Clamp01((m_player.time - beat.beatOffsetTime) / beat.beatTime) : 1f;
                width = beat.beatOffsetWidth + part * beat.beatWidth;
            }
        }
        Node(m_player.itemObj.transform, "cursor").localPosition = new Vector3(cursorOffsetWidth + width, 0, 0);
    }

    private static BeatRender[] Beats(MusicScoreRender msRender, int trackIndex)
    {
        if (msRender.trackRenderArr == null || trackIndex < 0 || trackIndex >= msRender.trackRenderArr.Length)
        {
            return new BeatRender[0];
        }
        return msRender.trackRenderArr[trackIndex].beatRenderArr ?? new BeatRender[0];
    }

    // A child found by name (prefab nodes are reused), else made.
    private static Transform Node(Transform parent, string name)
    {
        Transform child = parent.Find(name);
        if (child == null)
        {
            GameObject go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            child = go.transform;
        }
        return child;
    }
}
