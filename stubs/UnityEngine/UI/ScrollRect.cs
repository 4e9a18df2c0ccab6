// Stand-in for UnityEngine.UI.ScrollRect: scroll settings and the normalized position as data; nothing scrolls by itself.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        public enum MovementType
        {
            Unrestricted,
            Elastic,
            Clamped,
        }

        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        private Vector2 m_Normalized = new Vector2(0f, 1f);
        private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        public RectTransform content;
        public RectTransform viewport;
        public bool horizontal = true;
        public bool vertical = true;
        public MovementType movementType = MovementType.Elastic;
        public float elasticity = 0.1f;
        public bool inertia = true;
        public float decelerationRate = 0.135f;
        public float scrollSensitivity = 1f;
        public Scrollbar horizontalScrollbar;
        public Scrollbar verticalScrollbar;
        public Vector2 velocity;

        public ScrollRectEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public Vector2 normalizedPosition
        {
            get
            {
                return m_Normalized;
            }
            set
            {
                if (m_Normalized == value)
                {
                    return;
                }
                // The value is only stored and the event fires at once; Unity moves content to
                // match and raises onValueChanged from its late update.
                m_Normalized = value;
                m_OnValueChanged.Invoke(m_Normalized);
            }
        }

        public float horizontalNormalizedPosition
        {
            get { return m_Normalized.x; }
            set { normalizedPosition = new Vector2(value, m_Normalized.y); }
        }

        public float verticalNormalizedPosition
        {
            get { return m_Normalized.y; }
            set { normalizedPosition = new Vector2(m_Normalized.x, value); }
        }

        public virtual void StopMovement()
        {
            velocity = Vector2.zero;
        }
    }
}
