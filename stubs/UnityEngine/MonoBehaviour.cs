// Stand-in for UnityEngine.MonoBehaviour: the life-cycle messages (found by name), coroutines and Invoke on the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized]
        internal bool m_awoken;

        [NonSerialized]
        internal bool m_on;

        [NonSerialized]
        internal bool m_started;

        [NonSerialized]
        internal bool m_registered;

        [NonSerialized]
        private Messages m_messages;

        internal Messages messages
        {
            get
            {
                if (m_messages == null)
                {
                    m_messages = Messages.For(GetType());
                }
                return m_messages;
            }
        }

        // Runs Awake, OnEnable or OnDisable as the GameObject's active state and the enabled flag
        // require; coroutines stop while the GameObject is inactive.
        internal void SyncState()
        {
            if (m_destroyed || m_gameObject == null)
            {
                return;
            }
            if (!m_awoken && m_gameObject.activeInHierarchy)
            {
                m_awoken = true;
                CallMessage(messages.awake);
                if (m_destroyed)
                {
                    return;
                }
            }
            bool active = m_gameObject.activeInHierarchy;
            bool want = active && enabled;
            if (want && !m_on)
            {
                m_on = true;
                CallMessage(messages.onEnable);
            }
            else if (!want && m_on)
            {
                m_on = false;
                CallMessage(messages.onDisable);
            }
            if (!active)
            {
                EngineLoop.StopCoroutines(this, null);
            }
        }

        internal void RunDestroyCallbacks()
        {
            if (m_on)
            {
                m_on = false;
                CallMessage(messages.onDisable);
            }
            if (m_awoken)
            {
                m_awoken = false;
                CallMessage(messages.onDestroy);
            }
            EngineLoop.StopCoroutines(this, null);
            EngineLoop.CancelInvokes(this, null);
        }

        internal object CallMessage(MethodInfo m)
        {
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e, this);
                return null;
            }
        }

        internal void RunStart()
        {
            m_started = true;
            IEnumerator routine = CallMessage(messages.start) as IEnumerator;
            if (routine != null && !m_destroyed)
            {
                StartCoroutine(routine);
            }
        }

        // ---- coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutineNamed(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.FindMethod(GetType(), methodName, value == null ? -1 : 1);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
            IEnumerator routine = (IEnumerator)m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            return StartCoroutineNamed(routine, methodName);
        }

        private Coroutine StartCoroutineNamed(IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (m_destroyed || m_gameObject == null || !m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return EngineLoop.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            EngineLoop.StopCoroutines(this, c => ReferenceEquals(c.m_routine, routine));
        }

        public void StopCoroutine(Coroutine routine)
        {
            EngineLoop.StopCoroutines(this, c => ReferenceEquals(c, routine));
        }

        public void StopCoroutine(string methodName)
        {
            EngineLoop.StopCoroutines(this, c => c.m_methodName == methodName);
        }

        public void StopAllCoroutines()
        {
            EngineLoop.StopCoroutines(this, null);
        }

        // ---- Invoke ----

        public void Invoke(string methodName, float time)
        {
            EngineLoop.AddInvoke(this, methodName, time, 0f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineLoop.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            EngineLoop.CancelInvokes(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            EngineLoop.CancelInvokes(this, methodName);
        }

        public bool IsInvoking()
        {
            return EngineLoop.IsInvoking(this, null);
        }

        public bool IsInvoking(string methodName)
        {
            return EngineLoop.IsInvoking(this, methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    // The life-cycle methods a MonoBehaviour subclass declares (any visibility), found once per type.
    internal sealed class Messages
    {
        private static readonly Dictionary<Type, Messages> s_cache = new Dictionary<Type, Messages>();

        internal MethodInfo awake;
        internal MethodInfo onEnable;
        internal MethodInfo start;
        internal MethodInfo update;
        internal MethodInfo lateUpdate;
        internal MethodInfo onDisable;
        internal MethodInfo onDestroy;

        internal static Messages For(Type type)
        {
            lock (s_cache)
            {
                Messages m;
                if (!s_cache.TryGetValue(type, out m))
                {
                    m = new Messages();
                    m.awake = FindMethod(type, "Awake", 0);
                    m.onEnable = FindMethod(type, "OnEnable", 0);
                    m.start = FindMethod(type, "Start", 0);
                    m.update = FindMethod(type, "Update", 0);
                    m.lateUpdate = FindMethod(type, "LateUpdate", 0);
                    m.onDisable = FindMethod(type, "OnDisable", 0);
                    m.onDestroy = FindMethod(type, "OnDestroy", 0);
                    s_cache[type] = m;
                }
                return m;
            }
        }

        // paramCount -1 accepts a method with no parameter or with one.
        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    int n = m.GetParameters().Length;
                    if (n == paramCount || (paramCount == -1 && n <= 1))
                    {
                        return m;
                    }
                }
            }
            return null;
        }
    }
}
