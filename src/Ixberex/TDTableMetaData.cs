using System;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A data table's name and its parser. LoadAll reads each table's file,
    /// `Resources/Data/&lt;tableName&gt;` (a TextAsset), and hands its bytes to the parser.
    /// </summary>
    public class TDTableMetaData
    {
        private const string TABLE_FOLDER = "Data/";

        private readonly Action<byte[]> m_ParseCallback;
        private readonly string m_TableName;

        public TDTableMetaData(Action<byte[]> parseCallback, string tableName)
        {
            m_ParseCallback = parseCallback;
            m_TableName = tableName;
        }

        public Action<byte[]> parseCallback
        {
            get { return m_ParseCallback; }
        }

        public string tableName
        {
            get { return m_TableName; }
        }

        /// <summary>
        /// Loads every table of the list in order. A missing file or a parser that throws is
        /// logged as an error and the next table still loads. Returns how many tables parsed.
        /// </summary>
        public static int LoadAll(TDTableMetaData[] list)
        {
            if (list == null)
            {
                return 0;
            }

            int loaded = 0;
            for (int i = 0; i < list.Length; i++)
            {
                TDTableMetaData meta = list[i];
                if (meta == null)
                {
                    Log.e("TDTableMetaData: entry {0} of the table list is null", i);
                    continue;
                }

                TextAsset asset = Resources.Load<TextAsset>(TABLE_FOLDER + meta.tableName);
                if (asset == null)
                {
                    Log.e("TDTableMetaData: table file {0}{1} not found", TABLE_FOLDER, meta.tableName);
                    continue;
                }

                try
                {
                    meta.parseCallback(asset.bytes);
                    loaded++;
                    Log.i("TDTableMetaData: table {0} loaded", meta.tableName);
                }
                catch (Exception e)
                {
                    Log.e("TDTableMetaData: table {0} failed to parse: {1}", meta.tableName, e);
                }
            }
            return loaded;
        }
    }
}
