using Qarth;
using SydaTia.Game;
using Xunit;

namespace Game.Tests
{
    public class RuleTests
    {
        [Fact]
        public void CoinRules()
        {
            GameState.Ready();
            var data = DataClassHandler<GameData>.data;
            int refreshes = 0, lastCoin = -1;
            OnEvent count = (key, args) => { refreshes++; lastCoin = (int)args[0]; };
            TSingleton<EventSystem>.S.Register(EventID.OnMoneyRefresh, count);
            try
            {
                data.AddCoins(new BigInteger(50), 7);
                data.AddCoins(new BigInteger(30), 7);
                data.AddCoins(new BigInteger(-500), 7);
                data.AddCoins(new BigInteger(40), 8);
                GameState.Run(0.4f);
            }
            finally { TSingleton<EventSystem>.S.UnRegister(EventID.OnMoneyRefresh, count); }

            // never below zero, each id its own balance, and the adds in a row send one refresh
            Assert.Equal("0", data.GetCoins(7).ToString());
            Assert.Equal("40", data.GetCoins(8).ToString());
            Assert.Equal(1, refreshes);
            Assert.Equal(8, lastCoin);
        }

        [Fact]
        public void RoomPriceAndEarningsAcrossStageBoundary()
        {
            GameState.Ready();
            var room = new RoomBaseData();
            room.InitMyData(0, 0);
            room.CheckNewData();
            // stage 1 runs to level 10, stage 2 starts at 11 (Room.txt): cost 10+5/level, then 100; earnings 20+2/level, then 50
            Assert.Equal("55", room.GetMyUpPriceByLevel(10).ToString());
            Assert.Equal("100", room.GetMyUpPriceByLevel(11).ToString());
            Assert.Equal("38", room.GetMyEarnPriceByLevel(10).ToString());
            Assert.Equal("50", room.GetMyEarnPriceByLevel(11).ToString());
            room.m_IsUnlock = true;
            room.AddLevel(10);
            Assert.Equal(11, room.m_Level);
            Assert.Equal(2, room.m_ClassID);
            Assert.Equal("100", room.GetMyUpPrice().ToString());
            Assert.Equal("50", room.GetMyEarnPrice().ToString());
        }
    }
}
