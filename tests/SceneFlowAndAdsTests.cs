/*
 * Drives the game through a Game harness, sending console commands such as "call" and "frames" and
 * then asserting on the singletons' state. The tests cover SceneLoader's fade, tip and music
 * handling, MainManager's coins, quality, tutorial and rate-prompt values, and the interstitial
 * and Tapligh ad helpers. Each test builds its own Game in a using block, so values set on the
 * static instances last only within that test. g.Restart is used where a value must survive a save
 * and reload. The shortcut properties at the top read the singletons afresh on every access, so
 * they stay valid after a restart.
 */
using System;
using System.Reflection;
using GameServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using U = TaplighHelper.AdUnits;

// Scene flow, saved player values, ads.
public class SceneFlowAndAdsTests
{
    /// <summary>
    /// Expression-bodied properties, so each assertion reads the current instance rather than one
    /// captured before a Restart.
    /// </summary>
    static SceneLoader SL => SceneLoader.Instance;
    static MainManager MM => MainManager.Instance;
    static string Active => SceneManager.GetActiveScene().name;
    static bool Board => CoinSystem.Instance.CoinBoard.activeSelf;
    static MenuMusic.State Music => MM.MyMenuMusic.CurrentState;
    /// <summary>
    /// Count of watched ad videos as recorded in StatisticsData; it shows whether a between-scenes
    /// ad really played.
    /// </summary>
    static float Watched => StatisticsData.Instance.GetValue(StatisticsData.SDType.WatchAdVideo);


    [Fact]
    public void LoadFadesToEachSceneSettingBoardMusicAndTip()
    {
        using Game g = new Game();
        // Load starts the fade at once: before any frame passes, LastScene is still Menu, the coin
        // board is hidden, and the black page and touch blocker cover the screen.
        g.Run("call SceneLoader.Load Store");
        Assert.Equal(Scenes.Menu, SL.LastScene);
        Assert.False(Board);
        Assert.True(SL.BlackPageGameobject.activeSelf && SL.ScreenTouchBlock.activeSelf);
        // Ninety frames let the fade out, the scene switch and the fade in finish; afterwards the
        // overlay and the blocker are off again.
        g.Run("frames 90");
        Assert.Equal("Store", Active);
        Assert.Equal(Scenes.Store, SL.AvailbeScene);
        Assert.True(Board);
        Assert.Equal(MenuMusic.State.Playing, Music);
        Assert.False(SL.BlackPageGameobject.activeSelf || SL.ScreenTouchBlock.activeSelf);
        // The first Map load waits for the tip's show time.
        g.Run("call SceneLoader.Load Map", "frames 60");
        // After 60 frames the tip is still up and Store is still active; the switch to Map comes
        // only within the further 120 frames.
        Assert.Equal("Store", Active);
        Assert.True(SL.MyTips.MyGameObject.activeSelf);
        g.Run("frames 120");
        Assert.Equal("Map", Active);
        Assert.False(SL.MyTips.MyGameObject.activeSelf);
        Assert.False(Board);
        Assert.Equal(MenuMusic.State.Stop, Music);
        // The first of these loads comes while the Map's fade-out is still running, and stops its radio.
        RadioPlayer radio = CoreManager.Instance.MyRadioPlayer;
        radio.StartRadio();
        // Each tuple pairs the argument passed to Load with the scene name Unity reports, which
        // differs for the minigames (Minigame_Park becomes MiniGamePark).
        foreach (var (s, name) in new[] { ("Menu", "Menu"), ("Minigame_Park", "MiniGamePark"), ("Menu", "Menu"), ("Minigame_LayiBazi", "TopDown") })
        {
            g.Run("call SceneLoader.Load " + s);
            // The && uses Unity's object truthiness, so a destroyed radio also passes this check.
            Assert.False(radio && radio.MyAudioSource.isPlaying);
            g.Run("frames 120");
            Assert.Equal(name, Active);
            // Among these targets the coin board shows only in Menu, and only Menu plays the menu
            // music.
            Assert.Equal(s == "Menu", Board);
            Assert.Equal(s == "Menu" ? MenuMusic.State.Playing : MenuMusic.State.Stop, Music);
        }
        // g.Errors collects the errors logged during the run, and the whole flow must leave it
        // empty.
        Assert.Empty(g.Errors);
    }

