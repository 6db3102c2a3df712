/*
 * Loads the creditNotificator table and answers lookups on it. The metadata is built with Parse
 * and the table name. Parse empties both stores, reads each row into a TDCreditNotificator and
 * passes it to OnAddRow, which files it under its id in the dictionary and appends it to the list
 * in file order. GetData looks up by id, and GetRandomData picks from the list.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// Local notification texts (creditNotificator).
	/// </summary>
	public static class TDCreditNotificatorTable
	{
		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "creditNotificator");
		private static Dictionary<int, TDCreditNotificator> m_DataCache = new Dictionary<int, TDCreditNotificator>();
		private static List<TDCreditNotificator> m_DataList = new List<TDCreditNotificator>();

		/// <summary>
		/// A random row, or null when the table is empty.
		/// </summary>
		public static TDCreditNotificator GetRandomData()
		{
			if (m_DataList.Count == 0)
			{
				return null;
			}

			return m_DataList[RandomHelper.Range(0, m_DataList.Count)];
		}

		public static TDTableMetaData metaData
		{
			get { return m_MetaData; }
		}

		public static void Parse(byte[] fileData)
		{
			// Clearing first makes a second Parse replace the rows instead of adding to them.
			m_DataCache.Clear();
			m_DataList.Clear();
			DataStreamReader dataReader = new DataStreamReader(fileData);
			int rowCount = dataReader.GetRowCount();
			int[] fieldIndex = dataReader.GetFieldIndex(TDCreditNotificator.GetFieldHeadIndex());

			for (int i = 0; i < rowCount; ++i)
			{
				TDCreditNotificator memberInstance = new TDCreditNotificator();
				memberInstance.ReadRow(dataReader, fieldIndex);
				OnAddRow(memberInstance);
			}

			Log.i(string.Format("Parse Success TDCreditNotificator"));
		}

		private static void OnAddRow(TDCreditNotificator memberInstance)
		{
			int key = memberInstance.id;
			// A repeated id keeps the first row; later ones are logged and dropped, so the
			// dictionary and the list always hold the same rows.
			if (m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDCreditNotificatorTable Id already exists {0}",key));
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

		public static List<TDCreditNotificator> dataList
		{
			get
			{
				return m_DataList;
			}
		}

		public static TDCreditNotificator GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			// A missing id logs a warning and gives null.
			Log.w(string.Format("Can't find key {0} in TDCreditNotificator",key));
			return null;
		}
	}
}
