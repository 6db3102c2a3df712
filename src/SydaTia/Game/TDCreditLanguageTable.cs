using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// Texts of the credit module (creditLanguage), looked up by key.
	/// </summary>
	public static class TDCreditLanguageTable
	{
		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "creditLanguage");
		private static Dictionary<string, TDCreditConst> m_DataCache = new Dictionary<string, TDCreditConst>();

		public static TDTableMetaData GetLanguageMetaData()
		{
			return m_MetaData;
		}

		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			DataStreamReader dataReader = new DataStreamReader(fileData);
			int rowCount = dataReader.GetRowCount();
			int[] fieldIndex = dataReader.GetFieldIndex(TDCreditConst.GetFieldHeadIndex());

			for (int i = 0; i < rowCount; ++i)
			{
				TDCreditConst memberInstance = new TDCreditConst();
				memberInstance.ReadRow(dataReader, fieldIndex);
				OnAddRow(memberInstance);
			}

			Log.i(string.Format("Parse Success TDCreditLanguage"));
		}

		private static void OnAddRow(TDCreditConst memberInstance)
		{
			string key = memberInstance.key;
			if (string.IsNullOrEmpty(key) || m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDCreditLanguageTable Key empty or already exists {0}", key));
			}
			else
			{
				m_DataCache.Add(key, memberInstance);
			}
		}

		/// <summary>
		/// The text of key. An unknown key logs a warning and comes back as it is, so the screen
		/// shows the key instead of nothing.
		/// </summary>
		public static string Get(string key)
		{
			if (key != null && m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key].value;
			}
			Log.w(string.Format("Can't find key {0} in TDCreditLanguage", key));
			return key;
		}

		/// <summary>
		/// The text of key with {0}, {1}... replaced by args. Without args the text is returned
		/// as it is.
		/// </summary>
		public static string GetFormat(string key, params object[] args)
		{
			string text = Get(key);
			if (args == null || args.Length == 0 || text == null)
			{
				return text;
			}

			return string.Format(text, args);
		}
	}
}
