// Stand-in for Unity's Input: keys are pressed by the host (its `key` command) and held down for one frame; the frame
// after, the key is up (GetKeyUp).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        A = 97, Q = 113,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Next = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Last = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();

        /// <summary>Holds the key down during the next frame.</summary>
        public static void PressKey(KeyCode key) { s_Next.Add(key); }

        internal static void BeginFrame()
        {
            s_Up.Clear();
            s_Up.UnionWith(s_Last);
            s_Up.ExceptWith(s_Next);
            s_Down.Clear();
            s_Down.UnionWith(s_Next);
            s_Next.Clear();
        }
        internal static void EndFrame()
        {
            s_Last.Clear();
            s_Last.UnionWith(s_Down);
            s_Down.Clear();
        }

        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        public static bool GetKey(KeyCode key) { return s_Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
    }
}
