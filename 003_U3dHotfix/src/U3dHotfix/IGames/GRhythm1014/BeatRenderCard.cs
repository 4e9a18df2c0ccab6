/*
 * Draws one beat of a fretted-string rhythm chart as a reusable card and recolours it as the
 * player is judged. Init binds the child objects once and stores the game instance. Each time the
 * card is reused, _ResetInitData takes new BeatRenderData and registers the card by beat index in
 * the shared index_currShowCardDic. It then draws either per-note boxes or one stroke/arpeggio
 * box, plus slide, hammer-on/pull-off, bend and tremolo marks, all taken from the game's object
 * pools, and applies the colour for the stored play state. Judging results arrive through
 * SetUserPlaySingIsCorrect, which records the score and recolours the card. _Discard hands each
 * pooled object back under the prefab key it was taken with and removes the card from the
 * dictionary.
 */
using CSUtils;
using DG.Tweening;
using System.Collections.Generic;
using U3dUtils;
using U3dHotfix;
using com.jaltavex.BGT.structs;
using static UI00.UICompRollList;
using UnityEngine;
using UnityEngine.UI;

namespace U3dHotfix.IGames.GRhythm1014
{
    /// <summary>
    /// Init must run before the first _ResetInitData, because the beat-array properties and the
    /// drawing code read emplayer, which only Init assigns.
    /// </summary>
    public class BeatRenderCard : Card
    {
        private const string _tag = "BeatRenderCard";
        public Image m_rootImg;
        public GameObject m_root;
        public SpriteRenderer m_bg;
        public TextMesh m_name;
        public TextMesh m_lyrics;
        public RectTransform m_noteParent;
        public RectTransform m_pointParent;
        /// <summary>
        /// Replaced on every reset, and most properties below read through it, so they only hold
        /// valid values after _ResetInitData has run.
        /// </summary>
        public BeatRenderData data;
        internal GRhythm1014_ScoreRhythm emplayer;
        internal RectTransform m_jumpBallRt;

        private BeatRender beatRender => data.beatRender;
        /// <summary>
        /// The whole song's beat list, which lets drawHPS look at the beat that follows this one.
        /// </summary>
        private BeatRender[] beatRenderArr => emplayer.midiData.beatRenderArr;
        private int beatCount => emplayer.midiData.beatRenderArr.Length;
        /// <summary>
        /// Hides the inherited Component member and returns m_rootRt instead; HPS, bend and tremolo
        /// marks are parented through it, and SetUserPlaySingIsCorrect null-checks it.
        /// </summary>
        private RectTransform gameObject => m_rootRt;
        public GameBeatStrokeBoxCardData strokeData => data._boxData;
        private float[] yArr => data.stringData.stringHighArr;
        /// <summary>
        /// RefreshLineColor gives index 0 to points to the right of its threshold and index 1 to
        /// the rest.
        /// </summary>
        private static Color[] ballJumpLineColorArr = new Color[] { CColor.SetColor(Color.blue, "888899"), CColor.SetColor(Color.cyan, "ffffff") };
        /// <summary>
        /// SetColor uses index 0 while the beat is unjudged and index 1 once it is judged correct
        /// or wrong.
        /// </summary>
        public static Color[] arrowColorArr = new Color[] { CColor.SetColor(Color.black, "00000099"), Color.white };
        /// <summary>
        /// In stroke mode, SetColor picks color1Arr for even measures and color2Arr for odd ones,
        /// then picks the element by beat index parity.
        /// </summary>
        private static Color[] color1Arr = new Color[] { CColor.SetColor(Color.blue, "C7F1FE"), CColor.SetColor(Color.cyan, "DEF7FF") };
        private static Color[] color2Arr = new Color[] { CColor.SetColor(Color.white, "BCBDFF"), CColor.SetColor(Color.cyan, "DBDCFF") };
        private static Color color_correct = CColor.SetColor(Color.green, "20D08F");
        private static Color color_error = CColor.SetColor(Color.red, "EE5F5F");

        internal SpriteSet spriteSet => data.commData.spriteSet;
        /// <summary>
        /// Assigned from data.commData.emplayer on every reset; note boxes are taken from its pool,
        /// and ball-jump points, HPS, bend and tremolo marks are handed back through it.
        /// </summary>
        protected GRhythm1014_ScoreRhythm emploer;

