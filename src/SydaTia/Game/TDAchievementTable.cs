/*
 * The achievement rows (table "Achievement"), keyed by their ID, written like the other TD*Table
 * files.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public static class TDAchievementTable
    {
        /// <summary>
        /// Pairs Parse with the table name "Achievement" in the metadata that metaData hands out,
        /// so whoever holds that metadata can feed this class the table's bytes.
        /// </summary>
        private static TDTableMetaData m_MetaData = new TDTableMetaData(TDAchievementTable.Parse, "Achievement");
        public static TDTableMetaData metaData
        {
            get
            {
                return m_MetaData;
            }
        }

        /// <summary>
        /// m_DataCache and m_DataList hold the same row objects. The dictionary serves GetData and
        /// count, and the list keeps the rows in file order for dataList. Both are static, so every
        /// caller shares one set of rows.
        /// </summary>
        private static Dictionary<int, TDAchievement> m_DataCache = new Dictionary<int, TDAchievement>();
        private static List<TDAchievement> m_DataList = new List<TDAchievement>();

        private static void CompleteRowAdd(TDAchievement tdData)
        {
        }

        /// <summary>
        /// Both collections are cleared before any row is read, so a second call, such as Reload,
        /// replaces the old rows instead of adding to them.
        /// </summary>
        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();
            DataStreamReader dataTableStream = new DataStreamReader(fileData);
            int totalRow = dataTableStream.GetRowCount();
            // filedIndex is worked out once from the field heads and given to each row's ReadRow,
            // so every row reads its columns from the same positions.
            int[] filedIndex = dataTableStream.GetFieldIndex(TDAchievement.GetFieldHeadIndex());
            for (int i = 0; i < totalRow; i++)
            {
                TDAchievement memberInstance = new TDAchievement();
                memberInstance.ReadRow(dataTableStream, filedIndex);
                OnAddRow(memberInstance);
                // Reset and CompleteRowAdd run for every row read, whether OnAddRow kept it or
                // dropped it as a duplicate.
                memberInstance.Reset();
                CompleteRowAdd(memberInstance);
            }
            Log.i(string.Format("Parse Success TDAchievement"));
        }

        /// <summary>
        /// A repeated ID keeps the first row. The later row is logged and goes into neither
        /// collection, so count and dataList.Count stay equal. For example, rows with IDs 1, 2 and
        /// 1 leave a count of 2.
        /// </summary>
        private static void OnAddRow(TDAchievement memberInstance)
        {
            int key = memberInstance.iD;
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invaild,  TDAchievementTable Id already exists {0}", key));
                return;
            }
            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }

        public static void Reload(byte[] fileData)
        {
            Parse(fileData);
        }

        public static int count
        {
            get
            {
                return m_DataCache.Count;
            }
        }

        /// <summary>
        /// Returns the list itself, not a copy. A change a caller makes shows up for every later
        /// reader, and the next Parse empties it.
        /// </summary>
        public static List<TDAchievement> dataList
        {
            get
            {
                return m_DataList;
            }
        }

        /// <summary>
        /// An unknown key logs a warning and returns null rather than throwing, so callers get null
        /// for an ID the table lacks.
        /// </summary>
        public static TDAchievement GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }
            Log.w(string.Format("Can't find key {0} in TDAchievement", key));
            return null;
        }
    }
}
