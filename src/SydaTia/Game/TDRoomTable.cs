/*
 * Loads the Room table and indexes it both by ID and by hotel and room class. Parse clears and
 * refills an ID-keyed dictionary and a list, skipping repeated IDs. InitData builds hotelId →
 * roomClass → row over that same list for GetRoomDataByID. Call InitData after Parse and again
 * after each Reload; until its first call the nested lookup is null.
 */
using System;
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	public static class TDRoomTable {
 
        /// <summary>
        /// Set to the dataList object on the first InitData call, so it follows later refills of
        /// that list.
        /// </summary>
        public static List<TDRoom> m_TotalRoomList;
        public static Dictionary<int, Dictionary<int, TDRoom>> m_TotalRoomDic;
        static void CompleteRowAdd (TDRoom tdData)
		{

		}

        /// <summary>
        /// 将一级key和二级key的Dictionary生成，尽量在初始化时调用此方法;
        /// </summary>
        public static void InitData()
        {
            if (m_TotalRoomList == null)
            {
                m_TotalRoomList = new List<TDRoom>();
                m_TotalRoomList = dataList;
            }
            if (m_TotalRoomDic == null)
            {
                m_TotalRoomDic = new Dictionary<int, Dictionary<int, TDRoom>>();
            }
            // The nested lookup is rebuilt from scratch on every call, so calling InitData again
            // after a Reload is what brings it up to date.
            m_TotalRoomDic.Clear();
            for (int i = 0; i < m_TotalRoomList.Count; i++)
            {
                int hotelId = m_TotalRoomList[i].hotelId;
                int roomClass = m_TotalRoomList[i].roomClass;
                if (!m_TotalRoomDic.ContainsKey(hotelId))
                {
                    Dictionary<int, TDRoom> dic = new Dictionary<int, TDRoom>();
                    m_TotalRoomDic.Add(hotelId, dic);
                }
                // Only the first row in list order for a hotel and room class is stored. For
                // example, rows ID 10 and ID 11 that are both hotel 1, class 3 leave [1][3] on ID
                // 10.
                if (!m_TotalRoomDic[hotelId].ContainsKey(roomClass))
                {
                    m_TotalRoomDic[hotelId].Add(roomClass, m_TotalRoomList[i]);
                }
            }
        }
        /// <summary>
        /// Returns null for an unknown hotel or room class, with no log entry.
        /// </summary>
        public static TDRoom GetRoomDataByID(int HotelID, int RoomClassId)
        {
            if (m_TotalRoomDic.ContainsKey(HotelID))
            {
                if (m_TotalRoomDic[HotelID].ContainsKey(RoomClassId))
                {
                    return m_TotalRoomDic[HotelID][RoomClassId];
                }
                else
                {
                    return null;
                }
            }
            return null;
        }

        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "Room");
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
			int[] filedIndex = dataTableStream.GetFieldIndex(TDRoom.GetFieldHeadIndex());
			 
			for(int i = 0; i < totalRow; i++)
			{
				TDRoom memberInstance = new TDRoom();
				memberInstance.ReadRow(dataTableStream, filedIndex);
				OnAddRow(memberInstance);
                memberInstance.Reset ();
				CompleteRowAdd(memberInstance);
			}
			
			Log.i(string.Format("Parse Success TDRoom"));
		}
		/// <summary>
		/// A duplicate ID is logged and skipped, so count always equals dataList's length.
		/// </summary>
		static void OnAddRow (TDRoom memberInstance)
		{
			int key = memberInstance.iD;
			if (m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format( "Invaild,  TDRoomTable Id already exists {0}", key));
				return;
			}
			m_DataCache.Add(key, memberInstance);
			m_DataList.Add(memberInstance);
		}	

		public static void Reload(byte[] fileData)
		{
			Parse(fileData);
		}

		static Dictionary<int, TDRoom> m_DataCache = new Dictionary<int, TDRoom>();
		static List<TDRoom> m_DataList = new List<TDRoom>();
		public static int count { 
			get
			{
				return m_DataCache.Count;
			}
		}
		public static List<TDRoom> dataList { 
			get
			{
				return m_DataList;
			}
		}
		public static TDRoom GetData (int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Log.w(string.Format("Can't find key {0} in TDRoom", key));
			return null;
		}

	}
}
