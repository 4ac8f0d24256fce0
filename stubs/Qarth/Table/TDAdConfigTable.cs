// Stand-in for the Qarth framework's TDAdConfigTable (the ad SDK config table: one ad interface a row), read from Resources/Table/AdConfig.txt.
using System.Collections.Generic;

namespace Qarth
{
    public static class TDAdConfigTable
    {
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "AdConfig");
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
            int[] filedIndex = dataTableStream.GetFieldIndex(TDAdConfig.GetFieldHeadIndex());

            for (int i = 0; i < totalRow; i++)
            {
                TDAdConfig memberInstance = new TDAdConfig();
                memberInstance.ReadRow(dataTableStream, filedIndex);
                OnAddRow(memberInstance);
                memberInstance.Reset();
            }

            Log.i("Parse Success TDAdConfig");
        }

        static void OnAddRow(TDAdConfig memberInstance)
        {
            string key = memberInstance.id;
            if (string.IsNullOrEmpty(key) || m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invaild,  TDAdConfigTable Id already exists or is empty {0}", key));
                return;
            }
            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }

        public static void Reload(byte[] fileData)
        {
            Parse(fileData);
        }

        static Dictionary<string, TDAdConfig> m_DataCache = new Dictionary<string, TDAdConfig>();
        static List<TDAdConfig> m_DataList = new List<TDAdConfig>();
        public static int count
        {
            get
            {
                return m_DataCache.Count;
            }
        }
        public static List<TDAdConfig> dataList
        {
            get
            {
                return m_DataList;
            }
        }
        public static TDAdConfig GetData(string key)
        {
            if (key != null && m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }
            Log.w(string.Format("Can't find key {0} in TDAdConfig", key));
            return null;
        }
    }
}
