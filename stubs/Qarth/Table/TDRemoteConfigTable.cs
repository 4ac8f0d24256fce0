// Stand-in for the Qarth framework's TDRemoteConfigTable (the remote (server) config table: named values), read from Resources/Table/RemoteConfig.txt.

namespace Qarth
{
    public static class TDRemoteConfigTable
    {
        static readonly TDRows<TDKeyValue> m_Rows = new TDRows<TDKeyValue>("RemoteConfig", TDKeyValue.GetFieldHeadIndex(), row => row.key);
        public static TDTableMetaData metaData { get { return m_Rows.metaData; } }
    }
}