        /// <summary>
        /// Looks up the child objects by name under the given root and hides the background sprite,
        /// which only HighlightCardArrow turns back on.
        /// </summary>
        public virtual void Init(RectTransform _root, GRhythm1014_ScoreRhythm emplayer)
        {
            this.emplayer = emplayer;
            m_root = _root.gameObject;
            m_rootImg = _root.GetComponent<Image>();
            m_bg = _root.GetControl<SpriteRenderer>("m_bg");
            m_name = _root.GetControl<TextMesh>("m_name");
            m_lyrics = _root.GetControl<TextMesh>("m_lyrics");
            m_noteParent = _root.GetControl<RectTransform>("m_noteParent");
            m_pointParent = _root.GetControl<RectTransform>("m_pointParent");
            m_bg.gameObject.SetActive(false);
        }
        /// <summary>
        /// The order matters: data and emploer must be set before anything is drawn, and SetColor
        /// runs last because it colours the note boxes or stroke object that the drawing steps have
        /// just created.
        /// </summary>
        protected override void _ResetInitData(CardData cardData)
        {
            data = cardData as BeatRenderData;
            data.m_cardObj = this;
            emploer = data.commData.emplayer;
            // The beat index label is filled only in the editor; elsewhere the text stays as it
            // was.
            if (PlatformUtil.DefIsEditor())
            {
                m_name.text = string.Format("{0}", data.index);
            }
            // Lyrics are shown only when the shared setting enables them; otherwise the text is
            // cleared so text from an earlier beat is not left behind.
            m_lyrics.text = data.commData.isShowBeatLyrics ? data.beatRender.lyrics : "";
            // Both labels are centred horizontally over the card; their vertical positions are
            // kept.
            m_name.transform.localPosition = new Vector3(data.cardWidth * 0.5f, m_name.transform.localPosition.y);
            m_lyrics.transform.localPosition = new Vector3(data.cardWidth * 0.5f, m_lyrics.transform.localPosition.y);
            // Keyed by beat index, so a card shown later for the same index replaces the entry,
            // and _Discard removes the same key.
            data.commData.index_currShowCardDic[data.index] = this;
            //
            RefreshRart();
            //
            drawHPS();
            drawBendRender();
            drawTremoloRender();
            //
            SetColor(data.userPlaySingState);
        }
        /// <summary>
        /// Builds the beat's main shape from the game mode and stroke flags. An empty beat draws
        /// nothing. Modes other than strokeRhythm always get one box per note. In stroke mode, a
        /// stroke or arpeggio box covers all the notes instead.
        /// </summary>
        internal void RefreshRart()
        {
            BeatRender beatRender = data.beatRender;
            float unitLen = data.stringData.stringUnitLen;
            if (beatRender.isEmpty == 1)
            {

            }
            else if (emplayer.initData.mode != EGRhythm1014_Mode.strokeRhythm)
            {
                _DarwNote(beatRender, unitLen, data.stringData);
            }
            else
            {
                // The flags are checked in priority order: a tie stroke or a matched tie gives the
                // arpeggio box, then a stroke gives either the arpeggio box or the arrow box,
                // depending on isArpeggioNoStroke.
                if (strokeData.isTieStroke)
                {
                    partPrefabName = "m_arpeggioRenderPrefab";
                }
                else if (strokeData.isMatchTie)
                {
                    partPrefabName = "m_arpeggioRenderPrefab";
                }
                else if (strokeData.hasStroke)
                {
                    if (strokeData.isArpeggioNoStroke)
                    {
                        partPrefabName = "m_arpeggioRenderPrefab";
                    }
                    else
                    {
                        partPrefabName = "m_arrowRenderPrefab";
                    }
                }
                else
                {
                    partPrefabName = null;
                }
                // With none of the stroke flags set, partPrefabName is null and plain note boxes
                // are drawn.
                if (partPrefabName != null)
                {
                    // An arpeggio or arrow needs at least two notes, so with one note it falls
                    // back to note boxes. partPrefabName keeps its value here, but m_strokeObj
                    // stays null, so _Discard does not return a stroke object for this beat.
                    if (data.beatRender.noteRenderArr.Length <= 1)
                    {   // 特殊的音符.....一个音符没法琶音.......
                        CLog.E(_tag, string.Format("特殊的音符.{0}......一个音符没法琶音.......{1}", data.index, partPrefabName));
                        _DarwNote(beatRender, unitLen, data.stringData);
                        _DarwBallJumpLine();
                        return;
                    }
                    _DarwStrokeArpeggio(partPrefabName, unitLen);
                }
                else
                {
                    _DarwNote(beatRender, unitLen, data.stringData);
                }
            }
            _DarwBallJumpLine();
        }
        // 节奏, 拨弦......
        public class NoteCard
        {
            internal RectTransform noteRt;
            internal NoteRender noteRender;
            internal GameBeatStrokeBoxCardData _boxData;
            internal SpriteRenderer spriteRenderer;
            internal TextMesh textMesh;
            public NoteCard(RectTransform noteRt, NoteRender noteRender, StringData _stringData, GameBeatStrokeBoxCardData _boxData, float beatCardWidth, float unitLen, EGRhythm1014_Mode mode)
            {
                this.noteRt = noteRt;
                this.noteRender = noteRender;
                this._boxData = _boxData;
                noteRt.gameObject.SetActive(true);
                // The vertical position comes from the string's height, using the note's string
                // index.
                noteRt.localPosition = new Vector3(0, _stringData.stringHighArr[noteRender.index]);
                textMesh = noteRt.GetControl<TextMesh>("Text");
                spriteRenderer = noteRt.GetComponent<SpriteRenderer>();
                //
                float hight = unitLen * boxExtenLenY;
                // Shows the fret number, or "x" when the beat's box data is marked matchChord.
                textMesh.text = !_boxData.matchChord ? noteRender.fret.ToString() : "x";
                // Outside stroke mode, the box is as wide as the smaller of the card width and one
                // unit, with the text centred on it. For example, beatCardWidth 26 and unitLen 40
                // give a box 26 wide with the text at x 13.
                if (mode != EGRhythm1014_Mode.strokeRhythm)
                {
                    if (beatCardWidth < unitLen)
                    {
                        spriteRenderer.size = new Vector2(beatCardWidth, hight);
                        textMesh.transform.localPosition = new Vector3(beatCardWidth * 0.5f, 0);
                    }
                    else
                    {
                        spriteRenderer.size = new Vector2(unitLen, hight);
                        textMesh.transform.localPosition = new Vector3(unitLen * 0.5f, 0);
                    }
                }
                else
                {
                    // In stroke mode the box always spans the full card width, but the text stays
                    // centred on the first unit, or on the card when the card is narrower.
                    spriteRenderer.size = new Vector2(beatCardWidth, hight);
                    if (beatCardWidth < unitLen)
                    {
                        textMesh.transform.localPosition = new Vector3(beatCardWidth * 0.5f, 0);
                    }
                    else
                    {
                        textMesh.transform.localPosition = new Vector3(unitLen * 0.5f, 0);
                    }
                }
                //
                if (BgAudio.videoIsExists)
                {
                    textMesh.transform.localScale = Vector3.one * 0.015f;
                }
                else
                {
                    textMesh.transform.localScale = Vector3.one * 0.03f;
                }

            }
        }
        /// <summary>
        /// Creates one NoteCard per note in the beat from the pool, under m_noteParent, and
        /// replaces noteCardArr, which _SetCardCord and _Discard later walk.
        /// </summary>
        private void _DarwNote(BeatRender beatRender, float unitLen, StringData _stringData)
        {
            int len = data.beatRender.noteRenderArr.Length;
            noteCardArr = new NoteCard[len];
            for (int i = 0; i < len; i++)
            {
                NoteRender noteRender = beatRender.noteRenderArr[i];
                RectTransform noteRt = emploer.PoolGetObj("m_noteRenderBoxPrefab");
                noteRt.SetParent(m_noteParent);
                // Four units are taken off the card width so that boxes of adjacent beats do not
                // touch.
                NoteCard noteCard = new NoteCard(noteRt, noteRender, _stringData, strokeData, data.cardWidth - 4, unitLen, emplayer.initData.mode);
                noteCardArr[i] = noteCard;
            }
        }

