/*
 * Builds and holds the per-beat layout for a rolling score strip. InitData_BeatRender walks
 * midiData.beatRenderArr and creates one BeatRenderData per beat, placing each beat directly after
 * the previous one, starting at the cursor offset. It then hands the array to the roll list and
 * runs measure setup and ball-jump setup, which need the finished array. At play time,
 * SetUserPlaySingIsCorrect sends a hit result to the visible card when one exists, and otherwise
 * stores it on the beat's data. BeatRenderData builds its card from the player's object pool
 * whenever the roll list asks for one.
 */
using System.Collections.Generic;
using BGTParseUnity;
using com.jaltavex.BGT.structs;
using CSUtils;
using DG.Tweening;
using UnityEngine;
using UI00;
using U3dUtils;
using U3dUnity;


namespace U3dHotfix.IGames.GRhythm1014
{
    public class BeatRenderCommData
    {
        const string _tag = "BeatRenderCommData";
        /// <summary>
        /// Indexed by beat index, in the same order as midiData.beatRenderArr;
        /// SetUserPlaySingIsCorrect indexes it directly, so beatIndex must be in range.
        /// </summary>
        internal BeatRenderData[] currBeatDataArr;

        internal GRhythm1014_ScoreRhythm emplayer;
        internal SpriteSet spriteSet;
        /// <summary>
        /// Width of all beats together, without the cursor offset.
        /// </summary>
        internal float realBeatTotalLen { get; private set; }
        internal bool isShowBeatLyrics { get; private set; }
        internal BeatRenderData endBeatData;
        internal int endBeatIndex;
        internal int[] regionRecognizeMeasureArr;

        /// <summary>
        /// Order matters: the loop fills the array first, then the roll list gets the data, then
        /// currBeatDataArr and endBeatData are set, and only after that do measure and ball-jump
        /// setup run, since they read the finished array.
        /// </summary>
        public static BeatRenderCommData InitData_BeatRender(GRhythm1014_ScoreRhythm emplayer, GR1014UIRollComp uiRollComp, StringData _stringData)
        {
            BeatRenderCommData beatCommData = new BeatRenderCommData();
            beatCommData.emplayer = emplayer;
            var arr = emplayer.midiData.beatRenderArr;
            var length = arr.Length;
            BeatRenderData[] beatDataArr = new BeatRenderData[length];
            beatCommData.isShowBeatLyrics = emplayer.initData.data_rhythmPlay.lyricsType == ELyricsType.e01_beatShow;
            beatCommData.spriteSet = SpriteSet.GetObj(emplayer.spriteName_spriteDic);
            beatCommData.regionRecognizeMeasureArr = GRhythm1014_Tools.Init_regionRecognize(emplayer.initData.data_rhythmPlay.regionRecognizeMeasureArr);
            // Running x position: each beat starts where the previous one ended. With offset 100
            // and widths 80 and 60, the beats start at 100 and 180, and realBeatTotalLen is 240 -
            // 100 = 140.
            float curWidth = emplayer.initData.cursorOffsetX;
            for (int i = 0; i < length; i++)
            {
                BeatRender br = arr[i];
                var wid = br.beatWidth;
                var data = new BeatRenderData(uiRollComp.rhythmRollList, "m_beatRenderPrefab", wid, uiRollComp.beatRenderHeight);
                data.commData = beatCommData;
                data.uiRollComp = uiRollComp;
                data.index = i;
                data.cardOffsetStartPos = curWidth;
                data.userPlaySingState = EPlaySingState.e00_null;
                data.resultUserPlaySingState = EPlaySingState.e00_null;
                data.resultScore = 0;
                data.beatRender = br;
                data.stringData = _stringData;

                // The stroke box data gets the whole beat array and the measure array, not just
                // this beat.
                data._boxData = new GameBeatStrokeBoxCardData(br, arr, beatCommData.emplayer.midiData.measureRenderArr, beatCommData.emplayer.midiData.stringNum);

                beatDataArr[i] = data;
                curWidth += data.cardWidth;
            }
            beatCommData.realBeatTotalLen = curWidth - emplayer.initData.cursorOffsetX;
            // The roll list origin uses the same cursor offset the positions were built from, so
            // the cards line up with cardOffsetStartPos.
            uiRollComp.rhythmRollList.SetDataArr(beatDataArr, new Vector2(emplayer.initData.cursorOffsetX, 0));
            beatCommData.currBeatDataArr = beatDataArr;
            // With an empty beat array, Length - 1 is -1 and this indexing throws.
            beatCommData.endBeatData = beatDataArr[beatDataArr.Length - 1];        
            // Runs after currBeatDataArr and endBeatData are set, and receives beatCommData
            // itself.
            MeasureCommData.InitData_Render(emplayer, uiRollComp, _stringData, beatCommData);
            // endBeatIndex is whatever index the ball-jump calculation returns after it fills the
            // jump positions over all beats.
            beatCommData.endBeatIndex = GRhythm1014_Tools.CalcAllBallJumpPosArr(beatDataArr, emplayer.initData.data_rhythmPlay.ball_jump_high_ratio, _stringData, emplayer.initData.data_rhythmPlay.ball_jump_type);
            return beatCommData;
        }

