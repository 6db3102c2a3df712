/*
 * Loads the creditJackpotItem table and indexes it two ways. Parse fills a static id cache and
 * list. InitServerDict, called afterwards, rebuilds a dictionary keyed by portId that
 * GetAchievementConf and dictServerJPTask read. Reload simply calls Parse again, which leaves the
 * portId dictionary unchanged until InitServerDict runs.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	public static class TDCreditJackpotItemTable
	{
		private static Dictionary<string, TDCreditJackpotItem> m_DictServerDrawItem = new Dictionary<string, TDCreditJackpotItem>();
		/// <summary>
		/// Returns the same portId dictionary that InitServerDict fills.
		/// </summary>
		public static Dictionary<string, TDCreditJackpotItem> dictServerJPTask
		{
			get { return m_DictServerDrawItem; }
		}

		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "creditJackpotItem");
		private static Dictionary<int, TDCreditJackpotItem> m_DataCache = new Dictionary<int, TDCreditJackpotItem>();
		private static List<TDCreditJackpotItem> m_DataList = new List<TDCreditJackpotItem>();
		private static List<TDCreditJackpotItem> m_LstCreditDrawItem;
		
		private static void CompleteRowAdd(TDCreditJackpotItem tdData)
		{
			
		}

		/// <summary>
		/// Clears and rebuilds the dictionary from the list. When a portId repeats, the first row's
		/// item wins.
		/// </summary>
		public static void InitServerDict(){
			m_DictServerDrawItem.Clear();
			for (int i = 0; i < m_DataList.Count; i++)
			{
				if (!m_DictServerDrawItem.ContainsKey(m_DataList[i].portId))
				{
					m_DictServerDrawItem.Add(m_DataList[i].portId, m_DataList[i]);
				}	
			}
		}

		/// <summary>
		/// Looks the argument up as a portId and returns null when it is absent.
		/// </summary>
		public static TDCreditJackpotItem GetAchievementConf(string serverId)
		{
			if (m_DictServerDrawItem.ContainsKey(serverId))
			{
				return m_DictServerDrawItem[serverId];
			}

			return null;
		}
		
		/// <summary>
		/// Checks the id cache without logging, unlike GetData.
		/// </summary>
		public static bool IsContainsKey(int key)
		{
			return m_DataCache.ContainsKey(key);
		}

		public static TDTableMetaData metaData
		{
			get { return m_MetaData; }
		}

		/// <summary>
		/// Clears the cache and list and reads every row in file order with one shared header map.
		/// </summary>
		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			m_DataList.Clear();
			DataStreamReader dataReader = new DataStreamReader(fileData);
			int rowCount = dataReader.GetRowCount();
			int[] fieldIndex = dataReader.GetFieldIndex(TDCreditJackpotItem.GetFieldHeadIndex());

			for (int i = 0; i < rowCount; ++i)
			{
				TDCreditJackpotItem memberInstance = new TDCreditJackpotItem();
				memberInstance.ReadRow(dataReader, fieldIndex);
				OnAddRow(memberInstance);
				memberInstance.Reset();
				CompleteRowAdd(memberInstance);
			}

			Log.i(string.Format("Parse Success TDCreditJackpotItem"));
		}

		/// <summary>
		/// A duplicate id is logged as an error and the later row is discarded.
		/// </summary>
		private static void OnAddRow(TDCreditJackpotItem memberInstance)
		{
			int key = memberInstance.id;
			if (m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDCreditJackpotItemTable Id already exists {0}",key));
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

		public static List<TDCreditJackpotItem> dataList
		{
			get
			{
				return m_DataList;
			}
		}

		/// <summary>
		/// Logs a warning and returns null for an unknown id. Use IsContainsKey to test quietly.
		/// </summary>
		public static TDCreditJackpotItem GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Log.w(string.Format("Can't find key {0} in TDCreditJackpotItem",key));
			return null;
		}
	}
}
