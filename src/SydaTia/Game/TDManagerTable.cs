/*
 * Loads the Manager table into memory and indexes it two ways. Parse clears and refills a list and
 * an ID-keyed dictionary, dropping any row whose ID repeats. InitData then builds a hotelId → type
 * → row lookup over that same list, and GetManagerByID reads from it. InitData has to run after
 * Parse and again after each Reload; otherwise the nested lookup is stale, or null before the
 * first call.
 */
using System;
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	public static class TDManagerTable {

        /// <summary>
        /// Once InitData has run, this points at the same list object as dataList, so Parse
        /// refilling that list shows up here.
        /// </summary>
        public static List<TDManager> m_TotalManagerList;
        public static Dictionary<int, Dictionary<int, TDManager>> m_TotalManagerDic;
		static void CompleteRowAdd (TDManager tdData)
		{

		}

        /// <summary>
        /// 将一级key和二级key的Dictionary生成，尽量在初始化时调用此方法;
        /// </summary>
        public static void InitData()
        {
            if(m_TotalManagerList == null)
            {
                m_TotalManagerList = new List<TDManager>();
                m_TotalManagerList = dataList;
            }
            if(m_TotalManagerDic == null)
            {
                m_TotalManagerDic = new Dictionary<int, Dictionary<int, TDManager>>();
            }
            m_TotalManagerDic.Clear();
            for (int i = 0; i < m_TotalManagerList.Count; i++)
            {
                int hotelId = m_TotalManagerList[i].hotelId;
                int type = m_TotalManagerList[i].type;
                if (!m_TotalManagerDic.ContainsKey(hotelId))
                {
                    Dictionary<int, TDManager> dic = new Dictionary<int, TDManager>();
                    m_TotalManagerDic.Add(hotelId, dic);
                }
                // For a repeated hotelId and type pair, the first row in list order is kept. For
                // example, IDs 1 and 5 that both have hotel 1 and type 2 leave [1][2] on ID 1, and
                // ID 5 is reachable only through GetData(5).
                if (!m_TotalManagerDic[hotelId].ContainsKey(type))
                {
                    m_TotalManagerDic[hotelId].Add(type, m_TotalManagerList[i]);
                }
            }
        }
        /// <summary>
        /// Returns null when either the hotel or the type is absent, and unlike GetData it logs
        /// nothing.
        /// </summary>
        public static TDManager GetManagerByID(int HotelID, int TypeId) {
            if (m_TotalManagerDic.ContainsKey(HotelID))
            {
                if (m_TotalManagerDic[HotelID].ContainsKey(TypeId))
                {
                    return m_TotalManagerDic[HotelID][TypeId];
                }
                else
                {
                    return null;
                }
            }
            return null;
        }

		static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "Manager");
		public static TDTableMetaData metaData { 
			get
			{
				return m_MetaData;
			}
		}
		
		public static void Parse(byte[] fileData)
		{
			// Clearing first makes a reload replace the previous rows instead of appending to
			// them.
			m_DataCache.Clear();
			m_DataList.Clear();

			DataStreamReader dataTableStream = new DataStreamReader(fileData);

			int totalRow = dataTableStream.GetRowCount(); 
			int[] filedIndex = dataTableStream.GetFieldIndex(TDManager.GetFieldHeadIndex());
			 
			for(int i = 0; i < totalRow; i++)
			{
				TDManager memberInstance = new TDManager();
				memberInstance.ReadRow(dataTableStream, filedIndex);
				OnAddRow(memberInstance);
                memberInstance.Reset ();
				CompleteRowAdd(memberInstance);
			}
			
			Log.i(string.Format("Parse Success TDManager"));
		}
		static void OnAddRow (TDManager memberInstance)
		{
			// A repeated ID is logged as an error and the later row is dropped, so the cache and
			// list keep the same length and count matches dataList.
			int key = memberInstance.iD;
			if (m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format( "Invaild,  TDManagerTable Id already exists {0}", key));
				return;
			}
			m_DataCache.Add(key, memberInstance);
			m_DataList.Add(memberInstance);
		}	

		public static void Reload(byte[] fileData)
		{
			Parse(fileData);
		}

		static Dictionary<int, TDManager> m_DataCache = new Dictionary<int, TDManager>();
		static List<TDManager> m_DataList = new List<TDManager>();
		public static int count { 
			get
			{
				return m_DataCache.Count;
			}
		}
		public static List<TDManager> dataList { 
			get
			{
				return m_DataList;
			}
		}
		public static TDManager GetData (int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Log.w(string.Format("Can't find key {0} in TDManager", key));
			return null;
		}

	}
}
