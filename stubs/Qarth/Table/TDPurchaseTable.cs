// Stand-in for the Qarth framework's TDPurchaseTable (the in-app purchase table: one real-money item a row, Price in cents), read from Resources/Table/Purchase.txt.

namespace Qarth
{
    public static class TDPurchaseTable
    {
        static readonly TDRows<TDPurchase> m_Rows = new TDRows<TDPurchase>("Purchase", TDPurchase.GetFieldHeadIndex(), row => row.id);
        public static TDTableMetaData metaData { get { return m_Rows.metaData; } }
        public static TDPurchase GetData(string key) { return m_Rows.GetData(key); }
    }
}
