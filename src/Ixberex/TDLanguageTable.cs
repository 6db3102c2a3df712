using System.Collections.Generic;
using SydaTia.Game;

namespace Ixberex
{
	/// <summary>
	/// The game's language table ("language"): texts by key.
	/// </summary>
	public static class TDLanguageTable
	{
		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "language");
		private static Dictionary<string, string> m_Texts = new Dictionary<string, string>();

		public static TDTableMetaData metaData
		{
			get { return m_MetaData; }
		}

		/// <summary>
		/// Rows with an empty Key are skipped; on a repeated Key the first row wins.
		/// </summary>
		public static void Parse(byte[] fileData)
		{
			m_Texts.Clear();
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

				if (m_Texts.ContainsKey(row.key))
				{
					Log.e(string.Format("Invaild,  TDLanguageTable Key already exists {0}", row.key));
					continue;
				}
				m_Texts.Add(row.key, row.value ?? "");
			}

			Log.i(string.Format("Parse Success TDLanguage"));
		}

		/// <summary>
		/// The text of key; a missing key logs a warning and comes back as the key itself.
		/// </summary>
		public static string Get(string key)
		{
			string text;
			if (key != null && m_Texts.TryGetValue(key, out text))
			{
				return text;
			}

			Log.w(string.Format("TDLanguageTable: no text for key {0}", key));
			return key;
		}
	}
}
