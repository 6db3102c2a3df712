using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// One text of the credit module (creditLanguage table), looked up by Key.
	/// </summary>
	public class TDCreditLanguage
	{
		private EInt m_Id = 0;
		public int id
		{
			get { return m_Id; }
		}

		private string m_Key;
		public string key
		{
			get { return m_Key; }
		}

		private string m_Value;
		public string value
		{
			get { return m_Value; }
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
					case 1: m_Key = dataR.ReadString();
						break;
					case 2: m_Value = dataR.ReadString();
						break;
				}
			}
		}
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			var dict = new Dictionary<string, int>(3);
			dict.Add("Id", 0);
			dict.Add("Key", 1);
			dict.Add("Value", 2);
			return dict;
		}
	}
}