    [Theory]
    [InlineData(20, false)]
    [InlineData(31, true)]
    public void LaterMapLoadWaitsForTipOnlyAfter30s(float sinceTip, bool tip)
    {
        using Game g = new Game();
        // Moves the last tip time back by sinceTip seconds. At 20 s the tip stays hidden and Map
        // is active within 60 frames. At 31 s the 30 s mark has passed, so the tip shows and Menu
        // is still active.
        SL.LastShowTipTime = Time.time - sinceTip;
        g.Run("call SceneLoader.Load Map", "frames 60");
        Assert.Equal(tip, SL.MyTips.MyGameObject.activeSelf);
        Assert.Equal(tip ? "Menu" : "Map", Active);
    }

    [Fact]
    public void BetweenScenesAdAfterDelayElseGlimGamesWhenAdsCleared()
    {
        using Game g = new Game();
        // The first 60 frames let the BetweenScenes unit load before any scene change.
        g.Run("frames 60");
        Assert.True(TaplighHelper.Instance.IsAvailble(U.BetweenScenes));
        // The default AdShowDelay has not yet passed, so this load shows no ad and the watch count
        // stays 0.
        g.Run("call SceneLoader.Load Store", "frames 60");
        Assert.Equal(0, Watched);
        // With the delay at zero, the next load uses up the loaded BetweenScenes ad. Availability
        // therefore drops straight after Load and returns once the ad has played and another has
        // loaded.
        NecessaryInfo.Instance.AdShowDelay = 0;
        g.Run("call SceneLoader.Load Menu");
        Assert.False(TaplighHelper.Instance.IsAvailble(U.BetweenScenes));
        g.Run("frames 60");
        Assert.Equal(1, Watched);
        Assert.True(TaplighHelper.Instance.IsAvailble(U.BetweenScenes));
        Assert.True(GlimGames.GlimGamesProduct.IsLoaded);
        // After the Collect call with -2 0, Load leaves the BetweenScenes ad unused and clears the
        // other product's IsLoaded flag instead, so the watch count stays at 1.
        NecessaryInfo.Instance.AdShowDelayGlimGames = 0;
        g.Run("call SoldatroGames.FetchGifts.Collect -2 0", "call SceneLoader.Load Store");
        Assert.True(TaplighHelper.Instance.IsAvailble(U.BetweenScenes));
        Assert.False(GlimGames.GlimGamesProduct.IsLoaded);
        g.Run("frames 60");
        Assert.Equal(1, Watched);
        Assert.Equal("Store", Active);
    }

    [Fact]
    public void CoinsClampTellListenersQuestsAndShowOnMapOnlyWhenGoingDown()
    {
        using Game g = new Game();
        // A fresh start begins with 1000 coins.
        Assert.Equal(1000, (int)MM.Coin);
        int heard = -1;
        MM.ChangeCoin += c => heard = c;
        MM.Coin = 50;
        // 50 - 80 would be -30; the setter clamps it to 0, and the ChangeCoin listener hears 0
        // rather than the negative value.
        MM.Coin = MM.Coin - 80;
        Assert.Equal(0, heard);
        Assert.Equal(0, (int)MM.Coin);
        // Outside Map the gameplay coin display stays hidden, even when coins go down.
        Assert.False(CoinSystem.Instance.GamePlayCoin.activeSelf);
        // EarnCoin adds to the balance (0 + 500 = 500) and also completes the EarnMoney quest with
        // this single call.
        MM.EarnCoin(500);
        Assert.Equal(500, (int)MM.Coin);
        Assert.True(QuestManager.Instance.Quests.Find(q => q.Type == QuestManager.QuestType.EarnMoney).Completed);
        // 240 frames cover the Map load, including any tip wait.
        g.Run("call SceneLoader.Load Map", "frames 240");
        // On Map, a rise of 10 leaves the gameplay coin display hidden, while the fall of 10 below
        // shows it.
        MM.Coin = MM.Coin + 10;
        Assert.False(CoinSystem.Instance.GamePlayCoin.activeSelf);
        MM.Coin = MM.Coin - 10;
        Assert.True(CoinSystem.Instance.GamePlayCoin.activeSelf);
    }

