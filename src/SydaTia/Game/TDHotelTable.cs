/*
 * Static store for hotel rows, filled by Parse, which metaData pairs with the table name Hotel.
 * Parse clears and refills a dictionary keyed by hotelId and a list in file order. GetData then
 * looks rows up by hotel ID.
 */
using System.Collections.Generic;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
			public static class TDHotelTable
{
	private static TDTableMetaData m_MetaData = new TDTableMetaData(TDHotelTable.Parse, "Hotel");
	public static TDTableMetaData metaData
	{
		get
		{
			return m_MetaData;
		}
	}
	private static Dictionary<int, TDHotel> m_DataCache = new Dictionary<int, TDHotel>();
	private static List<TDHotel> m_DataList = new List<TDHotel>();
	private static void CompleteRowAdd(TDHotel tdData)
	{
	}

	/// <summary>
	/// Reload and every load run through here, so each call replaces all previous rows rather than
	/// adding to them.
	/// </summary>
	public static void Parse(byte[] fileData)
	{
		m_DataCache.Clear();
		m_DataList.Clear();
		DataStreamReader reader = new DataStreamReader(fileData);
		int rowCount = reader.GetRowCount();
		var filedIndex = reader.GetFieldIndex(TDHotel.GetFieldHeadIndex());
		for (int r = 0; r < rowCount; r++)
		{
			var memberInstance = new TDHotel();
						memberInstance.ReadRow(reader, filedIndex);
						OnAddRow(memberInstance);
						memberInstance.Reset();
						CompleteRowAdd(memberInstance);
		}
		Log.i(string.Format("Parse Success TDHotel"));
	}
	static void OnAddRow(TDHotel memberInstance)
	{
					int hotelId = memberInstance.hotelId;
					// A repeated hotelId is logged and skipped, keeping the first row, so the list
					// and the cache stay in step.
					if (m_DataCache.ContainsKey(hotelId))
			{
				Log.e(string.Format("Invaild,  TDHotelTable Id already exists {0}", hotelId));
				return;
			}
						m_DataCache.Add(hotelId, memberInstance);
						m_DataList.Add(memberInstance);
		
	}
	public static void Reload( byte[] fileData)
	{
		Parse(fileData);
	}
	public static int count
	{
		get{ return m_DataCache.Count; }
	}
	public static List<TDHotel> dataList
	{
		get{ return m_DataList; }
	}
	public static TDHotel GetData(int key)
	{
		// A missing key logs a warning and returns null, so callers must check the result.
		if(m_DataCache.ContainsKey(key))
		{
			return m_DataCache[key];
		}
		Log.w(string.Format("Can't find key {0} in TDHotel", key));
		return null;
	}
}
}
