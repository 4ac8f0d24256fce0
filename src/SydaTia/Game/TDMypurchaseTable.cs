/*
 * Loads the Mypurchase table: Parse reads every row into a list and a dictionary keyed by Id, and
 * GetData, count and dataList read from those two collections. Reload just runs Parse again.
 */
using System;
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	public static class TDMypurchaseTable {
 
		static void CompleteRowAdd (TDMypurchase tdData)
		{

		}

		static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "Mypurchase");
		public static TDTableMetaData metaData { 
			get
			{
				return m_MetaData;
			}
		}
		
		public static void Parse(byte[] fileData)
		{
			// Both collections are emptied first, so a reload replaces the old rows rather than
			// adding to them.
			m_DataCache.Clear();
			m_DataList.Clear();

			DataStreamReader dataTableStream = new DataStreamReader(fileData);

			int totalRow = dataTableStream.GetRowCount(); 
			int[] filedIndex = dataTableStream.GetFieldIndex(TDMypurchase.GetFieldHeadIndex());
			 
			for(int i = 0; i < totalRow; i++)
			{
				TDMypurchase memberInstance = new TDMypurchase();
				memberInstance.ReadRow(dataTableStream, filedIndex);
				OnAddRow(memberInstance);
                memberInstance.Reset ();
				CompleteRowAdd(memberInstance);
			}
			
			Log.i(string.Format("Parse Success TDMypurchase"));
		}
		/// <summary>
		/// A row whose Id is already cached is logged and skipped, so the first row with that Id
		/// wins and count stays equal to dataList's length.
		/// </summary>
		static void OnAddRow (TDMypurchase memberInstance)
		{
			int key = memberInstance.id;
			if (m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format( "Invaild,  TDMypurchaseTable Id already exists {0}", key));
				return;
			}
			m_DataCache.Add(key, memberInstance);
			m_DataList.Add(memberInstance);
		}	

		public static void Reload(byte[] fileData)
		{
			Parse(fileData);
		}

		static Dictionary<int, TDMypurchase> m_DataCache = new Dictionary<int, TDMypurchase>();
		static List<TDMypurchase> m_DataList = new List<TDMypurchase>();
		public static int count { 
			get
			{
				return m_DataCache.Count;
			}
		}
		public static List<TDMypurchase> dataList { 
			get
			{
				return m_DataList;
			}
		}
		/// <summary>
		/// Returns null and logs a warning when the Id is missing.
		/// </summary>
		public static TDMypurchase GetData (int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Log.w(string.Format("Can't find key {0} in TDMypurchase", key));
			return null;
		}

	}
}
