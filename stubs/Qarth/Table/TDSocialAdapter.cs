// Stand-in for a row of the Qarth framework's TDSocialAdapterTable (the social platform adapter table: one social platform a row).
using System.Collections.Generic;

namespace Qarth
{
    public class TDSocialAdapter : ITDRow
    {
        private string m_ID;
        public string id { get { return m_ID; } }
        private string m_Platform;
        public string platform { get { return m_Platform; } }
        private bool m_IsEnable = false;
        public bool isEnable { get { return m_IsEnable; } }


        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int headIndex = 0;
            while ((headIndex = dataR.MoreFieldOnRow()) != -1)
            {
                switch (filedIndex[headIndex])
                {
                case 0:
                    m_ID = dataR.ReadString();
                    break;
                case 1:
                    m_Platform = dataR.ReadString();
                    break;
                case 2:
                    m_IsEnable = dataR.ReadBool();
                    break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> dict = new Dictionary<string, int>(3);
            dict.Add("ID", 0);
            dict.Add("Platform", 1);
            dict.Add("IsEnable", 2);
            return dict;
        }
    }
}