    [Fact]
    public void SavedSettingsApplyAndOutliveARestart()
    {
        using Game g = new Game();
        // ChangeQualitySetting maps a menu state to a quality level: state 0 gives 6, state 2
        // gives 5 and state 1 gives 2.
        foreach (var (state, level) in new[] { (0, 6), (2, 5), (1, 2) })
        {
            MM.ChangeQualitySetting(state);
            Assert.Equal(level, QualitySettings.GetQualityLevel());
        }
        // State 0 is set last, so it is the saved value the restart must restore.
        MM.ChangeQualitySetting(0);
        // Camera offsets are set per car type: PersonalOldBenz has none, and TaxiSamand is raised
        // 1.2 and moved 0.3 along z.
        Assert.Equal(Vector3.zero, MM.GetMinigameCameraOffset(CarType.PersonalOldBenz));
        Assert.Equal(new Vector3(0, 1.2f, 0.3f), MM.GetMinigameCameraOffset(CarType.TaxiSamand));
        // The first MeasureTime sets the point from which the later call measures the 60 frames.
        // That adds one second, so TotalTimePlayed goes from 1800 to the 1801 saved under "TP".
        MM.MeasureTime();
        // Rate suggestion needs at least 1800 s played: 1799 is too little and 1800 is enough.
        // Setting LastSuggestTime to 1 turns it off again at the same play time.
        MM.TotalTimePlayed = 1799;
        Assert.False(MM.IsTimeToSuggestRate());
        MM.TotalTimePlayed = 1800;
        Assert.True(MM.IsTimeToSuggestRate());
        MM.LastSuggestTime = 1;
        Assert.False(MM.IsTimeToSuggestRate());
        g.Run("frames 60");
        MM.MeasureTime();
        // These values are changed just before Restart to check what survives. Coins and quality
        // come back from saved values, and TutorialShowed reads true again.
        MM.Coin = 70;
        MM.TutorialShowed = false;
        // Quality is set directly, bypassing ChangeQualitySetting, so the restart must bring back
        // the saved 6.
        QualitySettings.SetQualityLevel(0);
        g.Restart();
        Assert.Equal(6, QualitySettings.GetQualityLevel());
        Assert.Equal(70, (int)MM.Coin);
        Assert.True(MM.TutorialShowed);
        Assert.Equal(1801f, PlayerPrefs.GetFloat("TP", 0), 3);
        Assert.Equal(1, MM.LastSuggestTime);
    }

    [Fact]
    public void TutorialOnlyOnPlayCountOneAboveVersion124()
    {
        using Game g = new Game();
        // A fresh start has PlayCount 0 and cannot play the tutorial. It can at PlayCount 1, and
        // at 2 it cannot under the default version.
        StatisticsData st = StatisticsData.Instance;
        try
        {
            Assert.False(MM.CanPlayTutorial());
            st.AddSdValue(StatisticsData.SDType.PlayCount, 1);
            Assert.True(MM.CanPlayTutorial());
            st.AddSdValue(StatisticsData.SDType.PlayCount, 1);
            Assert.False(MM.CanPlayTutorial());
            // With the version set to 124, the same PlayCount of 2 allows it. Setting
            // TutorialShowed to false then blocks it.
            Application.version = "124";
            Assert.True(MM.CanPlayTutorial());
            MM.TutorialShowed = false;
            Assert.False(MM.CanPlayTutorial());
        }
        finally
        {
            // Application.version is static, so the finally puts back 130 whatever the asserts do.
            Application.version = "130";
        }
    }

