// Stand-in for DOTween (DG.Tweening): Tween, Tweener, Ease and LoopType; tweens are plain objects that
// EngineLoop advances once per frame (at frame end) by Time.deltaTime.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only these six curves exist in this stub. DOTween's Ease also has many others, such as
    /// InSine and OutElastic.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutQuad,
        InExpo,
        OutBack,
        InOutBack,
        OutBounce,
    }

    /// <summary>
    /// Only Restart and Yoyo exist in this stub. DOTween's LoopType also has Incremental.
    /// </summary>
    public enum LoopType
    {
        Restart,
        Yoyo,
    }

    public abstract class Tween
    {
        public TweenCallback onComplete;

        // The object the shortcut was called on (for DOKill/DOComplete); a shortcut tween whose
        // target is destroyed is killed silently. DOTween.To tweens have no target.
        internal Object m_target;
        internal bool m_hasTarget;
        internal float m_duration;
        internal float m_delay;
        internal Ease m_ease = Ease.OutQuad;
        internal int m_loops = 1;
        internal LoopType m_loopType = LoopType.Restart;
        internal bool m_autoKill = true;

        internal bool m_started;
        internal bool m_completed;
        internal bool m_killed;
        private float m_waited;
        private float m_elapsed;

        // Reads the start values (on the first tick after the delay).
        internal abstract void Begin();

        // Sets the target to the value at progress p (0 = start, 1 = end; eased, so it may overshoot).
        internal abstract void Apply(float p);

        internal bool TargetGone
        {
            get { return m_hasTarget && m_target == null; }
        }

        internal void Advance(float dt)
        {
            if (TargetGone)
            {
                m_killed = true;
                return;
            }
            if (!m_started)
            {
                m_waited += dt;
                if (m_waited < m_delay - 1e-5f)
                {
                    return;
                }
                dt = Math.Max(0f, m_waited - m_delay);
                m_started = true;
                Begin();
            }
            m_elapsed += dt;
            if (m_duration <= 0f || (m_loops >= 0 && m_elapsed >= m_duration * m_loops - 1e-5f))
            {
                Finish();
                return;
            }
            if (m_loops < 0 && m_elapsed >= 2f * m_duration)
            {
                // Endless: keep the clock small (an even number of loops keeps the yoyo direction).
                m_elapsed -= 2f * m_duration;
            }
            int loop = (int)(m_elapsed / m_duration);
            float t = (m_elapsed - loop * m_duration) / m_duration;
            Apply(Backward(loop) ? 1f - Eval(m_ease, t) : Eval(m_ease, t));
        }

        private bool Backward(int loop)
        {
            return m_loopType == LoopType.Yoyo && loop % 2 == 1;
        }

        // Jumps to the end of the last loop (the end value for endless loops), fires onComplete once
        // and is killed unless SetAutoKill(false).
        internal void Finish()
        {
            if (m_killed || m_completed)
            {
                return;
            }
            if (TargetGone)
            {
                m_killed = true;
                return;
            }
            if (!m_started)
            {
                m_started = true;
                Begin();
            }
            Apply(m_loops > 0 && Backward(m_loops - 1) ? 0f : 1f);
            m_completed = true;
            m_killed = m_autoKill;
            TweenCallback cb = onComplete;
            if (cb != null)
            {
                try
                {
                    cb();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        internal static float Eval(Ease ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InExpo:
                    return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
                case Ease.OutBack:
                    t -= 1f;
                    return 1f + t * t * ((s + 1f) * t + s);
                case Ease.InOutBack:
                    {
                        const float s2 = s * 1.525f;
                        float u = t * 2f;
                        if (u < 1f)
                        {
                            return 0.5f * u * u * ((s2 + 1f) * u - s2);
                        }
                        u -= 2f;
                        return 0.5f * (u * u * ((s2 + 1f) * u + s2) + 2f);
                    }
                case Ease.OutBounce:
                    if (t < 1f / 2.75f)
                    {
                        return 7.5625f * t * t;
                    }
                    if (t < 2f / 2.75f)
                    {
                        t -= 1.5f / 2.75f;
                        return 7.5625f * t * t + 0.75f;
                    }
                    if (t < 2.5f / 2.75f)
                    {
                        t -= 2.25f / 2.75f;
                        return 7.5625f * t * t + 0.9375f;
                    }
                    t -= 2.625f / 2.75f;
                    return 7.5625f * t * t + 0.984375f;
                default:
                    return t * (2f - t);
            }
        }
    }

    // A tween of one value: begin reads the start values and answers the setter for a progress.
    public class Tweener : Tween
    {
        private readonly Func<Action<float>> m_begin;
        private Action<float> m_apply;

        internal Tweener(Object target, bool hasTarget, float duration, Func<Action<float>> begin)
        {
            m_target = target;
            m_hasTarget = hasTarget;
            m_duration = duration;
            m_begin = begin;
            TweenManager.Add(this);
        }

        internal override void Begin()
        {
            m_apply = m_begin();
        }

        internal override void Apply(float p)
        {
            m_apply(p);
        }
    }

    // The live tweens, ticked from EngineLoop.onFrameEnd; EngineLoop.Boot drops them all.
    internal static class TweenManager
    {
        private static readonly List<Tween> s_tweens = new List<Tween>();
        private static bool s_hooked;
        private static int s_epoch = -1;
        internal static System.Random s_random = new System.Random(12345);

        internal static void Add(Tween t)
        {
            CheckEpoch();
            if (!s_hooked)
            {
                s_hooked = true;
                EngineLoop.onFrameEnd += Tick;
            }
            s_tweens.Add(t);
        }

        private static void CheckEpoch()
        {
            int e = EngineLoop.epoch;
            if (e == s_epoch)
            {
                return;
            }
            s_epoch = e;
            foreach (Tween t in s_tweens)
            {
                t.m_killed = true;
            }
            s_tweens.Clear();
            s_random = new System.Random(12345);
        }

        private static void Tick()
        {
            CheckEpoch();
            float dt = Time.deltaTime;
            foreach (Tween t in s_tweens.ToArray())
            {
                if (t.m_killed || t.m_completed)
                {
                    continue;
                }
                try
                {
                    t.Advance(dt);
                }
                catch (Exception e)
                {
                    t.m_killed = true;
                    Debug.LogException(e);
                }
            }
            s_tweens.RemoveAll(t => t.m_killed);
        }

        // Kills (or completes) the live tweens of a target; answers how many.
        internal static int ForTarget(Object target, bool kill, bool complete)
        {
            CheckEpoch();
            int n = 0;
            foreach (Tween t in s_tweens.ToArray())
            {
                if (t.m_killed || !t.m_hasTarget || !ReferenceEquals(t.m_target, target) || (!kill && t.m_completed))
                {
                    continue;
                }
                n++;
                if (complete)
                {
                    t.Finish();
                }
                if (kill)
                {
                    t.m_killed = true;
                }
            }
            s_tweens.RemoveAll(t => t.m_killed);
            return n;
        }
    }
}
