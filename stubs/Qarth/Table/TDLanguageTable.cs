// Stand-in for the Qarth framework's TDLanguageTable: the texts the game shows, by key. The table is named "Language";
// the file read is Resources/Table/Language_<key>.txt for the app config's language key (GetLanguageMetaData), with
// columns Key and Value; "\n" written in a Value becomes a line break.
using System.Collections.Generic;

namespace Qarth
{
    public static class TDLanguageTable
    {
        static readonly TDRows<TDKeyValue> m_Rows = new TDRows<TDKeyValue>("Language", TDKeyValue.GetFieldHeadIndex(), row => row.key);
        public static TDTableMetaData metaData { get { return m_Rows.metaData; } }

        /// <summary>The language table's metadata for the app config's language: file Language_&lt;key&gt;.</summary>
        public static TDTableMetaData GetLanguageMetaData()
        {
            return new TDTableMetaData(Parse, string.Format("{0}_{1}", m_Rows.metaData.tableName, AppConfig.S.language));
        }

        public static void Parse(byte[] fileData) { m_Rows.Parse(fileData); }

        /// <summary>The text for key; a key the table lacks gives the key itself (and a warning), no key gives "".</summary>
        public static string Get(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                Log.w("TDLanguageTable.Get: no key");
                return "";
            }
            TDKeyValue data;
            if (m_Rows.TryGetData(key, out data))
            {
                return data.value == null ? "" : data.value.Replace("\\n", "\n");
            }
            Log.w(string.Format("TDLanguageTable: no text for key {0}", key));
            return key;
        }
    }
}
