// Stand-in for the Qarth framework's TDLanguageTable: the texts the game shows, by key. The table is named "Language";
// the file read is Resources/Table/Language_<key>.txt for the app config's language key (GetLanguageMetaData), with
// columns Key and Value; "\n" written in a Value becomes a line break.
using System.Collections.Generic;

namespace Qarth
{
    public static class TDLanguageTable
    {
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "Language");
        public static TDTableMetaData metaData
        {
            get
            {
                return m_MetaData;
            }
        }

        /// <summary>The language table's metadata for the app config's language: file Language_&lt;key&gt;.</summary>
        public static TDTableMetaData GetLanguageMetaData()
        {
            return new TDTableMetaData(Parse, string.Format("{0}_{1}", m_MetaData.tableName, AppConfig.S.language));
        }

        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader dataTableStream = new DataStreamReader(fileData);

            int totalRow = dataTableStream.GetRowCount();
            int[] filedIndex = dataTableStream.GetFieldIndex(TDLanguage.GetFieldHeadIndex());

            for (int i = 0; i < totalRow; i++)
            {
                TDLanguage memberInstance = new TDLanguage();
                memberInstance.ReadRow(dataTableStream, filedIndex);
                OnAddRow(memberInstance);
                memberInstance.Reset();
            }

            Log.i("Parse Success TDLanguage");
        }

        static void OnAddRow(TDLanguage memberInstance)
        {
            string key = memberInstance.key;
            if (string.IsNullOrEmpty(key) || m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invaild,  TDLanguageTable Id already exists or is empty {0}", key));
                return;
            }
            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }

        public static void Reload(byte[] fileData)
        {
            Parse(fileData);
        }

        static Dictionary<string, TDLanguage> m_DataCache = new Dictionary<string, TDLanguage>();
        static List<TDLanguage> m_DataList = new List<TDLanguage>();
        public static int count
        {
            get
            {
                return m_DataCache.Count;
            }
        }
        public static List<TDLanguage> dataList
        {
            get
            {
                return m_DataList;
            }
        }
        public static TDLanguage GetData(string key)
        {
            if (key != null && m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }
            Log.w(string.Format("Can't find key {0} in TDLanguage", key));
            return null;
        }

        /// <summary>The text for key; a key the table lacks gives the key itself (and a warning), no key gives "".</summary>
        public static string Get(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                Log.w("TDLanguageTable.Get: no key");
                return "";
            }
            TDLanguage data;
            if (m_DataCache.TryGetValue(key, out data))
            {
                return data.value == null ? "" : data.value.Replace("\\n", "\n");
            }
            Log.w(string.Format("TDLanguageTable: no text for key {0}", key));
            return key;
        }
    }
}
