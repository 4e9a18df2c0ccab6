/*
 * Pairs a chord's data card with the visual card the roll list shows. ChordCardData holds one
 * ChordRender with its tool and player, and it creates a CChordCard on a pooled RectTransform. The
 * card redraws its chord through ChordCardTool.createChordNode whenever it receives data.
 * Discarding hides the root and destroys every child, so each reset starts from an empty node.
 */
using UnityEngine;
using CSUtils;
using com.jaltavex.BGT.structs;
using UI00;
using U3dUtils;

namespace U3dHotfix.IGames.GRhythm1014
{
    /// <summary>
    /// 卡片数据
    /// </summary>
    public class ChordCardData : UICompRollList.CardData
    {
        public ChordCardTool _chordCardTool = null;
        internal GRhythm1014_ScoreRhythm emplayer = null;
        public ChordRender chordRender;
        public int stringNum;

        public int index;

        public ChordCardData(UICompRollList uiCompRoll, string prefabName, float wide, float high)
            : base(prefabName, wide, high)
        {
            
        }

        public override UICompRollList.Card OnCreateCard(string prefabName)
        {
            // The node is taken from the tool's player pool by prefab name, reparented under
            // m_chordParent and reset to unit scale.
            RectTransform rt = _chordCardTool.emplayer.PoolGetObj(prefabName, 2);
            rt.SetParent(_chordCardTool.emplayer.m_chordParent);
            rt.localScale = Vector3.one;
            CChordCard card = new CChordCard();
            card.InitBase(rt);
            card.InitUI(rt, wide);
            return card;
        }
    }

    /// <summary>
    /// 卡片
    /// </summary>
    public class CChordCard : UICompRollList.Card
    {
        private const string _tag = "CChordCard.和弦图卡片";
        private ChordCardData data = null;      //数据
        private RectTransform root = null;       //根节点
        private CChord cNode;

        public void InitUI(RectTransform root, float wide)
        {
            this.root = root;
        }

        /// <summary>
        /// 重置数据
        /// </summary>
        /// <param name="cardData"></param>
        protected override void _ResetInitData(UICompRollList.CardData cardData)
        {
            // cardData must be a ChordCardData. The chord's inside offset is (0,5) when
            // BgAudio.videoIsExists and (0,40) otherwise.
            data = cardData as ChordCardData;
            cNode = data._chordCardTool.createChordNode(data.chordRender, data.stringNum, root,
                data.emplayer.initData.cursorOffsetX, new Vector2(0, BgAudio.videoIsExists ? 5 : 40));
        }

        /// <summary>
        /// 丢弃，暂时不用直接设为false
        /// </summary>
        protected override void _Discard()
        {
            root.gameObject.SetActive(false);
            root.DestroyAllChildren();
        }
    }
}
