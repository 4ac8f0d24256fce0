/*
 * The talk rows (table "Talk"), keyed by their ID, written like the other TD*Table files.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public static class TDTalkTable
    {
        /// <summary>
        /// The metadata ties the table name "Talk" to Parse, so the holder of metaData can hand
        /// this class the table's bytes.
        /// </summary>
        private static TDTableMetaData m_MetaData = new TDTableMetaData(TDTalkTable.Parse, "Talk");
        public static TDTableMetaData metaData
        {
            get
            {
                return m_MetaData;
            }
        }

        /// <summary>
        /// The dictionary and the list share the same row objects. The dictionary answers GetData
        /// and count, and the list gives dataList in file order. Both are static and shared by all
        /// callers.
        /// </summary>
        private static Dictionary<int, TDTalk> m_DataCache = new Dictionary<int, TDTalk>();
        private static List<TDTalk> m_DataList = new List<TDTalk>();

        private static void CompleteRowAdd(TDTalk tdData)
        {
        }

        /// <summary>
        /// Clearing both collections first makes Parse, and so Reload, a full replacement of the
        /// loaded rows.
        /// </summary>
        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();
            DataStreamReader dataTableStream = new DataStreamReader(fileData);
            int totalRow = dataTableStream.GetRowCount();
            // The column positions found from the field heads are computed once and reused by
            // ReadRow for every row.
            int[] filedIndex = dataTableStream.GetFieldIndex(TDTalk.GetFieldHeadIndex());
            for (int i = 0; i < totalRow; i++)
            {
                TDTalk memberInstance = new TDTalk();
                memberInstance.ReadRow(dataTableStream, filedIndex);
                OnAddRow(memberInstance);
                // Reset and CompleteRowAdd are called on each row read, including one that
                // OnAddRow rejected.
                memberInstance.Reset();
                CompleteRowAdd(memberInstance);
            }
            Log.i(string.Format("Parse Success TDTalk"));
        }

        /// <summary>
        /// On a duplicate ID the first row wins and the later one is logged and kept out of both
        /// collections. For example, IDs 5, 5 and 7 give a count of 2.
        /// </summary>
        private static void OnAddRow(TDTalk memberInstance)
        {
            int key = memberInstance.iD;
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invaild,  TDTalkTable Id already exists {0}", key));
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
        /// Hands out the live list, so changes made through it are shared and are wiped by the next
        /// Parse.
        /// </summary>
        public static List<TDTalk> dataList
        {
            get
            {
                return m_DataList;
            }
        }

        /// <summary>
        /// A missing key is logged as a warning and yields null, not an exception.
        /// </summary>
        public static TDTalk GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }
            Log.w(string.Format("Can't find key {0} in TDTalk", key));
            return null;
        }
    }
}
