// Tests of offline earnings, managers, the boost, the investment bonus and the shop as a player runs them through the
// host; then, in the booted game (InGame), what a paid purchase does (the success billing would send, sent from here)
// and the rules they rest on: negative offline time and the night manager's rate, the manager level cap, the boost
// time cap and its end.
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Qarth;
using SydaTia.Game;
using UnityEngine;
using Xunit;

using static Game.Tests.HostRun;

namespace Game.Tests
{
    /// <summary>
    /// Host-process tests in this class share the collection with the in-process rule tests, so
    /// they do not overlap with them.
    /// </summary>
    [Collection(GameState.OneAtATime)]
    public class OfflineManagerBoostShopTests
    {
        /// <summary>
        /// Changes the JSON save before a host starts: the first count entries of that hotel's room
        /// list are set unlocked.
        /// </summary>
        static void UnlockRooms(System.Text.Json.Nodes.JsonNode data, int hotel, int count)
        {
            for (int i = 0; i < count; i++) Saves.Hotel(data, hotel)["AllRoomDataList"][i]["m_IsUnlock"] = true;
        }

        /// <summary>
        /// Saved balances are decimal strings. A long covers the amounts in these tests.
        /// </summary>
        static long Coins(string dir, int id) { return long.Parse(Saves.Coins(Saves.Read(dir), id)); }

        [Fact]
        public async Task OfflineStampOpensPanel_ClaimOnce_AdClaimTwice_AndHotelSwitch()
        {
            // away 10000 s: the pay is capped at 7200 s; two rooms earn 4 a second, so 28800
            Func<string> save = () => Saves.Prepared(d =>
            {
                // 10000 s is 2h 46m 40s, shown as "2h 46m". The pay is capped at 7200 s, and 7200
                // × 4 = 28800, shown as "28.80K".
                d["m_LastOfflineTime"] = DateTime.Now.AddSeconds(-10000).ToString();
                UnlockRooms(d, 0, 2);
                var seaside = Saves.Hotel(d, 1);   // a second hotel, unlocked, one room, left 1000 s ago
                seaside["m_HotelState"] = 1;
                // 1000 s is 0h 16m 40s. At 20 a second that is 20000, shown as 20.xxK.
                seaside["m_HotelLastOfflineTime"] = DateTime.Now.AddSeconds(-1000).ToString();
                UnlockRooms(d, 1, 1);
            });
            // Each run gets its own folder, since the two hosts run at the same time and must not
            // share a save.
            string claimDir = save(), adDir = save();
            // Both hosts run at once through Task.Run. The second NormalClaim click on the open
            // panel must not pay again.
            var claim = Task.Run(() => HostRun.Start(string.Join("\n",
                "wait 2", "show",
                "click OfflinePanel/m_NormalClaimBtn", "click OfflinePanel/m_NormalClaimBtn", "click OfflinePanel/m_CLoseBtn",
                "wait 1.5", "show",
                "click GamingPanel/m_PositionBtn", "wait 1", "click WholePicPanel/City1", "wait 0.5", "click City1/m_enterBtn",
                "wait 4", "show",
                "click OfflinePanel/m_NormalClaimBtn", "wait 1.5", "quit"), claimDir));
            // Two ad clicks, then a NormalClaim click, all on the same panel: only the first ad
            // claim may count.
            var ad = Task.Run(() => HostRun.Start(string.Join("\n",
                "wait 2", "click OfflinePanel/m_AdClaimBtn", "click OfflinePanel/m_AdClaimBtn", "click OfflinePanel/m_NormalClaimBtn",
                "wait 1.5", "show", "quit"), adDir));
            var claimRun = await claim;
            var adRun = await ad;
            string log = claimRun.Output;

            string offline = Show(log, 1);
            Assert.Contains("OfflinePanel/m_DetailsText \"You were away for 2h 46m. Your hotel kept earning:\"", offline);
            Assert.Contains("OfflinePanel/m_MoneyText \"28.80K\"", offline);
            // The doubled claim click is logged as a result only once.
            Assert.Single(Regex.Matches(log, "OfflineRevenueResult 0;NormalClaim"));
            Assert.DoesNotContain("UIRoot/OfflinePanel", Show(log, 2));
            // The HUD money after the claim equals the offline pay.
            Assert.Contains("GamingPanel/m_MoneyText \"28.80K\"", Show(log, 2));
            // entering the second hotel, left 1000 s ago, opens the panel for it: 20 a second
            string seasideShow = Show(log, 3);
            Assert.Contains("OfflinePanel/m_DetailsText \"You were away for 0h 16m", seasideShow);
            Assert.Matches("OfflinePanel/m_MoneyText \"20\\.[0-9]{2}K\"", seasideShow);
            // The range leaves up to 1000 for income earned while the host keeps running.
            Assert.InRange(Coins(claimDir, 0), 28800, 28800 + 1000);
            Assert.InRange(Coins(claimDir, 1), 20000, 21000);

            // The ad claim pays twice the offline sum: 2 × 28800 = 57600.
            Assert.Contains("GamingPanel/m_MoneyText \"57.60K\"", Show(adRun.Output, 1));
            Assert.Single(Regex.Matches(adRun.Output, "OfflineRevenueResult 0;ADClaim"));
            // The NormalClaim click that follows the ad claims must not add a second result.
            Assert.DoesNotContain("OfflineRevenueResult 0;NormalClaim", adRun.Output);
            Assert.InRange(Coins(adDir, 0), 57600, 57600 + 1000);
        }

