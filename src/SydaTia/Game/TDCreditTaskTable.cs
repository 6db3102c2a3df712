/*
 * Loads the creditTask table and indexes it by id and by server id. Parse empties the id
 * dictionary and the list and passes each row it reads to OnAddRow, which keeps the first row per
 * id in file order. InitTaskServerDict must run after Parse, since it builds the server index from
 * the list. GetData looks up by id, and GetTaskConf looks up by server id.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// Daily tasks (creditTask), by id and by server id.
	/// </summary>
	public static class TDCreditTaskTable
	{
		//server id 到配置的索引
		private static Dictionary<string, TDCreditTask> m_DictServerTasks = new Dictionary<string, TDCreditTask>();

		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "creditTask");
		private static Dictionary<int, TDCreditTask> m_DataCache = new Dictionary<int, TDCreditTask>();
		private static List<TDCreditTask> m_DataList = new List<TDCreditTask>();

		/// <summary>
		/// Builds the server id index from the parsed rows; call it after the table is loaded. A
		/// repeated server id keeps the first row.
		/// </summary>
		public static void InitTaskServerDict()
		{
			for (int i = 0; i < m_DataList.Count; i++)
			{
				// Skipping null and empty server ids keeps Add from getting a null key, which
				// Dictionary rejects.
				if (!string.IsNullOrEmpty(m_DataList[i].serverId) && !m_DictServerTasks.ContainsKey(m_DataList[i].serverId))
				{
					m_DictServerTasks.Add(m_DataList[i].serverId, m_DataList[i]);
				}
			}
		}

		/// <summary>
		/// Returns null for an unknown server id.
		/// </summary>
		public static TDCreditTask GetTaskConf(string serverId)
		{
			// Testing for null first matters: ContainsKey throws on a null key, so a null server
			// id gives null here.
			if (serverId != null && m_DictServerTasks.ContainsKey(serverId))
			{
				return m_DictServerTasks[serverId];
			}

			return null;
		}

		public static TDTableMetaData metaData
		{
			get { return m_MetaData; }
		}

		public static void Parse(byte[] fileData)
		{
			// Clearing lets a repeated Parse replace the earlier rows.
			m_DataCache.Clear();
			m_DataList.Clear();
			DataStreamReader dataReader = new DataStreamReader(fileData);
			int rowCount = dataReader.GetRowCount();
			int[] fieldIndex = dataReader.GetFieldIndex(TDCreditTask.GetFieldHeadIndex());

			for (int i = 0; i < rowCount; ++i)
			{
				TDCreditTask memberInstance = new TDCreditTask();
				memberInstance.ReadRow(dataReader, fieldIndex);
				OnAddRow(memberInstance);
			}

			Log.i(string.Format("Parse Success TDCreditTask"));
		}

		private static void OnAddRow(TDCreditTask memberInstance)
		{
			int key = memberInstance.id;
			// A repeated id is logged as an error and its row dropped, so both stores hold only
			// the first row.
			if (m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDCreditTaskTable Id already exists {0}",key));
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
				return m_DataCache.Count;
			}
		}

		public static List<TDCreditTask> dataList
		{
			get
			{
				return m_DataList;
			}
		}

		public static TDCreditTask GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			// An unknown id logs a warning and gives null.
			Log.w(string.Format("Can't find key {0} in TDCreditTask",key));
			return null;
		}
	}
}
