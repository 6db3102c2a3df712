/*
 * Loads the upgradeItem table, keyed by car level. Parse clears the stores and passes each row it
 * reads to OnAddRow, which keeps the first row per level. GetLvlItem and GetData do the same
 * lookup, but only GetData logs a warning on a miss; UpgradeItemData.GetIntPrice uses GetLvlItem
 * and logs its own warning.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// Car levels (upgradeItem), keyed by level, in file order.
	/// </summary>
	public static class TDUpgradeItemTable
	{
		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "upgradeItem");
		private static Dictionary<int, TDUpgradeItem> m_DataCache = new Dictionary<int, TDUpgradeItem>();
		private static List<TDUpgradeItem> m_DataList = new List<TDUpgradeItem>();

		/// <summary>
		/// The row of a car level, or null (without a warning) when the level has no row.
		/// </summary>
		public static TDUpgradeItem GetLvlItem(int level)
		{
			if (m_DataCache.ContainsKey(level))
			{
				return m_DataCache[level];
			}

			return null;
		}

		public static TDTableMetaData metaData
		{
			get { return m_MetaData; }
		}

		public static void Parse(byte[] fileData)
		{
			// Clearing first lets parsing again replace the earlier levels.
			m_DataCache.Clear();
			m_DataList.Clear();
			DataStreamReader dataReader = new DataStreamReader(fileData);
			int rowCount = dataReader.GetRowCount();
			int[] fieldIndex = dataReader.GetFieldIndex(TDUpgradeItem.GetFieldHeadIndex());

			for (int i = 0; i < rowCount; ++i)
			{
				TDUpgradeItem memberInstance = new TDUpgradeItem();
				memberInstance.ReadRow(dataReader, fieldIndex);
				OnAddRow(memberInstance);
			}

			Log.i(string.Format("Parse Success TDUpgradeItem"));
		}

		private static void OnAddRow(TDUpgradeItem memberInstance)
		{
			int key = memberInstance.level;
			// A repeated level is logged as an error and the later row dropped, so dataList has no
			// duplicate levels.
			if (m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDUpgradeItemTable Id already exists {0}",key));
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
				// Equals dataList.Count, because both stores get the same rows.
				return m_DataCache.Count;
			}
		}

		public static List<TDUpgradeItem> dataList
		{
			get
			{
				return m_DataList;
			}
		}

		public static TDUpgradeItem GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			// Unlike GetLvlItem, this logs a warning before giving null.
			Log.w(string.Format("Can't find key {0} in TDUpgradeItem",key));
			return null;
		}
	}
}
