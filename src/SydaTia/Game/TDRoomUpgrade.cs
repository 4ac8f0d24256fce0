/*
 * Holds one row of the RoomUpgrade table, a room number and its integer cost rate, filled by
 * ReadRow from a DataStreamReader.
 */
using System.Collections.Generic;
using Qarth;
using UnityEngine;
namespace SydaTia.Game{
	public class TDRoomUpgrade
	{
		public void Reset()
		{
		}
		
		public int roomId
		{
			get
			{
				return m_RoomId;
			}
		}
		
		public int costRate
		{
			get
			{
				return m_CostRate;
			}
		}

		/// <summary>
		/// Stops when MoreFieldOnRow returns -1. Only column codes 0 and 1 from GetFieldHeadIndex
		/// are stored; others are skipped.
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
						m_RoomId  = dataR.ReadInt();
					}
					break;
				case 1:
					{
						m_CostRate  = dataR.ReadInt();
					}
					break;
				}
			}
		}

		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			var index = new Dictionary<string, int>(2);
			index.Add("RoomId", 0);
			index.Add("CostRate", 1);
			return index;
		}
		private EInt m_RoomId = 0;
		private EInt m_CostRate = 0;
	}
}
