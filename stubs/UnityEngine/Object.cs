// Stand-in for UnityEngine.Object: names, instance ids, Destroy/Instantiate and Unity's "destroyed == null" rule.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        private static int s_nextId;

        [NonSerialized]
        internal int m_instanceId;

        [NonSerialized]
        internal bool m_destroyed;

        [NonSerialized]
        internal bool m_destroyQueued;

        [NonSerialized]
        internal string m_name;

        public Object()
        {
            m_instanceId = Interlocked.Increment(ref s_nextId);
            m_name = "";
        }

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return m_name;
        }

        internal virtual void SetName(string value)
        {
            m_name = value ?? "";
        }

        public int GetInstanceID()
        {
            return m_instanceId;
        }

        public override int GetHashCode()
        {
            return m_instanceId;
        }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return !IsAlive(this);
            }
            Object o = other as Object;
            return !ReferenceEquals(o, null) && this == o;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        /// <summary>
        /// An object made with new counts as alive here until it is destroyed. In Unity, a
        /// component made with new has no native object behind it and already compares equal to
        /// null.
        /// </summary>
        internal static bool IsAlive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.m_destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xAlive = IsAlive(x);
            bool yAlive = IsAlive(y);
            if (!xAlive || !yAlive)
            {
                return !xAlive && !yAlive && (ReferenceEquals(x, null) || ReferenceEquals(y, null) || ReferenceEquals(x, y));
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return IsAlive(exists);
        }

        // ---- Destroy ----

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        // The object is destroyed at the end of the current frame, or at the end of the first frame
        // at least t seconds later.
        public static void Destroy(Object obj, float t)
        {
            if (!IsAlive(obj) || obj.m_destroyQueued)
            {
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            obj.m_destroyQueued = true;
            EngineLoop.QueueDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            DestroyImmediate(obj, false);
        }

        /// <summary>
        /// allowDestroyingAssets is ignored, and any live object other than a Transform is
        /// destroyed. Unity refuses to destroy an asset this way unless the flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (!IsAlive(obj))
            {
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            DestroyNow(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!IsAlive(obj))
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                go.DestroyTree();
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                c.DestroyComponent();
                return;
            }
            obj.m_destroyed = true;
        }

        /// <summary>
        /// Empty here, so the call has no effect. In Unity it keeps the object, or its root
        /// GameObject, alive when another scene is loaded.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        // ---- Find ----

        // The first live component of type T on an active GameObject, or null.
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in EngineLoop.AllGameObjects())
            {
                if (!IsAlive(go) || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.m_components)
                {
                    T t = c as T;
                    if (IsAlive(t))
                    {
                        return t;
                    }
                }
            }
            return null;
        }

        // ---- Instantiate ----

        public static Object Instantiate(Object original)
        {
            return CloneObject(original, null, false, true);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return CloneObject(original, parent, false, false);
        }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            return CloneObject(original, parent, instantiateInWorldSpace, false);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = CloneObject(original, null, false, false);
            PlaceClone(o, position, rotation);
            return o;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            Object o = CloneObject(original, parent, false, false);
            PlaceClone(o, position, rotation);
            return o;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)CloneObject(original, null, false, true);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)CloneObject(original, parent, false, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)CloneObject(original, parent, worldPositionStays, false);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation, parent);
        }

        private static void PlaceClone(Object o, Vector3 position, Quaternion rotation)
        {
            Transform t = o is GameObject g ? g.transform : (o as Component)?.transform;
            if (t != null)
            {
                t.position = position;
                t.rotation = rotation;
            }
        }

        private static Object CloneObject(Object original, Transform parent, bool worldPositionStays, bool keepWorldAtRoot)
        {
            if (!IsAlive(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject srcGo = original as GameObject;
            Component srcComp = original as Component;
            if (srcGo == null && srcComp != null)
            {
                srcGo = srcComp.gameObject;
            }
            if (srcGo == null)
            {
                // An object outside any GameObject, such as a ScriptableObject, is copied field by
                // field with MemberwiseClone, so its arrays, lists and other referenced objects
                // stay shared with the original. Unity builds the copy from the serialized data,
                // so the clone gets its own arrays and lists.
                Object copy = (Object)original.MemberwiseClone();
                copy.m_instanceId = Interlocked.Increment(ref s_nextId);
                copy.m_destroyQueued = false;
                copy.m_name = original.m_name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject clone = GameObject.CloneTree(srcGo, map);
            clone.m_name = srcGo.m_name + "(Clone)";
            Transform ct = clone.transform;
            Transform st = srcGo.transform;
            if (parent != null)
            {
                ct.AttachTo(parent);
                if (worldPositionStays)
                {
                    ct.position = st.position;
                    ct.rotation = st.rotation;
                }
            }
            else if (keepWorldAtRoot && st.parent != null)
            {
                ct.localPosition = st.position;
                ct.localRotation = st.rotation;
            }
            clone.RegisterTree();
            clone.SyncActive();
            if (srcComp != null)
            {
                return map[srcComp];
            }
            return clone;
        }

        // Copies the serialized state of src into dst: every field of the stand-in's own types, and
        // the public or [SerializeField] fields of the app's types; references into the cloned
        // hierarchy are redirected to the clones.
        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            Assembly engine = typeof(Object).Assembly;
            for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                bool own = t.Assembly == engine;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsLiteral)
                    {
                        continue;
                    }
                    if (!own && (f.IsInitOnly || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)))
                    {
                        continue;
                    }
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        continue;
                    }
                    object v = f.GetValue(src);
                    // A UnityEvent is not copied. The clone keeps the event it already has, or
                    // gets a new empty one, so persistent listeners set on the original do not
                    // carry over. Unity copies an event's persistent listeners to the clone.
                    if (v is Events.UnityEventBase)
                    {
                        if (f.GetValue(dst) == null)
                        {
                            f.SetValue(dst, Activator.CreateInstance(v.GetType(), true));
                        }
                        continue;
                    }
                    f.SetValue(dst, CopyValue(v, map));
                }
            }
        }

        private static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null)
            {
                return null;
            }
            Object o = v as Object;
            if (!ReferenceEquals(o, null))
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Array arr = v as Array;
            if (arr != null)
            {
                Array copy = (Array)arr.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    if (copy.Rank == 1)
                    {
                        copy.SetValue(CopyValue(copy.GetValue(i), map), i);
                    }
                }
                return copy;
            }
            Type vt = v.GetType();
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(vt);
                foreach (object item in (IList)v)
                {
                    list.Add(CopyValue(item, map));
                }
                return list;
            }
            // Any other reference, such as an instance of a [Serializable] class or a Dictionary,
            // is shared with the original. In Unity, a serializable class field gets its own copy
            // in the clone, and a field of a type Unity does not serialize is not copied at all.
            return v;
        }
    }

    public class UnityException : Exception
    {
        public UnityException()
        {
        }

        public UnityException(string message) : base(message)
        {
        }
    }

    // Asset base used by the editor stand-in (EditorWindow derives from it).
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            // Only the constructor runs here. Unity's CreateInstance also calls the new object's
            // Awake and OnEnable.
            return (ScriptableObject)Activator.CreateInstance(type, true);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
