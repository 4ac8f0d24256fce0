// Stand-in for the Qarth framework's guide table row (table "Guide"): a guide's id and its triggers.
// Trigger: one or more "ClassName" or "ClassName:param1|param2", separated by ';'; the guide starts when all are ready.
using System.Collections.Generic;

namespace Qarth
{
    public class TDGuide
    {
        private EInt m_Id = 0;
        public int id { get { return m_Id; } }
        private string m_Trigger;
        public string trigger { get { return m_Trigger; } }

        public void Reset()
        {
        }

        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int headIndex = 0;
            while ((headIndex = dataR.MoreFieldOnRow()) != -1)
            {
                switch (filedIndex[headIndex])
                {
                    case 0:
                        m_Id = dataR.ReadInt();
                        break;
                    case 1:
                        m_Trigger = dataR.ReadString();
                        break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> dict = new Dictionary<string, int>(2);
            dict.Add("Id", 0);
            dict.Add("Trigger", 1);
            return dict;
        }
    }
}
