// Stand-in for the Qarth framework's AbstractAnimPanel: a panel with a show and a hide "animation" that finish after
// a short scaled delay; the hide's completion runs OnPanelHideComplete and then the hidden panel is closed.
using UnityEngine;

namespace Qarth
{
    public abstract class AbstractAnimPanel : AbstractPanel
    {
        /// <summary>Length of the show and hide animations, in scaled seconds.</summary>
        public static float ANIM_TIME = 0.3f;

        int m_ShowTimer = -1;
        int m_HideTimer = -1;
        bool m_Hiding;

        protected virtual void OnPanelShowComplete() { }
        protected virtual void OnPanelHideComplete() { }

        /// <summary>Plays the hide animation; when it ends OnPanelHideComplete runs and the panel is closed.</summary>
        public void HideSelfWithAnim()
        {
            if (!isOpen || m_Hiding) return;
            m_Hiding = true;
            CancelTimers();
            m_HideTimer = TMonoSingleton<Timer>.S.Post2Scale(x =>
            {
                m_HideTimer = -1;
                if (this == null || !isOpen) return;
                Run(OnPanelHideComplete, "OnPanelHideComplete");
                if (this != null && isOpen) CloseSelfPanel();
            }, ANIM_TIME);
        }

        internal override void OnOpenedByMgr(bool first)
        {
            // an open (or a new open while hiding) plays the show animation
            m_Hiding = false;
            CancelTimers();
            m_ShowTimer = TMonoSingleton<Timer>.S.Post2Scale(x =>
            {
                m_ShowTimer = -1;
                if (this == null || !isOpen || m_Hiding) return;
                Run(OnPanelShowComplete, "OnPanelShowComplete");
            }, ANIM_TIME);
        }

        internal override void OnClosedByMgr()
        {
            CancelTimers();
            m_Hiding = false;
        }

        void CancelTimers()
        {
            if (m_ShowTimer >= 0) TMonoSingleton<Timer>.S.Cancel(m_ShowTimer);
            if (m_HideTimer >= 0) TMonoSingleton<Timer>.S.Cancel(m_HideTimer);
            m_ShowTimer = m_HideTimer = -1;
        }
    }
}
