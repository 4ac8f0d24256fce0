// Stand-in for DOTween (DG.Tweening): the DOTween class, its enums and the runner; tweens run on the engine's clocks, nothing is drawn.
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public enum Ease { Linear, OutQuad, InBack, OutBack, OutExpo }
    public enum LoopType { Restart, Yoyo }
    public enum PathType { CatmullRom }
    public enum PathMode { Full3D }
    public enum LogBehaviour { ErrorsOnly }

    public delegate void TweenCallback();

    public static class DOTween
    {
        // Ease given to new tweeners (DOTween's own default is OutQuad; the game sets Linear).
        public static Ease defaultEaseType = Ease.OutQuad;

        static readonly List<Tween> s_Active = new List<Tween>();
        static DOTweenComponent s_Runner;

        // Makes the runner; the settings (recycling, safe mode, log level) change nothing here.
        public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour)
        {
            EnsureRunner();
        }

        public static Sequence Sequence()
        {
            var s = new Sequence();
            Add(s);
            return s;
        }

        internal static void Add(Tween t)
        {
            EnsureRunner();
            s_Active.Add(t);
        }

        internal static void Remove(Tween t) { s_Active.Remove(t); }

        // Kills every top-level tween on target; returns how many.
        internal static int KillTarget(Object target, bool complete)
        {
            int n = 0;
            foreach (var t in s_Active.ToArray())
                if (!t.killed && t is Tweener tw && ReferenceEquals(tw.target, target)) { t.Kill(complete); n++; }
            return n;
        }

        static void EnsureRunner()
        {
            if (s_Runner != null) return;
            var go = new GameObject("[DOTween]");
            Object.DontDestroyOnLoad(go);
            s_Runner = go.AddComponent<DOTweenComponent>();
        }

        // One frame: advances every live, playing tween by the scaled frame time.
        internal static void Step(float dt)
        {
            foreach (var t in s_Active.ToArray())
            {
                if (t.killed) continue;
                if (t.TargetGone()) { t.Kill(false); continue; }
                if (!t.playing) continue;
                try
                {
                    t.Goto(t.position + dt);
                    if (t.loops >= 0 && t.position >= t.FullDuration()) t.Kill(false);
                }
                catch (System.Exception e)
                {
                    // Safe mode: a tween whose setter or callback throws is logged and killed; the others run on.
                    Debug.LogException(e);
                    t.Kill(false);
                }
            }
            s_Active.RemoveAll(t => t.killed);
        }
    }
}

namespace DG.Tweening.Core
{
    // The hidden "[DOTween]" object's behaviour: the engine calls Update every frame.
    public class DOTweenComponent : MonoBehaviour
    {
        void Update() { DOTween.Step(Time.deltaTime); }
    }
}
