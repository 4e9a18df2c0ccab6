// Stand-in for UnityEngine.Transform: a real named hierarchy with local/world position, rotation and scale; no rendering.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World,
        Self,
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized]
        internal Transform m_parent;

        [NonSerialized]
        internal readonly List<Transform> m_children = new List<Transform>();

        // For a RectTransform, x and y hold the anchoredPosition.
        [NonSerialized]
        internal Vector3 m_localPosition;

        [NonSerialized]
        internal Quaternion m_localRotation = Quaternion.identity;

        [NonSerialized]
        internal Vector3 m_localScale = Vector3.one;

        internal virtual Vector3 GetLocalPosition()
        {
            return m_localPosition;
        }

        internal virtual void SetLocalPosition(Vector3 value)
        {
            m_localPosition = value;
        }

        internal virtual void CopyFrom(Transform src)
        {
            m_localPosition = src.m_localPosition;
            m_localRotation = src.m_localRotation;
            m_localScale = src.m_localScale;
        }

        // ---- position, rotation, scale ----

        public Vector3 localPosition
        {
            get { return GetLocalPosition(); }
            set { SetLocalPosition(value); }
        }

        public Vector3 position
        {
            get { return m_parent == null ? GetLocalPosition() : m_parent.TransformPoint(GetLocalPosition()); }
            set { SetLocalPosition(m_parent == null ? value : m_parent.InverseTransformPoint(value)); }
        }

        public Quaternion localRotation
        {
            get { return m_localRotation; }
            set { m_localRotation = value; }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_localRotation.eulerAngles; }
            set { m_localRotation = Quaternion.Euler(value); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localScale
        {
            get { return m_localScale; }
            set { m_localScale = value; }
        }

        public Vector3 lossyScale
        {
            get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 inParent = GetLocalPosition() + m_localRotation * Vector3.Scale(m_localScale, p);
            return m_parent == null ? inParent : m_parent.TransformPoint(inParent);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = m_parent == null ? p : m_parent.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(m_localRotation) * (inParent - GetLocalPosition());
            return new Vector3(Div(v.x, m_localScale.x), Div(v.y, m_localScale.y), Div(v.z, m_localScale.z));
        }

        private static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        public void Rotate(Vector3 eulers)
        {
            m_localRotation = m_localRotation * Quaternion.Euler(eulers);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle));
        }

        public void Rotate(Vector3 axis, float angle)
        {
            m_localRotation = m_localRotation * Quaternion.AngleAxis(angle, axis);
        }

        // ---- hierarchy ----

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.m_parent != null)
                {
                    t = t.m_parent;
                }
                return t;
            }
        }

        public int childCount
        {
            get { return m_children.Count; }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_parent))
            {
                return;
            }
            if (p != null && p.IsChildOf(this))
            {
                Debug.LogError("Cannot make '" + name + "' a child of its own descendant '" + p.name + "'.");
                return;
            }
            Vector3 wp = position;
            Quaternion wr = rotation;
            Vector3 ws = lossyScale;
            Detach();
            if (p != null)
            {
                AttachTo(p);
            }
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                m_localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            if (m_gameObject != null)
            {
                m_gameObject.SyncActive();
            }
        }

        internal void AttachTo(Transform p)
        {
            m_parent = p;
            p.m_children.Add(this);
        }

        private void Detach()
        {
            if (m_parent != null)
            {
                m_parent.m_children.Remove(this);
                m_parent = null;
            }
        }

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.m_parent)
            {
                if (ReferenceEquals(t, p))
                {
                    return true;
                }
            }
            return false;
        }

        // On a placeholder GameObject, asking for a child beyond the last creates blank placeholder children
        // up to that index (named by their index), as Find creates a missing child.
        public Transform GetChild(int index)
        {
            if (index >= m_children.Count && index >= 0 && m_gameObject.isPlaceholder && !m_destroyed)
            {
                while (m_children.Count <= index)
                {
                    GameObject.NewPlaceholder(m_children.Count.ToString(), this);
                }
            }
            if (index < 0 || index >= m_children.Count)
            {
                throw new UnityException("Transform child out of bounds");
            }
            return m_children[index];
        }

        // Finds a descendant by a path of child names ("a/b/c"). On a placeholder GameObject each
        // missing child is created as a blank placeholder, so the path always resolves.
        public Transform Find(string n)
        {
            if (n == null)
            {
                throw new ArgumentNullException(nameof(n));
            }
            Transform cur = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0)
                {
                    continue;
                }
                Transform next = null;
                foreach (Transform c in cur.m_children)
                {
                    if (c.m_gameObject.m_name == part)
                    {
                        next = c;
                        break;
                    }
                }
                if (next == null)
                {
                    if (!cur.m_gameObject.isPlaceholder || cur.m_destroyed)
                    {
                        return null;
                    }
                    next = GameObject.NewPlaceholder(part, cur).transform;
                }
                cur = next;
            }
            return cur;
        }

        /// <summary>
        /// A transform without a parent always gives 0 here, and SetSiblingIndex below does nothing
        /// for it, whereas Unity orders root objects within their scene.
        /// </summary>
        public int GetSiblingIndex()
        {
            return m_parent == null ? 0 : m_parent.m_children.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            if (m_parent == null)
            {
                return;
            }
            List<Transform> list = m_parent.m_children;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public void DetachChildren()
        {
            foreach (Transform c in m_children.ToArray())
            {
                c.SetParent(null, true);
            }
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < m_children.Count; i++)
            {
                yield return m_children[i];
            }
        }
    }
}
