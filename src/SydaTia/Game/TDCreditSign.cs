/*
 * One row of the seven-day sign-in table; the table class fills a new instance through ReadRow
 * using the column map built from GetFieldHeadIndex, and also indexes rows by their server id.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// One day of the seven-day sign-in (creditSign table). Id is the day, from 1.
	/// </summary>
	public class TDCreditSign
	{
		private EInt m_Id = 0;
		public int id
		{
			get { return m_Id; }
		}

		private string m_ServerID;
		public string serverID
		{
			get { return m_ServerID; }
		}

		private EInt m_CoinsCount = 0;
		public int coinsCount
		{
			get { return m_CoinsCount; }
		}

		/// <summary>
		/// A column whose mapped number matches no case sets no field.
		/// </summary>
		public void ReadRow(DataStreamReader dataR, int[] filedIndex)
		{
			var field = 0;
			while ((field = dataR.MoreFieldOnRow()) != -1)
			{
				switch (filedIndex[field])
				{
					case 0: m_Id = dataR.ReadInt();
						break;
					case 1: m_ServerID = dataR.ReadString();
						break;
					case 2: m_CoinsCount = dataR.ReadInt();
						break;
				}
			}
		}
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			var dict = new Dictionary<string, int>(3);
			dict.Add("Id", 0);
			dict.Add("ServerID", 1);
			dict.Add("CoinsCount", 2);
			return dict;
		}
	}
}
