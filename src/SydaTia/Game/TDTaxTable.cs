/*
 * Parses the Tax table into a cache keyed by star level and a list in file order, so GetData
 * returns the factor row for one star level. Reload simply reparses.
 */
using System.Collections.Generic;
using Qarth;
 namespace SydaTia.Game
{
	public static class TDTaxTable
	{
		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "Tax"); 
		private static Dictionary<int, TDTax> m_DataCache = new Dictionary<int, TDTax>(); 
		private static List<TDTax> m_DataList = new List<TDTax>();

		private static void CompleteRowAdd (TDTax tdData)
		{
		}

		public static TDTableMetaData metaData {
			get {
				return m_MetaData;
			}
		}
		/// <summary>
		/// Both stores are cleared first, so Reload replaces the rows rather than adding to them.
		/// </summary>
		public static void Parse (byte[] fileData) {
			m_DataCache.Clear();
			m_DataList.Clear();
			var dataR = new DataStreamReader (fileData);
			var rowCount = dataR.GetRowCount();
			var filedIndex = dataR.GetFieldIndex(TDTax.GetFieldHeadIndex());
			for (var row = 0; row < rowCount; row++) {
				var memberInstance = new TDTax();
				memberInstance.ReadRow(dataR, filedIndex);
				OnAddRow (memberInstance);
				memberInstance.Reset();
				CompleteRowAdd (memberInstance);
			}
			Log.i(string.Format("Parse Success TDTax"));
		}
		/// <summary>
		/// A repeated star level logs an error, and the later row is dropped from both the cache
		/// and the list.
		/// </summary>
		private static void OnAddRow (TDTax memberInstance)
		{
			var key = memberInstance.starLevel;
			if (m_DataCache.ContainsKey (key)) {
				Log.e (string.Format("Invaild,  TDTaxTable Id already exists {0}", key));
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
		public static List<TDTax> dataList {
			get {
				return m_DataList;
			}
		}
		/// <summary>
		/// A star level with no row logs a warning and returns null.
		/// </summary>
		public static TDTax GetData(int key) {
			if (m_DataCache.ContainsKey (key))
				return m_DataCache [key];
			Log.w (string.Format("Can't find key {0} in TDTax", key));
			return null;
		}
	}
}
