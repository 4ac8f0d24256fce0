// Stand-in for Unity's Application and Screen: the host sets the save folder; quitting asks the host to stop.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string s_PersistentDataPath = Path.GetFullPath("save");

        /// <summary>The save folder; the host sets it from its argument.</summary>
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(s_PersistentDataPath); return s_PersistentDataPath; }
            set { s_PersistentDataPath = Path.GetFullPath(value); }
        }
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>Set once something asks the application to quit; the host then stops.</summary>
        public static bool quitRequested { get; private set; }
        public static void Quit() { Debug.Log("Application.Quit"); quitRequested = true; }
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }
}
