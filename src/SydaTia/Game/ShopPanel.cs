/*
 * Shop panel and its rows. On init, ShopPanel loads the row prefab and reuses any rows already
 * under m_BuyItemsRoot, then instantiates more up to eight. Row i is initialised from purchase
 * table entry i. Each ShopItem takes its type, price and reward from that entry: type 0 is routed
 * to the purchase manager, and type 1 spends diamonds for a payout of the current hotel's
 * per-second income. A row's button listener follows that row's enable state.
 */
using Qarth;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class ShopItem : MonoBehaviour
    {
        [SerializeField]
        Transform m_DollorRoot;
        [SerializeField]
        Transform m_DiamondRoot;

        [SerializeField]
        Image m_BuyItemBG;

        [SerializeField]
        UIButton m_ClickBtn;
        [SerializeField]
        Text m_EarnText;

        Text m_DollorText;
        Text m_DiamondText;
        int m_BuyType;
        float m_CostMoney;
        int m_EarnMoney;
        /// <summary>
        /// Cached table entry that UpdateMyUI and OnBuyBtnClick read after InitMySelf has set it.
        /// </summary>
        TDMypurchase m_MyPurchasetable;

        public void InitMySelf(int index)
        {
            m_MyPurchasetable = TDMypurchaseTable.GetData(index);
            m_BuyType = m_MyPurchasetable.itemType;
            m_CostMoney = m_MyPurchasetable.price;
            m_EarnMoney = m_MyPurchasetable.buyEarn;
            UpdateMyUI(0);
        }
        private void OnEnable()
        {
            // UpdateMyUI writes into these labels, so OnEnable must run before InitMySelf.
            m_DollorText = m_DollorRoot.transform.Find("CostText").GetComponent<Text>();
            m_DiamondText = m_DiamondRoot.transform.Find("CostText").GetComponent<Text>();
            m_ClickBtn.onClick.AddListener(OnBuyBtnClick);
        }

        private void OnDisable()
        {
            m_ClickBtn.onClick.RemoveAllListeners();
        }

        void UpdateMyUI(int key, params object[] param)
        {
            // Type 0 shows the price in the dollar slot and the reward as a diamond count.
            if (m_BuyType == 0)
            {
                m_DollorRoot.gameObject.SetActive(true);
                m_DiamondRoot.gameObject.SetActive(false);
                m_ClickBtn.image.sprite = GameExtensions.FindSprite(GameplayMgr.S.m_SpriteRes, "ShopPanelSpritesData", "ShopClickButtonPink");
                m_DollorText.text = m_CostMoney.ToString();
                m_EarnText.text = string.Format("{0} diamonds", m_EarnMoney);
                m_EarnText.color = GameExtensions.HexToColor("B642E8");
            }
            else if (m_BuyType == 1)//diamond
            {
                m_DollorRoot.gameObject.SetActive(false);
                m_DiamondRoot.gameObject.SetActive(true);
                m_ClickBtn.image.sprite = GameExtensions.FindSprite(GameplayMgr.S.m_SpriteRes, "ShopPanelSpritesData", "ShopClickButtonBlue");
                m_DiamondText.text = m_CostMoney.ToString();
                // For type 1, buyEarn counts seconds, and the division truncates: 7200 shows "Skip
                // 2 hours" and 5400 shows "Skip 1 hours".
                m_EarnText.text = string.Format("Skip {0} hours", m_EarnMoney/3600);
                m_EarnText.color = GameExtensions.HexToColor("2E69E1");
            }
            // The background sprite is looked up by the icon name stored in the table entry.
            m_BuyItemBG.sprite = GameExtensions.FindSprite(GameplayMgr.S.m_SpriteRes, "ShopPanelSpritesData", m_MyPurchasetable.itemIcon);
        }

        void OnBuyBtnClick()
        {
            if (m_BuyType == 0)
            {
                PurchaseMgr.S.DoPurchase(TDPurchaseTable.GetData(m_MyPurchasetable.itempurchase));
            }
            else if (m_BuyType == 1)
            {
                // Checks the diamond balance against the price cast to int. On success it deducts
                // the diamonds and adds per-second income times buyEarn seconds, so 100 per second
                // with buyEarn 7200 adds 720000 money.
                if (DataClassHandler<GameData>.data.GetCoins(TSingleton<GlobalVariableControl>.S.DiamondID) >= (BigInteger)(int)m_MyPurchasetable.price)
                {
                    DataClassHandler<GameData>.data.AddCoins((BigInteger)(-(int)m_MyPurchasetable.price), TSingleton<GlobalVariableControl>.S.DiamondID);
                    DataClassHandler<GameData>.data.AddCoins(TSingleton<GlobalVariableControl>.S.m_CurrentHotel.GetPerSecPrice() * (BigInteger)m_MyPurchasetable.buyEarn, TSingleton<GlobalVariableControl>.S.MoneyId);
                    //fly
                    TMonoSingleton<EffectControl>.S.PlayMoneyCollectEffect(transform, 50, TSingleton<GlobalVariableControl>.S.MoneyId, 1f);
                }
                else
                {
                    // Not enough diamonds: only a localized message is shown, and no balance
                    // changes.
                    TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("NoDiamond"));
                }
            }
        }
    }

    public class ShopPanel : AbstractAnimPanel
    {
        [SerializeField]
        UIButton m_CLoseBtn;

        [SerializeField]
        Transform m_BuyItemsRoot;

        GameObject m_Itemprefeb;

        List<ShopItem> m_ShopItemList;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            var itemResLoader = ResLoader.Allocate("ShopItems");
            m_Itemprefeb = itemResLoader.LoadSync("ShopItem") as GameObject;
            // Requests eight rows whatever the hierarchy already contains.
            CreateBuyItems(m_Itemprefeb, 8);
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
            TSingleton<EventSystem>.S.Register(EventID.OnMoneyRefresh, UpdateMyUI);
            TSingleton<CameraController>.S.ActiveCamera(false);
            OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
        }

        protected override void OnClose()
        {
            base.OnClose();
            m_CLoseBtn.onClick.RemoveAllListeners();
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
        }

        void CreateBuyItems(GameObject objprefab, int Numbers)
        {
            m_ShopItemList = new List<ShopItem>();
            int childCount = m_BuyItemsRoot.transform.childCount;
            // Existing children take indices 0..childCount-1 and must each carry a ShopItem. With
            // ten children all ten are kept and the loop below creates none.
            if (childCount>0)
            {
                for (int i = 0; i < childCount; i++)
                {
                    ShopItem Item = m_BuyItemsRoot.GetChild(i).GetComponent<ShopItem>();
                    Item.InitMySelf(i);
                    m_ShopItemList.Add(Item);
                }
            }
            // Starts after the reused rows: with 3 existing children, rows 3..7 are instantiated.
            for (int i = m_ShopItemList.Count; i < Numbers; i++)
            {
                GameObject obj = GameObject.Instantiate(objprefab);
                obj.transform.SetParent(m_BuyItemsRoot);
                // SetParent keeps the world position, so the local transform is reset to place the
                // row at the root's origin with unit scale.
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                obj.transform.localRotation = Quaternion.Euler(0, 0, 0);
                obj.GetComponent<ShopItem>().InitMySelf(i);
                m_ShopItemList.Add(obj.GetComponent<ShopItem>());
            }
        }
    }
}
