/*
 * Holds one row of the RoomBase table, with two int fields, ID and RoomIDName, that ReadRow fills
 * from a DataStreamReader; an absent column leaves 0.
 */
using System.Collections.Generic;
using Qarth;
 	
namespace SydaTia.Game
{
	public class TDRoomBase
	{
		private EInt m_ID = 0;
		public int iD { get { return m_ID; } }
		private EInt m_RoomIDName = 0;
		public int roomIDName { get { return m_RoomIDName; } }

		public void Reset()
		{
		}

		public void ReadRow (DataStreamReader dataR, int[] filedIndex)
		{
			int headIndex = 0;
			while( ( headIndex = dataR.MoreFieldOnRow() ) != -1 )
			{
				switch (filedIndex[headIndex])
				{
				case 0:
					m_ID = dataR.ReadInt(); 
					break;
				case 1:
					m_RoomIDName = dataR.ReadInt(); 
					break;
				}
			}
		}
 
		/// <summary>
		/// Maps header names to ReadRow's case numbers 0 and 1.
		/// </summary>
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			Dictionary<string, int> dict = new Dictionary<string, int>(2);
			dict.Add("ID", 0); 
			dict.Add("RoomIDName", 1); 
			return dict;
		}


	}
}
