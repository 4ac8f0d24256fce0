/*
 * Loads the RoomUnlock table into an ID-keyed cache and a list, then InitData regroups those rows
 * by hotel and room so GetRoomDataByID can answer a hotel/room pair. Parse runs through
 * TDTableMetaData and must come before InitData, which in turn must come before GetRoomDataByID.
 */
using System.Collections.Generic;
using Qarth;
 namespace SydaTia.Game
{
	public static class TDRoomUnlockTable
	{
		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "RoomUnlock"); 
		private static Dictionary<int, TDRoomUnlock> m_DataCache = new Dictionary<int, TDRoomUnlock>(); 
		private static List<TDRoomUnlock> m_DataList = new List<TDRoomUnlock>();
		public static List<TDRoomUnlock> m_TotalRoomUnlockList;
		public static Dictionary<int, Dictionary<int, TDRoomUnlock>> m_TotalRoomUnlockDic;
		
		private static void CompleteRowAdd (TDRoomUnlock tdData)
		{
		}

		/// <summary>
		/// Shares the parsed list by reference rather than copying it, then files each row under
		/// hotelId and then roomId. For a repeated pair the first row wins, and a second call files
		/// the rows afresh.
		/// </summary>
		public static void InitData()
		{
			if (m_TotalRoomUnlockList == null)
			{
				m_TotalRoomUnlockList = new List<TDRoomUnlock>();
				m_TotalRoomUnlockList = dataList;
			}

			if (m_TotalRoomUnlockDic == null)
			{
				m_TotalRoomUnlockDic = new Dictionary<int, Dictionary<int, TDRoomUnlock>>();
			}
			m_TotalRoomUnlockDic.Clear();

			for (int i = 0; i < m_TotalRoomUnlockList.Count; i++)
			{
				int hotelid = m_TotalRoomUnlockList[i].hotelId;
				int roomid = m_TotalRoomUnlockList[i].roomId;
				if (!m_TotalRoomUnlockDic.ContainsKey(hotelid))
				{
					Dictionary<int, TDRoomUnlock> RoomDic = new Dictionary<int, TDRoomUnlock>();
					m_TotalRoomUnlockDic.Add(hotelid, RoomDic);
				}
				if (!m_TotalRoomUnlockDic[hotelid].ContainsKey(roomid))
				{
					m_TotalRoomUnlockDic[hotelid].Add(roomid, m_TotalRoomUnlockList[i]);
				}
			}
		}

		/// <summary>
		/// Throws if InitData has never run, because the nested dictionary is still null. A missing
		/// hotel or room logs an error and returns null.
		/// </summary>
		public static TDRoomUnlock GetRoomDataByID(int HotelID, int RoomId)
		{
			if(m_TotalRoomUnlockDic.ContainsKey(HotelID) && m_TotalRoomUnlockDic[HotelID].ContainsKey(RoomId))	
			{
				return m_TotalRoomUnlockDic[HotelID][RoomId] ;
			}
			Log.e("No Such RoomUnlockdata!" + HotelID + " " + RoomId);

			return null;
		}

		public static TDTableMetaData metaData {
			get {
				return m_MetaData;
			}
		}
		/// <summary>
		/// Clears both stores first, so Reload replaces the data instead of appending to it.
		/// </summary>
		public static void Parse (byte[] fileData) {
			m_DataCache.Clear();
			m_DataList.Clear();
			var dataR = new DataStreamReader (fileData);
			var rowCount = dataR.GetRowCount();
			var filedIndex = dataR.GetFieldIndex(TDRoomUnlock.GetFieldHeadIndex());
			for (var row = 0; row < rowCount; row++) {
				var memberInstance = new TDRoomUnlock();
				memberInstance.ReadRow(dataR, filedIndex);
				OnAddRow (memberInstance);
				memberInstance.Reset();
				CompleteRowAdd (memberInstance);
			}
			Log.i(string.Format("Parse Success TDRoomUnlock"));
		}
		/// <summary>
		/// Rows whose ID is already cached are logged and dropped, so the first row with a given ID
		/// is the one kept in both the cache and the list.
		/// </summary>
		private static void OnAddRow (TDRoomUnlock memberInstance)
		{
			var key = memberInstance.iD;
			if (m_DataCache.ContainsKey (key)) {
				Log.e (string.Format("Invaild,  TDRoomUnlockTable Id already exists {0}", key));
				return;
			}
			m_DataCache.Add (key, memberInstance);
			m_DataList.Add (memberInstance);
		}
		public static void Reload (byte[] fileData) {
			Parse (fileData);

		}
		public static int count {
			get {
				return m_DataCache.Count;
			}
		}
		public static List<TDRoomUnlock> dataList {
			get {
				return m_DataList;
			}
		}
		public static TDRoomUnlock GetData(int key) {
			if (m_DataCache.ContainsKey (key))
				return m_DataCache [key];
			Log.w (string.Format("Can't find key {0} in TDRoomUnlock", key));
			return null;
		}
	}
}
