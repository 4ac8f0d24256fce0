/*
 * Holds one dialogue row: an ID, an integer type and the line's text, filled by ReadRow from a
 * DataStreamReader.
 */
using System;
using System.Collections.Generic;
using Qarth;
using UnityEngine;
namespace SydaTia.Game{
	public class TDTalk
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
		
		public int type
		{
			get
			{
				return m_Type;
			}
		}
		
		public string talkContent
		{
			get
			{
				return m_TalkContent;
			}
		}

		/// <summary>
		/// Loops until MoreFieldOnRow returns -1. Codes 0–2 from GetFieldHeadIndex select the
		/// field; any other code is skipped and the field keeps its default, which for the text is
		/// null.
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
						m_Type  = dataR.ReadInt();
					}
					break;
				case 2:
					{
						m_TalkContent  = dataR.ReadString();
					}
					break;
				}
			}
		}

		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			var index = new Dictionary<string, int>(3);
			index.Add("ID", 0);
			index.Add("Type", 1);
			index.Add("TalkContent", 2);
			return index;
		}
		private EInt m_ID = 0;
		private EInt m_Type = 0;
		private string m_TalkContent;
	}
}
