/*
 * End-to-end tests that start the whole game through HostRun with a script of commands, then check
 * its log, the UI tree printed by each show command, and the save it leaves behind. A test that
 * needs a given state first builds a save folder with Saves.Prepared, whose callback edits the
 * save data, and passes that folder to the run. Afterwards Saves.Read reads the save back, so
 * values written by the game can be compared with what was seeded. All tests sit in one xUnit
 * collection, so no two game runs overlap.
 */
using System;
using System.IO;
using System.Linq;
using System.Numerics;
using Xunit;

using static Game.Tests.HostRun;

namespace Game.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, never in parallel, which keeps the
    /// game runs and their save folders apart.
    /// </summary>
    [Collection(GameState.OneAtATime)]
    public class GameRunsTests
    {
        [Fact]
        public void StartShowsTheHotelOnTheHud()
        {
            // The script has one command a line, and each show prints the UI tree that Show(log,
            // n) later picks out, counting from 1.
            var log = HostRun.Start("wait 5\nshow\nquit").Output;
            InOrder(log, "ExecuteNode:InitEnvironmentNode", "ExecuteNode:LoadTableNode", "Parse Success TDRoom",
                "Parse Success TDAchievement", "ExecuteNode:InitModuleNode", "ExecuteNode:LoginNode", "StartProcess finish.");
            InOrder(log, "GetLoadCallBack: True", "GuideMgr: tracking", "UIMgr: close UIID.LogoPanel", "AudioMgr: background music HotelBgm1");
            var show = Show(log, 1);
            Assert.Contains("UIRoot/GamingPanel/m_HotelNameText \"Sunny Inn\"", show);
            Assert.Contains("UIRoot/GamingPanel/m_MoneyText \"0\"", show);
            Assert.Contains("UIRoot/GamingPanel/m_DiamondText \"0\"", show);
            Assert.Contains("UIRoot/GamingPanel/m_MoneyEarnText \"0/Min\"", show);
            Assert.DoesNotContain("UIRoot/LogoPanel", show);
        }

        [Fact]
        public void SaveAndReloadKeepTheGame()
        {
            var dir = Saves.Prepared(data =>
            {
                var hotel = Saves.Hotel(data, 0);
                hotel["AllRoomDataList"][0]["m_IsUnlock"] = true;
                hotel["AllRoomDataList"][0]["m_Level"] = 7;
                hotel["AllEntertainmenDataList"][1]["m_IsUnlock"] = true;
                hotel["AllEntertainmenDataList"][1]["m_Level"] = 3;
                hotel["m_HotelStar"] = 1;
                hotel["m_IsHaveManagerList"][2] = true;
                hotel["m_ManagerLevelList"][2] = 4;
                Saves.SetCoins(data, 0, "12345");
                Saves.SetCoins(data, 10, "77");
                // a save without a last offline time loads as well
                data["m_LastOfflineTime"] = "";
            });
            var first = HostRun.Start("wait 4\nshow\nquit", dir).Output;
            Assert.Contains("DataClassHandler: loaded", first);
            Assert.DoesNotContain("new GameData", first);
            // 12345 coins appear in thousands with two decimals, as 12.34K.
            Assert.Contains("m_MoneyText \"12.34K\"", Show(first, 1));
            Assert.Contains("m_DiamondText \"77\"", Show(first, 1));

            // The save is read after the first run so the second run can be compared against it.
            // Money may grow while the game runs, hence >= for slot 0, while slot 10, the 77 shown
            // as diamonds, must stay the same.
            var saved = Saves.Read(dir);
            HostRun.Start("wait 3\nquit", dir);
            var again = Saves.Read(dir);
            var hotel0 = Saves.Hotel(again, 0);
            Assert.True(BigInteger.Parse(Saves.Coins(again, 0)) >= 12345);
            Assert.Equal(Saves.Coins(saved, 10), Saves.Coins(again, 10));
            Assert.Equal(7, (int)hotel0["AllRoomDataList"][0]["m_Level"]);
            Assert.True((bool)hotel0["AllRoomDataList"][0]["m_IsUnlock"]);
            Assert.Equal(3, (int)hotel0["AllEntertainmenDataList"][1]["m_Level"]);
            Assert.Equal(1, (int)hotel0["m_HotelStar"]);
            Assert.True((bool)hotel0["m_IsHaveManagerList"][2]);
            Assert.Equal(4, (int)hotel0["m_ManagerLevelList"][2]);
        }

        [Fact]
        public void GuestsPayAndCleanersVisit()
        {
            var dir = Saves.Prepared(data =>
            {
                var hotel = Saves.Hotel(data, 0);
                hotel["AllRoomDataList"][0]["m_IsUnlock"] = true;
                hotel["AllRoomDataList"][1]["m_IsUnlock"] = true;
                hotel["AllEntertainmenDataList"][1]["m_IsUnlock"] = true;
                hotel["AllEntertainmenDataList"][1]["m_BusinessState"] = 1;
            });
            // Two seconds in, the money is still 0; after 160 more seconds the guests of the two
            // unlocked rooms should have paid.
            var log = HostRun.Start("wait 2\nshow\nwait 160\nshow\nquit", dir, 260).Output;
            Assert.Contains("m_MoneyText \"0\"", Show(log, 1));
            Assert.DoesNotContain("m_MoneyText \"0\"", Show(log, 2));
            Assert.Contains("clean_", log);
            var data = Saves.Read(dir);
            var hotel0 = Saves.Hotel(data, 0);
            // The guest count is stored in the save as a string.
            Assert.True(int.Parse((string)hotel0["m_TotalGuest"]) >= 3);
            Assert.True((bool)hotel0["AllRoomDataList"][0]["m_isMoneyCusting"] || (bool)hotel0["AllRoomDataList"][1]["m_isMoneyCusting"]);
            // the save starts at 0 money and spends nothing: what the rooms paid is the money less the show stage's earnings
            var roomsPaid = BigInteger.Parse(Saves.Coins(data, 0)) - BigInteger.Parse((string)hotel0["AllEntertainmenDataList"][1]["m_TotalEarnPrice"]);
            Assert.NotEqual(BigInteger.Zero, roomsPaid);
            // The hotel's recorded room earnings must equal exactly that difference.
            Assert.Equal(roomsPaid.ToString(), (string)hotel0["m_TotalRoomEarn"]);
        }

        [Fact]
        public void HudButtonsOpenTheirPanelsAndARoomTapOpensTheRoomPanel()
        {
            // room 8: the first room of the third floor, the last floor at no star
            var dir = Saves.Prepared(data => Saves.Hotel(data, 0)["AllRoomDataList"][8]["m_IsUnlock"] = true);
            // Each entry holds a HUD button under GamingPanel, the panel it opens and that panel's
            // close button.
            string[][] buttons =
            {
                new[] { "m_HotelStarUpBtn", "HotelStarPanel", "m_CLoseBtn" }, new[] { "m_ManagerBtn", "ManagerPanel", "m_CLoseBtn" },
                new[] { "m_TrophyBtn", "AchievementPanel", "m_closeBtn" }, new[] { "m_PositionBtn", "WholePicPanel", "m_button" },
                new[] { "m_ShopBtn", "ShopPanel", "m_CLoseBtn" }, new[] { "m_AddDiamondBtn", "ShopPanel", "m_CLoseBtn" },
                new[] { "m_DoubleBtn", "BoostPanel", "m_CLoseBtn" }, new[] { "m_SettingBtn", "SettingPanel", "m_CLoseBtn" },
            };
            // For each button: click it, wait, show (open), click close, wait, show (closed).
            string commands = "wait 4\n" + string.Concat(buttons.Select(b =>
                "click GamingPanel/" + b[0] + "\nwait 1\nshow\nclick " + b[1] + "/" + b[2] + "\nwait 1\nshow\n"));
            var log = HostRun.Start(commands + "click firHotelBehi/Room0/Cell\nwait 1\nshow\nquit", dir).Output;
            // Two shows per button put button i's open state in show 2i+1 and its closed state in
            // show 2i+2; the room tap's show comes after all eight, as show 17.
            for (int i = 0; i < buttons.Length; i++)
            {
                // Removing \r and matching the path together with its line end keeps a child line
                // such as UIRoot/ShopPanel/m_CLoseBtn from counting as the panel itself.
                Assert.Contains("UIRoot/" + buttons[i][1] + "\n", Show(log, 2 * i + 1).Replace("\r", ""));
                Assert.DoesNotContain("UIRoot/" + buttons[i][1] + "\n", Show(log, 2 * i + 2).Replace("\r", ""));
            }
            Assert.Contains("UIMgr: open UIID.RoomUpgradePanel", log);
            Assert.Contains("UIRoot/RoomUpgradePanel", Show(log, 2 * buttons.Length + 1));
        }
    }
}
