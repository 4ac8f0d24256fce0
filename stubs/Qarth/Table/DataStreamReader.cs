// Stand-in for the Qarth framework's DataStreamReader: reads a table file, UTF-8 text, tab-separated, the first line
// the column names, then one row a line (empty lines skipped). A row class walks a row with MoreFieldOnRow, which gives
// the next column's index (-1 at the row's end, after which the next call starts the next row), and reads that cell.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Qarth
{
    public class DataStreamReader
    {
        readonly string[] m_Head;
        readonly List<string[]> m_Rows = new List<string[]>();
        int m_Row;
        int m_Col = -1;

        public DataStreamReader(byte[] data)
        {
            string text = data == null ? "" : Encoding.UTF8.GetString(data);
            if (text.Length > 0 && text[0] == '\uFEFF') text = text.Substring(1);
            var lines = text.Split('\n');
            bool isHead = true;
            foreach (var raw in lines)
            {
                string line = raw.TrimEnd('\r');
                if (line.Trim().Length == 0) continue;
                var cells = line.Split('\t');
                if (isHead)
                {
                    for (int i = 0; i < cells.Length; i++) cells[i] = cells[i].Trim();
                    m_Head = cells;
                    isHead = false;
                }
                else
                {
                    m_Rows.Add(cells);
                }
            }
            if (m_Head == null) m_Head = new string[0];
        }

        public int GetRowCount()
        {
            return m_Rows.Count;
        }

        /// <summary>For each column of the file, the field number the row class gives that column name; -1 if none.</summary>
        public int[] GetFieldIndex(Dictionary<string, int> head)
        {
            var result = new int[m_Head.Length];
            for (int i = 0; i < m_Head.Length; i++)
            {
                int field;
                result[i] = head != null && head.TryGetValue(m_Head[i], out field) ? field : -1;
            }
            return result;
        }

        /// <summary>The index of the next column on the current row, or -1 at its end (the next call starts the next row).</summary>
        public int MoreFieldOnRow()
        {
            if (m_Row >= m_Rows.Count) return -1;
            m_Col++;
            if (m_Col >= m_Head.Length)
            {
                m_Col = -1;
                m_Row++;
                return -1;
            }
            return m_Col;
        }

        string Cell()
        {
            if (m_Row >= m_Rows.Count || m_Col < 0) return "";
            var cells = m_Rows[m_Row];
            return m_Col < cells.Length ? cells[m_Col] : "";
        }

        public string ReadString()
        {
            return Cell();
        }

        public int ReadInt()
        {
            string s = Cell().Trim();
            if (s.Length == 0) return 0;
            int i;
            if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
            double d;
            if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return (int)d;
            Log.e("DataStreamReader: not an int '{0}' (row {1}, column {2})", s, m_Row + 1, ColumnName());
            return 0;
        }

        public float ReadFloat()
        {
            string s = Cell().Trim();
            if (s.Length == 0) return 0f;
            float f;
            if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
            Log.e("DataStreamReader: not a float '{0}' (row {1}, column {2})", s, m_Row + 1, ColumnName());
            return 0f;
        }

        string ColumnName()
        {
            return m_Col >= 0 && m_Col < m_Head.Length ? m_Head[m_Col] : "?";
        }
    }
}
