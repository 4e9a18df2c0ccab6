/*
 * Builds the measure cards of the scrolling rhythm score and renders them. InitData_Render creates
 * one CMeasureData per measure render in the MIDI data and lays the measures end to end, starting
 * at the cursor offset. Each constructor registers its measure in a static index-to-measure
 * dictionary. Every beat is then attached to its measure by the beat's measure index, and the
 * array is handed to the roll list. CMeasureCard is the pooled view: on each bind it sizes the
 * measure line, shows an end line only on the last measure, and hides or tints the background by
 * audition mode, flag, recognition and instrument.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using U3dUtils;
using NestedU3dNamespace;
using UI00;

using CSUtils;
using com.jaltavex.BGT.structs;
using CSimpleJSON;
using U3dAudioProcess;
using System.Collections.Generic;
using System.Linq;
using jaltavexc;
using BestHTTP.Forms;
using UnityEngine.SocialPlatforms;
using JaltaVexCommon;
using CSXLua;
using yy;
using PlaySong0 = com.jaltavex.BGT.PlaySong0;
using PlaySong = com.jaltavex.BGT.PlaySong;

namespace U3dHotfix.IGames.GRhythm1014
{
    /// <summary>
    /// Shared context for every measure of one render pass: the player, the string layout, the beat
    /// data and the measure array built from them.
    /// </summary>
    public class MeasureCommData
    {
        const string _tag = "MeasureCommData";
        internal GRhythm1014_ScoreRhythm emplayer;
        internal CMeasureData[] currMeasureDataArr;
        internal StringData stringData;
        internal BeatRenderCommData beatCommData;
        public static MeasureCommData InitData_Render(GRhythm1014_ScoreRhythm emplayer, GR1014UIRollComp uiRollComp,
                                                      StringData stringData, BeatRenderCommData beatCommData)
        {
            MeasureCommData comm = new MeasureCommData();
            comm.emplayer = emplayer;
            comm.stringData = stringData;
            comm.beatCommData = beatCommData;

            var measureRenderArr = emplayer.midiData.measureRenderArr;
            int length = measureRenderArr.Length;
            var currMeasureDataArr = new CMeasureData[length];
            // The dictionary is static and is filled by the CMeasureData constructor, so it is
            // cleared first; otherwise measures from an earlier score would stay in it.
            CMeasureData.measureIndex_measureDataDic.Clear();
            // Cards sit back to back. For example, with cursor offset 100 and widths 200 and 150,
            // the first card starts at 100, the second at 300 and the next at 450.
            float offsetPos = emplayer.initData.cursorOffsetX;
            for (int i = 0; i < length; i++)
            {
                MeasureRender measureRender = measureRenderArr[i];
                float wide = measureRender.measureWidth;
                currMeasureDataArr[i] = new CMeasureData(measureRender.measureRenderIndex, comm, uiRollComp.rhythmRollList,
                                                         "m_measureRenderPrefab", wide, uiRollComp.beatRenderHeight);
                currMeasureDataArr[i].cardOffsetStartPos = offsetPos;
                currMeasureDataArr[i].measureRender = measureRender;
                offsetPos += currMeasureDataArr[i].cardWidth;
            }
            // Snapshot taken after every measure is constructed; the cards compare a measure index
            // with its length to find the last measure.
            CMeasureData.measureDataArr = CMeasureData.measureIndex_measureDataDic.Values.ToArray();

            for (int i = 0; i < beatCommData.currBeatDataArr.Length; i++)
            {
                var beatData = beatCommData.currBeatDataArr[i];
                int _measureIndex = beatData.beatRender.measureRenderIndex;
                // The indexer throws KeyNotFoundException if a beat names a measure index that no
                // measure render produced, so beats and measures must come from the same MIDI
                // data.
                var _m = CMeasureData.measureIndex_measureDataDic[_measureIndex];
                _m.Add(beatData);
            }

            // The roll list receives the measures with the same horizontal cursor offset used for
            // the card start positions above.
            uiRollComp.rhythmRollList.SetDataArr(currMeasureDataArr, new Vector2(emplayer.initData.cursorOffsetX, 0), 0, false);
            comm.currMeasureDataArr = currMeasureDataArr;
            return comm;
        }

    }
    /// <summary>
    /// Card data for one measure; it keeps its beats in the order they were added.
    /// </summary>
    public class CMeasureData : CMeasureData0
    {
        const string _tag = "CMeasureData";
        public MeasureCommData commData;
        public List<BeatRenderData> list = new List<BeatRenderData>();
        public float cardOffsetStartPos;
        public override CBeatData0[] beatArr
        {
            get
            {
                // A new array is built on each read.
                return list.ToArray();
            }
        }
        /// <summary>
        /// Static array of every measure, set by InitData_Render before the cards are handed to the
        /// roll list.
        /// </summary>
        public static CMeasureData[] measureDataArr;
        /// <summary>
        /// When false, the card hides its background on bind.
        /// </summary>
        public bool isMeasureBgActive = true;
        public float cardWidth => wide;
        public CMeasureData(int index, MeasureCommData comm,
                    UI00.UICompRollList uiCompRoll, string prefabName, float wide, float high) : base(uiCompRoll, prefabName, wide, high)
        {
            this.index = index;
            this.commData = comm;
            // Registering here lets InitData_Render look measures up by index; a later measure
            // with the same index replaces the earlier one.
            measureIndex_measureDataDic[index] = this;
            // Recognition eligibility is decided once, from the beat data's recognition regions,
            // and later chooses the background colour.
            isCanRecognize = GRhythm1014_Tools.IsCanRecognize(commData.beatCommData.regionRecognizeMeasureArr, index);
        }

        /// <summary>
        /// Called when the roll list needs a new view. It takes a pooled object, parents it under
        /// the beat parent at unit scale, and builds the measure card on it, with InitBase running
        /// before Init.
        /// </summary>
        public override UICompRollList.Card OnCreateCard(string prefabName)
        {
            var _root = commData.emplayer.PoolGetObj(prefabName);
            _root.SetParent(commData.emplayer.m_beatParent);
            _root.localScale = Vector3.one;
            CMeasureCard card = new CMeasureCard();
            card.InitBase(_root);
            card.Init(_root, commData.stringData);
            return card;
        }
        /// <summary>
        /// Links the beat back to this measure, appends it, and tracks the first and the last beat
        /// added.
        /// </summary>
        public void Add(BeatRenderData data)
        {
            data.measureData = this;
            data.measureData0 = this;
            list.Add(data);
            if (firstBeatData == null) { firstBeatData = data; }
            lastBeatData = data;
            // The list is rescanned on every add; this method only ever sets isAllEmpty to false,
            // as soon as any beat has isEmpty equal to 0.
            for (int i = 0; i < list.Count; i++)
            {
                var d = list[i];
                if (d.beatRender.isEmpty == 0)
                {
                    isAllEmpty = false;
                    break;
                }
            }
        }

        public static Dictionary<int, CMeasureData> measureIndex_measureDataDic = new Dictionary<int, CMeasureData>();
        public BeatRenderData firstBeatData;
        public BeatRenderData lastBeatData;
    }
    /// <summary>
    /// Pooled view for a measure; _ResetInitData binds it again each time the roll list reuses it
    /// for another measure.
    /// </summary>
    public class CMeasureCard : UI00.UICompRollList.Card
    {
        private RectTransform _root;
        internal SpriteRenderer spriteRenderer;
        internal SpriteRenderer m_bg;
        internal RectTransform measureRt;
        private CMeasureData data;
        StringData lastStringData;
        /// <summary>
        /// No data is bound yet at Init, so _RefreshUI only sizes the line here and leaves the end
        /// line alone.
        /// </summary>
        public virtual void Init(RectTransform _root, StringData _stringData)
        {
            this._root = _root;
            spriteRenderer = UITools.GetControl<SpriteRenderer>(_root, "measureRender", includeInactive: false);
            m_bg = UITools.GetControl<SpriteRenderer>(_root, nameof(m_bg), includeInactive: false);
            measureRt = UITools.GetControl<RectTransform>(_root, "measureRender", includeInactive: false);
            _RefreshUI(_stringData);
        }
        void _RefreshUI(StringData _stringData)
        {
            // The line is 5 wide and 10 taller than the string area, raised by half the extra
            // height; for example, drawCardHigh 300 gives a 5 x 310 line at y 5.
            float wide = 10;
            float wide2 = wide * 0.5f;

            var size = new Vector2(5, _stringData.drawCardHigh + wide);
            spriteRenderer.size = size;
            measureRt.sizeDelta = size;
            measureRt.localPosition = new Vector3(0, wide2, 5);

            // The end line is made on demand. The first time this view shows the last measure, the
            // measure line is cloned and anchored to the right edge; after that it is only
            // toggled.
            var endLine = PanelExtends.getChildByName(_root.gameObject, "endLine");
            if (data is CMeasureData _measure && CMeasureData.measureDataArr != null)
            {
                // The last measure is found by comparing the index with the measureDataArr length,
                // so measure indices are expected to run from 0 to count-1.
                if (_measure.index == CMeasureData.measureDataArr.Length - 1)
                {
                    if (endLine == null)
                    {
                        endLine = spriteRenderer.gameObject.clone(false, "");
                        endLine.name = "endLine";
                        PanelExtends.setParent(endLine.gameObject, _root.gameObject);
                        endLine.GetComponent<SpriteRenderer>().size = size;

                        var rt = endLine.GetComponent<RectTransform>();
                        rt.anchorMax = new Vector2(1, 0.5f);
                        rt.anchorMin = new Vector2(1, 0.5f);
                        PanelExtends.setPosition(endLine, 2, PanelExtends.getPosition(spriteRenderer.gameObject).y);
                    }
                    endLine.SetActive(true);
                }
                else
                {
                    if (endLine)
                    {
                        endLine.SetActive(false);
                    }
                }
            }
        }
        /// <summary>
        /// Runs on every bind. The layout refresh runs only when a different StringData instance is
        /// bound, except on the last measure, which always refreshes so its end line exists and is
        /// shown.
        /// </summary>
        protected override void _ResetInitData(UICompRollList.CardData cardData)
        {
            data = cardData as CMeasureData;
            if (data.commData.stringData != lastStringData)
            {
                lastStringData = data.commData.stringData;
                _RefreshUI(lastStringData);
            }
            // measureDataArr must already be set here; InitData_Render sets it before calling
            // SetDataArr.
            if (data.index == CMeasureData.measureDataArr.Length - 1)
            {
                _RefreshUI(lastStringData);
            }
            else
            {
                var endLine = PanelExtends.getChildByName(_root.gameObject, "endLine");
                if (endLine)
                {
                    endLine.SetActive(false);
                }
            }
            // Background order: audition play hides it, then the per-measure flag hides it;
            // otherwise it is shown 50 taller than the card and pushed back in z.
            if (InteractGameBase.isAuditionPlay)
            {
                m_bg.gameObject.SetActive(false);
            }
            else if (data.isMeasureBgActive == false)
            {
                m_bg.gameObject.SetActive(false);
            }
            else
            {
                m_bg.gameObject.SetActive(true);
                m_bg.size = _root.rect.size + Vector2.up * 50;
                m_bg.transform.localPosition = new Vector3(0, 0, -20);
                // Recognisable measures get a transparent background; the others get the guitar or
                // ukulele background colour at 20% alpha.
                if (data.isCanRecognize)
                {
                    m_bg.color = Color.clear;
                }
                else
                {
                    Color color;
                    if (data.commData.emplayer.midiData.isGuitar) { color = IGameTools.color_guitar_bg; }
                    else { color = IGameTools.color_ukulele_bg; }
                    color.a = 0.2f;
                    m_bg.color = color;
                }
            }
        }
        /// <summary>
        /// Unlike binding, this ignores audition mode and recognition: active always uses the
        /// instrument tint and inactive clears the colour. It does nothing before Init has found
        /// m_bg.
        /// </summary>
        public void SetMeasureBgActive(bool isActive)
        {
            if (m_bg == null) { return; }
            m_bg.gameObject.SetActive(isActive);
            m_bg.size = _root.rect.size + Vector2.up * 50;
            m_bg.transform.localPosition = new Vector3(0, 0, -20);
            if (isActive)
            {
                Color color;
                if (data.commData.emplayer.midiData.isGuitar) { color = IGameTools.color_guitar_bg; }
                else { color = IGameTools.color_ukulele_bg; }
                color.a = 0.2f;
                m_bg.color = color;
            }
            else
            {
                m_bg.color = Color.clear;
            }
        }
        /// <summary>
        /// Only the data reference is dropped; any end line made earlier stays on the view.
        /// </summary>
        protected override void _Discard() { data = null; }
    }
}
