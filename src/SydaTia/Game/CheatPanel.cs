using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class CheatPanel : AbstractPanel
    {

        [SerializeField] private Button cheatBtn;

        private Transform GamingPanel;

        private bool IsHide;

        protected override void OnUIInit() 
        {
            base.OnUIInit();

            GamingPanel = (TMonoSingleton<UIMgr>.S.FindPanel<UIID>(UIID.GamingPanel) as GamingPanel).transform;
            cheatBtn.onClick.AddListener(OnHideBtnClick);
        }

        private void OnHideBtnClick()
        {
            if (GamingPanel == null)
            {
                GamingPanel = (TMonoSingleton<UIMgr>.S.FindPanel<UIID>(UIID.GamingPanel) as GamingPanel).transform;
            }
            if (IsHide)
            {
                GamingPanel.gameObject.SetActive(true);
            }
            else
            {
                GamingPanel.gameObject.SetActive(false);
            }

            IsHide = !IsHide;
        }
    }
}
