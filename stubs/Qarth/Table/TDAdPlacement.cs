// Stand-in for a row of the Qarth framework's TDAdPlacementTable (the ad placement table: a place where the game shows an ad and the ad interface it uses).
using System.Collections.Generic;

namespace Qarth
{
    public class TDAdPlacement : ITDRow
    {
        private string m_ID;
        public string id { get { return m_ID; } }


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
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> dict = new Dictionary<string, int>(1);
            dict.Add("ID", 0);
            return dict;
        }
    }
}
