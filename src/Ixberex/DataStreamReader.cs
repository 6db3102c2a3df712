using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Ixberex
{
    /// <summary>
    /// Reads a table file: UTF-8 text, tab-separated, the first line the column headers, then
    /// one row per line (`\r\n` works too; empty lines are skipped). A row is read column by
    /// column: MoreFieldOnRow gives the next column position of the current row, or -1 at the end
    /// of the row, after which the next call starts on the following row. The Read* calls read the
    /// cell at the current position; a column nobody reads is simply passed over.
    /// </summary>
    public class DataStreamReader
    {
        private readonly string[] m_Headers;
        private readonly List<string[]> m_Rows = new List<string[]>();
        private int m_RowIndex;
        private int m_ColumnIndex = -1;

        public DataStreamReader(byte[] data)
        {
            string text = data == null ? "" : Encoding.UTF8.GetString(data);
            if (text.Length > 0 && text[0] == '\uFEFF')
            {
                text = text.Substring(1);
            }

            string[] lines = text.Split('\n');
            m_Headers = new string[0];
            bool isHeader = true;
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].TrimEnd('\r');
                if (line.Trim().Length == 0)
                {
                    continue;
                }

                string[] cells = line.Split('\t');
                if (isHeader)
                {
                    isHeader = false;
                    for (int c = 0; c < cells.Length; c++)
                    {
                        cells[c] = cells[c].Trim();
                    }
                    m_Headers = cells;
                }
                else
                {
                    m_Rows.Add(cells);
                }
            }
        }

        public int GetRowCount()
        {
            return m_Rows.Count;
        }

        /// <summary>
        /// Maps each column position of the file to the row class's case index through its header
        /// names; a column whose header is not in headIndex maps to -1.
        /// </summary>
        public int[] GetFieldIndex(Dictionary<string, int> headIndex)
        {
            int[] result = new int[m_Headers.Length];
            for (int i = 0; i < m_Headers.Length; i++)
            {
                int index;
                result[i] = headIndex != null && headIndex.TryGetValue(m_Headers[i], out index) ? index : -1;
            }
            return result;
        }

        public int MoreFieldOnRow()
        {
            if (m_RowIndex >= m_Rows.Count)
            {
                return -1;
            }

            m_ColumnIndex++;
            if (m_ColumnIndex < m_Headers.Length)
            {
                return m_ColumnIndex;
            }

            m_ColumnIndex = -1;
            m_RowIndex++;
            return -1;
        }

        /// <summary>
        /// The cell as an int; an empty cell is 0, a decimal keeps its whole part.
        /// </summary>
        public int ReadInt()
        {
            string cell = CurrentCell().Trim();
            if (cell.Length == 0)
            {
                return 0;
            }

            int value;
            if (int.TryParse(cell, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }

            double number;
            if (double.TryParse(cell, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return (int)number;
            }

            Log.w("DataStreamReader: \"{0}\" in row {1} column {2} is not an int", cell, m_RowIndex + 1, HeaderName());
            return 0;
        }

        /// <summary>
        /// The cell as a float; an empty cell is 0.
        /// </summary>
        public float ReadFloat()
        {
            string cell = CurrentCell().Trim();
            if (cell.Length == 0)
            {
                return 0f;
            }

            float value;
            if (float.TryParse(cell, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }

            Log.w("DataStreamReader: \"{0}\" in row {1} column {2} is not a number", cell, m_RowIndex + 1, HeaderName());
            return 0f;
        }

        /// <summary>
        /// The cell's text; an empty cell is "".
        /// </summary>
        public string ReadString()
        {
            return CurrentCell();
        }

        private string CurrentCell()
        {
            if (m_RowIndex >= m_Rows.Count || m_ColumnIndex < 0)
            {
                return "";
            }

            string[] row = m_Rows[m_RowIndex];
            return m_ColumnIndex < row.Length ? row[m_ColumnIndex] : "";
        }

        private string HeaderName()
        {
            return m_ColumnIndex >= 0 && m_ColumnIndex < m_Headers.Length ? m_Headers[m_ColumnIndex] : "?";
        }
    }
}
