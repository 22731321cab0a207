/*
 * Drives whole matches through the Game harness, which runs text commands (method calls, frame
 * steps, touches, drags and keys) and exposes the logged errors. Each test starts either from a
 * new player's login and the menu's map page, or from a direct load of the Map scene. It then
 * checks the car, the HUD, the coins, the fines and the quest or league progress through the
 * game's singletons. The static helpers read those singletons on every access, so they always see
 * the current instances. Match chains the menu calls in a fixed order with frame steps between
 * them. To moves the car along the road and steps one frame so the game reacts to the new
 * position.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The match start, driving, upgrades in play, pause, fines and near misses.
public class MapDrivingTests
{
    static CarControler Car => CarControler.Instance;
    static CoreManager Core => CoreManager.Instance;
    static LineManager Lanes => Core.MyEnvironmentManager.MyLineManager;
    static int Coin => MainManager.Instance.Coin;

    // A new player's first match, started from the menu's map page; the tutorial is closed unless kept.
    static Game Match(bool keepTutorial = false)
    {
        Game g = new Game();
        // Order matters: log in, open the map page, pick map 0, then confirm from the notice; the
        // 30 and 60 frame steps separate these calls.
        g.Run("call UserManager.Login Kaveh", "call MenuScene.ChangePanel SelectMap", "frames 30", "call MapSelectPage.OnMapClick 0", "frames 60", "call NotifPage.OnMapSelectClick");
        g.OnMap();
        if (!keepTutorial)
            g.Run("call TutorialClass.Close");
        return g;
    }

    static void To(Game g, float z)
    {
        // Keeps the car's x, puts it on y = 0 at the given road distance z, then steps one frame
        // so sections and triggers see it there before the test goes on.
        Car.CarTransform.position = new Vector3(Car.CarTransform.position.x, 0, z);
        g.Frames(1);
    }

    [Fact]
    public void MatchStartsFromTheMenuWithTheTutorialOnTheFirstPlayOnly()
    {
        using Game g = Match(true);
        // A fresh player gets the normal Taxi clone in the current lane at z = -30, with this
        // counted as play 1 and the tutorial shown.
        Assert.Equal("Taxi(Clone)", Car.name);
        Vector3 p = Car.CarTransform.position;
        Assert.Equal((Lanes.MyLine[Lanes.CurrentLine].X, 0f, -30f), (p.x, p.y, p.z));
        Assert.Equal(1f, StatisticsData.Instance.GetValue(StatisticsData.SDType.PlayCount));
        Assert.True(Core.MyTutorialClass.MyGameObject.activeSelf);
        Assert.Same(Core.MainTexture, Core.MainMaterial.mainTexture);
        Assert.Equal(GamePlayHUDState.Start, Core.MyGamePlayHUD.CurrentGamePlayHUDState);
        Assert.Contains("StartButtons: Gas", g.Run("show"));
        // The quests' match was started: its end counts a play.
        g.Run("call CoreManager.CheckEasterEggGiftAvailbe");
        Assert.Equal(1, QuestManager.Instance.Quests.First(q => q.Type == QuestManager.QuestType.Play).Progress);
        // Playing again raises the play count to 2, and the tutorial stays hidden on this second
        // play.
        g.Run("call SystemHUD.PlayAgain");
        g.OnMap();
        Assert.Equal(2f, StatisticsData.Instance.GetValue(StatisticsData.SDType.PlayCount));
        Assert.False(Core.MyTutorialClass.MyGameObject.activeSelf);
        Assert.Empty(g.Errors);
    }

    [Theory]
    [InlineData(HealthState.Normal, "Taxi(Clone)")]
    [InlineData(HealthState.HalfRuined, "TaxiDented(Clone)")]
    [InlineData(HealthState.Ruined, "TaxiWrecked(Clone)")]
    public void TheCarComesFromThePrefabForItsHealth(HealthState health, string car)
    {
        using Game g = new Game();
        // Health is set before the Map load so that the load picks the prefab matching it; no menu
        // steps are run.
        MainManager.Instance.CurrentMacth.Car.CarHealthState = health;
        g.Run("call SceneLoader.Load Map");
        g.OnMap();
        Assert.Equal(car, Car.name);
    }

    [Fact]
    public void GasDrivesBrakeStopsAndLanesChangeWithinTheRoad()
    {
        using Game g = Match(true);
        // After 30 frames of gas the engine is still starting and the radio is silent; 330 frames
        // later the speed is 20, which the board shows as 80.0.
        g.Run("call GamePlayHUD.GasDown", "frames 30");
        Assert.Equal(CarState.Starting, Car.CurrentCarState);
        Assert.Equal(CarAudioState.StartEngine, CarAudio.Instance.CurrentAudioState);
        Assert.False(Core.MyRadioPlayer.MyAudioSource.isPlaying);
        g.Run("frames 330");
        Assert.Equal((CarState.SpeedUp, 20f, "80.0"), (Car.CurrentCarState, Car.Speed, Core.SpeedBoard.text));
        Assert.Equal(GamePlayHUDState.Normal, Core.MyGamePlayHUD.CurrentGamePlayHUDState);
        Assert.Equal(CarAudioState.Acc, CarAudio.Instance.CurrentAudioState);
        Assert.True(Core.MyRadioPlayer.MyAudioSource.isPlaying);
        // Without gas the car slows only a little, to between 17 and 19 after 60 frames; 120
        // frames of brake then bring it to 0.
        g.Run("call GamePlayHUD.GasUp", "frames 60");
        Assert.InRange(Car.Speed, 17f, 19f);
        g.Run("call GamePlayHUD.BrakeDown", "frames 120");
        Assert.Equal((CarState.Braking, 0f, "0.0"), (Car.CurrentCarState, Car.Speed, Core.SpeedBoard.text));
        // Swipes wait for the tutorial to close; lanes stay within the road.
        g.Run("touch 600 300", "drag 800 300", "lift");
        // This swipe came before the tutorial closed, so the lane is still 1.
        Assert.Equal(1, Lanes.CurrentLine);
        // A right swipe and two clicks move the lane 1 to 2 to 3, and then it stays at 3, so 3 is
        // the last lane.
        g.Run("call TutorialClass.Close", "touch 600 300", "drag 800 300", "lift", "call CarControler.OnChangeLineClick 1", "call CarControler.OnChangeLineClick 1");
        Assert.Equal(3, Lanes.CurrentLine);
        // A left swipe brings the car back to lane 2, whose centre it reaches within 60 frames at
        // x = 1.5.
        g.Run("touch 800 300", "drag 500 300", "lift", "frames 60");
        Assert.Equal((2, 1.5f), (Lanes.CurrentLine, Car.CarTransform.position.x));
        // Each key is pressed and then shown before the next one, so every card must appear in the
        // listing right after its own key.
        foreach ((string key, string card) in new[] { ("Space", "AmbulanceCard"), ("Z", "BeggarCard"), ("X", "JumpCard"), ("C", "PoliceCard") })
            Assert.Contains(card + ":", g.Run("key " + key, "show"));
        Assert.Empty(g.Errors);
    }

    [Fact]
    public void UpgradesAreOfferedInPlayAndWorkOnceBought()
    {
        using Game g = Match();
        PurchaseQuestionGamePlayUi pq = Core.MyPQUI;
        // After 200 frames of gas the unbought handbrake pauses play (time scale 0) and offers
        // item 0, Handbrake, for 800.
        g.Run("call GamePlayHUD.GasDown", "frames 200", "call GamePlayHUD.HandBrakeDown", "call GamePlayHUD.HandBrakeUp", "frames 1");
        Assert.Equal((GameState.PurchaseQuestion, 0f, 0), (Core.CurrentGameState, Time.timeScale, PurchaseQuestionGamePlayUi.WantId));
        Assert.Contains("Question: Handbrake | 800", g.Run("show"));
        // Buying takes 800 of the starting 1000 coins, leaving 200, and play resumes at time scale
        // 1.
        g.Run("call PurchaseQuestionGamePlayUi.Buy");
        Assert.Equal((true, GameState.Play, 1f, 200), (DataBase.Instance.HandBrake.Purchased, Core.CurrentGameState, Time.timeScale, Coin));
        // Once bought, the handbrake stops the car within 30 frames and shows the tire trail.
        g.Run("call GamePlayHUD.HandBrakeDown", "frames 30");
        Assert.Equal((CarState.Braking, 0f, true), (Car.CurrentCarState, Car.Speed, Core.MyTireTrail.Trail.activeSelf));
        // Get-out is offered as item 1; with only 200 coins the purchase fails, the
        // not-enough-coin panel shows, and play resumes with the coins unchanged.
        g.Run("call GamePlayHUD.HandBrakeUp", "call GamePlayHUD.GasUp", "call GamePlayHUD.GetOutUp");
        Assert.Equal((GameState.PurchaseQuestion, 1), (Core.CurrentGameState, PurchaseQuestionGamePlayUi.WantId));
        g.Run("call PurchaseQuestionGamePlayUi.Buy");
        Assert.Equal((false, true, GameState.Play, 200), (DataBase.Instance.GetOutDriver.Purchased, pq.NotEnoughCoin.activeSelf, Core.CurrentGameState, Coin));
        // The passenger mirror offers item 2, and cancelling leaves it unbought, hides the panel
        // and restores time.
        g.Run("call Mirror.OnClickPassenger");
        Assert.Equal((GameState.PurchaseQuestion, 2, 0f), (Core.CurrentGameState, PurchaseQuestionGamePlayUi.WantId, Time.timeScale));
        g.Run("call PurchaseQuestionGamePlayUi.Cancel");
        Assert.Equal((false, false, GameState.Play, 1f), (DataBase.Instance.PlusPassenger.Purchased, pq.MyGameObejct.activeSelf, Core.CurrentGameState, Time.timeScale));
    }

    [Theory]
    [InlineData(60f, false, true)]
    [InlineData(10f, false, false)]
    [InlineData(660f, false, false)]
    [InlineData(60f, true, false)]
    public void TheDriverGetsOutOnlyInASectionOffTheJumpAndAwayFromPolice(float z, bool police, bool allowed)
    {
        using Game g = Match();
        // The upgrade is set as bought directly, so no purchase question interrupts the get-out.
        DataBase.Instance.GetOutDriver.Purchased = true;
        To(g, z);
        if (police)
            g.Run("call CoreManager.PlayerEmalGhanoon");
        // Only z = 60 with no police lets the driver out; z = 10, z = 660 and a police event at 60
        // all refuse, leaving the car waiting, the main camera on and a notification shown.
        g.Run("call GamePlayHUD.GetOutUp", "frames 2");
        Assert.Equal(allowed ? (CarState.DriverOut, GamePlayHUDState.DriverOut) : (CarState.Waitning, GamePlayHUDState.Start), (Car.CurrentCarState, Core.MyGamePlayHUD.CurrentGamePlayHUDState));
        Assert.Equal((allowed, !allowed), (Core.DriverCamera.activeSelf, Core.MyCameraSystem.GameMainCamera.enabled));
        Assert.Equal(!allowed, Core.MyNotfication.MyText.gameObject.activeInHierarchy);
        // Getting back in always re-enables the main camera; a driver who was let out returns the
        // car to Idle.
        g.Run("call GamePlayHUD.GetInUp", "frames 1");
        Assert.Equal((allowed ? CarState.Idle : CarState.Waitning, true), (Car.CurrentCarState, Core.MyCameraSystem.GameMainCamera.enabled));
    }

    [Fact]
    public void PauseStopsTimeAndResumeUndoesIt()
    {
        using Game g = Match();
        // A pause after 30 frames of gas holds the car in Starting through the next 120 frames,
        // mutes its audio and shows the settings, coin and pause panels.
        g.Run("call GamePlayHUD.GasDown", "frames 30", "call SystemHUD.Pause", "frames 120");
        Assert.Equal((0f, CarState.Starting, true), (Time.timeScale, Car.CurrentCarState, CarAudio.Instance.MyAudioSource.mute));
        Assert.Equal((true, true, true), (SettingsInformation.Instance.Panel.activeSelf, CoinSystem.Instance.CoinBoard.activeSelf, Core.MySystemHUD.PausePanel.activeSelf));
        // Resume restores time scale 1 and the sound, and the car goes on to SpeedUp; the pause
        // button is shown again and the panels are hidden.
        g.Run("call SystemHUD.Resume", "frames 40");
        Assert.Equal((1f, CarState.SpeedUp, false), (Time.timeScale, Car.CurrentCarState, CarAudio.Instance.MyAudioSource.mute));
        Assert.Equal((false, false, true), (SettingsInformation.Instance.Panel.activeSelf, CoinSystem.Instance.CoinBoard.activeSelf, Core.MySystemHUD.PauseButton.activeSelf));
    }

    [Fact]
    public void SpeedingHonkingAndStoppingAreFinedOncePerSectionAndShownInTurn()
    {
        using Game g = Match();
        MulctManager m = MulctManager.Instance;
        // 360 frames of gas reach full speed with no fine yet, so the coins are still 1000.
        g.Run("call GamePlayHUD.GasDown", "frames 360");
        Assert.Equal(1000, Coin);
        // At z = 60, a no-overspeed section, speeding costs 200: 1000 becomes 800.
        To(g, 60);
        g.Run("frames 60");
        Assert.Equal((SectionType.NoOverSpeed, 800), (Core.CurrentSectionType, Coin));
        Assert.Contains("SpeedLimitBoard:", g.Run("show"));
        Assert.Equal(("Speeding", "coins 200"), (m.AbuseNameText.text, m.AbusePriceText.text));
        To(g, 210);
        // At z = 210, two honks cost 100 only once (800 becomes 700), while the display still
        // shows the earlier speeding fine.
        g.Run("call GamePlayHUD.HornDown", "call GamePlayHUD.HornUp", "call GamePlayHUD.HornDown", "call GamePlayHUD.HornUp");
        Assert.Equal((700, "Speeding"), (Coin, m.AbuseNameText.text));
        Assert.Contains("NoHornBoard:", g.Run("show"));
        // Shown for 3 s, the next one 2 s after.
        g.Run("frames 170");
        // After 170 frames the speeding fine is hidden; 80 frames more bring up the queued honking
        // fine.
        Assert.False(m.AbuseNameText.gameObject.activeInHierarchy);
        g.Run("frames 80");
        Assert.Equal(("Honking in a quiet street", true), (m.AbuseNameText.text, m.AbuseNameText.gameObject.activeInHierarchy));
        To(g, 360);
        // At z = 360, a no-stop section, releasing gas and braking for 180 frames costs 150: 700
        // becomes 550.
        g.Run("call GamePlayHUD.GasUp", "call GamePlayHUD.BrakeDown", "frames 180");
        Assert.Equal((SectionType.NoStop, 550), (Core.CurrentSectionType, Coin));
        Assert.Empty(g.Errors);
    }

    [Fact]
    public void NoFineOutsideItsSectionNorInTheNoBrakeMinigame()
    {
        using Game g = Match();
        // A honk at the start of the road, outside a no-horn section, is free; at z = 210 it is
        // also free while the no-brake minigame flag is set.
        g.Run("call GamePlayHUD.HornDown");
        To(g, 210);
        MainManager.Instance.MiniGameNoneBrake = true;
        g.Run("call GamePlayHUD.HornDown");
        Assert.Equal(1000, Coin);
        MainManager.Instance.MiniGameNoneBrake = false;
        // With the flag cleared the same honk costs 100 (1000 becomes 900), this player's first
        // loss.
        g.Run("call GamePlayHUD.HornDown");
        // A new player's first loss shows the coin display.
        Assert.Equal((900, true), (Coin, CoinSystem.Instance.GamePlayCoin.activeSelf));
    }

    [Fact]
    public void ANearMissPaysCountsAndBringsNoFine()
    {
        using Game g = Match();
        EOMaker eo = Core.MyEOMaker;
        List<Abuse> raised = new List<Abuse>();
        // Every abuse event and league goal is collected, so the asserts can check that only the
        // near miss was reported.
        Core.OnPlayerAbusedPoliceEvent += raised.Add;
        List<LeagueRewards.LeagueType> goals = new List<LeagueRewards.LeagueType>();
        LeagueRewards.Instance.OnAddValue += (t, n) => goals.Add(t);
        g.Run("call GamePlayHUD.GasDown", "frames 120");
        // An obstacle car is placed in the next lane, 3 units ahead of the car, so the moving car
        // passes it closely within the next 30 frames.
        eo.EnvironmentObjects.OfType<ObstacleCar>().First().Activate(Lanes.CurrentLine + 1, Car.CarTransform.position.z + 3, Lanes);
        g.Run("frames 30");
        // The near miss pays 50 match coins (1000 becomes 1050), shows the left effect, and counts
        // once toward the quest and both near-miss league goals.
        Assert.Equal((50, 1050, true), (Core.MatchCoin, Coin, Core.MyMoooi.MyEffectLeft.activeSelf));
        Assert.Equal(new[] { Abuse.Mooii }, raised);
        Assert.Equal(1, QuestManager.Instance.Quests.First(q => q.Type == QuestManager.QuestType.NearMiss).Progress);
        Assert.Equal(new[] { LeagueRewards.LeagueType.MooiiAll, LeagueRewards.LeagueType.MooiiMatch }, goals);
        // The fine animation never starts, so the Mooii abuse carries no fine.
        Assert.False(MulctManager.Instance.UIAnimator.GetBool("Show"));
    }
}
