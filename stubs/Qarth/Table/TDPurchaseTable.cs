// Stand-in for the Qarth framework's TDPurchaseTable (the in-app purchase table: one real-money item a row, Price in cents), read from Resources/Table/Purchase.txt.
using System.Collections.Generic;

namespace Qarth
{
    public static class TDPurchaseTable
    {
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "Purchase");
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
            int[] filedIndex = dataTableStream.GetFieldIndex(TDPurchase.GetFieldHeadIndex());

            for (int i = 0; i < totalRow; i++)
            {
                TDPurchase memberInstance = new TDPurchase();
                memberInstance.ReadRow(dataTableStream, filedIndex);
                OnAddRow(memberInstance);
                memberInstance.Reset();
            }

            Log.i("Parse Success TDPurchase");
        }

        static void OnAddRow(TDPurchase memberInstance)
        {
            string key = memberInstance.id;
            if (string.IsNullOrEmpty(key) || m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invaild,  TDPurchaseTable Id already exists or is empty {0}", key));
                return;
            }
            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }

        public static void Reload(byte[] fileData)
        {
            Parse(fileData);
        }

        static Dictionary<string, TDPurchase> m_DataCache = new Dictionary<string, TDPurchase>();
        static List<TDPurchase> m_DataList = new List<TDPurchase>();
        public static int count
        {
            get
            {
                return m_DataCache.Count;
            }
        }
        public static List<TDPurchase> dataList
        {
            get
            {
                return m_DataList;
            }
        }
        public static TDPurchase GetData(string key)
        {
            if (key != null && m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }
            Log.w(string.Format("Can't find key {0} in TDPurchase", key));
            return null;
        }
    }
}
