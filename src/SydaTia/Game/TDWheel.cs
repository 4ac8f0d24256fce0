/*
 * Holds one prize-wheel reward row: id, reward type, icon and sprite-size strings, a handler name,
 * the amount as a string, a weight and a reward count. ReadRow fills these from a DataStreamReader
 * using the column map from GetFieldHeadIndex.
 */
using System.Collections.Generic;
using Qarth;
using UnityEngine;
namespace SydaTia.Game{
	public class TDWheel
	{
		public void Reset()
		{
		}
		
		public int id
		{
			get
			{
				return m_Id;
			}
		}
		
		public int rewardType
		{
			get
			{
				return m_RewardType;
			}
		}
		
		public string desIcon
		{
			get
			{
				return m_DesIcon;
			}
		}
		
		public string spriteSize
		{
			get
			{
				return m_SpriteSize;
			}
		}
		
		public string handlerName
		{
			get
			{
				return m_HandlerName;
			}
		}
		
		public string amount
		{
			get
			{
				return m_Amount;
			}
		}
		
		public int weight
		{
			get
			{
				return m_Weight;
			}
		}
		
		public int rewardCount
		{
			get
			{
				return m_RewardCount;
			}
		}

		/// <summary>
		/// Reads cells until MoreFieldOnRow returns -1. filedIndex turns each column position into
		/// a code from 0 to 7, and unmatched codes are skipped, so a missing column leaves strings
		/// null and integers 0.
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
						m_Id  = dataR.ReadInt();
					}
					break;
				case 1:
					{
						m_RewardType  = dataR.ReadInt();
					}
					break;
				case 2:
					{
						m_DesIcon  = dataR.ReadString();
					}
					break;
				case 3:
					{
						m_SpriteSize  = dataR.ReadString();
					}
					break;
				case 4:
					{
						m_HandlerName  = dataR.ReadString();
					}
					break;
				case 5:
					{
						m_Amount  = dataR.ReadString();
					}
					break;
				case 6:
					{
						m_Weight  = dataR.ReadInt();
					}
					break;
				case 7:
					{
						m_RewardCount  = dataR.ReadInt();
					}
					break;
				}
			}
		}

		/// <summary>
		/// Keys must equal the sheet's header titles and values the case labels in ReadRow, so
		/// adding a column means changing both. The dictionary capacity is only a size hint.
		/// </summary>
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			var index = new Dictionary<string, int>(8);
			index.Add("Id", 0);
			index.Add("RewardType", 1);
			index.Add("DesIcon", 2);
			index.Add("SpriteSize", 3);
			index.Add("HandlerName", 4);
			index.Add("Amount", 5);
			index.Add("Weight", 6);
			index.Add("RewardCount", 7);
			return index;
		}
		private EInt m_Id = 0;
		private EInt m_RewardType = 0;
		private string m_DesIcon;
		private string m_SpriteSize;
		private string m_HandlerName;
		private string m_Amount;
		private EInt m_Weight = 0;
		private EInt m_RewardCount = 0;
	}
}
