// Stand-in for the Qarth framework's TDAdPlacementTable (the ad placement table: a place where the game shows an ad and the ad interface it uses), read from Resources/Table/AdPlacement.txt.
using System.Collections.Generic;

namespace Qarth
{
    public static class TDAdPlacementTable
    {
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "AdPlacement");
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
            int[] filedIndex = dataTableStream.GetFieldIndex(TDAdPlacement.GetFieldHeadIndex());

            for (int i = 0; i < totalRow; i++)
            {
                TDAdPlacement memberInstance = new TDAdPlacement();
                memberInstance.ReadRow(dataTableStream, filedIndex);
                OnAddRow(memberInstance);
                memberInstance.Reset();
            }

            Log.i("Parse Success TDAdPlacement");
        }

        static void OnAddRow(TDAdPlacement memberInstance)
        {
            string key = memberInstance.id;
            if (string.IsNullOrEmpty(key) || m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invaild,  TDAdPlacementTable Id already exists or is empty {0}", key));
                return;
            }
            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }

        public static void Reload(byte[] fileData)
        {
            Parse(fileData);
        }

        static Dictionary<string, TDAdPlacement> m_DataCache = new Dictionary<string, TDAdPlacement>();
        static List<TDAdPlacement> m_DataList = new List<TDAdPlacement>();
        public static int count
        {
            get
            {
                return m_DataCache.Count;
            }
        }
        public static List<TDAdPlacement> dataList
        {
            get
            {
                return m_DataList;
            }
        }
        public static TDAdPlacement GetData(string key)
        {
            if (key != null && m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }
            Log.w(string.Format("Can't find key {0} in TDAdPlacement", key));
            return null;
        }
    }
}
