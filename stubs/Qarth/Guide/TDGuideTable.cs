// Stand-in for the Qarth framework's guide table (src/Resources/Table/Guide.txt), read like the game's own TD tables.
using System.Collections.Generic;

namespace Qarth
{
    public static class TDGuideTable
    {
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "Guide");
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
            m_DataList.Clear();

            DataStreamReader dataTableStream = new DataStreamReader(fileData);

            int totalRow = dataTableStream.GetRowCount();
            int[] filedIndex = dataTableStream.GetFieldIndex(TDGuide.GetFieldHeadIndex());

            for (int i = 0; i < totalRow; i++)
            {
                TDGuide memberInstance = new TDGuide();
                memberInstance.ReadRow(dataTableStream, filedIndex);
                OnAddRow(memberInstance);
                memberInstance.Reset();
            }
            m_DataList.Sort((a, b) => a.id.CompareTo(b.id));
            Log.i("Parse Success TDGuide");
        }

        static void OnAddRow(TDGuide memberInstance)
        {
            int key = memberInstance.id;
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invaild,  TDGuideTable Id already exists {0}", key));
                return;
            }
            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }

        static Dictionary<int, TDGuide> m_DataCache = new Dictionary<int, TDGuide>();
        static List<TDGuide> m_DataList = new List<TDGuide>();

        /// <summary>The guides in id order.</summary>
        public static List<TDGuide> dataList { get { return m_DataList; } }
    }
}
