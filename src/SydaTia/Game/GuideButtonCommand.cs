/*
 * A guide step that gives the HUD's guide button a GamingPanel method to run (e.g. OpenRoomPanel,
 * OpenBusinessPanel), points at the button and finishes when the player taps it.
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class GuideButtonCommand : AbstractGuideCommand
    {
        private string m_MethodName;
        /// <summary>Path of the guide button under the GamingPanel.</summary>
        private string m_ButtonPath = "m_GuideBtn";
        private Button m_GuideBtn;

        /// <summary>Parameters: the GamingPanel method the button runs, then optionally the button's path in the panel.</summary>
        public override void SetParam(object[] pv)
        {
            if (pv.Length == 0)
            {
                Log.w("GuideButtonCommand Init With Invalid Param.");
                return;
            }
            m_MethodName = (string)pv[0];
            if (pv.Length > 1 && !string.IsNullOrEmpty((string)pv[1]))
            {
                m_ButtonPath = (string)pv[1];
            }
        }

        protected override void OnStart()
        {
            GamingPanel panel = TMonoSingleton<UIMgr>.S.FindPanel(UIID.GamingPanel) as GamingPanel;
            if (panel == null)
            {
                Log.w("GuideButtonCommand: GamingPanel is not open.");
                FinishStep();
                return;
            }
            if (!string.IsNullOrEmpty(m_MethodName))
            {
                panel.ChangeGuideBtnMethod(m_MethodName);
            }
            Transform buttonTrans = panel.transform.Find(m_ButtonPath);
            m_GuideBtn = buttonTrans != null ? buttonTrans.GetComponent<Button>() : null;
            if (m_GuideBtn == null)
            {
                Log.w("GuideButtonCommand: no guide button " + m_ButtonPath);
                FinishStep();
                return;
            }
            m_GuideBtn.onClick.AddListener(OnGuideBtnClick);
            TSingleton<UIShowControl>.S.OpenMyGuidePanel(buttonTrans as RectTransform);
        }

        protected override void OnFinish(bool forceClean)
        {
            if (m_GuideBtn != null)
            {
                m_GuideBtn.onClick.RemoveListener(OnGuideBtnClick);
                m_GuideBtn = null;
            }
            TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.MyGuidePanel);
        }

        private void OnGuideBtnClick()
        {
            FinishStep();
        }
    }
}
