/*
 * Lets the player add boost time to the hotel held in m_DoubleHotel by watching rewarded ads, and
 * shows the remaining boost and the ad-watch progress. OnPanelOpen logs the ad scene and draws
 * everything through UpdateMyUI. OnOpen wires the buttons and subscribes to boost-time refresh
 * events, and OnClose undoes all of it. A finished ad runs ADBtnClickCallBack, which records the
 * watch and redraws. Once three ads have been watched, a redraw grants 25 diamonds while
 * m_IsEarnToday is false, then sets that flag.
 */
using DG.Tweening;
using Qarth;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class BoostPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Text m_BoostTipsText;
        [SerializeField]
        private Text m_BoostTimesText;
        [SerializeField]
        private Text m_DiamondCountText;
        [SerializeField]
        private Text m_DiamondtipsText;
        [SerializeField]
        private Text m_AdBtnText;
        [SerializeField]
        private Image m_BoostTimeFillImg;
        [SerializeField]
        private Image m_WatchTimeFillImg;
        [SerializeField]
        private Image m_DiamondImg;
        [SerializeField]
        private UIButton m_AdBtn;
        [SerializeField]
        private UIButton m_CLoseBtn;
        [SerializeField]
        private Text m_TitleText;
        [SerializeField]
        private Text m_TipsText;
        [SerializeField]
        private Text m_DiamondTipsText;


        protected override void OnUIInit()
        {
            base.OnUIInit();
            
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            TMonoSingleton<DataAnalysisMgr>.S.SatoriEvt_AdSceneOpen("BoostPanel");
            UpdateMyUI(0);

        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // These listeners and the event registration are removed in OnClose, so repeated opens
            // do not stack handlers.
            m_CLoseBtn.onClick.AddListener(HideSelfWithAnim);
            m_AdBtn.onClick.AddListener(OnAdBtnClick);
            TSingleton<EventSystem>.S.Register(EventID.OnBoostTimeRefresh, OnWatchTimeRefresh);
            TSingleton<CameraController>.S.ActiveCamera(false);
            this.OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
        }

        protected override void OnClose()
        {
            base.OnClose();
            m_CLoseBtn.onClick.RemoveAllListeners();
            m_AdBtn.onClick.RemoveAllListeners();
            TSingleton<EventSystem>.S.UnRegister(EventID.OnBoostTimeRefresh,OnWatchTimeRefresh);
            TSingleton<CameraController>.S.ActiveCamera(true);
            this.CloseDependPanel<EngineUI>(EngineUI.MaskPanel);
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


        /// <summary>
        /// Sets the localized labels and redraws the boost time. Watch progress is shown as
        /// m_WatchAdTimes / 3, so 2 watches fill two thirds of the bar.
        /// </summary>
        private void UpdateMyUI(int key, params object[] param)
        {
            m_TitleText.text = TDLanguageTable.Get("BOOST");
            m_TipsText.text = TDLanguageTable.Get("doubleIncome");
            m_BoostTipsText.text = TDLanguageTable.Get("Remainboost");
            m_DiamondTipsText.text = TDLanguageTable.Get("DiamondBoostTips");
            m_AdBtnText.text = TDLanguageTable.Get("ACTIVATE");
            OnWatchTimeRefresh(0);
            m_WatchTimeFillImg.fillAmount = TSingleton<GlobalVariableControl>.S.m_DoubleHotel.m_WatchAdTimes / (float)3;
            m_DiamondCountText.text = "25";
            // Below three watches the icon uses BoostDiamond2. At three or more it switches to
            // DiamondEarn and pays the 25 diamonds if they have not been earned yet.
            if (TSingleton<GlobalVariableControl>.S.m_DoubleHotel.m_WatchAdTimes<3)
            {
                m_DiamondImg.sprite = TMonoSingleton<GameplayMgr>.S.m_SpriteRes.FindSprite("BoostPanelSpritesData", "BoostDiamond2");
            }
            else
            {
                m_DiamondImg.sprite = TMonoSingleton<GameplayMgr>.S.m_SpriteRes.FindSprite("BoostPanelSpritesData", "DiamondEarn");
                if (!TSingleton<GlobalVariableControl>.S.m_DoubleHotel.m_IsEarnToday)
                {
                    DataClassHandler<GameData>.data.AddCoins(25, TSingleton<GlobalVariableControl>.S.DiamondID);
                    TMonoSingleton<DataAnalysisMgr>.S.SatoriEvt_AcquireToken("Diamond", 25.ToString(), "BoostPanel");
                    TMonoSingleton<EffectControl>.S.PlayMoneyCollectEffect(transform, 15, TSingleton<GlobalVariableControl>.S.DiamondID, 1);
                    // Setting the flag and marking the data dirty keeps later redraws from paying
                    // the 25 diamonds again.
                    TSingleton<GlobalVariableControl>.S.m_DoubleHotel.m_IsEarnToday = true;
                    TSingleton<GlobalVariableControl>.S.m_DoubleHotel.SetDataDirty();
                }
            }
        }


        private void OnWatchTimeRefresh(int key, params object[] param)
        {
            // The bar fill is m_DoubleTime / 21600, so 10800 gives 0.5.
            m_BoostTimesText.text = TSingleton<GlobalVariableControl>.S.m_DoubleHotel.m_DoubleTime.SecondToTime();
            m_BoostTimeFillImg.fillAmount = TSingleton<GlobalVariableControl>.S.m_DoubleHotel.m_DoubleTime/ (float)21600;
            // The ad button stays usable only while adding 7200 would not push the time past
            // 21600. A value of 14400 enables it (exactly 21600), and 14401 greys it out.
            if (TSingleton<GlobalVariableControl>.S.m_DoubleHotel.m_DoubleTime + 7200 <= 21600)
            {
                m_AdBtn.enabled = true;
                m_AdBtn.image.color = Color.white;
            }
            else
            {
                m_AdBtn.enabled = false;
                m_AdBtn.image.color = Color.grey;
            }
        }

        /// <summary>
        /// If no rewarded ad is ready, only a localized message is shown and nothing is recorded.
        /// </summary>
        private void OnAdBtnClick()
        {
            
            if (TSingleton<ADShowControl>.S.IsADRewardReady())
            {
                TSingleton<ADShowControl>.S.ShowIncentiveAD(ADBtnClickCallBack, "DoubleRevenueAD", null, "Reward0");
            }
            else
            {
                TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("NoAD"));
            }
        }

        private void ADBtnClickCallBack()
        {
            // Passes 4 and 1 to the hotel's achievement update, counts the watch and logs the
            // hotel id. The redraw that follows can pay the diamond reward.
            TSingleton<GlobalVariableControl>.S.m_DoubleHotel.UpdateAchieveMentData(4, 1);
            TSingleton<GlobalVariableControl>.S.m_DoubleHotel.AddWatchADTimes();
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("DoubleRevenue", string.Format("{0}", TSingleton<GlobalVariableControl>.S.m_DoubleHotel.m_ID));
            UpdateMyUI(0);
        }
    }
}
