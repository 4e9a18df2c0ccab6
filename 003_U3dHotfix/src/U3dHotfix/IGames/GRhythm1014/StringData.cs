/*
 * Computes the layout of the instrument strings and creates the string background cards. CalcData
 * loads one sprite per string, places the strings evenly down the drawing height, and makes them
 * wider from top to bottom. AddStringCardData then tiles enough screen-wide background cards to
 * cover the score length, plus one.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using U3dUtils;
using NestedU3dNamespace;
using UI00;

using CSUtils;

namespace U3dHotfix.IGames.GRhythm1014
{
    public class StringData
    {
        const string _tag = "StringData";
        internal float[] stringHighArr;
        internal float[] stringWidthArr;
        internal float drawCardHigh;
        internal float currUIScreenWidth = 750; //当前UI 宽度
        //-----------外部数据-------------
        public int stringNum; //琴弦数量
        public float stringUnitLen; //两根相邻琴弦距离
        public Sprite[] stringArr; //琴弦图

        //---------------初始化--------------
        //对外接口1
        /// <param name="currUIScreenWidth">当前UI 屏幕宽度</param>
        /// <param name="drawCardHigh">总共琴弦高度</param>
        internal static StringData CalcData(GRhythm1014_ScoreRhythm emplayer, float currUIScreenWidth, float drawCardHigh)
        {
            int stringNum = emplayer.midiData.stringNum;
            StringData sdata = new StringData();

            sdata.stringArr = new Sprite[stringNum];
            for (int i = 0; i < stringNum; i++)
            {
                // Every string loads from the same sheet for this string count and picks the
                // sub-sprite named by the string count and the string index.
                var string_n = $"MusicInteract/Games/GRhythm1014_ScoreRhythm/Art/string/string{stringNum}.png";
                sdata.stringArr[i] = U3dComm.MainAssetsManager.Load<Sprite>(string_n, $"string{stringNum}_{i}");
            }
            sdata.stringNum = stringNum;
            sdata.currUIScreenWidth = currUIScreenWidth;
            sdata.drawCardHigh = drawCardHigh;
            sdata.stringHighArr = new float[stringNum];
            sdata.stringWidthArr = new float[stringNum];
            float strMinWide = 25f;
            float strMaxWide = 60f;
            for (int n = 0; n < stringNum; n++)
            {
                // Each string sits at the middle of its band. With 4 strings and drawCardHigh 200,
                // the heights are -25, -75, -125 and -175, and the widths go from 25 toward 60 by
                // the same fraction.
                float num = (n + 0.5f) / stringNum;
                float val = -Mathf.Lerp(0f, drawCardHigh , num);
                float val2 = Mathf.Lerp(strMinWide, strMaxWide, num);
                sdata.stringHighArr[n] = val;
                sdata.stringWidthArr[n] = val2;
            }
            // This is the spacing between adjacent strings, drawCardHigh / stringNum, which is 50
            // in the example above; it reads index 2, so at least 3 strings are needed.
            sdata.stringUnitLen = -(sdata.stringHighArr[2] - sdata.stringHighArr[1]);
            CLog.E(_tag, $"设置琴弦.......drawCardHigh={drawCardHigh}......{CString.ToStr(sdata.stringHighArr)}");

            return sdata;
        }
        //对外接口2
        internal void AddStringCardData(GRhythm1014_ScoreRhythm emplayer, float totalLen)
        {
            // One card beyond the covering count. For example, length 2000 at width 750 gives
            // ceil(2.67) + 1 = 4 cards, at x = 0, 750, 1500 and 2250.
            int cardCount = Mathf.CeilToInt(totalLen / currUIScreenWidth) + 1;
            for (int n = 0; n < cardCount; n++)
            {
                Vector3 startLocalPos = new Vector3(currUIScreenWidth * n, 0, 30);
                StringCardData cardData = new StringCardData(emplayer.rhythmRollList,
                                              "m_stringBgCardPrefab", currUIScreenWidth, drawCardHigh);
                cardData.emplayer = emplayer;
                cardData.stringData = this;
                cardData.index = n;
                //控制 琴弦bg 的滚动
                emplayer.rhythmRollList.SetAddData(cardData, startLocalPos, n);
            }
        }
    }
}