        [Fact]
        public void ManagerPanel_HireAndLevelUpWithDiamonds_GreyAndRefusedWithout()
        {
            // Coin id 10 holds diamonds; 30 is enough for the 20 hire and the 5 level, but not for
            // a 15 hire after that.
            string dir = Saves.Prepared(d => Saves.SetCoins(d, 10, "30"));
            var log = HostRun.Start(string.Join("\n",
                "wait 2", "click GamingPanel/m_ManagerBtn", "wait 1", "show",
                "click Manager0/m_UpgradeBtn", "wait 1", "show",     // hire the room manager for 20
                "click Manager0/m_UpgradeBtn", "wait 1",              // level 2 for 5
                "click Manager1/m_UpgradeBtn", "wait 1", "show",      // 15 with 5 held: refused
                "quit"), dir).Output;

            string list = Show(log, 1);
            string[] names = { "Room Manager", "Night Manager", "Hotel Manager", "Business Manager", "Service Manager" };
            string[] prices = { "20", "15", "30", "25", "10" };
            for (int i = 0; i < 5; i++)
            {
                Assert.Contains("Manager" + i + "/m_ManagerName \"" + names[i] + "\"", list);
                Assert.Contains("Manager" + i + "/m_UpgradeBtn [Button] (sprite ManagerUpgradeBtnHire)", list);
                Assert.Contains("Manager" + i + "/m_UpgradeBtn/m_BtnNormalRoot/m_BtnMoneyText \"" + prices[i] + "\"", list);
            }
            string hired = Show(log, 2);
            // 30 − 20 = 10 diamonds left after the hire.
            Assert.Contains("GamingPanel/m_DiamondText \"10\"", hired);
            Assert.Contains("Manager0/m_UnLockRoot/m_LevelText \"LV.1\"", hired);
            Assert.Contains("Manager0/m_UnLockRoot/m_PercentProfit \"+10\"", hired);
            Assert.Contains("Manager0/m_UpgradeBtn/m_BtnNormalRoot/m_BtnMoneyText \"5\"", hired);
            // With 10 diamonds, the 15 hire is greyed and not interactable.
            Assert.Contains("Manager1/m_UpgradeBtn [Button, not interactable] (sprite ManagerUpgradeBtnGrey)", hired);
            string levelled = Show(log, 3);
            Assert.Contains("GamingPanel/m_DiamondText \"5\"", levelled);
            Assert.Contains("Manager0/m_UnLockRoot/m_LevelText \"LV.2\"", levelled);
            Assert.Contains("Manager0/m_UnLockRoot/m_PercentProfit \"+20\"", levelled);
            // The refused click leaves manager 1 unhired; its button still reads "Hire".
            Assert.Contains("Manager1/m_UpgradeBtn/m_BtnNormalRoot/m_ButtonNameText \"Hire\"", levelled);

            var hotel = Saves.Hotel(Saves.Read(dir), 0);
            Assert.Equal("5", Saves.Coins(Saves.Read(dir), 10));
            // Only manager 0 is saved as hired.
            Assert.Equal(new[] { true, false, false, false, false }, hotel["m_IsHaveManagerList"].AsArray().Select(b => (bool)b));
            Assert.Equal(2, (int)hotel["m_ManagerLevelList"][0]);
            // The saved rate of 120 goes with the "+20" shown at level 2.
            Assert.Equal(120, (int)hotel["m_ManagerRateList"][0]);
        }

