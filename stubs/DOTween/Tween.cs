// Stand-in for DOTween (DG.Tweening): Tween, Tweener and Sequence, timed on the engine's clocks with delays, loops, eases and callbacks.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float delay;
        internal int loops = 1;                 // -1 = forever
        internal LoopType loopType = LoopType.Restart;
        internal TweenCallback onComplete;
        internal double position;               // time since creation, delay included
        internal bool playing = true, killed, started, completed, nested;

        internal abstract float Duration();     // one loop, no delay
        internal virtual bool TargetGone() { return false; }
        internal virtual void Startup() { }
        // Shows loop `loop` at fraction p of the loop (already turned round on Yoyo's backward loops).
        internal abstract void Render(int loop, float p);

        internal double FullDuration() { return loops < 0 ? double.PositiveInfinity : delay + (double)Duration() * loops; }

        // Moves to time pos: starts the tween once its delay is over, renders it, fires OnComplete on reaching the end.
        internal void Goto(double pos)
        {
            double full = FullDuration();
            position = Math.Max(0, Math.Min(pos, full));
            if (position < delay && !started) return;
            if (!started) { started = true; Startup(); }
            double local = Math.Max(0, position - delay);
            double d = Duration();
            int loop; float p;
            if (position >= full) { loop = loops - 1; p = 1f; }
            else if (d <= 0) { loop = 0; p = 1f; }
            else
            {
                loop = (int)Math.Floor(local / d);
                p = (float)((local - loop * d) / d);
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) p = 1f - p;
            Render(loop, p);
            if (position >= full)
            {
                if (!completed) { completed = true; onComplete?.Invoke(); }
            }
            else completed = false;
        }

        internal void Kill(bool complete)
        {
            if (killed) return;
            if (complete && loops >= 0) Goto(FullDuration());
            killed = true;
        }
    }

    public class Tweener : Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal Ease ease = DOTween.defaultEaseType;
        internal bool option;                   // SetOptions(bool): closePath on paths, snapping on moves
        internal Action startup;                // reads the start value
        internal Action<float> apply;           // sets the target at eased fraction p

        internal Tweener(UnityEngine.Object target, float duration)
        {
            this.target = target;
            this.duration = Math.Max(0f, duration);
        }

        internal override float Duration() { return duration; }
        internal override bool TargetGone() { return !ReferenceEquals(target, null) && target == null; }
        internal override void Startup() { startup?.Invoke(); }
        internal override void Render(int loop, float p)
        {
            if (target == null) return;
            apply(p <= 0f ? 0f : p >= 1f ? 1f : Eases.Evaluate(ease, p));
        }
    }

    public class Sequence : Tween
    {
        internal readonly List<Tween> items = new List<Tween>();
        internal readonly List<float> starts = new List<float>();
        internal float duration;
        int lastLoop;
        float lastTime;

        internal override float Duration() { return duration; }

        internal override bool TargetGone()
        {
            foreach (var t in items) if (t.TargetGone()) return true;
            return false;
        }

        internal override void Render(int loop, float p)
        {
            float to = p * duration;
            if (loop != lastLoop && loopType == LoopType.Restart)
            {
                Sweep(lastTime, duration);   // finish the old loop
                Sweep(duration, 0f);         // rewind every item to its start
                lastTime = 0f;
            }
            Sweep(lastTime, to);
            lastLoop = loop;
            lastTime = to;
        }

        // Plays the items from sequence time `from` to `to`, in time order (reverse order going back).
        void Sweep(float from, float to)
        {
            if (to >= from)
            {
                for (int i = 0; i < items.Count; i++)
                    if (starts[i] <= to && !(items[i].started && items[i].completed)) items[i].Goto(to - starts[i]);
            }
            else
            {
                for (int i = items.Count - 1; i >= 0; i--)
                {
                    double at = Math.Max(0, to - starts[i]);
                    if (items[i].started && items[i].position > at) items[i].Goto(at);
                }
            }
        }
    }

    // The ease curves the game uses; p in 0..1.
    static class Eases
    {
        const float Back = 1.70158f;

        internal static float Evaluate(Ease ease, float p)
        {
            switch (ease)
            {
                case Ease.OutQuad: return -p * (p - 2f);
                case Ease.InBack: return p * p * ((Back + 1f) * p - Back);
                case Ease.OutBack: p -= 1f; return p * p * ((Back + 1f) * p + Back) + 1f;
                case Ease.OutExpo: return 1f - (float)Math.Pow(2, -10 * p);
                default: return p;
            }
        }
    }
}
