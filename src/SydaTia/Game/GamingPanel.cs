/*
 * Runs the main in-game HUD panel. It shows money and diamond totals, earnings per minute, the
 * hotel name, icon and stars, the double-income countdown and tip badges on buttons, and it opens
 * other panels from its buttons. EventSystem handlers registered in OnEnable and removed in
 * OnDisable keep these values current, so the panel reacts to events only while enabled. A money
 * refresh that carries a payload counts the shown totals toward the stored ones over timer ticks.
 * A timer loop started in OnUIInit shows a shaking bonus button offering money or diamonds, hides
 * it after a second timer, and restarts the wait each time it hides.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using DG.Tweening;

using Qarth;

using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class GamingPanel : AbstractPanel
    {
        #region Inspector

        [SerializeField] private Text m_MoneyText;
        [SerializeField] private Text m_DiamondText;
        [SerializeField] private Text m_HotelNameText;
        /// <summary>
        /// Shows the current hotel's GetPerSecPrice() times 60, suffixed with "/Min".
        /// </summary>
        [SerializeField] private Text m_MoneyEarnText;
        [SerializeField] private Text m_DoubleTimeText;

        [SerializeField] private UIButton m_HotelStarUpBtn;
        [SerializeField] private UIButton m_ManagerBtn;
        [SerializeField] private UIButton m_TrophyBtn;
        [SerializeField] private UIButton m_PositionBtn;
        [SerializeField] private UIButton m_ShopBtn;
        [SerializeField] private UIButton m_DoubleBtn;
        [SerializeField] private UIButton m_SettingBtn;
        [SerializeField] private UIButton m_AddDiamondBtn;
        [SerializeField] private UIButton m_BonusBtn;

        [SerializeField] private Text m_BonusMoneyText;

        [SerializeField] private Image m_HotelIcon;
        [SerializeField] private Image m_BonusMoneyImg;
        [SerializeField] private Image m_BonusMoneyImgSmall;
        [SerializeField] private Image m_MoneyImage;
        [SerializeField] private Image m_DiamondImg;

        [SerializeField] private Image m_DoubleBGImg;
        [SerializeField] private Transform m_DoubleShinnyEffect;
        [SerializeField] private Image m_DoubleFillImg;
        [SerializeField] private Image m_DoubleFillRoot;

        /// <summary>
        /// Runs whichever method ChangeGuideBtnMethod last chose; it does nothing until one is set.
        /// </summary>
        [SerializeField] private Button m_GuideBtn;
        #endregion Inspector

        #region Anim Enum

        #endregion Anim Enum

        #region Event Enum

        #endregion Event Enum
        
        #region Member
        /// <summary>
        /// Handle of the timer that auto-hides a shown bonus. HideBonus cancels it, so clicking the
        /// bonus stops the NotWatch path.
        /// </summary>
        private int m_BonusActiveTimer = -1;
        /// <summary>
        /// Handle of the wait before the next ShowBonus. StartBonusLoop cancels it before posting
        /// again, so this loop keeps one pending wait.
        /// </summary>
        private int m_BonusWaitTimer = -1;

        /// <summary>
        /// Captured in OnPanelOpen. Shake snaps the bonus button back here before every run, so
        /// repeated shakes never drift.
        /// </summary>
        private Vector3 m_BonusStartPosition = Vector3.zero;

        /// <summary>
        /// Count-up timer handles. Each is cancelled before a new animation starts, so a fresh
        /// money event restarts from the value on screen.
        /// </summary>
        private int m_upMoneyTimer = -1;
        private int m_upDiamondTimer = -1;


        /// <summary>
        /// Star objects in display order. ShowStar enables the first N of them.
        /// </summary>
        [SerializeField]
        private List<GameObject> m_StarsObjectNow;
        private Sequence m_ShakeSequence;
        private Sequence m_DoubleShinnySequence;

        /// <summary>
        /// Reward type and amount chosen by CheckMoney. OnBonusClick passes both to the investment
        /// panel.
        /// </summary>
        private int m_moneytype;
        private BigInteger m_BonusMoney;
        /// <summary>
        /// Value currently shown for money. It is the start of the next count-up and is updated on
        /// every tick, so an interrupted animation resumes from what is on screen.
        /// </summary>
        private BigInteger m_MoneyLast;
        private BigInteger m_DiamondLast;

        /// <summary>
        /// Tip badges, taken from the first child of the matching button in OnUIInit.
        /// </summary>
        private GameObject m_HotelStarTip;
        private GameObject m_ManagerTip;
        private GameObject m_AchievementTips;
        private int m_achieveCount;

        #endregion Member

        #region Actions

        #endregion Actions

        #region MonoBehaviour

        protected override void OnUIInit()
        {
            base.OnUIInit();

            // The bonus button starts hidden; only ShowBonus turns it on.
            m_BonusBtn.gameObject.SetActive(false);

            m_HotelStarTip = m_HotelStarUpBtn.transform.GetChild(0).gameObject;
            m_ManagerTip = m_ManagerBtn.transform.GetChild(0).gameObject;
            m_AchievementTips = m_TrophyBtn.transform.GetChild(0).gameObject;

            // Seeds the count-up baselines so the first animated refresh starts from the stored
            // totals rather than from zero.
            m_MoneyLast = DataClassHandler<GameData>.data.GetCoins(TSingleton<GlobalVariableControl>.S.MoneyId);
            m_DiamondLast = DataClassHandler<GameData>.data.GetCoins(TSingleton<GlobalVariableControl>.S.DiamondID);

            StartBonusLoop();
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            // The position is taken on every open, before any shake runs from it.
            m_BonusStartPosition = m_BonusBtn.transform.position;
            // Key 0 with no payload takes the direct path, so both totals are written without
            // animation.
            UpdateMyUI(0);
            if (TSingleton<GlobalVariableControl>.S.CanManagerUpgrade())
            {
                m_ManagerTip.gameObject.SetActive(true);
            }
            else
            {
                m_ManagerTip.gameObject.SetActive(false);
            }
            // Star and achievement badges are pulled here as well as through their events, so an
            // open shows current state without waiting for an event.
            OnStarRateUpdate(0);
            OnAchievementRefresh(0);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Sends the guide trigger with payload 1 on every open.
            TSingleton<EventSystem>.S.Send(EventID.GuideEventTrigger, 1);
        }

        protected override void BeforDestroy()
        {
            base.BeforDestroy();
        }

        private void OnEnable()
        {
            // The add-diamond button shares the shop handler registered just below.
            m_HotelStarUpBtn.onClick.AddListener(OnHotelStarBtnClick);
            m_ManagerBtn.onClick.AddListener(OnManagerBtnClick);
            m_BonusBtn.onClick.AddListener(OnBonusClick);
            m_GuideBtn.onClick.AddListener(OnGuideBtnClick);
            m_ShopBtn.onClick.AddListener(OnShopBtnClick);
            m_TrophyBtn.onClick.AddListener(OnTrophyBtnClick);
            m_PositionBtn.onClick.AddListener(OnPositionBtnClick);
            m_DoubleBtn.onClick.AddListener(OnDoubleClick);
            m_SettingBtn.onClick.AddListener(OnSettingBtnClick);
            m_AddDiamondBtn.onClick.AddListener(OnShopBtnClick);

            TSingleton<EventSystem>.S.Register(EventID.OnMoneyRefresh, UpdateMyUI);
            // Both hotel events route to the same star refresh.
            TSingleton<EventSystem>.S.Register(EventID.OnHotelStarAdd, OnStarRateUpdate);
            TSingleton<EventSystem>.S.Register(EventID.OnHotelRefresh, OnStarRateUpdate);
            TSingleton<EventSystem>.S.Register(EventID.OnBoostTimeRefresh, OnDoubleTimeUpdate);
            TSingleton<EventSystem>.S.Register(EventID.OnAchievementRefresh, OnAchievementRefresh);
        }

        private void OnDisable()
        {
            // RemoveAllListeners drops every runtime listener on these buttons, including any
            // added outside this class.
            m_HotelStarUpBtn.onClick.RemoveAllListeners();
            m_ManagerBtn.onClick.RemoveAllListeners();
            m_BonusBtn.onClick.RemoveAllListeners();
            m_GuideBtn.onClick.RemoveAllListeners();
            m_ShopBtn.onClick.RemoveAllListeners();
            m_TrophyBtn.onClick.RemoveAllListeners();
            m_PositionBtn.onClick.RemoveAllListeners();
            m_DoubleBtn.onClick.RemoveAllListeners();
            m_SettingBtn.onClick.RemoveAllListeners();
            m_AddDiamondBtn.onClick.RemoveAllListeners();

            // UnRegister receives the same method groups given to Register, pairing each removal
            // with its registration.
            TSingleton<EventSystem>.S.UnRegister(EventID.OnMoneyRefresh, UpdateMyUI);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnHotelStarAdd, OnStarRateUpdate);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnHotelRefresh, OnStarRateUpdate);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnBoostTimeRefresh, OnDoubleTimeUpdate);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnAchievementRefresh, OnAchievementRefresh);
        }

        #endregion MonoBehaviour
        /// <summary>
        /// Handles OnMoneyRefresh. With no payload it writes both totals at once and resyncs the
        /// baselines; with a payload it animates both. It then refreshes the badges and the
        /// earnings and name labels.
        /// </summary>
        private void UpdateMyUI(int key, params object[] param)
        {
            if(param.Length == 0)
            {
                m_MoneyText.text = StringHelper.FormatBigMoney(DataClassHandler<GameData>.data.GetCoins(TSingleton<GlobalVariableControl>.S.MoneyId));
                m_DiamondText.text = StringHelper.FormatBigMoney(DataClassHandler<GameData>.data.GetCoins(TSingleton<GlobalVariableControl>.S.DiamondID));
                m_MoneyLast = DataClassHandler<GameData>.data.GetCoins(TSingleton<GlobalVariableControl>.S.MoneyId);
                m_DiamondLast = DataClassHandler<GameData>.data.GetCoins(TSingleton<GlobalVariableControl>.S.DiamondID);
            }
            else
            {
                // Both currencies animate whichever one changed. An unchanged currency has a step
                // of 0 and ends on its stored value.
                UpdateMoneyAnimate();
                UpdateDiamondAnimate();
            }
            // The star badge is re-checked on every money refresh, not only on hotel events.
            if (TSingleton<GlobalVariableControl>.S.CheckStarCanRate())
            {
                m_HotelStarTip.gameObject.SetActive(true);
            }
            else
            {
                m_HotelStarTip.gameObject.SetActive(false);
            }

            // param[0] must be a boxed int, otherwise the unboxing cast throws
            // InvalidCastException. Only diamond changes re-check the manager badge.
            if (param.Length > 0 && (int)param[0] == TSingleton<GlobalVariableControl>.S.DiamondID)
            {
                if (TSingleton<GlobalVariableControl>.S.CanManagerUpgrade())
                {
                    m_ManagerTip.gameObject.SetActive(true);
                }
                else
                {
                    m_ManagerTip.gameObject.SetActive(false);
                }
            }
            // Example: a per-second price of 10 gives 600, shown as FormatBigMoney(600) followed
            // by "/Min".
            m_MoneyEarnText.text = string.Format("{0}/Min", StringHelper.FormatBigMoney(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.GetPerSecPrice() * 60));
            // The hotel name key comes from TDHotelTable for the current hotel's ID and is
            // translated into the label.
            TSingleton<UIShowControl>.S.AutoTransLation(m_HotelNameText, TDHotelTable.GetData(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID).hotelName);
        }

        private void OnAchievementRefresh(int key, params object[] param)
        {
            if (TSingleton<GlobalVariableControl>.S.CanAchievementUpgrade())
            {
                m_AchievementTips.gameObject.SetActive(true);
            }
            else
            {
                m_AchievementTips.gameObject.SetActive(false);
            }
        }

        private void OnStarRateUpdate(int key, params object[] param)
        {
            ShowStar(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_HotelStar);
            m_HotelIcon.sprite = GameExtensions.FindSprite(TMonoSingleton<GameplayMgr>.S.m_SpriteRes, "HotelStarPanelSpritesData", string.Format("HotelStarIcon{0}", TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID));
            if (TSingleton<GlobalVariableControl>.S.CheckStarCanRate())
            {
                m_HotelStarTip.gameObject.SetActive(true);
            }
            else
            {
                m_HotelStarTip.gameObject.SetActive(false);
            }
        }


        /// <summary>
        /// Runs only on OnBoostTimeRefresh; nothing in OnPanelOpen calls it.
        /// </summary>
        private void OnDoubleTimeUpdate(int key, params object[] param)
        {
            if (TSingleton<GlobalVariableControl>.S.m_DoubleHotel.m_DoubleTime > 0)
            {
                m_DoubleShinnyEffect.gameObject.SetActive(true);
                m_DoubleFillRoot.gameObject.SetActive(true);
                m_DoubleTimeText.text = StringHelper.ChangeSecondToHourMinSec(TSingleton<GlobalVariableControl>.S.m_DoubleHotel.m_DoubleTime);
                // Example: 10800 remaining fills half the bar. fillAmount is clamped to 0–1, so
                // values above 21600 show full.
                m_DoubleFillImg.fillAmount = TSingleton<GlobalVariableControl>.S.m_DoubleHotel.m_DoubleTime / 21600f;
                m_DoubleBtn.image.sprite = FindSprite("DoubleImgOpen", false);
                return;
            }
            m_DoubleBtn.image.sprite = FindSprite("DoubleImgNormal", false);
            m_DoubleShinnyEffect.gameObject.SetActive(false);
            m_DoubleFillRoot.gameObject.SetActive(false);
        }

        private void OnHotelStarBtnClick()
        {
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.HotelStarPanel);
        }

        private void OnManagerBtnClick()
        {
            TSingleton<UIShowControl>.S.OpenManagerPanel();
        }

        /// <summary>
        /// Hides every star, then shows the first Count. Count above m_StarsObjectNow.Count throws
        /// ArgumentOutOfRangeException, and 0 or negative leaves all hidden.
        /// </summary>
        private void ShowStar(int Count)
        {
            for(int i = 0; i < m_StarsObjectNow.Count; i++)
            {
                m_StarsObjectNow[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < Count; i++)
            {
                m_StarsObjectNow[i].gameObject.SetActive(true);
            }
        }

        private void OnBonusClick()
        {
            // HideBonus runs first, which cancels the auto-hide timer (so no NotWatch event is
            // sent) and restarts the wait loop.
            HideBonus();
            TSingleton<UIShowControl>.S.OpenInvestmentPanel(m_moneytype, m_BonusMoney);
        }   

        private void OnShopBtnClick()
        {
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.ShopPanel);
        }
        #region π©∏®À˘”–
         
        /// <summary>
        /// Looks up a public, parameterless method of the runtime type by name. An unknown name
        /// stores null, and the guide button then does nothing.
        /// </summary>
        public void ChangeGuideBtnMethod(string MethodName)
        {
            m_GuideBtnMethod = GetType().GetMethod(MethodName, new System.Type[0]);
        }
        private MethodInfo m_GuideBtnMethod;
        private void OnTrophyBtnClick()
        {
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.AchievementPanel);
        }

        private void OnPositionBtnClick()
        {
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.WholePicPanel);
        }

        private void OnDoubleClick()
        {
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.BoostPanel);
        }

        private void OnSettingBtnClick()
        {
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.SettingPanel);
        }


        #endregion π©∏®À˘”–

        #region Bonus Logic

        private void StartBonusLoop()
        {
            TMonoSingleton<Timer>.S.Cancel(m_BonusWaitTimer);
            // The timer's argument is ignored. The wait length is read from m_BonusAppearTime each
            // time the loop restarts.
            m_BonusWaitTimer = TMonoSingleton<Timer>.S.Post2Scale((x) => { ShowBonus(); }, TSingleton<GlobalVariableControl>.S.m_BonusAppearTime);
        }

        /// <summary>
        /// HideBonus also restarts the wait, so this both clears any shown bonus and resets the
        /// countdown.
        /// </summary>
        public void StartBonusLoopOutside()
        {
            HideBonus();
        }

        /// <summary>
        /// Shows the bonus only if room 2 is unlocked and a rewarded ad is ready. Failing either
        /// check just posts another wait.
        /// </summary>
        private void ShowBonus()
        {
            if (!TSingleton<GlobalVariableControl>.S.m_CurrentHotel.GetRoomBaseDataById(2).m_IsUnlock)
            {
                StartBonusLoop();
                return;
            }

            if (!TSingleton<ADShowControl>.S.IsADRewardReady())
            {
                StartBonusLoop();
                return;
            }

            // The reward must be chosen before the amount text and currency styling below read it.
            CheckMoney();

            m_BonusBtn.gameObject.SetActive(true);
            Shake(m_BonusBtn.gameObject, m_BonusStartPosition);
            m_BonusMoneyText.text = StringHelper.FormatBigMoney(m_BonusMoney);

            // Label for the analytics event. CheckMoney always sets one of the two IDs, so exactly
            // one branch below restyles the button.
            string moneyType = "Money";
            if(m_moneytype == TSingleton<GlobalVariableControl>.S.MoneyId)
            {
                m_BonusMoneyText.color = GameExtensions.HexToColor("12B25D", false);
                m_BonusMoneyImg.sprite = FindSprite("BoostMoney", false);
                m_BonusMoneyImgSmall.sprite = FindSprite("MoneyIconSmall", false);
                moneyType = "Money";
            }
            if(m_moneytype == TSingleton<GlobalVariableControl>.S.DiamondID)
            {
                m_BonusMoneyText.color = GameExtensions.HexToColor("D141D3", false);
                m_BonusMoneyImg.sprite = FindSprite("BoostDiamond", false);
                m_BonusMoneyImgSmall.sprite = FindSprite("DiamondIconSmall", false);
                moneyType ="Diamond";
            }

            // If the bonus is not clicked, this timer adds 5 to the appear time, hides the bonus
            // (restarting the wait) and logs the type with NotWatch.
            m_BonusActiveTimer = TMonoSingleton<Timer>.S.Post2Scale((x) => { TSingleton<GlobalVariableControl>.S.AddBonusAppearTime(5); HideBonus();
                TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("InvestmentResult", $"{moneyType};NotWatch");
            }, 20);
        }

        /// <summary>
        /// The shared exit for click, timeout and StartBonusLoopOutside. Each path ends by posting
        /// a new wait.
        /// </summary>
        private void HideBonus()
        {
            TMonoSingleton<Timer>.S.Cancel(m_BonusActiveTimer);
            m_BonusBtn.gameObject.SetActive(false);
            m_ShakeSequence.Kill();
            StartBonusLoop();
        }

        #endregion Bonus Logic

        private void CheckMoney()
        {
            BigInteger bonus = new BigInteger(0);
            // Range results 0 through 4 give diamonds; any other result gives money.
            if (RandomHelper.Range(0, 20) < 5)//0,1,2,3,4
            {
                m_moneytype = TSingleton<GlobalVariableControl>.S.DiamondID;
            }
            else
            {
                m_moneytype = TSingleton<GlobalVariableControl>.S.MoneyId;
            }

            if (m_moneytype == TSingleton<GlobalVariableControl>.S.MoneyId)
            {
                // Example: per-second price 10 and m_Double 2 give 10 × 300 × 2 = 6000.
                bonus = TSingleton<GlobalVariableControl>.S.m_CurrentHotel.GetPerSecPrice() * 300 * TSingleton<GlobalVariableControl>.S.m_DoubleHotel.m_Double;
            }

            if (m_moneytype == TSingleton<GlobalVariableControl>.S.DiamondID)
            {
                // Diamonds get a flat random amount from RandomHelper.Range(30, 50), independent
                // of the hotel.
                bonus = RandomHelper.Range(30, 50);

            }

            m_BonusMoney = bonus;
        }

        /// <summary>
        /// Calls ShowBonus at once, skipping the wait but not the unlock and ad checks. A failed
        /// check posts a fresh wait.
        /// </summary>
        public void ShowBounsBtOuSide()
        {
            ShowBonus();
        }

        /// <summary>
        /// Kills the previous sequence and resets rotation, scale and position, then loops forever.
        /// Each loop shakes −20, +20, −20, +20 on x over 0.8 s, then holds for 0.5 s, for a net
        /// offset of zero.
        /// </summary>
        private void Shake(GameObject button, Vector3 startPosition)
        {
            m_ShakeSequence.Kill();
            m_ShakeSequence = DOTween.Sequence();
            button.transform.localEulerAngles = Vector3.zero;
            button.transform.localScale = Vector3.one;
            button.transform.position = startPosition;

            m_ShakeSequence.Append(button.transform.DOBlendableLocalMoveBy(new Vector3(-20, 0, 0), 0.2f));
            m_ShakeSequence.Append(button.transform.DOBlendableLocalMoveBy(new Vector3(20, 0, 0), 0.2f, true));
            m_ShakeSequence.Append(button.transform.DOBlendableLocalMoveBy(new Vector3(-20, 0, 0), 0.2f));
            m_ShakeSequence.Append(button.transform.DOBlendableLocalMoveBy(new Vector3(20, 0, 0), 0.2f, true));
            m_ShakeSequence.Append(button.transform.DOBlendableLocalMoveBy(new Vector3(0, 0, 0), 0.5f));
            m_ShakeSequence.SetLoops(-1);

        }

        /// <summary>
        /// Exposes the money icon's transform to other classes.
        /// </summary>
        public Transform GetMoneyImg
        {
            get
            {
                return m_MoneyImage.transform;
            }
        }

        public Transform GetDiamondImg
        {
            get
            {
                return m_DiamondImg.transform;
            }
        }

        #region Timeline Callback

        #endregion Timeline Callback

        #region UI Event

        #endregion UI Event

        #region DataModel

        #endregion DataModel

        #region Logic Function

        /// <summary>
        /// Moves the shown money from m_MoneyLast to the stored total in steps of a tenth of the
        /// difference, one per 0.05 timer tick. The eleventh call overwrites the text and baseline
        /// with the stored value.
        /// </summary>
        private void UpdateMoneyAnimate()
        {
            BigInteger lastMoney = m_MoneyLast;
            BigInteger nowMoney = DataClassHandler<GameData>.data.GetCoins(TSingleton<GlobalVariableControl>.S.MoneyId);
            // Integer division drops the remainder. Example: 100 to 105 gives step 0, so the text
            // stays at 100 until the final call snaps it to 105. 100 to 250 gives step 15 and
            // reaches 250 on the tenth call.
            BigInteger step = (nowMoney - lastMoney) / 10;
            int index = 0;
            TMonoSingleton<Timer>.S.Cancel(m_upMoneyTimer);
            m_upMoneyTimer = TMonoSingleton<Timer>.S.Post2Scale((x) => 
            {

                index++;
                lastMoney += step;
                m_MoneyLast = lastMoney;
                m_MoneyText.text = StringHelper.FormatBigMoney(lastMoney);
                // The callback counts its own calls. On the eleventh, the overshoot from one extra
                // step is replaced by the stored total before it is seen.
                if (index >= 11)
                {
                    m_MoneyText.text = StringHelper.FormatBigMoney(DataClassHandler<GameData>.data.GetCoins(TSingleton<GlobalVariableControl>.S.MoneyId));
                    m_MoneyLast = DataClassHandler<GameData>.data.GetCoins(TSingleton<GlobalVariableControl>.S.MoneyId);
                }


            }, 0.05f, 11);

        }

        /// <summary>
        /// Same count-up as the money animation, with its own timer handle and baseline.
        /// </summary>
        private void UpdateDiamondAnimate()
        {
            BigInteger lastDiamond = m_DiamondLast;
            BigInteger nowDiamond = DataClassHandler<GameData>.data.GetCoins(TSingleton<GlobalVariableControl>.S.DiamondID);
            BigInteger step = (nowDiamond - lastDiamond) / 10;
            int index = 0;
            TMonoSingleton<Timer>.S.Cancel(m_upDiamondTimer);
            m_upDiamondTimer = TMonoSingleton<Timer>.S.Post2Scale((x) =>
            {
                index++;
                lastDiamond += step;
                m_DiamondText.text = StringHelper.FormatBigMoney(lastDiamond);
                m_DiamondLast = lastDiamond;
                if(index >= 11)
                {
                    m_DiamondText.text = StringHelper.FormatBigMoney(DataClassHandler<GameData>.data.GetCoins(TSingleton<GlobalVariableControl>.S.DiamondID));
                    m_DiamondLast = DataClassHandler<GameData>.data.GetCoins(TSingleton<GlobalVariableControl>.S.DiamondID);
                }


            }, 0.05f, 11);
        }

        #endregion Logic Function

        #region Guide

        private void OnGuideBtnClick()
        {
            if (m_GuideBtnMethod != null)
            {
                // The method is invoked on this instance with an empty argument array, matching
                // the parameterless lookup.
                m_GuideBtnMethod.Invoke(this, new object[0]);
            }

        }

        #endregion Guide
        /// <summary>
        /// A public, parameterless method, so ChangeGuideBtnMethod can select it for the guide
        /// button.
        /// </summary>
        public void OpenRoomPanel()
        {
            TSingleton<UIShowControl>.S.OpenRoomUpgradePanel(1, SwitchType.X1);
        }

        /// <summary>
        /// Also selectable by ChangeGuideBtnMethod. It opens the business panel with argument 1.
        /// </summary>
        public void OpenBusinessPanel()
        {
            TSingleton<UIShowControl>.S.OpenBusinessPanel(1);
        }
    }
}
