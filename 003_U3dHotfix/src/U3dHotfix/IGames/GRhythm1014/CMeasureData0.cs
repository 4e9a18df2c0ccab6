/*
 * Abstract base for a measure's card in the scrolling UICompRollList. It carries the
 * MeasureRender, an index that only subclasses set, and flags for recognition and for the measure
 * being empty.
 */
using CSUtils;
using com.jaltavex.BGT.structs;
using U3dHotfix.IGames.GRhythm1014;
using UnityEngine;
using UnityEngine.UI;
using MyUI;
using UI00;
using U3dUtils;

namespace U3dHotfix.IGames.GRhythm1014
{
    public abstract class CMeasureData0 : UICompRollList.CardData
    {
        /// <summary>
        /// 当前小节的构造数据
        /// </summary>
        public MeasureRender measureRender;

        /// <summary>
        /// 索引
        /// </summary>
        public int index { get; protected set; }

        /// <summary>
        /// Returns null unless a subclass overrides it with the measure's beat cards.
        /// </summary>
        public virtual CBeatData0[] beatArr
        {
            get
            {
                return null;
            }
        }


        /// <summary>
        /// 是否是可识别的小节
        /// </summary>
        public bool isCanRecognize { get; set; } = false;

        /// <summary>
        ///  默认假设都是空的
        /// </summary>
        public bool isAllEmpty { get; protected set; } = true;

        #region SuperClass

        /// <summary>
        /// uiCompRoll is accepted but not passed on; only the prefab name and size reach the base
        /// card data.
        /// </summary>
        public CMeasureData0(UICompRollList uiCompRoll, string prefabName, float wide, float high)
            : base(prefabName, wide, high)
        {
            
        }

        #endregion

        #region Override

        /// <summary>
        /// Formats as the index alone, for example "7".
        /// </summary>
        public override string ToString()
        {
            return "{0}"._Format(index);
        }

        #endregion
    }
}
