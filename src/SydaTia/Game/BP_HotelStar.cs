/*
 * Shows the current hotel's star rating and what the next star costs and unlocks, and lets the
 * player buy it. UpdateMyUI reads the hotel's star from GlobalVariableControl, looks up the next
 * star's row in TDRateTable, and fills four StarItem rows, the cost and a requirement message. At
 * the top star it shows MAX and returns early. CheckCanRate parses the row's requirement, checks
 * that enough rooms are unlocked and that money covers the cost. Both the button look in
 * OnMoneyRefresh and the upgrade in OnRateBtnClick rest on it. The panel refreshes on money
 * changes and on the star-added event.
 */
using System.Collections.Generic;
using DG.Tweening;
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	/// <summary>
	/// One line of the next-star list: a translated label, a value text that may hold rich-text
	/// colour tags, and an icon that is left unchanged when no sprite is passed.
	/// </summary>
	public class StarItem : MonoBehaviour
	{
		[SerializeField] private Image m_Img;
		[SerializeField] private Text m_StarName;
		[SerializeField] private Text m_ShowText;

		public void UpdateData(string Name, string ShowText, Sprite Sprite = null)
		{
			TSingleton<UIShowControl>.S.AutoTransLation(m_StarName, Name);
			m_ShowText.text = ShowText;
			if (Sprite != null)
			{
				m_Img.sprite = Sprite;
			}
		}
	}
	public class HotelStarPanel : AbstractAnimPanel
	{
		[SerializeField] private Text m_TitleText;
		[SerializeField] private Text m_MoneyText;
		[SerializeField] private Text m_RequireText;
		[SerializeField] private Text m_HotelName;
		[SerializeField] private Text m_NextRateLevel;
		[SerializeField] private UIButton m_RateHotelBtn;
		[SerializeField] private UIButton m_CLoseBtn;
		[SerializeField] private GameObject m_RateBtnRoot;
		[SerializeField] private Text m_MaxText;

		[SerializeField] private List<GameObject> m_StarsObjectNow;
		[SerializeField] private List<GameObject> m_StarsObjectNext;
		[SerializeField] private List<StarItem> m_StarItems;
		[SerializeField] private Image m_HotelIcon;
		[SerializeField] private Image m_HotelPic;
		/// <summary>
		/// Next star's rate row. It stays null until UpdateMyUI runs for a hotel below the top
		/// star, and OnMoneyRefresh does nothing while it is null.
		/// </summary>
		private TDRate m_RateTable;
		private BigInteger m_RateCost;
		private bool m_IsStarMax = false;
		private int m_Star;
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
			m_RateHotelBtn.onClick.AddListener(OnRateBtnClick);
			TSingleton<EventSystem>.S.Register(EventID.OnMoneyRefresh, OnMoneyRefresh);
			TSingleton<EventSystem>.S.Register(EventID.OnHotelStarAdd, UpdateMyUI);
			TSingleton<CameraController>.S.ActiveCamera(false);
			OpenDependPanel(EngineUI.MaskPanel);
		}

		protected override void OnClose()
		{
			base.OnClose();
			m_CLoseBtn.onClick.RemoveAllListeners();
			m_RateHotelBtn.onClick.RemoveAllListeners();
			TSingleton<EventSystem>.S.UnRegister(EventID.OnMoneyRefresh, OnMoneyRefresh);
			TSingleton<EventSystem>.S.UnRegister(EventID.OnHotelStarAdd, UpdateMyUI);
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
			TSingleton<UIShowControl>.S.AutoTransLation(m_HotelName, TSingleton<GlobalVariableControl>.S.m_HotelName);
			m_TitleText.text = TDLanguageTable.Get("STAR RANK");
			m_NextRateLevel.text = TDLanguageTable.Get("Next Rate level");
			m_HotelIcon.sprite = TMonoSingleton<GameplayMgr>.S.m_SpriteRes.FindSprite("HotelStarPanelSpritesData", string.Format("HotelStarIcon{0}", TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID));
			m_HotelPic.sprite = TMonoSingleton<GameplayMgr>.S.m_SpriteRes.FindSprite("HotelStarPanelSpritesData", string.Format("HotelStarImage{0}", TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID));
			// The top star is one less than the hotel's row count in the rate table. For example, with
			// 6 rows a hotel at star 5 takes this branch and no rate row is looked up.
			if (TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_HotelStar >= TDRateTable.m_TotalRateDic[TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID + 1].Count - 1)
			{
				m_IsStarMax = true;
				m_StarItems[0].UpdateData("Room Amount", TDRoomBaseTable.count.ToString());
				m_StarItems[1].UpdateData("Floor Amount", 7.ToString());
				m_StarItems[2].UpdateData("Unlock District", "MAX");
				m_StarItems[3].UpdateData("Unlock Business", "MAX");

				m_RateBtnRoot.gameObject.SetActive(false);
				m_MaxText.gameObject.SetActive(true);
				TSingleton<UIShowControl>.S.AutoTransLation(m_MaxText, "MAX");
				m_RequireText.text = "Five-star grand hotel !";
				m_RateHotelBtn.enabled = false;
				m_RateHotelBtn.image.sprite = TMonoSingleton<GameplayMgr>.S.m_SpriteRes.FindSprite("CommonSpritesData", "BtnUpgradeGrey");
				ShowStar(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_HotelStar);
				return;
			}

			m_Star = TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_HotelStar;
			// Rows are keyed by hotel ID plus one and by the star being bought, so hotel ID 0 at
			// star 2 reads row (1, 3).
			m_RateTable = TDRateTable.GetRateById(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID + 1, m_Star + 1);
			m_RateCost = new BigInteger(m_RateTable.rateCost);
			// Runs after m_RateTable is set, so the button state, its root and the MAX text
			// visibility all use the new row.
			OnMoneyRefresh(0);
			m_MoneyText.text = StringHelper.FormatBigMoney(new BigInteger(m_RateTable.rateCost));
			m_StarItems[0].UpdateData("Room Amount", string.Format("{0}+<color=#E8712F>{1}</color>", m_RateTable.roomNowMax, m_RateTable.roomAdd));
			// Floors are shown as 2 plus the current star, with one more to come; star 2 gives
			// 4+1.
			m_StarItems[1].UpdateData("Floor Amount", string.Format("{0}+<color=#E8712F>{1}</color>", 2 + m_Star, 1));

			// A null lookup means nothing is left to unlock at that level, so the label falls back
			// to MAX.
			TDBusiness CanStarBusiness = TDBusinessTable.GetBusinessByID(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID + 1, m_Star + 3, 1);
			string Business = "MAX";
			if (CanStarBusiness != null)
			{
				Business = CanStarBusiness.businessName;
			}
			m_StarItems[2].UpdateData("Unlock District", string.Format("<color=#E8712F>{0}</color>", TDLanguageTable.Get(Business)));
			TDRoom Room = TDRoomTable.GetRoomDataByID(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID + 1, m_Star + 4);
			string State = TDLanguageTable.Get("MAX");
			if (Room != null)
			{
				State = Room.roomState;
			}
			m_StarItems[3].UpdateData("Unlock Business", string.Format("<color=#E8712F>{0}</color>", TDLanguageTable.Get(State)));
			// Only the side effects matter here: the call refreshes RoomCount and
			// m_CantUnlockType, which the message below uses.
			CheckCanRate();
			if (m_CantUnlockType == 1 || m_CantUnlockType == 2)
			{
				m_RequireText.text = string.Format(TDLanguageTable.Get("starRequireTips"), RoomCount, m_Star + 1);
			}
			else if (CheckCanRate())
			{
				m_RequireText.text = TDLanguageTable.Get("CanRateHotel");
			}
			else
			{
				m_RequireText.text = TDLanguageTable.Get("NeedMoreMoney");
			}
			ShowStar(m_Star);
		}

		/// <summary>
		/// Lights the first Count stars in both rows and, when Count is below five, one extra star
		/// in the next row to preview the coming level. For example, Count 3 lights now 0 to 2 and
		/// next 0 to 3. Both lists therefore need more than Count entries when Count is under five.
		/// </summary>
		void ShowStar(int Count)
		{
			for (int i = 0; i < m_StarsObjectNow.Count; i++)
			{
				m_StarsObjectNow[i].gameObject.SetActive(false);
				m_StarsObjectNext[i].gameObject.SetActive(false);
			}
			for (int i = 0; i < Count; i++)
			{
				m_StarsObjectNow[i].gameObject.SetActive(true);
				m_StarsObjectNext[i].gameObject.SetActive(true);
			}
			if (Count < 5)
			{
				m_StarsObjectNext[Count].gameObject.SetActive(true);
			}

		}
		private void OnMoneyRefresh(int key, params object[] param)
		{
			if (m_RateTable != null)
			{
				m_RateBtnRoot.gameObject.SetActive(true);
				m_MaxText.gameObject.SetActive(false);
				if (CheckCanRate())
				{
					m_RateHotelBtn.enabled = true;
					m_RateHotelBtn.image.sprite = TMonoSingleton<GameplayMgr>.S.m_SpriteRes.FindSprite("CommonSpritesData", "HotelStarRateBtn");
				}
				else
				{
					m_RateHotelBtn.enabled = false;
					m_RateHotelBtn.image.sprite = TMonoSingleton<GameplayMgr>.S.m_SpriteRes.FindSprite("CommonSpritesData", "BtnUpgradeGrey");
				}
			}
		}

		private int AllRoomClass = 1;
		private int RoomCount = 1;
		public int m_CantUnlockType = 1;
		/// <summary>
		/// The requirement text is two integers split by a semicolon. The second is how many rooms,
		/// counted from ID 0 upward, must be unlocked, so "3;5" needs rooms 0 to 4. A non-numeric
		/// part makes int.Parse throw. A locked room sets m_CantUnlockType to 1; otherwise it
		/// becomes 0 and the result depends on money alone.
		/// </summary>
		private bool CheckCanRate()//是否可以升星
		{
			string[] requirement = m_RateTable.rateRequirement.Split(';');
			AllRoomClass = int.Parse(requirement[0]);
			RoomCount = int.Parse(requirement[1]);
			if (TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_HotelStar >= TDRateTable.m_TotalRateDic[TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID + 1].Count - 1)
			{
				return false;
			}
			for (int i = 0; i < RoomCount; i++)
			{
				if (!TSingleton<GlobalVariableControl>.S.m_CurrentHotel.GetRoomBaseDataById(i).m_IsUnlock)
				{
					m_CantUnlockType = 1;
					return false;

				}
			}

			m_CantUnlockType = 0;

			// A cost equal to the held amount of the money currency still passes.
			if (m_RateCost > DataClassHandler<GameData>.data.GetCoins(TSingleton<GlobalVariableControl>.S.MoneyId))
			{
				return false;
			}
			return true;
		}
		private void OnRateBtnClick()
		{
			if (CheckCanRate())
			{
				DataClassHandler<GameData>.data.AddCoins(-m_RateCost, TSingleton<GlobalVariableControl>.S.MoneyId);
				TSingleton<GlobalVariableControl>.S.m_CurrentHotel.AddHotelStar();
				// Reads the star after AddHotelStar, so the camera moves for the new level.
				TSingleton<CameraController>.S.SetCameraPosByStar(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_HotelStar);
				HideSelfWithAnim();
			}
		}
	}
}
