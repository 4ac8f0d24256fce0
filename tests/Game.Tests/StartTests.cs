using System;
using System.IO;
using System.Text;
using Qarth;
using SydaTia.Game;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartRunsNodesAndParsesTablesInOrder()
        {
            var log = HostRun.Start("wait 3\nquit").Output;
            HostRun.InOrder(log, "ExecuteNode:InitEnvironmentNode", "ExecuteNode:LoadTableNode", "Parse Success TDRoom",
                "Parse Success TDAchievement", "ExecuteNode:InitModuleNode", "ExecuteNode:LoginNode", "StartProcess finish.");
        }

        [Fact]
        public void TableParseRefusesRepeatedIdAndKeepsFirstRow()
        {
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                TDHotelTable.Parse(Encoding.UTF8.GetBytes(
                    "HotelId\tHotelName\tUnlockRequirement\tMessage\n0\tFirst\t0,0\tm0\n0\tSecond\t0,0\tm1\n1\tThird\t0,1\tm2\n"));
            }
            finally { Console.SetOut(console); }
            try
            {
                Assert.Equal(2, TDHotelTable.dataList.Count);
                Assert.Equal("First", TDHotelTable.GetData(0).hotelName);
                Assert.Contains("TDHotelTable Id already exists 0", output.ToString());
            }
            finally { TableMgr.S.ReadSync(TDHotelTable.metaData); }
        }
    }
}
