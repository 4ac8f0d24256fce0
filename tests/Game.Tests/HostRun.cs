// Test helper: runs the built host in a save folder, feeds it the player's commands and hands back what it printed.
using System;
using System.Diagnostics;
using System.IO;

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
