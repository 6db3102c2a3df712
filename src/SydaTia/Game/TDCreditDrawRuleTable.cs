/*
 * Loads the creditDrawRule table into a static id cache and an ordered list. Parse, which is also
 * reached through Reload and the registered metadata, clears and refills both collections.
 * GetData, count and dataList then read the result.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	public static class TDCreditDrawRuleTable
	{
		/// <summary>
		/// Binds Parse to the table name "creditDrawRule".
		/// </summary>
		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "creditDrawRule");
		private static Dictionary<int, TDCreditDrawRule> m_DataCache = new Dictionary<int, TDCreditDrawRule>();
		private static List<TDCreditDrawRule> m_DataList = new List<TDCreditDrawRule>();
		
		private static void CompleteRowAdd(TDCreditDrawRule tdData)
		{
			
		}

		public static TDTableMetaData metaData
		{
			get { return m_MetaData; }
		}

		/// <summary>
		/// Reads rowCount rows with one shared header map. Rows are added in file order, so
		/// dataList keeps that order.
		/// </summary>
		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			m_DataList.Clear();
			DataStreamReader dataReader = new DataStreamReader(fileData);
			int rowCount = dataReader.GetRowCount();
			int[] fieldIndex = dataReader.GetFieldIndex(TDCreditDrawRule.GetFieldHeadIndex());

			for (int i = 0; i < rowCount; ++i)
			{
				TDCreditDrawRule memberInstance = new TDCreditDrawRule();
				memberInstance.ReadRow(dataReader, fieldIndex);
				OnAddRow(memberInstance);
				memberInstance.Reset();
				CompleteRowAdd(memberInstance);
			}

			Log.i(string.Format("Parse Success TDCreditDrawRule"));
		}

		/// <summary>
		/// The first row with a given id is kept. A later duplicate is logged as an error and
		/// dropped.
		/// </summary>
		private static void OnAddRow(TDCreditDrawRule memberInstance)
		{
			int key = memberInstance.id;
			if (m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDCreditDrawRuleTable Id already exists {0}",key));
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

		public static List<TDCreditDrawRule> dataList
		{
			get
			{
				return m_DataList;
			}
		}

		/// <summary>
		/// Returns null and logs a warning for an unknown id.
		/// </summary>
		public static TDCreditDrawRule GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Log.w(string.Format("Can't find key {0} in TDCreditDrawRule",key));
			return null;
		}
	}
}
