/*
 * Holds one row of the Rate table, which ReadRow reads from a DataStreamReader through a column
 * map from GetFieldHeadIndex. Of its eleven fields, six are ints read with ReadInt and five are
 * strings read with ReadString. Any column absent from the file leaves its field at 0 or null.
 */
using System.Collections.Generic;
using Qarth;
 	
namespace SydaTia.Game
{
	public class TDRate
	{
		private EInt m_ID = 0;
		public int iD { get { return m_ID; } }
		private EInt m_StarLevel = 0;
		public int starLevel { get { return m_StarLevel; } }
		/// <summary>
		/// Together with starLevel, this forms the key that TDRateTable.InitData indexes rows by.
		/// </summary>
		private EInt m_HotelId = 0;
		public int hotelId { get { return m_HotelId; } }
		private string m_RateRequirement;
		public string rateRequirement { get { return m_RateRequirement; } }
		private string m_RateCost;
		public string rateCost { get { return m_RateCost; } }
		private EInt m_RoomNowMax = 0;
		public int roomNowMax { get { return m_RoomNowMax; } }
		private EInt m_RoomAdd = 0;
		public int roomAdd { get { return m_RoomAdd; } }
		private string m_RoomGrade;
		public string roomGrade { get { return m_RoomGrade; } }
		private string m_StarDsc;
		public string starDsc { get { return m_StarDsc; } }
		private string m_GuestList;
		public string guestList { get { return m_GuestList; } }
        private EInt m_SingleRoomCapacity = 0;
        public int singleRoomCapacity { get { return m_SingleRoomCapacity; } }

        public void Reset()
		{
		}

		public void ReadRow (DataStreamReader dataR, int[] filedIndex)
		{
			int headIndex = 0;
			// Reads field by field until MoreFieldOnRow returns -1 at the end of the row.
			while( ( headIndex = dataR.MoreFieldOnRow() ) != -1 )
			{
				switch (filedIndex[headIndex])
				{
				case 0:
					m_ID = dataR.ReadInt(); 
					break;
				case 1:
					m_StarLevel = dataR.ReadInt(); 
					break;
				case 2:
					m_HotelId = dataR.ReadInt(); 
					break;
				case 3:
					m_RateRequirement = dataR.ReadString();
					break;
				case 4:
					m_RateCost = dataR.ReadString();
					break;
				case 5:
					m_RoomNowMax = dataR.ReadInt(); 
					break;
				case 6:
					m_RoomAdd = dataR.ReadInt(); 
					break;
				case 7:
					m_RoomGrade = dataR.ReadString();
					break;
				case 8:
					m_StarDsc = dataR.ReadString();
					break;
				case 9:
					m_GuestList = dataR.ReadString();
					break;
                // SingleRoomCapacity is case 10 here and entry 10 in GetFieldHeadIndex, so a new
                // column needs both.
                case 10:
                    m_SingleRoomCapacity = dataR.ReadInt();
                    break;
                }
            }
		}


        public static Dictionary<string, int> GetFieldHeadIndex()
		{
			// The capacity of 11 matches the number of entries added below.
			Dictionary<string, int> dict = new Dictionary<string, int>(11);
			dict.Add("ID", 0); 
			dict.Add("StarLevel", 1); 
			dict.Add("HotelId", 2); 
			dict.Add("RateRequirement", 3); 
			dict.Add("RateCost", 4); 
			dict.Add("RoomNowMax", 5); 
			dict.Add("RoomAdd", 6); 
			dict.Add("RoomGrade", 7); 
			dict.Add("StarDsc", 8); 
			dict.Add("GuestList", 9);
            dict.Add("SingleRoomCapacity", 10);
            return dict;
		}


	}
}
