// Stand-in for a row of the Qarth framework's TDPurchaseTable (the in-app purchase table: one real-money item a row, Price in cents).
using System.Collections.Generic;

namespace Qarth
{
    public class TDPurchase : ITDRow
    {
        private string m_ID;
        public string id { get { return m_ID; } }
        private int m_ItemID = 0;
        public int itemID { get { return m_ItemID; } }
        private int m_ItemNum = 0;
        public int itemNum { get { return m_ItemNum; } }
        private int m_Price = 0;
        public int price { get { return m_Price; } }
        private string m_ServiceKey;
        public string serviceKey { get { return m_ServiceKey; } }

        /// <summary>The price text the store gives for this item; empty until a store sets it.</summary>
        public string localPriceString { get; set; }


        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int headIndex = 0;
            while ((headIndex = dataR.MoreFieldOnRow()) != -1)
            {
                switch (filedIndex[headIndex])
                {
                case 0:
                    m_ID = dataR.ReadString();
                    break;
                case 1:
                    m_ItemID = dataR.ReadInt();
                    break;
                case 2:
                    m_ItemNum = dataR.ReadInt();
                    break;
                case 3:
                    m_Price = dataR.ReadInt();
                    break;
                case 4:
                    m_ServiceKey = dataR.ReadString();
                    break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> dict = new Dictionary<string, int>(5);
            dict.Add("ID", 0);
            dict.Add("ItemID", 1);
            dict.Add("ItemNum", 2);
            dict.Add("Price", 3);
            dict.Add("ServiceKey", 4);
            return dict;
        }
    }
}