        /// <summary>
        /// Read by RefreshLineColor and returned to the pool in _Discard. While the array is null,
        /// RefreshLineColor changes nothing.
        /// </summary>
        private RectTransform[] ballJumpPointRtArr;
        private SpriteRenderer[] ballJumpPointSrArr;
        /// <summary>
        /// Groups the parts of a stroke or arpeggio box so that the box and its arrow can be
        /// recoloured together.
        /// </summary>
        public class StrokeArpeggio
        {
            public RectTransform strokeRt;
            public RectTransform arrowBar;
            public SpriteRenderer arrowBarSr;
            public SpriteRenderer arrowSr;
            public SpriteRenderer spriteRenderer;

            /// <summary>
            /// Finishing and then killing the running tweens first stops an error flash from
            /// overwriting the colour set here. The arrow is recoloured only when the box sprite
            /// exists.
            /// </summary>
            public void SetColor(Color color, Color arrowColor)
            {
                if (spriteRenderer != null)
                {
                    spriteRenderer.DOComplete();
                    spriteRenderer.DOKill();
                    spriteRenderer.color = color;
                    SetArrowColor(arrowColor);
                }
            }
            public void SetArrowColor(Color arrowColor)
            {
                if (arrowBarSr != null && arrowSr != null)
                {
                    arrowBarSr.color = arrowColor;
                    arrowSr.color = arrowColor;
                }
            }
            /// <summary>
            /// Shakes the box for 0.8 s with an InExpo ease. At the same time it fades from white
            /// to the fail colour over 0.15 s, then waits 0.3 s and fades back to white over 0.35
            /// s.
            /// </summary>
            public void SetErrorColor(Color color_fail)
            {
                if (spriteRenderer == null) return;
                spriteRenderer.DOComplete();
                spriteRenderer.transform.DOShakePosition(0.8f, 8, 30, 90, false, true).SetEase(Ease.InExpo).SetAutoKill();
                spriteRenderer.color = Color.white;
                spriteRenderer.DOColor(color_fail, 0.15f).SetAutoKill().onComplete = () =>
                  {
                      spriteRenderer.DOColor(Color.white, 0.35f).SetDelay(0.3f).SetAutoKill();
                  };
            }
        }
        public const float boxExtenLenX = 1;
        public const float boxExtenLenY = 0.98f;
        /// <summary>
        /// Holds the pool key of the current stroke object, so _Discard returns that object to the
        /// same pool it came from.
        /// </summary>
        private string partPrefabName;
        private NoteCard[] noteCardArr;
        private StrokeArpeggio m_strokeObj;
        /// <summary>
        /// Takes one stroke or arpeggio box from the pool and stretches it vertically from the
        /// lowest to the highest string index used in the beat. It then sizes and turns the arrow
        /// bar inside it to match the stroke direction.
        /// </summary>
        void _DarwStrokeArpeggio(string partPrefabName, float unitLen)
        {
            RectTransform strokeRt = data.commData.emplayer.PoolGetObj(partPrefabName);
            strokeRt.gameObject.SetActive(true);
            strokeRt.SetParent(m_rootRt);
            //
            m_strokeObj = new StrokeArpeggio();
            m_strokeObj.strokeRt = strokeRt;
            m_strokeObj.spriteRenderer = strokeRt.GetControl<SpriteRenderer>("");
            //
            NoteRender[] noteRenderArr = data.beatRender.noteRenderArr;
            // The scan starts with minSite at 255 and maxSite at 0, so any note index in that
            // range replaces them. After the loop, they hold the extreme string indexes of the
            // beat.
            int minSite = 255, maxSite = 0;
            for (int i = 0; i < noteRenderArr.Length; i++)
            {
                NoteRender noteRender = noteRenderArr[i];
                if (minSite > noteRender.index)
                {
                    minSite = noteRender.index;
                }
                if (maxSite < noteRender.index)
                {
                    maxSite = noteRender.index;
                }
            }
            //
            Rect rect = m_rootRt.rect;
            float[] yArr = data.stringData.stringHighArr;
            //
            float targetY = -yArr[minSite];
            float targetMaxY = -yArr[maxSite];
            float centerY = Mathf.Lerp(targetY, targetMaxY, 0.5f);
            strokeRt.localPosition = new Vector3(rect.width * 0.5f, -centerY, -5);
            //
            float hight = targetMaxY - targetY + unitLen * boxExtenLenY;
            strokeRt.SetSizeDelta(new Vector2(rect.width - 4, hight));
            // 设置箭头
            m_strokeObj.arrowSr = strokeRt.GetControl<SpriteRenderer>("arrowBar/arrow");
            // Half of the arrow head's height; it shifts the bar so the head fits inside the box.
            float arrowY = m_strokeObj.arrowSr.size.y * 0.5f;
            var arrowBar = strokeRt.GetControl<RectTransform>("arrowBar");
            // The arrow bar is turned 180 degrees for a downward stroke, and tempIndex flips the
            // head offset to the same side.
            arrowBar.eulerAngles = strokeData.directionIsDown ? Vector3.forward * 180 : Vector3.zero;
            //
            m_strokeObj.arrowBar = arrowBar;
            int tempIndex = strokeData.directionIsDown ? 1 : -1;
            // The bar is shortened by 1.5 box heights plus 8 units, leaving room for the arrow
            // head within the box.
            var barLen = hight - unitLen * boxExtenLenY * 1.5f - 8;
            arrowBar.SetSizeDelta(new Vector2(arrowBar.rect.width, barLen));
            arrowBar.localPosition = new Vector3(0, arrowY * tempIndex + 4, -5);
            m_strokeObj.arrowBarSr = strokeRt.GetControl<SpriteRenderer>("arrowBar");
            if (partPrefabName == "m_arpeggioRenderPrefab")
            {
                // Arpeggio boxes take their bar sprite from the roll component's array, indexed by
                // the number of notes in the beat, so that array needs an entry for every note
                // count that can occur.
                m_strokeObj.arrowBarSr.sprite = data.uiRollComp.arpeggioArr[noteRenderArr.Length];
            }
        }