        /// <summary>
        /// Visible cards keyed by beat index; SetUserPlaySingIsCorrect and GetCard check it before
        /// anything else.
        /// </summary>
        public Dictionary<int, BeatRenderCard> index_currShowCardDic = new Dictionary<int, BeatRenderCard>();

        /// <summary>
        /// 爆卡檢測到有彈對 在Update裡邊調用
        /// </summary>
        public void SetUserPlaySingIsCorrect(int beatIndex, EPlaySingState userPlaySingState, int score, bool isAudioRecognition, bool isClearResultScore = true)
        {
            if (!index_currShowCardDic.ContainsKey(beatIndex))
            {
                //在UI地裡沒有呈現UI的情況，請儲存狀態到BeatData的UserPlaySingIsCorrect字段
                currBeatDataArr[beatIndex].userPlaySingState = userPlaySingState;
                currBeatDataArr[beatIndex].score = score;
                if (!CBeatData0.isLowSpeedMode)
                {
                    if (userPlaySingState == EPlaySingState.e00_null)
                    {//没弹对，是否清除 resultScore和 resultUserPlaySingState

                        if (isClearResultScore)
                        {
                            currBeatDataArr[beatIndex].resultUserPlaySingState = userPlaySingState;
                            currBeatDataArr[beatIndex].resultScore = score;
                        }

                    }
                    else //弹对了
                    {
                        // Reads measureData, so it must be assigned by the time hits arrive.
                        if (currBeatDataArr[beatIndex].measureData.isCanRecognize)
                        {
                            currBeatDataArr[beatIndex].resultUserPlaySingState = userPlaySingState;
                            currBeatDataArr[beatIndex].resultScore = score;
                        }
                    }
                }
            }
            else
            {
                // A visible card gets every argument and handles the state itself.
                index_currShowCardDic[beatIndex].SetUserPlaySingIsCorrect(userPlaySingState, score, isAudioRecognition, isClearResultScore);
            }
        }

        /// <summary>
        /// Returns null for beats that have no card on screen.
        /// </summary>
        public BeatRenderCard GetCard(int beatIndex)
        {
            if (!index_currShowCardDic.ContainsKey(beatIndex))
            {
                return null;
            }
            else
            {
                return index_currShowCardDic[beatIndex];
            }
        }
    }

    /// <summary>
    /// 节拍数据
    /// </summary>
    public class BeatRenderData : CBeatData0
    {
        const string _tag = "BeatRenderData";
        internal StringData stringData;
        public BeatRenderCommData commData;
        public GR1014UIRollComp uiRollComp;
        public float realStartTime;//真实开始时间 和compData.startTime 一样
        public float cardOffsetStartPos;
        public Vector3[] ballJumpPosArr;
        public int ballJumpStartStringIndex;
        public int ballJumpEndStringIndex;
        public bool ballJumpStartNoteIsEmpty;//弹起的音柱是否有音
        public bool ballJumpEndIsEmpty;//降落的音柱是否为空 播放动画用
        public float ballJumpStartPos;//小球原点
        public float ballJumpWidth;//一节拍的跨度
        public LyricsData lyricsData;
        public GameBeatStrokeBoxCardData _boxData;//筋 爆卡用
        public CMeasureData measureData;
        public BeatRenderCard m_cardObj;

        /// <summary>
        /// wide becomes the card width that the layout loop adds up.
        /// </summary>
        public BeatRenderData(UI00.UICompRollList uiCompRoll, string prefabName, float wide, float high) : base(uiCompRoll, prefabName, wide, high)
        {
        }
        /// <summary>
        /// Takes the root object from the player's pool and puts it under the shared beat parent.
        /// The scale is reset to one because SetParent keeps the world scale by default.
        /// </summary>
        public override UICompRollList.Card OnCreateCard(string prefabName)
        {
            RectTransform m_rootRt = commData.emplayer.PoolGetObj(prefabName, 2);
            m_rootRt.SetParent(commData.emplayer.m_beatParent);
            m_rootRt.localScale = Vector3.one;

            BeatRenderCard card = new BeatRenderCard();
            card.InitBase(m_rootRt);
            card.Init(m_rootRt, commData.emplayer);
            return card;
        }

        public void CollisionJump()
        {
            // Does nothing while no card object is attached.
            m_cardObj?.CollisionJump();
        }

        public float cardWidth
        {
            get => this.wide;
        }
        public override string ToString() => $"{index}";
    }
}
