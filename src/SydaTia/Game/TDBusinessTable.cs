/*
 * Static store for business rows. Parse is registered through metaData under the table name
 * Business and rebuilds a by-ID cache and an ordered list. InitData must be called after parsing;
 * it builds a three-level lookup of hotel, business and level. GetBusinessByID uses that lookup to
 * find one row without scanning.
 */
using System.Collections.Generic;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
			public static class TDBusinessTable
{
	private static TDTableMetaData m_MetaData = new TDTableMetaData(TDBusinessTable.Parse, "Business");
	public static TDTableMetaData metaData
	{
		get
		{
			return m_MetaData;
		}
	}
	private static Dictionary<int, TDBusiness> m_DataCache = new Dictionary<int, TDBusiness>();
	private static List<TDBusiness> m_DataList = new List<TDBusiness>();
	private static void CompleteRowAdd(TDBusiness tdData)
	{
	}
	public static List<TDBusiness> m_TotalBusinessList;
	public static Dictionary<int, Dictionary<int, Dictionary<int, TDBusiness>>> m_TotalBusinessDic;
	public static void InitData()
	{
		if (m_TotalBusinessList == null)
		{
			m_TotalBusinessList = new List<TDBusiness>();
			// This makes the list the same object as dataList, so it holds whatever the latest
			// Parse put there.
			m_TotalBusinessList = dataList;
		}
		if (m_TotalBusinessDic == null)
		{
			m_TotalBusinessDic = new Dictionary<int, Dictionary<int, Dictionary<int, TDBusiness>>>();
		}
		m_TotalBusinessDic.Clear();
		// A row whose hotel, business and level are already present is skipped, so the first row
		// wins; calling InitData again rebuilds the lookup from the latest Parse.
		for (int i = 0; i < m_TotalBusinessList.Count; i++)
		{
			int HotelId = m_TotalBusinessList[i].hotelId;
			int BusinessID = m_TotalBusinessList[i].businessId;
			int Level = m_TotalBusinessList[i].level;
			if (!m_TotalBusinessDic.ContainsKey(HotelId))
			{
				Dictionary<int, Dictionary<int, TDBusiness>> temp = new Dictionary<int, Dictionary<int, TDBusiness>>();
				m_TotalBusinessDic.Add(HotelId, temp);
			}
			if (!m_TotalBusinessDic[HotelId].ContainsKey(BusinessID))
			{
				Dictionary<int, TDBusiness> temp = new Dictionary<int, TDBusiness>();
				m_TotalBusinessDic[HotelId].Add(BusinessID, temp);
			}
			if (!m_TotalBusinessDic[HotelId][BusinessID].ContainsKey(Level))
			{
				m_TotalBusinessDic[HotelId][BusinessID].Add(Level, m_TotalBusinessList[i]);
			}
		}
	}
	public static TDBusiness GetBusinessByID(int HotelID, int Businessid, int Level)
	{
		// Returns null unless all three keys exist: hotel 1, business 2, level 3 needs an entry at
		// [1][2][3]. InitData must have run first, since the dictionary is null until then.
		if (m_TotalBusinessDic.ContainsKey(HotelID) && m_TotalBusinessDic[HotelID].ContainsKey(Businessid) && m_TotalBusinessDic[HotelID][Businessid].ContainsKey(Level))
		{
			return m_TotalBusinessDic[HotelID][Businessid][Level];
		}
		else
		{
			return null;
		}
	}
	public static void Parse(byte[] fileData)
	{
		m_DataCache.Clear();
		m_DataList.Clear();
		DataStreamReader reader = new DataStreamReader(fileData);
		int rowCount = reader.GetRowCount();
		var filedIndex = reader.GetFieldIndex(TDBusiness.GetFieldHeadIndex());
		for (int r = 0; r < rowCount; r++)
		{
			var memberInstance = new TDBusiness();
						memberInstance.ReadRow(reader, filedIndex);
						// OnAddRow drops a row whose ID is already cached and logs an error, so
						// the first row with an ID is the one kept.
						OnAddRow(memberInstance);
						memberInstance.Reset();
						CompleteRowAdd(memberInstance);
		}
		Log.i(string.Format("Parse Success TDBusiness"));
	}
	static void OnAddRow(TDBusiness memberInstance)
	{
					int iD = memberInstance.iD;
					if (m_DataCache.ContainsKey(iD))
			{
				Log.e(string.Format("Invaild,  TDBusinessTable Id already exists {0}", iD));
				return;
			}
						m_DataCache.Add(iD, memberInstance);
						m_DataList.Add(memberInstance);
		
	}
	public static void Reload( byte[] fileData)
	{
		Parse(fileData);
	}
	public static int count
	{
		// Counts distinct IDs, so rows dropped as duplicates are not included.
		get{ return m_DataCache.Count; }
	}
	public static List<TDBusiness> dataList
	{
		get{ return m_DataList; }
	}
	public static TDBusiness GetData(int key)
	{
		if(m_DataCache.ContainsKey(key))
		{
			return m_DataCache[key];
		}
		Log.w(string.Format("Can't find key {0} in TDBusiness", key));
		return null;
	}
}
}
