/*
 * The guide's pointer. It shows a hand over the target a guide command hands it; the player's tap
 * goes through to the target's button, and the panel closes (sending the guide event ID when one
 * was given).
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class MyGuidePanel : AbstractAnimPanel
    {
        [SerializeField] private Transform m_Hand;
        [SerializeField] private Button m_ClickBtn;

        private RectTransform m_Target;
        private int m_GuideEventID = -1;

        /// <summary>Arguments: the target RectTransform, then optionally a GuideEventTrigger ID sent after the tap.</summary>
        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            m_Target = args.Length > 0 ? args[0] as RectTransform : null;
            m_GuideEventID = args.Length > 1 && args[1] is int ? (int)args[1] : -1;
            m_Hand.gameObject.SetActive(m_Target != null);
            if (m_Target != null)
            {
                m_Hand.position = m_Target.position;
            }
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            m_ClickBtn.onClick.AddListener(OnClick);
        }

        protected override void OnClose()
        {
            base.OnClose();
            m_ClickBtn.onClick.RemoveAllListeners();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        private void LateUpdate()
        {
            if (m_Target != null)
            {
                m_Hand.position = m_Target.position;
            }
        }

        /// <summary>The tap: the panel closes, then the target's button is pressed and the guide event sent.</summary>
        private void OnClick()
        {
            RectTransform target = m_Target;
            int guideEventID = m_GuideEventID;
            m_Target = null;
            m_GuideEventID = -1;
            CloseSelfPanel();
            if (target != null)
            {
                Button button = target.GetComponent<Button>();
                if (button != null && button.IsActive() && button.IsInteractable())
                {
                    button.onClick.Invoke();
                }
            }
            if (guideEventID >= 0)
            {
                TSingleton<EventSystem>.S.Send(EventID.GuideEventTrigger, guideEventID);
            }
        }
    }
}
