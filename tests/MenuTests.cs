/*
 * Tests drive the menu scene through a Game harness's console commands ("call", "frames", "key",
 * "show") and then check the active panel, the open sub-dialog, player data and what the scene
 * shows. The static helpers read shared singletons. On reports whether a named object is active,
 * Dialog gives the open sub-dialog type, and Panel gives the menu's current panel. Each test
 * builds its own Game and disposes it through using. Most tests start from LoggedIn, and Restart
 * is used wherever the tests expect coins, purchases or flags to survive a new start.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GameServer;
using UnityEngine;
using Xunit;
using SD = StatisticsData.SDType;
using DT = SubDialogTypes;

// The Menu, through the start's console.
public class MenuTests
{
    /// <summary>
    /// Returns a Game that has logged in and run 40 frames so the menu has settled; the caller owns
    /// it and disposes it with using.
    /// </summary>
    static Game LoggedIn()
    {
        Game g = new Game();
        g.Run("call UserManager.Login Kaveh", "frames 40");
        return g;
    }

    /// <summary>
    /// GameObject.Find only returns active objects, so this is false both for a missing object and
    /// for a hidden one.
    /// </summary>
    static bool On(string name) => GameObject.Find(name) != null;
    /// <summary>
    /// Yields null while the dialog panel is hidden, so a CurrentType left over from a closed
    /// dialog is never reported.
    /// </summary>
    static DT? Dialog() => SubDialogSystem.Instance.Panel.activeSelf ? SubDialogSystem.Instance.CurrentType : null;
    static UIPanel Panel => MenuScene.Instance.CurrentPanel;
    /// <summary>
    /// FirstPage re-enters the first page, which re-runs its checks; Ok presses the open dialog's
    /// OK button.
    /// </summary>
    const string FirstPage = "call MenuScene.ChangePanel FirstPage", Ok = "call SubDialogSystem.OnOkClick";

    [Fact]
    public void Panels()
    {
        using Game g = new Game();
        // A fresh game opens on the login page, and Escape there opens no dialog.
        Assert.Equal(UIPanel.LoginPage, Panel);
        g.Run("key Escape");
        Assert.Null(Dialog());
        g.Run("call UserManager.Login Kaveh", "frames 40", "key Escape");
        // Once logged in, Escape on the first page asks whether to exit instead of going back.
        Assert.True(Panel == UIPanel.FirstPage && On("FirstPage") && !On("LoginPage") && Dialog() == DT.Exit);
        // A round trip through the Store scene returns to the first page, not to the login page.
        g.Run("call SubDialogSystem.OnCancelClick", "call SceneLoader.Load Store", "frames 240", "call SceneLoader.Load Menu", "frames 240");
        Assert.Equal(UIPanel.FirstPage, Panel);
        // Category 12 grants the car, as the Gifts theory shows, so the car page has a car to
        // display once LastCarSelected points at it.
        g.Run("call FetchGifts.Collect 12 0");
        PlayerInformation.Instance.LastCarSelected = 1;
        g.Restart();
        // After a restart the menu opens on the logo page even for a logged-in player.
        Assert.True(Panel == UIPanel.LogoPage && On("LogoPage"));
        Assert.Contains("CarName: Camaro", g.Run("call MenuScene.ChangePanel SelectCar", "frames 40", "show"));
        // A held Escape goes back one panel only.
        g.Run("hold Escape", "frames 2", "release Escape");
        Assert.True(Panel == UIPanel.FirstPage && Dialog() == null);
        // The logo page is the bottom of the back stack, so Escape there opens the exit dialog.
        g.Run("call MenuScene.ChangePanel LogoPage", "key Escape");
        Assert.Equal(DT.Exit, Dialog());
    }

    [Fact]
    public void FirstPageTitleDataAndLeague()
    {
        using Game g = LoggedIn();
        // Sets the two title-data keys the first page reads, then reloads the page so the values
        // take effect.
        void Title(string mission, string version = "130")
        {
            Server.TitleData["misionAvailbe"] = mission;
            Server.TitleData["version"] = version;
            // The page shows the title data read before, and asks for it again.
            g.Run(FirstPage, "frames 2", FirstPage);
        }
        // The asserted mission text is this stored value read back to front.
        Server.TitleData["misionAvailbeUpdateName"] = "snoissim weN";
        Title("1");
        Assert.Contains("MissionText: New missions", g.Run("show"));
        Assert.Null(Dialog());
        // Version "131" differs from the default "130", so the update dialog opens; mission "0"
        // hides the mission button.
        Title("0", "131");
        Assert.True(!On("MissionButton") && Dialog() == DT.GameUpdate);
        g.Run(Ok);
        // After OK, the same version raises no further update dialog, and mission "1" shows the
        // button again.
        Title("1", "131");
        Assert.True(On("MissionButton") && Dialog() == null);
        // An empty mission value hides the mission button; the league button stays hidden until
        // the league system is initialised.
        Title("");
        Assert.False(On("MissionButton") || On("LeagueButton"));
        g.Run("call SoldatroGames.LeagueSystem.Initialize", FirstPage);
        Assert.True(On("LeagueButton"));
    }

    [Fact]
    public void DailyReward()
    {
        using Game g = LoggedIn();
        // 70 frames after login the daily reward has not appeared, but it has by frame 90.
        g.Run("frames 70");
        Assert.False(On("DailyRewardPanel"));
        g.Run("frames 20");
        Assert.True(On("DailyRewardPanel"));
        // With ShowDailyRewardEid off and the reward made inactive, re-entering the first page
        // brings no panel.
        MainManager.Instance.ShowDailyRewardEid = false;
        g.Run("call DailyRewardSystem.Active false", FirstPage, "frames 150");
        Assert.False(On("DailyRewardPanel"));
        MainManager.Instance.ShowDailyRewardEid = true;
        // With the DailyReward feature off, the panel stays hidden even with ShowDailyRewardEid
        // on, yet key C still opens it.
        FeaturesSystem.Instance.CurrentFeatures.DailyReward = false;
        g.Run(FirstPage, "frames 150");
        Assert.False(On("DailyRewardPanel"));
        g.Run("key C");
        Assert.True(On("DailyRewardPanel"));
    }

    [Fact]
    public void PhoneFriendRequest()
    {
        using Game g = LoggedIn();
        // A 10-digit number, a 12-digit number and an 11-digit number with another prefix start no
        // request; only the 11-digit "0934" number below does.
        g.Run("call Phone.Dial 0934123456", "call Phone.Dial 093412345678", "call Phone.Dial 09351234567");
        Assert.False(On("PhonePleaseWait"));
        // The wait panel shows within 15 frames, and the server's answer replaces it with a dialog
        // within 25 frames.
        g.Run("call Phone.Dial 09341234567", "frames 15");
        Assert.True(On("PhonePleaseWait") && Dialog() == null);
        g.Run("frames 10");
        Assert.True(!On("PhonePleaseWait") && Dialog() == DT.ServerSuccesfull);
        // Ali is a friend now: a second request is answered 4, but cancelled, so dropped.
        g.Run(Ok, "call Phone.Dial 09341234567", "frames 5", "call MenuScene.OnPleaseWaitCancellClick");
        Assert.False(On("PhonePleaseWait"));
        // The answer to the cancelled request arrives within these frames but opens no dialog.
        g.Run("frames 30");
        Assert.Null(Dialog());
        // Left uncancelled, the same request reports that the number is already used.
        g.Run("call Phone.Dial 09341234567", "frames 25");
        Assert.Equal(DT.ServerThisNumberUsed, Dialog());
    }

    [Fact]
    public void PhoneAnswerDialogs()
    {
        using Game g = new Game();
        // Dials a "0934" number, waits 25 frames for the answer, checks the dialog type and
        // dismisses it.
        void Dial(string n, DT d)
        {
            g.Run("call Phone.Dial 0934" + n, "frames 25");
            Assert.Equal(d, Dialog());
            g.Run(Ok);
        }
        // Before login a request is answered with ServerNoAvailbeNumber.
        Dial("1234567", DT.ServerNoAvailbeNumber);
        g.Run("call UserManager.Login Kaveh");
        Dial("0000000", DT.ServerNumberNotFind);
        Dial("7890123", DT.ServerYourNumberInput);
        Dial("6789012", DT.ServerFriendFullFriend);
        // Five accepted requests bring the earlier ServerFriendFullFriend number to
        // ServerMineFully instead.
        foreach (string n in new[] { "1234567", "2345678", "3456789", "4567890", "5678901" })
            Dial(n, DT.ServerSuccesfull);
        Dial("6789012", DT.ServerMineFully);
        // With the server offline, any request ends in ServerNoResponse.
        Server.Online = false;
        Dial("0000000", DT.ServerNoResponse);
    }

    [Theory]
    [InlineData(-1, "1000000")]
    [InlineData(-2, "0100000")]
    [InlineData(11, "0010000")]
    [InlineData(12, "0001000")]
    [InlineData(13, "0000100")]
    [InlineData(14, "0000010")]
    [InlineData(15, "0000001")]
    [InlineData(16, "0000111")]
    [InlineData(10, "0000000")]
    public void Gifts(int category, string owned)
    {
        using Game g = LoggedIn();
        // Each category grants one item; -1 adds 500 coins to the starting 1000 (hence 1500), 16
        // grants three items at once, and 10 grants nothing.
        g.Run("call FetchGifts.Collect " + category + " 500");
        // The restart checks that the grant survives a new start, not just the running scene.
        g.Restart();
        DataBase db = DataBase.Instance;
        // The flags are in the order of the expected string: coins, AdsClear, Drivers[3], car,
        // GetOutDriver, HandBrake, PlusPassenger.
        bool[] b = { MainManager.Instance.Coin == 1500, db.AdsClear.Purchased, db.Drivers[3].Purchased,
            PlayerInformation.Instance.PlayerCar.Exists(c => c.MyType == CarType.PersonalChevroletCamaro),
            db.GetOutDriver.Purchased, db.HandBrake.Purchased, db.PlusPassenger.Purchased };
        Assert.Equal(owned, string.Concat(b.Select(x => x ? '1' : '0')));
    }

    [Fact]
    public void GiftAfterAnotherMenuVisitPaysOnce()
    {
        using Game g = LoggedIn();
        // After a second visit to the menu a gift still pays once: 1000 + 500 = 1500, not 2000.
        g.Run("call SceneLoader.Load Store", "frames 240", "call SceneLoader.Load Menu", "frames 240", "call FetchGifts.Collect -1 500");
        Assert.Equal(1500, (int)MainManager.Instance.Coin);
    }

    [Fact]
    public void UpdateBonus()
    {
        using Game g = LoggedIn();
        Assert.Null(Dialog());
        // Playing more and restarting raises no bonus while the saved key is present.
        StatisticsData.Instance.AddSdValue(SD.PlayCount, 3);
        g.Restart();
        Assert.Null(Dialog());
        // An install that played before the bonus existed.
        PlayerPrefs.DeleteKey("E9218141dsghe");
        g.Restart();
        // Without that key a played install gets a message naming 500 coins.
        Assert.True(Dialog() == DT.CustomMessage && SubDialogSystem.Instance.MessageText.text.Contains("500"));
        g.Run(Ok);
        g.Restart();
        // After OK the key is set again, so a further restart shows no message, and the coins stay
        // at 1500, paid once.
        Assert.True(Dialog() == null && MainManager.Instance.Coin == 1500);
    }

    [Fact]
    public void LeagueWinEndThenReward()
    {
        using Game g = LoggedIn();
        MainManager m = MainManager.Instance;
        // A first place in the championship ends the league, records the win and rank, and opens
        // the end page.
        g.Run("call SoldatroGames.LeagueSystem.AnnounceResult Championship 1");
        Assert.True(m.LeagueEnded && m.PlayerWinInLeague && m.LeagueEndedRanking == 1 && On("LeagueEndPage"));
        // Closing the end page clears LeagueEnded and opens the reward page with the championship
        // prize and not the group prize.
        g.Run("call LeagueEndPageUI.Close");
        Assert.True(!m.LeagueEnded && On("LeagueRewardPage") && On("ChampionshipPrize") && !On("GroupPrize"));
        // Closing the reward page clears PlayerWinInLeague, so the reward is shown only once.
        g.Run("call LeagueRewardPageUi.Close");
        Assert.False(m.PlayerWinInLeague || On("LeagueRewardPage"));
    }

    [Fact]
    public void LeagueSavedEndOtherRank()
    {
        using Game g = LoggedIn();
        MainManager m = MainManager.Instance;
        // A group result records the win and its state without ending the league.
        g.Run("call SoldatroGames.LeagueSystem.AnnounceResult Group 1");
        Assert.True(!m.LeagueEnded && m.PlayerWinInLeague && m.LeagueWinState == SoldatroGames.LeagueState.Group);
        g.Run("call LeagueEndPageUI.Close", "call SoldatroGames.LeagueSystem.AnnounceResult Championship 3");
        // The ended league is held through the restart: the end page is absent at startup and
        // appears on the first page with rank 3.
        g.Restart();
        Assert.False(On("LeagueEndPage"));
        Assert.Contains("Rank: 3", g.Run(FirstPage, "show"));
        // Rank 3 is not a win, so closing the end page opens no reward page.
        g.Run("call LeagueEndPageUI.Close");
        Assert.False(MainManager.Instance.LeagueEnded || On("LeagueRewardPage"));
    }

    [Fact]
    public void MapPopupAndMatchStart()
    {
        using Game g = LoggedIn();
        const string map0 = "call MapSelectPage.OnMapClick 0", map1 = "call MapSelectPage.OnMapClick 1";
        // A first click on map 0 opens its info with its title, and the enter button is shown.
        Assert.Contains("MapTitle: Downtown", g.Run("call MenuScene.ChangePanel SelectMap", map0, "show"));
        Assert.True(On("EnterButton") && !On("Error"));
        // Clicking the open map again closes its info within 20 frames.
        g.Run(map0, "frames 20");
        Assert.False(On("MapInfo"));
        // Switching maps keeps the old title on the same frame; the new one is shown after 20
        // frames.
        Assert.Contains("MapTitle: Downtown", g.Run(map0, map1, "show"));
        Assert.Contains("MapTitle: Highway", g.Run("frames 20", "show"));
        // Map 1 shows an error instead of the enter button, and the error text holds " 2 ".
        Assert.True(On("Error") && !On("EnterButton"));
        Assert.Contains(" 2 ", MenuScene.Instance.MyMapSelectPage.MyNotifPage.ErrorNotifText.text);
        // After the gift car is granted and selected, re-entering the map page lets map 1 be
        // entered.
        g.Run("call FetchGifts.Collect 12 0", map1, "frames 20");
        PlayerInformation.Instance.LastCarSelected = 1;
        g.Run("call MenuScene.ChangePanel SelectCar", "call MenuScene.ChangePanel SelectMap", map1);
        Assert.True(On("EnterButton") && !On("Error"));
        // Confirming loads the race scene within 300 frames, with the selected car and map 1 in
        // the current match.
        g.Run("call NotifPage.OnMapSelectClick", "frames 300");
        MainManager.MatchDetails m = MainManager.Instance.CurrentMacth;
        Assert.True(CoreManager.Instance && m.Car.MyType == CarType.PersonalChevroletCamaro && m.CurrentMap == MainManager.Instance.MyMapManager.Maps[1]);
    }

    [Fact]
    public void Classifieds()
    {
        using Game g = LoggedIn();
        // One entry per second-hand car.
        AgahiButton Ad(int id) => UnityEngine.Object.FindObjectsOfType<AgahiButton>().Single(a => a.Id == id);
        // The ad title is picked from three texts, so any one of them passes.
        Assert.Contains(Ad(1).TitleText.text, new[] { "Old Samand for sale", "Clean Old Samand going cheap", "Old Samand in good shape" });
        Assert.True(Ad(1).DescriptionText.text.Contains(" - ") && Ad(1).PriceText.text.Contains("2,500"));
        // The ad for id 1 costs 2,500, more than the 1000 starting coins, so buying it opens
        // NotEnoughCoin and leaves it unsold.
        g.Run("call UsedSamandAd/AgahiButton.OnClick", "call Rozname.Buy");
        Assert.True(Dialog() == DT.NotEnoughCoin && !DataBase.Instance.SecondHandCars[1].SecondHandCarSold);
        // 1000 + 600 - 100 left over means the other ad cost 1500.
        g.Run(Ok, "call FetchGifts.Collect -1 600", "call UsedPrideAd/AgahiButton.OnClick", "call Rozname.Buy");
        Assert.True(MainManager.Instance.Coin == 100 && !On("BuyPanel"));
        g.Restart();
        g.Run(FirstPage, "frames 40");
        Assert.Contains(PlayerInformation.Instance.PlayerCar, c => c.Name == "UsedPride");
        // After the restart the sold ad is locked and not clickable, while the unsold one is still
        // clickable.
        Assert.True(Ad(0).MyLock.activeSelf && !Ad(0).MyButton.interactable && Ad(0).MyDayere.activeSelf);
        Assert.True(!Ad(1).MyLock.activeSelf && Ad(1).MyDayere.activeSelf && Ad(1).MyButton.interactable);
    }

    [Fact]
    public void ExtraRewardClaims()
    {
        using Game g = LoggedIn();
        ExtraRewards ex = ExtraRewards.Instance;
        const string claims = "call DistanceReward/ExtraRewardWindow.OnClickCorrect";
        // 125,000 of 500,000 leaves 375,000; with no ads watched, 200 are left.
        StatisticsData.Instance.AddSdValue(SD.TotalDistance, 125000);
        string s = g.Run("call ExtraRewards.ShowPage", "show");
        Assert.True(s.Contains("DistanceLeft: 375,000") && s.Contains("NazarDriverLeft: 200"));
        // The bar is the done share of a 350-wide bar: 125,000 / 500,000 × 350 = 87.5.
        Assert.Equal(87.5f, ex.DistanceExtraWindow.GreenBarRectTransform.sizeDelta.x);
        // At 525,000 the bar stops at its full 350, and 200 watched ads fill the other window as
        // well.
        StatisticsData.Instance.AddSdValue(SD.TotalDistance, 400000);
        StatisticsData.Instance.AddSdValue(SD.WatchAdVideo, 200);
        g.Run("call ExtraRewards.ShowPage");
        Assert.Equal(350f, ex.DistanceExtraWindow.GreenBarRectTransform.sizeDelta.x);
        Assert.True(ex.DistanceExtraWindow.FullObj.activeSelf && ex.NazarDriverExtraWindow.FullObj.activeSelf);
        // Claiming both full windows grants the reward car and Drivers[4]; the shown-things popup
        // is then closed.
        g.Run(claims, claims.Replace("Distance", "NazarDriver"), "call ShowThingsSystem.Close");
        Assert.Contains(PlayerInformation.Instance.PlayerCar, c => c.MyType == CarType.PersonalOldBenz);
        Assert.True(DataBase.Instance.Drivers[4].Purchased);
        // A second claim shows no popup, and both windows show their tick as claimed.
        g.Run(claims, claims.Replace("Distance", "NazarDriver"));
        Assert.True(!On("YouGotPage") && ex.DistanceExtraWindow.TickObj.activeSelf && ex.NazarDriverExtraWindow.TickObj.activeSelf);
    }

    [Fact]
    public void ExtraRewardAd()
    {
        using Game g = LoggedIn();
        const string click = "call NazarDriverReward/ExtraRewardWindow.OnClick";
        // With no ad ready, the first click only reports that no video is available.
        g.Run("call ExtraRewards.ShowPage", click);
        Assert.Equal(DT.NoVideoAdAvailbe, Dialog());
        g.Run(Ok, "frames 2", click, "call SubDialogSystem.OnCancelClick", "frames 5", click);
        // The offer dialog comes up, but cancelling it or opening it does not count a watch.
        Assert.True(Dialog() == DT.WantSeeVidoeAdAndGetCoin && StatisticsData.Instance.GetValue(SD.WatchAdVideo) == 0);
        g.Run(Ok, "frames 2");
        // Confirming plays the ad, counts one watch and reports success, so 199 are left.
        Assert.True(Dialog() == DT.SuccesfullWatchingAdsForCoin && StatisticsData.Instance.GetValue(SD.WatchAdVideo) == 1);
        Assert.Contains("NazarDriverLeft: 199", g.Run("show"));
        // A click right after the reward opens no dialog.
        g.Run(Ok, "frames 5", click);
        Assert.Null(Dialog());
    }

    [Fact]
    public void Newspaper()
    {
        using Game g = new Game();
        NewspaperDescription n = MainManager.Instance.MyNewsPaperFeed;
        // On Linux the Windows path is a file name in the working folder.
        string cwd = Directory.GetCurrentDirectory();
        // The file is written and read relative to the data folder, and the old working folder is
        // restored even if loading throws.
        Directory.SetCurrentDirectory(g.DataDir);
        try
        {
            // Lines between "-" and "+" are one item with its lines joined by "|"; the other lines
            // are items of their own.
            File.WriteAllLines(@"C:\taxido\newspaper.txt", new[] { "one two three", "-", "a b", "c d", "+", "four" });
            // Load is private, so it is run through reflection to read the file written above.
            typeof(NewspaperDescription).GetMethod("Load", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(n, null);
        }
        finally { Directory.SetCurrentDirectory(cwd); }
        Assert.Equal(new[] { "one two three", "a b|c d", "four" }, n.descs);
        // Three items are combined; each output line is reversed back and the text is split on " -
        // " into the chosen items.
        n.combineItems = 3;
        string[] lines = n.GetDescription().Split('\n');
        string[] parts = string.Join(" ", lines.Select(l => new string(l.Reverse().ToArray()))).Split(" - ");
        Assert.Equal(new[] { "four", "one two three" }, parts.Where(p => p.Length != 3).OrderBy(p => p));
        // The "|" item contributes one of its two parts, the only chosen item three characters
        // long.
        Assert.Contains(parts.Single(p => p.Length == 3), new[] { "a b", "c d" });
    }

    [Fact]
    public void NumberScriptButtons()
    {
        using Game g = new Game();
        NumberScript n = null;
        // Builds a NumberScript object with its child controls filled in, keeping a reference in
        // n.
        Engine.Build(() => SceneKit.Fill((n = SceneKit.Add<NumberScript>("Number")).gameObject));
        n.AddValue = 5;
        var got = new System.Collections.Generic.List<int>();
        // OnAddValue reports +AddValue for up and -AddValue for down.
        n.OnAddValue += got.Add;
        g.Run("call NumberScript.OnUpButtonClick", "call NumberScript.OnDownButtonClick");
        Assert.Equal(new[] { 5, -5 }, got);
        foreach (var (mode, up, down) in new[] { ("Active", true, true), ("DownDeactive", true, false), ("UpDeactive", false, true), ("BothDeactive", false, false) })
        {
            // The text is cleared first, so "7" can only come from DeactiveMode.
            n.NumberText.text = "";
            g.Run("call NumberScript.DeactiveMode 7 " + mode);
            Assert.True(n.UpButton.interactable == up && n.DownButton.interactable == down && n.NumberText.text == "7");
        }
    }
}
