// Stand-in for the Qarth framework's TDSocialAdapterTable (the social platform adapter table: one social platform a row), read from Resources/Table/SocialAdapter.txt.
using System.Collections.Generic;

namespace Qarth
{
    public static class TDSocialAdapterTable
    {
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "SocialAdapter");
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
            int[] filedIndex = dataTableStream.GetFieldIndex(TDSocialAdapter.GetFieldHeadIndex());

            for (int i = 0; i < totalRow; i++)
            {
                TDSocialAdapter memberInstance = new TDSocialAdapter();
                memberInstance.ReadRow(dataTableStream, filedIndex);
                OnAddRow(memberInstance);
                memberInstance.Reset();
            }

            Log.i("Parse Success TDSocialAdapter");
        }

        static void OnAddRow(TDSocialAdapter memberInstance)
        {
            string key = memberInstance.id;
            if (string.IsNullOrEmpty(key) || m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invaild,  TDSocialAdapterTable Id already exists or is empty {0}", key));
                return;
            }
            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }

        public static void Reload(byte[] fileData)
        {
            Parse(fileData);
        }

        static Dictionary<string, TDSocialAdapter> m_DataCache = new Dictionary<string, TDSocialAdapter>();
        static List<TDSocialAdapter> m_DataList = new List<TDSocialAdapter>();
        public static int count
        {
            get
            {
                return m_DataCache.Count;
            }
        }
        public static List<TDSocialAdapter> dataList
        {
            get
            {
                return m_DataList;
            }
        }
        public static TDSocialAdapter GetData(string key)
        {
            if (key != null && m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }
            Log.w(string.Format("Can't find key {0} in TDSocialAdapter", key));
            return null;
        }
    }
}
