/*
 * One row of the daily task table; the table class fills a new instance through ReadRow with a
 * column map matched from GetFieldHeadIndex, then indexes it by id and by server id.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// One daily task of the creditTask table. Title is a creditLanguage key formatted with the
	/// goal, Handler a CreditTaskType name, QuestGoal the count to reach.
	/// </summary>
	public class TDCreditTask
	{
		private EInt m_Id = 0;
		public int id
		{
			get { return m_Id; }
		}

		private string m_ServerId;
		public string serverId
		{
			get { return m_ServerId; }
		}

		private string m_Title;
		public string title
		{
			get { return m_Title; }
		}

		private string m_Handler;
		public string handler
		{
			get { return m_Handler; }
		}

		/// <summary>
		/// Read as a string, so the goal arrives here unparsed.
		/// </summary>
		private string m_QuestGoal;
		public string questGoal
		{
			get { return m_QuestGoal; }
		}

		private EInt m_PtNum = 0;
		public int ptNum
		{
			get { return m_PtNum; }
		}

		private EInt m_CanDouble = 0;
		public int canDouble
		{
			get { return m_CanDouble; }
		}

		/// <summary>
		/// Each field reached on the row is matched through filedIndex to a case from 0 to 6. The
		/// order of columns in the file does not matter, and a column mapped outside that range
		/// sets nothing.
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
					case 1: m_ServerId = dataR.ReadString();
						break;
					case 2: m_Title = dataR.ReadString();
						break;
					case 3: m_Handler = dataR.ReadString();
						break;
					case 4: m_QuestGoal = dataR.ReadString();
						break;
					case 5: m_PtNum = dataR.ReadInt();
						break;
					case 6: m_CanDouble = dataR.ReadInt();
						break;
				}
			}
		}
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			var dict = new Dictionary<string, int>(7);
			dict.Add("Id", 0);
			dict.Add("ServerId", 1);
			dict.Add("Title", 2);
			dict.Add("Handler", 3);
			dict.Add("QuestGoal", 4);
			dict.Add("PtNum", 5);
			dict.Add("CanDouble", 6);
			return dict;
		}
	}
}
