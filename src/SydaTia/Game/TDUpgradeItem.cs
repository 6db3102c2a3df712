using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// One car level (upgradeItem table), keyed by Level. Name is a language key; Price, Profit
	/// (energy per second) and PriceRecycle are decimal numbers kept as text for BigInteger.
	/// </summary>
	public class TDUpgradeItem
	{
		private EInt m_Level = 0;
		public int level
		{
			get { return m_Level; }
		}

		private string m_Name;
		public string name
		{
			get { return m_Name; }
		}

		private string m_Icon;
		public string icon
		{
			get { return m_Icon; }
		}

		private string m_Price;
		public string price
		{
			get { return m_Price; }
		}

		private string m_Profit;
		public string profit
		{
			get { return m_Profit; }
		}

		private string m_PriceRecycle;
		public string priceRecycle
		{
			get { return m_PriceRecycle; }
		}

		public void ReadRow(DataStreamReader dataR, int[] filedIndex)
		{
			var field = 0;
			while ((field = dataR.MoreFieldOnRow()) != -1)
			{
				switch (filedIndex[field])
				{
					case 0: m_Level = dataR.ReadInt();
						break;
					case 1: m_Name = dataR.ReadString();
						break;
					case 2: m_Icon = dataR.ReadString();
						break;
					case 3: m_Price = dataR.ReadString();
						break;
					case 4: m_Profit = dataR.ReadString();
						break;
					case 5: m_PriceRecycle = dataR.ReadString();
						break;
				}
			}
		}
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			var dict = new Dictionary<string, int>(6);
			dict.Add("Level", 0);
			dict.Add("Name", 1);
			dict.Add("Icon", 2);
			dict.Add("Price", 3);
			dict.Add("Profit", 4);
			dict.Add("PriceRecycle", 5);
			return dict;
		}
	}
}
