using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// One physical prize of the jackpot activity (creditPrize table). Type is the PropertyType
	/// name of the pieces it is made of, NeedNum how many pieces it takes.
	/// </summary>
	public class TDCreditPrize
	{
		private EInt m_Id = 0;
		public int id
		{
			get { return m_Id; }
		}

		private string m_Name;
		public string name
		{
			get { return m_Name; }
		}

		private string m_Type;
		public string type
		{
			get { return m_Type; }
		}

		private EFloat m_NeedNum = 0f;
		public float needNum
		{
			get { return m_NeedNum; }
		}

		public void ReadRow(DataStreamReader dataR, int[] filedIndex)
		{
			var field = 0;
			while ((field = dataR.MoreFieldOnRow()) != -1)
			{
				switch (filedIndex[field])
				{
					case 0: m_Id = dataR.ReadInt();
						break;
					case 1: m_Name = dataR.ReadString();
						break;
					case 2: m_Type = dataR.ReadString();
						break;
					case 3: m_NeedNum = dataR.ReadFloat();
						break;
				}
			}
		}
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			var dict = new Dictionary<string, int>(4);
			dict.Add("Id", 0);
			dict.Add("Name", 1);
			dict.Add("Type", 2);
			dict.Add("NeedNum", 3);
			return dict;
		}
	}
}
