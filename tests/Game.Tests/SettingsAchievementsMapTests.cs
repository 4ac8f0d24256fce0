// Tests of settings, achievements and the map through the host as a player; the hotel report, the hotel map panel
// and the cheat panel opened through UIMgr in the booted game (InGame); and the rules the achievement and map runs do
// not reach: an achievement's last tier, the third city's requirements.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Qarth;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

using static Game.Tests.HostRun;

namespace Game.Tests
{
    /// <summary>
    /// Checks the game in two ways. Host tests pass a script of wait, click, show and quit commands
    /// to HostRun.Start and inspect its output: Show(log, n) takes the nth show dump, counting from
    /// 1, and InOrder checks that log lines appear in the given order. In-game tests boot the game
    /// with InGame.Boot, change live singletons such as GlobalVariableControl and GameData, and put
    /// the old values back. The collection attribute makes these tests run one at a time, so one
    /// test's changes cannot reach a test running beside it. TryUnlock drives a CityView on the map
    /// and returns the tip it shows.
    /// </summary>
    [Collection(GameState.OneAtATime)]
    public class SettingsAchievementsMapTests
    {
        /// <summary>
        /// Finds the named child under root and reads its Text; a missing child or Text throws
        /// instead of returning null.
        /// </summary>
        static string TextOf(Component root, string child) { return root.transform.Find(child).GetComponent<Text>().text; }

        [Fact]
        public void SettingsTogglesMusicAndSoundOpensPrivacyAndCloses()
        {
            // There are three dumps: the panel as opened, after both toggles are switched off, and
            // after they are switched back on, the privacy button clicked and the panel closed.
            var run = HostRun.Start("wait 2\nclick GamingPanel/m_SettingBtn\nwait 0.5\nshow\n"
                + "click SettingPanel/m_MusicToogle\nclick SettingPanel/m_SoundToogle\nwait 0.1\nshow\n"
                + "click SettingPanel/m_MusicToogle\nclick SettingPanel/m_SoundToogle\nclick SettingPanel/m_PolicyBtn\n"
                + "click SettingPanel/m_CLoseBtn\nwait 0.5\nshow\nquit", NewSaveWithGuidesDone());
            string log = run.Output;

            Assert.Contains("UIRoot/SettingPanel/m_MusicToogle [Toggle on]", Show(log, 1));
            Assert.Contains("UIRoot/SettingPanel/m_SoundToogle [Toggle on]", Show(log, 1));
            Assert.Contains("UIRoot/SettingPanel/m_MusicToogle [Toggle off]", Show(log, 2));
            Assert.Contains("UIRoot/SettingPanel/m_SoundToogle [Toggle off]", Show(log, 2));
            Assert.DoesNotContain("SettingPanel", Show(log, 3));
            // Music stopping and starting also names the bgm track, which shows the toggle acts on
            // the playing music and not only on the flag.
            InOrder(log, "open UIID.SettingPanel", "AudioMgr: music off", "AudioMgr: music stops HotelBgm1", "AudioMgr: sound off",
                "AudioMgr: music on", "AudioMgr: music plays HotelBgm1", "AudioMgr: sound on",
                "Application.OpenURL https://www.studio.example/privacy/en.html", "close UIID.SettingPanel");
            // Each toggle was clicked twice, so both enable flags are stored back at 1.
            string prefs = File.ReadAllText(Path.Combine(run.SaveDir, "PlayerPrefs.txt"));
            Assert.Contains("AudioMgr.MusicEnable\t1", prefs);
            Assert.Contains("AudioMgr.SoundEnable\t1", prefs);
        }

