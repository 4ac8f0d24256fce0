// Stand-in for a row of the Qarth framework's key/value tables (const, language, app config, remote config): a key and its value.
using System.Collections.Generic;

namespace Qarth
{
    public class TDKeyValue : ITDRow
    {
        private string m_Key;
        public string key { get { return m_Key; } }
        private string m_Value;
        public string value { get { return m_Value; } }


        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int headIndex = 0;
            while ((headIndex = dataR.MoreFieldOnRow()) != -1)
            {
                switch (filedIndex[headIndex])
                {
                case 0:
                    m_Key = dataR.ReadString();
                    break;
                case 1:
                    m_Value = dataR.ReadString();
                    break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> dict = new Dictionary<string, int>(2);
            dict.Add("Key", 0);
            dict.Add("Value", 1);
            return dict;
        }
    }
}
