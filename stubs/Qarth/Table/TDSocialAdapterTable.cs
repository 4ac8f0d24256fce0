// Stand-in for the Qarth framework's TDSocialAdapterTable (the social platform adapter table: one social platform a row), read from Resources/Table/SocialAdapter.txt.

namespace Qarth
{
    public static class TDSocialAdapterTable
    {
        static readonly TDRows<TDSocialAdapter> m_Rows = new TDRows<TDSocialAdapter>("SocialAdapter", TDSocialAdapter.GetFieldHeadIndex(), row => row.id);
        public static TDTableMetaData metaData { get { return m_Rows.metaData; } }
    }
}