        [Fact]
        public void AchievementsShowProgressAndOnlyACompletedOneClaimsItsDiamonds()
        {
            // one investment taken: achievement 4 ("Take 1 investments") is complete, the others are not
            string dir = Saves.Prepared(d => Saves.Hotel(d, 0)["m_achieveMentData"]["m_achievementDatas"][3]["m_count"] = 1);

            // The first dump is taken 0.1 s after opening, while the panel is still showing. The
            // second is at 0.5 s, the third after the first claim, and the fourth after a second
            // click.
            var run = HostRun.Start("wait 2\nclick GamingPanel/m_TrophyBtn\nwait 0.1\nshow\nwait 0.4\nshow\n"
                + "click ContentItem/m_achievementWhite\nwait 1\nshow\nclick ContentItem/m_achievementWhite\nwait 0.3\nshow\nquit", dir);
            string log = run.Output;

            // a new row's claim button shows from the frame it is made, not only after the panel's show ends
            Assert.Single(Regex.Matches(Show(log, 1), "m_achievementWhite \\[Button\\]"));
            string before = Show(log, 2);
            Assert.Contains("m_progressText \"Serve <color=#FF7D63>0</color>/10 guests\"", before);
            Assert.Contains("m_progressText \"Unlock <color=#FF7D63>0</color>/2 rooms\"", before);
            Assert.Contains("m_progressText \"Take <color=#FF7D63>1</color>/1 investments\"", before);
            Assert.Contains("m_progressText \"Boost income <color=#FF7D63>0</color>/1 times\"", before);
            Assert.Single(Regex.Matches(before, "m_achievementWhite \\[Button\\]"));
            // Lines ending in /m_achievementGray have no Button tag: the three incomplete rows,
            // leaving one white for the completed row.
            Assert.Equal(3, Regex.Matches(before, "/m_achievementGray\\r?\\n").Count);
            Assert.Contains("GamingPanel/m_DiamondText \"0\"", before);

            // After the claim, diamonds go from 0 to 5. The same row moves to its next tier, with
            // target 5 and coin text "10", and no claim button is left.
            string after = Show(log, 3);
            Assert.Contains("GamingPanel/m_DiamondText \"5\"", after);
            Assert.Contains("m_progressText \"Take <color=#FF7D63>1</color>/5 investments\"", after);
            Assert.Contains("m_coinText \"10\"", after);
            Assert.DoesNotContain("m_achievementWhite", after);
            // nothing left to claim: the second click finds no claim button and the diamonds stay
            Assert.Contains("host: no active object ContentItem/m_achievementWhite", log);
            Assert.Contains("GamingPanel/m_DiamondText \"5\"", Show(log, 4));
            // Over the whole log only one diamond grant happens, so the second click gave nothing.
            Assert.Single(Regex.Matches(log, "AcquireToken Diamond 5 Achievement"));
        }

        [Fact]
        public void MapUnlocksAndEntersCitiesOnlyWhenTheirRequirementIsMet()
        {
            // no star yet: Seaside Resort (needs Sunny Inn at 1 star) shows its tip and stays locked
            string dir = NewSaveWithGuidesDone();
            // This first run uses a fresh save with Sunny Inn at 0 stars. Clicking unlock on City1
            // shows the tip and starts no load, and City2 is not yet on the map.
            var first = HostRun.Start("wait 2\nclick GamingPanel/m_PositionBtn\nwait 0.5\nshow\nclick City1\n"
                + "click City1/m_unLockBtn\nwait 0.1\nshow\nquit", dir);
            string map = Show(first.Output, 1);
            Assert.Contains("UIRoot/WholePicPanel/City0 [Button]", map);
            Assert.Contains("UIRoot/WholePicPanel/City1 [Button]", map);
            Assert.DoesNotContain("City2", map);
            Assert.Contains("UIRoot/WholePicPanel/m_MapTipsText \"Sunny Inn needs 1 stars first\"", Show(first.Output, 2));
            Assert.DoesNotContain("ProgressBarPanel", first.Output);

            // Sunny Inn at 1 star, 567 money there and 890 in Seaside Resort's purse
            dir = Saves.Prepared(d =>
            {
                Assert.Equal(0, (int)Saves.Hotel(d, 1)["m_HotelState"]);
                Saves.Hotel(d, 0)["m_HotelStar"] = 1;
                Saves.SetCoins(d, 0, "567");
                Saves.SetCoins(d, 1, "890");
            });
            // Four dumps: 0.1 s after unlocking, while loading; 3 s later, inside Seaside Resort;
            // the map reopened, now listing City2; and back in Sunny Inn after entering City0.
            var run = HostRun.Start("wait 2\nclick GamingPanel/m_PositionBtn\nwait 0.5\nclick City1\n"
                + "click City1/m_unLockBtn\nwait 0.1\nshow\nwait 3\nshow\n"
                + "click GamingPanel/m_PositionBtn\nwait 0.5\nshow\nclick City0\nclick City0/m_enterBtn\nwait 3\nshow\nquit", dir);
            string log = run.Output;

            Assert.Contains("UIRoot/ProgressBarPanel", Show(log, 1));
            string entered = Show(log, 2);
            Assert.DoesNotContain("ProgressBarPanel", entered);
            Assert.Contains("GamingPanel/m_HotelNameText \"Seaside Resort\"", entered);
            // Each hotel shows its own purse: 890 here, and 567 after returning to Sunny Inn.
            Assert.Contains("GamingPanel/m_MoneyText \"890\"", entered);
            Assert.Contains("UIRoot/WholePicPanel/City2 [Button]", Show(log, 3));
            string back = Show(log, 4);
            Assert.Contains("GamingPanel/m_HotelNameText \"Sunny Inn\"", back);
            Assert.Contains("GamingPanel/m_MoneyText \"567\"", back);
            // The unlock and the later enter each load through the progress bar, and each callback
            // reports True.
            InOrder(log, "open UIID.ProgressBarPanel", "GetLoadCallBack: True", "close UIID.ProgressBarPanel",
                "open UIID.ProgressBarPanel", "GetLoadCallBack: True", "close UIID.ProgressBarPanel");
            // The saved file is read after the run, and hotel 1's state has gone from 0 to 1.
            Assert.Equal(1, (int)Saves.Hotel(Saves.Read(dir), 1)["m_HotelState"]);
        }

