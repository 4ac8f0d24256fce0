// Stand-in for the Qarth framework's TDAppConfigTable (the app config table: named app switches that AppConfig reads), read from Resources/Table/AppConfig.txt.
using System.Collections.Generic;

namespace Qarth
{
    public static class TDAppConfigTable
    {
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "AppConfig");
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
            int[] filedIndex = dataTableStream.GetFieldIndex(TDAppConfig.GetFieldHeadIndex());

            for (int i = 0; i < totalRow; i++)
            {
                TDAppConfig memberInstance = new TDAppConfig();
                memberInstance.ReadRow(dataTableStream, filedIndex);
                OnAddRow(memberInstance);
                memberInstance.Reset();
            }

            Log.i("Parse Success TDAppConfig");
        }

        static void OnAddRow(TDAppConfig memberInstance)
        {
            string key = memberInstance.key;
            if (string.IsNullOrEmpty(key) || m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invaild,  TDAppConfigTable Id already exists or is empty {0}", key));
                return;
            }
            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }

        public static void Reload(byte[] fileData)
        {
            Parse(fileData);
        }

        static Dictionary<string, TDAppConfig> m_DataCache = new Dictionary<string, TDAppConfig>();
        static List<TDAppConfig> m_DataList = new List<TDAppConfig>();
        public static int count
        {
            get
            {
                return m_DataCache.Count;
            }
        }
        public static List<TDAppConfig> dataList
        {
            get
            {
                return m_DataList;
            }
        }
        public static TDAppConfig GetData(string key)
        {
            if (key != null && m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }
            Log.w(string.Format("Can't find key {0} in TDAppConfig", key));
            return null;
        }
    }
}
