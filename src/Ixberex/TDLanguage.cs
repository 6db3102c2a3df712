using System.Collections.Generic;

namespace Ixberex
{
	/// <summary>
	/// One row of the game's language table: Id, Key, Value (the text shown). The Id column is
	/// numbering only and is not read.
	/// </summary>
	public class TDLanguage
	{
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
					case 0: m_Key = dataR.ReadString();
						break;
					case 1: m_Value = dataR.ReadString();
						break;
				}
			}
		}

		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			var dict = new Dictionary<string, int>(2);
			dict.Add("Key", 0);
			dict.Add("Value", 1);
			return dict;
		}
	}
}