        [Fact]
        public void BoostAdAddsTwoHoursCountingDown_ThirdWatchGivesDiamondsOnce()
        {
            string dir = Saves.Prepared();
            var log = HostRun.Start(string.Join("\n",
                "wait 2", "click GamingPanel/m_DoubleBtn", "wait 1", "show",
                "click BoostPanel/m_AdBtn", "wait 0.5", "show",
                "wait 2", "show",
                "click BoostPanel/m_AdBtn", "click BoostPanel/m_AdBtn", "wait 1.5", "show",
                "click BoostPanel/m_CLoseBtn", "wait 1", "click GamingPanel/m_DoubleBtn", "wait 1.5", "show",
                "quit"), dir).Output;

            // Before any ad, the boost time is zero and the ad button can be pressed.
            Assert.Contains("BoostPanel/m_BoostTimesText \"00:00:00\"", Show(log, 1));
            Assert.Contains("BoostPanel/m_AdBtn [Button]", Show(log, 1));
            var first = Regex.Match(Show(log, 2), "BoostPanel/m_BoostTimesText \"(\\d\\d):(\\d\\d):(\\d\\d)\"");
            var later = Regex.Match(Show(log, 3), "BoostPanel/m_BoostTimesText \"(\\d\\d):(\\d\\d):(\\d\\d)\"");
            Assert.True(first.Success && later.Success, log);
            // "hh:mm:ss" to seconds: "01:59:58" gives 3600 + 3540 + 58 = 7198.
            Func<Match, int> seconds = m => int.Parse(m.Groups[1].Value) * 3600 + int.Parse(m.Groups[2].Value) * 60 + int.Parse(m.Groups[3].Value);
            Assert.InRange(seconds(first), 7198, 7200);   // two hours
            // Over the 2 s wait the time must drop by 1 to 3 s, so it counts down in real time.
            Assert.InRange(seconds(later), seconds(first) - 3, seconds(first) - 1);   // counting down
            // The HUD timer shows the same text as the panel.
            Assert.Contains("GamingPanel/m_DoubleTimeText \"" + later.Value.Split('"')[1] + "\"", Show(log, 3));
            string third = Show(log, 4);
            // Three watches would reach 6 h, the cap; about two seconds have passed, so 05:59.
            Assert.Matches("BoostPanel/m_BoostTimesText \"05:59:\\d\\d\"", third);
            // At the cap the ad button is no longer interactable.
            Assert.Contains("BoostPanel/m_AdBtn [Button, not interactable]", third);   // 6 h is the most
            // The third watch adds 25 diamonds. The fifth show, after reopening, still shows 25,
            // and the grant is logged once.
            Assert.Contains("GamingPanel/m_DiamondText \"25\"", third);
            Assert.Contains("GamingPanel/m_DiamondText \"25\"", Show(log, 5));
            Assert.Single(Regex.Matches(log, "AcquireToken Diamond 25 BoostPanel"));

            var data = Saves.Read(dir);
            Assert.Equal("25", Saves.Coins(data, 10));
            // The save counts three watches and sets the earn-today flag.
            Assert.Equal(3, (int)Saves.Hotel(data, 0)["m_WatchAdTimes"]);
            Assert.True((bool)Saves.Hotel(data, 0)["m_IsEarnToday"]);
        }

        [Fact]
        public async Task BonusButtonAfterAMinute_AdClaimAddsTheOffer_CloseAddsNothing()
        {
            // the bonus shows once the third room is open; three rooms earn 7 a second: a money offer is 7 * 300
            Func<string> save = () => Saves.Prepared(d => UnlockRooms(d, 0, 3));
            string claimDir = save(), closeDir = save();
            // Both variants run at once on their own saves. The timeout is 180 s, not the default
            // 120.
            Func<string, string, Task<HostRun>> play = (button, dir) => Task.Run(() => HostRun.Start(string.Join("\n",
                "wait 25", "show", "wait 37", "show",
                "click GamingPanel/m_BonusBtn", "wait 1", "show",
                "click InvestmentPanel/" + button, "wait 1.5", "show", "quit"), dir, 180));
            var claimTask = play("m_AdBtn", claimDir);
            var closeTask = play("m_CloseBtn", closeDir);
            var claim = await claimTask;
            var close = await closeTask;

            foreach (var run in new[] { claim, close })
            {
                // At 25 s the bonus button is absent; by 62 s it is shown.
                Assert.DoesNotContain("GamingPanel/m_BonusBtn", Show(run.Output, 1));
                Assert.Contains("GamingPanel/m_BonusBtn [Button]", Show(run.Output, 2));
                // The panel is closed after either button.
                Assert.DoesNotContain("UIRoot/InvestmentPanel", Show(run.Output, 4));
            }
            string offer = Regex.Match(Show(claim.Output, 3), "InvestmentPanel/m_InvestmentEarnText \"([^\"]*)\"").Groups[1].Value;
            Assert.Contains("InvestmentPanel/m_AdBtn/m_AdBtnText \"Claim\"", Show(claim.Output, 3));
            Assert.Matches("InvestmentResult (Money|Diamond);WatchOver", claim.Output);
            // The offer text decides which reward was drawn.
            if (offer == "2.10K")
                Assert.InRange(Coins(claimDir, 0), 2100, 2100 + 500);   // money offer (three chances in four)
            else
            {
                Assert.InRange(long.Parse(offer), 30, 49);                 // else 30 to 49 diamonds
                Assert.Equal(long.Parse(offer), Coins(claimDir, 10));
            }

            Assert.Contains("ClickClose", close.Output);
            Assert.DoesNotContain("WatchOver", close.Output);
            Assert.Equal(0, Coins(closeDir, 10));
            // Without the claim, only the running income (about 455) is earned, well under 2100.
            Assert.True(Coins(closeDir, 0) < 2100, close.Output);
        }

