/*
 * Holds one row of the RoomUnlock table: ID, hotel and room numbers, and the unlock cost and
 * requirement as unparsed strings, filled by ReadRow from a DataStreamReader.
 */
using System.Collections.Generic;
using Qarth;
using UnityEngine;
namespace SydaTia.Game{
	public class TDRoomUnlock
	{
		public void Reset()
		{
		}
		
		public int iD
		{
			get
			{
				return m_ID;
			}
		}
		
		public int hotelId
		{
			get
			{
				return m_HotelId;
			}
		}
		
		public int roomId
		{
			get
			{
				return m_RoomId;
			}
		}
		
		public string roomUnlockCost
		{
			get
			{
				return m_RoomUnlockCost;
			}
		}
		
		public string roomUnlockRequirement
		{
			get
			{
				return m_RoomUnlockRequirement;
			}
		}

		/// <summary>
		/// Reads cells until MoreFieldOnRow returns -1. filedIndex maps each column position to a
		/// code from GetFieldHeadIndex, and codes outside 0–4 are skipped, so that field keeps its
		/// default.
		/// </summary>
		public void ReadRow (DataStreamReader dataR, int[] filedIndex)
		{
			var fieldIndex = -1;
			while ((fieldIndex = dataR.MoreFieldOnRow()) != -1)
			{
				switch  (filedIndex[fieldIndex])
				{
				case 0:
					{
						m_ID  = dataR.ReadInt();
					}
					break;
				case 1:
					{
						m_HotelId  = dataR.ReadInt();
					}
					break;
				case 2:
					{
						m_RoomId  = dataR.ReadInt();
					}
					break;
				case 3:
					{
						m_RoomUnlockCost  = dataR.ReadString();
					}
					break;
				case 4:
					{
						m_RoomUnlockRequirement  = dataR.ReadString();
					}
					break;
				}
			}
		}

		/// <summary>
		/// Keys must match the sheet's header titles and values must match the cases in ReadRow, so
		/// a new column needs changes in both places.
		/// </summary>
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			var index = new Dictionary<string, int>(5);
			index.Add("ID", 0);
			index.Add("HotelId", 1);
			index.Add("RoomId", 2);
			index.Add("RoomUnlockCost", 3);
			index.Add("RoomUnlockRequirement", 4);
			return index;
		}
		private string m_RoomUnlockCost;
		private string m_RoomUnlockRequirement;
		private EInt m_ID = 0;
		private EInt m_HotelId = 0;
		private EInt m_RoomId = 0;
	}
}
