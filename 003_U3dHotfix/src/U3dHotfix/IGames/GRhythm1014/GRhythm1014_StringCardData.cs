/*
 * Provides the background cards that draw the instrument strings behind the scrolling score. When
 * the roll list needs a view, StringCardData takes a pooled object under the string parent and
 * builds a CStringCard on it, using the player and the shared StringData. The card collects its
 * string children once. It then lays one child per string at that string's computed height and
 * full card width, and hides any extra children. It redoes this layout only when a different
 * StringData is bound.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using U3dUtils;
using NestedU3dNamespace;
using UI00;

using CSUtils;

namespace U3dHotfix.IGames.GRhythm1014
{
    public class StringCardData : UI00.UICompRollList.CardData
    {
        internal GRhythm1014_ScoreRhythm emplayer;
        internal StringData stringData;
        public int index;
        /// <summary>
        /// The roll list argument is not used; the caller assigns emplayer and stringData after
        /// construction, and they must be set before OnCreateCard runs.
        /// </summary>
        public StringCardData(UI00.UICompRollList uiCompRoll, string prefabName, float wide, float high) : base(prefabName, wide, high)
        {

        }

        public override UICompRollList.Card OnCreateCard(string prefabName)
        {
            var _root = emplayer.PoolGetObj(prefabName);
            _root.SetParent(emplayer.m_stringParent);
            _root.localScale = Vector3.one;
            CStringCard stringCard = new CStringCard();
            stringCard.InitBase(_root);
            stringCard.InitUI(stringData,emplayer);
            return stringCard;
        }
    }
    public class CStringCard : UI00.UICompRollList.Card
    {
        const string _tag = "CStringCard.琴弦";
        private StringCardData data;
        private RectTransform m_bg;
        private RectTransform m_stringParent;
        private RectTransform[] m_stringArr;
        /// <summary>
        /// Grey used for the strings in isHexag6 mode.
        /// </summary>
        static Color color_def = U3dUtils.CColor.SetColor(Color.black, "808080");
        public void InitUI(StringData _stringData, GRhythm1014_ScoreRhythm emplayer)
        {
            m_bg = UITools.GetControl<RectTransform>(m_rootRt, nameof(m_bg), includeInactive: false);
            m_stringParent = UITools.GetControl<RectTransform>(m_rootRt, nameof(m_stringParent), includeInactive: false);
            // Every child of m_stringParent is a string slot, in child order, so the prefab needs
            // at least as many children as there are strings.
            int childCount = m_stringParent.childCount;
            m_stringArr = new RectTransform[childCount];
            for (int i = 0; i < childCount; i++)
            {
                RectTransform component = m_stringParent.GetChild(i) as RectTransform;
                m_stringArr[i] = component;
            }
            _RefreshUI(_stringData, emplayer);
        }
        StringData lastStringData;
        private void _RefreshUI(StringData _stringData, GRhythm1014_ScoreRhythm emplayer)
        {
            // The root, the background and the string parent all take one screen width and the
            // full string height.
            Vector2 size = new Vector2(_stringData.currUIScreenWidth, _stringData.drawCardHigh);
            m_rootRt.SetSizeDelta(size);
            m_bg.SetSizeDelta(size);
            m_stringParent.SetSizeDelta(size);
            for (int i = 0; i < m_stringArr.Length; i++)
            {
                RectTransform component = m_stringArr[i];
                SpriteRenderer spriteRender = component.GetComponent<SpriteRenderer>();
                // Slots beyond the string count are hidden; for example, 6 children with 4 strings
                // shows slots 0 to 3.
                if (i < _stringData.stringHighArr.Length)
                {
                    component.gameObject.SetActive(true);
                    spriteRender.sprite = _stringData.stringArr[i];
                    Sprite sprite = spriteRender.sprite;
                    component.transform.localPosition = new Vector3(0f, _stringData.stringHighArr[i], -10f);
                    // The height is the sprite's native size in units, its pixel height divided by
                    // pixels per unit, unless isHexag6 forces it to 2.
                    Vector2 sizeDelta = new Vector2(_stringData.currUIScreenWidth, sprite.rect.height / sprite.pixelsPerUnit);

                    if (emplayer.isHexag6) 
                    {
                        sizeDelta.y = 2;
                        spriteRender.color = color_def;
                    }
                    else
                    {
                        spriteRender.color = Color.white;
                    }
                    component.sizeDelta = sizeDelta;
                    spriteRender.size = sizeDelta;
                }
                else
                {
                    component.gameObject.SetActive(false);
                }
            }
        }
        protected override void _ResetInitData(UICompRollList.CardData cardData)
        {
            data = cardData as StringCardData;
            // This is a reference comparison, so a rebuilt StringData with equal values still
            // triggers a new layout.
            if (data.stringData != lastStringData)
            {
                lastStringData = data.stringData;
                _RefreshUI(data.stringData, data.emplayer);
            }
        }
        /// <summary>
        /// The view is hidden on discard.
        /// </summary>
        protected override void _Discard() { m_rootRt.gameObject.SetActive(false); }
    }
}
