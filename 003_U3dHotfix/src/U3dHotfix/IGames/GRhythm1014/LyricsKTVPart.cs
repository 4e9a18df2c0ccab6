/*
 * Shows a karaoke-style lyric line whose highlight is driven by the width of a mask over a second
 * copy of the text. InitUI must run first to find the mask and inner text under the box text.
 * SetData then decides whether lyrics show at all, clears both texts and places the box according
 * to whether a video exists. Collision runs when the playhead reaches a beat: it loads a new line
 * when the beat's LyricsData object changes, and for beats with a lyric entry it sets the mask's
 * start width, end width and time span. IUPdate lerps the mask width across that span every frame.
 */
using U3dUtils;
using UnityEngine;
using UnityEngine.UI;

namespace U3dHotfix.IGames.GRhythm1014
{
    public class LyricsKTVPart
    {
        const string _tag = "LyricsKTVPart";

        const int text_high = 85;
        //业务数据
        GRhythm1014_RhythmPlaySing emplayer;
        BeatRenderCommData beatCommData;

        //ui引用
        public Text m_lyricsBoxText;
        public RectTransform m_mask;
        public Text m_lyricsText;
        public LyricsData currLyricsData;

        public bool isShow { get; private set; }
        public void InitUI(Text m_lyricsBoxText)
        {
            this.m_lyricsBoxText = m_lyricsBoxText; 
            m_mask = this.m_lyricsBoxText.GetControl<RectTransform>("m_mask");
            m_lyricsText = this.m_lyricsBoxText.GetControl<Text>("m_mask/m_lyricsText");
        }

        public void SetData(GRhythm1014_RhythmPlaySing emplayer, BeatRenderCommData beatCommData)
        {
            // Only e00_ktvShow turns the part on; otherwise Collision and IUPdate return
            // immediately.
            isShow = emplayer.employer.initData.data_rhythmPlay.lyricsType == ELyricsType.e00_ktvShow;
            this.emplayer = emplayer;
            this.beatCommData = beatCommData;

            m_lyricsBoxText.text = "";
            m_lyricsText.text = "";
 
            if (BgAudio.videoIsExists)
            {
                m_lyricsBoxText.transform.position = new Vector3(CCanvas.uiScreenSize.x * 0.5f, -10);
                m_lyricsBoxText.transform.localScale = Vector3.one * 0.7f;
            }
            else
            {
                m_lyricsBoxText.transform.position = new Vector3(CCanvas.uiScreenSize.x * 0.5f, 0);
                m_lyricsBoxText.transform.localScale = Vector3.one * 1f;
            }
        }


        public void Collision(int currBeatIndex, float _currBeatPastTime)
        {
            if (!isShow)
            {
                return;
            }
            var curCell = beatCommData.currBeatDataArr[currBeatIndex];
            var lyData = curCell.lyricsData;
            if (lyData == null)
            {
                return;
            }

            // Compared by reference, so a different LyricsData object resets the animation state
            // and rewrites both texts; beatTime 0.001 keeps IUPdate from dividing by zero before
            // any entry is reached.
            if (lyData != currLyricsData)//每次碰撞情况右边 ui
            {
                currLyricsData = lyData;
                startLen = 0;
                endLen = 0;
                startTime = 0; 
                beatTime = 0.001f;
                lastLyricsLen = 0;
                ResetLyricsUI(lyData);
            }

            string lyricsText = "";
            // A beat with no entry in beatIndex_lyricsDic leaves the running animation unchanged.
            if (lyData.beatIndex_lyricsDic.ContainsKey(currBeatIndex))
            {
                lyricsText = lyData.beatIndex_lyricsDic[currBeatIndex];
                int len = this.m_lyricsBoxText.GetTextStringLength(lyricsText);
                if (len != lastLyricsLen)
                {
                    // Widths are the full line length minus measured lengths, e.g. total 400,
                    // previous 0 and this entry 300 animate the mask width from 400 to 100.
                    startLen = lyricsTotalLen - lastLyricsLen;
                    endLen = lyricsTotalLen - len;
                    startTime = Time.realtimeSinceStartup;
                    // The span is whatever remains of the beat after the time already past,
                    // floored at 0.
                    beatTime = curCell.beatRender.beatTime - _currBeatPastTime;

                    if (beatTime <= 0)
                    {
                        beatTime = 0;
                    }
                    lastLyricsLen = len;
                }
            }
        }

        /// <summary>
        /// State written by Collision and ResetLyricsUI and read by IUPdate.
        /// </summary>
        float beatTime = 0.001f;
        float startTime = 0;
        float startLen = 0;
        float endLen = 0;
        int lyricsTotalLen = 0;
        int lastLyricsLen = 0;


        public void IUPdate()
        {
            if (!isShow)
            {
                return;
            }
            // rateTime is the elapsed fraction of the span, e.g. halfway from 400 to 100 gives a
            // width of 250. Past 1, the mask keeps its last lerped width and is not snapped to
            // endLen.
            float rateTime = (Time.realtimeSinceStartup - startTime) / beatTime;
            if (rateTime <= 1)
            {
                float _len = Mathf.Lerp(startLen, endLen, rateTime);
                Vector2 maskSize = new Vector2(_len, text_high);
                m_mask.sizeDelta = maskSize; ;
            }
        }

        private void ResetLyricsUI(LyricsData lyricsData)
        {
            // Box, mask and inner text all take the measured width of the whole line at the fixed
            // height of 85.
            lyricsTotalLen = m_lyricsBoxText.GetTextStringLength(lyricsData.lyrics);
            Vector2 _cellSize = new Vector2(lyricsTotalLen, text_high);
            m_lyricsBoxText.rectTransform.sizeDelta = _cellSize;
            m_mask.sizeDelta = _cellSize;
            m_lyricsText.rectTransform.sizeDelta = _cellSize;
            m_lyricsBoxText.text = lyricsData.lyrics;
            m_lyricsText.text = lyricsData.lyrics;
        }
    }




}
