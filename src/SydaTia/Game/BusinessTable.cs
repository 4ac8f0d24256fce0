/*
 * One row of the business table, holding the following fields: hotel and business IDs, level,
 * upgrade and earning prices, resource and name, required star level, and open and close
 * durations. ReadRow and GetFieldHeadIndex work as a pair. The header names give each file column
 * a Field value, and ReadRow uses that map to route each column to its field, so column order in
 * the file does not matter. TDBusinessTable indexes these rows by hotelId, businessId and level.
 */
using System.Collections.Generic;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
							public class TDBusiness
{

			/// <summary>
			/// Integer fields are held as EInt and converted to int when read; a column absent from
			/// a row leaves its field at 0.
			/// </summary>
			EInt m_ID = 0;
			public int iD
	{
		get{ return m_ID; }
	}
			EInt m_HotelId = 0;
			public int hotelId
	{
		get{ return m_HotelId; }
	}
			EInt m_BusinessId = 0;
			public int businessId
	{
		get{ return m_BusinessId; }
	}
			EInt m_Level = 0;
			public int level
	{
		get{ return m_Level; }
	}
			/// <summary>
			/// The two prices are kept as the raw strings read from the file; nothing here parses
			/// them.
			/// </summary>
			string m_UpPrice;
			public string upPrice
	{
		get{ return m_UpPrice; }
	}
			string m_EarnPrice;
			public string earnPrice
	{
		get{ return m_EarnPrice; }
	}
			string m_BusinessRes;
			public string businessRes
	{
		get{ return m_BusinessRes; }
	}
			EInt m_StarLevelRequirement = 0;
			public int starLevelRequirement
	{
		get{ return m_StarLevelRequirement; }
	}
			string m_BusinessName;
			public string businessName
	{
		get{ return m_BusinessName; }
	}
			EInt m_Openduration = 0;
			public int openduration
	{
		get{ return m_Openduration; }
	}
			EInt m_CloseDuration = 0;
			public int closeDuration
	{
		get{ return m_CloseDuration; }
	}

	public void Reset()
	{
			}
	
	public void ReadRow(DataStreamReader dataR, int[] filedIndex)
	{
		int DataIndex = 0;
		while(true)
		{
			DataIndex = dataR.MoreFieldOnRow();
			if (DataIndex == -1)
			{
				break;
			}
			// filedIndex turns the file's column position into a Field value; if HotelId is the
			// file's first column, filedIndex[0] is Field.HotelId.
			switch(filedIndex[DataIndex])
			{
									case (int)Field.ID:
						m_ID = dataR.ReadInt();
						break;
									case (int)Field.HotelId:
						m_HotelId = dataR.ReadInt();
						break;
									case (int)Field.BusinessId:
						m_BusinessId = dataR.ReadInt();
						break;
									case (int)Field.Level:
						m_Level = dataR.ReadInt();
						break;
									case (int)Field.UpPrice:
						m_UpPrice = dataR.ReadString();
						break;
									case (int)Field.EarnPrice:
						m_EarnPrice = dataR.ReadString();
						break;
									case (int)Field.BusinessRes:
						m_BusinessRes = dataR.ReadString();
						break;
									case (int)Field.StarLevelRequirement:
						m_StarLevelRequirement = dataR.ReadInt();
						break;
									case (int)Field.BusinessName:
						m_BusinessName = dataR.ReadString();
						break;
									case (int)Field.Openduration:
						m_Openduration = dataR.ReadInt();
						break;
									case (int)Field.CloseDuration:
						m_CloseDuration = dataR.ReadInt();
						break;
							}
		}
	}
	public static Dictionary<string, int> GetFieldHeadIndex()
	{
		// Capacity 11 matches the number of Field values; a new field needs its header here and a
		// case in ReadRow.
		Dictionary<string, int> headIndex = new Dictionary<string, int> (11);
					headIndex.Add("ID", (int)Field.ID);
					headIndex.Add("HotelId", (int)Field.HotelId);
					headIndex.Add("BusinessId", (int)Field.BusinessId);
					headIndex.Add("Level", (int)Field.Level);
					headIndex.Add("UpPrice", (int)Field.UpPrice);
					headIndex.Add("EarnPrice", (int)Field.EarnPrice);
					headIndex.Add("BusinessRes", (int)Field.BusinessRes);
					headIndex.Add("StarLevelRequirement", (int)Field.StarLevelRequirement);
					headIndex.Add("BusinessName", (int)Field.BusinessName);
					headIndex.Add("Openduration", (int)Field.Openduration);
					headIndex.Add("CloseDuration", (int)Field.CloseDuration);
				return headIndex;
	}

	public enum Field
	{
					ID,
					HotelId,
					BusinessId,
					Level,
					UpPrice,
					EarnPrice,
					BusinessRes,
					StarLevelRequirement,
					BusinessName,
					Openduration,
					CloseDuration,
			}
}
}
