// Stand-in for UnityEngine.RectTransform: anchors, pivot and size as plain layout maths; every GameObject's transform is one.
using System;

namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1,
        }

        [NonSerialized]
        internal Vector2 m_anchorMin = new Vector2(0.5f, 0.5f);

        [NonSerialized]
        internal Vector2 m_anchorMax = new Vector2(0.5f, 0.5f);

        [NonSerialized]
        internal Vector2 m_pivot = new Vector2(0.5f, 0.5f);

        [NonSerialized]
        internal Vector2 m_sizeDelta = new Vector2(100f, 100f);

        internal override void CopyFrom(Transform src)
        {
            base.CopyFrom(src);
            RectTransform r = src as RectTransform;
            if (r != null)
            {
                m_anchorMin = r.m_anchorMin;
                m_anchorMax = r.m_anchorMax;
                m_pivot = r.m_pivot;
                m_sizeDelta = r.m_sizeDelta;
            }
        }

        // The parent's rect in the parent's local space; a root lies in a screen-sized canvas.
        private Rect ParentRect()
        {
            RectTransform p = m_parent as RectTransform;
            if (p != null)
            {
                return p.rect;
            }
            float w = Screen.width;
            float h = Screen.height;
            return new Rect(-w / 2f, -h / 2f, w, h);
        }

        // Where anchoredPosition (0,0) lies in the parent's local space.
        private Vector2 AnchorReference()
        {
            Rect pr = ParentRect();
            Vector2 a = m_anchorMin + Vector2.Scale(m_anchorMax - m_anchorMin, m_pivot);
            return pr.position + Vector2.Scale(pr.size, a);
        }

        internal override Vector3 GetLocalPosition()
        {
            Vector2 r = AnchorReference();
            return new Vector3(r.x + m_localPosition.x, r.y + m_localPosition.y, m_localPosition.z);
        }

        internal override void SetLocalPosition(Vector3 value)
        {
            Vector2 r = AnchorReference();
            m_localPosition = new Vector3(value.x - r.x, value.y - r.y, value.z);
        }

        public Vector2 anchoredPosition
        {
            get { return new Vector2(m_localPosition.x, m_localPosition.y); }
            set { m_localPosition = new Vector3(value.x, value.y, m_localPosition.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        public Vector2 anchorMin
        {
            get { return m_anchorMin; }
            set { m_anchorMin = value; }
        }

        public Vector2 anchorMax
        {
            get { return m_anchorMax; }
            set { m_anchorMax = value; }
        }

        public Vector2 pivot
        {
            get { return m_pivot; }
            set { m_pivot = value; }
        }

        public Vector2 sizeDelta
        {
            get { return m_sizeDelta; }
            set { m_sizeDelta = value; }
        }

        public Rect rect
        {
            get
            {
                Vector2 size = m_sizeDelta + Vector2.Scale(m_anchorMax - m_anchorMin, ParentRect().size);
                return new Rect(-m_pivot.x * size.x, -m_pivot.y * size.y, size.x, size.y);
            }
        }

        public Vector2 offsetMin
        {
            get
            {
                return anchoredPosition - Vector2.Scale(m_sizeDelta, m_pivot);
            }
            set
            {
                Vector2 offset = value - offsetMin;
                m_sizeDelta -= offset;
                anchoredPosition += Vector2.Scale(offset, Vector2.one - m_pivot);
            }
        }

        public Vector2 offsetMax
        {
            get
            {
                return anchoredPosition + Vector2.Scale(m_sizeDelta, Vector2.one - m_pivot);
            }
            set
            {
                Vector2 offset = value - offsetMax;
                m_sizeDelta += offset;
                anchoredPosition += Vector2.Scale(offset, m_pivot);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            int i = (int)axis;
            Vector2 sd = m_sizeDelta;
            // For a root, ParentRect gives the screen's size here, whereas Unity's own
            // SetSizeWithCurrentAnchors treats a parent that is not a RectTransform as size zero;
            // so on a root with anchorMax.x - anchorMin.x = 1, a wanted width of 300 on an
            // 800-wide screen stores sizeDelta.x = -500 here, where Unity stores 300.
            sd[i] = size - ParentRect().size[i] * (m_anchorMax[i] - m_anchorMin[i]);
            m_sizeDelta = sd;
        }
    }
}
