/*
 * Holds one tax row, a star level and its integer tax factor, filled by ReadRow from a
 * DataStreamReader.
 */
using System.Collections.Generic;
using Qarth;
using UnityEngine;
namespace SydaTia.Game{
	public class TDTax
	{
		public void Reset()
		{
		}
		
		public int starLevel
		{
			get
			{
				return m_StarLevel;
			}
		}
		
		public int taxFactor
		{
			get
			{
				return m_TaxFactor;
			}
		}

		public void ReadRow (DataStreamReader dataR, int[] filedIndex)
		{
			var fieldIndex = -1;
			while ((fieldIndex = dataR.MoreFieldOnRow()) != -1)
			{
				switch  (filedIndex[fieldIndex])
				{
				case 0:
					{
						m_StarLevel  = dataR.ReadInt();
					}
					break;
				case 1:
					{
						m_TaxFactor  = dataR.ReadInt();
					}
					break;
				}
			}
		}

		/// <summary>
		/// The keys must match the sheet's header titles exactly. The values are the case labels
		/// ReadRow switches on, so the two must change together.
		/// </summary>
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			var index = new Dictionary<string, int>(2);
			index.Add("StarLevel", 0);
			index.Add("TaxFactor", 1);
			return index;
		}
		private EInt m_StarLevel = 0;
		private EInt m_TaxFactor = 0;
	}
}
