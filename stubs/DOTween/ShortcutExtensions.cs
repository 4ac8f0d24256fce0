// Stand-in for DOTween (DG.Tweening): the shortcut tweens on Transform and SpriteRenderer, setting the target's real property each frame.
using System;
using UnityEngine;
using DG.Tweening.Plugins;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Seeded with 1, so DOShakeScale produces the same offsets on every run in this stub,
        /// unlike DOTween, whose shakes differ from run to run.
        /// </summary>
        static readonly System.Random s_Random = new System.Random(1);

        // Kills every tween whose target is this component; returns how many.
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.KillTarget(target, complete);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, duration, () => target.position, v => target.position = v, endValue);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return Float(target, duration, () => target.position.y,
                y => { var p = target.position; target.position = new Vector3(p.x, y, p.z); }, endValue);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, duration, () => target.localPosition, v => target.localPosition = v, endValue);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return Float(target, duration, () => target.localPosition.x,
                x => { var p = target.localPosition; target.localPosition = new Vector3(x, p.y, p.z); }, endValue);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, duration, () => target.localScale, v => target.localScale = v, endValue);
        }

        // Moves localPosition by byValue, adding only its own change each frame, so other moves on the object combine with it.
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
        {
            var t = new Tweener(target, duration) { option = snapping };
            Vector3 applied = Vector3.zero;
            t.startup = () => applied = Vector3.zero;
            t.apply = p =>
            {
                Vector3 now = Lerp(Vector3.zero, byValue, p);
                if (t.option) now = new Vector3((float)Math.Round(now.x), (float)Math.Round(now.y), (float)Math.Round(now.z));
                target.localPosition = target.localPosition + (now - applied);
                applied = now;
            };
            DOTween.Add(t);
            return t;
        }

        // Moves localPosition along a path from where the object is through the waypoints (SetOptions(true) closes it back to the start).
        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
        {
            var t = new Tweener(target, duration);
            CatmullRomPath curve = null;
            Vector3[] points = (Vector3[])path.Clone();
            // pathType and pathMode are not read. The curve is always Catmull-Rom, whereas DOTween
            // builds the path type it is given.
            t.startup = () => curve = new CatmullRomPath(target.localPosition, points, t.option, resolution);
            t.apply = p => target.localPosition = curve.Evaluate(p);
            DOTween.Add(t);
            return t;
        }

        // Shakes localScale vibrato times a second by up to strength, fading out, and ends at the scale it started from.
        public static Tweener DOShakeScale(this Transform target, float duration, float strength, int vibrato, float randomness)
        {
            var t = new Tweener(target, duration);
            Vector3 start = Vector3.zero;
            Vector3[] keys = null;
            t.startup = () =>
            {
                start = target.localScale;
                // The frame count is vibrato × duration with a floor of 2. For example, vibrato 10
                // and duration 0.5 give 5 keyframes between the zero ends, each one flipping sign
                // and shrinking.
                int n = Math.Max(2, (int)(vibrato * duration));
                keys = new Vector3[n + 1];
                keys[0] = keys[n] = Vector3.zero;
                float spread = Math.Min(Math.Abs(randomness), 180f) / 180f;
                for (int i = 1; i < n; i++)
                {
                    float size = strength * (1f - (i - 1f) / (n - 1f)) * (i % 2 == 1 ? 1f : -1f);
                    keys[i] = new Vector3(size * Wobble(spread), size * Wobble(spread), size * Wobble(spread));
                }
            };
            t.apply = p =>
            {
                if (p == 1f) { target.localScale = start; return; }
                float x = Math.Max(0f, p) * (keys.Length - 1);
                int i = Math.Min((int)x, keys.Length - 2);
                target.localScale = start + Lerp(keys[i], keys[i + 1], x - i);
            };
            DOTween.Add(t);
            return t;
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            var t = new Tweener(target, duration);
            Color from = default;
            t.startup = () => from = target.color;
            t.apply = p => target.color = p == 1f ? endValue : new Color(
                from.r + (endValue.r - from.r) * p, from.g + (endValue.g - from.g) * p,
                from.b + (endValue.b - from.b) * p, from.a + (endValue.a - from.a) * p);
            DOTween.Add(t);
            return t;
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Float(target, duration, () => target.color.a,
                a => { var c = target.color; target.color = new Color(c.r, c.g, c.b, a); }, endValue);
        }

        static float Wobble(float spread) { return 1f - spread * (float)s_Random.NextDouble(); }

        static Vector3 Lerp(Vector3 a, Vector3 b, float p)
        {
            if (p == 1f) return b;
            return new Vector3(a.x + (b.x - a.x) * p, a.y + (b.y - a.y) * p, a.z + (b.z - a.z) * p);
        }

        static Tweener Vector(UnityEngine.Object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end)
        {
            var t = new Tweener(target, duration);
            Vector3 from = Vector3.zero;
            t.startup = () => from = get();
            t.apply = p => set(Lerp(from, end, p));
            DOTween.Add(t);
            return t;
        }

        static Tweener Float(UnityEngine.Object target, float duration, Func<float> get, Action<float> set, float end)
        {
            var t = new Tweener(target, duration);
            float from = 0f;
            t.startup = () => from = get();
            t.apply = p => set(p == 1f ? end : from + (end - from) * p);
            DOTween.Add(t);
            return t;
        }
    }
}
