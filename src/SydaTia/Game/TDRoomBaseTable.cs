/*
 * Loads the RoomBase table into a list and an ID-keyed dictionary. Parse builds both from raw
 * bytes, Reload re-runs Parse, and GetData, count and dataList read the result.
 */
using System;
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	public static class TDRoomBaseTable {
 
		static void CompleteRowAdd (TDRoomBase tdData)
		{

		}

		static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "RoomBase");
		public static TDTableMetaData metaData { 
			get
			{
				return m_MetaData;
			}
		}
		
		public static void Parse(byte[] fileData)
		{
			// Both collections are cleared first, so parsing again replaces the rows.
			m_DataCache.Clear();
			m_DataList.Clear();

			DataStreamReader dataTableStream = new DataStreamReader(fileData);

			int totalRow = dataTableStream.GetRowCount(); 
			int[] filedIndex = dataTableStream.GetFieldIndex(TDRoomBase.GetFieldHeadIndex());
			 
			for(int i = 0; i < totalRow; i++)
			{
				TDRoomBase memberInstance = new TDRoomBase();
				memberInstance.ReadRow(dataTableStream, filedIndex);
				OnAddRow(memberInstance);
                memberInstance.Reset ();
				CompleteRowAdd(memberInstance);
			}
			
			Log.i(string.Format("Parse Success TDRoomBase"));
		}
		/// <summary>
		/// The first row with a given ID wins; later duplicates are logged as errors and left out
		/// of both collections.
		/// </summary>
		static void OnAddRow (TDRoomBase memberInstance)
		{
			int key = memberInstance.iD;
			if (m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format( "Invaild,  TDRoomBaseTable Id already exists {0}", key));
				return;
			}
			m_DataCache.Add(key, memberInstance);
			m_DataList.Add(memberInstance);
		}	

		public static void Reload(byte[] fileData)
		{
			Parse(fileData);
		}

		static Dictionary<int, TDRoomBase> m_DataCache = new Dictionary<int, TDRoomBase>();
		static List<TDRoomBase> m_DataList = new List<TDRoomBase>();
		public static int count { 
			get
			{
				return m_DataCache.Count;
			}
		}
		/// <summary>
		/// Returns the live list, not a copy, so a later Reload changes what earlier callers hold.
		/// </summary>
		public static List<TDRoomBase> dataList { 
			get
			{
				return m_DataList;
			}
		}
		/// <summary>
		/// Returns null with a logged warning when no row has that ID.
		/// </summary>
		public static TDRoomBase GetData (int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Log.w(string.Format("Can't find key {0} in TDRoomBase", key));
			return null;
		}

	}
}
