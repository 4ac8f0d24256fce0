// Stand-in for the Qarth framework's own table parsing: the rows of one of its tables, read with DataStreamReader as
// the game's TD*Table files read theirs, and kept by their string key; a repeated or empty key is refused with an error.
using System;
using System.Collections.Generic;

namespace Qarth
{
    public interface ITDRow
    {
        void ReadRow(DataStreamReader dataR, int[] filedIndex);
    }

    public class TDRows<T> where T : ITDRow, new()
    {
        readonly string m_Name;
        readonly Dictionary<string, int> m_HeadIndex;
        readonly Func<T, string> m_KeyOf;
        readonly Dictionary<string, T> m_DataCache = new Dictionary<string, T>();

        public TDRows(string tableName, Dictionary<string, int> headIndex, Func<T, string> keyOf)
        {
            m_Name = "TD" + tableName;
            m_HeadIndex = headIndex;
            m_KeyOf = keyOf;
            metaData = new TDTableMetaData(Parse, tableName);
        }

        public TDTableMetaData metaData { get; private set; }
        public int count { get { return m_DataCache.Count; } }

        public void Parse(byte[] fileData)
        {
            m_DataCache.Clear();

            DataStreamReader dataTableStream = new DataStreamReader(fileData);

            int totalRow = dataTableStream.GetRowCount();
            int[] filedIndex = dataTableStream.GetFieldIndex(m_HeadIndex);

            for (int i = 0; i < totalRow; i++)
            {
                T memberInstance = new T();
                memberInstance.ReadRow(dataTableStream, filedIndex);
                OnAddRow(memberInstance);
            }

            Log.i("Parse Success " + m_Name);
        }

        void OnAddRow(T memberInstance)
        {
            string key = m_KeyOf(memberInstance);
            if (string.IsNullOrEmpty(key) || m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invaild,  {0}Table Id already exists or is empty {1}", m_Name, key));
                return;
            }
            m_DataCache.Add(key, memberInstance);
        }

        public bool TryGetData(string key, out T data)
        {
            data = default(T);
            return key != null && m_DataCache.TryGetValue(key, out data);
        }

        public T GetData(string key)
        {
            T data;
            if (TryGetData(key, out data)) return data;
            Log.w(string.Format("Can't find key {0} in {1}", key, m_Name));
            return data;
        }
    }
}
