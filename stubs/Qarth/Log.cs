// Stand-in for the Qarth framework's Log: info, warning and error lines on standard output.
using UnityEngine;

namespace Qarth
{
    public static class Log
    {
        public static void i(object msg) { Debug.Log(msg); }
        public static void i(string msg, params object[] args) { Debug.Log(args.Length == 0 ? msg : string.Format(msg, args)); }
        public static void w(object msg) { Debug.LogWarning(msg); }
        public static void w(string msg, params object[] args) { Debug.LogWarning(args.Length == 0 ? msg : string.Format(msg, args)); }
        public static void e(object msg) { Debug.LogError(msg); }
        public static void e(string msg, params object[] args) { Debug.LogError(args.Length == 0 ? msg : string.Format(msg, args)); }
    }
}
