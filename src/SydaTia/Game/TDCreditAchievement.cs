/*
 * Holds one row of the creditAchievement table. ReadRow fills the private fields from a
 * DataStreamReader row, using the column-to-field map that GetFieldHeadIndex defines. The
 * read-only properties then expose the values, with integer fields returned as int.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	public class TDCreditAchievement
	{
		/// <summary>
		/// Set only by ReadRow case 0; the table uses it as its unique key.
		/// </summary>
		private EInt m_Id = 0;
		public int id
		{
			get { return m_Id; }
		}

		/// <summary>
		/// Set by case 1; TDCreditAchievementTable uses it as the key of its server dictionary.
		/// </summary>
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

		private string m_Des;
		public string des
		{
			get { return m_Des; }
		}

		private string m_TypeId;
		public string typeId
		{
			get { return m_TypeId; }
		}

		private string m_TypeVal;
		public string typeVal
		{
			get { return m_TypeVal; }
		}

		private string m_QuestGoal;
		public string questGoal
		{
			get { return m_QuestGoal; }
		}

		private EInt m_Difficulty = 0;
		public int difficulty
		{
			get { return m_Difficulty; }
		}

		private EInt m_PtNum = 0;
		public int ptNum
		{
			get { return m_PtNum; }
		}

		public void Reset()
		{
		}

		/// <summary>
		/// Reads each field of the current row until MoreFieldOnRow returns -1. filedIndex turns
		/// the column number into the case number from GetFieldHeadIndex, so columns can appear in
		/// any order. A column whose mapped number matches no case assigns nothing, and a field
		/// absent from the row keeps its default.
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
					case 3: m_Des = dataR.ReadString();
						break;
					case 4: m_TypeId = dataR.ReadString();
						break;
					case 5: m_TypeVal = dataR.ReadString();
						break;
					case 6: m_QuestGoal = dataR.ReadString();
						break;
					case 7: m_Difficulty = dataR.ReadInt();
						break;
					case 8: m_PtNum = dataR.ReadInt();
						break;
				}
			}
		}
		/// <summary>
		/// Maps header names to the case numbers in ReadRow, so the two must stay in step. Adding a
		/// column needs both a key here and a case there. The capacity of 9 equals the entry count.
		/// </summary>
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			var dict = new Dictionary<string, int>(9);
			dict.Add("Id", 0);
			dict.Add("ServerId", 1);
			dict.Add("Title", 2);
			dict.Add("Des", 3);
			dict.Add("TypeId", 4);
			dict.Add("TypeVal", 5);
			dict.Add("QuestGoal", 6);
			dict.Add("Difficulty", 7);
			dict.Add("PtNum", 8);
			return dict;
		}
	}
}
