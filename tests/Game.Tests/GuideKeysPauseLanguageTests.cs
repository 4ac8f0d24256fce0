// Tests of the guide, the debug keys, pause and resume, the language switch, and the guide triggers' rules.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Qarth;
using SydaTia.Game;
using Xunit;

using static Game.Tests.HostRun;

namespace Game.Tests
{
    /// <summary>
    /// Putting the class in this collection keeps its in-process tests from running while other
    /// classes in the collection (such as OfflineManagerBoostShopRuleTests) read and change the
    /// same booted game and its singletons.
    /// </summary>
    [Collection(GameState.OneAtATime)]
    public class GuideKeysPauseLanguageTests
    {
        /// <summary>
        /// The trailing newline lets the command sit between other commands when the play scripts
        /// below are built by concatenation.
        /// </summary>
        const string Next = "click MyGuideTipsPanel/m_NextBtn\n";

        [Fact]
        public void GuideRunsItsStepsOnItsTriggersAndNeverAgain()
        {
            // A fresh start: guide 1 (room 0 locked) welcomes, then points at the guide button (set to OpenRoomPanel);
            // the room unlocked brings the first guest (guide 3), whose delay step's end sends event 1 (guide 2); F2's
            // money readies guides 4 (room upgrade) and 5 (500 money, guide button set to OpenBusinessPanel); three
            // rooms unlocked ready guide 6, whose end sends event 7 (guide 7); eight rooms and 5000 money ready guide 8.
            string play = "wait 3\nshow\n" + Next + "wait 0.1\nshow\n" + Next + Next + Next + "wait 0.1\n"
                + "click MyGuidePanel/m_ClickBtn\nwait 0.3\nshow\nclick Room0/m_UpgradeBtn\nwait 3\n"
                + Next + Next + "wait 1.5\n" + Next + Next + "wait 1\n"
                + "click GamingPanel/m_GuideBtn\nwait 0.3\nshow\n" + Next + Next + "wait 2\n"
                + "key F2\nwait 1\n" + Next + Next + "wait 0.2\nclick GamingPanel/m_GuideBtn\nwait 0.2\nshow\n"
                + "click Room1/m_UpgradeBtn\nclick Room2/m_UpgradeBtn\nclick Room3/m_UpgradeBtn\n"
                + "click RoomUpgradePanel/m_RightBtn\nwait 0.1\nclick Room4/m_UpgradeBtn\nclick Room5/m_UpgradeBtn\n"
                + "click Room6/m_UpgradeBtn\nclick Room7/m_UpgradeBtn\nwait 1.5\n" + Next + Next + "wait 0.2\n"
                + "click GamingPanel/m_GuideBtn\nwait 0.3\nshow\nwait 1\n" + Next + Next + "wait 0.3\n"
                + Next + "wait 1.5\n" + Next + Next + "wait 0.3\nquit";
            // With no save folder given, Start makes a fresh one, so no guide is marked finished.
            // The host reads every command, runs until the input ends, and Output holds its
            // standard output followed by its standard error.
            var run = HostRun.Start(play);
            string log = run.Output;

            // Show picks the n-th block between "--- show ---" and "--- end ---", counting from 1,
            // so each index matches the position of a show command in the script above.
            Assert.Contains("UIRoot/MyGuideTipsPanel/m_TipsText \"Welcome to your new hotel!\"", Show(log, 1));
            Assert.Contains("UIRoot/MyGuideTipsPanel/m_TipsText \"Let's get it ready for guests.\"", Show(log, 2));
            Assert.Contains("UIRoot/RoomUpgradePanel", Show(log, 3));
            Assert.Contains("UIRoot/RoomUpgradePanel", Show(log, 4));
            Assert.Contains("UIRoot/MyGuideTipsPanel/m_TipsText \"Guests keep coming and paying.\"", Show(log, 4));
            Assert.Contains("UIRoot/RoomUpgradePanel", Show(log, 5));
            Assert.Contains("UIRoot/BusinessPanel", Show(log, 6));
            // InOrder searches from the end of the previous match, so a text listed twice, such as
            // the mask panel opening, must appear twice in the log in that order. Lines in between
            // are ignored.
            InOrder(log,
                "GuideMgr: tracking 9 guide(s)",
                "guide 1 starts", "to 250 over", "open UIID.GuideMaskPanel", "open UIID.MyGuideTipsPanel",
                "close UIID.GuideMaskPanel", "step 103: GuideButtonCommand:OpenRoomPanel", "open UIID.MyGuidePanel",
                "close UIID.MyGuidePanel", "open UIID.RoomUpgradePanel", "guide 1 finished",
                "RoomUnlock 1;1", "guide 3 starts", "step 302: DelayControlCommand", "open UIID.GuideMaskPanel",
                "close UIID.GuideMaskPanel", "guide 3 finished",
                // guide 2's tip over the room panel the guide button opened; the close-all step shuts it after
                "guide 2 starts", "open UIID.RoomUpgradePanel", "guide 2 finished", "close UIID.RoomUpgradePanel",
                "guide 4 starts", "step 402: GuideButtonCommand:OpenRoomPanel", "open UIID.RoomUpgradePanel",
                "guide 4 finished", "guide 5 starts", "step 502: GuideButtonCommand:OpenBusinessPanel",
                "open UIID.BusinessPanel", "guide 5 finished",
                "guide 6 starts", "open UIID.GuideMaskPanel", "close UIID.BusinessPanel", "guide 6 finished",
                "guide 7 starts", "guide 7 finished", "guide 8 starts", "to 500 over", "guide 8 finished");
            // PlayerPrefs.txt holds a key, a tab and its value on each line. Guides 1 to 8 must be
            // saved as finished after the first run, and guide 9 is not yet expected.
            for (int id = 1; id <= 8; id++)
                Assert.Contains("GuideFinish_" + id + "\t1", File.ReadAllText(Path.Combine(run.SaveDir, "PlayerPrefs.txt")));

            // Hotel 0 at five stars readies the last guide (the map); after it no guide runs again.
            var data = Saves.Read(run.SaveDir);
            // The edit is made to the saved JSON rather than in a running game, so the next host
            // start loads hotel 0 with five stars.
            Saves.Hotel(data, 0)["m_HotelStar"] = 5;
            File.WriteAllText(Path.Combine(run.SaveDir, "GameData.json"), data.ToJsonString());
            // Reusing run.SaveDir carries the first run's finished flags forward, so "tracking 1
            // guide(s)" means that only guide 9 is still unfinished.
            string last = HostRun.Start("wait 3\nshow\n" + Next + Next + "wait 0.5\nquit", run.SaveDir).Output;
            Assert.Contains("GuideMgr: tracking 1 guide(s)", last);
            Assert.Contains("m_TipsText \"A new city is waiting.\"", Show(last, 1));
            Assert.Contains("GuideMgr: guide 9 finished", last);

            // A third start on the same folder, after guide 9 was saved as finished, must track
            // nothing, start nothing and show no tip panel.
            string again = HostRun.Start("wait 3\nshow\nquit", run.SaveDir).Output;
            Assert.Contains("GuideMgr: tracking 0 guide(s)", again);
            Assert.DoesNotContain("starts (", again);
            Assert.DoesNotContain("MyGuideTipsPanel", Show(again, 1));
        }

