/*
 * Drives one row of a manager list. The row index picks a manager type, and the row shows that
 * manager's name, icon, description, level, bonus and price from the current hotel data.
 * OnCellRenderRefresh must run first, because it sets the hotel and manager type that every other
 * method reads. While the row is enabled, a money event re-checks whether the player can pay, and
 * a manager-rate event redraws the whole row. A click spends the shown price in the DiamondID
 * currency to hire a locked manager or level up a hired one.
 */
using UnityEngine;
using UnityEngine.UI;
using Qarth;
using DG.Tweening;

namespace SydaTia.Game
{
	public class ManagerUpgradeItem : IUListItemView  
	{
        [SerializeField] private Text m_ManagerName;
        [SerializeField] private Text m_LevelText;
        [SerializeField] private Text m_ADDEarnText;
        [SerializeField] private Text m_BtnMoneyText;
        [SerializeField] private Text m_PercentProfit;
        [SerializeField] private Text m_LockText;
        [SerializeField] private Text m_ButtonNameText;
        [SerializeField] private Text m_MaxText;
        [SerializeField] private Text m_EarnText;
        [SerializeField] private Text m_DescriptionText;

        [SerializeField] private Image m_ManagerImg;
        [SerializeField] private Image m_ProgressFillImg;

        [SerializeField] private GameObject m_UnLockRoot;
        [SerializeField] private GameObject m_BtnNormalRoot;

        [SerializeField] private UIButton m_UpgradeBtn;

        private ManagerType m_ManagerType;
        private HotelData m_HotelData;
        private BigInteger m_UpPrice;
        private float m_AddRate;

