/*
 * Drives one card of a scrolling rhythm list. Each time the list hands it new ChordRhythmCardData,
 * it shows either a chord slot, with a chord diagram built by the owning study script, or a plain
 * rhythm or chord point. Init must run first, because it caches the child controls that the reset
 * and color methods use. After a reset, SetUserPlaySingIsCorrect records the player's result on
 * the data and recolors the name, point, finger markers and diagram, and SetMaskState decides
 * whether the translucent mask covers the diagram.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI; //for image
using U3dUtils;
using U3dHotfix.IGames.GRhythm1014;
using U3dHotfix.IGames.GRhythm1000;

namespace U3dHotfix.IGames.GRhythm1013
{
    public class ChordRhythmCard : UI00.UICompRollList.Card
    {
        /// <summary>
        /// Active children of the diagram's ChordFingerNode, rebuilt on each chord reset and tinted
        /// by SetColor.
        /// </summary>
        public List<GameObject> fingerboardList = new List<GameObject>();
        private const string _tag = "ChordRenderCard";
        public RectTransform m_rootRt = null;


        #region public参数

        public ChordNodeItem chordNodeItem;

        public RectTransform fillRt;
        public RectTransform chordPointRt;
        public RectTransform rhythmPointRt;
        public RectTransform chordNodeItemRt;

        public Image maskImg;
        public Image nameMaskImg;   //名字遮罩
        public Image rhythmCorePointImg;

        public Text chordNameText = null;
        public Text chordItemNameText = null;  //ChordNodeItem 和弦节点把手上的文本
        #endregion

        //列表触发Init 后 以CardData 重新更新数据 刷新列表和更改内部属性
        public ChordRhythmCardData data = null;

        internal GRhythm1013_StudyChord emplayer; //用于赋值初始化和弦全局变量参数

        internal GRhythm1200_StudyChordWithVideo studyChordScript;

        /// <summary>
        /// Each overload stores one owner and nulls the other, so the emplayer != null test in
        /// _ResetInitData picks the right one to build the diagram.
        /// </summary>
        public virtual void Init(RectTransform _root, GRhythm1013_StudyChord emplayer)
        {
            this.emplayer = emplayer;
            studyChordScript = null;

            Init(_root);
        }

        public virtual void Init(RectTransform _root, GRhythm1200_StudyChordWithVideo studyChordScript)
        {
            this.studyChordScript = studyChordScript;
            emplayer = null;

            Init(_root);
        }

        /// <summary>
        /// Looks up child controls by path under _root, so the names must match the card prefab;
        /// chordItemNameText is found under ChordNodeItem, not under the root.
        /// </summary>
        private void Init(RectTransform _root)
        {
            m_rootRt = _root;
            //Component 路径
            fillRt = m_rootRt.GetControl<RectTransform>("Fill");
            chordPointRt = m_rootRt.GetControl<RectTransform>("chordPoint");
            rhythmPointRt = m_rootRt.GetControl<RectTransform>("rhythmPoint");
            rhythmCorePointImg = m_rootRt.GetControl<Image>("rhythmPoint/core");
            chordNodeItemRt = m_rootRt.GetControl<RectTransform>("ChordNodeItem");

            maskImg = m_rootRt.GetControl<Image>("mask");
            nameMaskImg = m_rootRt.GetControl<Image>("mask/nameMaks");
            chordNameText = m_rootRt.GetControl<Text>("ChordName");
            chordItemNameText = chordNodeItemRt.GetControl<Text>("ChordName");
        }


        /// <summary>
        /// Hides the fill, rhythm point and chord point and clears the name first, so a reused card
        /// keeps nothing from its previous data.
        /// </summary>
        protected override void _ResetInitData(UI00.UICompRollList.CardData cardData)
        {
            data = cardData as ChordRhythmCardData;
            //默认
            fillRt.gameObject.SetActive(false);
            rhythmPointRt.gameObject.SetActive(false);
            chordPointRt.gameObject.SetActive(false);
            chordNameText.text = "";

            //初始变量
            if (data.chordItemData.name != "")
            {
                // The owner's color and font fields are set right before CreatChordItem, which
                // builds the diagram into ChordNodeItem at 190 by 230.
                if (emplayer != null)
                {
                    emplayer.FINGER_COLOR = "FFFFFFFF";
                    emplayer.OOXX_COLOR = "FFFFFFFF";
                    emplayer.BORDER_COLOR = "FFFFFFFF";
                    emplayer.FINGER_TEXT_COLOR = "000000FF";
                    emplayer.CHORD_NAME_FONT_SIZE = 0;
                    chordNodeItem = emplayer.CreatChordItem(data.chordItemData, chordNodeItemRt.gameObject, 190, 230);
                }
                else
                {
                    studyChordScript.FINGER_COLOR = "FFFFFFFF";
                    studyChordScript.OOXX_COLOR = "FFFFFFFF";
                    studyChordScript.BORDER_COLOR = "FFFFFFFF";
                    studyChordScript.FINGER_TEXT_COLOR = "000000FF";
                    studyChordScript.CHORD_NAME_FONT_SIZE = 0;
                    // Only the video study path scales the data to 0.8 on x and y.
                    data.localScale = new Vector3(0.8f, 0.8f, 1);
                    chordNodeItem = studyChordScript.CreatChordItem(data.chordItemData, chordNodeItemRt.gameObject, 190, 230);
                }
                if (data.itemData.isOpenStrings)
                {
                    chordNameText.text = "空弦";
                }
                else
                {
                    // Copies whatever the diagram's ChordName label holds once CreatChordItem has
                    // run.
                    chordNameText.text = chordItemNameText.text;
                }

                chordPointRt.gameObject.SetActive(true);
                chordNodeItemRt.gameObject.SetActive(true);

                //"ChordFingerNode"获取底部把手数组
                fingerboardList.Clear();
                // Only active finger markers are kept, so SetColor tints just the ones the diagram
                // shows.
                for (int i = 0; i < chordNodeItemRt.gameObject.getChildByName("ChordFingerNode").transform.childCount; i++)
                {
                    Transform go = chordNodeItemRt.gameObject.getChildByName("ChordFingerNode").transform.GetChild(i);
                    if (go.gameObject.activeSelf)
                    {
                        fingerboardList.Add(go.gameObject);
                    }
                }

                if (data.isShowChord == false)
                {
                    chordNodeItem.gameObject.SetActive(false); //隐藏和弦图
                }
                else
                {
                    chordNodeItem.gameObject.SetActive(true); //显示和弦图
                }

                // This runs after the diagram's visibility is set, because SetMaskState(true) only
                // shows the mask when the diagram is active; the reset to e00_null then puts the
                // new diagram in its neutral colors.
                SetMaskState(true);   //显示名字遮罩
                SetUserPlaySingIsCorrect(EPlaySingState.e00_null, 0);
            }
            else
            {
                // With no chord name, isChordPoint chooses between showing the fill with the
                // rhythm point or the chord point alone; the diagram and mask are hidden.
                if (data.isChordPoint == false)
                {
                    fillRt.gameObject.SetActive(true);
                    rhythmPointRt.gameObject.SetActive(true);
                }
                else
                {
                    chordPointRt.gameObject.SetActive(true);
                }
                chordNodeItemRt.gameObject.SetActive(false);
                SetMaskState(false);
            }

            //设置颜色
            Color clor = Color.white;
            // The tint comes from the data's own owner references, not the card's, so
            // data.studyChordScript must be set whenever data.emplayer is null. Text and core
            // point get the full color, the masks the same color at alpha 0.4.
            if (data.emplayer != null)
            {
                clor = data.emplayer.isGuitar ? IGameTools.GetBgColor(true) : IGameTools.GetBgColor(false);
            }
            else
            {
                clor = data.studyChordScript.isGuitar ? IGameTools.GetBgColor(true) : IGameTools.GetBgColor(false);
            }
            chordItemNameText.color = clor;
            rhythmCorePointImg.color = clor;
            clor.a = 0.4f;
            maskImg.color = clor;
            nameMaskImg.color = clor;
        }


        protected override void _Discard()
        {
        }

        /// <summary>
        /// Stores the state and score on the data object, logs them, then recolors; score defaults
        /// to 0.
        /// </summary>
        public void SetUserPlaySingIsCorrect(EPlaySingState userPlaySingState, int score = 0)
        {
            data.userPlaySingState = userPlaySingState;
            data.score = score;
            Debug.LogError(string.Format("设置和弦状态.........{0}.......{1}.....{2}", data?.index ?? -1, userPlaySingState, score));
            SetColor(userPlaySingState);
        }

        /// <summary>
        /// Returns early when this card has no diagram. Title starts white and the chord point
        /// keeps a fixed hex default; e00_null resets the diagram and shows the mask, while
        /// e01_correct and e02_error give title, point and diagram outline one shared hex color.
        /// Any other state keeps the defaults and makes no diagram call.
        /// </summary>
        private void SetColor(EPlaySingState userPlaySingState)
        {
            if (chordNodeItem == null) { return; }

            Color titleClor = Color.white;
            Color chordPointColor = "9E43ED".hexToColor();
            if (userPlaySingState == EPlaySingState.e00_null)
            {
                titleClor = Color.white;
                chordNodeItem.ShowChordColorStute(false, true);
                SetMaskState(true);
            }
            else if (userPlaySingState == EPlaySingState.e01_correct)
            {
                titleClor = "20D08F".hexToColor();
                chordPointColor = "20D08F".hexToColor();
                chordNodeItem.OUTLINE_COLOR = "20D08F".hexToColor();
                chordNodeItem.ShowChordColorStute(true, false);
            }
            else if (userPlaySingState == EPlaySingState.e02_error)
            {
                titleClor = "EE5F5F".hexToColor();
                chordPointColor = "EE5F5F".hexToColor();
                chordNodeItem.OUTLINE_COLOR = "EE5F5F".hexToColor();
                chordNodeItem.ShowChordColorStute(false, false);
            }

            //设置颜色
            chordNameText.gameObject.setColor(titleClor);
            chordPointRt.gameObject.setColor(chordPointColor);
            for (int i = 0; i < fingerboardList.Count; i++)
            {
                fingerboardList[i].setColor(titleClor);
            }
        }

        /// <summary>
        /// 设置遮罩状态
        /// </summary>
        /// <param name="isShow"></param>
        public void SetMaskState(bool isShow)
        {
            // Showing is conditional: the mask appears only when a diagram exists and is active,
            // so a hidden diagram stays unmasked. Hiding always applies.
            if (isShow == true)
            {
                //用户没有弹和弦显示时 手动控制
                if (chordNodeItem != null && chordNodeItem.gameObject.activeSelf)
                {
                    maskImg.gameObject.SetActive(isShow);  //手动控制
                }
            }
            else
            {
                maskImg.gameObject.SetActive(isShow);  //系统控制
            }
        }
    }
}
