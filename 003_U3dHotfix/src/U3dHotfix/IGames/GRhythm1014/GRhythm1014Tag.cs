/*
 * String keys naming the game's prefabs and its floating tip. Holding them as constants means
 * every lookup uses the same spelling.
 */
using CSUtils;

namespace U3dHotfix.IGames.GRhythm1014
{
    public class GRhythm1014Tag
    {
        public const string m_beatRenderPrefab = "m_beatRenderPrefab";                  //节奏图库
        public const string m_singleToneWaitPrefab = "m_singleToneWaitPrefab";
        public const string m_noteSingleToneWaitPrefab = "m_noteSingleToneWaitPrefab";
        public const string m_noteRenderBoxPrefab = "m_noteRenderBoxPrefab";        //音符图库
        public const string m_chordCardPrefab = "m_chordCardPrefab";              //和弦卡图库
        public const string m_stringBgCardPrefab = "m_stringBgCardPrefab";            //吉他弦图库
        public const string m_arrowRenderPrefab = "m_arrowRenderPrefab";                    //下降扫弦箭头图库
        /// <summary>
        /// Each value is spelled exactly like its field name.
        /// </summary>
        public const string m_ballJumpPointPrefab = "m_ballJumpPointPrefab";
        public const string m_arpeggioRenderPrefab = "m_arpeggioRenderPrefab";                //分解和弦箭头图库
        public const string m_measureRenderPrefab = "m_measureRenderPrefab";
        public const string m_HPSPrefab = "m_HPSPrefab";
        public const string m_BendPrefab = "m_BendPrefab";
        public const string m_VibratoPrefab = "m_VibratoPrefab";

        public const string m_floatTips = "m_floatTips";

        /// <summary>
        /// Holds no state of its own; the constants are read through the type name, so an instance
        /// adds nothing.
        /// </summary>
        public GRhythm1014Tag()
        {
        }
    }
}
