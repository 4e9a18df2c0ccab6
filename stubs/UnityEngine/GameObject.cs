// Stand-in for UnityEngine.GameObject: a named node with components and active flags; placeholders fill in what they lack.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized]
        internal readonly List<Component> m_components = new List<Component>();

        [NonSerialized]
        internal RectTransform m_transform;

        [NonSerialized]
        internal bool m_activeSelf = true;

        // Stand-in only: a blank stand-in for missing art. On a placeholder, Transform.Find creates
        // missing children and GetComponent adds missing concrete components, both blank.
        public bool isPlaceholder;

        /// <summary>
        /// Any int is kept in this stub; Unity logs an error for a layer outside 0 to 31.
        /// </summary>
        public int layer;

        private string m_tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            if (components != null)
            {
                foreach (Type t in components)
                {
                    AddComponent(t);
                }
            }
        }

        internal GameObject(string name, bool register)
        {
            m_name = name ?? "";
            // Every object gets a RectTransform in this stub, where Unity gives a plain Transform
            // unless a UI component needs a RectTransform.
            m_transform = new RectTransform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (register)
            {
                EngineLoop.RegisterGameObject(this);
            }
        }

        // The active scene object of that name, or at that path from a root ("Canvas/card"); null when none.
        public static GameObject Find(string name)
        {
            // A leading slash is stripped here, so Find("/Hand") also matches a non-root object
            // named Hand; in Unity a leading slash limits the search to root objects.
            string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (GameObject go in EngineLoop.AllGameObjects())
            {
                if (!go.m_destroyed && go.activeInHierarchy && go.name == parts[0] && (parts.Length == 1 || go.transform.parent == null))
                {
                    Transform found = parts.Length == 1 ? go.transform : go.transform.Find(parts[1]);
                    if (found != null && found.gameObject.activeInHierarchy)
                    {
                        return found.gameObject;
                    }
                }
            }
            return null;
        }

        internal static GameObject NewPlaceholder(string name, Transform parent)
        {
            GameObject go = new GameObject(name);
            go.isPlaceholder = true;
            if (parent != null)
            {
                go.layer = parent.gameObject.layer;
                go.transform.SetParent(parent, false);
            }
            return go;
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_transform; t != null; t = t.m_parent)
                {
                    if (!t.m_gameObject.m_activeSelf)
                    {
                        return false;
                    }
                }
                return !m_destroyed;
            }
        }

        public string tag
        {
            get { return m_tag; }
            // Any string is accepted as a tag in this stub, and CompareTag only compares strings;
            // Unity rejects a tag that is not defined in the project's tag list.
            set { m_tag = value ?? "Untagged"; }
        }

        public bool CompareTag(string tag)
        {
            return m_tag == tag;
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
            {
                return;
            }
            m_activeSelf = value;
            SyncActive();
        }

        // Brings the life cycle of every MonoBehaviour in this subtree in line with the active flags
        // (Awake, OnEnable, OnDisable; coroutines stop on inactive objects).
        internal void SyncActive()
        {
            if (m_destroyed)
            {
                return;
            }
            foreach (Component c in m_components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    mb.SyncState();
                }
            }
            foreach (Transform child in m_transform.m_children.ToArray())
            {
                child.m_gameObject.SyncActive();
            }
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            return AddComponent(componentType, false);
        }

        // wired: the component stands in for one a prefab holds, so its own reference fields (a
        // GameObject or component the prefab wires to it) are filled with blank placeholder children
        // named after the fields before it wakes.
        private Component AddComponent(Type componentType, bool wired)
        {
            if (componentType == null)
            {
                throw new ArgumentNullException(nameof(componentType));
            }
            if (!typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract || componentType.ContainsGenericParameters)
            {
                Debug.LogError("AddComponent asking for invalid type " + componentType.FullName);
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                return m_transform;
            }
            // RequireComponent attributes are not honoured here, so the components a type requires
            // are not added with it, as Unity would add them.
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_gameObject = this;
            m_components.Add(c);
            if (wired)
            {
                FillWiredFields(c);
            }
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                EngineLoop.RegisterBehaviour(mb);
                mb.SyncState();
            }
            return c;
        }

        internal Component FindComponent(Type type)
        {
            foreach (Component c in m_components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        internal T FindComponent<T>() where T : Component
        {
            return (T)FindComponent(typeof(T));
        }

        private static bool CanAutoAdd(Type t)
        {
            return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters
                && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour)
                && t != typeof(EventSystems.UIBehaviour);
        }

        public Component GetComponent(Type type)
        {
            Component c = FindComponent(type);
            if (c == null && isPlaceholder && !m_destroyed && CanAutoAdd(type))
            {
                c = AddComponent(type, true);
            }
            return c;
        }

        [ThreadStatic]
        private static bool s_wiring;

        // The public or [SerializeField] GameObject / component fields the app's own types declare;
        // components added for those fields are left unwired (a field may name its own type).
        private void FillWiredFields(Component c)
        {
            if (s_wiring)
            {
                return;
            }
            s_wiring = true;
            try
            {
                FillFields(c);
            }
            finally
            {
                s_wiring = false;
            }
        }

        private void FillFields(Component c)
        {
            Assembly engine = typeof(Object).Assembly;
            for (Type t = c.GetType(); t != null && t.Assembly != engine; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)
                        || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(c) != null)
                    {
                        continue;
                    }
                    if (f.FieldType == typeof(GameObject))
                    {
                        f.SetValue(c, NewPlaceholder(f.Name, transform));
                    }
                    else if (CanAutoAdd(f.FieldType))
                    {
                        f.SetValue(c, NewPlaceholder(f.Name, transform).GetComponent(f.FieldType));
                    }
                }
            }
        }

        public T GetComponent<T>()
        {
            Component c = GetComponent(typeof(T));
            return c is T ? (T)(object)c : default(T);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in m_components)
            {
                if (c is T)
                {
                    list.Add((T)(object)c);
                }
            }
            return list.ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            var list = new List<Component>();
            foreach (Component c in m_components)
            {
                if (type.IsInstanceOfType(c))
                {
                    list.Add(c);
                }
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list, true);
            return list.Count > 0 ? list[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list, false);
            return list.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> list, bool firstOnly)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.m_components)
            {
                if (c is T)
                {
                    list.Add((T)(object)c);
                    if (firstOnly)
                    {
                        return;
                    }
                }
            }
            foreach (Transform child in go.m_transform.m_children)
            {
                Collect(child.m_gameObject, includeInactive, list, firstOnly);
                if (firstOnly && list.Count > 0)
                {
                    return;
                }
            }
        }

        public T GetComponentInParent<T>()
        {
            // Inactive objects are searched too in this stub; Unity's default call skips
            // components on inactive objects.
            for (Transform t = m_transform; t != null; t = t.m_parent)
            {
                foreach (Component c in t.m_gameObject.m_components)
                {
                    if (c is T)
                    {
                        return (T)(object)c;
                    }
                }
            }
            return default(T);
        }

        // ---- destroy and clone ----

        internal void DestroyTree()
        {
            var all = new List<GameObject>();
            CollectTree(this, all);
            foreach (GameObject go in all)
            {
                foreach (Component c in go.m_components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null)
                    {
                        mb.RunDestroyCallbacks();
                    }
                }
            }
            Transform p = m_transform.m_parent;
            if (p != null)
            {
                p.m_children.Remove(m_transform);
                m_transform.m_parent = null;
            }
            foreach (GameObject go in all)
            {
                foreach (Component c in go.m_components)
                {
                    c.m_destroyed = true;
                }
                go.m_destroyed = true;
                EngineLoop.UnregisterGameObject(go);
            }
        }

        internal static void CollectTree(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.m_transform.m_children)
            {
                CollectTree(child.m_gameObject, all);
            }
        }

        internal static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject root = BuildClone(src, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            return root;
        }

        private static GameObject BuildClone(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.m_name, false);
            go.m_activeSelf = src.m_activeSelf;
            go.layer = src.layer;
            go.m_tag = src.m_tag;
            go.isPlaceholder = src.isPlaceholder;
            go.m_transform.CopyFrom(src.m_transform);
            map[src] = go;
            map[src.m_transform] = go.m_transform;
            foreach (Component c in src.m_components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.m_gameObject = go;
                go.m_components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in src.m_transform.m_children)
            {
                GameObject cg = BuildClone(child.m_gameObject, map);
                cg.m_transform.m_parent = go.m_transform;
                go.m_transform.m_children.Add(cg.m_transform);
            }
            return go;
        }

        internal void RegisterTree()
        {
            var all = new List<GameObject>();
            CollectTree(this, all);
            foreach (GameObject go in all)
            {
                EngineLoop.RegisterGameObject(go);
                foreach (Component c in go.m_components)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null)
                    {
                        EngineLoop.RegisterBehaviour(mb);
                    }
                }
            }
        }
    }
}
