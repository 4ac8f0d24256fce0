// Stand-in for the Qarth framework's TDTableMetaData: a table's file name (Resources/Table/<tableName>.txt) and the
// parse function that fills the table from that file's bytes.
using System;

namespace Qarth
{
    public class TDTableMetaData
    {
        readonly Action<byte[]> m_OnParse;
        readonly string m_TableName;

        public TDTableMetaData(Action<byte[]> parse, string tableName)
        {
            m_OnParse = parse;
            m_TableName = tableName;
        }

        public string tableName { get { return m_TableName; } }

        public Action<byte[]> onParse { get { return m_OnParse; } }
    }
}
