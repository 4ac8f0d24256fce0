/*
 * One row of the hotel table: its ID, name, unlock requirement and message text. ReadRow reads
 * them through the column map from GetFieldHeadIndex, so file column order does not matter.
 * TDHotelTable keys these rows by hotelId.
 */
using System.Collections.Generic;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
public class TDHotel
{

			EInt m_HotelId = 0;
			public int hotelId
	{
		get{ return m_HotelId; }
	}
			string m_HotelName;
			public string hotelName
	{
		get{ return m_HotelName; }
	}
			string m_UnlockRequirement;
			public string unlockRequirement
	{
		get{ return m_UnlockRequirement; }
	}
			string m_Message;
			public string message
	{
		get{ return m_Message; }
	}

	public void Reset()
	{
			}
	
	public void ReadRow(DataStreamReader dataR, int[] filedIndex)
	{
		int DataIndex = 0;
		while(true)
		{
			// Returns -1 when the row has no more fields; otherwise a file column index that
			// filedIndex maps to a Field value.
			DataIndex = dataR.MoreFieldOnRow();
			if (DataIndex == -1)
			{
				break;
			}
			switch(filedIndex[DataIndex])
			{
									case (int)Field.HotelId:
						m_HotelId = dataR.ReadInt();
						break;
									case (int)Field.HotelName:
						m_HotelName = dataR.ReadString();
						break;
									case (int)Field.UnlockRequirement:
						m_UnlockRequirement = dataR.ReadString();
						break;
									case (int)Field.Message:
						m_Message = dataR.ReadString();
						break;
							}
		}
	}
	
	public static Dictionary<string, int> GetFieldHeadIndex()
	{
		Dictionary<string, int> headIndex = new Dictionary<string, int> (4);
					// Header names must match the file exactly; capacity 4 matches the four Field
					// values.
					headIndex.Add("HotelId", (int)Field.HotelId);
					headIndex.Add("HotelName", (int)Field.HotelName);
					headIndex.Add("UnlockRequirement", (int)Field.UnlockRequirement);
					headIndex.Add("Message", (int)Field.Message);
				return headIndex;
	}

	public enum Field
	{
					HotelId,
					HotelName,
					UnlockRequirement,
					Message,
			}
}
}
