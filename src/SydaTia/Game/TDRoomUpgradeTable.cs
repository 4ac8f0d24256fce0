/*
 * Parses the RoomUpgrade table into a cache keyed by room number plus a list in file order. Reload
 * reparses, and GetData looks up one room's row.
 */
using System.Collections.Generic;
using Qarth;
 namespace SydaTia.Game
{
	public static class TDRoomUpgradeTable
	{
		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "RoomUpgrade"); 
		private static Dictionary<int, TDRoomUpgrade> m_DataCache = new Dictionary<int, TDRoomUpgrade>(); 
		private static List<TDRoomUpgrade> m_DataList = new List<TDRoomUpgrade>();
		public static List<TDRoomUpgrade> m_TotalRoomUpgradeList;
		public static Dictionary<int, Dictionary<int, Dictionary<int, TDRoomUpgrade>>> m_TotalRoomUpgradeDic;
		private static void CompleteRowAdd (TDRoomUpgrade tdData)
		{
		}
		public static void InitData()
		{

		}

		public static TDTableMetaData metaData {
			get {
				return m_MetaData;
			}
		}
		/// <summary>
		/// Clears the cache and list before reading, so a reload fully replaces earlier rows. The
		/// row count comes from the reader before any row is read.
		/// </summary>
		public static void Parse (byte[] fileData) {
			m_DataCache.Clear();
			m_DataList.Clear();
			var dataR = new DataStreamReader (fileData);
			var rowCount = dataR.GetRowCount();
			var filedIndex = dataR.GetFieldIndex(TDRoomUpgrade.GetFieldHeadIndex());
			for (var row = 0; row < rowCount; row++) {
				var memberInstance = new TDRoomUpgrade();
				memberInstance.ReadRow(dataR, filedIndex);
				OnAddRow (memberInstance);
				memberInstance.Reset();
				CompleteRowAdd (memberInstance);
			}
			Log.i(string.Format("Parse Success TDRoomUpgrade"));
		}
		/// <summary>
		/// The key is roomId rather than an ID column, so when two rows share a room only the first
		/// is kept and an error is logged.
		/// </summary>
		private static void OnAddRow (TDRoomUpgrade memberInstance)
		{
			var key = memberInstance.roomId;
			if (m_DataCache.ContainsKey (key)) {
				Log.e (string.Format("Invaild,  TDRoomUpgradeTable Id already exists {0}", key));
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
		public static List<TDRoomUpgrade> dataList {
			get {
				return m_DataList;
			}
		}
		/// <summary>
		/// Unknown room numbers log a warning and return null, so callers must check the result.
		/// </summary>
		public static TDRoomUpgrade GetData(int key) {
			if (m_DataCache.ContainsKey (key))
				return m_DataCache [key];
			Log.w (string.Format("Can't find key {0} in TDRoomUpgrade", key));
			return null;
		}
	}
}