        [Fact]
        public void DebugKeys()
        {
            // A save with every guide done keeps tutorial panels out of the way of the debug keys.
            // F3 is pressed twice so its effect on the money can be counted.
            var run = HostRun.Start("wait 3\nkey F1\nkey F2\nkey F3\nkey F3\nkey F4\n"
                + "key Space\nwait 0.3\nshow\nkey Escape\nwait 2", NewSaveWithGuidesDone());
            // The only show comes after Space, and the offline panel must be open in it.
            Assert.Contains("UIRoot/OfflinePanel", Show(run.Output, 1));
            // Escape, sent after the show block ends, must lead the host through the exit call to
            // the application quit.
            InOrder(run.Output, "--- end ---", "[SDK] ExitGame", "Application.Quit");
            var data = Saves.Read(run.SaveDir);
            // Values are read from the save files the host left after quitting, not from a running
            // game.
            Assert.Equal(2, (int)Saves.Hotel(data, 0)["AllRoomDataList"][0]["m_Level"]);
            // The balance is kept and compared as a decimal string because 500000000000000000200
            // is above long.MaxValue (about 9.2e18), so Coins(long) could not parse it.
            Assert.Equal("500000000000000000200", Saves.Coins(data, 0)); // F2's large sum and two F3s' 100 each
            Assert.Equal("500000", Saves.Coins(data, 10));               // F2's diamonds
            // The hire flag is checked in PlayerPrefs.txt after the debug keys.
            Assert.Contains("IsHire\t1", File.ReadAllText(Path.Combine(run.SaveDir, "PlayerPrefs.txt")));
        }

