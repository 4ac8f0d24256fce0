/*
 * Runs a guide step that shows localized tip text in the guide tips panel and waits for the
 * player. SetParam reads the text key and an optional panel offset. OnStart clears other panels,
 * opens the tips panel and turns off camera control. The panel's callback finishes the step, and
 * OnFinish closes the panel and turns the camera back on.
 */
using DG.Tweening;
using Qarth;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class GuideTipsCommand : AbstractGuideCommand
    {
        private string m_TipsKey;
        private Vector3 m_Offset;

        public override void SetParam(object[] pv)
        {
            if (pv.Length == 0)
            {
                Log.w("PlayAudioCommand Init With Invalid Param.");
                return;
            }
            m_TipsKey = (string)pv[0];
            if (pv.Length > 1)
            {
                // The offset is optional; without it the panel opens with Vector3.zero.
                m_Offset = Helper.String2Vector3((string)pv[1]);
            }
        }

        protected override void OnStart()
        {
            TSingleton<UIShowControl>.S.CloseAllPanel();
            TSingleton<UIShowControl>.S.OpenGuideTipsPanel(GetGuideText(m_TipsKey), CallBackMethod, m_Offset);
            TSingleton<CameraController>.S.ActiveCamera(false);
        }

        protected override void OnFinish(bool forceClean)
        {
            TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.MyGuideTipsPanel);
            TSingleton<CameraController>.S.ActiveCamera(true);
        }

        private string[] GetGuideText(string guideKey)
        {
            // Splits on ';' so one table entry can carry several lines, e.g. "Welcome;Tap the
            // desk" gives two strings.
            return TDLanguageTable.Get(guideKey).Split(new[] { ';' });
        }

        private void CallBackMethod()
        {
            FinishStep();
        }
    }
}
