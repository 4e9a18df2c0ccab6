// Stand-in for DOTween (DG.Tweening): DOTween.To and the Tween control and settings extensions
// (Kill, Complete, SetEase, SetDelay, SetLoops, SetAutoKill, OnComplete).
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public static class DOTween
    {
        // A tween with no target: calls setter with the value from startValue to endValue.
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return new Tweener(null, false, duration, () => p => setter(startValue + (endValue - startValue) * p));
        }
    }

    public static class TweenExtensions
    {
        // Stops the tween; with complete it first jumps to the end and fires onComplete.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.m_killed)
            {
                return;
            }
            if (complete)
            {
                t.Finish();
            }
            t.m_killed = true;
        }

        // Jumps to the end and fires onComplete (once); killed after unless SetAutoKill(false).
        public static void Complete(this Tween t)
        {
            if (t != null)
            {
                t.Finish();
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetAutoKill<T>(this T t) where T : Tween
        {
            return SetAutoKill(t, true);
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            if (t != null)
            {
                t.m_autoKill = autoKillOnCompletion;
            }
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null)
            {
                t.m_ease = ease;
            }
            return t;
        }

        // Only before the tween has started.
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && !t.m_started)
            {
                t.m_delay = delay;
            }
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            return SetLoops(t, loops, LoopType.Restart);
        }

        // loops: how many times the tween plays; -1 (any negative) loops forever, 0 counts as 1.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t != null && !t.m_started)
            {
                t.m_loops = loops < 0 ? -1 : (loops == 0 ? 1 : loops);
                t.m_loopType = loopType;
            }
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onComplete = action;
            }
            return t;
        }
    }
}
