/*
 * Shows one of two privacy notices, chosen by the serialized m_PrivacyType each time the panel
 * opens, and closes itself when OK is pressed.
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class PrivacyPanel : AbstractPanel
    {
        [SerializeField] Button m_BtnOk;
        [SerializeField] PrivacyType m_PrivacyType;

        [SerializeField] Text m_TxtGarveren;
        [SerializeField] Text m_TxtWebeye;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            // Registered once at UI init rather than on open, so reopening the panel doesn't stack
            // handlers.
            m_BtnOk.onClick.AddListener(CloseSelfPanel);
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            switch (m_PrivacyType)
            {
                case PrivacyType.Garveren:
                    m_TxtWebeye.gameObject.SetActive(false);
                    m_TxtGarveren.gameObject.SetActive(true);
                    break;
                case PrivacyType.WebEye:
                    m_TxtWebeye.gameObject.SetActive(true);
                    m_TxtGarveren.gameObject.SetActive(false);
                    break;
                // Any other type falls back to the Garveren text, the same as the Garveren case.
                default:
                    m_TxtWebeye.gameObject.SetActive(false);
                    m_TxtGarveren.gameObject.SetActive(true);
                    break;
            }
        }

        protected override void OnClose()
        {
            base.OnClose();
        }
    } 
}
