/*
 * Tests load the parking and lane-race minigame scenes and the Store through the Game console,
 * play them with touches and frames, and check scores, coins, high scores, sounds and positions.
 * Park and Race load a scene, run 120 frames and hand back its controller; Voice reads the name of
 * the playing clip, High reads a stored best, and Near compares positions within 1e-3. A seed
 * passed to Game makes placement repeatable where a test depends on it. Finger raises a tire's
 * private touch delegates directly, so a test can use a finger id the console does not give.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The parking and lane-race minigames, their high scores and the Store's tire change.
public class MinigameTests
{
    static MiniGamePark Park(Game g, int driver = 0)
    {
        // The driver id is set before loading, so the scene spawns that driver's model; driver 2
        // gives DriverModel2.
        DataBase.Instance.CurrentDriverId = driver;
        g.Run("call SceneLoader.Load Minigame_Park", "frames 120");
        return Object.FindObjectOfType<MiniGamePark>();
    }

    static TopDownGamePlay Race(Game g)
    {
        g.Run("call SceneLoader.Load Minigame_LayiBazi", "frames 120");
        return TopDownGamePlay.Instance;
    }

    static string Voice() => AudioManager.Instance.Player.clip.name;
    static float High(MinigameType t) => MinigamesData.Instance.GetData(t).HighScore;
    static void Near(Vector3 a, Vector3 b) => Assert.True((a - b).magnitude < 1e-3f, a + " is not " + b);

    [Fact]
    public void ParkingWinsThenCrashes()
    {
        // Seed 0: the second round is on the right side.
        using Game g = new Game(0);
        MiniGamePark mg = Park(g, 2);
        ParkMiniGame pg = mg.CarMinigameSystem;
        Assert.False(SceneLoader.Instance.BlackPageGameobject.activeSelf);
        Assert.Equal("DriverModel2(Clone)", mg.MyDriver.name);
        Assert.Empty(AudioManager.Instance.PlayList);
        // The driver model is parked far out of view at (900, 900, 900).
        Near(new Vector3(900, 900, 900), mg.MyDriver.MyTransform.position);
        Assert.True(mg.ScoreBoardObj.activeSelf);
        g.Run("call MiniGamePark.MoveClick");
        // Runs frames one at a time until the car reaches z = 4.
        while (pg.MyTransform.position.z < 4)
            g.Frames(1);
        // Into the gap between the first two parked cars.
        g.Run("call ParkMiniGame.Park", "frames 60");
        Assert.Equal(1, mg.WinCount);
        Assert.StartsWith("Minigame_ParkGood", Voice());
        // After 150 frames the round is over: the car is idle on the right side, at -1.63 × map
        // scale, and the second parked car sits between z = 10 and 12.
        g.Run("frames 150");
        Assert.Equal(ParkState.Idle, pg.CurrentParkState);
        Assert.Equal(-1.63f * pg.MapGameObject.localScale.x, pg.MyTransform.position.x, 2);
        Assert.InRange(pg.Car2Transform.localPosition.z, 10, 12);
        // At the start line the swing hits the first parked car.
        g.Run("call ParkMiniGame.Park", "frames 60");
        Assert.True(pg.GameOverPanel.activeSelf);
        Assert.StartsWith("Minigame_ParkBad", Voice());
        // One win gives a score of 1, which is stored as the new best and marked as a high score.
        Assert.Equal("1", mg.ScoreBoardGameover.text);
        Assert.True(mg.HighScoreObject.activeSelf);
        Assert.Equal(1, High(MinigameType.ParkDobl));
        // Reload pays for the round and restarts it; one win brought 1000 up to 1050.
        g.Run("call MiniGamePark.Reload", "frames 70");
        Assert.Equal(1050, (int)MainManager.Instance.Coin);
        Assert.Equal(ParkState.Idle, pg.CurrentParkState);
        Assert.False(pg.GameOverPanel.activeSelf || mg.BlackScreen.activeSelf);
        // A crash with no win is no new high score.
        g.Run("call ParkMiniGame.EndPark true");
        Assert.False(mg.HighScoreObject.activeSelf);
        Assert.Equal("1", mg.HighScoreText.text);
        // Errors collects logged errors; any error during the run fails the test.
        Assert.Empty(g.Errors);
    }

    [Theory]
    [InlineData("Reload", "MiniGamePark")]
    [InlineData("GoMenu", "Menu")]
    public void ParkingPaysTheRoundedScore(string button, string scene)
    {
        using Game g = new Game();
        MiniGamePark mg = Park(g);
        // 3 wins at a ratio of 1.4 give 4.2, shown as 4; both buttons pay the same, a coin total
        // of 1010 as read through the int cast, which drops any fraction.
        mg.Ratio = 1.4f;
        mg.EveryWinCoin = 2.6f;
        mg.WinCount = 3;
        g.Run("call MiniGamePark.MoveClick", "call ParkMiniGame.EndPark true");
        Assert.Equal("4", mg.ScoreBoardGameover.text);
        g.Run("call MiniGamePark." + button, "frames 100");
        Assert.Equal(1010, (int)MainManager.Instance.Coin);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LaneRaceRunsUntilACrash()
    {
        using Game g = new Game();
        TopDownGamePlay gp = Race(g);
        // The tutorial is up when the race starts.
        Assert.True(gp.tutorial.IsActive);
        // Right of the centre: into the lane of the first traffic car.
        g.Run("touch 900 360", "lift", "frames 60");
        Assert.False(gp.tutorial.IsActive);
        // One tap moves the car 2 units sideways and scores 1.
        Assert.Equal(2, gp.Car.MyTransform.position.x, 1);
        Assert.Equal("1", gp.ScoreBoard.text);
        // Until runs frames until the condition holds.
        g.Until(() => gp.IsGameOver);
        Assert.True(gp.IsGameOver && gp.GameOverPage.activeSelf && gp.crashSound.isPlaying);
        // Coins are a tenth of the score, rounded, and the end page shows both.
        int coins = Mathf.RoundToInt(gp.MainScore * 0.1f);
        Assert.Equal(gp.MainScore.ToString(), gp.sb2.text);
        Assert.Equal(coins.ToString(), gp.cb.text);
        Assert.Equal(gp.MainScore, High(MinigameType.LayiBazi));
        Assert.True(gp.HighscoreUIObject.activeSelf);
        // The car that was hit stops and its animator is turned off.
        Assert.Contains(gp.Cars, c => c.Speed == 0 && !c.MyAnimatro.enabled);
        // Once: a second crash neither saves again nor hides the mark.
        g.Run("call TopDownGamePlay.GameOver");
        Assert.True(gp.HighscoreUIObject.activeSelf);
        g.Run("call TopDownGamePlay.GoMenu", "frames 100");
        // GoMenu pays the coins onto the starting 1000 and returns to the menu scene.
        Assert.Equal(1000 + coins, (int)MainManager.Instance.Coin);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Empty(g.Errors);
    }

    [Fact]
    public void LaneRaceEndsOnAnObstacle()
    {
        using Game g = new Game();
        TopDownGamePlay gp = Race(g);
        // Two steps right: clear of the traffic lane, in the way of the barriers placed on the car's side.
        g.Run("touch 900 360", "lift", "frames 60", "touch 900 360", "lift");
        g.Until(() => gp.IsGameOver);
        Assert.True(gp.IsGameOver);
        // When the car hits an obstacle, every traffic car keeps speed 3, unlike a crash with a
        // car.
        Assert.All(gp.Cars, c => Assert.Equal(3, c.Speed));
        Assert.Equal(TopDownCarStateLive.Dead, gp.Mymove.CurrentLive);
    }

    [Fact]
    public void TutorialHoldsTheRaceForOneSecond()
    {
        using Game g = new Game();
        TopDownGamePlay gp = Race(g);
        // Taps within the first 50 frames after Activate leave the tutorial up, with no score and
        // the first obstacle still at z = 10.
        g.Run("call TopDownTutorial.Activate", "touch 900 360", "lift", "frames 50", "touch 900 360", "lift");
        Assert.True(gp.tutorial.IsActive);
        Assert.Equal(0, gp.Score);
        Assert.Equal(10, gp.staticObstacles[0].position.z);
        // After 8 more frames the hold is over, and a touch closes the tutorial.
        g.Run("frames 8", "touch 900 360");
        Assert.False(gp.tutorial.IsActive);
    }

    [Theory]
    [InlineData(900, 5.2f)]
    [InlineData(639, -5.2f)]
    public void SteeringStopsAtTheRoadEdge(int x, float edge)
    {
        using Game g = new Game();
        TopDownGamePlay gp = Race(g);
        // Each tap moves one step; four taps with 90 frames each try to go past the edge.
        for (int i = 0; i < 4; i++)
            g.Run($"touch {x} 360", "lift", "frames 90");
        // The car stops at ±5.2; a touch at x = 639 steers left, and one at 900 steers right.
        Assert.Equal(edge, gp.Car.MyTransform.position.x, 1);
        Assert.InRange(Math.Abs(gp.Car.MyTransform.position.x), 5, 5.2f);
    }

    [Fact]
    public void RoadAndTrafficRecycleAhead()
    {
        // A run (seed 0) in which a recycled car may cross; the car keeps to the middle, clear of both lanes.
        using Game g = new Game(0);
        TopDownGamePlay gp = Race(g);
        // Right then left brings the car back to the middle.
        g.Run("touch 900 360", "lift", "frames 60", "touch 300 360", "lift");
        bool crossed = false;
        // Over 1800 frames, crossed records any traffic car passing within 1 unit of the centre.
        for (int i = 0; i < 1800; i++)
        {
            g.Frames(1);
            foreach (Minigame_LayiBazi_Car c in gp.Cars)
                crossed |= Math.Abs(c.MyTransform.position.x) < 1;
        }
        float z = gp.Car.MyTransform.position.z;
        Assert.False(gp.IsGameOver);
        Assert.True(z > 200 && crossed);
        // Road pieces and cars left behind are moved ahead: every road end stays past z - 10 and
        // every car past z - 15.
        foreach (TopDownGamePlay.TopDownChunk c in gp.MyChunks)
            Assert.True(c.EndTransform.position.z > z - 10);
        foreach (Minigame_LayiBazi_Car c in gp.Cars)
            Assert.True(c.MyTransform.position.z > z - 15);
    }

    [Fact]
    public void HighScoresAreKeptPerTypeAcrossARestart()
    {
        using Game g = new Game();
        // SaveNewHighScore returns true when the score becomes the new best; each type keeps its
        // own best.
        Assert.True(MinigamesData.Instance.GetData(MinigameType.ParkDobl).SaveNewHighScore(5));
        Assert.True(MinigamesData.Instance.GetData(MinigameType.LayiBazi).SaveNewHighScore(3));
        g.Restart();
        Assert.Equal(5, High(MinigameType.ParkDobl));
        Assert.Equal(3, High(MinigameType.LayiBazi));
    }

    [Theory]
    [InlineData(5, false, 5)]
    [InlineData(6, true, 6)]
    public void OnlyAStrictlyHigherScoreReplacesTheBest(float score, bool saved, float best)
    {
        using Game g = new Game();
        MinigamesData.MinigameData d = MinigamesData.Instance.GetData(MinigameType.LayiBazi);
        d.SaveNewHighScore(5);
        // A score equal to the best is not saved; only a higher one replaces it.
        Assert.Equal(saved, d.SaveNewHighScore(score));
        Assert.Equal(best, d.HighScore);
    }

    [Fact]
    public void UnknownMinigameIsReportedAndNull()
    {
        using Game g = new Game();
        // The call prints its result on the next-to-last line of output; an unknown type gives
        // null and logs an error naming its tag.
        Assert.Equal("null", g.Run("call MinigamesData.GetData 7").Split('\n')[^2].Trim());
        Assert.Contains(g.Errors, e => e.Contains("Minigames data is null with tag: 7"));
    }

    /// <summary>
    /// Find returns null for a missing or inactive tire, and GetComponent then throws.
    /// </summary>
    static NewTire Tire(int n) => GameObject.Find("NewTire" + n).GetComponent<NewTire>();

    [Fact]
    public void NewTireSnapsOntoTheRim()
    {
        using Game g = new Game();
        // The touch at (370, 270) picks up tire 1, and the drag moves it.
        g.Run("call SceneLoader.Load Store", "frames 90", "touch 370 270", "drag 460 180");
        NewTire t = Tire(1);
        // Follows the finger at its own x (the camera looks along x: screen right is -z, 180 px a unit).
        Near(new Vector3(0, 0, 1), t.MyTransform.position);
        // Brought near the rim, the tire snaps onto it, and the flat tire counts as changed.
        g.Run("drag 640 365");
        Assert.Equal(NewTire.State.OnLent, t.CurrentState);
        Near(FlatTire.Instance.MyLent.position, t.MyTransform.position);
        Assert.True(FlatTire.Instance.Changed && FlatTire.Instance.ChangedObject.activeSelf);
        // Once on the rim the tire stays there through further drags and the lift.
        g.Run("drag 800 500", "lift", "frames 30");
        Near(FlatTire.Instance.MyLent.position, t.MyTransform.position);
        Assert.False(FlatTire.Instance.Selected);
        // A tire on the rim is selected by a touch and let go when it lifts.
        g.Run("touch 640 380");
        Assert.True(FlatTire.Instance.Selected);
        g.Run("lift");
        Assert.False(FlatTire.Instance.Selected);
    }

    [Theory]
    [InlineData(379, true)]
    [InlineData(381, false)]
    public void TireSnapsWithinTwentyScreenUnits(int y, bool snaps)
    {
        using Game g = new Game();
        // A release at y = 379 is within snap range and one at 381 is not, so the limit lies
        // between them.
        g.Run("call SceneLoader.Load Store", "frames 90", "touch 370 270", $"drag 640 {y}", "lift", "frames 30");
        NewTire t = Tire(1);
        Assert.Equal(snaps, FlatTire.Instance.Changed);
        Assert.Equal(snaps ? NewTire.State.OnLent : NewTire.State.Droped, t.CurrentState);
        // Released elsewhere it falls.
        Assert.Equal(snaps, t.MyTransform.position.y > 0.99f);
    }

    /// <summary>
    /// Reads the named private delegate field of the tire's UiObject and calls it with a position
    /// and finger id; a wrong field name makes GetValue null and the cast call throw.
    /// </summary>
    static void Finger(NewTire t, string ev, Vector3 p, int id) =>
        ((Action<Vector3, int>)typeof(UiObject).GetField(ev, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(t.ui))(p, id);

    [Fact]
    public void OneTireIsHeldAndOtherFingersAreIgnored()
    {
        using Game g = new Game();
        g.Run("call SceneLoader.Load Store", "frames 90", "touch 370 270");
        NewTire a = Tire(1), b = Tire(2);
        Vector3 pa = a.MyTransform.position, pb = b.MyTransform.position, p = new Vector3(0, 2, 0);
        // The console touch already holds tire 1; finger-1 events on tire 2 and tire 1's hold
        // event do not move either tire.
        Finger(b, "OnTouchOrMouseDownEvent", pb, 1);
        Finger(b, "OnTouchingOrHoldEvent", p, 1);
        Finger(a, "OnTouchingOrHoldEvent", p, 1);
        // A second finger's tap on another tire leaves the hold.
        Finger(b, "OnDetouchOrMouseUpEvent", pb, 1);
        Finger(b, "OnTouchOrMouseDownEvent", pb, 2);
        // Tire 1 is still the selected tire, and both tires are where they started.
        Assert.Equal(a.gameObject, FlatTire.Instance.SelectedTire);
        Near(pa, a.MyTransform.position);
        Near(pb, b.MyTransform.position);
        // The console finger still drags tire 1, to the same spot as in the snap test.
        g.Run("drag 460 180");
        Near(new Vector3(0, 0, 1), a.MyTransform.position);
    }
}
