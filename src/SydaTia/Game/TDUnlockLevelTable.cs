/*
 * Loads the unlockLevel table, keyed by the Level column rather than an id. Parse clears the
 * stores and hands each row it reads to OnAddRow, which keeps the first row per level in a
 * dictionary and a list in file order. GetData looks up by level.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// Unlocks per max level (unlockLevel), keyed by level.
	/// </summary>
	public static class TDUnlockLevelTable
	{
		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "unlockLevel");
		private static Dictionary<int, TDUnlockLevel> m_DataCache = new Dictionary<int, TDUnlockLevel>();
		private static List<TDUnlockLevel> m_DataList = new List<TDUnlockLevel>();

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
			int[] fieldIndex = dataReader.GetFieldIndex(TDUnlockLevel.GetFieldHeadIndex());

			for (int i = 0; i < rowCount; ++i)
			{
				TDUnlockLevel memberInstance = new TDUnlockLevel();
				memberInstance.ReadRow(dataReader, fieldIndex);
				OnAddRow(memberInstance);
			}

			Log.i(string.Format("Parse Success TDUnlockLevel"));
		}

		private static void OnAddRow(TDUnlockLevel memberInstance)
		{
			// The level is the key; a repeated level is logged as an error that still says Id, and
			// the row is dropped.
			int key = memberInstance.level;
			if (m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDUnlockLevelTable Id already exists {0}",key));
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
				// Matches dataList.Count, since each row goes into both stores or into neither.
				return m_DataCache.Count;
			}
		}

		public static List<TDUnlockLevel> dataList
		{
			get
			{
				return m_DataList;
			}
		}

		public static TDUnlockLevel GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			// A level without a row logs a warning and gives null.
			Log.w(string.Format("Can't find key {0} in TDUnlockLevel",key));
			return null;
		}
	}
}
