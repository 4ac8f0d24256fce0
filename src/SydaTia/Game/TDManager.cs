/*
 * Holds one row of the Manager table: ReadRow copies the row's fields from a DataStreamReader, and
 * the getters expose them as int or string. A column missing from the file leaves the field at 0
 * or null.
 */
using System;
using System.Collections.Generic;
using Qarth;
 	
namespace SydaTia.Game
{
	public class TDManager
	{
		private EInt m_ID = 0;
		public int iD { get { return m_ID; } }
		private EInt m_HotelId = 0;
		public int hotelId { get { return m_HotelId; } }
		private EInt m_Type = 0;
		public int type { get { return m_Type; } }
		private EInt m_RevenueFactorGrow = 0;
		public int revenueFactorGrow { get { return m_RevenueFactorGrow; } }
		private EInt m_MaxLevel = 0;
		public int maxLevel { get { return m_MaxLevel; } }
		private string m_Cost;
		public string cost { get { return m_Cost; } }

		public void Reset()
		{
		}

		public void ReadRow (DataStreamReader dataR, int[] filedIndex)
		{
			int headIndex = 0;
			// MoreFieldOnRow gives the position of the next field on the row, or -1 at the end of
			// the row, which ends the loop.
			while( ( headIndex = dataR.MoreFieldOnRow() ) != -1 )
			{
				switch (filedIndex[headIndex])
				{
				case 0:
					m_ID = dataR.ReadInt(); 
					break;
				case 1:
					m_HotelId = dataR.ReadInt(); 
					break;
				case 2:
					m_Type = dataR.ReadInt(); 
					break;
				case 3:
					m_RevenueFactorGrow = dataR.ReadInt(); 
					break;
				case 4:
					m_MaxLevel = dataR.ReadInt(); 
					break;
				case 5:
					m_Cost = dataR.ReadString();
					break;
				}
			}
		}
 
		/// <summary>
		/// Maps header names to the case numbers in ReadRow, so renaming or renumbering one side
		/// breaks the other.
		/// </summary>
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			Dictionary<string, int> dict = new Dictionary<string, int>(6);
			dict.Add("ID", 0); 
			dict.Add("HotelId", 1); 
			dict.Add("Type", 2); 
			dict.Add("RevenueFactorGrow", 3); 
			dict.Add("MaxLevel", 4); 
			dict.Add("Cost", 5); 
			return dict;
		}


	}
}
