// Stand-in for Unity's immediate-mode GUILayout: headless, there is no GUI to draw or click, so a button is never pressed.
namespace UnityEngine
{
    public sealed class GUILayoutOption
    {
        internal readonly string m_Kind;
        internal readonly float m_Value;

        internal GUILayoutOption(string kind, float value)
        {
            m_Kind = kind;
            m_Value = value;
        }
    }

    public static class GUILayout
    {
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
        public static GUILayoutOption Width(float width) { return new GUILayoutOption("Width", width); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption("Height", height); }
    }
}