        [Fact]
        public void HotelReportShowsItsRowsWithTheCurrentHotelsTotals()
        {
            InGame.Boot();
            var hotel = TSingleton<GlobalVariableControl>.S.m_CurrentHotel;
            // The old totals are restored right after the rows are read, before any assert, so a
            // failing assert cannot leave the current hotel changed.
            var was = new[] { hotel.m_TotalEarnPrice, hotel.m_TotalGuest, hotel.m_TotalRoomEarn, hotel.m_TotalOfflineEarn, hotel.m_TotalADEarn };
            hotel.m_TotalEarnPrice = "12345";
            hotel.m_TotalGuest = "42";
            hotel.m_TotalRoomEarn = "999";
            hotel.m_TotalOfflineEarn = "300";
            hotel.m_TotalADEarn = "2500";
            // The rows take their values when the panel opens, so they hold the figures set above.
            var panel = (HotelReportPanel)TMonoSingleton<UIMgr>.S.OpenPanel(UIID.HotelReportPanel);
            var rows = panel.GetComponentsInChildren<HotelReportItem>();
            hotel.m_TotalEarnPrice = was[0]; hotel.m_TotalGuest = was[1]; hotel.m_TotalRoomEarn = was[2];
            hotel.m_TotalOfflineEarn = was[3]; hotel.m_TotalADEarn = was[4];

            Assert.Equal(11, rows.Length);
            Assert.Equal("Total income", TextOf(rows[0], "m_ReportName1"));
            Assert.Equal("Total guests", TextOf(rows[0], "m_ReportName2"));
            // Big values are shown with two decimals and K: 12345 gives 12.34K, and 2500 gives
            // 2.50K. Values below that, such as 42, 999 and 300, are shown as they are.
            Assert.Equal("12.34K", TextOf(rows[0], "m_Result1"));
            Assert.Equal("42", TextOf(rows[0], "m_Result2"));
            Assert.Equal("999", TextOf(rows[1], "m_Result1"));
            Assert.Equal("Reception income", TextOf(rows[3], "m_ReportName1"));
            // Row 3's figure is not fixed. It is computed from entertainment 0's total with the
            // same formatter, so it holds for whatever the save contains.
            Assert.Equal(StringHelper.FormatBigMoney(new BigInteger(hotel.GetEntertainmentDataById(0).m_TotalEarnPrice)), TextOf(rows[3], "m_Result1"));
            Assert.Equal("300", TextOf(rows[9], "m_Result1"));
            Assert.Equal("Video income", TextOf(rows[10], "m_ReportName1"));
            Assert.Equal("2.50K", TextOf(rows[10], "m_Result1"));
            // No entertainment entry with a negative id may be in the current hotel's list.
            Assert.DoesNotContain(hotel.AllEntertainmenDataList, e => e.m_ID < 0);

            InGame.Click(panel.transform.Find("m_CLoseBtn").gameObject);
            // Closing takes game time, so the game runs 0.5 s before the panel is looked up again.
            GameState.Run(0.5f);
            Assert.Null(TMonoSingleton<UIMgr>.S.FindPanel(UIID.HotelReportPanel));
        }

        [Fact]
        public void HotelMapPanelOpensAndItsCloseButtonClosesIt()
        {
            InGame.Boot();
            var panel = InGame.Open<HotelMapPanel>(UIID.HotelMapPanel);
            Assert.NotNull(TMonoSingleton<UIMgr>.S.FindPanel(UIID.HotelMapPanel));
            Assert.True(panel.gameObject.activeInHierarchy);
            // The mask panel opens with the map panel and must close with it.
            Assert.NotNull(TMonoSingleton<UIMgr>.S.FindPanel(EngineUI.MaskPanel));

            InGame.Click(panel.transform.Find("m_CLoseBtn").gameObject);
            GameState.Run(0.5f);
            Assert.Null(TMonoSingleton<UIMgr>.S.FindPanel(UIID.HotelMapPanel));
            Assert.Null(TMonoSingleton<UIMgr>.S.FindPanel(EngineUI.MaskPanel));
        }

