// Test helper: runs the built host in a save folder, feeds it the player's commands and hands back what it printed.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public sealed class HostRun
    {
        public string Output { get; private set; }
        public string SaveDir { get; private set; }

        /// <summary>A fresh temporary save folder.</summary>
        public static string NewSaveDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "hotel-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>A fresh save folder in which the tutorial is done: every guide marked finished.</summary>
        public static string NewSaveWithGuidesDone()
        {
            var dir = NewSaveDir();
            File.WriteAllLines(Path.Combine(dir, "PlayerPrefs.txt"), Enumerable.Range(1, 9).Select(i => "GuideFinish_" + i + "\t1"));
            return dir;
        }

        /// <summary>Asserts the texts appear in the log in this order.</summary>
        public static void InOrder(string log, params string[] texts)
        {
            int at = 0;
            foreach (var text in texts)
            {
                int next = log.IndexOf(text, at, StringComparison.Ordinal);
                Assert.True(next >= 0, "missing or out of order: " + text + "\n" + log);
                at = next + text.Length;
            }
        }

        /// <summary>The block of the n-th `show` (from 1).</summary>
        public static string Show(string log, int n)
        {
            var shows = Regex.Matches(log, "--- show ---(.*?)--- end ---", RegexOptions.Singleline);
            Assert.True(shows.Count >= n, "fewer than " + n + " shows\n" + log);
            return shows[n - 1].Groups[1].Value;
        }

        /// <summary>Starts the host, sends the commands one a line, waits for it to end (the end of input quits).</summary>
        public static HostRun Start(string commands, string saveDir = null, int timeoutSeconds = 120)
        {
            saveDir = saveDir ?? NewSaveDir();
            var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\" \"" + saveDir + "\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                WorkingDirectory = AppContext.BaseDirectory,
            };
            using (var process = Process.Start(info))
            {
                var stderr = process.StandardError.ReadToEndAsync();
                var stdout = process.StandardOutput.ReadToEndAsync();
                process.StandardInput.Write(commands.Replace("\r", "") + "\n");
                process.StandardInput.Close();
                if (!process.WaitForExit(timeoutSeconds * 1000))
                {
                    process.Kill(true);
                    throw new TimeoutException("host did not end within " + timeoutSeconds + " s:\n" + stdout.Result);
                }
                return new HostRun { Output = stdout.Result + stderr.Result, SaveDir = saveDir };
            }
        }
    }
}
