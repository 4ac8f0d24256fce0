// Test helper: frames run in real time through the engine stand-in, for tests that run the game in this process.
using System;
using System.Threading;
using UnityEngine;

// The test classes share one collection (GameState.OneAtATime) and run one at a time; only the pause test, whose
// host sits idle for five minutes, runs beside them.
[assembly: Xunit.CollectionBehavior(MaxParallelThreads = 2)]

namespace Game.Tests
{
    public static class GameState
    {
        public const string OneAtATime = "OneAtATime";

        /// <summary>The game's tables and save data in this process: the whole game booted once (InGame).</summary>
        public static void Ready() { InGame.Boot(); }

        /// <summary>Runs frames in real time until the condition holds or the time is out.</summary>
        public static bool RunUntil(Func<bool> condition, float seconds)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.UtcNow > end) return false;
                EngineLoop.Frame();
                Thread.Sleep(10);
            }
            return true;
        }

        public static void Run(float seconds) { RunUntil(() => false, seconds); }
    }
}
