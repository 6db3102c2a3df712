using System.Collections.Generic;
using SydaTia.Game;

namespace Ixberex
{
	/// <summary>
	/// The game's const table ("const"): values looked up by the name of a key enum value.
	/// </summary>
	public static class TDConstTable
	{
		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "const");
		private static Dictionary<string, string> m_Values = new Dictionary<string, string>();

		public static TDTableMetaData metaData
		{
			get { return m_MetaData; }
		}

		/// <summary>
		/// Rows with an empty Key are skipped; on a repeated Key the first row wins.
		/// </summary>
		public static void Parse(byte[] fileData)
		{
			m_Values.Clear();
			DataStreamReader dataReader = new DataStreamReader(fileData);
			int rowCount = dataReader.GetRowCount();
			int[] fieldIndex = dataReader.GetFieldIndex(TDCreditConst.GetFieldHeadIndex());

			for (int i = 0; i < rowCount; ++i)
			{
				TDCreditConst row = new TDCreditConst();
				row.ReadRow(dataReader, fieldIndex);
				if (string.IsNullOrEmpty(row.key))
				{
					continue;
				}

				if (m_Values.ContainsKey(row.key))
				{
					Log.e(string.Format("Invaild,  TDConstTable Key already exists {0}", row.key));
					continue;
				}
				m_Values.Add(row.key, row.value ?? "");
			}

			Log.i(string.Format("Parse Success TDConst"));
		}

		/// <summary>
		/// The Value of the row whose Key is key's name, or defaultValue when there is none.
		/// </summary>
		public static string QueryString<T>(T key, string defaultValue = "")
		{
			string value;
			if (key != null && m_Values.TryGetValue(key.ToString(), out value))
			{
				return value;
			}
			return defaultValue;
		}
	}
}
