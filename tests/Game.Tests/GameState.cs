// Test helper: the game's tables and save data in this process, loaded by the game's own TableModule and
// PlayerInfoMgr in a fresh save folder, with hotel 0 current; frames run through the engine stand-in.
using System;
using System.Threading;
using Qarth;
using SydaTia.Game;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public static class GameState
    {
        static bool s_Ready;

        public static void Ready()
        {
            if (s_Ready) return;
            s_Ready = true;
            Application.persistentDataPath = HostRun.NewSaveDir();
            AppConfig.S.InitAppConfig();
            var tables = GameMgr.S.AddCom<TableModule>();
            RunUntil(() => tables.isTableLoadFinish, 10f);
            new PlayerInfoMgr();
            TSingleton<GlobalVariableControl>.S.Init(0);
        }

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
