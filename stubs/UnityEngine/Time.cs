// Stand-in for Unity's Time: scaled and unscaled clocks advanced by EngineLoop in real time.
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// The clock starts when the class is first used, so realtimeSinceStartup counts from then
        /// rather than from the start of the program as in Unity.
        /// </summary>
        static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        static double s_LastReal;

        public static float timeScale = 1f;
        public static float maximumDeltaTime = 1f / 3f;
        public static float fixedDeltaTime = 0.02f;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedTime { get; internal set; }
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup { get { return (float)s_Clock.Elapsed.TotalSeconds; } }

        internal static void Advance()
        {
            double now = s_Clock.Elapsed.TotalSeconds;
            float real = (float)(now - s_LastReal);
            s_LastReal = now;
            if (real > maximumDeltaTime) real = maximumDeltaTime;
            unscaledDeltaTime = real;
            unscaledTime += real;
            deltaTime = real * timeScale;
            time += deltaTime;
            frameCount++;
        }
    }
}
