/*
 * Drives one string's button on the tuner UI: Init caches the child objects and wires the click,
 * and the other methods toggle those children, the button's interactivity and its alpha. A click
 * never changes the state itself; it reports the requested state through clickImpl, and the
 * visuals change only when check is called, which also fires adjustmentString when selecting. Init
 * must run before any setter, because the setters use the cached children and button.
 */
using System;
using U3dUtils;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Tuner
{
    /// <summary>
    /// 调音器上的一根弦的按钮
    /// 子节点：name(弦名)、name1(选中时的弦名)、check(选中底图)、select(调准标记)、tip(松紧提示箭头)
    /// check：当前在调的弦；select：已调准；点击报 clickImpl(index, 是否要选中)，选中与否由调音器回调 check 决定
    /// </summary>
    public class StringButton : MonoBehaviour
    {
        private const string _tag = "StringButton";

        /// <summary>
        /// Passed back in clickImpl and adjustmentString to identify this string.
        /// </summary>
        public int index;
        public bool isCanClick = true;

        /// <summary>
        /// 点击：(弦索引, 点后是否选中)
        /// </summary>
        public Action<int, bool> clickImpl;

        /// <summary>
        /// 选中某根弦开始调它时回调(弦索引)
        /// </summary>
        public Action<int> adjustmentString;

        public GameObject nameObj;
        public GameObject name1Obj;

        private GameObject checkObj;
        private GameObject selectObj;
        private GameObject tipObj;
        private Button m_button;

        private bool isCheck;
        private bool isSelected;

        public void Init()
        {
            nameObj = gameObject.getChildByName("name");
            name1Obj = gameObject.getChildByName("name1");
            checkObj = gameObject.getChildByName("check");
            selectObj = gameObject.getChildByName("select");
            tipObj = gameObject.getChildByName("tip");

            m_button = GetComponent<Button>();
            if (m_button == null)
            {
                m_button = gameObject.AddComponent<Button>();
            }
            // Removing first keeps a repeated Init from adding a second listener.
            m_button.onClick.RemoveListener(onClick);
            m_button.onClick.AddListener(onClick);

            // Must follow the button lookup, because setEnable uses m_button.
            setEnable(true);
            setSelect(false);
            SetTipState(false);
        }

        private void onClick()
        {
            // setEnable(false) clears this as well as the button's interactable flag.
            if (!isCanClick)
            {
                return;
            }
            CSUtils.CLog.i(_tag, string.Format("点击弦.......index={0}....check={1}", index, !isCheck));
            if (clickImpl != null)
            {
                // Requests the opposite of the current check state: a click on a checked string
                // asks to uncheck it.
                clickImpl(index, !isCheck);
            }
        }

        public void setStringName(string stringName)
        {
            nameObj.GetComponent<Text>().text = stringName;
            name1Obj.GetComponent<Text>().text = stringName;
        }

        /// <summary>
        /// 选中/取消选中(当前在调的弦)
        /// </summary>
        public void check(bool b)
        {
            isCheck = b;
            checkObj.setVisible(b);
            nameObj.setVisible(!b);
            name1Obj.setVisible(b);
            // Fires on every check(true), even when already checked; check(false) fires nothing.
            if (b && adjustmentString != null)
            {
                adjustmentString(index);
            }
        }

        /// <summary>
        /// 标记已调准
        /// </summary>
        public void setSelect(bool b)
        {
            isSelected = b;
            selectObj.setVisible(b);
        }

        public bool getIsSelected()
        {
            return isSelected;
        }

        /// <summary>
        /// 不用调的弦置灰且不能点；重新启用也恢复可点
        /// </summary>
        public void setEnable(bool b)
        {
            isCanClick = b;
            m_button.interactable = b;
            // Alpha 0.4 while disabled and 1 while enabled.
            gameObject.setAlphaAll(b ? 1f : 0.4f);
        }

        public void SetTipState(bool isShow)
        {
            tipObj.setVisible(isShow);
        }

        /// <summary>
        /// 显示松紧提示：偏低(offset&lt;0)箭头朝上(拧紧)，偏高朝下(放松)
        /// </summary>
        public void RotateTip(float offset)
        {
            tipObj.setVisible(true);
            // An offset of exactly 0 counts as high and gets the 180° rotation; e.g. -3 gives 0°,
            // +3 gives 180°.
            tipObj.setRotation(new Vector3(0, 0, offset < 0 ? 0 : 180));
        }
    }
}
