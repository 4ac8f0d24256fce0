/*
 * Full-map panel that rewires every active CityView child each time it opens. Closing a city opens
 * the progress bar panel and hides the map. Clicking another city or the unchoose button closes
 * every city's child panel. A refused unlock shows a tip for 1.5 seconds, and the camera is
 * deactivated while the panel is open.
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class WholePicPanel : AbstractAnimPanel
    {
        public CityView[] m_cityViews;
        public Button m_button;

        [SerializeField]
        private Button m_UnChooseBtn;

        [SerializeField]
        Transform m_MapTipsTrs;
        [SerializeField]
        Text m_MapTipsText;

        /// <summary>
        /// Handle of the pending tip-hide timer; -1 until the first tip is posted.
        /// </summary>
        int m_Timer = -1;

        protected override void OnUIInit()
        {
            base.OnUIInit();
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            UpDateState();
            m_MapTipsTrs.gameObject.SetActive(false);
        }
        protected override void OnOpen()
        {
            base.OnOpen();
            m_button.onClick.AddListener(HideSelfWithAnim);
            m_UnChooseBtn.onClick.AddListener(OnUnChooseBtnClick);
            TSingleton<CameraController>.S.ActiveCamera(false);
        }

        protected override void OnClose()
        {
            base.OnClose();
            m_button.onClick.RemoveAllListeners();
            m_UnChooseBtn.onClick.RemoveAllListeners();
            TSingleton<CameraController>.S.ActiveCamera(true);
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        protected override void OnPanelShowComplete()
        {
            base.OnPanelShowComplete();
        }

        void OnUnChooseBtnClick()
        {
            UpdateOtherPanel();
        }

        public void UpDateState()
        {
            // Collected again on every open, so views added since the last open get their
            // handlers. GetComponentsInChildren skips inactive children.
            m_cityViews = GetComponentsInChildren<CityView>();
            for (short i = 0; i < m_cityViews.Length; i++)
            {
                m_cityViews[i].InitUpdate();
                m_cityViews[i].m_closeHandler = OnClickClose;
                m_cityViews[i].m_clickOtherHandler = UpdateOtherPanel;
                m_cityViews[i].m_CantUnlockHandler = ShowMapTips;
            }
        }

        public void ShowMapTips(string Tips)
        {
            m_MapTipsTrs.gameObject.SetActive(true);
            m_MapTipsText.text = Tips;
            // Cancels the previous hide, so each new tip stays visible for a full 1.5 seconds.
            TMonoSingleton<Timer>.S.Cancel(m_Timer);
            m_Timer = TMonoSingleton<Timer>.S.Post2Scale((x) =>
            {
                m_MapTipsTrs.gameObject.SetActive(false);
            }, 1.5f);
        }

        public void UpdateOtherPanel()
        {
            for (short i = 0; i < m_cityViews.Length; i++)
            {
                m_cityViews[i].CloseChildPanel();
            }
        }
        public void OnClickClose()
        {
            // The progress bar panel is opened before this map starts hiding.
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.ProgressBarPanel);
            HideSelfWithAnim();
        }
    }
}
