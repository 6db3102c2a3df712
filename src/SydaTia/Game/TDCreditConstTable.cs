/*
 * Loads the creditConst table and serves typed constant lookups. Parse builds an id cache and a
 * list. InitConst then copies the list into a key-to-value string dictionary, which GetKeyStr,
 * GetKeyInt and GetKeyBool read. Those getters see nothing until InitConst has run after a Parse.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	public static class TDCreditConstTable
	{
		private static Dictionary<string, string> m_CreditConsts = new Dictionary<string, string>();
		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "creditConst");
		private static Dictionary<int, TDCreditConst> m_DataCache = new Dictionary<int, TDCreditConst>();
		private static List<TDCreditConst> m_DataList = new List<TDCreditConst>();

		private static void CompleteRowAdd(TDCreditConst tdData)
		{

		}

		/// <summary>
		/// Rebuilds the dictionary from scratch. When a key repeats, the first row's value wins.
		/// </summary>
		public static void InitConst()
		{
			m_CreditConsts.Clear();
			for (int i = 0; i < m_DataList.Count; i++)
			{
				if (!m_CreditConsts.ContainsKey(m_DataList[i].key))
				{
					m_CreditConsts.Add(m_DataList[i].key, m_DataList[i].value);
				}
			}
		}

		/// <summary>
		/// Returns the raw string, or null if the key is absent.
		/// </summary>
		public static string GetKeyStr(string key)
		{
			if (m_CreditConsts.ContainsKey(key))
			{
				return m_CreditConsts[key];
			}

			return null;
		}

		/// <summary>
		/// A missing key gives 0. A present but non-numeric value makes int.Parse throw a
		/// FormatException.
		/// </summary>
		public static int GetKeyInt(string key)
		{
			if (m_CreditConsts.ContainsKey(key))
			{
				return int.Parse(m_CreditConsts[key]);
			}

			return 0;
		}

		public static bool GetKeyBool(string key)
		{
			// True only when the key exists and its value parses to more than 0: "1" gives true,
			// while "0" or a missing key gives false. A non-numeric value throws.
			return m_CreditConsts.ContainsKey(key) && int.Parse(m_CreditConsts[key]) > 0;
		}

		public static TDTableMetaData metaData
		{
			get { return m_MetaData; }
		}

		/// <summary>
		/// Clears the cache and list and re-reads every row. The constants dictionary is left
		/// unchanged until InitConst is called again.
		/// </summary>
		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			m_DataList.Clear();
			DataStreamReader dataReader = new DataStreamReader(fileData);
			int rowCount = dataReader.GetRowCount();
			int[] fieldIndex = dataReader.GetFieldIndex(TDCreditConst.GetFieldHeadIndex());

			for (int i = 0; i < rowCount; ++i)
			{
				TDCreditConst memberInstance = new TDCreditConst();
				memberInstance.ReadRow(dataReader, fieldIndex);
				OnAddRow(memberInstance);
				memberInstance.Reset();
				CompleteRowAdd(memberInstance);
			}

			Log.i(string.Format("Parse Success TDCreditConst"));
		}

		/// <summary>
		/// A duplicate id is logged and skipped, so the first row wins.
		/// </summary>
		private static void OnAddRow(TDCreditConst memberInstance)
		{
			int key = memberInstance.id;
			if (m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDCreditConstTable Id already exists {0}", key));
			}
			else
			{
				m_DataCache.Add(key, memberInstance);
				m_DataList.Add(memberInstance);
			}
		}

		public static void Reload(byte[] fileData)
		{
			Parse(fileData);
		}

		//------------------------------------------------
		// 通用查询接口
		//------------------------------------------------	
		public static int count
		{
			get
			{
				return m_DataCache.Count;
			}
		}

		public static List<TDCreditConst> dataList
		{
			get
			{
				return m_DataList;
			}
		}

		/// <summary>
		/// Logs a warning and returns null when the id is absent.
		/// </summary>
		public static TDCreditConst GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Log.w(string.Format("Can't find key {0} in TDCreditConst", key));
			return null;
		}
	}
}
