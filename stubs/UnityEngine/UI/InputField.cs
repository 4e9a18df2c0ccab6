// Stand-in for UnityEngine.UI.InputField: the text with its change and end-edit events; there is no keyboard.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public enum ContentType
        {
            Standard,
            Autocorrected,
            IntegerNumber,
            DecimalNumber,
            Alphanumeric,
            Name,
            EmailAddress,
            Password,
            Pin,
            Custom,
        }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        private string m_Text = "";
        private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        private SubmitEvent m_OnEndEdit = new SubmitEvent();

        public Text textComponent;
        public Graphic placeholder;
        public int characterLimit;
        public ContentType contentType;
        public bool readOnly;

        public string text
        {
            get { return m_Text; }
            set { SetText(value, true); }
        }

        public void SetTextWithoutNotify(string input)
        {
            SetText(input, false);
        }

        private void SetText(string value, bool sendCallback)
        {
            // contentType is not applied: Unity validates the characters against it before
            // truncating, while this stub only truncates to characterLimit.
            string v = value ?? "";
            if (characterLimit > 0 && v.Length > characterLimit)
            {
                v = v.Substring(0, characterLimit);
            }
            if (m_Text == v)
            {
                return;
            }
            m_Text = v;
            if (textComponent != null)
            {
                textComponent.text = v;
            }
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(v);
            }
        }

        public OnChangeEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public SubmitEvent onEndEdit
        {
            get { return m_OnEndEdit; }
            set { m_OnEndEdit = value; }
        }

        public bool isFocused
        {
            get { return false; }
        }

        /// <summary>
        /// Focus never starts or ends here, so onEndEdit is never raised, as Unity does when
        /// editing ends.
        /// </summary>
        public void ActivateInputField()
        {
        }

        public void DeactivateInputField()
        {
        }
    }
}
