// Tests of rooms, businesses and the star rating as a player runs them through the host,
// then the rules they rest on through the game's own classes: room prices across a stage, the MAX count and the star
// cap on levels, the business level cap, and the star check one short of the cost and at the top star.
using System.Reflection;
using Qarth;
using SydaTia.Game;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The tests in this class share the game's static singletons and data, so they sit in the
    /// GameState.OneAtATime collection, which xUnit never runs in parallel with itself.
    /// </summary>
    [Collection(GameState.OneAtATime)]
    public class RoomsBusinessStarTests
    {
        // ---- one test per feature, through the host ----

        [Fact]
        public void RoomCellTapOpensRoomPanel_PagerTogglesUnlockUpgradeAndRefusal()
        {
            // The save starts with 5000 coins under id 0. That covers the 10-level buy (325) and
            // the MAX buy (4395), leaving too little for the 520 of the level after.
            string dir = Saves.Prepared(d => Saves.SetCoins(d, 0, "5000"));
            // Each line of the script is a host command. Every "show" writes a section that the
            // asserts below read, and the two m_Lefttn presses move the panel down from the top
            // floor to the first.
            var run = HostRun.Start(string.Join("\n",
                "wait 2",
                "click firHotelBehi/Room0/Cell",          // a room cell of the top floor
                "wait 0.5", "show",
                "click RoomUpgradePanel/m_Lefttn", "click RoomUpgradePanel/m_Lefttn",
                "wait 0.3", "show",
                "click Room0/m_UpgradeBtn",               // unlock room 101 (free), the panels close
                "wait 1.5",
                "click firHotelBehi/Room0/Cell", "wait 0.3",
                "click RoomUpgradePanel/m_Lefttn", "click RoomUpgradePanel/m_Lefttn",
                "wait 0.3", "show",
                "click RoomUpgradePanel/m_X10Toggle", "wait 0.5", "show",
                "click Room0/m_UpgradeBtn",               // 10 levels for 325
                "wait 1.5", "show",
                "click RoomUpgradePanel/m_MaxToggle", "wait 0.5", "show",
                "click Room0/m_UpgradeBtn",               // as many levels as the money buys
                "wait 1.5",
                "click RoomUpgradePanel/m_X1Toggle", "wait 0.5", "show",
                "click Room0/m_UpgradeBtn",               // refused: 520 for the next level
                "wait 1", "quit"), dir);
            // Part 0 is the output before the first show, so shows[k] is the k-th show. Seven
            // shows give eight parts, and the full output is the failure message.
            string[] shows = run.Output.Split("--- show ---");
            Assert.True(shows.Length >= 8, run.Output);
            // The panel opens on the top floor, 3F, and room 301 sits at Room8 in its list.
            Assert.Contains("RoomUpgradePanel/m_FloorText \"3F\"", shows[1]);
            Assert.Contains("m_ListView/Room8/m_RoomName \"301\"", shows[1]);
            // After the two presses the panel is on 1F, and room 101 is still locked, so its
            // button reads Unlock.
            Assert.Contains("RoomUpgradePanel/m_FloorText \"1F\"", shows[2]);
            Assert.Contains("Room0/m_UpgradeBtn/m_BtnNormalRoot/m_ButtonNameText \"Unlock\"", shows[2]);
            // unlocked: level 1, price 10, earnings 20
            Assert.Contains("Room0/m_StarLockRoot/m_UnLockRoot/m_LevelText \"LV.1  <color=#1F7B2E>+1</color> \"", shows[3]);
            // Stage 1 prices a level at 10+5 per level past the first, so the first upgrade costs
            // 10 and earns 20 at level 1.
            Assert.Contains("Room0/m_UpgradeBtn/m_BtnNormalRoot/m_BtnCost \"10\"", shows[3]);
            Assert.Contains("Room0/m_StarLockRoot/m_UnLockRoot/m_TotalPriceEarn \"20\"", shows[3]);
            // Only the X10 toggle is on after it is picked; the toggles behave as one choice.
            Assert.Contains("RoomUpgradePanel/m_X1Toggle [Toggle off]", shows[4]);
            Assert.Contains("RoomUpgradePanel/m_X10Toggle [Toggle on]", shows[4]);
            Assert.Contains("m_LevelText \"LV.1  <color=#1F7B2E>+10</color> \"", shows[4]);
            // 325 is the sum of the prices of levels 1 to 10: 10+15+...+55 = 10*10 + 5*(0+1+...+9)
            // = 100 + 225.
            Assert.Contains("Room0/m_UpgradeBtn/m_BtnNormalRoot/m_BtnCost \"325\"", shows[4]);
            // level 11 is the next room class: the earnings and the world's room change
            Assert.Contains("m_LevelText \"LV.11  <color=#1F7B2E>+10</color> \"", shows[5]);
            // The room is now at level 11, where stage 2 starts. It shows the next room class with
            // earnings of 50, and class id 2 is sent to the world.
            Assert.Contains("Room0/m_RoomTypeName \"Double Room\"", shows[5]);
            Assert.Contains("Room0/m_StarLockRoot/m_UnLockRoot/m_TotalPriceEarn \"50\"", shows[5]);
            // The class change is logged outside the show sections, so it is checked against the
            // whole output.
            Assert.Contains("OnHotelRoomUp m_index:0m_id:0m_classId:2", run.Output);
            Assert.Contains("RoomUpgradePanel/m_X10Toggle [Toggle off]", shows[6]);
            // MAX buys as many levels as the coins left after 325 allow: 18 levels for 4395, shown
            // with a K suffix.
            Assert.Contains("m_LevelText \"LV.11  <color=#1F7B2E>+18</color> \"", shows[6]);
            Assert.Contains("Room0/m_UpgradeBtn/m_BtnNormalRoot/m_BtnCost \"4.39K\"", shows[6]);
            Assert.Contains("m_LevelText \"LV.29  <color=#1F7B2E>+1</color> \"", shows[7]);
            Assert.Contains("Room0/m_UpgradeBtn/m_BtnNormalRoot/m_BtnCost \"520\"", shows[7]);
            // With X1 on and fewer than 520 coins, the button greys and does not respond, so the
            // last click leaves the room at level 29.
            Assert.Contains("Room0/m_UpgradeBtn [Button, not interactable] (sprite BtnUpgradeGrey)", shows[7]);
            // The saved room keeps level 29 and class 3, and it stays unlocked.
            var data = Saves.Read(dir);
            var room = Saves.Hotel(data, 0)["AllRoomDataList"][0];
            Assert.Equal(29, (int)room["m_Level"]);
            Assert.Equal(3, (int)room["m_ClassID"]);
            Assert.True((bool)room["m_IsUnlock"]);
            // The lower bound is 5000 - 325 - 4395 = 280. Guests may pay during the run, but the
            // refused 520 upgrade keeps the balance under 520.
            Assert.InRange(long.Parse(Saves.Coins(data, 0)), 280, 519);   // 5000 - 325 - 4395, plus what guests paid
        }

        [Fact]
        public void BusinessCellTapOpensBusinessPanel_UnlockUpgradeAndStaysOpen()
        {
            // 1500 coins pay for the 200 unlock and the 400 level-2 upgrade, leaving 900, which is
            // short of the 1000 that Business1 asks.
            string dir = Saves.Prepared(d => Saves.SetCoins(d, 0, "1500"));
            var run = HostRun.Start(string.Join("\n",
                "wait 2",
                "click beforoom_sec_Before(Clone)", "wait 0.5", "show",
                "click Business0/m_UpgradeBtn",           // unlock the show stage for 200; the panels close
                "wait 1.5",
                "click beforoom_sec_Before(Clone)", "wait 0.5", "show",
                "click Business0/m_UpgradeBtn",           // level 2 for 400
                "wait 0.5", "show",
                "click Business1/m_UpgradeBtn",           // refused: 1000 > 900
                "wait 1", "quit"), dir);
            // Three shows split the output into four parts.
            string[] shows = run.Output.Split("--- show ---");
            Assert.True(shows.Length >= 4, run.Output);
            Assert.Contains("BusinessPanel/m_ListView/Business0/m_BusinessName \"Show Stage\"", shows[1]);
            Assert.Contains("Business0/m_UpgradeBtn/m_BtnNormalRoot/m_BtnMoneyText \"200\"", shows[1]);
            Assert.Contains("Business0/m_UpgradeBtn/m_BtnNormalRoot/m_ButtonNameText \"Unlock\"", shows[1]);
            // Unlocking gives level 1 earning 10, and level 2 earns 20.
            Assert.Contains("Business0/m_UnLockRoot/m_LevelText \"LV.1\"", shows[2]);
            Assert.Contains("Business0/m_UnLockRoot/m_EarnText \"10\"", shows[2]);
            Assert.Contains("Business0/m_UpgradeBtn/m_BtnNormalRoot/m_BtnMoneyText \"400\"", shows[2]);
            Assert.Contains("Business0/m_UnLockRoot/m_LevelText \"LV.2\"", shows[3]);
            Assert.Contains("Business0/m_UnLockRoot/m_EarnText \"20\"", shows[3]);
            // With 900 coins the 1000 upgrade of Business1 greys out, and the click does nothing.
            Assert.Contains("Business1/m_UpgradeBtn [Button, not interactable] (sprite BtnUpgradeGrey)", shows[3]);
            var data = Saves.Read(dir);
            // The show stage that the test upgraded is read back from index 1 of the saved list.
            var business = Saves.Hotel(data, 0)["AllEntertainmenDataList"][1];
            Assert.Equal(2, (int)business["m_Level"]);
            Assert.True((bool)business["m_IsUnlock"]);
            // hire mode (on at every load): the venue stays open, no countdown runs
            Assert.Equal((int)BusinessState.Open, (int)business["m_BusinessState"]);
            Assert.Equal(0, (int)business["m_OpenTime"]);
            // The balance is exactly 1500 - 200 - 400, so nothing else changed the coins of id 0
            // during the run.
            Assert.Equal("900", Saves.Coins(data, 0));
        }

        [Fact]
        public void StarPanelRefusesUntilRoomsAndMoney_RateUpRebuildsHotel_TopStarShowsMax()
        {
            // Seven rooms are unlocked and star 1 wants the first 8. The 10000 coins pay for room
            // 204 (5000) and the star (5000).
            string dir = Saves.Prepared(d =>
            {
                Saves.SetCoins(d, 0, "10000");
                var rooms = Saves.Hotel(d, 0)["AllRoomDataList"];
                for (int i = 0; i < 7; i++) rooms[i]["m_IsUnlock"] = true;   // room 8 (204) is missing for star 1
            });
            // The first rate is refused. From the top floor, one m_Lefttn press reaches the floor
            // of room 204 (Room7), which is then unlocked, and the second rate succeeds.
            var run = HostRun.Start(string.Join("\n",
                "wait 2",
                "click GamingPanel/m_HotelStarUpBtn", "wait 0.5", "show",
                "click m_RateHotelBtn",                   // refused
                "wait 0.3", "click HotelStarPanel/m_CLoseBtn", "wait 1",
                "click firHotelBehi/Room0/Cell", "wait 0.3", "click RoomUpgradePanel/m_Lefttn", "wait 0.3",
                "click Room7/m_UpgradeBtn",               // unlock room 204 for 5000
                "wait 1.5",
                "click GamingPanel/m_HotelStarUpBtn", "wait 0.5", "show",
                "click m_RateHotelBtn",
                "wait 2", "quit"), dir);
            string[] shows = run.Output.Split("--- show ---");
            Assert.True(shows.Length >= 3, run.Output);
            // The first show has seven rooms, so the rate button is grey although the 5000 price
            // is affordable.
            Assert.Contains("HotelStarPanel/m_RequireText \"Unlock the first 8 rooms to reach 1 stars\"", shows[1]);
            Assert.Contains("m_RateHotelBtn [Button, not interactable] (sprite BtnUpgradeGrey)", shows[1]);
            Assert.Contains("m_RateHotelBtn/m_MoneyText \"5.00K\"", shows[1]);
            Assert.Contains("m_StarItems/StarItem1/m_ShowText \"12+<color=#E8712F>4</color>\"", shows[1]);
            // The second show, with room 204 unlocked, has the button active with its normal
            // sprite.
            Assert.Contains("HotelStarPanel/m_RequireText \"Your hotel can be rated up!\"", shows[2]);
            Assert.Contains("m_RateHotelBtn [Button] (sprite HotelStarRateBtn)", shows[2]);
            // rated: the upgrade scene's wide view, the camera framed for star 1, back to the normal view
            Assert.Contains("[Analytics] HotelRate 0;1", run.Output);
            Assert.Contains("ProCamera2D: boundaries 0..1500 x 0..800", run.Output);
            Assert.Contains("to 500 over", run.Output);
            // Room output is searched only after the rate log, which shows the hotel being rebuilt
            // after the rating.
            Assert.Contains("m_room:", run.Output.Substring(run.Output.IndexOf("[Analytics] HotelRate 0;1")));
            var rated = Saves.Read(dir);
            Assert.Equal(1, (int)Saves.Hotel(rated, 0)["m_HotelStar"]);
            // Guests may pay during the run, so the balance is bounded rather than exactly 10000 -
            // 10000.
            Assert.InRange(long.Parse(Saves.Coins(rated, 0)), 0, 4999);   // 10000 - 5000 (room 204) - 5000 (the star)

            // A second run uses a fresh save already at star 5, the top. There the panel shows
            // MAX, five current stars and no rate button.
            var top = Saves.Prepared(d => Saves.Hotel(d, 0)["m_HotelStar"] = 5);
            var max = HostRun.Start("wait 2\nclick GamingPanel/m_HotelStarUpBtn\nwait 0.5\nshow\nquit", top);
            Assert.Contains("HotelStarPanel/m_MaxText \"MAX\"", max.Output);
            Assert.Contains("m_StarsObjectNow/StarNow5", max.Output);
            Assert.DoesNotContain("m_RateBtnRoot", max.Output.Split("--- show ---")[1]);
        }

        // ---- the rules, through the game's own classes ----

        static RoomBaseData Room(int id, int level)
        {
            // Fetches the room by id from the current hotel and forces it unlocked at class 1 and
            // the given level. AddLevel(0) runs the room's level step without adding a level.
            GameState.Ready();
            var room = TSingleton<GlobalVariableControl>.S.m_CurrentHotel.GetRoomBaseDataById(id);
            room.m_IsUnlock = true;
            room.m_ClassID = 1;
            room.m_Level = level;
            room.AddLevel(0);
            return room;
        }

        static void SetMoney(long amount)
        {
            var data = DataClassHandler<GameData>.data;
            int id = TSingleton<GlobalVariableControl>.S.MoneyId;
            // Adds the gap between the wanted amount and the current balance, so the balance lands
            // on the amount. For example, a balance of 300 and SetMoney(5) add -295.
            data.AddCoinsNoRefresh(new BigInteger(amount.ToString()) - data.GetCoins(id), id);
        }

        /// <summary>RoomUpgradeItem's count of levels and their price for a switch (its work-thread step).</summary>
        static (int count, string price) Rate(RoomBaseData room, SwitchType type)
        {
            // The object is inactive before the component is added, so Unity does not call the
            // item's Awake. The private room field is set and CheckRate is invoked by reflection,
            // then its results are read from private fields.
            var go = new GameObject("RateItem");
            go.SetActive(false);
            var item = go.AddComponent<RoomUpgradeItem>();
            var flags = BindingFlags.NonPublic | BindingFlags.Instance;
            typeof(RoomUpgradeItem).GetField("m_RoomData", flags).SetValue(item, room);
            typeof(RoomUpgradeItem).GetMethod("CheckRate", flags).Invoke(item, new object[] { type });
            int count = (int)typeof(RoomUpgradeItem).GetField("m_ThreadAddLevelCount", flags).GetValue(item);
            var price = typeof(RoomUpgradeItem).GetField("m_ThreadUpPrice", flags).GetValue(item).ToString();
            Object.Destroy(go);
            return (count, price);
        }

        [Fact]
        public void RoomRules_PriceAcrossStageBoundary_MaxNeverBelowOneLevel_StarCapStopsLevels()
        {
            // stage 1 runs to level 10, stage 2 starts at 11 (Room.txt): cost 10+5/level, then 100; earnings 20+2/level, then 50
            var room = Room(0, 1);
            // Level 10 costs 10+5*9 = 55 and earns 20+2*9 = 38. Level 11 is the first of stage 2,
            // at 100 and 50.
            Assert.Equal("55", room.GetMyUpPriceByLevel(10).ToString());
            Assert.Equal("100", room.GetMyUpPriceByLevel(11).ToString());
            Assert.Equal("38", room.GetMyEarnPriceByLevel(10).ToString());
            Assert.Equal("50", room.GetMyEarnPriceByLevel(11).ToString());
            // With 5 coins, not even the 10 of one level is affordable, yet MAX still reports one
            // level at 10.
            SetMoney(5);
            Assert.Equal((1, "10"), Rate(room, SwitchType.MAX));         // never fewer than one level
            room = Room(0, 45);                                          // 5 levels below the star-0 cap of 50
            SetMoney(100000);
            // From level 45, X10 and MAX both stop after 5 levels at the cap of 50, for a total of
            // 6200.
            Assert.Equal((5, "6200"), Rate(room, SwitchType.X10));
            Assert.Equal((5, "6200"), Rate(room, SwitchType.MAX));
            Assert.Equal(50, room.CanUpMaxLevelNow());
            // Room(0, 1) works on the same room object, putting back level 1 and class 1 before
            // relocking it. Coins return to zero so that later tests start clean.
            Room(0, 1).m_IsUnlock = false;                               // back as a fresh save has it
            room.AddLevel(0);
            SetMoney(0);
        }

        [Fact]
        public void BusinessLevelStopsAtTheTableTop()
        {
            GameState.Ready();
            var business = TSingleton<GlobalVariableControl>.S.m_CurrentHotel.GetEntertainmentDataById(1);
            business.m_IsUnlock = true;
            // Asking for 10 levels from level 1 stops at level 5, and at that level the current
            // and next earnings are both 50.
            business.AddLevel(10);
            Assert.Equal(5, business.m_Level);                           // the table's top level
            Assert.Equal("50", business.GetMyEarnPrice().ToString());
            Assert.Equal("50", business.GetMyEarnNextPrice().ToString());
            // The business is relocked at level 1, as a fresh save has it, so later tests in the
            // collection see the default.
            business.m_IsUnlock = false;                                 // back as a fresh save has it
            business.m_Level = 1;
            business.AddLevel(0);
        }

        [Fact]
        public void StarCheck_OneShortOfTheCostAndTheTopStar()
        {
            GameState.Ready();
            var hotel = TSingleton<GlobalVariableControl>.S.m_CurrentHotel;
            hotel.m_HotelStar = 0;
            for (int i = 0; i < 8; i++) hotel.GetRoomBaseDataById(i).m_IsUnlock = true;
            // Eight rooms at star 0 meet the room rule, but 4999 coins are one short of the 5000
            // cost.
            SetMoney(4999);
            Assert.False(TSingleton<GlobalVariableControl>.S.CheckStarCanRate());   // 8 rooms, 5000 asked
            SetMoney(100000000);
            // With all 24 rooms unlocked and ample coins, the check fails only because star 5 is
            // the top.
            for (int i = 0; i < 24; i++) hotel.GetRoomBaseDataById(i).m_IsUnlock = true;
            hotel.m_HotelStar = 5;
            Assert.False(TSingleton<GlobalVariableControl>.S.CheckStarCanRate());   // the top star
            // Star 0, locked rooms and zero coins are restored, so later tests see a fresh hotel.
            hotel.m_HotelStar = 0;
            for (int i = 0; i < 24; i++) hotel.GetRoomBaseDataById(i).m_IsUnlock = false;
            SetMoney(0);
        }
    }
}