    [Fact]
    public void ShownAdsAreReportedPerNetworkFailedAndCancelledAreNot()
    {
        using Game g = new Game();
        // Ten frames let the ad networks load before the first show.
        g.Run("frames 10");
        string got = null;
        // The callback receives the result and the network name; while Dgad is enabled it serves
        // first.
        InterestialAdManager.Instance.ShowAd((r, n) => got = r + " " + n);
        g.Run("frames 2");
        Assert.Equal("Showed dgad", got);
        // The Dgad listener still calls back after the show; the last call leaves CancelledByUser
        // in got.
        DgAdHelper.Instance.Failed();
        DgAdHelper.Instance.CancelledByUser();
        Assert.Equal("CancelledByUser dgad", got);
        // With Dgad disabled by hand, the manager falls through to Tapsell.
        DgAdHelper.Instance.ManualEnabled = false;
        InterestialAdManager.Instance.ShowAd((r, n) => got = r + " " + n);
        g.Run("frames 2");
        Assert.Equal("Showed tapsell", got);
        // Server counts one view each for networks 0 and 1 and none for 2; the failed and
        // cancelled calls added no view.
        Assert.Equal(new[] { 1, 1, 0 }, new[] { Server.AdViews(0), Server.AdViews(1), Server.AdViews(2) });
    }

    [Fact]
    public void NetworksNeedBothSwitchesMapResultsAndDropExpiredAds()
    {
        using Game g = new Game();
        g.Run("frames 10");
        InterestialAdManager ads = InterestialAdManager.Instance;
        TapsellHelper ts = ads.Systems[1] as TapsellHelper;
        string got = null;
        Action<AdShowResult, string> keep = (r, n) => got = r + " " + n;
        Assert.True(ads.IsAdAvailable);
        // Clearing Dgad's systemEnabled and Tapsell's ManualEnabled leaves no available network,
        // so the manager reports Failed with the network name none.
        DgAdHelper.Instance.systemEnabled = false;
        ts.ManualEnabled = false;
        Assert.False(ads.IsAdAvailable);
        ads.ShowAd(keep);
        Assert.Equal("Failed none", got);
        // A Dgad video that is not ready fails through the listener.
        DgAdHelper.Instance.ShowAd(keep);
        DgAdHelper.Instance.ShowAd(keep);
        Assert.Equal("Failed dgad", got);
        // _Finished is private, so reflection feeds it finish results directly.
        MethodInfo finished = typeof(TapsellHelper).GetMethod("_Finished", BindingFlags.NonPublic | BindingFlags.Instance);
        ts.ShowAd(keep);
        // completed with rewarded maps to Installed, completed alone to Showed, and neither to
        // CancelledByUser.
        foreach (var (completed, rewarded, result) in new[] { (true, true, "Installed"), (true, false, "Showed"), (false, false, "CancelledByUser") })
        {
            finished.Invoke(ts, new object[] { new TapsellAdFinishedResult { completed = completed, rewarded = rewarded } });
            Assert.Equal(result + " tapsell", got);
        }
        // After two frames a new Tapsell ad is ready. Expiring its adID, read from the private
        // field, makes it unavailable, and showing it then ends as CancelledByUser.
        g.Run("frames 2");
        Assert.True(ts.IsAdAvailable);
        Tapsell.Expire((string)typeof(TapsellHelper).GetField("adID", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ts));
        Assert.False(ts.IsAdAvailable);
        ts.ShowAd(keep);
        g.Run("frames 2");
        Assert.Equal("CancelledByUser tapsell", got);
    }

