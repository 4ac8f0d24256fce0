/*
 * Holds one row of the Room table: thirteen fields, seven int and six string, which ReadRow reads
 * from a DataStreamReader using the map from GetFieldHeadIndex. The period price, cost and state
 * columns are kept as the raw text that ReadString returns. Columns absent from the file leave 0
 * or null.
 */
using System.Collections.Generic;
using Qarth;
 	
namespace SydaTia.Game
{
	public class TDRoom
	{
		private EInt m_ID = 0;
		public int iD { get { return m_ID; } }
		/// <summary>
		/// hotelId and roomClass together are the key that TDRoomTable.InitData indexes rows by.
		/// </summary>
		private EInt m_HotelId = 0;
		public int hotelId { get { return m_HotelId; } }
		private EInt m_RoomClass = 0;
		public int roomClass { get { return m_RoomClass; } }
		private EInt m_RoomPeriodLevelStart = 0;
		public int roomPeriodLevelStart { get { return m_RoomPeriodLevelStart; } }
		/// <summary>
		/// The price and cost start and grow values are stored as the column's raw text, not as
		/// numbers.
		/// </summary>
		private string m_RoomPeriodPriceStart;
		public string roomPeriodPriceStart { get { return m_RoomPeriodPriceStart; } }
		private string m_RoomPeriodPriceGrow;
		public string roomPeriodPriceGrow { get { return m_RoomPeriodPriceGrow; } }
		private EInt m_PeriodLevelCount = 0;
		public int periodLevelCount { get { return m_PeriodLevelCount; } }
		private EInt m_PeriodEndIncrease = 0;
		public int periodEndIncrease { get { return m_PeriodEndIncrease; } }
		private string m_RoomRes;
		public string roomRes { get { return m_RoomRes; } }
		private string m_RoomState;
		public string roomState { get { return m_RoomState; } }
		private EInt m_StarRequirement = 0;
		public int starRequirement { get { return m_StarRequirement; } }
		private string m_RoomPeriodCostStart;
		public string roomPeriodCostStart { get { return m_RoomPeriodCostStart; } }
		private string m_RoomPeriodCostGrow;
		public string roomPeriodCostGrow { get { return m_RoomPeriodCostGrow; } }

		public void Reset()
		{
		}

		public void ReadRow (DataStreamReader dataR, int[] filedIndex)
		{
			int headIndex = 0;
			// Reads until MoreFieldOnRow returns -1; filedIndex translates each returned position
			// into the case numbers below.
			while( ( headIndex = dataR.MoreFieldOnRow() ) != -1 )
			{
				// A column whose mapped number has no matching case is not assigned to any field.
				switch (filedIndex[headIndex])
				{
				case 0:
					m_ID = dataR.ReadInt(); 
					break;
				case 1:
					m_HotelId = dataR.ReadInt(); 
					break;
				case 2:
					m_RoomClass = dataR.ReadInt(); 
					break;
				case 3:
					m_RoomPeriodLevelStart = dataR.ReadInt(); 
					break;
				case 4:
					m_RoomPeriodPriceStart = dataR.ReadString();
					break;
				case 5:
					m_RoomPeriodPriceGrow = dataR.ReadString();
					break;
				case 6:
					m_PeriodLevelCount = dataR.ReadInt(); 
					break;
				case 7:
					m_PeriodEndIncrease = dataR.ReadInt(); 
					break;
				case 8:
					m_RoomRes = dataR.ReadString();
					break;
				case 9:
					m_RoomState = dataR.ReadString();
					break;
				case 10:
					m_StarRequirement = dataR.ReadInt(); 
					break;
				case 11:
					m_RoomPeriodCostStart = dataR.ReadString();
					break;
				case 12:
					m_RoomPeriodCostGrow = dataR.ReadString();
					break;
				}
			}
		}
 
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			// The capacity of 13 matches the entries, whose numbers 0 to 12 must stay equal to
			// ReadRow's case labels.
			Dictionary<string, int> dict = new Dictionary<string, int>(13);
			dict.Add("ID", 0); 
			dict.Add("HotelId", 1); 
			dict.Add("RoomClass", 2); 
			dict.Add("RoomPeriodLevelStart", 3); 
			dict.Add("RoomPeriodPriceStart", 4); 
			dict.Add("RoomPeriodPriceGrow", 5); 
			dict.Add("PeriodLevelCount", 6); 
			dict.Add("PeriodEndIncrease", 7); 
			dict.Add("RoomRes", 8); 
			dict.Add("RoomState", 9); 
			dict.Add("StarRequirement", 10); 
			dict.Add("RoomPeriodCostStart", 11); 
			dict.Add("RoomPeriodCostGrow", 12); 
			return dict;
		}


	}
}