        [Fact]
        public void CheatToggleHidesAndShowsGamingPanel()
        {
            InGame.Boot();
            // The HUD is fetched before the cheat panel opens. The finally block turns the HUD
            // back on and closes the cheat panel even when an assert fails.
            var hud = TMonoSingleton<UIMgr>.S.FindPanel(UIID.GamingPanel).gameObject;
            var panel = InGame.Open<CheatPanel>(UIID.CheatPanel);
            var toggle = panel.transform.Find("cheatBtn").gameObject;
            try
            {
                InGame.Click(toggle);
                Assert.False(hud.activeSelf);
                InGame.Click(toggle);
                Assert.True(hud.activeSelf);
            }
            finally
            {
                hud.SetActive(true);
                TMonoSingleton<UIMgr>.S.ClosePanel(panel);
            }
        }

        [Fact]
        public void AchievementLastTierClaimedIsDoneForGood()
        {
            InGame.Boot();
            // A separate AchieveMentData is used, so the game's own achievement progress is left
            // alone.
            var data = new AchieveMentData();
            data.LoginAchieve();
            data.DataReLoad();
            var item = "ContentItem".LoadRes().GetComponent<AchievementItem>();
            // "Serve guests": targets 10;50;200;1000;5000, rewards 5;10;20;30;50
            data.UpdateAchieveData(0, 5000);
            // Four claims move tiers 0 to 3 on. The shown reward is then the last tier's 50, and
            // the achievement is not yet marked done.
            for (int tier = 1; tier <= 4; tier++) data.SetUpdateData(0);
            Assert.Equal(50, data.m_achieveCoinsDatas[0]);
            Assert.False(data.m_achieveTargetActive[0].m_target);

            // The fifth claim is on the last tier. It marks the target done and leaves the index
            // at 4, so m_achieveRequestMentCount[0][4] below stays within the five targets.
            data.SetUpdateData(0);
            item.UpdateContent(0, data.m_achievementContents[0], data.m_achieveCoinsDatas[0], data.m_achievementDatas[0].m_count,
                data.m_achieveRequestMentCount[0][data.m_achieveTargetIndex[0].m_count], data.m_achieveTargetActive[0].m_target);
            Assert.True(data.m_achieveTargetActive[0].m_target);
            Assert.Equal(4, data.m_achieveTargetIndex[0].m_count);
            // A finished achievement shows only the gray state, with no claim button.
            Assert.False(item.m_achievementWhite.activeSelf);
            Assert.True(item.m_achievementGray.activeSelf);
            UnityEngine.Object.Destroy(item.gameObject);
        }

        [Fact]
        public void CityTwoAsksTheSecondHotelUnlockedWithItsStarsThenComesSoon()
        {
            InGame.Boot();
            var game = DataClassHandler<GameData>.data;
            // Ids 1 and 2 are Seaside Resort and the third city's hotel. Their stars and states
            // are saved here and restored in finally, because these are the live game's data.
            HotelData second = game.GetHotelDataByID(1), third = game.GetHotelDataByID(2);
            int secondStar = second.m_HotelStar;
            HotelState secondState = second.m_HotelState, thirdState = third.m_HotelState;
            try
            {
                second.m_HotelState = HotelState.Lock;
                third.m_HotelState = HotelState.Lock;
                // Each requirement is checked in turn: the second hotel locked, then unlocked with
                // 2 of 3 stars, then with all met.
                Assert.Equal("Unlock Seaside Resort first", TryUnlock(2));
                second.m_HotelState = HotelState.UnLock;
                second.m_HotelStar = 2;
                Assert.Equal("Seaside Resort needs 3 stars first", TryUnlock(2));
                second.m_HotelStar = 3;
                Assert.Equal("Coming soon!", TryUnlock(2));
                // Even with every requirement met, the third city gives "Coming soon!" and the
                // current hotel stays hotel 0.
                Assert.Equal(0, TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID);
            }
            finally
            {
                second.m_HotelStar = secondStar;
                second.m_HotelState = secondState;
                third.m_HotelState = thirdState;
                // The map that TryUnlock opened is closed here, and the game runs 0.5 s so the
                // close finishes before the next test.
                TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.WholePicPanel);
                GameState.Run(0.5f);
            }
        }

        /// <summary>Opens the map through UIMgr, opens the city's unlock panel and unlocks; returns the tip shown ("" if none).</summary>
        static string TryUnlock(int cityId)
        {
            // An already open map is reused, so repeated calls in one test work on the same panel.
            var map = TMonoSingleton<UIMgr>.S.FindPanel(UIID.WholePicPanel) ?? InGame.Open<WholePicPanel>(UIID.WholePicPanel);
            // Inactive cities are included in the search. First throws if no city has that id.
            var city = map.GetComponentsInChildren<CityView>(true).First(c => c.m_id == cityId);
            var tips = map.transform.Find("m_MapTipsTrs").gameObject;
            // The tip is hidden first, so a tip left from an earlier call is not read as this
            // call's result.
            tips.SetActive(false);
            city.OpenUnLockPanel();
            city.UnLockCity();
            return tips.activeSelf ? TextOf(map, "m_MapTipsText") : "";
        }
    }
}
