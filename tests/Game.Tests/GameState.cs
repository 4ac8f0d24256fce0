// Test helper: frames run in real time through the engine stand-in, for tests that run the game in this process.
using System;
using System.Threading;
using UnityEngine;

// Host runs of different test classes go side by side; the classes that run the game in this process share one
// collection (InGame.Collection), so only one of them runs at a time.
[assembly: Xunit.CollectionBehavior(MaxParallelThreads = 3)]

namespace Game.Tests
{
    public static class GameState
    {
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
