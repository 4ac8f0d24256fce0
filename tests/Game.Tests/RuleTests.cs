/*
 * Checks two rules through the game's own classes: the coin store and the table parser. CoinRules
 * adds coins on two ids, runs the game for 0.4 seconds and counts OnMoneyRefresh events. The parse
 * test feeds a hotel table with a repeated id and captures the console for the warning. It then
 * reloads the real table.
 */
using System;
using System.IO;
using System.Text;
using Qarth;
using SydaTia.Game;
using Xunit;

namespace Game.Tests
{
    [Collection(GameState.OneAtATime)]
    public class RuleTests
    {
        [Fact]
        public void CoinRules()
        {
            GameState.Ready();
            var data = DataClassHandler<GameData>.data;
            int refreshes = 0, lastCoin = -1;
            // The handler counts refreshes and keeps the coin id the event carries first.
            OnEvent count = (key, args) => { refreshes++; lastCoin = (int)args[0]; };
            TSingleton<EventSystem>.S.Register(EventID.OnMoneyRefresh, count);
            try
            {
                data.AddCoins(new BigInteger(50), 7);
                data.AddCoins(new BigInteger(30), 7);
                // -500 on a balance of 80 stops at zero.
                data.AddCoins(new BigInteger(-500), 7);
                data.AddCoins(new BigInteger(40), 8);
                GameState.Run(0.4f);
            }
            finally { TSingleton<EventSystem>.S.UnRegister(EventID.OnMoneyRefresh, count); }

            // never below zero, each id its own balance, and the adds in a row send one refresh
            Assert.Equal("0", data.GetCoins(7).ToString());
            Assert.Equal("40", data.GetCoins(8).ToString());
            // The four adds in a row yield a single refresh, which carries id 8, the last one
            // added to.
            Assert.Equal(1, refreshes);
            Assert.Equal(8, lastCoin);
        }

        [Fact]
        public void TableParseRefusesRepeatedIdAndKeepsFirstRow()
        {
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                // Rows 1 and 2 share id 0. The second is refused, leaving two rows in the table.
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
