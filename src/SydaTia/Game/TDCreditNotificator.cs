/*
 * One row of the local notification table: the table class makes an empty instance per row and
 * fills it through ReadRow, using a column map built from GetFieldHeadIndex.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// One local notification text (creditNotificator table). Title and Msg are creditLanguage
	/// keys.
	/// </summary>
	public class TDCreditNotificator
	{
		private EInt m_Id = 0;
		public int id
		{
			get { return m_Id; }
		}

		private string m_Title;
		public string title
		{
			get { return m_Title; }
		}

		private string m_Msg;
		public string msg
		{
			get { return m_Msg; }
		}

		/// <summary>
		/// Columns come in file order; filedIndex turns each file column into a case number from
		/// GetFieldHeadIndex, and any other number sets no field.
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
					case 1: m_Title = dataR.ReadString();
						break;
					case 2: m_Msg = dataR.ReadString();
						break;
				}
			}
		}
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			var dict = new Dictionary<string, int>(3);
			dict.Add("Id", 0);
			dict.Add("Title", 1);
			dict.Add("Msg", 2);
			return dict;
		}
	}
}
