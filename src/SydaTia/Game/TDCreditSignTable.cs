/*
 * Loads the creditSign table and indexes it two ways. Parse clears the id dictionary and the list,
 * reads each row and lets OnAddRow keep the first row per id. InitServerDict then copies rows that
 * have a server id into a third dictionary, so it has to run after Parse. GetData looks up by day,
 * and GetConfByServerId looks up by server id.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// Seven-day sign-in (creditSign), by day and by server id.
	/// </summary>
	public static class TDCreditSignTable
	{
		//server id 到配置的索引
		private static Dictionary<string, TDCreditSign> m_DictServerSigns = new Dictionary<string, TDCreditSign>();

		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "creditSign");
		private static Dictionary<int, TDCreditSign> m_DataCache = new Dictionary<int, TDCreditSign>();
		private static List<TDCreditSign> m_DataList = new List<TDCreditSign>();

		/// <summary>
		/// Builds the server id index from the parsed rows; call it after the table is loaded. A
		/// repeated server id keeps the first row.
		/// </summary>
		public static void InitServerDict()
		{
			for (int i = 0; i < m_DataList.Count; i++)
			{
				// Null and empty server ids are not indexed, which also keeps a null key away from
				// Add, since Dictionary rejects null keys.
				if (!string.IsNullOrEmpty(m_DataList[i].serverID) && !m_DictServerSigns.ContainsKey(m_DataList[i].serverID))
				{
					m_DictServerSigns.Add(m_DataList[i].serverID, m_DataList[i]);
				}
			}
		}

		/// <summary>
		/// Returns null for an unknown server id.
		/// </summary>
		public static TDCreditSign GetConfByServerId(string serverId)
		{
			// The null test comes first because Dictionary.ContainsKey throws on a null key.
			if (serverId != null && m_DictServerSigns.ContainsKey(serverId))
			{
				return m_DictServerSigns[serverId];
			}

			return null;
		}

		public static TDTableMetaData metaData
		{
			get { return m_MetaData; }
		}

		public static void Parse(byte[] fileData)
		{
			// Clearing makes a second Parse replace the rows.
			m_DataCache.Clear();
			m_DataList.Clear();
			DataStreamReader dataReader = new DataStreamReader(fileData);
			int rowCount = dataReader.GetRowCount();
			int[] fieldIndex = dataReader.GetFieldIndex(TDCreditSign.GetFieldHeadIndex());

			for (int i = 0; i < rowCount; ++i)
			{
				TDCreditSign memberInstance = new TDCreditSign();
				memberInstance.ReadRow(dataReader, fieldIndex);
				OnAddRow(memberInstance);
			}

			Log.i(string.Format("Parse Success TDCreditSign"));
		}

		private static void OnAddRow(TDCreditSign memberInstance)
		{
			int key = memberInstance.id;
			// A repeated day id is logged as an error; the first row stays in both stores.
			if (m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDCreditSignTable Id already exists {0}",key));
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

		public static List<TDCreditSign> dataList
		{
			get
			{
				return m_DataList;
			}
		}

		public static TDCreditSign GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			// An unknown day logs a warning and gives null.
			Log.w(string.Format("Can't find key {0} in TDCreditSign",key));
			return null;
		}
	}
}
