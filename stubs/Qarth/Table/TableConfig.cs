// Stand-in for the Qarth framework's TableConfig: the tables read at start (preLoadTableArray) and those read after it
// (delayLoadTableArray).
namespace Qarth
{
    public static class TableConfig
    {
        public static TDTableMetaData[] preLoadTableArray;
        public static TDTableMetaData[] delayLoadTableArray;
    }
}
