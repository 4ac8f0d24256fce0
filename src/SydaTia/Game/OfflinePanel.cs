/*
 * Shows the money the current hotel earned while the player was away and pays it out once, either
 * at face value or doubled after a rewarded video. OnPanelOpen receives the raw offline seconds,
 * caps them at the game's offline limit and multiplies them by the hotel's per-second rate.
 * UpdateMyUI renders the result and reruns on every money refresh while the panel is open. Button
 * and event listeners are attached in OnOpen and removed in OnClose, and a claim hides the panel
 * with animation, after which OnPanelHideComplete closes it.
 */
using DG.Tweening;
using Qarth;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class OfflinePanel : AbstractAnimPanel
    {
        [SerializeField] private Text m_TitleText = null;
        [SerializeField] private Text m_DetailsText = null;
        [SerializeField] private Text m_MoneyText = null;
        [SerializeField] private UIButton m_NormalClaimBtn = null;
        [SerializeField] private UIButton m_AdClaimBtn = null;
        [SerializeField] private UIButton m_CLoseBtn = null;

        /// <summary>
        /// Uncapped seconds away; this, not the capped value, is what the details text shows.
        /// </summary>
        private int m_OfflineTime;//离线总时长sec
        private int m_EarnOfflineTime;//可以领取离线收益的时间
        private BigInteger m_OfflineMoney = 0;//离线收益钱
        private bool m_IsClaimed;

        protected override void OnUIInit()
        {
            base.OnUIInit();

        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            m_TitleText.text = TDLanguageTable.Get("OFFLINE REVENUE");
            m_IsClaimed = false;
            // With no arguments the fields keep the values from the previous open; args[0] must be
            // a boxed int or the cast throws.
            if (args.Length != 0)
            {
                m_OfflineTime = (int)args[0];//离线总时长sec
                // Pay time is the shorter of time away and the limit, then floored at zero so a
                // negative time pays nothing; e.g. 10000 s away with a 7200 s limit and a rate of
                // 3 per second gives 7200 s and 21600 money.
                m_EarnOfflineTime = Math.Min(m_OfflineTime, DataClassHandler<GameData>.data.m_OfflineLimitedTime);//可以领取离线收益的时间
                m_EarnOfflineTime = Math.Max(0, m_EarnOfflineTime);
                m_OfflineMoney = TSingleton<GlobalVariableControl>.S.m_CurrentHotel.GetOfflinePerSecPrice() * m_EarnOfflineTime;//离线收益钱
            }

            UpdateMyUI();
        }

        protected override void OnOpen()
        {
            // Listeners are added on every open and cleared in OnClose, so each open has one
            // handler per button; the close button is wired to the normal claim, so dismissing the
            // panel still pays the capped amount.
            base.OnOpen();

            // 初始化按钮事件
            m_CLoseBtn.onClick.AddListener(OnNormalClaimBtnClick);
            m_NormalClaimBtn.onClick.AddListener(OnNormalClaimBtnClick);
            m_AdClaimBtn.onClick.AddListener(OnAdClaimBtnClick);

            TSingleton<EventSystem>.S.Register(EventID.OnMoneyRefresh, UpdateMyUI);
            // The camera is switched off while the panel is open and turned back on in OnClose,
            // with the mask panel opened and closed alongside it.
            TSingleton<CameraController>.S.ActiveCamera(false);
            OpenDependPanel(EngineUI.MaskPanel);

        }

        protected override void OnClose()
        {
            base.OnClose();
            //清除事件监听
            m_CLoseBtn.onClick.RemoveAllListeners();
            m_NormalClaimBtn.onClick.RemoveAllListeners();
            m_AdClaimBtn.onClick.RemoveAllListeners();

            TSingleton<EventSystem>.S.UnRegister(EventID.OnMoneyRefresh, UpdateMyUI);
            TSingleton<CameraController>.S.ActiveCamera(true);
            CloseDependPanel(EngineUI.MaskPanel);
        }

        protected override void BeforDestroy()
        {
            base.BeforDestroy();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            // Closing waits for the hide animation to finish, and that close runs OnClose, which
            // restores the camera and drops the listeners.
            CloseSelfPanel();
        }

        private void UpdateMyUI(int key = 0, params object[] param)
        {
            m_DetailsText.text = string.Format(TDLanguageTable.Get("offlinetips"), StringHelper.ChangeSecondToHourMin(m_OfflineTime));
            m_MoneyText.text = StringHelper.FormatBigMoney(m_OfflineMoney);
            m_NormalClaimBtn.GetComponentInChildren<Text>().text = TDLanguageTable.Get("CLAIM");
            m_AdClaimBtn.GetComponentInChildren<Text>().text = TDLanguageTable.Get("CLAIMx2");

        }

        private void OnNormalClaimBtnClick()
        {
            // Coins are added right away while the hide animation plays.
            if (m_IsClaimed) return;
            m_IsClaimed = true;
            HideSelfWithAnim();
            DataClassHandler<GameData>.data.AddCoins(m_OfflineMoney, TSingleton<GlobalVariableControl>.S.MoneyId);
            TMonoSingleton<EffectControl>.S.PlayMoneyCollectEffect(m_NormalClaimBtn.transform, 8, TSingleton<GlobalVariableControl>.S.MoneyId, 0.85f);
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("OfflineRevenueResult", TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID + ";" + "NormalClaim");
        }

        private void OnAdClaimBtnClick()
        {
            // The payout runs only when ShowIncentiveAD invokes this callback, and it pays twice
            // the capped amount, e.g. 43200 for the 21600 above.
            if (m_IsClaimed) return;
            TSingleton<ADShowControl>.S.ShowIncentiveAD(() =>
            {
                if (m_IsClaimed) return;
                m_IsClaimed = true;
                HideSelfWithAnim();
                DataClassHandler<GameData>.data.AddCoins(m_OfflineMoney * 2, TSingleton<GlobalVariableControl>.S.MoneyId);
                TMonoSingleton<EffectControl>.S.PlayMoneyCollectEffect(m_NormalClaimBtn.transform, 16, TSingleton<GlobalVariableControl>.S.MoneyId, 0.85f);
                TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("OfflineRevenueResult", TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID + ";" + "ADClaim");
            }, "OfflineAD", null, "Reward0");
        }

        /// <summary>
        /// Pays the normal amount, unless already claimed, and logs a normal claim without hiding or closing the panel.
        /// </summary>
        public void CloseOutSide()
        {
            if (m_IsClaimed) return;
            m_IsClaimed = true;
            DataClassHandler<GameData>.data.AddCoins(m_OfflineMoney, TSingleton<GlobalVariableControl>.S.MoneyId);
            TMonoSingleton<EffectControl>.S.PlayMoneyCollectEffect(m_NormalClaimBtn.transform, 8, TSingleton<GlobalVariableControl>.S.MoneyId, 0.85f);
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("OfflineRevenueResult", TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID + ";" + "NormalClaim");
        }
    }
}