        [Fact]
        public void SwitchLanguageReadsTheKeysTable()
        {
            GameState.Ready();
            var tables = GameMgr.S.GetCom<TableModule>();
            // The value loaded at boot is kept so the reloaded table can be compared with it.
            string welcome = TDLanguageTable.Get("GuideWelcome");
            // Parsing a tab-separated header plus one row overwrites the key with "stale". The
            // final equality then proves that the switch really reread the table and did not keep
            // the cached value.
            TDLanguageTable.Parse(Encoding.UTF8.GetBytes("Key\tValue\nGuideWelcome\tstale\n"));
            Assert.Equal("stale", TDLanguageTable.Get("GuideWelcome"));

            // SwitchLanguage clears isTableLoadFinish at once and finishes loading only over later
            // frames, so RunUntil has to drive frames for up to 5 s.
            tables.SwitchLanguage("en");
            Assert.False(tables.isTableLoadFinish);
            Assert.True(GameState.RunUntil(() => tables.isTableLoadFinish, 5f));
            Assert.Equal(welcome, TDLanguageTable.Get("GuideWelcome"));
            // The value holds both tips of the welcome guide, joined by ';', the same two texts
            // the guide test reads from the first two shows.
            Assert.Equal("Welcome to your new hotel!;Let's get it ready for guests.", welcome);
        }

        [Fact]
        public void PauseAtTheElevatorsFirstStopStillTakesTheGuestToItsFloor()
        {
            GameState.Ready();
            // This is the elevator bar of the hotel's middle view; WaitBar below hands the guest
            // to it.
            var bar = TMonoSingleton<FireHotel>.S.m_hotelView.m_hotelMiddleView.m_firHotelBar;
            var guest = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(AssetMgr.GetInstance.m_objectSpine_Persion);
            var person = guest.AddComponent<PersionControler>();
            // In Unity a disabled component gets no per-frame calls, so the guest's own update
            // code does not run while the bar carries it.
            person.enabled = false;
            bool removed = false;
            // Or-ing in !create latches removed at the first destroy report, so a later create
            // report cannot clear it.
            person.m_creatOrDesHandler = create => removed |= !create;
            // the guest boards on the ground floor for floor 2; the app pauses during the half-second stop
            bar.WaitBar(0, 2, guest);
            // At 0.2 s the guest is still inside the half-second stop when the pause arrives.
            GameState.Run(0.2f);
            UnityEngine.EngineLoop.SendApplicationPause(true);
            // Pause and resume are sent back to back, so the only thing under test is that the
            // round trip does not strand the guest.
            UnityEngine.EngineLoop.SendApplicationPause(false);
            // The guest must still be removed and the bar freed within 10 s of frames.
            Assert.True(GameState.RunUntil(() => removed && !bar.GetBarUsing(), 10f));
        }

        /// <summary>Counts a trigger's reports.</summary>
        class Reports
        {
            /// <summary>
            /// Reports are kept in arrival order, so the joined string also tests the order.
            /// </summary>
            public readonly List<bool> values = new List<bool>();
            /// <summary>
            /// The signature matches the callback that a trigger's Start takes: the ready flag and
            /// the trigger that sent it.
            /// </summary>
            public void On(bool ready, ITrigger trigger) { values.Add(ready); }
            /// <summary>
            /// A bool formats as "True" or "False". Clearing the list makes each check see only the
            /// reports since the last Take, and an empty list gives "".
            /// </summary>
            public string Take() { string s = string.Join(",", values); values.Clear(); return s; }
        }

