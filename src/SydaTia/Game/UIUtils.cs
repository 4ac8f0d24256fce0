/*
 * Static helper that shows a message by opening the floating message panel and playing the text on
 * it at the origin.
 */
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class UIUtils
    {
        public static void ShowFloatingMsg(string content)
        {
            TMonoSingleton<UIMgr>.S.OpenPanel(EngineUI.FloatMessagePanel);
            var panel = TMonoSingleton<UIMgr>.S.FindPanel(EngineUI.FloatMessagePanel) as FloatMessagePanel;
            panel.PlayFloatMessage(content, Vector3.zero, Vector3.zero);
        }

        public static void ShowPopMsg(string content, Vector3 startPos)
        {
        }
    }
}
