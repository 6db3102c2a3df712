using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// What a max level unlocks (unlockLevel table), keyed by Level. Level_Buy_Cash is the
	/// highest car level that can be bought with energy at that max level.
	/// </summary>
	public class TDUnlockLevel
	{
		private EInt m_Level = 0;
		public int level
		{
			get { return m_Level; }
		}

		private EInt m_Level_Buy_Cash = 0;
		public int level_Buy_Cash
		{
			get { return m_Level_Buy_Cash; }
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
					case 1: m_Level_Buy_Cash = dataR.ReadInt();
						break;
				}
			}
		}
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			var dict = new Dictionary<string, int>(2);
			dict.Add("Level", 0);
			dict.Add("Level_Buy_Cash", 1);
			return dict;
		}
	}
}