        [Fact]
        public void TriggerRules()
        {
            GameState.Ready();
            var data = DataClassHandler<GameData>.data;
            var hotel = TSingleton<GlobalVariableControl>.S.m_CurrentHotel;
            var money = data.m_CoinData.GetCoinDataById(TSingleton<GlobalVariableControl>.S.MoneyId);
            // Money and guest counts are strings in the game data; every value read here is
            // written back in the finally block, because the booted game is shared by later tests.
            string moneyWas = money.m_Count, guestsWas = hotel.m_TotalGuest;
            int unlockedWas = hotel.m_TotalUnlockRoom, starWas = data.GetHotelDataByID(0).m_HotelStar;
            var roomsWas = new List<(bool, int)>();
            // The lock state and class of rooms 0 to 7 are kept as pairs so they can be restored
            // room by room.
            for (int i = 0; i < 8; i++) roomsWas.Add((hotel.GetRoomBaseDataById(i).m_IsUnlock, hotel.GetRoomBaseDataById(i).m_ClassID));
            var events = TSingleton<EventSystem>.S;
            var r = new Reports();
            try
            {
                // A known start for the triggers: every room locked at class 1, and no money.
                for (int i = 0; i < 8; i++) { hotel.GetRoomBaseDataById(i).m_IsUnlock = false; hotel.GetRoomBaseDataById(i).m_ClassID = 1; }
                money.m_Count = "0";

                // StartGameTrigger: guide event 1 latches it; other ids report false; Stop clears and detaches.
                var start = new StartGameTrigger();
                start.SetParam(new object[0]);
                start.Start(r.On);
                // The id-2 event still produces a report, with false, so this trigger reports on
                // every guide event.
                events.Send(EventID.GuideEventTrigger, 2);
                Assert.False(start.isReady);
                events.Send(EventID.GuideEventTrigger, 1);
                Assert.True(start.isReady);
                // The first report is the false one from event 2, the second the true one from
                // event 1.
                Assert.Equal("False,True", r.Take());
                start.Stop();
                Assert.False(start.isReady);
                // After Stop, a matching event changes nothing and reports nothing, so the handler
                // was detached.
                events.Send(EventID.GuideEventTrigger, 1);
                Assert.Equal("", r.Take());

                // MyEventTrigger: ready on the guide event of its own id only.
                var myEvent = new MyEventTrigger();
                // The trigger's id is given as a string, "7".
                myEvent.SetParam(new object[] { "7" });
                myEvent.Start(r.On);
                events.Send(EventID.GuideEventTrigger, 6);
                Assert.False(myEvent.isReady);
                events.Send(EventID.GuideEventTrigger, 7);
                Assert.True(myEvent.isReady);
                // Only "True": unlike StartGameTrigger, the non-matching id 6 produced no report.
                Assert.Equal("True", r.Take());
                myEvent.Stop();
                Assert.False(myEvent.isReady);
                events.Send(EventID.GuideEventTrigger, 7);
                Assert.Equal("", r.Take());

                // UnlockFirstRoomTrigger: ready while room 0 is locked; it listens to nothing.
                var firstRoom = new UnlockFirstRoomTrigger();
                firstRoom.SetParam(new object[0]);
                firstRoom.Start(r.On);
                // isReady is read live from room 0's lock flag, with no event needed, as the next
                // two asserts show.
                Assert.True(firstRoom.isReady);
                hotel.GetRoomBaseDataById(0).m_IsUnlock = true;
                Assert.False(firstRoom.isReady);
                firstRoom.Stop();
                // After Stop, even a room-unlock event brings no report.
                events.Send(EventID.OnRoomUnlock);
                Assert.Equal("", r.Take());

                // FirstGuestTrigger: ready once the hotel counted a guest; reports on each guest added.
                var guest = new FirstGuestTrigger();
                // No SetParam call is made before Start, so this trigger is started without
                // parameters.
                guest.Start(r.On);
                hotel.m_TotalGuest = "0";
                events.Send(EventID.OnGuestAdd);
                Assert.False(guest.isReady);
                hotel.m_TotalGuest = "1";
                events.Send(EventID.OnGuestAdd);
                Assert.True(guest.isReady);
                Assert.Equal("False,True", r.Take());
                guest.Stop();
                events.Send(EventID.OnGuestAdd);
                Assert.Equal("", r.Take());

                // DoubleAdTrigger: ready with three rooms unlocked; reports on each unlock.
                var doubleAd = new DoubleAdTrigger();
                doubleAd.Start(r.On);
                // The unlocked-room count is set directly; two rooms are one short of the three
                // needed.
                hotel.m_TotalUnlockRoom = 2;
                events.Send(EventID.OnRoomUnlock);
                Assert.False(doubleAd.isReady);
                hotel.m_TotalUnlockRoom = 3;
                events.Send(EventID.OnRoomUnlock);
                Assert.True(doubleAd.isReady);
                Assert.Equal("False,True", r.Take());
                doubleAd.Stop();
                events.Send(EventID.OnRoomUnlock);
                Assert.Equal("", r.Take());

                // MapChangeTrigger: ready when hotel 0 has five stars; reports only then.
                var map = new MapChangeTrigger();
                map.Start(r.On);
                // Four stars gives no report, so the expected string below is "True" alone.
                data.GetHotelDataByID(0).m_HotelStar = 4;
                events.Send(EventID.OnHotelStarAdd);
                Assert.False(map.isReady);
                data.GetHotelDataByID(0).m_HotelStar = 5;
                events.Send(EventID.OnHotelStarAdd);
                Assert.True(map.isReady);
                Assert.Equal("True", r.Take());
                map.Stop();
                events.Send(EventID.OnHotelStarAdd);
                Assert.Equal("", r.Take());
                // The star is restored early because HotelStarRateTrigger below reads hotel 0's
                // star.
                data.GetHotelDataByID(0).m_HotelStar = starWas;

                // The money triggers: MoneyEnoughTrigger (its price), RoomUpgradeTrigger (room 0's next three upgrades),
                // HotelStarRateTrigger (the next star's rooms, their class and its cost); each reports on a money refresh.
                var enough = new MoneyEnoughTrigger();
                enough.SetParam(new object[] { "500" });
                var noPrice = new MoneyEnoughTrigger();
                // Started without a price, this trigger is expected never to be ready and never to
                // report.
                noPrice.SetParam(new object[0]);
                var upgrade = new RoomUpgradeTrigger();
                var rate = new HotelStarRateTrigger();
                var price = new List<string>();
                var room0 = hotel.GetRoomBaseDataById(0);
                // The sum of room 0's prices at its current level and the next two levels is the
                // amount RoomUpgradeTrigger is checked against. BigInteger keeps the sum exact
                // whatever the prices are.
                BigInteger threeUps = room0.GetMyUpPriceByLevel(room0.m_Level) + room0.GetMyUpPriceByLevel(room0.m_Level + 1)
                    + room0.GetMyUpPriceByLevel(room0.m_Level + 2);
                var moneyReports = new Reports();
                // All four triggers report into one list in this start order, which fixes the
                // order of entries in the string expected below.
                foreach (var t in new ITrigger[] { enough, noPrice, upgrade, rate }) t.Start(moneyReports.On);

                money.m_Count = "499";
                // One refresh is sent. The later asserts read isReady after only changing m_Count,
                // so readiness is computed when read.
                events.Send(EventID.OnMoneyRefresh, 0);
                Assert.False(enough.isReady);
                // The expected value depends on the real upgrade prices, so the same comparison is
                // made here as in the trigger.
                Assert.Equal(new BigInteger(499) >= threeUps, upgrade.isReady);
                money.m_Count = "500";
                Assert.True(enough.isReady);
                Assert.False(noPrice.isReady);
                // threeUps minus 1 is not ready and threeUps exactly is ready, so the comparison
                // is "at least".
                money.m_Count = (threeUps - 1).ToString();
                Assert.False(upgrade.isReady);
                money.m_Count = threeUps.ToString();
                Assert.True(upgrade.isReady);

                money.m_Count = "5000";
                // At star 0, the next star's rule asks for rooms 0 to 7 at class 1 and a cost of
                // 5000.
                data.GetHotelDataByID(0).m_HotelStar = 0; // the next star asks rooms 0-7 at class 1 and 5000
                Assert.False(rate.isReady); // rooms 0-7 locked
                for (int i = 0; i < 8; i++) hotel.GetRoomBaseDataById(i).m_IsUnlock = true;
                Assert.True(rate.isReady);
                // Class 0 is below the class 1 that the rule asks for.
                hotel.GetRoomBaseDataById(7).m_ClassID = 0;
                Assert.False(rate.isReady); // a room under the class asked for
                hotel.GetRoomBaseDataById(7).m_ClassID = 1;
                // 4999 is one short of the 5000 cost.
                money.m_Count = "4999";
                Assert.False(rate.isReady); // short of the cost
                money.m_Count = "5000";
                // Take clears the reports from the first refresh so that only this refresh's
                // reports are compared.
                moneyReports.Take();
                events.Send(EventID.OnMoneyRefresh, 0);
                // enough, upgrade and rate report true (5000 covers room 0's upgrades here); noPrice never reports
                Assert.Equal(threeUps <= 5000 ? "True,True,True" : "True,True", moneyReports.Take());
                foreach (var t in new ITrigger[] { enough, noPrice, upgrade, rate }) t.Stop();
                // After Stop, none of the four reports on a refresh.
                events.Send(EventID.OnMoneyRefresh, 0);
                Assert.Equal("", moneyReports.Take());
            }
            finally
            {
                money.m_Count = moneyWas;
                hotel.m_TotalGuest = guestsWas;
                hotel.m_TotalUnlockRoom = unlockedWas;
                data.GetHotelDataByID(0).m_HotelStar = starWas;
                for (int i = 0; i < 8; i++)
                {
                    // Each room gets back its own saved lock state and class, in the order they
                    // were recorded.
                    hotel.GetRoomBaseDataById(i).m_IsUnlock = roomsWas[i].Item1;
                    hotel.GetRoomBaseDataById(i).m_ClassID = roomsWas[i].Item2;
                }
                GameState.Run(0.8f); // the closes the ready triggers asked for happen here
            }
        }
    }

