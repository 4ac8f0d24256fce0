/*
 * Holds one row of the ReportItem table, keyed by RoomId, with two string fields. ReadRow fills
 * them from a DataStreamReader, and missing columns leave 0 or null.
 */
using System.Collections.Generic;
using Qarth;
 	
namespace SydaTia.Game
{
	public class TDReportItem
	{
		private EInt m_RoomId = 0;
		public int roomId { get { return m_RoomId; } }
		private string m_Report1;
		public string report1 { get { return m_Report1; } }
		private string m_Report2;
		public string report2 { get { return m_Report2; } }

		public void Reset()
		{
		}

		public void ReadRow (DataStreamReader dataR, int[] filedIndex)
		{
			int headIndex = 0;
			while( ( headIndex = dataR.MoreFieldOnRow() ) != -1 )
			{
				switch (filedIndex[headIndex])
				{
				case 0:
					m_RoomId = dataR.ReadInt(); 
					break;
				case 1:
					m_Report1 = dataR.ReadString();
					break;
				case 2:
					m_Report2 = dataR.ReadString();
					break;
				}
			}
		}
 
		/// <summary>
		/// Maps names to ReadRow's case numbers 0 to 2, so both sides change together.
		/// </summary>
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			Dictionary<string, int> dict = new Dictionary<string, int>(3);
			dict.Add("RoomId", 0); 
			dict.Add("Report1", 1); 
			dict.Add("Report2", 2); 
			return dict;
		}


	}
}
