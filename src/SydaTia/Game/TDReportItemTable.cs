/*
 * Loads the ReportItem table into a list and a dictionary keyed by roomId rather than by an ID
 * column. Parse fills both, Reload re-runs Parse, and GetData looks a row up by room id.
 */
using System;
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	public static class TDReportItemTable {
 
		static void CompleteRowAdd (TDReportItem tdData)
		{

		}

		static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "ReportItem");
		public static TDTableMetaData metaData { 
			get
			{
				return m_MetaData;
			}
		}
		
		public static void Parse(byte[] fileData)
		{
			// Clearing before parsing makes Reload replace the table.
			m_DataCache.Clear();
			m_DataList.Clear();

			DataStreamReader dataTableStream = new DataStreamReader(fileData);

			int totalRow = dataTableStream.GetRowCount(); 
			int[] filedIndex = dataTableStream.GetFieldIndex(TDReportItem.GetFieldHeadIndex());
			 
			for(int i = 0; i < totalRow; i++)
			{
				TDReportItem memberInstance = new TDReportItem();
				memberInstance.ReadRow(dataTableStream, filedIndex);
				OnAddRow(memberInstance);
                memberInstance.Reset ();
				CompleteRowAdd(memberInstance);
			}
			
			Log.i(string.Format("Parse Success TDReportItem"));
		}
		static void OnAddRow (TDReportItem memberInstance)
		{
			// The key is roomId, so two rows for the same room collide: the second is logged as an
			// error and dropped.
			int key = memberInstance.roomId;
			if (m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format( "Invaild,  TDReportItemTable Id already exists {0}", key));
				return;
			}
			m_DataCache.Add(key, memberInstance);
			m_DataList.Add(memberInstance);
		}	

		public static void Reload(byte[] fileData)
		{
			Parse(fileData);
		}

		static Dictionary<int, TDReportItem> m_DataCache = new Dictionary<int, TDReportItem>();
		static List<TDReportItem> m_DataList = new List<TDReportItem>();
		/// <summary>
		/// count reads the dictionary, which equals dataList's length because OnAddRow adds to both
		/// or to neither.
		/// </summary>
		public static int count { 
			get
			{
				return m_DataCache.Count;
			}
		}
		public static List<TDReportItem> dataList { 
			get
			{
				return m_DataList;
			}
		}
		/// <summary>
		/// Logs a warning and returns null for an unknown room id.
		/// </summary>
		public static TDReportItem GetData (int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Log.w(string.Format("Can't find key {0} in TDReportItem", key));
			return null;
		}

	}
}
