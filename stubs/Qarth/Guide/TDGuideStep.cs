// Stand-in for the Qarth framework's guide step table row (table "GuideStep"): a step's id, its guide and its
// commands. Command: one or more "ClassName" or "ClassName:param1|param2", separated by ';', run together.
using System.Collections.Generic;

namespace Qarth
{
    public class TDGuideStep
    {
        private EInt m_Id = 0;
        public int id { get { return m_Id; } }
        private EInt m_GuideId = 0;
        public int guideId { get { return m_GuideId; } }
        private string m_Command;
        public string command { get { return m_Command; } }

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
                        m_GuideId = dataR.ReadInt();
                        break;
                    case 2:
                        m_Command = dataR.ReadString();
                        break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> dict = new Dictionary<string, int>(3);
            dict.Add("Id", 0);
            dict.Add("GuideId", 1);
            dict.Add("Command", 2);
            return dict;
        }
    }
}
