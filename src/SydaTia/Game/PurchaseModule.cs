/*
 * Handles the purchase side of the game. Init subscribes OnPurchaseSuccess to the SDK
 * purchase-success event and starts PurchaseMgr. Each success credits the bought diamonds, records
 * an analytics event and plays a money-collect effect over the shop panel. It then runs an
 * optional per-item service method, found by matching the row's serviceKey against public method
 * names on the type from purchaseServiceType. GetPriceText turns a purchase row into the label
 * shown to the player.
 */
using System;
using System.Reflection;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class PurchaseModule : TSingleton<PurchaseModule>
    {
        private Type m_PurchaseServiceType;

        public Type purchaseServiceType
        {
            get
            {
                // Resolved once and cached; later reads reuse the same Type, and it stays null if
                // the name cannot be resolved.
                if (m_PurchaseServiceType == null)
                {
                    m_PurchaseServiceType = Type.GetType("SydaTia.Game.PurchaseModule");
                }
                return m_PurchaseServiceType;
            }
        }
        public void Init()
        {
            // 事件
            TSingleton<EventSystem>.S.Register(SDKEventID.OnPurchaseSuccess, OnPurchaseSuccess);
            
            // 初始化购买管理器
            TMonoSingleton<PurchaseMgr>.S.Init();
            TMonoSingleton<PurchaseMgr>.S.InitPurchaseInfo();
        }

        /// <summary>
        /// args[0] is expected to be the purchased TDPurchase row; when it is not, no reward is
        /// given, but ProcessPurchaseService is still called and returns at once on null.
        /// </summary>
        protected void OnPurchaseSuccess(int key, params object[] args)
        {
            var td = args[0] as TDPurchase;
            if (td != null)
            {
                DataClassHandler<GameData>.data.AddCoins(td.itemNum, TSingleton<GlobalVariableControl>.S.DiamondID);
                TMonoSingleton<DataAnalysisMgr>.S.SatoriEvt_AcquireToken("Diamond", td.itemNum.ToString(), "Purchase");
                TMonoSingleton<EffectControl>.S.PlayMoneyCollectEffect(TSingleton<UIShowControl>.S.GetPanelTransform(UIID.ShopPanel), 50, TSingleton<GlobalVariableControl>.S.DiamondID, 1f);
            }
            ProcessPurchaseService(td);
        }

        public string GetPriceText(TDPurchase data)
        {
            if (string.IsNullOrEmpty(data.localPriceString))
            {
                if (data.price.Equals(0))
                {
                    return "";
                }
                // price is counted in hundredths of a dollar: 499 gives 4.99, shown as $4.99.
                return string.Format("${0}", data.price / 100.0f);
            }
            return data.localPriceString;
        }

        protected void ProcessPurchaseService(TDPurchase data)
        {
            if (data == null || string.IsNullOrEmpty(data.serviceKey))
            {
                return;
            }
            var fieldInfo = purchaseServiceType;
            if (fieldInfo == null)
            {
                return;
            }
            // A public method whose name equals serviceKey is looked up; it is invoked with no
            // target object and the row as its single argument, and anything it throws is logged
            // instead of propagating.
            var m = fieldInfo.GetMethod(data.serviceKey);
            if (m == null)
            {
                Log.e("Invalid Purchase Service Name:" + data.serviceKey);
                return;
            }
            try
            {
                m.Invoke(null, new object[] { data });
            }
            catch (Exception ex)
            {
                Log.e(ex);
            }
        }

        private void ProcessRewardByType(TDPurchase data)
        {
            int itemId = data.itemID; // 商品ID
            // Only these three item IDs show the localized purchase-success message; every other
            // ID does nothing.
            switch (itemId)
            {
                case 1000001:
                case 1000002:
                case 1000003:
                    TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get(("UI_PURCHASE_SUCCESS")));
                    break;
                default:
                    break;
            }
        }

        #region 激励视频

        public void ShowRewardVideo()
        {
        }

        protected void OnRewardVideoShowResult(bool show, bool reward, string rewardID)
        {
        }

        #endregion

    }
}
