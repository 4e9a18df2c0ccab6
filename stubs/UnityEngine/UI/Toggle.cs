// Stand-in for UnityEngine.UI's Toggle and ToggleGroup: on/off state, change events, and one-on-at-a-time groups.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private bool m_IsOn;
        private ToggleGroup m_Group;

        public Graphic graphic;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public ToggleGroup group
        {
            get
            {
                return m_Group;
            }
            set
            {
                if (m_Group != null)
                {
                    m_Group.UnregisterToggle(this);
                }
                m_Group = value;
                if (m_Group != null)
                {
                    m_Group.RegisterToggle(this);
                    if (m_IsOn)
                    {
                        m_Group.NotifyToggleOn(this, true);
                    }
                }
            }
        }

        public bool isOn
        {
            get { return m_IsOn; }
            set { Set(value, true); }
        }

        public void SetIsOnWithoutNotify(bool value)
        {
            Set(value, false);
        }

        private void Set(bool value, bool sendCallback)
        {
            if (m_IsOn == value)
            {
                return;
            }
            bool inLiveGroup = m_Group != null && m_Group.isActiveAndEnabled && IsActive();
            if (!value && inLiveGroup && !m_Group.allowSwitchOff && !m_Group.AnyOtherOn(this))
            {
                // The last toggle of a group that may not be empty stays on.
                return;
            }
            m_IsOn = value;
            if (value && inLiveGroup)
            {
                m_Group.NotifyToggleOn(this, sendCallback);
            }
            if (sendCallback)
            {
                onValueChanged.Invoke(m_IsOn);
            }
        }

        // A left click on an active, interactable toggle flips it.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData != null && eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }
            if (IsActive() && IsInteractable())
            {
                isOn = !isOn;
            }
        }

        internal override void AfterClone()
        {
            if (m_Group != null)
            {
                m_Group.RegisterToggle(this);
            }
        }

        internal override void OnComponentDestroyed()
        {
            if (m_Group != null)
            {
                m_Group.UnregisterToggle(this);
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        [NonSerialized]
        private readonly List<Toggle> m_Toggles = new List<Toggle>();

        public bool allowSwitchOff;

        internal void RegisterToggle(Toggle toggle)
        {
            if (!m_Toggles.Contains(toggle))
            {
                m_Toggles.Add(toggle);
            }
        }

        internal void UnregisterToggle(Toggle toggle)
        {
            m_Toggles.Remove(toggle);
        }

        // Turns every other toggle of the group off.
        public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
        {
            foreach (Toggle t in m_Toggles.ToArray())
            {
                if (t != toggle && t.isOn)
                {
                    if (sendCallback)
                    {
                        t.isOn = false;
                    }
                    else
                    {
                        t.SetIsOnWithoutNotify(false);
                    }
                }
            }
        }

        internal bool AnyOtherOn(Toggle toggle)
        {
            foreach (Toggle t in m_Toggles)
            {
                if (t != toggle && t.isOn)
                {
                    return true;
                }
            }
            return false;
        }

        public bool AnyTogglesOn()
        {
            return AnyOtherOn(null);
        }

        public IEnumerable<Toggle> ActiveToggles()
        {
            var on = new List<Toggle>();
            foreach (Toggle t in m_Toggles)
            {
                if (t.isOn)
                {
                    on.Add(t);
                }
            }
            return on;
        }

        public Toggle GetFirstActiveToggle()
        {
            foreach (Toggle t in m_Toggles)
            {
                if (t.isOn)
                {
                    return t;
                }
            }
            return null;
        }

        public void SetAllTogglesOff(bool sendCallback = true)
        {
            bool old = allowSwitchOff;
            allowSwitchOff = true;
            foreach (Toggle t in m_Toggles.ToArray())
            {
                if (sendCallback)
                {
                    t.isOn = false;
                }
                else
                {
                    t.SetIsOnWithoutNotify(false);
                }
            }
            allowSwitchOff = old;
        }
    }
}
