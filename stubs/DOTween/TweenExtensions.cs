// Stand-in for DOTween (DG.Tweening): the control (Kill, Play, Pause) and settings (SetEase, SetLoops, SetDelay, OnComplete, SetOptions, Append) extensions; a null tween is ignored.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        // Stops the tween for good; with complete it first jumps to the end and fires OnComplete. A tween inside a sequence is left to its sequence.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.nested) return;
            t.Kill(complete);
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && !t.killed) t.playing = true;
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && !t.killed) t.playing = false;
            return t;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tweener
        {
            if (t != null) t.ease = ease;
            return t;
        }

        // loops -1 repeats forever; 0 means once, as 1 does.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            return SetLoops(t, loops, LoopType.Restart);
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t == null || t.nested || t.started) return t;
            t.loops = loops < 0 ? -1 : loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t == null || t.nested || t.started) return t;
            t.delay = System.Math.Max(0f, delay);
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }

        // On a path tween: closePath (the path returns to where it started). On a move: snapping to whole numbers.
        public static Tweener SetOptions(this Tweener t, bool closePathOrSnapping)
        {
            if (t != null && !t.started) t.option = closePathOrSnapping;
            return t;
        }

        // Adds t at the end of the sequence; the sequence then runs it (t's own infinite loops become one).
        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s == null || t == null || t.killed || t.nested || t == s || s.started) return s;
            t.nested = true;
            if (t.loops < 0) t.loops = 1;
            DOTween.Remove(t);
            s.items.Add(t);
            s.starts.Add(s.duration);
            s.duration += (float)t.FullDuration();
            return s;
        }
    }
}
