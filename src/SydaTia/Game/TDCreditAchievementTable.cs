/*
 * Loads and indexes the creditAchievement table. Parse rebuilds an id cache and an ordered list
 * from binary table data. InitAchievementServerDict must run after Parse to fill the serverId
 * dictionary that GetAchievementConf reads. All state is static and shared by every caller.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	public static class TDCreditAchievementTable
	{
		//servert的配置数据
		private static Dictionary<string, TDCreditAchievement> m_DictServerAchievements = new Dictionary<string, TDCreditAchievement>();
		public static Dictionary<string, TDCreditAchievement> dictServerAchievements
		{
			get { return m_DictServerAchievements; }
		}

		/// <summary>
		/// Registers Parse under the table name "creditAchievement" so a loader can call it.
		/// </summary>
		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "creditAchievement");
		private static Dictionary<int, TDCreditAchievement> m_DataCache = new Dictionary<int, TDCreditAchievement>();
		private static List<TDCreditAchievement> m_DataList = new List<TDCreditAchievement>();
		
		private static void CompleteRowAdd(TDCreditAchievement tdData)
		{
			
		}

		/// <summary>
		/// Copies rows from the list into the serverId dictionary. A serverId already in the
		/// dictionary keeps its existing entry.
		/// </summary>
		public static void InitAchievementServerDict(){
			for (int i = 0; i < m_DataList.Count; i++)
			{
				if (!m_DictServerAchievements.ContainsKey(m_DataList[i].serverId))
				{
					m_DictServerAchievements.Add(m_DataList[i].serverId, m_DataList[i]);
				}	
			}
		}

		/// <summary>
		/// Returns null when the serverId is absent.
		/// </summary>
		public static TDCreditAchievement GetAchievementConf(string serverId)
		{
			if (m_DictServerAchievements.ContainsKey(serverId))
			{
				return m_DictServerAchievements[serverId];
			}

			return null;
		}
		
		public static TDTableMetaData metaData
		{
			get { return m_MetaData; }
		}

		/// <summary>
		/// Clears the cache and list, then reads rowCount rows. The header map is resolved once and
		/// reused for every row.
		/// </summary>
		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			m_DataList.Clear();
			DataStreamReader dataReader = new DataStreamReader(fileData);
			int rowCount = dataReader.GetRowCount();
			int[] fieldIndex = dataReader.GetFieldIndex(TDCreditAchievement.GetFieldHeadIndex());

			for (int i = 0; i < rowCount; ++i)
			{
				TDCreditAchievement memberInstance = new TDCreditAchievement();
				memberInstance.ReadRow(dataReader, fieldIndex);
				OnAddRow(memberInstance);
				memberInstance.Reset();
				CompleteRowAdd(memberInstance);
			}

			Log.i(string.Format("Parse Success TDCreditAchievement"));
		}

		/// <summary>
		/// When an id repeats, the error is logged and the later row is dropped, so the first row
		/// with that id wins.
		/// </summary>
		private static void OnAddRow(TDCreditAchievement memberInstance)
		{
			int key = memberInstance.id;
			if (m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDCreditAchievementTable Id already exists {0}",key));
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

		/// <summary>
		/// Returns the same list instance that Parse clears and refills.
		/// </summary>
		public static List<TDCreditAchievement> dataList
		{
			get
			{
				return m_DataList;
			}
		}

		/// <summary>
		/// Logs a warning and returns null on a miss.
		/// </summary>
		public static TDCreditAchievement GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Log.w(string.Format("Can't find key {0} in TDCreditAchievement",key));
			return null;
		}
	}
}