        /// <summary>
        /// hpsArr has one slot per note, and slots stay null where no mark is drawn; bendArr and
        /// tromoloArr are created only when a first mark is added.
        /// </summary>
        private RectTransform[] hpsArr;
        private List<RectTransform> bendArr;
        private List<RectTransform> tromoloArr;
        /// <summary>
        /// Marks slides and hammer-ons/pull-offs by comparing each note with the note on the same
        /// string in the next beat. A mark is needed only where the fret changes. The first pass
        /// finds hpsIndex, the lowest string index with such a change. The second pass draws a mark
        /// only for that string, so each beat shows at most one mark.
        /// </summary>
        private void drawHPS()
        {
            int len = 0;
            NoteRender[] curBeatNrs = beatRender.noteRenderArr;
            NoteRender[] nextBeatNrs;
            int nextBeatLen = 0;
            int curIndex = 0;
            int nextIndex = 0;
            int hpsNum = 0;
            int hpsIndex = 1000;//最小相等的noteRender的index

            len = beatRender.length;
            curBeatNrs = beatRender.noteRenderArr;

            // The last beat has no next beat to compare with, so it gets no marks and hpsArr stays
            // null.
            if (beatRender.beatRenderIndex + 1 >= beatCount)
            {
                hpsArr = null;
                return;
            }

            hpsArr = new RectTransform[len];

            nextBeatNrs = beatRenderArr[beatRender.beatRenderIndex + 1].noteRenderArr;
            nextBeatLen = beatRenderArr[beatRender.beatRenderIndex + 1].length;

            // First pass: only the hpsIndex update affects the result. It starts at 1000, so the
            // first matching string index always replaces it.
            for (int i = 0; i < len; i++)
            {
                int hammerOnOrPullOff = 0;
                int curHammerOrPull = 0;
                if (curBeatNrs[i].slide != 0)
                {

                    curIndex = curBeatNrs[i].index;
                    for (int j = 0; j < nextBeatLen; j++)
                    {

                        nextIndex = nextBeatNrs[j].index;
                        if (curIndex != nextIndex)
                        {
                            continue;
                        }

                        if (curBeatNrs[i].fret != nextBeatNrs[j].fret)
                        {
                            hammerOnOrPullOff = 1;
                            if (curIndex < hpsIndex)
                            {
                                hpsIndex = curIndex;
                            }
                            break;
                        }
                    }
                }
                else if (curBeatNrs[i].isHammerOnOrPullOff != 0)
                {
                    curIndex = curBeatNrs[i].index;
                    for (int j = 0; j < nextBeatLen; j++)
                    {

                        nextIndex = nextBeatNrs[j].index;
                        if (curIndex != nextIndex)
                        {
                            continue;
                        }

                        if (curBeatNrs[i].fret != nextBeatNrs[j].fret)
                        {
                            if (curBeatNrs[i].fret < nextBeatNrs[j].fret)
                            {
                                curHammerOrPull = 1;
                            }
                            else
                            {
                                curHammerOrPull = 2;
                            }

                            if (curIndex < hpsIndex)
                            {
                                hpsIndex = curIndex;
                            }
                            break;
                        }
                    }
                }

            }

            // Second pass: works out the mark type for each note again. hammerOnOrPullOff means a
            // slide, and curHammerOrPull is 1 when the fret rises and 2 when it falls.
            for (int i = 0; i < len; i++)
            {
                int hammerOnOrPullOff = 0;
                int curHammerOrPull = 0;
                if (curBeatNrs[i].slide != 0)
                {

                    curIndex = curBeatNrs[i].index;
                    for (int j = 0; j < nextBeatLen; j++)
                    {

                        nextIndex = nextBeatNrs[j].index;
                        if (curIndex != nextIndex)
                        {
                            continue;
                        }

                        if (curBeatNrs[i].fret != nextBeatNrs[j].fret)
                        {
                            hammerOnOrPullOff = 1;
                            break;
                        }
                    }
                }
                else if (curBeatNrs[i].isHammerOnOrPullOff != 0)
                {
                    curIndex = curBeatNrs[i].index;
                    for (int j = 0; j < nextBeatLen; j++)
                    {

                        nextIndex = nextBeatNrs[j].index;
                        if (curIndex != nextIndex)
                        {
                            continue;
                        }

                        if (curBeatNrs[i].fret != nextBeatNrs[j].fret)
                        {
                            if (curBeatNrs[i].fret < nextBeatNrs[j].fret)
                            {
                                curHammerOrPull = 1;
                            }
                            else
                            {
                                curHammerOrPull = 2;
                            }

                            break;
                        }
                    }
                }

                // The mark sits at 0.8 of the card width and 0.4 of a unit off the note's string
                // height, at z -50 so it is drawn in front.
                if (hammerOnOrPullOff != 0 || curHammerOrPull != 0)
                {
                    float hpsX = data.wide * 0.8f;
                    float hpsY = yArr[curBeatNrs[i].index] + data.stringData.stringUnitLen * 0.4f;
                    // curIndex was just set to this note's string, so only the note on the lowest
                    // changing string gets a mark. For example, changes on strings 2 and 4 give a
                    // mark only for string 2.
                    if (curIndex == hpsIndex)
                    {
                        if (hammerOnOrPullOff != 0)
                        {
                            hpsArr[i] = _drawHPS(gameObject, new Vector3(hpsX, hpsY, -50));
                        }
                        else if (curHammerOrPull != 0)
                        {
                            hpsArr[i] = _drawHPS(gameObject, new Vector3(hpsX, hpsY, -50), curHammerOrPull);
                        }
                    }

                    hpsNum = 1;
                }
            }
        }

