// Stand-in for the Qarth framework's TDAdConfigTable (the ad SDK config table: one ad interface a row), read from Resources/Table/AdConfig.txt.

namespace Qarth
{
    public static class TDAdConfigTable
    {
        static readonly TDRows<TDAdConfig> m_Rows = new TDRows<TDAdConfig>("AdConfig", TDAdConfig.GetFieldHeadIndex(), row => row.id);
        public static TDTableMetaData metaData { get { return m_Rows.metaData; } }
    }
}
