/*
 * Drives the Map scene through the Game harness to check traffic cars, road objects, crashes, the
 * second chance, the exit plan and mirror, engine and effect sounds, and the voice queue. Each
 * test opens a Game, places pooled environment objects with Put, moves the match on with Run
 * (calls, frame counts, "show") or Until, and then asserts on the resulting state. Put looks an
 * object up by name in the EOMaker's list and activates it in a lane at a z, so putting the same
 * name twice moves that one pooled instance. Quest returns the quest of a type, adding one first
 * if none exists, so its Progress can be read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using QT = QuestManager.QuestType;

// Traffic and the road. The Map's road is cleared of random objects and set up per test.
public class MapTrafficTests
{
    static CoreManager Core => CoreManager.Instance;
    static CarControler Car => CarControler.Instance;
    /// <summary>
    /// The player car's forward position, used to place objects relative to the car and to wait for
    /// a distance.
    /// </summary>
    static float Z => Car.CarTransform.position.z;
    static int Coin => MainManager.Instance.Coin;

    /// <summary>
    /// First throws when no pooled object has the name, and the cast throws when the object is of
    /// another type.
    /// </summary>
    static T Put<T>(string name, int lane, float z) where T : EnvironmentObject
    {
        // The lookup is by name in the pool, so every call with one name returns the same instance
        // wherever it was before.
        T o = (T)Core.MyEOMaker.EnvironmentObjects.First(x => x.name == name);
        o.Activate(lane, z, Core.MyEnvironmentManager.MyLineManager);
        return o;
    }

    /// <summary>
    /// Traffic cars are named "TrafficCar" plus an index, so one index always means one pooled car.
    /// </summary>
    static ObstacleCar Traffic(int i, int lane, float z) => Put<ObstacleCar>("TrafficCar" + i, lane, z);
    static Obstacle Ob(string name, int lane, float z) => Put<Obstacle>(name, lane, z);
    /// <summary>
    /// An obstacle counts as hit once its animator's "CrashF" bool is set.
    /// </summary>
    static bool Hit(Obstacle o) => o.MyAnimator.GetBool("CrashF");
    static Passenger Pass()
    {
        // Each passenger gets its own new sprite, so the mirror's head images can be matched to
        // passengers one by one.
        Passenger p = new GameObject("P").AddComponent<Passenger>();
        p.HeadSprite = new Sprite();
        return p;
    }

    static QuestManager.Quest Quest(QT t)
    {
        List<QuestManager.Quest> qs = QuestManager.Instance.Quests;
        // A quest of the type is added only when none exists; its Target of 9 stays above the one
        // or two counts these tests reach, so Progress can be read directly.
        if (!qs.Exists(x => x.Type == t))
            qs.Add(new QuestManager.Quest { Title = "T" + t, Type = t, Target = 9 });
        return qs.First(x => x.Type == t);
    }

    [Fact]
    public void HornHurriesTheCarAheadUnlessIgnored()
    {
        using Game g = Game.Map();
        // Hurried from this speed, the lerp ends off the hurry speed by rounding.
        ObstacleCar samand = (ObstacleCar)Core.MyEOMaker.EnvironmentObjects.First(x => x.name == "TrafficCar1");
        // Both speed bounds are pinned to one value on the pooled car before Put activates it, so
        // the car starts from a known speed.
        samand.MinSpeed = samand.MaxSpeed = 4.5788527f;
        // Put returns the same pooled car whose bounds were just set; both cars start at z -10, in
        // lanes 1 and 2.
        samand = Traffic(1, 1, -10);
        ObstacleCar other = Traffic(2, 2, -10);
        float speed = samand.Speed, otherSpeed = other.Speed;
        // With HornRatioDetect at 1 the honk is ignored and the speed is unchanged, but the honk
        // still counts once for the HornForCar quest.
        samand.HornRatioDetect = 1;
        g.Run("call GamePlayHUD.HornDown", "call GamePlayHUD.HornUp", "frames 40");
        Assert.Equal((speed, 1), (samand.Speed, Quest(QT.HornForCar).Progress));
        // At 0 the car in front is hurried to six times its speed and keeps its lane, while the
        // car in the next lane keeps its speed and the quest counts a second honk.
        samand.HornRatioDetect = 0;
        g.Run("call GamePlayHUD.HornDown", "call GamePlayHUD.HornUp", "frames 40");
        Assert.Equal(6 * speed, samand.Speed, 3);
        Assert.Equal((2, 1, otherSpeed, ObstacleCarState.Normal), (Quest(QT.HornForCar).Progress, samand.CurrentLineNumber, other.Speed, samand.CurrentState));
        // It brakes back to its speed after AccelerationTime.
        g.Run("frames 200");
        Assert.Equal(speed, samand.Speed, 3);
    }

    // Both sides blocked: it waits, then goes right; with only the right blocked it goes left at once.
    [Fact]
    public void BlockedCarWaitsThenTriesRightBeforeLeft()
    {
        using Game g = Game.Map();
        // Car a (lane 1, z 40) has Barrel0 six ahead at 56, and r and l block both side lanes at
        // 50. Car b (lane 2, z 120) has Cone0 ahead at 136 and Cone1 in lane 3 at 130, so only its
        // left is free.
        ObstacleCar a = Traffic(0, 1, 40), b = Traffic(1, 2, 120);
        Obstacle r = Ob("Barrel1", 2, 50), l = Ob("Trash", 0, 50);
        Ob("Barrel0", 1, 56);
        Ob("Cone0", 2, 136);
        Ob("Cone1", 3, 130);
        g.Run("frames 60");
        // Car a's z after 60 frames; 60 frames later it must be at the same z, so it has stopped
        // and is waiting in lane 1 while b has already moved left to lane 1.
        float z = a.MyTransform.position.z;
        g.Run("frames 60");
        Assert.Equal((true, 1, z, 1), (a.Waiting, a.CurrentLineNumber, a.MyTransform.position.z, b.CurrentLineNumber));
        // With both sides freed, a tries the right first and ends in lane 2 at its x of 1.5.
        r.Deactive();
        l.Deactive();
        g.Run("frames 100");
        Assert.Equal((false, 2, 1.5f), (a.Waiting, a.CurrentLineNumber, a.MyTransform.position.x));
    }

    // The last lane has no right: blocked with the left taken, it waits, then moves left, ending the move on a lane x
    // that the lerp misses by rounding.
    [Fact]
    public void EdgeLaneCarWaitsForItsOneSideLane()
    {
        using Game g = Game.Map();
        // Lane 2's x is moved from its usual value to 1.6 before the car is placed.
        Core.MyEnvironmentManager.MyLineManager.MyLine[2].X = 1.6f;
        ObstacleCar a = Traffic(0, 3, 40);
        Obstacle l = Ob("Barrel1", 2, 50);
        Ob("Barrel0", 3, 56);
        // After 180 frames the car is still live and waiting in lane 3, because lane 2 is taken
        // and there is no lane to its right.
        g.Run("frames 180");
        Assert.Equal((true, 3, true), (a.Waiting, a.CurrentLineNumber, a.Live));
        l.Deactive();
        g.Run("frames 100");
        // Once lane 2 is free the car moves there and returns to Normal, and no error is logged
        // although the lerp misses the lane's x.
        Assert.Equal((false, 2, ObstacleCarState.Normal), (a.Waiting, a.CurrentLineNumber, a.CurrentState));
        Assert.Empty(g.Errors);
    }

    // A car that crashed while changing lane is reused in its own lane.
    [Fact]
    public void AReusedCarStartsWithNoLaneChange()
    {
        using Game g = Game.Map();
        ObstacleCar c = Traffic(0, 0, 80);
        // A lane change is started, and two frames into it the car crashes and is deactivated
        // mid-change.
        c.ChangeLine(0);
        g.Run("frames 2");
        c.Interact();
        c.Deactive();
        // Traffic(0, …) reactivates the same pooled car c, now in lane 3.
        Traffic(0, 3, 80);
        g.Run("frames 40");
        // Forty frames later it sits exactly at lane 3's x of 4.5 in Normal, so none of the old
        // lane change carried over.
        Assert.Equal((4.5f, ObstacleCarState.Normal), (c.MyTransform.position.x, c.CurrentState));
    }

    // Way is made for an ambulance or a jumping player behind; a Stopple on layer 8 crashes a car.
    [Fact]
    public void TrafficMakesWayAndCrashesIntoStopples()
    {
        using Game g = Game.Map();
        // Car "crashing" is in lane 0 at z 60 with the barrel 1.5 ahead of it, so the two meet
        // within two frames; "chased" is in lane 3 at z 30, just in front of where the ambulance
        // is placed.
        ObstacleCar ahead = Traffic(0, 1, -20), chased = Traffic(1, 3, 30), crashing = Traffic(2, 0, 60);
        Obstacle barrel = Ob("Barrel0", 0, 61.5f);
        float s0 = ahead.Speed, s1 = chased.Speed;
        // The bare object gets the "Ambulance" tag, layer 8 and a box collider, and it sits in
        // lane 3's x at z 24, behind "chased".
        GameObject amb = new GameObject("Ambulance") { tag = "Ambulance", layer = 8 };
        amb.AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4);
        amb.transform.position = new Vector3(4.5f, 0, 24);
        g.Run("frames 2");
        Animator body = crashing.BodyAniamtor;
        // Two frames on, the crashing car is no longer live, is in Crash with its body's crash
        // bool set, and the barrel shows its own crash.
        Assert.Equal((false, ObstacleCarState.Crash, true, true), (crashing.Live, crashing.CurrentState, body.GetBool("CrashObstacleCAR"), Hit(barrel)));
        g.Run("frames 20");
        // After twenty more frames the body's crash bool is cleared again; "ahead" keeps its
        // speed, while "chased" has sped up by more than 5 in front of the ambulance.
        Assert.Equal((s0, false, true), (ahead.Speed, body.GetBool("CrashObstacleCAR"), chased.Speed > s1 + 5));
        // Only once the player's car is jumping does "ahead" speed up by more than 5 as well.
        Car.CurrentCarState = CarState.Jump;
        g.Run("frames 20");
        Assert.True(ahead.Speed > s0 + 5);
    }

    // A cone is knocked with its sound, an egg taken once with its sprite index, the shadow turned by the player, and
    // the shipment picked up by the driver out of the stopped car.
    [Fact]
    public void RoadObjectsReactToTheCarAndTheDriver()
    {
        using Game g = Game.Map();
        // GetOutDriver is bought so the get-out button works once the car stops.
        DataBase.Instance.GetOutDriver.Purchased = true;
        Obstacle cone = Ob("Cone0", 3, 0);
        EasterEgg egg = Put<EasterEgg>("Egg0", 3, 15);
        // The tunnel entrance is moved to z 30 so the car drives into it before stopping.
        GameObject.Find("TunnelIn").transform.position = new Vector3(0, 0, 30);
        // Two lane clicks take the car over to lane 3, where the cone and the egg lie, and the gas
        // is then held down.
        g.Run("call CarControler.OnChangeLineClick 1", "call CarControler.OnChangeLineClick 1", "call GamePlayHUD.GasDown");
        g.Until(() => Hit(cone));
        // Knocking the cone does not stop the car: it stays in SpeedUp, and the effect sound
        // plays.
        Assert.Equal((CarState.SpeedUp, true), (Car.CurrentCarState, CarAudioSystem.Instance.EffectSource.isPlaying));
        g.Until(() => Z > 66.5f);
        g.Run("call GamePlayHUD.BrakeDown");
        g.Until(() => Car.Speed == 0);
        // The egg was taken on the way: the collected list holds exactly the index of the sprite
        // the egg showed.
        Assert.Equal(new[] { Array.IndexOf(egg.EggSprites, egg.MyRenderer.sprite) }, Core.EasterEggNumber);
        Assert.Equal(DynamicShadowSystem.ShadowState.Tunnel, DynamicShadowSystem.Instance.CurrentState);
        int coin = Coin;
        // The driver gets out, and a frame later the right arrow is pressed; the pick-up adds 20
        // coins, notifies "+20" and removes the Shipment object, so Find returns null.
        g.Run("call GamePlayHUD.GetOutUp", "frames 1", "call GamePlayHUD.RightArrowDown");
        g.Until(() => Coin > coin);
        Assert.Equal((coin + 20, "+20", null), (Coin, Core.MyNotfication.MyText.text, GameObject.Find("Shipment")));
        // Placing the car on the egg's spot again adds nothing, so an egg is counted only once.
        Car.CarTransform.position = egg.MyTransform.position;
        g.Run("frames 2");
        Assert.Single(Core.EasterEggNumber);
        // Back on the road, the cone is unhit.
        cone.Deactive();
        // Reusing the pooled cone resets its crash flag.
        Assert.False(Hit(Ob("Cone0", 0, Z + 50)));
    }

    // Eggs on the road count with those collected: after three, the road gets one more at most.
    [Fact]
    public void EggsOnTheRoadCountAgainstTheMaximum()
    {
        using Game g = Game.Map();
        // Three eggs count as collected before the maker runs.
        for (int i = 0; i < 3; i++)
            Core.AddEasterNumber(i);
        EOMaker eo = Core.MyEOMaker;
        (eo.enabled, eo.AheadDistance) = (true, 3000);
        typeof(EOMaker).GetField("_nextZ", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(eo, float.NaN);
        g.Run("frames 1");
        // Even with that much road, exactly one active egg appears.
        Assert.Single(eo.EnvironmentObjects, o => o is EasterEgg && o.MyGameObject.activeSelf);
    }

    // The barricade's jump road: Jump for its length, counted for the league, then driving on.
    [Fact]
    public void TheJumpRoadMakesTheCarJump()
    {
        using Game g = Game.Map();
        List<LeagueRewards.LeagueType> goals = new List<LeagueRewards.LeagueType>();
        // The handler records each league goal type in the order it is raised.
        LeagueRewards.Instance.OnAddValue += (t, n) => goals.Add(t);
        // The barricade is in lane 1 at z 0, where the car is driven onto it.
        Put<Baricade>("Barricade", 1, 0);
        g.Run("call GamePlayHUD.GasDown");
        g.Until(() => Car.CurrentCarState == CarState.Jump);
        Assert.True(Car.BodyAnimator.GetBool("Jump"));
        // One jump raises JumpMatch and then JumpAll.
        Assert.Equal(new[] { LeagueRewards.LeagueType.JumpMatch, LeagueRewards.LeagueType.JumpAll }, goals);
        // After 65 more frames the jump is over and the car is back in SpeedUp.
        g.Run("frames 65");
        Assert.Equal(CarState.SpeedUp, Car.CurrentCarState);
    }

    // In a crossroad section whose crossing car is out, each second chance clears it.
    [Fact]
    public void ObstaclesCrashByTypeAndTryAgainClearsACrossroad()
    {
        using Game g = Game.Map();
        // Lane 1's x at z 505; one frame lets the current section update, and its chunk's first
        // car is the crossing car.
        Car.CarTransform.position = new Vector3(-1.5f, 0, 505);
        g.Run("frames 1");
        GameObject crossing = Core.CurrentSection.Chunk.Cars[0].MyGameObject;
        // Each pair is an obstacle name and whether it stops the car; the cone is knocked without
        // a crash.
        foreach ((string name, bool stops) in new[] { ("Cone1", false), ("Barrel0", true), ("Trash", true), ("ParkedCar", true) })
        {
            // The crossing car is turned back on each round, because TryAgain turned it off in the
            // round before.
            crossing.SetActive(true);
            // Placed two ahead of the car in its lane, the obstacle is reached within one frame.
            Obstacle o = Ob(name, 1, Z + 2);
            g.Run("frames 1");
            Assert.Equal((stops, stops ? GameState.Repechage : GameState.Play), (Car.CurrentCarState == CarState.Crashed, Core.CurrentGameState));
            // A parked car shows its crash by its animator being turned off, not by CrashF.
            Assert.True(o is ParkingCar ? !o.MyAnimator.enabled : Hit(o), name);
            // TryAgain clears both the obstacle that was hit and the crossing car.
            Core.TryAgain();
            Assert.False(o.MyGameObject.activeSelf || crossing.activeSelf);
        }
    }

    [Fact]
    public void CrashOpensSecondChancePayingDrivesOn()
    {
        using Game g = Game.Map();
        QuestManager.Quest q = Quest(QT.SecondChance);
        int crashes = 0;
        Core.OnCarCrashed += () => crashes++;
        // The barrel is under the car in lane 1 at z 0; the others lie at 40 and 60.
        Obstacle barrel = Ob("Barrel0", 1, 0), near = Ob("Barrel1", 2, 40), far = Ob("Cone0", 3, 60);
        g.Run("call GamePlayHUD.GasDown");
        g.Until(() => Core.CurrentGameState == GameState.Repechage);
        Assert.Equal((1, true, true), (crashes, Hit(barrel), Core.MyAccidentParticle.gameObject.activeSelf));
        Assert.True(Core.MySystemHUD.RepechagePanel.activeSelf);
        // After paying, the coin balance is asserted at 900, the match is back in Play with the
        // car Idle, and SecondChance counts one.
        g.Run("call SystemHUD.PayRepechage", "frames 1");
        Assert.Equal((900, GameState.Play, CarState.Idle, 1), (Coin, Core.CurrentGameState, Car.CurrentCarState, q.Progress));
        // Paying clears the barrel and the object at 40 but keeps the one at 60.
        Assert.Equal((false, false, true), (barrel.MyGameObject.activeSelf, near.MyGameObject.activeSelf, far.MyGameObject.activeSelf));
        // The car stays Idle until the gas is pressed again.
        g.Run("call GamePlayHUD.GasDown", "frames 30");
        Assert.Equal(CarState.SpeedUp, Car.CurrentCarState);
        Assert.Empty(g.Errors);
    }

    [Fact]
    public void CallsFromOtherPartsWork()
    {
        using Game g = Game.Map();
        // Sections list the live road: no alley at the start, the alley while the car is in it.
        Assert.True(Core.CanPassengerAlertToExit());
        // At z 800 the car is in an alley, which blocks the exit alert.
        Car.CarTransform.position = new Vector3(-1.5f, 0, 800);
        g.Run("frames 1");
        Assert.False(Core.CanPassengerAlertToExit());
        QuestManager.Quest bump = Quest(QT.SpeedBump);
        DataBase.CarItem car = MainManager.Instance.CurrentMacth.Car;
        EnvironmentAdmin admin = Core.MyEnvironmentAdmin;
        // A bump with true shows the sign and plays its sound, counts for the SpeedBump quest and
        // leaves the tires at 100.
        Assert.Contains("BumpSign: Speed bump!", g.Run("call CoreManager.CarOnBump true", "show"));
        Assert.Equal((1, 100, true), (bump.Progress, car.TireValue, BumpNotfication.Instance.MyAudioSource.isPlaying));
        // A bump with false counts again, wears the tires to 99 and plays the bumping animation
        // and effect sound.
        g.Run("call CoreManager.CarOnBump false");
        Assert.Equal((2, 99, true, true), (bump.Progress, car.TireValue, Car.BodyAnimator.GetBool("Bumping"), CarAudioSystem.Instance.EffectSource.isPlaying));
        // A pit takes the tires to 98, plays the "Bumbing2" clip and queues "Chale" last.
        g.Run("call CoreManager.CarOnPit");
        Assert.Equal((98, "Bumbing2", "Chale"), (car.TireValue, AudioManager.Instance.Player.clip.name, AudioManager.Instance.PlayList.Last().Name));
        // PlayerEmalGhanoon and then DriverIsNearCar turn the police on in Detecting, show the
        // siren visual and show the get-in button.
        g.Run("call CoreManager.PlayerEmalGhanoon", "call CoreManager.DriverIsNearCar");
        Assert.Equal((true, PoliceCarState.Detecting, true, true), (admin.PoliceActivated, admin.PoliceActiveObjectClass.CurrentPoliceCar, Core.PoliceSirenAlarmVisual.activeSelf, Core.MyGamePlayHUD.GetInButton.activeSelf));
        Assert.Contains("CloudText:", g.Run("call CoreManager.ShowTurnOffMessage", "show"));
        // Each call's result is printed on its own line; replacing the newlines gives the three
        // answers in the order of the calls.
        Assert.Equal("False True True ", g.Run("call CoreManager.CanPassengerAlertToExit", "call CoreManager.CanMakeAmbulance", "call CoreManager.CanMakeCrossRoad").Replace("\n", " "));
        // Passengers may ask to get out with no alley on the road, no ambulance and no police detecting.
        admin.Sections.RemoveAll(x => x.Type == SectionType.Alley);
        // With the alleys removed and the police set to Gereftan, the alert is allowed again.
        admin.PoliceActiveObjectClass.CurrentPoliceCar = PoliceCarState.Gereftan;
        Assert.True(Core.CanPassengerAlertToExit());
        // An active ambulance and a passenger already waiting for the alert block all three.
        admin.AmblanceActive = true;
        Core.PassengerWaitingForAlertExitList.Add(Pass());
        Assert.Equal((false, false, false), (Core.CanPassengerAlertToExit(), Core.CanMakeAmbulance(), Core.CanMakeCrossRoad()));
        Assert.Empty(g.Errors);
    }

    [Fact]
    public void ExitPlanAndMirror()
    {
        using Game g = Game.Map();
        ArrowSystem arrows = Car.MyArrowSystem;
        PassengerExitPlan plan = Core.MyPassengerExitPlan;
        Mirror m = Core.MyMirrorHUD;
        // The tutorial is started so that the exit plan moves it to step 1.
        g.Run("call CoreManager.StartTutorial");
        // During the tutorial the plan is shown on the left, with the left arrow and the mirror's
        // Exiting animation.
        Core.ActivePassengerExitPlan(Pass());
        Assert.Equal((true, false, true, true, 1), (plan.LeftPlan.activeSelf, plan.RightPlan.activeSelf, arrows.ArrowLeft.activeSelf, m.MyAnimator.GetBool("Exiting"), Core.MyTutorialClass.CurrentStep));
        // Changing lane hides the left arrow, while the arrow system stays active for its hint.
        g.Run("call CarControler.OnChangeLineClick 2", "frames 1");
        Assert.Equal((true, false), (arrows.Actived, arrows.ArrowLeft.activeSelf));
        // After 360 frames, the hint's 6 s, it turns off.
        g.Run("frames 360");
        Assert.False(arrows.Actived);
        // A newer hint is shown for its own 6 s.
        g.Run("call ArrowSystem.Active true", "frames 240", "call ArrowSystem.Active true", "frames 150");
        Assert.True(arrows.Actived);
        g.Run("frames 220");
        Assert.False(arrows.Actived);
        // Passing null hides the plan, stops the mirror's Exiting and clears the current
        // passenger.
        Core.ActivePassengerExitPlan(null);
        Assert.Equal((false, false, null), (plan.LeftPlan.activeSelf, m.MyAnimator.GetBool("Exiting"), plan.CurrentPassenger));
        g.Run("call TutorialClass.Close");
        // After the tutorial the side is chosen anew for each plan: eight plans show both sides.
        Assert.Equal(2, Enumerable.Range(0, 8).Select(i => { Core.ActivePassengerExitPlan(Pass()); return plan.RightPlan.activeSelf; }).Distinct().Count());
        // Without the extra passenger one seat is kept, so the marker shows from 4 passengers; with it, from 5.
        foreach ((bool bought, int n, bool over) in new[] { (false, 3, false), (false, 4, true), (true, 4, false), (true, 5, true) })
        {
            DataBase.Instance.PlusPassenger.Purchased = bought;
            // RefreshLock is called after the purchase flag changes so that the lock follows it.
            m.RefreshLock();
            List<Passenger> ps = Enumerable.Range(0, n).Select(i => Pass()).ToList();
            Core.RefreshMirror(ps);
            // The mirror has only four seats, so with 5 passengers four heads show; the lock shows
            // whenever the extra passenger isn't bought.
            Assert.Equal((over, !bought, Math.Min(n, 4)), (m.Over4Passenger.activeSelf, m.PassengerPlusLock.activeSelf, m.MyPassengerObj.Count(o => o.activeSelf)));
            // The seat at index n-2 shows the head of the passenger at the same index.
            Assert.Equal(ps[n - 2].HeadSprite, m.MyPassengerImg[n - 2].sprite);
        }
    }

    [Fact]
    public void NoBrakeMinigameDrivesItselfAndIgnoresEarlyCrashes()
    {
        using Game g = Game.Map(true);
        // The early barrel is five ahead of the car at the start; the late one is at z 20 in the
        // same lane.
        Obstacle early = Ob("Barrel0", 1, Z + 5), late = Ob("Barrel1", 1, 20);
        Transform cam = Core.MinigameNoneBrakeCamera.transform;
        // The minigame's camera is parented to the car body at a fixed local offset.
        Assert.Equal((true, Car.BodyTransform, new Vector3(0, 1.2f, 0.3f)), (cam.gameObject.activeSelf, cam.parent, cam.localPosition));
        g.Run("frames 120");
        // After 120 frames the car drives itself in SpeedUp with the HUD hidden, and it is past
        // the early barrel without hitting it.
        Assert.Equal((CarState.SpeedUp, GamePlayHUDState.Hide, false, true), (Car.CurrentCarState, Core.MyGamePlayHUD.CurrentGamePlayHUDState, Hit(early), Z > early.MyTransform.position.z));
        // The later barrel still crashes it into the second chance.
        g.Until(() => Core.CurrentGameState == GameState.Repechage);
        Assert.True(Hit(late));
    }

    // Also the engine clips: start runs into start-moving, then moving, which repeats; brake runs into idle; the
    // pitch is halfway to its target after 3 s.
    [Fact]
    public void EffectsAndEngineSounds()
    {
        using Game g = Game.Map();
        BorderColorSystem border = BorderColorSystem.Instance;
        Animator shake = Core.MyCameraSystem.GetComponent<CameraShake>().MyAnimator;
        TrailRenderer trail = Car.GetComponentInChildren<AirTrailSystem>().MyAirTrails[0];
        g.Run("call BorderColorSystem.Show Red", "call CameraShake.Shake");
        // Either of the two shake bools may be set, so both are checked.
        Assert.Equal((Color.red, true, true), (border.BorderImage.color, border.MyAnimator.GetBool("Show"), shake.GetBool("1") || shake.GetBool("2")));
        // Two notifications shown in a row display the first one; the near-miss text shows from
        // Mooii.Show false.
        string s = g.Run("call Mooii.Show false", "call NotficationGamePlay.Show first", "call NotficationGamePlay.Show second", "frames 1", "show");
        Assert.Equal((true, true, true), (s.Contains("NearMissRight: Close one!"), s.Contains("NotificationText: first"), Core.MyMoooi.MyAudioSource.isPlaying));
        CarAudio a = CarAudio.Instance;
        a.CurrentAudioState = CarAudioState.StartEngine;
        g.Run("call AirTrailSystem.Activate", "frames 70");
        Assert.Equal(CarAudioState.StartMoving, a.CurrentAudioState);
        g.Run("frames 60");
        Assert.Equal((CarAudioState.Moving, "PeugeotMoving"), (a.CurrentAudioState, a.MyAudioSource.clip.name));
        a.CurrentAudioState = CarAudioState.Acc;
        s = g.Run("frames 80", "show");
        // Eighty frames later both texts are gone.
        Assert.Equal((false, false), (s.Contains("NotificationText"), s.Contains("NearMissRight")));
        // The trail's time is about 0.5 after the 210 frames since AirTrailSystem.Activate.
        Assert.InRange(trail.time, 0.49f, 0.51f);
        // The "third" notification shows; 100 frames after Deactive, the trail's time is near
        // zero.
        Assert.Contains("NotificationText: third", g.Run("call NotficationGamePlay.Show third", "call AirTrailSystem.Deactive", "frames 100", "show"));
        Assert.Equal((true, CarAudioState.Acc, true), (trail.time < 0.01f, a.CurrentAudioState, a.MyAudioSource.isPlaying));
        // Acc was set 180 frames (3 s) ago, so the pitch is halfway to its target.
        Assert.InRange(a.MyAudioSource.pitch, 1.19f, 1.21f);
        a.CurrentAudioState = CarAudioState.Brake;
        g.Run("frames 70");
        // Seventy frames after Brake, the engine has moved on to Idle with the idle clip.
        Assert.Equal((CarAudioState.Idle, "PeugeotIdle"), (a.CurrentAudioState, a.MyAudioSource.clip.name));
    }

    // Off the Map: the voice queue; a coin animation and a movie, built here as no scene holds them; trails keep their length.
    [Fact]
    public void VoiceQueueMovieCoinAndTrailsOffTheMap()
    {
        using Game g = new Game();
        AudioManager m = AudioManager.Instance;
        // Each clip has 44100 samples at 44100 Hz, so it lasts one second.
        AudioClip[] two = { AudioClip.Create("a0", 44100, 1, 44100, false), AudioClip.Create("a1", 44100, 1, 44100, false) };
        // Builds a voice part from a name, its clips and a MaxWait.
        AudioManager.AudioPart P(string n, float wait, params AudioClip[] c) => new AudioManager.AudioPart { Name = n, Clip = c, MaxWait = wait };
        AudioManager.AudioPart a = P("a", -1, two);
        // Four parts are queued in order: "a" and "empty" with MaxWait -1, "late" with 0.5 and "c"
        // with 3; "empty" has no clips.
        foreach (AudioManager.AudioPart p in new[] { a, P("empty", -1), P("late", 0.5f, two), P("c", 3, two) })
            m.Play(p);
        Texture[] t = { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
        // One object carries every component, because no scene holds a movie or a coin.
        GameObject o = new GameObject("Movie", typeof(Coin), typeof(EndAnimationCoin), typeof(MoviePlayBackTest), typeof(RawImage), typeof(AirTrailSystem), typeof(TrailRenderer));
        MoviePlayBackTest mv = o.GetComponent<MoviePlayBackTest>();
        (mv.r, mv.m) = (o.GetComponent<RawImage>(), t);
        o.GetComponent<AirTrailSystem>().MyAirTrails = new[] { o.GetComponent<TrailRenderer>() };
        o.GetComponent<AirTrailSystem>().Activate();
        // The player is on clip "a1" as soon as the parts are queued.
        Assert.Equal("a1", m.Player.clip.name);
        // After nine frames the movie shows the second texture, then the third, and then it wraps
        // back to the first.
        g.Frames(9);
        Assert.Same(t[1], mv.r.texture);
        g.Until(() => mv.r.texture == t[2]);
        g.Until(() => mv.r.texture != t[2]);
        // The trail keeps its time of 5 after Activate, since no car drives it.
        Assert.Equal((t[0], 5f), (mv.r.texture, o.GetComponent<TrailRenderer>().time));
        o.GetComponent<EndAnimationCoin>().MyCoin = o.GetComponent<Coin>();
        // EndAnimation deactivates the coin's object.
        o.GetComponent<EndAnimationCoin>().EndAnimation();
        Assert.False(o.activeSelf);
        g.Frames(65);
        // Sixty-five frames later only "c" is left in the list, and it is playing.
        Assert.Equal(("c", 1, true), (m.PlayList[0].Name, m.PlayList.Count, m.Player.isPlaying));
        // Playing "a" again puts it first on its "a0" clip after 65 frames, and 65 frames after
        // that the list is empty and the player is stopped.
        m.Play(a);
        g.Frames(65);
        Assert.Equal(("a", "a0"), (m.PlayList[0].Name, m.Player.clip.name));
        g.Frames(65);
        Assert.Equal((0, AudioManager.PlayerState.Stop), (m.PlayList.Count, m.CurrentPlayerState));
    }
}
