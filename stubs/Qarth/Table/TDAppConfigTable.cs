// Stand-in for the Qarth framework's TDAppConfigTable (the app config table: named app switches that AppConfig reads), read from Resources/Table/AppConfig.txt.

namespace Qarth
{
    public static class TDAppConfigTable
    {
        static readonly TDRows<TDKeyValue> m_Rows = new TDRows<TDKeyValue>("AppConfig", TDKeyValue.GetFieldHeadIndex(), row => row.key);
        public static TDTableMetaData metaData { get { return m_Rows.metaData; } }
        public static int count { get { return m_Rows.count; } }
        public static TDKeyValue GetData(string key) { return m_Rows.GetData(key); }
    }
}