        [Fact]
        public void ShopDiamondItemBuysIncome_TooFewDiamondsRefused_RealMoneyItemUnpaid()
        {
            // 30 diamonds and two rooms at 4 a second.
            string dir = Saves.Prepared(d => { Saves.SetCoins(d, 10, "30"); UnlockRooms(d, 0, 2); });
            var log = HostRun.Start(string.Join("\n",
                "wait 2", "click GamingPanel/m_ShopBtn", "wait 1", "show",
                "click Item2/m_ClickBtn", "wait 1", "show",           // 20 diamonds: one hour of 4 a second
                "click Item2/m_ClickBtn", "wait 0.5", "show",         // 10 left: refused
                "click Item0/m_ClickBtn", "wait 1", "show",           // real money: billing answers unpaid
                "quit"), dir).Output;

            string shop = Show(log, 1);
            Assert.Contains("Item0/m_EarnText \"100 diamonds\"", shop);
            Assert.Contains("Item0/m_ClickBtn/m_DollorRoot/CostText \"0.99\"", shop);
            // One hour at 4 a second: 3600 × 4 = 14400, shown as "14.40K".
            Assert.Contains("Item2/m_EarnText \"Skip 1 hours\"", shop);
            Assert.Contains("Item2/m_ClickBtn/m_DiamondRoot/CostText \"20\"", shop);
            Assert.Contains("Item7/m_ClickBtn/m_DiamondRoot/CostText \"250\"", shop);
            Assert.Contains("GamingPanel/m_DiamondText \"10\"", Show(log, 2));
            Assert.Contains("GamingPanel/m_MoneyText \"14.40K\"", Show(log, 2));
            // With 10 diamonds left, the 20-diamond item is refused with a float message.
            Assert.Contains("FloatMessage \"Not enough diamonds\"", Show(log, 3));
            // The real-money item is answered as unpaid, and the diamonds stay at 10.
            Assert.Contains("[Purchase] item 1000001: not paid", log);
            Assert.Contains("GamingPanel/m_DiamondText \"10\"", Show(log, 4));

            Assert.Equal(10, Coins(dir, 10));
            // 14400 plus up to 500 of running income.
            Assert.InRange(Coins(dir, 0), 14400, 14400 + 500);
        }
    }

    /// <summary>In the booted game: what a paid purchase does, and the rules the tests above rest on.</summary>
    [Collection(GameState.OneAtATime)]
    public class OfflineManagerBoostShopRuleTests
    {
        static T Field<T>(object o, string name)
        {
            // Reads a private instance field by name. If the name does not match, GetField returns
            // null and the call throws.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// Read fresh on each access from the shared game data.
        /// </summary>
        static BigInteger Diamonds { get { return DataClassHandler<GameData>.data.GetCoins(TSingleton<GlobalVariableControl>.S.DiamondID); } }

        [Fact]
        public void PaidPurchaseCreditsTheBoughtRowsDiamonds()
        {
            GameState.Ready();
            // Open waits 0.5 s of frames, so the item buttons exist before Find.
            var shop = InGame.Open<ShopPanel>(UIID.ShopPanel);
            // the shop's second item is the Purchase row com.hotel.diamond2: 600 diamonds
            var row = TDPurchaseTable.GetData(TDMypurchaseTable.GetData(1).itempurchase);
            Assert.Equal(600, row.itemNum);
            var button = shop.transform.Find("m_BuyItemsRoot/Item1/m_ClickBtn").gameObject;
            var before = Diamonds;
            // what billing sends when the player has paid for the row
            TSingleton<EventSystem>.S.Send(SDKEventID.OnPurchaseSuccess, row);
            GameState.Run(0.3f);
            // BigInteger values are compared as strings.
            Assert.Equal((before + 600).ToString(), Diamonds.ToString());

            // the shop's own purchase: billing answers unpaid, nothing more
            InGame.Click(button);
            GameState.Run(0.3f);
            Assert.Equal((before + 600).ToString(), Diamonds.ToString());
            // The panel is closed and frames run so that the next test starts with no shop open.
            TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.ShopPanel);
            GameState.Run(0.3f);
        }

