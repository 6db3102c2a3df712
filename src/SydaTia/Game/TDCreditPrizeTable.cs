/*
 * Loads the creditPrize table: Parse clears the stores, reads each row into a TDCreditPrize and
 * hands it to OnAddRow, which keeps it under its id and in a list in file order; count, dataList
 * and GetData read those stores.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// Physical prizes of the jackpot activity (creditPrize).
	/// </summary>
	public static class TDCreditPrizeTable
	{
		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "creditPrize");
		private static Dictionary<int, TDCreditPrize> m_DataCache = new Dictionary<int, TDCreditPrize>();
		private static List<TDCreditPrize> m_DataList = new List<TDCreditPrize>();

		public static TDTableMetaData metaData
		{
			get { return m_MetaData; }
		}

		public static void Parse(byte[] fileData)
		{
			// Emptied first, so parsing again replaces the earlier rows.
			m_DataCache.Clear();
			m_DataList.Clear();
			DataStreamReader dataReader = new DataStreamReader(fileData);
			int rowCount = dataReader.GetRowCount();
			int[] fieldIndex = dataReader.GetFieldIndex(TDCreditPrize.GetFieldHeadIndex());

			for (int i = 0; i < rowCount; ++i)
			{
				TDCreditPrize memberInstance = new TDCreditPrize();
				memberInstance.ReadRow(dataReader, fieldIndex);
				OnAddRow(memberInstance);
			}

			Log.i(string.Format("Parse Success TDCreditPrize"));
		}

		private static void OnAddRow(TDCreditPrize memberInstance)
		{
			int key = memberInstance.id;
			// For a repeated id the first row stays, and the later one is logged as an error and
			// left out of both stores.
			if (m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDCreditPrizeTable Id already exists {0}",key));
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
				// Equals dataList.Count, since OnAddRow adds each row to both stores or to
				// neither.
				return m_DataCache.Count;
			}
		}

		public static List<TDCreditPrize> dataList
		{
			get
			{
				return m_DataList;
			}
		}

		public static TDCreditPrize GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			// An unknown id logs a warning and gives null.
			Log.w(string.Format("Can't find key {0} in TDCreditPrize",key));
			return null;
		}
	}
}
