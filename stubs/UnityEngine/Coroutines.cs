// Stand-in for Unity's yield instructions (Coroutine, WaitForSeconds, AsyncOperation ...), resumed by EngineLoop.
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Yield instructions that EngineLoop reads off a coroutine to decide when to resume it;
    /// Coroutine itself only carries the loop's bookkeeping.
    /// </summary>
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

    public class AsyncOperation : YieldInstruction
    {
        private Action<AsyncOperation> m_completed;

        public bool isDone { get; private set; }

        /// <summary>
        /// Only 0 or 1 here, unlike Unity, which reports intermediate load progress.
        /// </summary>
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