        [Fact]
        public void OfflineEarnings_NegativeTimePaysNothing_NightManagerRaisesTheRate()
        {
            GameState.Ready();
            var hotel = TSingleton<GlobalVariableControl>.S.m_CurrentHotel;
            bool wasUnlocked = hotel.GetRoomBaseDataById(0).m_IsUnlock;
            hotel.GetRoomBaseDataById(0).m_IsUnlock = true;
            try
            {
                // -50 is passed to the panel as its opening parameter.
                var panel = TMonoSingleton<UIMgr>.S.OpenPanel(UIID.OfflinePanel, -50) as OfflinePanel;
                Assert.Equal("0", Field<BigInteger>(panel, "m_OfflineMoney").ToString());

                // a hired night manager at level 5 (rate 150) pays one and a half times as much
                bool had = hotel.IsManagerUnlock(ManagerType.OfflineManager);
                int rate = hotel.m_ManagerRateList[1];
                hotel.m_IsHaveManagerList[1] = true;
                hotel.m_ManagerRateList[1] = 150;
                try
                {
                    // Both rates are over 100, so 10000 divides them out. With 4 a second and a
                    // room rate of 100: 4 × 100 × 150 / 10000 = 6. BigInteger division truncates.
                    Assert.Equal((hotel.GetPerSecPrice() * hotel.GetManagerRate(ManagerType.RoomManager) * 150 / 10000).ToString(),
                        hotel.GetOfflinePerSecPrice().ToString());
                }
                finally { hotel.m_IsHaveManagerList[1] = had; hotel.m_ManagerRateList[1] = rate; }
            }
            finally
            {
                hotel.GetRoomBaseDataById(0).m_IsUnlock = wasUnlocked;
                TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.OfflinePanel);
                GameState.Run(0.3f);
            }
        }

        [Fact]
        public void ManagerLevelStopsAtTheCap()
        {
            GameState.Ready();
            var hotel = TSingleton<GlobalVariableControl>.S.m_CurrentHotel;
            // The enum's value indexes the hotel's manager lists.
            var type = ManagerType.ServeManager;   // Manager.txt: 20 levels, the last price 80
            int n = (int)type;
            bool had = hotel.m_IsHaveManagerList[n];
            int level = hotel.m_ManagerLevelList[n], rate = hotel.m_ManagerRateList[n];
            // Unhired at level 1, so UnlockManager starts from a known state.
            hotel.m_IsHaveManagerList[n] = false;
            hotel.m_ManagerLevelList[n] = 1;
            try
            {
                hotel.UnlockManager(type);
                // 25 level-ups are more than the 20-level cap.
                for (int i = 0; i < 25; i++) hotel.AddManagerLevel(type);
                Assert.Equal(20, hotel.GetManagerLevel(type));
                // The rate at the cap is 300.
                Assert.Equal(300, hotel.GetManagerRate(type));
                Assert.Equal("80", hotel.GetManagerUpPrice(type).ToString());   // the last price stays shown
            }
            finally
            {
                hotel.m_IsHaveManagerList[n] = had;
                hotel.m_ManagerLevelList[n] = level;
                hotel.m_ManagerRateList[n] = rate;
            }
        }

        [Fact]
        public void BoostTimeStopsAtSixHoursAndItsLastSecondEndsTheDouble()
        {
            GameState.Ready();
            var boost = TSingleton<GlobalVariableControl>.S.m_DoubleHotel;
            int time = boost.m_DoubleTime;
            boost.m_DoubleTime = 0;
            try
            {
                // Four two-hour adds would make 8 h; the time stops at 21600 s, which is 6 h.
                for (int i = 0; i < 4; i++) boost.AddDoubleTime();
                Assert.Equal(21600, boost.m_DoubleTime);
                Assert.Equal(2, boost.m_Double);
                // the last second ends the double income
                boost.m_DoubleTime = 1;
                GameState.Run(1.3f);
                Assert.Equal(0, boost.m_DoubleTime);
                Assert.Equal(1, boost.m_Double);
            }
            finally
            {
                // After the run the time is 0, so adding time minus the current value puts the
                // saved time back. A saved time of 0 needs no add.
                if (time > 0) boost.AddDoubleTime(time - boost.m_DoubleTime);
            }
        }
    }
}
