// Stand-in for the Qarth framework's TDAdPlacementTable (the ad placement table: a place where the game shows an ad and the ad interface it uses), read from Resources/Table/AdPlacement.txt.

namespace Qarth
{
    public static class TDAdPlacementTable
    {
        static readonly TDRows<TDAdPlacement> m_Rows = new TDRows<TDAdPlacement>("AdPlacement", TDAdPlacement.GetFieldHeadIndex(), row => row.id);
        public static TDTableMetaData metaData { get { return m_Rows.metaData; } }
    }
}
