/*
 * Panel whose button toggles the gaming panel's visibility; it looks that panel up on init, and
 * again on click if the reference is null.
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class CheatPanel : AbstractPanel
    {

        [SerializeField] private Button cheatBtn;

        private Transform m_GamingPanel;

        private bool IsHide;

        protected override void OnUIInit() 
        {
            base.OnUIInit();

            m_GamingPanel = (TMonoSingleton<UIMgr>.S.FindPanel<UIID>(UIID.GamingPanel) as GamingPanel).transform;
            cheatBtn.onClick.AddListener(OnHideBtnClick);
        }

        private void OnHideBtnClick()
        {
            if (m_GamingPanel == null)
            {
                m_GamingPanel = (TMonoSingleton<UIMgr>.S.FindPanel<UIID>(UIID.GamingPanel) as GamingPanel).transform;
            }
            if (IsHide)
            {
                m_GamingPanel.gameObject.SetActive(true);
            }
            else
            {
                m_GamingPanel.gameObject.SetActive(false);
            }

            // IsHide starts false, so the first click hides the gaming panel and the next click
            // shows it.
            IsHide = !IsHide;
        }
    }
}
