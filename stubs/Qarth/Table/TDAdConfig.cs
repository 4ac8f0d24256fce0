// Stand-in for a row of the Qarth framework's TDAdConfigTable (the ad SDK config table: one ad interface a row).
using System.Collections.Generic;

namespace Qarth
{
    public class TDAdConfig : ITDRow
    {
        private string m_ID;
        public string id { get { return m_ID; } }
        private string m_AdType;
        public string adType { get { return m_AdType; } }
        private string m_Platform;
        public string platform { get { return m_Platform; } }
        private string m_UnitID;
        public string unitID { get { return m_UnitID; } }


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
                    m_AdType = dataR.ReadString();
                    break;
                case 2:
                    m_Platform = dataR.ReadString();
                    break;
                case 3:
                    m_UnitID = dataR.ReadString();
                    break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> dict = new Dictionary<string, int>(4);
            dict.Add("ID", 0);
            dict.Add("AdType", 1);
            dict.Add("Platform", 2);
            dict.Add("UnitID", 3);
            return dict;
        }
    }
}
