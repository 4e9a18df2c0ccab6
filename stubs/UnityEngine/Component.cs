// Stand-in for UnityEngine.Component and Behaviour: a part of a GameObject, found by type, with an enabled flag.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Components and Behaviours on a GameObject: name, tag, transform and lookups forward to the
    /// owning m_gameObject; DestroyComponent runs a MonoBehaviour's destroy callbacks, drops the
    /// component from its object's list and flags it destroyed, and Behaviour.enabled calls
    /// SyncState only when the flag really changes.
    /// </summary>
    public class Component : Object
    {
        [NonSerialized]
        internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject != null ? m_gameObject.transform : null; }
        }

        public string tag
        {
            get { return m_gameObject != null ? m_gameObject.tag : "Untagged"; }
            set { m_gameObject.tag = value; }
        }

        internal override string GetName()
        {
            return m_gameObject != null ? m_gameObject.m_name : m_name;
        }

        internal override void SetName(string value)
        {
            if (m_gameObject != null)
            {
                m_gameObject.name = value;
            }
            else
            {
                base.SetName(value);
            }
        }

        public bool CompareTag(string tag)
        {
            return m_gameObject != null && m_gameObject.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return m_gameObject.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return m_gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return m_gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return m_gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return m_gameObject.GetComponentInParent<T>();
        }

        internal void DestroyComponent()
        {
            MonoBehaviour mb = this as MonoBehaviour;
            if (mb != null)
            {
                mb.RunDestroyCallbacks();
            }
            if (m_gameObject != null)
            {
                m_gameObject.m_components.Remove(this);
            }
            m_destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        private bool m_enabled = true;

        public bool enabled
        {
            get
            {
                return m_enabled;
            }
            set
            {
                if (m_enabled == value)
                {
                    return;
                }
                m_enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null)
                {
                    mb.SyncState();
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_enabled && m_gameObject != null && !m_destroyed && m_gameObject.activeInHierarchy; }
        }
    }
}
