/*
 * Renders one row of a business upgrade list. Given a row index, it loads the matching
 * entertainment data from the current hotel. It then fills in the name, level, earnings, work
 * time, price and icon, and sets the button state and any warning. OnCellRenderRefresh supplies
 * the data, and UpdateMyUI builds the display by calling OnMoneyRefresh, which runs
 * ChangeBtnState, and then CheckDetails. While enabled, the row listens for money and
 * business-upgrade events and redraws through the same methods, and clicking its button spends
 * coins to unlock or level up the business.
 */
using System;
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class BusinessUpgradeItem : IUListItemView
    {
        [SerializeField] private Text m_BusinessName;
        [SerializeField] private Text m_LevelText;
        [SerializeField] private Text m_BtnMoneyText;
        [SerializeField] private Text m_LockText;
        [SerializeField] private Text m_ButtonNameText;
        [SerializeField] private Text m_MaxText;
        [SerializeField] private Text m_EarnText;
        [SerializeField] private Text m_UpEarnText;
        [SerializeField] private Text m_WorkTimeText;
        [SerializeField] private Text m_UpWorkTimeText;
        [SerializeField] private Text m_WarnText;

        [SerializeField] private Image m_ManagerImg;

        [SerializeField] private GameObject m_UnLockRoot;
        [SerializeField] private GameObject m_BtnNormalRoot;

        [SerializeField] private UIButton m_UpgradeBtn;

        private EntertainmentData m_EntertainmentData;

        private TDBusiness m_Business;

        /// <summary>
        /// Cost of the next unlock or upgrade. ChangeBtnState re-reads it before it is compared
        /// with coins or shown on the button.
        /// </summary>
        private BigInteger m_UpPrice;
        /// <summary>
        /// Earnings at the current level, always requested from GetEntertainmentEarnPrice with the
        /// same arguments.
        /// </summary>
        private BigInteger m_EarnPrice;
        /// <summary>
        /// Earnings at the next level; the row shows m_NextPrice minus m_EarnPrice as the gain.
        /// </summary>
        private BigInteger m_NextPrice;

        /// <summary>
        /// One-based business id derived from the row index, also used to build the icon sprite
        /// names.
        /// </summary>
        private int m_BusinessId = 1;

        //原始位置
        private Vector2 m_NameStartV2;

        /// <summary>
        /// Captured once in Awake so HaveWarn always places or offsets the labels from the same
        /// base and does not drift with repeated calls.
        /// </summary>
        private Vector2 m_LVStartV2;

        private Vector2 m_LockTextV2;

        /// <summary>
        /// Row indexes are zero-based, so index 0 maps to business id 1. An id that is not below
        /// the hotel's entertainment list count returns without touching any field or the UI, so
        /// whatever an earlier refresh showed stays.
        /// </summary>
        public void OnCellRenderRefresh(int index)
        {
            m_BusinessId = index + 1;

            if (m_BusinessId < TSingleton<GlobalVariableControl>
                    .S.m_CurrentHotel.AllEntertainmenDataList.Count)
            {
                m_EntertainmentData =
                    TSingleton<GlobalVariableControl>.S.m_CurrentHotel.GetEntertainmentDataById(m_BusinessId);
                m_UpPrice = m_EntertainmentData.GetMyUpPrice();
                m_EarnPrice =
                    TSingleton<GlobalVariableControl>.S.m_CurrentHotel.GetEntertainmentEarnPrice(
                        m_EntertainmentData.m_ID, 10, false, 1);
                m_NextPrice = TSingleton<GlobalVariableControl>
                    .S.m_CurrentHotel.GetEntertainmentNextEarnPrice(
                        m_EntertainmentData.m_ID, 10);
            }
            else
            {
                return;
            }

            UpdateMyUI(0);
        }

        /// <summary>
        /// Positions are read here before any HaveWarn call can move the labels.
        /// </summary>
        private void Awake()
        {
            m_NameStartV2 = m_BusinessName.rectTransform().localPosition;
            m_LVStartV2 = m_LevelText.rectTransform().localPosition;
            m_LockTextV2 = m_LockText.rectTransform().localPosition;
        }

        private void OnEnable()
        {
            // Handlers added here are removed in OnDisable, so re-enabling the row does not stack
            // duplicate handlers.
            m_UpgradeBtn.onClick.AddListener(OnUpgradeBtnClick);
            TSingleton<EventSystem>.S.Register(EventID.OnMoneyRefresh, OnMoneyRefresh);

            // A business upgrade redraws the whole row through UpdateMyUI, which needs
            // m_EntertainmentData to have been set by OnCellRenderRefresh.
            TSingleton<EventSystem>.S.Register(EventID.OnBusinessUpgrade, UpdateMyUI);
        }

        private void OnDisable()
        {
            // RemoveAllListeners clears every click handler on the button, not only the one added
            // in OnEnable.
            m_UpgradeBtn.onClick.RemoveAllListeners();
            TSingleton<EventSystem>.S.UnRegister(EventID.OnMoneyRefresh, OnMoneyRefresh); //取消监听
            TSingleton<EventSystem>.S.UnRegister(EventID.OnBusinessUpgrade, UpdateMyUI); //取消监听
        }


        /// <summary>
        /// Re-reads the table row and both earnings values, so the display follows the current
        /// level whether it is reached from a refresh or from an event.
        /// </summary>
        private void UpdateMyUI(int key, params object[] param)
        {
            m_Business = m_EntertainmentData.GetMyData();

            TSingleton<UIShowControl>.S.AutoTransLation(m_BusinessName, m_Business.businessName);


            m_EarnPrice = TSingleton<GlobalVariableControl>.S.m_CurrentHotel.GetEntertainmentEarnPrice(
                m_EntertainmentData.m_ID, 10, false, 1);
            m_NextPrice = TSingleton<GlobalVariableControl>.S.m_CurrentHotel.GetEntertainmentNextEarnPrice(
                m_EntertainmentData.m_ID, 10);
            m_EarnText.text = StringHelper.FormatBigMoney(m_EarnPrice);
            m_WorkTimeText.text = StringHelper.ChangeSecondToMin(m_Business.openduration);

            // Below max level, the gain and next work time come from the next level's data; for
            // example, earnings of 100 now and 150 next show a gain of 50.
            if (m_EntertainmentData.m_Level < m_EntertainmentData.m_MaxLevel)
            {
                m_UpEarnText.text = StringHelper.FormatBigMoney(m_NextPrice - m_EarnPrice);
                m_UpWorkTimeText.text =
                    StringHelper.ChangeSecondToMin(m_EntertainmentData.GetMyNextData().openduration);
            }
            else
            {
                m_UpEarnText.text = TDLanguageTable.Get("MAX");
                m_UpWorkTimeText.text = "MAX";
            }


            // The order matters: OnMoneyRefresh sets the button and the money warning first, and
            // CheckDetails can then replace the warning with the star requirement.
            OnMoneyRefresh(0);
            CheckDetails();
        }

        private void OnMoneyRefresh(int key, params object[] param)
        {
            // ChangeBtnState updates m_UpPrice, so it must run before the price text is formatted.
            ChangeBtnState();
            m_BtnMoneyText.text = StringHelper.FormatBigMoney(m_UpPrice);
        }

        /// <summary>
        /// With a warning, the labels sit at their captured positions; without one, the warning is
        /// hidden and each label moves 15 units lower in local space.
        /// </summary>
        private void HaveWarn(bool IsHaveWarn)
        {
            if (IsHaveWarn)
            {
                m_WarnText.gameObject.SetActive(true);
                m_BusinessName.rectTransform().localPosition = m_NameStartV2;
                m_LevelText.rectTransform().localPosition = m_LVStartV2;
                m_LockText.rectTransform().localPosition = m_LockTextV2;
            }
            else
            {
                m_WarnText.gameObject.SetActive(false);
                m_BusinessName.rectTransform().localPosition = new Vector2(m_NameStartV2.x, m_NameStartV2.y - 15);
                m_LevelText.rectTransform().localPosition = new Vector2(m_LVStartV2.x, m_LVStartV2.y - 15);
                m_LockText.rectTransform().localPosition = new Vector2(m_LockTextV2.x, m_LockTextV2.y - 15);
            }
        }

        /// <summary>
        /// Checks run in priority order. A star requirement above the hotel's star count greys the
        /// button without setting a warning here. Otherwise, too few coins greys it and shows the
        /// money warning. Otherwise, the button is enabled with the upgrade sprite, or the unlock
        /// sprite if the business is still locked.
        /// </summary>
        private void ChangeBtnState()
        {
            m_UpPrice = m_EntertainmentData.GetMyUpPrice();

            if (m_EntertainmentData.GetMyNeedStarNow() > TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_HotelStar)
            {
                m_UpgradeBtn.enabled = false;
                m_UpgradeBtn.image.sprite =
                    TMonoSingleton<GameplayMgr>.S.m_SpriteRes.FindSprite("CommonSpritesData", "BtnUpgradeGrey");
            }
            else if (m_UpPrice > DataClassHandler<GameData>.data.GetCoins(TSingleton<GlobalVariableControl>
                .S.m_CurrentHotel.m_ID))
            {
                m_UpgradeBtn.enabled = false;
                m_UpgradeBtn.image.sprite =
                    TMonoSingleton<GameplayMgr>.S.m_SpriteRes.FindSprite("CommonSpritesData", "BtnUpgradeGrey");
                HaveWarn(true);
                m_WarnText.text = TDLanguageTable.Get("You need more money");
            }
            else
            {
                m_UpgradeBtn.enabled = true;
                m_UpgradeBtn.image.sprite = TMonoSingleton<GameplayMgr>.S.m_SpriteRes.FindSprite("CommonSpritesData",
                    "BtnUpgrade");
                HaveWarn(false);
                if (!m_EntertainmentData.m_IsUnlock)
                    m_UpgradeBtn.image.sprite = TMonoSingleton<GameplayMgr>.S.m_SpriteRes.FindSprite(
                        "CommonSpritesData",
                        "BtnUnlock");
            }

            // Max level overrides every branch above and always leaves the button disabled and
            // grey.
            if (m_EntertainmentData.m_Level >= m_EntertainmentData.m_MaxLevel)
            {
                m_UpgradeBtn.enabled = false;
                m_UpgradeBtn.image.sprite =
                    TMonoSingleton<GameplayMgr>.S.m_SpriteRes.FindSprite("CommonSpritesData", "BtnUpgradeGrey");
            }
        }

        /// <summary>
        /// Both roots are reset first, so a row that was at max level on an earlier refresh shows
        /// its normal button again.
        /// </summary>
        private void CheckDetails()
        {
            m_BtnNormalRoot.gameObject.SetActive(true);
            m_MaxText.gameObject.SetActive(false);

            if (m_EntertainmentData.m_IsUnlock)
            {
                m_LockText.gameObject.SetActive(false);
                m_UnLockRoot.gameObject.SetActive(true);

                var level = m_EntertainmentData.m_Level.ToString();

                // At max level, the button area is swapped for the max label and the level reads
                // LV.MAX.
                if (m_EntertainmentData.m_Level >= m_EntertainmentData.m_MaxLevel)
                {
                    m_BtnNormalRoot.gameObject.SetActive(false);
                    m_MaxText.gameObject.SetActive(true);
                    level = "MAX";
                }

                m_LevelText.text = "LV." + level;

                TSingleton<UIShowControl>.S.AutoTransLation(m_ButtonNameText, "UPGRADE");

                if (m_EntertainmentData.GetMyNeedStarNow() > TSingleton<GlobalVariableControl>
                        .S.m_CurrentHotel.m_HotelStar)
                {
                    HaveWarn(true);
                    m_WarnText.text = string.Format(TDLanguageTable.Get("needstar"),
                        m_EntertainmentData.GetMyNeedStarNow());
                }

                // Sprite names join the hotel id and business id; hotel 2, business 3 gives atlas
                // BusinessIcon2SpritesData and sprite BusinessRoom23.
                m_ManagerImg.sprite = TMonoSingleton<GameplayMgr>.S.m_SpriteRes.FindSprite(
                    "BusinessIcon" + TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID + "SpritesData",
                    "BusinessRoom" + TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID + m_BusinessId);
                // Returning here skips the locked-state setup below.
                return;
            }

            m_LockText.gameObject.SetActive(true);
            // A locked row shows a description keyed by hotel id and business id in place of the
            // unlocked details.
            m_LockText.text = TDLanguageTable.Get("BusinessDescription" +
                                                  TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID +
                                                  m_EntertainmentData.m_ID);
            m_UnLockRoot.gameObject.SetActive(false);
            TSingleton<UIShowControl>.S.AutoTransLation(m_ButtonNameText, "UNLOCK");

            if (m_EntertainmentData.GetMyNeedStarNow() > TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_HotelStar)
            {
                HaveWarn(true);
                m_WarnText.text = string.Format(TDLanguageTable.Get("needupstar"),
                    m_EntertainmentData.GetMyNeedStarNow());
            }

            m_ManagerImg.sprite = TMonoSingleton<GameplayMgr>.S.m_SpriteRes.FindSprite(
                "BusinessIcon" + TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID + "SpritesData",
                "BusinessRoomLock" + TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID + m_BusinessId);
        }

        /// <summary>
        /// Coins are taken by adding the negative price, and with too few coins nothing happens.
        /// The row does not redraw here; any update arrives through the events it listens to.
        /// </summary>
        private void OnUpgradeBtnClick()
        {
            if (DataClassHandler<GameData>.data.GetCoins(TSingleton<GlobalVariableControl>.S.MoneyId) >= m_UpPrice)
            {
                DataClassHandler<GameData>.data.AddCoins(-m_UpPrice, TSingleton<GlobalVariableControl>.S.MoneyId);

                if (m_EntertainmentData.m_IsUnlock == false)
                {
                    m_EntertainmentData.UnlockMyself();
                }
                else
                {
                    m_EntertainmentData.AddLevel(1);
                }
            }
        }
    }
}
