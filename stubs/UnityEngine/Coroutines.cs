// Stand-in for Unity's yield instructions (Coroutine, WaitForSeconds, WaitUntil, AsyncOperation ...), resumed by EngineLoop.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal string m_methodName;
        internal bool m_done;
        internal object m_wait;
        internal int m_readyFrame;
        internal double m_readyTime;

        internal Coroutine()
        {
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    // Waits s seconds of unscaled frame time, counted from when it is made.
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly double m_until;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
            m_until = Time.s_unscaledTime + time;
        }

        public float waitTime { get; set; }

        public override bool keepWaiting
        {
            get { return Time.s_unscaledTime < m_until - EngineLoop.TimeEpsilon; }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> m_predicate;

        public WaitUntil(Func<bool> predicate)
        {
            m_predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return !m_predicate(); }
        }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> m_predicate;

        public WaitWhile(Func<bool> predicate)
        {
            m_predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return m_predicate(); }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        private Action<AsyncOperation> m_completed;

        public bool isDone { get; private set; }

        public float progress
        {
            get { return isDone ? 1f : 0f; }
        }

        public int priority { get; set; }

        public bool allowSceneActivation { get; set; } = true;

        public event Action<AsyncOperation> completed
        {
            add
            {
                if (isDone)
                {
                    value?.Invoke(this);
                }
                else
                {
                    m_completed += value;
                }
            }
            remove
            {
                m_completed -= value;
            }
        }

        internal void SetDone()
        {
            if (isDone)
            {
                return;
            }
            isDone = true;
            Action<AsyncOperation> c = m_completed;
            m_completed = null;
            c?.Invoke(this);
        }
    }
}
