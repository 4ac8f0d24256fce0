/*
 * Settings panel with music and sound toggles bound to the audio manager's enable flags, a button
 * that opens the privacy page, and localized title and privacy labels. OnOpen attaches the
 * listeners and the money-refresh subscription, and OnClose removes them. While the panel is open
 * the camera is deactivated and the mask panel is shown.
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace SydaTia.Game
{
    public class SettingPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Toggle m_MusicToogle;
        [SerializeField]
        private Toggle m_SoundToogle;
        [SerializeField]
        private UIButton m_PolicyBtn;

        [SerializeField]
        private Text m_TitleText;
        [SerializeField]
        private Text m_PrivacyText;

        [SerializeField]
        private UIButton m_CLoseBtn;

        protected override void OnUIInit()
        {
            base.OnUIInit();
        }
        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            UpdateMyUI(0);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            m_CLoseBtn.onClick.AddListener(HideSelfWithAnim);
            m_PolicyBtn.onClick.AddListener(OnPolicyBtnCLick);
            // The listeners are attached before isOn is set from the stored flags. If a flag
            // differs from the toggle's current state, the handler runs, plays the click sound and
            // syncs the check graphic.
            m_SoundToogle.onValueChanged.AddListener(OnSoundValueChange);
            m_MusicToogle.onValueChanged.AddListener(OnMusicValueChange);
            m_MusicToogle.isOn = AudioMgr.S.isMusicEnable;
            m_SoundToogle.isOn = AudioMgr.S.isSoundEnable;

            // On a money refresh only the two localized labels are rewritten.
            TSingleton<EventSystem>.S.Register(EventID.OnMoneyRefresh, UpdateMyUI);
            TSingleton<CameraController>.S.ActiveCamera(false);
            OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
        }

        protected override void OnClose()
        {
            base.OnClose();
            m_CLoseBtn.onClick.RemoveAllListeners();
            m_PolicyBtn.onClick.RemoveAllListeners();
            m_SoundToogle.onValueChanged.RemoveAllListeners();
            m_MusicToogle.onValueChanged.RemoveAllListeners();
            TSingleton<EventSystem>.S.UnRegister(EventID.OnMoneyRefresh, UpdateMyUI);
            TSingleton<CameraController>.S.ActiveCamera(true);
            CloseDependPanel<EngineUI>(EngineUI.MaskPanel);
        }

        protected override void BeforDestroy()
        {
            base.BeforDestroy();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        void UpdateMyUI(int key, params object[] param)
        {
            m_TitleText.text = TDLanguageTable.Get("SETTING");
            m_PrivacyText.text = TDLanguageTable.Get("Privacy");
        }

        void OnPolicyBtnCLick()
        {
            // Opens the privacy page through the system's URL handler.
            Application.OpenURL("https://www.studio.example/privacy/en.html");
        }
        /// <summary>
        /// Writes the new state to the audio manager's music flag and shows or hides the toggle's
        /// check graphic to match.
        /// </summary>
        void OnMusicValueChange(bool value)
        {
            AudioMgr.S.PlaySound("ButtonDefault", false, null);
            if (value)
            {
                AudioMgr.S.isMusicEnable = true;
                m_MusicToogle.graphic.gameObject.SetActive(true);
            }
            else
            {
                AudioMgr.S.isMusicEnable = false;
                m_MusicToogle.graphic.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Mirrors OnMusicValueChange for the sound-effect flag.
        /// </summary>
        void OnSoundValueChange(bool value)
        {
            AudioMgr.S.PlaySound("ButtonDefault", false, null);
            if (value)
            {
                AudioMgr.S.isSoundEnable = true;
                m_SoundToogle.graphic.gameObject.SetActive(true);
            }
            else
            {
                AudioMgr.S.isSoundEnable = false;
                m_SoundToogle.graphic.gameObject.SetActive(false);
            }
        }
    }
}
