/*
 * Two-state switch: Awake caches the on, off and handle children and the handle's starting x
 * distance, and a click flips isTurnOn, redraws and then notifies. setTurnOn changes the state
 * with no callbacks. updateView does nothing until Awake has run, so a state set earlier is drawn
 * when Awake calls it.
 */
using System;
using U3dUtils;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Tuner
{
    /// <summary>
    /// 开关(调音器的自动模式)：点一下切换开/关，依次回调 turnCallBack、switchCallBack；setTurnOn 只改状态不回调
    /// 子节点：on(开的底图)、off(关的底图)、handle(滑块，开在右、关在左)
    /// </summary>
    public class ToggleSwitch : MonoBehaviour
    {
        private const string _tag = "ToggleSwitch";

        private GameObject m_onObj;
        private GameObject m_offObj;
        private GameObject m_handleObj;
        private float m_handleX;
        private Button m_button;

        private bool isTurnOn;
        private Action<bool> turnCallBack;
        private Action<bool> switchCallBack;

        /// <summary>
        /// Unity 和调音器都会调，只初始化一次
        /// </summary>
        public void Awake()
        {
            // m_button also serves as the initialized flag, so the listener is added only once.
            if (m_button != null)
            {
                return;
            }
            m_onObj = gameObject.getChildByName("on");
            m_offObj = gameObject.getChildByName("off");
            m_handleObj = gameObject.getChildByName("handle");
            // The absolute value mirrors the handle around 0: a handle placed at x = -30 goes to
            // +30 when on and -30 when off.
            m_handleX = Mathf.Abs(m_handleObj.getPosition().x);

            m_button = GetComponent<Button>();
            if (m_button == null)
            {
                m_button = gameObject.AddComponent<Button>();
            }
            m_button.onClick.AddListener(onClick);
            updateView();
        }

        /// <summary>
        /// Replaces both callbacks; either may be null.
        /// </summary>
        public void setCallBack(Action<bool> turnCallBack, Action<bool> switchCallBack)
        {
            this.turnCallBack = turnCallBack;
            this.switchCallBack = switchCallBack;
        }

        public void setTurnOn(bool b)
        {
            isTurnOn = b;
            updateView();
        }

        private void onClick()
        {
            // Order: the state flips, the view redraws, then turnCallBack and then switchCallBack,
            // both with the new state.
            isTurnOn = !isTurnOn;
            CSUtils.CLog.i(_tag, "切换开关......" + isTurnOn);
            updateView();
            if (turnCallBack != null)
            {
                turnCallBack(isTurnOn);
            }
            if (switchCallBack != null)
            {
                switchCallBack(isTurnOn);
            }
        }

        private void updateView()
        {
            if (m_button == null)
            {
                return;
            }
            m_onObj.setVisible(isTurnOn);
            m_offObj.setVisible(!isTurnOn);
            m_handleObj.setPositionX(isTurnOn ? m_handleX : -m_handleX);
        }
    }
}
