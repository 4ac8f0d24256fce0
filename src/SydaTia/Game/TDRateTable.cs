/*
 * Loads the Rate table and indexes it both by ID and by hotel and star level. Parse clears and
 * refills an ID-keyed dictionary and a list, dropping repeated IDs. InitData then builds hotelId →
 * starLevel → row over that list for GetRateById. InitData must follow Parse and be repeated after
 * Reload; otherwise the nested lookup is out of date, or null before its first call.
 */
using System;
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	public static class TDRateTable {
        /// <summary>
        /// After InitData this is the same list object that dataList returns, so it reflects later
        /// Parse calls without a copy.
        /// </summary>
        public static List<TDRate> m_TotalRateList;
        public static Dictionary<int, Dictionary<int, TDRate>> m_TotalRateDic;
        static void CompleteRowAdd (TDRate tdData)
		{

		}

        /// <summary>
        /// 将一级key和二级key的Dictionary生成，尽量在初始化时调用此方法;
        /// </summary>
        public static void InitData()
        {
            if (m_TotalRateList == null)
            {
                m_TotalRateList = new List<TDRate>();
                m_TotalRateList = dataList;
            }
            if (m_TotalRateDic == null)
            {
                m_TotalRateDic = new Dictionary<int, Dictionary<int, TDRate>>();
            }
            // Emptied before the rebuild so that rows from an earlier load do not linger.
            m_TotalRateDic.Clear();
            for (int i = 0; i < m_TotalRateList.Count; i++)
            {
                int hotelId = m_TotalRateList[i].hotelId;
                int starLevel = m_TotalRateList[i].starLevel;
                if (!m_TotalRateDic.ContainsKey(hotelId))
                {
                    Dictionary<int, TDRate> dic = new Dictionary<int, TDRate>();
                    m_TotalRateDic.Add(hotelId, dic);
                }
                // If two rows share a hotel and star level, the earlier one in list order is kept.
                // For example, rows ID 3 and ID 8 that are both hotel 2, star 4 leave [2][4] on ID
                // 3.
                if (!m_TotalRateDic[hotelId].ContainsKey(starLevel))
                {
                    m_TotalRateDic[hotelId].Add(starLevel, m_TotalRateList[i]);
                }
            }
        }
        /// <summary>
        /// Returns null for an unknown hotel or star level; GetData logs on a miss, but this does
        /// not.
        /// </summary>
        public static TDRate GetRateById(int HotelID, int StarLevel)
        {
            if (m_TotalRateDic.ContainsKey(HotelID))
            {
                if (m_TotalRateDic[HotelID].ContainsKey(StarLevel))
                {
                    return m_TotalRateDic[HotelID][StarLevel];
                }
                else
                {
                    return null;
                }
            }
            return null;
        }

        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "Rate");
		public static TDTableMetaData metaData { 
			get
			{
				return m_MetaData;
			}
		}
   		
		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			m_DataList.Clear();

			DataStreamReader dataTableStream = new DataStreamReader(fileData);

			int totalRow = dataTableStream.GetRowCount(); 
			int[] filedIndex = dataTableStream.GetFieldIndex(TDRate.GetFieldHeadIndex());
			 
			for(int i = 0; i < totalRow; i++)
			{
				TDRate memberInstance = new TDRate();
				memberInstance.ReadRow(dataTableStream, filedIndex);
				OnAddRow(memberInstance);
                memberInstance.Reset ();
				CompleteRowAdd(memberInstance);
			}
			
			Log.i(string.Format("Parse Success TDRate"));
		}
		/// <summary>
		/// A duplicate ID is logged as an error, and the later row is discarded before it reaches
		/// either collection.
		/// </summary>
		static void OnAddRow (TDRate memberInstance)
		{
			int key = memberInstance.iD;
			if (m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format( "Invaild,  TDRateTable Id already exists {0}", key));
				return;
			}
			m_DataCache.Add(key, memberInstance);
			m_DataList.Add(memberInstance);
		}	

		public static void Reload(byte[] fileData)
		{
			Parse(fileData);
		}

		static Dictionary<int, TDRate> m_DataCache = new Dictionary<int, TDRate>();
		static List<TDRate> m_DataList = new List<TDRate>();
		public static int count { 
			get
			{
				return m_DataCache.Count;
			}
		}
		public static List<TDRate> dataList { 
			get
			{
				return m_DataList;
			}
		}
		public static TDRate GetData (int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Log.w(string.Format("Can't find key {0} in TDRate", key));
			return null;
		}

	}
}
