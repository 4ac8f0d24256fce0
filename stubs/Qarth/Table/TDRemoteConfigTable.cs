// Stand-in for the Qarth framework's TDRemoteConfigTable (the remote (server) config table: named values), read from Resources/Table/RemoteConfig.txt.
using System.Collections.Generic;

namespace Qarth
{
    public static class TDRemoteConfigTable
    {
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "RemoteConfig");
        public static TDTableMetaData metaData
        {
            get
            {
                return m_MetaData;
            }
        }

        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader dataTableStream = new DataStreamReader(fileData);

            int totalRow = dataTableStream.GetRowCount();
            int[] filedIndex = dataTableStream.GetFieldIndex(TDRemoteConfig.GetFieldHeadIndex());

            for (int i = 0; i < totalRow; i++)
            {
                TDRemoteConfig memberInstance = new TDRemoteConfig();
                memberInstance.ReadRow(dataTableStream, filedIndex);
                OnAddRow(memberInstance);
                memberInstance.Reset();
            }

            Log.i("Parse Success TDRemoteConfig");
        }

        static void OnAddRow(TDRemoteConfig memberInstance)
        {
            string key = memberInstance.key;
            if (string.IsNullOrEmpty(key) || m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invaild,  TDRemoteConfigTable Id already exists or is empty {0}", key));
                return;
            }
            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }

        public static void Reload(byte[] fileData)
        {
            Parse(fileData);
        }

        static Dictionary<string, TDRemoteConfig> m_DataCache = new Dictionary<string, TDRemoteConfig>();
        static List<TDRemoteConfig> m_DataList = new List<TDRemoteConfig>();
        public static int count
        {
            get
            {
                return m_DataCache.Count;
            }
        }
        public static List<TDRemoteConfig> dataList
        {
            get
            {
                return m_DataList;
            }
        }
        public static TDRemoteConfig GetData(string key)
        {
            if (key != null && m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }
            Log.w(string.Format("Can't find key {0} in TDRemoteConfig", key));
            return null;
        }
    }
}