        /// <summary>
        /// Called for each visible row. The index is cast straight to ManagerType, so row order
        /// follows the enum's order. UpdateMyUI is passed key 0 because it also serves as an event
        /// handler.
        /// </summary>
        public void OnCellRenderRefresh(int index)
        {
            m_HotelData = TSingleton<GlobalVariableControl>.S.m_CurrentHotel;
            m_ManagerType = (ManagerType)index;
            m_UpPrice = m_HotelData.GetManagerUpPrice(m_ManagerType);
            UpdateMyUI(0);
        }
        void OnEnable()
        {
            m_UpgradeBtn.onClick.AddListener(OnUpgradeBtnClick);
            TSingleton<EventSystem>.S.Register(EventID.OnMoneyRefresh, OnMoneyRefresh);
            TSingleton<EventSystem>.S.Register(EventID.OnManagerRateRefresh, UpdateMyUI);
        }
        void OnDisable()
        {
            // RemoveAllListeners clears every onClick listener on the button, not only the one
            // added in OnEnable.
            m_UpgradeBtn.onClick.RemoveAllListeners();
            TSingleton<EventSystem>.S.UnRegister(EventID.OnMoneyRefresh, OnMoneyRefresh);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnManagerRateRefresh, UpdateMyUI);
        }
        /// <summary>
        /// Reads the price again before calling OnMoneyRefresh, so the button check and price text
        /// use the current level's price. Icon and description keys are one-based: ManagerType
        /// value 0 looks up ManagerIcon1 and Manager1.
        /// </summary>
        void UpdateMyUI(int key, params object[] param)
        {
            TSingleton<UIShowControl>.S.AutoTransLation(m_ManagerName, m_ManagerType.ToString());
            m_EarnText.text = TDLanguageTable.Get("REVENUE");
            m_UpPrice = m_HotelData.GetManagerUpPrice(m_ManagerType);
            m_ManagerImg.sprite = TMonoSingleton<GameplayMgr>.S.m_SpriteRes.FindSprite("ManagerPanelSpritesData", string.Format("ManagerIcon{0}", (int)m_ManagerType + 1));
            m_DescriptionText.text = TDLanguageTable.Get(string.Format("Manager{0}", (int)m_ManagerType + 1));
            OnMoneyRefresh(0);
            CheckDetails();
        }
        void OnMoneyRefresh(int key, params object[] param)
        {
            ChangeBtnState();
            m_BtnMoneyText.text = StringHelper.FormatBigMoney(m_UpPrice);
        }
        void ChangeBtnState()
        {
            // Resolved in order: too expensive greys out and disables the button; affordable shows
            // the upgrade sprite, or the hire sprite while the manager is locked; the max-level
            // check runs last and overrides either result.
            if (m_UpPrice > DataClassHandler<GameData>.data.GetCoins(TSingleton<GlobalVariableControl>.S.DiamondID))
            {
                m_UpgradeBtn.enabled = false;
                m_UpgradeBtn.image.sprite = TMonoSingleton<GameplayMgr>.S.m_SpriteRes.FindSprite("ManagerPanelSpritesData", "ManagerUpgradeBtnGrey");
            }
            else
            {
                m_UpgradeBtn.enabled = true;
                m_UpgradeBtn.image.sprite = TMonoSingleton<GameplayMgr>.S.m_SpriteRes.FindSprite("CommonSpritesData", "ManagerUpgradeBtn");
                if (!m_HotelData.IsManagerUnlock(m_ManagerType))
                {
                    m_UpgradeBtn.image.sprite = TMonoSingleton<GameplayMgr>.S.m_SpriteRes.FindSprite("ManagerPanelSpritesData", "ManagerUpgradeBtnHire");
                }
            }
            if (m_HotelData.GetManagerLevel(m_ManagerType) >= m_HotelData.ManagerMaxLevel)
            {
                m_UpgradeBtn.enabled = false;
                m_UpgradeBtn.image.sprite = TMonoSingleton<GameplayMgr>.S.m_SpriteRes.FindSprite("ManagerPanelSpritesData", "ManagerUpgradeBtnGrey");
            }
            
        }
        void CheckDetails()
        {
            m_BtnNormalRoot.gameObject.SetActive(true);
            m_MaxText.gameObject.SetActive(false);
            if (m_HotelData.IsManagerUnlock(m_ManagerType))
            {
                // Progress is level over the table's max level, so level 3 of 10 gives 0.3.
                m_ProgressFillImg.fillAmount = (float)m_HotelData.GetManagerLevel(m_ManagerType) / TDManagerTable.GetData(0).maxLevel;
                m_LockText.gameObject.SetActive(false);
                m_UnLockRoot.gameObject.SetActive(true);
                string levelStr= m_HotelData.GetManagerLevel(m_ManagerType).ToString();
                // At max level the price button is hidden, and both the max label and the level
                // text show the MAX string.
                if (m_HotelData.GetManagerLevel(m_ManagerType) >= m_HotelData.ManagerMaxLevel)
                {
                    m_BtnNormalRoot.gameObject.SetActive(false);
                    m_MaxText.gameObject.SetActive(true);
                    m_MaxText.text = TDLanguageTable.Get("MAX");
                    levelStr = TDLanguageTable.Get("MAX");
                }
                m_LevelText.text = string.Format("LV.{0}", levelStr);
                TSingleton<UIShowControl>.S.AutoTransLation(m_ButtonNameText, "UPGRADE");
                // Displays the rate minus 100, so a rate of 150 shows as +50.
                m_AddRate = m_HotelData.GetManagerRate(m_ManagerType) - 100;
                m_PercentProfit.text = string.Format("+{0}",m_AddRate);
            }
            else
            {
                // Locked managers hide the level and bonus section and start with an empty
                // progress bar.
                m_UnLockRoot.gameObject.SetActive(false);
                TSingleton<UIShowControl>.S.AutoTransLation(m_ButtonNameText, "HIRE");
                m_ProgressFillImg.fillAmount = 0;
            }
        }
        void OnUpgradeBtnClick()
        {
            // The price is copied to a local before the unlock or level-up call, so the amount
            // deducted is the one that was checked, whatever those calls do to m_UpPrice. Coins
            // are taken by adding the negated price.
            BigInteger price = m_UpPrice;
            if (DataClassHandler<GameData>.data.GetCoins(TSingleton<GlobalVariableControl>.S.DiamondID) >= price)
            {
                if (!m_HotelData.IsManagerUnlock(m_ManagerType))
                {
                    m_HotelData.UnlockManager(m_ManagerType);
                }
                else
                {
                    m_HotelData.AddManagerLevel(m_ManagerType);
                }
                DataClassHandler<GameData>.data.AddCoins(-price,TSingleton<GlobalVariableControl>.S.DiamondID);
            }
        }
	}
}
