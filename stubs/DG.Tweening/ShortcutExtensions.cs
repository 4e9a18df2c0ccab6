// Stand-in for DOTween's shortcuts (DG.Tweening): Transform moves, scale and shakes, DOKill/DOComplete,
// and the UI and Sprite module shortcuts (RectTransform anchors and size, Graphic and SpriteRenderer colours).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // ---- by target ----

        public static int DOKill(this Component target, bool complete = false)
        {
            return TweenManager.ForTarget(target, true, complete);
        }

        public static int DOComplete(this Component target)
        {
            return TweenManager.ForTarget(target, false, true);
        }

        // ---- Transform ----

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, duration, () => target.position, v => target.position = v, endValue, snapping);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, duration, () => target.position, v => target.position = v, 1, endValue, snapping);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, duration, () => target.localPosition, v => target.localPosition = v, endValue, snapping);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, duration, () => target.localPosition, v => target.localPosition = v, 0, endValue, snapping);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, duration, () => target.localPosition, v => target.localPosition = v, 1, endValue, snapping);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, duration, () => target.localScale, v => target.localScale = v, endValue, false);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        // Shakes: the local position (or rotation) runs through vibrato random offsets a second within
        // strength (shrinking to nothing with fadeOut) and ends back at the start. randomness is not used.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            return DOShakePosition(target, duration, new Vector3(strength, strength, 0f), vibrato, randomness, snapping, fadeOut);
        }

        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            return Make(target, duration, () =>
            {
                Vector3 from = target.localPosition;
                Vector3[] points = ShakePoints(duration, strength, vibrato, fadeOut);
                return p => target.localPosition = Snap(from + ShakeAt(points, p), snapping);
            });
        }

        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            return Make(target, duration, () =>
            {
                Quaternion from = target.localRotation;
                Vector3[] points = ShakePoints(duration, strength, vibrato, fadeOut);
                return p => target.localRotation = from * Quaternion.Euler(ShakeAt(points, p));
            });
        }

        // ---- helpers ----

        internal static Tweener Make(Component target, float duration, Func<Action<float>> begin)
        {
            return new Tweener(target, true, duration, begin);
        }

        internal static Tweener Vector(Component target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 endValue, bool snapping)
        {
            return Make(target, duration, () =>
            {
                Vector3 from = get();
                return p => set(Snap(Vector3.LerpUnclamped(from, endValue, p), snapping));
            });
        }

        // One axis (0 = x, 1 = y) of a vector; the other axes keep their current values.
        internal static Tweener Axis(Component target, float duration, Func<Vector3> get, Action<Vector3> set, int axis, float endValue, bool snapping)
        {
            return Make(target, duration, () =>
            {
                float from = get()[axis];
                return p =>
                {
                    Vector3 v = get();
                    float x = from + (endValue - from) * p;
                    v[axis] = snapping ? (float)Math.Round(x) : x;
                    set(v);
                };
            });
        }

        internal static Tweener ColorTo(Component target, float duration, Func<Color> get, Action<Color> set, Color endValue)
        {
            return Make(target, duration, () =>
            {
                Color from = get();
                return p => set(Color.LerpUnclamped(from, endValue, p));
            });
        }

        private static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v;
        }

        // Offsets at even steps of the progress; the first and the last are zero.
        private static Vector3[] ShakePoints(float duration, Vector3 strength, int vibrato, bool fadeOut)
        {
            int steps = Math.Max(2, (int)Math.Round(vibrato * duration));
            Vector3[] points = new Vector3[steps + 1];
            // Offsets come from TweenManager.s_random, which is seeded with a fixed number and
            // reseeded each epoch, so shakes repeat the same offsets from run to run. DOTween
            // instead draws them from UnityEngine.Random.
            System.Random r = TweenManager.s_random;
            for (int i = 1; i < steps; i++)
            {
                float amp = fadeOut ? 1f - (float)i / steps : 1f;
                Vector3 dir = new Vector3((float)(r.NextDouble() * 2 - 1), (float)(r.NextDouble() * 2 - 1), (float)(r.NextDouble() * 2 - 1));
                points[i] = Vector3.Scale(strength, dir) * amp;
            }
            return points;
        }

        private static Vector3 ShakeAt(Vector3[] points, float p)
        {
            int steps = points.Length - 1;
            float x = Mathf.Clamp01(p) * steps;
            int i = Math.Min((int)x, steps - 1);
            return Vector3.LerpUnclamped(points[i], points[i + 1], x - i);
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return ShortcutExtensions.Axis(target, duration, () => target.anchoredPosition3D, v => target.anchoredPosition3D = v, 0, endValue, snapping);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return ShortcutExtensions.Axis(target, duration, () => target.anchoredPosition3D, v => target.anchoredPosition3D = v, 1, endValue, snapping);
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return ShortcutExtensions.Vector(target, duration, () => target.sizeDelta, v => target.sizeDelta = v, endValue, snapping);
        }

        // Image, Text and the app's own graphics.
        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return ShortcutExtensions.ColorTo(target, duration, () => target.color, c => target.color = c, endValue);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return ShortcutExtensions.Make(target, duration, () =>
            {
                float from = target.color.a;
                return p =>
                {
                    Color c = target.color;
                    c.a = from + (endValue - from) * p;
                    target.color = c;
                };
            });
        }
    }

    public static class DOTweenModuleSprite
    {
        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return ShortcutExtensions.ColorTo(target, duration, () => target.color, c => target.color = c, endValue);
        }
    }
}
