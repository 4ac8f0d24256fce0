/*
 * One row of the achievement table: an ID plus description, requirement and reward text. ReadRow
 * fills the fields from a DataStreamReader, using the column map built from GetFieldHeadIndex so
 * that file columns may come in any order.
 */
using System.Collections.Generic;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
public class TDAchievement
{

			EInt m_ID = 0;
			public int iD
	{
		get{ return m_ID; }
	}
			string m_Dsc;
			public string dsc
	{
		get{ return m_Dsc; }
	}
			string m_Requirement;
			public string requirement
	{
		get{ return m_Requirement; }
	}
			string m_Reward;
			public string reward
	{
		get{ return m_Reward; }
	}

	public void Reset()
	{
			}
	
	public void ReadRow(DataStreamReader dataR, int[] filedIndex)
	{
		int DataIndex = 0;
		while(true)
		{
			// Gives the file column index of the next field, or -1 once the row has no more
			// fields.
			DataIndex = dataR.MoreFieldOnRow();
			if (DataIndex == -1)
			{
				break;
			}
			switch(filedIndex[DataIndex])
			{
									case (int)Field.ID:
						m_ID = dataR.ReadInt();
						break;
									case (int)Field.Dsc:
						m_Dsc = dataR.ReadString();
						break;
									case (int)Field.Requirement:
						m_Requirement = dataR.ReadString();
						break;
									case (int)Field.Reward:
						m_Reward = dataR.ReadString();
						break;
							}
		}
	}
	
	public static Dictionary<string, int> GetFieldHeadIndex()
	{
		Dictionary<string, int> headIndex = new Dictionary<string, int> (4);
					// Keys must match the file's header text exactly; each maps to its Field
					// value.
					headIndex.Add("ID", (int)Field.ID);
					headIndex.Add("Dsc", (int)Field.Dsc);
					headIndex.Add("Requirement", (int)Field.Requirement);
					headIndex.Add("Reward", (int)Field.Reward);
				return headIndex;
	}

	public enum Field
	{
					ID,
					Dsc,
					Requirement,
					Reward,
			}
}
}