    /// <summary>Pause and resume: its host waits five minutes paused, beside the other tests.</summary>
    public class PauseResumeTests
    {
        /// <summary>
        /// The script waits over 305 s after the host boots, so the timeout passed to Start is 400
        /// s, not the default 120.
        /// </summary>
        [Fact]
        public void PauseSavesTheTimeAndResumeAfter300sOpensOfflinePanel()
        {
            // two rooms earn 4 a second; a short pause opens nothing, five minutes away open the panel with their pay
            var log = HostRun.Start("wait 3\npause\nwait 2\nresume\nwait 0.5\nshow\npause\nwait 305\nresume\nwait 0.5\nshow\nquit",
                Saves.Prepared(d => { for (int i = 0; i < 2; i++) Saves.Hotel(d, 0)["AllRoomDataList"][i]["m_IsUnlock"] = true; }), 400).Output;
            // Each pause and resume pair must be logged before its show block.
            InOrder(log, "Game pause.", "Game Unpause.", "--- show ---", "Game pause.", "Game Unpause.", "--- show ---");
            // The first pause lasts 2 s and opens no panel.
            Assert.DoesNotContain("OfflinePanel", Show(log, 1));
            // 305 s shows as 0h 05m.
            Assert.Contains("OfflinePanel/m_DetailsText \"You were away for 0h 05m", Show(log, 2));
            // Two rooms at 4 a second: 300 s give 1200 and 305 s give 1220, shown as "1.22K". The
            // pattern allows 1.20K to 1.29K for timing.
            Assert.Matches("OfflinePanel/m_MoneyText \"1\\.2[0-9]K\"", Show(log, 2));
        }
    }
}