    [Fact]
    public void TaplighUnitsAnswerLoadsAndMapShowResults()
    {
        using Game g = new Game();
        g.Run("frames 2");
        TaplighHelper t = TaplighHelper.Instance;
        string log = "";
        // Two loads are queued. After two frames only FreeCoin's callback has run, with True, yet
        // both units report available.
        t.LoadAd(U.RepairCar, r => log += "repair" + r);
        t.LoadAd(U.FreeCoin, r => log += "free" + r);
        g.Run("frames 2");
        Assert.Equal("freeTrue", log);
        Assert.True(t.IsAvailble(U.RepairCar) && t.IsAvailble(U.FreeCoin));
        // ShowAd takes the unit at once, so it is unavailable while showing; the done action fires
        // after two frames.
        t.ShowAd(U.FreeCoin, () => log = "done", () => log = "failed");
        Assert.False(t.IsAvailble(U.FreeCoin));
        g.Run("frames 2");
        Assert.Equal("done", log);
        // A second show with no ad loaded calls the failure action.
        t.ShowAd(U.FreeCoin, () => log = "done", () => log = "failed");
        g.Run("frames 2");
        Assert.Equal("failed", log);
        // Every AdResult is fed to the listener, which still holds the last ShowAd's actions:
        // values from AD_CLICKED up count as done and the lower ones as failed.
        foreach (AdResult r in Enum.GetValues<AdResult>())
        {
            log = "";
            TaplighInterface.Instance.OnAdListener(r, "");
            Assert.Equal(r >= AdResult.AD_CLICKED ? "done" : "failed", log);
        }
        t.LoadAd(U.RepairCar, r => log = "repair" + r);
        // A NO_AD_READY load error for the repair unit's id calls its load callback with False and
        // marks the unit unavailable.
        TaplighInterface.Instance.OnLoadErrorListener("TAPLIGH_UNIT_ID_REPAIR_CAR", LoadErrorStatus.NO_AD_READY);
        Assert.Equal("repairFalse", log);
        Assert.False(t.IsAvailble(U.RepairCar));
        // An ad shown as soon as it is ready is used up.
        t.LoadAd(U.TryAgain, r => t.ShowAd(U.TryAgain, null, null));
        g.Run("frames 2");
        Assert.False(t.IsAvailble(U.TryAgain));
        // Disable overrides availability for every unit.
        t.Disable = true;
        Assert.False(t.IsAvailble(U.RepairCar));
    }

    [Fact]
    public void AdTestPanelsPrintAvailabilityResultsAndFocusLog()
    {
        using Game g = new Game();
        // The AdTest object is in the start scene. Its ShowAd writes the result to Log, and the
        // show command prints its Av text under AdAvailable.
        AdTest at = UnityEngine.Object.FindObjectOfType<AdTest>();
        SceneController sc = at.GetComponent<SceneController>();
        g.Run("frames 10", "call AdTest.ShowAd", "frames 2");
        Assert.Equal("Showed", at.Log.text);
        Assert.Contains("AdAvailable: Ad Availbe =True", g.Run("show"));
        // With both networks disabled by hand, the check and show buttons report False and Failed,
        // each stamped with Time.time to one decimal.
        DgAdHelper.Instance.ManualEnabled = InterestialAdManager.Instance.Systems[1].ManualEnabled = false;
        g.Run("frames 1", "call SceneController.CheckButton_Click");
        Assert.Equal("Ad Availbe =False", at.Av.text);
        Assert.Equal("False at " + Time.time.ToString("0.0"), sc.availableText.text);
        g.Run("call SceneController.ShowButton_Click");
        Assert.Equal("Failed at " + Time.time.ToString("0.0"), sc.resultText.text);
        // The start's end loses the focus: the next start shows that one entry.
        Assert.Equal("", at.fouc);
        // Ending the console ends the run, which records one focus entry that the restarted game
        // then reads back.
        g.Console.End();
        g.Restart();
        g.Run("frames 1");
        at = UnityEngine.Object.FindObjectOfType<AdTest>();
        Assert.Single(at.fouc.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
        Assert.StartsWith("Minimiz - Time :", at.FocousTest.text);
        // Clear empties the focus text shown on screen.
        g.Run("call AdTest.Clear", "frames 1");
        Assert.Equal("", at.FocousTest.text);
    }
}
