/*
 * Holds one row of the Mypurchase table: ReadRow copies fields from a DataStreamReader, reading
 * Price as a float and the rest as int or string. A column absent from the file leaves 0, 0f or
 * null.
 */
using System.Collections.Generic;
using Qarth;
 	
namespace SydaTia.Game
{
	public class TDMypurchase
	{
		private EInt m_Id = 0;
		public int id { get { return m_Id; } }
		private EInt m_ItemType = 0;
		public int itemType { get { return m_ItemType; } }
		private string m_ItemIcon;
		public string itemIcon { get { return m_ItemIcon; } }
		private EFloat m_Price = 0f;
		public float price { get { return m_Price; } }
		private EInt m_BuyEarn = 0;
		public int buyEarn { get { return m_BuyEarn; } }
		private string m_Itempurchase;
		public string itempurchase { get { return m_Itempurchase; } }

		public void Reset()
		{
		}

		public void ReadRow (DataStreamReader dataR, int[] filedIndex)
		{
			int headIndex = 0;
			// Loops until MoreFieldOnRow returns -1, which marks the end of the row.
			while( ( headIndex = dataR.MoreFieldOnRow() ) != -1 )
			{
				switch (filedIndex[headIndex])
				{
				case 0:
					m_Id = dataR.ReadInt(); 
					break;
				case 1:
					m_ItemType = dataR.ReadInt(); 
					break;
				case 2:
					m_ItemIcon = dataR.ReadString();
					break;
				case 3:
					m_Price = dataR.ReadFloat(); 
					break;
				case 4:
					m_BuyEarn = dataR.ReadInt(); 
					break;
				case 5:
					m_Itempurchase = dataR.ReadString();
					break;
				}
			}
		}
 
		/// <summary>
		/// The numbers here must equal the case labels in ReadRow, and the capacity of 6 matches
		/// the entry count.
		/// </summary>
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			Dictionary<string, int> dict = new Dictionary<string, int>(6);
			dict.Add("Id", 0); 
			dict.Add("ItemType", 1); 
			dict.Add("ItemIcon", 2); 
			dict.Add("Price", 3); 
			dict.Add("BuyEarn", 4); 
			dict.Add("Itempurchase", 5); 
			return dict;
		}


	}
}
