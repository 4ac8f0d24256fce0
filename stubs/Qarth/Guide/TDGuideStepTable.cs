// Stand-in for the Qarth framework's guide step table (src/Resources/Table/GuideStep.txt), read like the game's own
// TD tables; GetStepsByGuideID gives a guide's steps in id order.
using System.Collections.Generic;

namespace Qarth
{
    public static class TDGuideStepTable
    {
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "GuideStep");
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
            m_GuideSteps.Clear();

            DataStreamReader dataTableStream = new DataStreamReader(fileData);

            int totalRow = dataTableStream.GetRowCount();
            int[] filedIndex = dataTableStream.GetFieldIndex(TDGuideStep.GetFieldHeadIndex());

            for (int i = 0; i < totalRow; i++)
            {
                TDGuideStep memberInstance = new TDGuideStep();
                memberInstance.ReadRow(dataTableStream, filedIndex);
                OnAddRow(memberInstance);
                memberInstance.Reset();
            }
            foreach (var list in m_GuideSteps.Values) list.Sort((a, b) => a.id.CompareTo(b.id));
            Log.i("Parse Success TDGuideStep");
        }

        static void OnAddRow(TDGuideStep memberInstance)
        {
            int key = memberInstance.id;
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invaild,  TDGuideStepTable Id already exists {0}", key));
                return;
            }
            m_DataCache.Add(key, memberInstance);
            if (!m_GuideSteps.TryGetValue(memberInstance.guideId, out var steps))
            {
                steps = new List<TDGuideStep>();
                m_GuideSteps.Add(memberInstance.guideId, steps);
            }
            steps.Add(memberInstance);
        }

        static Dictionary<int, TDGuideStep> m_DataCache = new Dictionary<int, TDGuideStep>();
        static Dictionary<int, List<TDGuideStep>> m_GuideSteps = new Dictionary<int, List<TDGuideStep>>();

        /// <summary>The steps of a guide in id order (empty when it has none).</summary>
        public static List<TDGuideStep> GetStepsByGuideID(int guideID)
        {
            if (m_GuideSteps.TryGetValue(guideID, out var steps)) return steps;
            return new List<TDGuideStep>();
        }
    }
}
