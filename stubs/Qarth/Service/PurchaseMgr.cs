// Stand-in for the Qarth framework's PurchaseMgr (in-app billing): there is no store here, so a purchase never
// succeeds: DoPurchase logs and sends SDKEventID.OnPurchaseFailed with the item.
namespace Qarth
{
    public enum SDKEventID
    {
        OnPurchaseSuccess = 1000,
        OnPurchaseFailed,
    }

    public class PurchaseMgr : TMonoSingleton<PurchaseMgr>
    {
        bool m_IsInit;

        public void Init()
        {
            m_IsInit = true;
            Log.i("[Purchase] init (stand-in: no store, purchases answer unpaid)");
        }

        public void InitPurchaseInfo()
        {
            Log.i("[Purchase] purchase items come from the Purchase table");
        }

        /// <summary>Asks billing for the item; the answer comes as an SDKEventID event with the item as argument.</summary>
        public void DoPurchase(TDPurchase data)
        {
            if (data == null)
            {
                Log.w("[Purchase] no item");
                return;
            }
            if (!m_IsInit) Log.w("[Purchase] DoPurchase before Init");
            Log.i("[Purchase] item {0}: not paid (no billing here)", data.itemID);
            EventSystem.S.Send(SDKEventID.OnPurchaseFailed, data);
        }
    }
}
