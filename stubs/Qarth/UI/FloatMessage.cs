// Stand-in for the Qarth framework's FloatMessage and FloatMessagePanel: a short message that floats over the screen
// for a moment (a Text on the FloatMessagePanel, which closes when its last message is gone) and is logged.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Qarth
{
    public class FloatMessage : TSingleton<FloatMessage>
    {
        public void ShowMsg(string msg)
        {
            Log.i("FloatMessage: {0}", msg);
            if (UIDataTable.Get(EngineUI.FloatMessagePanel) == null) return;
            var panel = TMonoSingleton<UIMgr>.S.OpenTopPanel(EngineUI.FloatMessagePanel) as FloatMessagePanel;
            if (panel != null) panel.PlayFloatMessage(msg, Vector3.zero, Vector3.zero);
        }
    }

    public class FloatMessagePanel : AbstractPanel
    {
        /// <summary>How long a message stays, in scaled seconds.</summary>
        public static float SHOW_TIME = 1.5f;

        readonly List<GameObject> m_Messages = new List<GameObject>();

        /// <summary>Shows a message that moves from startPos to endPos and goes after SHOW_TIME.</summary>
        public void PlayFloatMessage(string msg, Vector3 startPos, Vector3 endPos)
        {
            var go = new GameObject("FloatMessage");
            go.transform.SetParent(transform, false);
            go.transform.localPosition = startPos;
            go.AddComponent<Text>().text = msg;
            m_Messages.Add(go);
            TMonoSingleton<Timer>.S.Post2Scale(x =>
            {
                if (go != null)
                {
                    go.transform.localPosition = endPos;
                    Destroy(go);
                }
                m_Messages.Remove(go);
                if (this != null && isOpen && m_Messages.Count == 0) CloseSelfPanel();
            }, SHOW_TIME);
        }
    }
}