        /// <summary>
        /// Takes an HPS object from the pool and sets its sprite by type: 0 gives slideSprite, 1
        /// gives hammerOnOrPullOff2Sprite, and any other value gives hammerOnOrPullOff1Sprite. It
        /// then parents and places the object.
        /// </summary>
        private RectTransform _drawHPS(RectTransform parent, Vector3 lPos, int type = 0)
        {
            RectTransform rootObj = null;
            Sprite typeSprite = null;
            rootObj = emplayer.PoolGetObj("m_HPSPrefab");
            if (type == 0)
            {
                typeSprite = spriteSet.slideSprite;
            }
            else if (type == 1)
            {
                typeSprite = spriteSet.hammerOnOrPullOff2Sprite;
            }
            else
            {
                typeSprite = spriteSet.hammerOnOrPullOff1Sprite;
            }

            rootObj.gameObject.SetActive(true);
            SpriteRenderer sprite = rootObj.GetControl<SpriteRenderer>("sprite");
            sprite.sprite = typeSprite;
            sprite.color = Color.white;
            rootObj.transform.SetParent(parent);
            rootObj.transform.localPosition = lPos;
            return rootObj;
        }

        /// <summary>
        /// Bend types 1 to 5 choose their matching sprite, and any other value falls back to
        /// bend_1.
        /// </summary>
        private RectTransform _drawBend(RectTransform parent, Vector3 lPos, int type = 0)
        {
            RectTransform rootObj = null;
            Sprite typeSprite = null;
            rootObj = emplayer.PoolGetObj("m_BendPrefab");
            switch (type)
            {
                case 1: typeSprite = spriteSet.bend_1; break;
                case 2: typeSprite = spriteSet.bend_2; break;
                case 3: typeSprite = spriteSet.bend_3; break;
                case 4: typeSprite = spriteSet.bend_4; break;
                case 5: typeSprite = spriteSet.bend_5; break;
                default: typeSprite = spriteSet.bend_1; break;
            }
            rootObj.gameObject.SetActive(true);
            SpriteRenderer sprite = rootObj.GetControl<SpriteRenderer>("sprite");
            sprite.sprite = typeSprite;
            sprite.color = Color.white;
            rootObj.transform.SetParent(parent);
            rootObj.transform.localPosition = lPos;
            return rootObj;
        }


