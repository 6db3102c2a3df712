/*
 * Holds one row of the creditDrawRule table. ReadRow fills the private fields through the column
 * map from GetFieldHeadIndex. The properties expose them, with integer fields returned as int.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	public class TDCreditDrawRule
	{
		/// <summary>
		/// Set by case 0; it is the table's unique key.
		/// </summary>
		private EInt m_Id = 0;
		public int id
		{
			get { return m_Id; }
		}

		private string m_Tips;
		public string tips
		{
			get { return m_Tips; }
		}

		private string m_Type;
		public string type
		{
			get { return m_Type; }
		}

		private string m_DesIcon;
		public string desIcon
		{
			get { return m_DesIcon; }
		}

		private EInt m_Amount = 0;
		public int amount
		{
			get { return m_Amount; }
		}

		private EInt m_Weight = 0;
		public int weight
		{
			get { return m_Weight; }
		}

		private EInt m_LimitCount = 0;
		public int limitCount
		{
			get { return m_LimitCount; }
		}

		public void Reset()
		{
		}

		/// <summary>
		/// Loops until MoreFieldOnRow returns -1 and dispatches on filedIndex[field]. A column
		/// mapped to no case is ignored, and absent fields keep their defaults.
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
					case 1: m_Tips = dataR.ReadString();
						break;
					case 2: m_Type = dataR.ReadString();
						break;
					case 3: m_DesIcon = dataR.ReadString();
						break;
					case 4: m_Amount = dataR.ReadInt();
						break;
					case 5: m_Weight = dataR.ReadInt();
						break;
					case 6: m_LimitCount = dataR.ReadInt();
						break;
				}
			}
		}
		/// <summary>
		/// Header names paired with the ReadRow case numbers 0 to 6. A new column needs an entry
		/// here and a case there.
		/// </summary>
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			var dict = new Dictionary<string, int>(7);
			dict.Add("Id", 0);
			dict.Add("Tips", 1);
			dict.Add("Type", 2);
			dict.Add("DesIcon", 3);
			dict.Add("Amount", 4);
			dict.Add("Weight", 5);
			dict.Add("LimitCount", 6);
			return dict;
		}
	}
}
