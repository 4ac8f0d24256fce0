/*
 * Offers an investment reward that the player claims by watching a rewarded ad. The amount and
 * currency come from the open arguments, and the text and icons are chosen by currency. The ad
 * callback adds the coins, broadcasts the money refresh, records analytics and hides the panel.
 * Closing without watching records a separate analytics event.
 */
using System;
using DG.Tweening;
using Qarth;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace SydaTia.Game
{
	public class InvestmentPanel : AbstractAnimPanel
	{
		[SerializeField] private Text m_InvestmentEarnText;
		[SerializeField] private Image m_MoneyImage;
		[SerializeField] private Image m_MoneyTypeImage;
		[SerializeField] private Text m_InvestmentTitleText;
		[SerializeField] private Text m_DescriptionText;
		[SerializeField] private Text m_AdBtnText;
		[SerializeField] private UIButton m_AdBtn;
		[SerializeField] private UIButton m_CloseBtn;
		private int m_MoneyType;
		private BigInteger m_MoneyCount;
		protected override void OnUIInit()
		{
			base.OnUIInit();
			m_MoneyCount = new BigInteger(0);
			m_MoneyType = TSingleton<GlobalVariableControl>.S.MoneyId;
		}

		protected override void OnPanelOpen(params object[] args)
		{
			base.OnPanelOpen(args);
			// args[0] must be a boxed BigInteger and args[1] a boxed int, or the casts throw. When
			// an argument is missing, the field keeps its current value, which starts as zero and
			// the money currency from OnUIInit.
			if (args.Length != 0)
			{
				m_MoneyCount = (BigInteger)args[0];
			}

			if (args.Length > 1)
			{
				m_MoneyType = (int)args[1];
			}
			TMonoSingleton<DataAnalysisMgr>.S.SatoriEvt_AdSceneOpen("Investmentpanel");
			UpdateMyUI(0);
		}

		protected override void OnOpen()
		{
			base.OnOpen();
			m_CloseBtn.onClick.AddListener(OnCloseBtnClick);
			m_AdBtn.onClick.AddListener(OnAdBtnClick);
			TSingleton<CameraController>.S.ActiveCamera(false);
			OpenDependPanel(EngineUI.MaskPanel);
		}

		protected override void OnClose()
		{
			base.OnClose();
			m_CloseBtn.onClick.RemoveAllListeners();
			m_AdBtn.onClick.RemoveAllListeners();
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
			CloseSelfPanel();
		}

		private void UpdateMyUI(int key, params object[] param)
		{
			m_InvestmentEarnText.text = StringHelper.FormatBigMoney(m_MoneyCount);
			m_DescriptionText.text = TDLanguageTable.Get("InvestDes");
			m_InvestmentTitleText.text = TDLanguageTable.Get("INVESTMENT");
			m_AdBtnText.text = TDLanguageTable.Get("CLAIM");
			// A currency matching neither ID leaves the icons and text colour as they were.
			if (m_MoneyType == TSingleton<GlobalVariableControl>.S.MoneyId)
			{
				m_MoneyImage.sprite = FindSprite("MoneyIcon");
				m_MoneyTypeImage.sprite = FindSprite("IncestPeople");
				m_InvestmentEarnText.color = GameExtensions.HexToColor("FF8E33");
			}
			if (m_MoneyType == TSingleton<GlobalVariableControl>.S.DiamondID)
			{
				m_MoneyImage.sprite = FindSprite("DiamondIcon");
				m_MoneyTypeImage.sprite = FindSprite("InvsetmentDiamonPeople");
				m_InvestmentEarnText.color = GameExtensions.HexToColor("E85CD8");
			}
		}

		void OnAdBtnClick()
		{
			if (TSingleton<ADShowControl>.S.IsADRewardReady())
			{
				// The reward is granted only inside ADBtnClickCallBack, when the ad service
				// invokes it.
				TSingleton<ADShowControl>.S.ShowIncentiveAD(ADBtnClickCallBack, "InvestmentResultAD", null, "Reward0");
				// Both starting an ad and closing apply this same adjustment.
				TSingleton<GlobalVariableControl>.S.AddBonusAppearTime(-5);
			}
			else
			{
				TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("NoAD"));
			}
		}

		void ADBtnClickCallBack()
		{
			// Sending OnMoneyRefresh after adding lets listening panels, such as the star panel's
			// button check, see the new balance.
			DataClassHandler<GameData>.data.AddCoins(m_MoneyCount, m_MoneyType);
			if (m_MoneyType == TSingleton<GlobalVariableControl>.S.DiamondID)
			{
				TMonoSingleton<DataAnalysisMgr>.S.SatoriEvt_AcquireToken("Diamond", m_MoneyCount.ToString(), "Investment");
			}
			TSingleton<EventSystem>.S.Send(EventID.OnMoneyRefresh, 1);
			TSingleton<GlobalVariableControl>.S.m_CurrentHotel.UpdateAchieveMentData(3, 1);
			UpdateMyUI(0);
			// The collect effect starts from this panel's transform before the panel hides.
			TMonoSingleton<EffectControl>.S.PlayMoneyCollectEffect(this.transform, 13, m_MoneyType, 0.85f);
			// Any currency other than money is reported as Diamond.
			string Moneytype = m_MoneyType == TSingleton<GlobalVariableControl>.S.MoneyId ? "Money" : "Diamond";
			TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("InvestmentResult", string.Format("{0};{1}", Moneytype, "WatchOver"));
			(TMonoSingleton<UIMgr>.S.FindPanel(UIID.GamingPanel) as GamingPanel).StartBonusLoopOutside();
			HideSelfWithAnim();
		}

		void OnCloseBtnClick()
		{
			string Moneytype = m_MoneyType == TSingleton<GlobalVariableControl>.S.MoneyId ? "Money" : "Diamond";
			TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("InvestmentResult", string.Format("{0};{1}", Moneytype, "ClickClose"));
			TSingleton<GlobalVariableControl>.S.AddBonusAppearTime(-5);
			HideSelfWithAnim();
		}
	}
}
