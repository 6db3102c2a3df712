/*
 * Holds one row of the creditJackpotItem table. ReadRow fills the fields through the header map
 * from GetFieldHeadIndex, reading Amount and MaxAmount as floats. GetShotTimeList turns the
 * ShotTime string into a list of ints on demand.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	public class TDCreditJackpotItem
	{
		private EInt m_Id = 0;
		public int id
		{
			get { return m_Id; }
		}

		/// <summary>
		/// Set by case 1; TDCreditJackpotItemTable uses it as its string dictionary key.
		/// </summary>
		private string m_PortId;
		public string portId
		{
			get { return m_PortId; }
		}

		private string m_Des;
		public string des
		{
			get { return m_Des; }
		}

		private string m_Type;
		public string type
		{
			get { return m_Type; }
		}

		private string m_RwdIcon;
		public string rwdIcon
		{
			get { return m_RwdIcon; }
		}

		/// <summary>
		/// Read with ReadFloat, unlike the integer columns.
		/// </summary>
		private EFloat m_Amount = 0f;
		public float amount
		{
			get { return m_Amount; }
		}

		private EInt m_CanDouble = 0;
		public int canDouble
		{
			get { return m_CanDouble; }
		}

		private EInt m_Weight = 0;
		public int weight
		{
			get { return m_Weight; }
		}

		private EFloat m_MaxAmount = 0f;
		public float maxAmount
		{
			get { return m_MaxAmount; }
		}

		private string m_ShotTime;
		public string shotTime
		{
			get { return m_ShotTime; }
		}
		/// <summary>
		/// Stays null until GetShotTimeList first runs.
		/// </summary>
		private List<int> m_ShotTimeList;

		/// <summary>
		/// Builds the list on the first call by splitting shotTime on "|" through
		/// Helper.String2ListInt. Later calls return that same cached list, so every caller shares
		/// one instance.
		/// </summary>
		public List<int> GetShotTimeList()
		{
			if (m_ShotTimeList == null)
			{
				m_ShotTimeList = new List<int>();
				m_ShotTimeList = Helper.String2ListInt (shotTime, "|");
			}
			return m_ShotTimeList;
		}

		public void Reset()
		{
		}

		/// <summary>
		/// Loops until MoreFieldOnRow returns -1 and dispatches on filedIndex[field]. An unmapped
		/// column sets nothing.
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
					case 1: m_PortId = dataR.ReadString();
						break;
					case 2: m_Des = dataR.ReadString();
						break;
					case 3: m_Type = dataR.ReadString();
						break;
					case 4: m_RwdIcon = dataR.ReadString();
						break;
					case 5: m_Amount = dataR.ReadFloat();
						break;
					case 6: m_CanDouble = dataR.ReadInt();
						break;
					case 7: m_Weight = dataR.ReadInt();
						break;
					case 8: m_MaxAmount = dataR.ReadFloat();
						break;
					case 9: m_ShotTime = dataR.ReadString();
						break;
				}
			}
		}
		/// <summary>
		/// Ten header names matching the ReadRow cases 0 to 9.
		/// </summary>
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			var dict = new Dictionary<string, int>(10);
			dict.Add("Id", 0);
			dict.Add("PortId", 1);
			dict.Add("Des", 2);
			dict.Add("Type", 3);
			dict.Add("RwdIcon", 4);
			dict.Add("Amount", 5);
			dict.Add("CanDouble", 6);
			dict.Add("Weight", 7);
			dict.Add("MaxAmount", 8);
			dict.Add("ShotTime", 9);
			return dict;
		}
	}
}
