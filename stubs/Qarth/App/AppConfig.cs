// Stand-in for the Qarth framework's AppConfig: the app's switches, read from the app config table
// (Resources/Table/AppConfig.txt, rows Key/Value). That table is read at once when the config is first needed,
// before the other tables load, since the language table's file name depends on it.
using System;

namespace Qarth
{
    public class AppConfig : TSingleton<AppConfig>
    {
        bool m_IsInit;

        public void InitAppConfig()
        {
            EnsureTable();
            Log.i("AppConfig: isGuideActive={0} language={1} dumpToFile={2}", isGuideActive, language, dumpToFile);
        }

        /// <summary>Whether the guides run (row IsGuideActive).</summary>
        public bool isGuideActive { get { return GetBool("IsGuideActive", false); } }

        /// <summary>Whether the log is also written to a file (row DumpToFile).</summary>
        public bool dumpToFile { get { return GetBool("DumpToFile", false); } }

        /// <summary>The language key, e.g. "en": the language table is read from Language_&lt;key&gt; (row Language).</summary>
        public string language
        {
            get
            {
                string value = GetString("Language");
                return string.IsNullOrEmpty(value) ? "en" : value;
            }
        }

        public string GetString(string key)
        {
            EnsureTable();
            var row = TDAppConfigTable.GetData(key);
            return row == null ? null : row.value;
        }

        public bool GetBool(string key, bool defaultValue)
        {
            string value = GetString(key);
            if (string.IsNullOrEmpty(value)) return defaultValue;
            value = value.Trim();
            if (value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase)) return true;
            if (value == "0" || value.Equals("false", StringComparison.OrdinalIgnoreCase)) return false;
            return defaultValue;
        }

        void EnsureTable()
        {
            if (m_IsInit) return;
            m_IsInit = true;
            if (TDAppConfigTable.count == 0) TableMgr.S.ReadSync(TDAppConfigTable.metaData);
        }
    }
}