        /// <summary>
        /// Adds one bend mark for each note whose bend type is not 0, at 0.6 of the card width.
        /// This keeps it apart from HPS marks, which sit at 0.8 of the width at the same height
        /// offset.
        /// </summary>
        private void drawBendRender()
        {

            NoteRender[] noteRenderArr = beatRender.noteRenderArr;

            //音符数量
            int len = beatRender.length;
            for (int i = 0; i < len; i++)
            {
                BendRender bendRender = noteRenderArr[i].bendRender;
                if (len <= 0 || bendRender.type == 0)
                {
                    continue;
                }
                if (bendArr == null) bendArr = new List<RectTransform>();
                float bendX = data.wide * 0.6f;
                float bendY = yArr[noteRenderArr[i].index] + data.stringData.stringUnitLen * 0.4f;
                RectTransform r = _drawBend(gameObject, new Vector3(bendX, bendY, -50), (int)bendRender.type);
                bendArr.Add(r);
            }

        }
        /// <summary>
        /// Adds at most one tremolo-bar mark per beat, placed by the string height at index 0,
        /// offset by half a unit.
        /// </summary>
        private void drawTremoloRender()
        {
            TremoloBarRender tremoloBarRender = beatRender.tremoloBarRender;
            if (tremoloBarRender.type != 0)
            {
                if (tromoloArr == null) tromoloArr = new List<RectTransform>();
                float vibratoX = 0;
                float vibratoY = yArr[0] + data.stringData.stringUnitLen * 0.5f;

                RectTransform vibratoObj = emplayer.PoolGetObj("m_VibratoPrefab");
                vibratoObj.gameObject.SetActive(true);
                SpriteRenderer sprite = vibratoObj.GetControl<SpriteRenderer>("sprite");
                sprite.color = Color.white;
                vibratoObj.transform.SetParent(gameObject);
                // x is set after the sprite is read, so the mark's left edge sits 0.4 of the
                // sprite's pixel width in from the card origin.
                vibratoX = sprite.sprite.rect.width * 0.8f / 2;
                vibratoObj.transform.localPosition = new Vector3(vibratoX, vibratoY, -50);
                tromoloArr.Add(vibratoObj);
            }
        }
        private void _DarwBallJumpLine()
        {
        }
        /// <summary>
        /// Dips the card 25 units below its stored rest position over 0.08 s, then returns it over
        /// 0.26 s. Both moves aim at data.m_lPos, so repeated hits still end at the same place.
        /// </summary>
        public void CollisionJump()
        {
            CLog.i(_tag, string.Format("Collision()..小球碰撞.......{0}", data.index));
            m_rootRt.DOLocalMoveY(data.m_lPos.y - 25, 0.08f).onComplete = () =>
            {
                m_rootRt.DOLocalMoveY(data.m_lPos.y, 0.26f);
            };
        }
        /// <summary>
        /// Colours each ball-jump point by whether its local x is greater than diff. int.MinValue
        /// makes every point take colour 0, and int.MaxValue makes every point take colour 1.
        /// </summary>
        public void RefreshLineColor(float diff)
        {
            if (ballJumpPointRtArr != null)
            {
                for (int i = 0; i < ballJumpPointSrArr.Length; i++)
                {
                    var sr = ballJumpPointSrArr[i];
                    if (sr.transform.localPosition.x > diff)
                    {
                        sr.color = ballJumpLineColorArr[0];
                    }
                    else
                    {
                        sr.color = ballJumpLineColorArr[1];
                    }
                }
            }
        }
        /// <summary>
        /// Undoes _ResetInitData. Each pooled object is deactivated or handed back under the same
        /// key used by PoolGetObj, and each array is cleared so a reused card starts empty. A key
        /// that does not match would place objects in the wrong pool.
        /// </summary>
        protected override void _Discard()
        {
            data.commData.index_currShowCardDic.Remove(data.index);
            if (m_strokeObj != null)
            {
                m_strokeObj.strokeRt.gameObject.SetActive(false);
                data.commData.emplayer.PoolSetToDeathList(partPrefabName, m_strokeObj.strokeRt);
                m_strokeObj = null;
            }
            if (noteCardArr != null)
            {
                for (int i = 0; i < noteCardArr.Length; i++)
                {
                    NoteCard noteCard = noteCardArr[i];
                    noteCard.noteRt.gameObject.SetActive(false);
                    data.commData.emplayer.PoolSetToDeathList("m_noteRenderBoxPrefab", noteCard.noteRt);
                }
                noteCardArr = null;
            }
            //
            if (ballJumpPointRtArr != null)
            {
                for (int i = 0; i < ballJumpPointRtArr.Length; i++)
                {
                    emploer.PoolSetToDeathList("m_ballJumpPointPrefab", ballJumpPointRtArr[i]);
                }
                ballJumpPointRtArr = null;
                ballJumpPointSrArr = null;
            }
            if (hpsArr != null)
            {
                for (int i = 0; i < hpsArr.Length; i++)
                {
                    RectTransform r = hpsArr[i];
                    if (r != null)
                    {
                        emploer.PoolSetToDeathList("m_HPSPrefab", r);
                    }

                }
                hpsArr = null;
            }
            if (bendArr != null)
            {
                foreach (RectTransform r in bendArr)
                {
                    if (r != null)
                    {
                        emploer.PoolSetToDeathList("m_BendPrefab", r);
                    }
                }
                bendArr = null;
            }
            if (tromoloArr != null)
            {
                foreach (RectTransform r in tromoloArr)
                {
                    if (r != null)
                    {
                        emploer.PoolSetToDeathList("m_VibratoPrefab", r);
                    }
                }
                tromoloArr = null;
            }
            if (m_jumpBallRt != null)
            {
                // The jump ball is destroyed instead of pooled.
                UnityEngine.GameObject.Destroy(m_jumpBallRt.gameObject);
            }
        }
        /// <summary>
        /// Stores the live state and score, updates the result state, recolours the card, and shows
        /// a floating score when the beat was judged by audio or during audition play.
        /// </summary>
        public void SetUserPlaySingIsCorrect(EPlaySingState userPlaySingState, int score, bool isAudioRecognition, bool isClearResultScore = true)
        {
            if (gameObject == null) return; //跳转至大节.....
            data.userPlaySingState = userPlaySingState;
            data.score = score;
            // In low-speed mode only the live state changes, and the stored result is left as it
            // was.
            if (CBeatData0.isLowSpeedMode == false)
            {
                // A reset to e00_null clears the stored result only when isClearResultScore is
                // true, so a caller can reset the colour and keep the score.
                if (userPlaySingState == EPlaySingState.e00_null)
                {
                    if (isClearResultScore)
                    {
                        data.resultUserPlaySingState = userPlaySingState;
                        data.resultScore = score;
                    }
                }
                else
                {
                    // A real judgement becomes the stored result only when its measure allows
                    // recognition.
                    if (data.measureData.isCanRecognize)
                    {
                        data.resultUserPlaySingState = userPlaySingState;
                        data.resultScore = score;
                    }
                }
            }
            //
            SetColor(userPlaySingState);
            //飘字...
            if (isAudioRecognition || InteractGameBase.isAuditionPlay)
            {
                // The floating text is anchored half a box up from the pivot of the stroke box,
                // also half its width to the left, or from the first note box. Otherwise it uses a
                // zero offset.
                Vector3 offset = Vector3.zero;
                if (m_strokeObj != null)
                {
                    RectTransform rectRt = m_strokeObj.strokeRt;
                    Vector2 size = rectRt.rect.size * 0.5f;
                    offset = rectRt.position + new Vector3(-size.x, size.y);
                }
                else if (noteCardArr != null)
                {
                    RectTransform rectRt = noteCardArr[0].noteRt;
                    Vector2 size = rectRt.rect.size * 0.5f;
                    offset = rectRt.position + new Vector3(0, size.y);

                }
                CFloatTips.SetFloatTips(data.index, score, m_rootRt, offset);
            }
        }
        private float fretScale = 1;
        /// <summary>
        /// Unjudged beats are white, or in stroke mode take the alternating palette. Judged beats
        /// take the correct or error colour with white text and the judged arrow colour.
        /// </summary>
        private void SetColor(EPlaySingState userPlaySingState)
        {
            if (m_bg == null) return;//跳转至大节.....
            // For example, measure 3 and beat index 4 give color2Arr[0], so neighbouring beats and
            // neighbouring measures differ in shade.
            Color[] myArr = data.beatRender.measureRenderIndex % 2 == 0 ? color1Arr : color2Arr;
            if (userPlaySingState == EPlaySingState.e00_null)
            {
                m_bg.color = Color.white;
                Color rgb;
                if (emplayer.initData.mode == EGRhythm1014_Mode.strokeRhythm)
                {
                    rgb = myArr[data.index % 2];
                }
                else
                {
                    rgb = Color.white;
                }

                //配置_0
                RefreshLineColor(int.MinValue);
                _SetCardCord(rgb, Color.black, arrowColorArr[0]);
            }
            else if (userPlaySingState == EPlaySingState.e01_correct)
            {
                m_bg.color = Color.green;
                //配置_1
                RefreshLineColor(int.MaxValue);
                _SetCardCord(color_correct, Color.white, arrowColorArr[1]);
            }
            else if (userPlaySingState == EPlaySingState.e02_error)
            {
                m_bg.color = Color.red;
                //配置_1
                RefreshLineColor(int.MaxValue);
                _SetCardCord(color_error, Color.white, arrowColorArr[1]);
            }
        }
        /// <summary>
        /// Applies the box and text colour to every note box and the box and arrow colour to the
        /// stroke object; whichever of the two was not drawn is skipped.
        /// </summary>
        private void _SetCardCord(Color color, Color fontColor, Color arrowColor)
        {
            if (noteCardArr != null)
            {
                for (int i = 0; i < noteCardArr.Length; i++)
                {
                    noteCardArr[i].spriteRenderer.color = color;
                    noteCardArr[i].textMesh.color = fontColor;
                }
            }
            if (m_strokeObj != null)
            {
                m_strokeObj.SetColor(color, arrowColor);
            }
        }
        /// <summary>
        /// Without a stroke object, black or white hides the background, and any other colour shows
        /// it, sized to the root, with a fixed translucent red-orange tint; the colour passed in
        /// only chooses which. With a stroke object, only the arrow is recoloured.
        /// </summary>
        public void HighlightCardArrow(Color arrowColor)
        {
            if (m_strokeObj == null)
            {
                if (arrowColor == Color.black || arrowColor == Color.white)
                {
                    if(m_bg != null)
                    {
                        m_bg?.gameObject.SetActive(false);
                    }
                    
                }
                else
                {
                    if(m_bg == null)
                    {
                        return;
                    }
                    m_bg.size = m_root.gameObject.getContentSize();
                    m_bg.color = new Color(254f / 255, 38f / 255, 0, 0.2f);
                    m_bg?.gameObject.SetActive(true);
                }
            }
            else
            {
                m_strokeObj?.SetArrowColor(arrowColor);
            }
        }
    }
}
