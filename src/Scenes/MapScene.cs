/*
 * Builds the Map scene in code under one "Map" root. It makes the camera, the four lanes and four
 * road chunks, a fixed pool of road objects handed to EOMaker, and the road sections
 * EnvironmentAdmin works through. It also makes the sound and driver systems and the gameplay and
 * system HUDs, wiring references between them directly as it goes. CoreManager is then given every
 * system it talks to before Fill runs on the root. The private helpers each build one repeated
 * shape, and CarPrefab is public because the loader's NecessaryInfo stores the car states it
 * makes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The "Map" scene: a road of 4 lanes (x -4.5, -1.5, 1.5, 4.5) along +z, its chunks and sections, the
/// pool of road objects, the HUDs and pages, and CoreManager (made last, so that everything it and the
/// car it makes use is awake first). The car itself is a prefab held by NecessaryInfo (CarPrefab).
/// </summary>
public static class MapScene
{
    /// <summary>
    /// Lane centres are 3 apart and symmetric about x = 0. Index 1 (x -1.5) is the starting lane,
    /// and the camera's x matches it.
    /// </summary>
    static readonly float[] Lanes = { -4.5f, -1.5f, 1.5f, 4.5f };

    public static void Build()
    {
        Transform root = Go("Map").transform;
        // x -1.5 lines the camera up with Lanes[1], the lane set as CurrentLine below.
        GameObject camGo = Go("MainCamera", root).At(-1.5f, 6, -40);
        // The tag lets Unity's Camera.main find this camera.
        camGo.tag = "MainCamera";
        CameraSystem cams = camGo.AddComponent<CameraSystem>();
        cams.GameMainCamera = camGo.AddComponent<Camera>();
        cams.CameraTransfrom = camGo.transform;
        camGo.AddComponent<CameraShake>().MyAnimator = camGo.AddComponent<Animator>();

        Transform sys = Go("Systems", root).transform;
        EnvironmentManager env = Add<EnvironmentManager>("Road", sys);
        // CurrentLine 1 selects Lanes[1]; the four Line entries take their X from Lanes in the
        // same order.
        env.MyLineManager = new LineManager { MyLine = new LineManager.Line[4], CurrentLine = 1 };
        for (int i = 0; i < 4; i++)
            env.MyLineManager.MyLine[i] = new LineManager.Line { X = Lanes[i] };
        env.Chunks = new Chunk[4];
        for (int i = 0; i < 4; i++)
        {
            // Chunks sit 100 apart at z -100, 0, 100 and 200; only Chunks[2], at z 100, is a
            // crossroad.
            env.Chunks[i] = Add<Chunk>("Chunk" + i, root).At(0, 0, i * 100 - 100);
            env.Chunks[i].MyType = i == 2 ? ChunkType.CrossRoad : ChunkType.Normal;
        }
        Chunk cross = env.Chunks[2];
        // The crossing car is a child of the crossroad chunk at local (-8, 0, 50), left of the
        // outermost lane at -4.5. The 90-degree yaw turns its forward axis to +x, across the road.
        // It is the chunk's only car and is not part of EOMaker's pool.
        ObstacleCar crossing = TrafficCar("CrossingCar", cross.transform, ObstacleCarType.Nissan);
        crossing.transform.localPosition = new Vector3(-8, 0, 50);
        crossing.transform.localRotation = Quaternion.Euler(0, 90, 0);
        cross.Cars = new[] { crossing };

        EOMaker eo = Add<EOMaker>("EOMaker", sys);
        eo.MyEnvironmentManager = env;
        List<EnvironmentObject> pool = new List<EnvironmentObject>();
        // Six traffic cars get types cast from i % 5. Values i = 0 to 4 give five distinct types,
        // and i = 5 wraps back to 0, the same type as the first.
        for (int i = 0; i < 6; i++)
            pool.Add(TrafficCar("TrafficCar" + i, root, (ObstacleCarType)(i % 5)));
        // Barrels and trash are Stopple, cones are not. All use the default 1.2 by 1.2 footprint
        // on TrafficLayer.
        pool.Add(Thing<Obstacle>("Barrel0", root, ObstacleType.Barrel, ObstacleField.Stopple));
        pool.Add(Thing<Obstacle>("Barrel1", root, ObstacleType.Barrel, ObstacleField.Stopple));
        pool.Add(Thing<Obstacle>("Trash", root, ObstacleType.Trash, ObstacleField.Stopple));
        pool.Add(Thing<Obstacle>("Cone0", root, ObstacleType.Cone, ObstacleField.None));
        pool.Add(Thing<Obstacle>("Cone1", root, ObstacleType.Cone, ObstacleField.None));
        // The parked car uses the same 2 by 4 footprint and layer as the traffic cars.
        pool.Add(Thing<ParkingCar>("ParkedCar", root, ObstacleType.Car, ObstacleField.Stopple, TrafficLayer, 2, 4));
        for (int i = 0; i < 2; i++)
        {
            // Eggs go on layer 0 rather than TrafficLayer. Each gets a sprite child holding its
            // renderer, three sprites and a pickup sound.
            EasterEgg egg = Thing<EasterEgg>("Egg" + i, root, ObstacleType.Car, ObstacleField.None, 0);
            egg.EggTransform = Go("EggSprite", egg.transform).transform;
            egg.MyRenderer = egg.EggTransform.gameObject.AddComponent<SpriteRenderer>();
            egg.EggSprites = Sprites(3);
            egg.MyAduioClip = Source(egg.gameObject, "EggPickUp", 0.5f);
            pool.Add(egg);
        }
        // The barricade is 2.5 wide and 0.5 long on layer 0. Its JumpRoad sits 5 units behind it
        // with its own 2.5 by 0.5 by 1 box, and BaricadeCollider holds a reference back to the
        // barricade.
        Baricade bar = Thing<Baricade>("Barricade", root, ObstacleType.JumpRoad, ObstacleField.None, 0, 2.5f, 0.5f);
        bar.MyJumpRoad = Add<JumpRoad>("JumpRoad", bar.transform).At(0, 0, -5);
        bar.MyJumpRoad.gameObject.Box(2.5f, 0.5f, 1);
        Add<BaricadeCollider>("BarricadeCollider", bar.transform).MyBaricade = bar;
        pool.Add(bar);
        // The pool holds 15 objects in a fixed order: traffic cars 0 to 5, barrels 6 and 7, trash
        // 8, cones 9 and 10, the parked car 11, eggs 12 and 13, and the barricade 14.
        eo.EnvironmentObjects = pool.ToArray();

        EnvironmentAdmin admin = Add<EnvironmentAdmin>("EnvironmentAdmin", sys);
        admin.MyEOMaker = eo;
        // Sections run in increasing z with 50-unit gaps; most are 100 long, and JumpRoad and
        // EndTrip are 50. Only the CrossRoad section is tied to a chunk, the crossroad chunk built
        // above; the rest leave Chunk null.
        admin.RoadSections = new List<EnvironmentAdmin.Section>
        {
            Section(SectionType.NoOverSpeed, 50, 150), Section(SectionType.NoHorn, 200, 300), Section(SectionType.NoStop, 350, 450),
            Section(SectionType.CrossRoad, 500, 600, cross), Section(SectionType.JumpRoad, 650, 700),
            Section(SectionType.Alley, 750, 850), Section(SectionType.EndTrip, 900, 950),
        };

        // The parcel stands at x 7, outside the outermost lane, as a 2 by 2 by 2 box. Its icon
        // child 2 units up serves as both UpTransform and LookAter and carries the sprite
        // renderer.
        ShipmentObject ship = Add<ShipmentObject>("Shipment", root).At(7, 0, 80);
        ship.Name = "Parcel";
        ship.gameObject.Box(2, 2, 2);
        ship.Object = ship.gameObject;
        ship.Transfrom = ship.transform;
        ship.UpTransform = ship.LookAter = Go("ParcelIcon", ship.transform).At(0, 2, 0).transform;
        ship.Renderer = ship.UpTransform.gameObject.AddComponent<SpriteRenderer>();
        // Two 14-wide boxes at z 300 and 400 span every lane, since x -4.5 to 4.5 lies inside ±7.
        // The first records the Tunnel shadow state, the second Day.
        Shade(root, "TunnelIn", 300, DynamicShadowSystem.ShadowState.Tunnel);
        Shade(root, "TunnelOut", 400, DynamicShadowSystem.ShadowState.Day);
        Add<DynamicShadowSystem>("Shadows", sys);

        // The engine sound, horn, effects and radio each get their own AudioSource on their own
        // object.
        CarAudio ca = Add<CarAudio>("CarAudio", sys);
        ca.MyAudioSource = ca.gameObject.AddComponent<AudioSource>();
        CarAudioSystem cas = Add<CarAudioSystem>("CarSounds", sys);
        cas.HornSource = Source(cas.gameObject, "Horn", 1);
        cas.EffectSource = cas.gameObject.AddComponent<AudioSource>();
        SwipeSystem swipe = Add<SwipeSystem>("Swipe", sys);
        AlarmSystem alarm = Add<AlarmSystem>("Alarm", sys);
        alarm.AlarmObject = Go("AmbulanceAlarm", alarm.transform, false);
        TireTrail trail = Add<TireTrail>("TireTrail", sys);
        trail.Trail = Go("SkidMark", trail.transform, false);
        trail.Trail.AddComponent<TrailRenderer>();
        RadioPlayer radio = Add<RadioPlayer>("Radio", sys);
        radio.MyAudioSource = Source(radio.gameObject, "RadioShow", 30);

        DriverController driver = Add<DriverController>("Driver", sys);
        // The driver gets the same parcel object built above.
        driver.Shipment = ship;
        // The driver's body starts hidden, is tagged Driver and has a 0.6 by 1.8 by 0.6 box. The
        // driver camera hangs 3 up and 4 behind it and is later passed to CoreManager as
        // DriverCamera.
        GameObject walker = driver.DriverObject = Go("DriverBody", driver.transform, false);
        walker.tag = "Driver";
        walker.Box(0.6f, 1.8f, 0.6f);
        driver.DriverTransform = walker.transform;
        GameObject driverCam = Go("DriverCamera", walker.transform).At(0, 3, -4);
        driverCam.AddComponent<Camera>();

        MulctManager fines = Add<MulctManager>("Fines", root);
        GameObject ticket = Go("FineNotice", fines.transform, false);
        // The fine notice starts hidden, and its name and price texts live inside it.
        fines.UIAnimator = fines.gameObject.AddComponent<Animator>().Shows("Show", ticket);
        fines.AbuseNameText = Txt(ticket.transform, "FineName");
        fines.AbusePriceText = Txt(ticket.transform, "FinePrice");

        Transform hud = Go("HUD", root).transform;
        GamePlayHUD gh = Add<GamePlayHUD>("GamePlayHUD", hud);
        // There are six slots, but only 1 to 5 are filled here; slot 0 stays null.
        gh.StatePanels = new GameObject[6];
        gh.StatePanels[1] = Buttons(gh.transform, "StartButtons", "Gas: start the engine");
        gh.StatePanels[2] = Buttons(gh.transform, "DriveButtons", "Gas", "Brake", "Horn", "Handbrake");
        // GetOutButton is a child of the drive panel and is switched on, so it appears whenever
        // that panel is active. GetInButton below stays off inside its panel.
        gh.GetOutButton = Buttons(gh.StatePanels[2].transform, "GetOutButton", "Get out");
        gh.GetOutButton.SetActive(true);
        gh.StatePanels[3] = Buttons(gh.transform, "DriverOutButtons", "Walk left", "Walk right");
        gh.GetInButton = Buttons(gh.StatePanels[3].transform, "GetInButton", "Get in");
        gh.StatePanels[4] = Buttons(gh.transform, "GetOutOrGoButtons", "Get out", "Go");
        gh.StatePanels[5] = Buttons(gh.transform, "WaitButtons", "Wait...");
        gh.LeagueTotalDistanceObj = Go("LeagueDistance", gh.transform, false);
        // The league alert is added hidden and is its own MyGameObject.
        LeagueAlert la = gh.MyLeagueAlert = Add<LeagueAlert>("LeagueAlert", gh.transform, false);
        la.MyGameObject = la.gameObject;
        la.MatchNameText = Txt(la.transform, "LeagueGoal");
        la.NumberText = Txt(la.transform, "LeagueCount");
        CloudMessage cloud = gh.MyCloudMessage = Add<CloudMessage>("CloudMessage", gh.transform);
        cloud.MyGameObject = Go("Cloud", cloud.transform, false);
        Txt(cloud.MyGameObject.transform, "CloudText", "Don't turn the engine off here!");

        SystemHUD sh = Add<SystemHUD>("SystemHUD", hud);
        Transform s = sh.transform;
        // Every page below is built under SystemHUD. Each text belonging to a page is parented
        // inside it, so it hides with the page.
        sh.PausePanel = Page(s, "PausePanel", "Paused");
        sh.PauseButton = Buttons(s, "PauseButton", "Pause");
        sh.RepechagePanel = Page(s, "RepechagePanel", "Crashed! Pay 100 coins to go on?");
        sh.RepechageTimeText = Txt(sh.RepechagePanel.transform, "Countdown");
        sh.QuestDonePanel = Page(s, "QuestDonePanel", "Quest done!");
        sh.QuestTitlesText = Txt(sh.QuestDonePanel.transform, "QuestTitles");
        sh.TelegramPanel = Page(s, "TelegramPanel", "Join our channel for news and gifts");
        sh.GameOverPage = Page(s, "GameOverPage", "Game over");
        sh.MatchCoinText = Txt(sh.GameOverPage.transform, "MatchCoins");
        sh.LeagueLoadingPage = Page(s, "LeagueLoadingPage", "Loading the league...");
        sh.MyEasterEggGiftPage = EggPage(s);
        // The end-of-league and ranking components each get their page as a child object, stored
        // in MyGameObject.
        sh.EndOfLeaguePage = Add<LeagueEndOfLeaguePage>("EndOfLeague", s);
        sh.EndOfLeaguePage.MyGameObject = Page(sh.EndOfLeaguePage.transform, "EndOfLeaguePage", "The league is over");
        sh.LeageRankingPage = Add<LeagueRankingPage>("LeagueRanking", s);
        sh.LeageRankingPage.MyGameObject = Page(sh.LeageRankingPage.transform, "RankingPage", "League table");

        PurchaseQuestionGamePlayUi pq = Add<PurchaseQuestionGamePlayUi>("PurchaseQuestion", hud);
        pq.MyGameObejct = Page(pq.transform, "PurchasePanel", "Buy it now?");
        pq.QuestionText = Txt(pq.MyGameObejct.transform, "Question");
        pq.NotEnoughCoin = Page(pq.transform, "NotEnoughCoinPopup", "Not enough coins");
        // Prices and Titles are parallel by index and match the catalogue items of the same names:
        // handbrake 800, get-out 1000, extra passenger 1500.
        pq.Prices = new[] { 800, 1000, 1500 };
        pq.Titles = new[] { "Handbrake", "Get out of the car", "One more passenger" };

        Mirror mirror = Add<Mirror>("Mirror", hud);
        // These are four parallel slots. Each seat Image is visible, each passenger Image is added
        // hidden, and the GameObject arrays hold the same objects as the Image arrays.
        mirror.MyItemsObj = new GameObject[4];
        mirror.MyItems = new Image[4];
        mirror.MyPassengerObj = new GameObject[4];
        mirror.MyPassengerImg = new Image[4];
        for (int i = 0; i < 4; i++)
        {
            mirror.MyItems[i] = Add<Image>("Seat" + i, mirror.transform);
            mirror.MyItemsObj[i] = mirror.MyItems[i].gameObject;
            mirror.MyPassengerImg[i] = Add<Image>("Passenger" + i, mirror.transform, false);
            mirror.MyPassengerObj[i] = mirror.MyPassengerImg[i].gameObject;
        }
        mirror.Over4Passenger = Go("MorePassengers", mirror.transform, false);
        mirror.PassengerButton = Add<Button>("PassengerButton", mirror.transform);
        mirror.ActiveColor = Color.white;
        mirror.DeactiveColor = Color.black;

        PassengerExitPlan exit = Add<PassengerExitPlan>("ExitPlan", hud);
        exit.RightPlan = Buttons(exit.transform, "ExitRight", "Passenger gets off on the right");
        exit.LeftPlan = Buttons(exit.transform, "ExitLeft", "Passenger gets off on the left");
        NotficationGamePlay note = Add<NotficationGamePlay>("Notification", hud);
        GameObject box = Go("NoticeBox", note.transform, false);
        note.MyAnimator = note.gameObject.AddComponent<Animator>().Shows("Showed", box);
        note.MyText = Txt(box.transform, "NotificationText");
        HUDSectionPreview boards = Add<HUDSectionPreview>("TrafficBoards", hud);
        // Eight strings make four (name, text) pairs, so four boards.
        boards.Boards = Signs(boards.transform, "CrossRoadBoard", "Crossroad ahead", "NoHornBoard", "No honking", "SpeedLimitBoard", "Speed limit", "NoParkBoard", "No stopping");
        // The same pairing applies: four cards from eight strings.
        ShowInformationThings cards = Add<ShowInformationThings>("InfoCards", hud);
        cards.Cards = Signs(cards.transform, "AmbulanceCard", "An ambulance is behind you: make way", "BeggarCard", "A beggar at the window",
            "JumpCard", "A jump ahead: speed up", "PoliceCard", "Police: keep the rules");
        TutorialClass tut = Add<TutorialClass>("Tutorial", hud);
        tut.MyGameObject = Go("TutorialPage", tut.transform, false);
        tut.StepText = Txt(tut.MyGameObject.transform, "TutorialStep");
        tut.Steps = new[] { "Press the gas to drive.", "Your passenger gets off on the left: move to the left lane." };
        BorderColorSystem border = Add<BorderColorSystem>("Border", hud);
        border.BorderImage = border.gameObject.AddComponent<Image>();
        BumpNotfication bump = Add<BumpNotfication>("Bump", hud);
        // The bump sign and both near-miss signs are hidden label groups that also carry the
        // auto-destruct effect component.
        bump.D = Effect(Buttons(bump.transform, "BumpSign", "Speed bump!"));
        bump.MyAudioSource = Source(bump.gameObject, "BumpNotice");
        Mooii mooii = Add<Mooii>("NearMiss", hud);
        mooii.MyEffectRight = Effect(Buttons(mooii.transform, "NearMissRight", "Close one!"));
        mooii.MyEffectLeft = Effect(Buttons(mooii.transform, "NearMissLeft", "Close one!"));
        mooii.MyAudioSource = Source(mooii.gameObject, "NearMiss");
        Transform repair = Go("RepairButtons", hud).transform;
        MenuSceneBuild.RepairButtons(repair);
        // The speed text sits directly on the HUD and is handed to CoreManager as SpeedBoard.
        Text speed = Txt(hud, "Speed");
        // The accident particle is added hidden under the root, with its transform cached.
        CFX_AutoDestructShuriken crash = Add<CFX_AutoDestructShuriken>("AccidentParticle", root, false);
        crash.MyTransform = crash.transform;

        // Every reference assigned below points at an object made earlier in Build, so all of them
        // exist before CoreManager is configured. Its own AudioSource and a hidden no-brake camera
        // are made here.
        CoreManager core = Add<CoreManager>("CoreManager", root);
        core.MyEnvironmentManager = env;
        core.MyEnvironmentAdmin = admin;
        core.MyEOMaker = eo;
        core.MyCameraSystem = cams;
        core.MySwipeSystem = swipe;
        core.MyAlarmSystem = alarm;
        core.MyTireTrail = trail;
        core.MyRadioPlayer = radio;
        core.MyDriverController = driver;
        core.DriverCamera = driverCam;
        core.MyGamePlayHUD = gh;
        core.MySystemHUD = sh;
        core.MyPQUI = pq;
        core.MyMirrorHUD = mirror;
        core.MyPassengerExitPlan = exit;
        core.MyNotfication = note;
        core.MySectionsPreview = boards;
        core.MyShowEOI = cards;
        core.MyTutorialClass = tut;
        core.MyMoooi = mooii;
        core.MyAccidentParticle = crash;
        core.SpeedBoard = speed;
        core.MyAudioSource = Source(core.gameObject, "GameOver", 2);
        core.MinigameNoneBrakeCamera = Go("NoBrakeCamera", core.transform, false);
        core.MinigameNoneBrakeCamera.AddComponent<Camera>();
        // Fill runs on the whole root after CoreManager is wired.
        Fill(root.gameObject);
    }

    /// <summary>
    /// The player's car (NecessaryInfo's three health states): Body (the model goes under it), the lane
    /// arrows and the air trails.
    /// </summary>
    public static GameObject CarPrefab(string name)
    {
        // Called three times by the loader's NecessaryInfo, once per health state. Each call
        // builds an independent car named after its argument, tagged Player, with a 2 by 1.5 by 4
        // box on PlayerLayer.
        CarControler car = Add<CarControler>(name);
        car.tag = "Player";
        car.gameObject.Box(2, 1.5f, 4, PlayerLayer);
        car.CarTransform = car.transform;
        // Body is an empty child carrying its own Animator, separate from the car root.
        car.BodyTransform = Go("Body", car.transform).transform;
        car.BodyAnimator = car.BodyTransform.gameObject.AddComponent<Animator>();
        ArrowSystem arrows = car.MyArrowSystem = Add<ArrowSystem>("Arrows", car.transform);
        arrows.ArrowRight = Go("ArrowRight", arrows.transform, false);
        arrows.ArrowLeft = Go("ArrowLeft", arrows.transform, false);
        AirTrailSystem air = Add<AirTrailSystem>("AirTrails", car.transform);
        // Two air trails sit 1 to each side, 0.5 up and 2 back, at the rear edge of the 4-long
        // box.
        air.MyAirTrails = new[] { Add<TrailRenderer>("TrailLeft", air.transform).At(-1, 0.5f, -2), Add<TrailRenderer>("TrailRight", air.transform).At(1, 0.5f, -2) };
        // The finished car is turned into a prefab, and its GameObject is returned.
        return Prefab(car).gameObject;
    }

    // A traffic car: on layer 8, Stopple, seeing layer 8 and the player's car; rays a lane to each side,
    // just ahead and just behind.
    static ObstacleCar TrafficCar(string name, Transform parent, ObstacleCarType type)
    {
        // Built as a Stopple car with a 2 by 4 footprint on TrafficLayer.
        ObstacleCar c = Thing<ObstacleCar>(name, parent, ObstacleType.Car, ObstacleField.Stopple, TrafficLayer, 2, 4);
        c.MyType = type;
        // Copies whatever Thing left in MyAnimator; Thing fills it only when the object is an
        // Obstacle.
        c.BodyAniamtor = c.MyAnimator;
        // Side ray points are 3 out, the gap between lane centres, so they reach the middle of the
        // neighbouring lane. The front and back points at ±2.5 lie just beyond the box's half
        // length of 2.
        c.RightRaycastPoint = Go("RightRay", c.transform).At(3, 0.5f, 0).transform;
        c.LeftRaycastPoint = Go("LeftRay", c.transform).At(-3, 0.5f, 0).transform;
        c.CenterRaycastPoint = Go("FrontRay", c.transform).At(0, 0.5f, 2.5f).transform;
        c.CenterBackRaycastPoint = Go("BackRay", c.transform).At(0, 0.5f, -2.5f).transform;
        c.MinSpeed = 3;
        c.MaxSpeed = 6;
        c.AccelerationTime = 2;
        // The shift binds tighter than |, so this is (1 << TrafficLayer) | (1 << PlayerLayer): a
        // mask with just those layer bits set.
        c.LayerMasss = 1 << TrafficLayer | 1 << PlayerLayer;
        return c;
    }

    // A pooled road object, inactive until EOMaker places it.
    static T Thing<T>(string name, Transform parent, ObstacleType type, ObstacleField field, int layer = TrafficLayer, float width = 1.2f, float length = 1.2f) where T : EnvironmentObject
    {
        // The object is added inactive, and both cached fields point back at it.
        T o = Add<T>(name, parent, false);
        o.MyGameObject = o.gameObject;
        o.MyTransform = o.transform;
        o.Type = type;
        o.Field = field;
        // Every pooled object gets a box 1.5 high with the given width and length, on TrafficLayer
        // unless a layer is passed.
        o.gameObject.Box(width, 1.5f, length, layer);
        // Only Obstacle subclasses get an Animator here; other types get none.
        if (o is Obstacle ob)
            ob.MyAnimator = o.gameObject.AddComponent<Animator>();
        return o;
    }

    static EnvironmentAdmin.Section Section(SectionType type, float start, float end, Chunk chunk = null)
    {
        // Chunk stays null unless a chunk is passed, which only the crossroad section does.
        return new EnvironmentAdmin.Section { Type = type, Start = start, End = end, Chunk = chunk };
    }

    static void Shade(Transform root, string name, float z, DynamicShadowSystem.ShadowState state)
    {
        // Each marker spans the road at its z with a 14 by 4 by 2 box and records the shadow state
        // for that point.
        ShadowReciever r = Add<ShadowReciever>(name, root).At(0, 0, z);
        r.MyState = state;
        r.gameObject.Box(14, 4, 2);
    }

    // A hidden group of button labels (the console calls the methods the buttons would).
    static GameObject Buttons(Transform parent, string name, params string[] labels)
    {
        // The group starts hidden, and every label under it is a Text carrying the group's own
        // name. With no labels it is just an empty hidden object.
        GameObject g = Go(name, parent, false);
        foreach (string l in labels)
            Txt(g.transform, name, l);
        return g;
    }

    // Hidden signs from (name, text) pairs.
    static GameObject[] Signs(Transform parent, params string[] p)
    {
        // Integer division pairs the strings: 8 strings give 4 signs, and an odd count drops the
        // last string. Even indices are names, odd ones the sign text.
        GameObject[] g = new GameObject[p.Length / 2];
        for (int i = 0; i < g.Length; i++)
            g[i] = Buttons(parent, p[2 * i], p[2 * i + 1]);
        return g;
    }

    // A particle effect, gone a second after it shows.
    static GameObject Effect(GameObject g)
    {
        // Adds the auto-destruct component to the given object and caches its transform, returning
        // the same object so calls can be chained.
        g.AddComponent<CFX_AutoDestructShuriken>().MyTransform = g.transform;
        return g;
    }

    static EasterEggRewardUIBase EggPage(Transform parent)
    {
        // The reward page is added hidden and is its own MyGameObject.
        EasterEggRewardUIBase page = Add<EasterEggRewardUIBase>("EggGiftPage", parent, false);
        page.MyGameObject = page.gameObject;
        Txt(page.transform, "EggGiftTitle", "Open your eggs!");
        page.ParentOfEggs = Go("Eggs", page.transform).AddComponent<RectTransform>();
        // Pairs around the centre: an odd count is shifted by Poses[0], which puts its first egg at 0.
        page.Poses = new List<float> { -75, 75, -225, 225 };
        // The collect button starts hidden; its transform and label are cached.
        page.CorrectButtonObj = Go("CollectButton", page.transform, false);
        page.CorrectButtonObjTransform = page.CorrectButtonObj.transform;
        page.CorrectTextButton = Txt(page.CorrectButtonObjTransform, "CollectLabel");

        // The egg template is created without a parent and becomes the page's Prefab at the end.
        EasterEggRewardUI egg = Go("EggUI").AddComponent<EasterEggRewardUI>();
        egg.MyRectTransform = egg.gameObject.AddComponent<RectTransform>();
        egg.MyButton = egg.gameObject.AddComponent<Button>();
        // Shade is the egg's first child, so the gift image and text added after it draw on top
        // under uGUI sibling order. The handler uses it as BlackBACK.
        Transform shade = Go("Shade", egg.transform).transform;
        egg.ItemImage = Add<Image>("Gift", egg.transform);
        egg.ItemText = Txt(egg.transform, "GiftName");
        egg.CoinText = "coins";
        // The four repair sprites are parallel to the four TextRepairConsumer labels.
        egg.RepairConsumerSprite = Sprites(4);
        egg.TextRepairConsumer = new[] { "Brake pads", "Oil", "Spark plugs", "Tire" };
        egg.NothingText = "Nothing this time";
        // The event handler holds the egg UI, the gift image's transform and the shade.
        EasterEggRewardEventHandler h = egg.gameObject.AddComponent<EasterEggRewardEventHandler>();
        h.ui = egg;
        h.Item = egg.ItemImage.transform;
        h.BlackBACK = shade;
        // The reveal clip plays when the animator is turned on: the backdrop event, then its end.
        Animator a = egg.MyAnimator = egg.gameObject.AddComponent<Animator>();
        a.enabled = false;
        // Event is set at 0.3 and OnEnd at 1 with the same flag, so Event always fires first.
        a.AddEvent("", true, 0.3f, h.Event);
        a.AddEvent("", true, 1, h.OnEnd);
        page.Prefab = Prefab(egg);
        return page;
    }
}
