/*
 * Reads the creditJPTask table into rows held both by integer id and, in file order, in a list.
 * Parse clears both and refills them through OnAddRow, which keeps the first row of any repeated
 * id. InitAchievementServerDict then builds a second index by server id from that list. Lookups by
 * either key return null when the key is unknown.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// Jackpot activity tasks (creditJPTask), by id and by server id.
	/// </summary>
	public static class TDCreditJPTaskTable
	{
		//server id 到配置的索引
		private static Dictionary<string, TDCreditJPTask> m_DictServerJPTasks = new Dictionary<string, TDCreditJPTask>();

		/// <summary>
		/// The two collections below are filled only by OnAddRow, so they always hold the same
		/// rows, and the list keeps file order.
		/// </summary>
		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "creditJPTask");
		private static Dictionary<int, TDCreditJPTask> m_DataCache = new Dictionary<int, TDCreditJPTask>();
		private static List<TDCreditJPTask> m_DataList = new List<TDCreditJPTask>();

		/// <summary>
		/// Builds the server id index from the parsed rows; call it after the table is loaded. A
		/// repeated server id keeps the first row.
		/// </summary>
		public static void InitAchievementServerDict()
		{
			for (int i = 0; i < m_DataList.Count; i++)
			{
				// Because m_DataList is in file order, the first row for a server id is its
				// earliest row in the file; rows with an empty server id get no entry.
				if (!string.IsNullOrEmpty(m_DataList[i].serverId) && !m_DictServerJPTasks.ContainsKey(m_DataList[i].serverId))
				{
					m_DictServerJPTasks.Add(m_DataList[i].serverId, m_DataList[i]);
				}
			}
		}

		/// <summary>
		/// Returns null for an unknown server id.
		/// </summary>
		public static TDCreditJPTask GetAchievementConf(string serverId)
		{
			if (serverId != null && m_DictServerJPTasks.ContainsKey(serverId))
			{
				return m_DictServerJPTasks[serverId];
			}

			return null;
		}

		public static TDTableMetaData metaData
		{
			get { return m_MetaData; }
		}

		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			m_DataList.Clear();
			DataStreamReader dataReader = new DataStreamReader(fileData);
			int rowCount = dataReader.GetRowCount();
			int[] fieldIndex = dataReader.GetFieldIndex(TDCreditJPTask.GetFieldHeadIndex());

			for (int i = 0; i < rowCount; ++i)
			{
				TDCreditJPTask memberInstance = new TDCreditJPTask();
				memberInstance.ReadRow(dataReader, fieldIndex);
				OnAddRow(memberInstance);
			}

			Log.i(string.Format("Parse Success TDCreditJPTask"));
		}

		private static void OnAddRow(TDCreditJPTask memberInstance)
		{
			int key = memberInstance.id;
			// A later row with an id already seen is logged and dropped, so it never reaches
			// dataList or the server id index.
			if (m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDCreditJPTaskTable Id already exists {0}",key));
			}
			else
			{			
				m_DataCache.Add(key, memberInstance);
				m_DataList.Add(memberInstance);
			}		
		}

		//------------------------------------------------
		// 通用查询接口
		//------------------------------------------------	
		public static int count
		{
			get
			{
				// Since duplicates are dropped, this always equals dataList.Count.
				return m_DataCache.Count;
			}
		}

		public static List<TDCreditJPTask> dataList
		{
			get
			{
				return m_DataList;
			}
		}

		public static TDCreditJPTask GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			// Unlike GetAchievementConf, an unknown id here also logs a warning.
			Log.w(string.Format("Can't find key {0} in TDCreditJPTask",key));
			return null;
		}
	}
}
