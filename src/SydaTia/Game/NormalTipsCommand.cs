/*
 * A guide step that shows a localized tip in the guide tips panel over whatever is on screen
 * (panels stay open, the camera stays as it is) and finishes when the player has read it.
 */
using System;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class NormalTipsCommand : AbstractGuideCommand
    {
        private string m_TipsKey;
        private Vector3 m_Offset = Vector3.zero;

        /// <summary>Parameters: the language key of the tip (lines split by ';'), then an optional panel offset "x,y,z".</summary>
        public override void SetParam(object[] pv)
        {
            if (pv.Length == 0)
            {
                Log.w("NormalTipsCommand Init With Invalid Param.");
                return;
            }
            m_TipsKey = (string)pv[0];
            if (pv.Length > 1)
            {
                try
                {
                    m_Offset = Helper.String2Vector3((string)pv[1]);
                }
                catch (Exception e)
                {
                    Log.e(e);
                }
            }
        }

        protected override void OnStart()
        {
            string text = string.IsNullOrEmpty(m_TipsKey) ? string.Empty : TDLanguageTable.Get(m_TipsKey);
            TSingleton<UIShowControl>.S.OpenGuideTipsPanel(text.Split(new[] { ';' }), OnTipsRead, m_Offset);
        }

        protected override void OnFinish(bool forceClean)
        {
            TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.MyGuideTipsPanel);
        }

        private void OnTipsRead()
        {
            FinishStep();
        }
    }
}
