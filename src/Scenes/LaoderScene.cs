/*
 * Builds the persistent loader hierarchy in code. It creates one "Loader" root holding the data,
 * player, economy, quest, league, dialog, audio and ad systems, each made with SceneKit's Add and
 * then given fixed content. Build runs top to bottom, and the order matters. Catalogue fills
 * DataBase first because MainManager's minigame offsets and default match read db.Car. The map
 * list is built before the default match takes its first map. The static helpers only build
 * values, except that Necessary also calls MapScene.CarPrefab to make the player's three car
 * states, and Fill(root) runs once every child exists.
 */
using System.Collections.Generic;
using UnityEngine;
using static SceneKit;

/// <summary>
/// The "Laoder" scene: the systems kept across scenes, under one root kept by DontDestroyOnLoadScript.
/// </summary>
public static class LaoderScene
{
    public static void Build()
    {
        // Every system below is parented to this root's transform t, so the whole set shares the
        // root's lifetime.
        GameObject root = Go("Loader");
        // The script gets the root itself as MyGameObject, so the object it acts on is the root,
        // and with it every child added below.
        root.AddComponent<DontDestroyOnLoadScript>().MyGameObject = root;
        Transform t = root.transform;

        DataBase db = Add<DataBase>("DataBase", t);
        // This must come before anything reads db.Car. The minigame offsets and the default match
        // below index db.Car[0] to db.Car[2], which would throw if the catalogue were filled
        // later.
        Catalogue(db);
        PlayerInformation pi = Add<PlayerInformation>("PlayerInformation", t);
        // The ad panel: on, set on 1 January 2025 (seconds) for a day.
        pi.Adveritised = true;
        pi.CurrentAds = new PlayerInformation.Ads { SetedTime = 63871286400, EndTimeLength = 86400 };
        Add<StatisticsData>("StatisticsData", t);
        // Necessary also builds three CarControler prefabs through MapScene.CarPrefab, so building
        // the loader creates the Map scene's car states too.
        Necessary(Add<NecessaryInfo>("NecessaryInfo", t));

        MainManager mm = Add<MainManager>("MainManager", t);
        mm.MyMenuMusic = Add<MenuMusic>("MenuMusic", mm.transform);
        mm.MyMenuMusic.MyAudioSource = Source(mm.MyMenuMusic.gameObject, "MenuSong", 90, true);
        // The chained assignment stores the same component in both news and mm.MyNewsPaperFeed.
        NewspaperDescription news = mm.MyNewsPaperFeed = Add<NewspaperDescription>("Newspaper", mm.transform);
        news.descs = new[] { Rtl("Rain is coming this week"), Rtl("Fuel gets cheaper|Fuel prices stay the same"), Rtl("The city opens a new bridge"), Rtl("Traffic is light on Friday") };
        news.combineItems = 2;
        MapManager maps = mm.MyMapManager = Add<MapManager>("Maps", mm.transform);
        // Maps[0] is the map the default match takes, so reordering this array changes what a
        // direct Map load plays.
        maps.Maps = new[]
        {
            new MapManager.Map { FarsiTitle = Rtl("Downtown"), FarsiDesc = Rtl("Busy streets, many passengers."), TextureName = "MapTexture1", MinClass = 1 },
            new MapManager.Map { FarsiTitle = Rtl("Highway"), FarsiDesc = Rtl("A fast road for better cars."), TextureName = "MapTexture2", MinClass = 2 },
        };
        mm.MyPersianTime = Add<PersianTime>("PersianTime", mm.transform);
        mm.VersionTestText = Txt(mm.transform, "Version", "Version *");
        mm.LogTest = Txt(mm.transform, "DebugLog", "", false);
        // LogText and LogTest point at the same Text, which is created hidden.
        mm.LogText = mm.LogTest;
        mm.ShowDailyRewardEid = true;
        mm.TimesToSuggestRate = new[] { 30, 90, 240 };
        // There is one entry per taxi at db.Car[0] to db.Car[2] (Peugeot206, Samand, Pride). Each
        // copies that car's Name and MyType and uses the same offset (0, 1.2, 0.3). The fixed
        // count 3 assumes the catalogue holds at least three cars.
        mm.MinigameNoneBrakeOffset = new MainManager.NoneBrakeMinigameOffsetCars[3];
        for (int i = 0; i < 3; i++)
            mm.MinigameNoneBrakeOffset[i] = new MainManager.NoneBrakeMinigameOffsetCars { Name = db.Car[i].Name, Type = db.Car[i].MyType, Offset = new Vector3(0, 1.2f, 0.3f) };
        // The match a direct Map load plays (the Menu's map page sets it for a real match).
        mm.CurrentMacth.Car = db.Car[0];
        mm.CurrentMacth.CurrentMap = maps.Maps[0];

        SceneLoader sl = Add<SceneLoader>("SceneLoader", t);
        // The scene loader starts with Splash recorded as the current scene.
        sl.CurrentScene = Scenes.Splash;
        // The black page starts hidden and is driven by the animator added next.
        GameObject black = sl.BlackPageGameobject = Go("BlackPage", sl.transform, false);
        Animator fade = sl.BlackPageAnimator = black.AddComponent<Animator>();
        // Both handlers hang off the same "Show" clip at 0.5 and differ only in the boolean
        // argument. EndShowing goes with true and DeactiveBlackPage with false.
        fade.AddEvent("Show", true, 0.5f, sl.EndShowing);
        fade.AddEvent("Show", false, 0.5f, sl.DeactiveBlackPage);
        // ScreenTouchBlock starts hidden, like the black page.
        sl.ScreenTouchBlock = Go("ScreenTouchBlock", sl.transform, false);
        Tip tip = sl.MyTips = Add<Tip>("Tip", sl.transform);
        // The tip page is a hidden child of the Tip object. The tip text sits inside that page, so
        // it shows and hides with it.
        tip.MyGameObject = Go("TipPage", tip.transform, false);
        Txt(tip.MyGameObject.transform, "TipText", "Tip: honk and slow cars ahead move over.");

        QuestManager qm = Add<QuestManager>("QuestManager", t);
        // The first five quests use the Quest helper. The HornForCar quest is written out in full
        // because it alone also needs a Car, which the helper cannot set.
        qm.Quests = new List<QuestManager.Quest>
        {
            Quest("Honk 10 times", QuestManager.QuestType.Horn, 10),
            Quest("Pass 3 cars closely", QuestManager.QuestType.NearMiss, 3),
            Quest("Earn 500 coins", QuestManager.QuestType.EarnMoney, 500),
            Quest("Play 3 matches", QuestManager.QuestType.Play, 3),
            Quest("Buy something in the store", QuestManager.QuestType.StoreBuy, 1),
            new QuestManager.Quest { Title = "Honk at a Samand 3 times", Type = QuestManager.QuestType.HornForCar, Car = CarType.TaxiSamand, Target = 3 },
        };
        LeagueRewards lr = Add<LeagueRewards>("LeagueRewards", t);
        // Only the distance league sets IsAll; the other two leave it at its default.
        lr.LeagueMatchs = new[]
        {
            new LeagueRewards.LeagueMatch { FarsiName = "Most passengers picked up", Type = LeagueRewards.LeagueType.PassengerPickUpMatch },
            new LeagueRewards.LeagueMatch { FarsiName = "Longest distance", Type = LeagueRewards.LeagueType.TotalDistanceAll, IsAll = true },
            new LeagueRewards.LeagueMatch { FarsiName = "Most close passes", Type = LeagueRewards.LeagueType.MooiiMatch },
        };

        CoinSystem coins = Add<CoinSystem>("CoinSystem", t);
        coins.CoinBoard = Go("CoinBoard", coins.transform, false);
        coins.CoinText = Txt(coins.CoinBoard.transform, "Coins");
        coins.GamePlayCoin = Go("GamePlayCoin", coins.transform, false);
        coins.GamePlayCoinText = Txt(coins.GamePlayCoin.transform, "MatchCoins");
        // The settings page is parented to the loader root t, not to the SettingsInformation
        // object, and only a reference to it is stored in Panel.
        Add<SettingsInformation>("SettingsInformation", t).Panel = Page(t, "SettingsPanel", "Settings");

        SubDialogSystem sd = Add<SubDialogSystem>("SubDialogSystem", t);
        sd.Panel = Go("DialogPanel", sd.transform, false);
        sd.TitleText = Txt(sd.Panel.transform, "DialogTitle");
        sd.MessageText = Txt(sd.Panel.transform, "DialogMessage");
        // Sixteen messages are kept in this exact order, so code that reads them by position
        // depends on it.
        sd.Messages = new[]
        {
            "Not enough coins.", "", "Watch a video to get coins?", "Thanks for watching, here are your coins.", "No video is available now.",
            "No player has this number.", "Friend request sent.", "Your friend's list is full.", "Your friend list is full.",
            "This number is already your friend.", "The server does not answer.", "That is your own number.", "This number is not available.",
            "A new version of the game is out.", "Update the game to play the new missions.", "Do you want to quit?",
        };
        ShowThingsSystem st = Add<ShowThingsSystem>("ShowThingsSystem", t);
        st.Page = Go("YouGotPage", st.transform, false);
        // The item image and text live inside the hidden page, so they appear only when the page
        // is turned on.
        st.ItemImage = Add<UnityEngine.UI.Image>("YouGotImage", st.Page.transform);
        st.ItemText = Txt(st.Page.transform, "YouGot");
        Add<UserManager>("UserManager", t);
        // This writes through CurrentFeatures straight after Add. CurrentFeatures must therefore
        // already be non-null when the component is created, or this line throws.
        Add<FeaturesSystem>("FeaturesSystem", t).CurrentFeatures.DailyReward = true;
        DailyRewardSystem daily = Add<DailyRewardSystem>("DailyRewardSystem", t);
        daily.Panel = Page(daily.transform, "DailyRewardPanel", "Daily reward: 100 coins");
        Add<RadioSystem>("RadioSystem", t);

        DriverVoices dv = Add<DriverVoices>("DriverVoices", t);
        // AudioManager and its AudioSource Player sit on DriverVoices' own object, next to the
        // dialogs they play.
        AudioManager am = dv.gameObject.AddComponent<AudioManager>();
        am.Player = dv.gameObject.AddComponent<AudioSource>();
        // There is one dialog per DriverDiloges member, in the order Enum.GetNames returns them
        // (by underlying value). Adding a member adds an entry, which needs clips named after it.
        string[] lines = System.Enum.GetNames(typeof(DriverVoices.DriverDiloges));
        dv.Dialogs = new AudioManager.AudioPart[lines.Length];
        // Each entry gets two clips named after the member plus 1 and 2, each of length 1.5. A
        // member X yields X1 and X2, with MaxWait 3.
        for (int i = 0; i < lines.Length; i++)
            dv.Dialogs[i] = new AudioManager.AudioPart { Name = lines[i], Clip = new[] { Clip(lines[i] + "1", 1.5f), Clip(lines[i] + "2", 1.5f) }, MaxWait = 3 };

        // Each minigame's Name is its enum name, so ParkDobl is named "ParkDobl".
        Add<MinigamesData>("MinigamesData", t).Data = new[]
        {
            new MinigamesData.MinigameData { Type = MinigameType.ParkDobl, Name = MinigameType.ParkDobl.ToString() },
            new MinigamesData.MinigameData { Type = MinigameType.LayiBazi, Name = MinigameType.LayiBazi.ToString() },
        };
        InterestialAdManager ads = Add<InterestialAdManager>("Ads", t);
        ads.isTestMode = true;
        ads.systemName = "none";
        // Both ad helpers are children of the ad manager. They are listed in Systems in the order
        // dgad, then tapsell.
        DgAdHelper dg = Add<DgAdHelper>("Dgad", ads.transform);
        dg.systemName = "dgad";
        TapsellHelper ts = Add<TapsellHelper>("Tapsell", ads.transform);
        ts.systemName = "tapsell";
        ts.tapsellKey = "TAPSELL_KEY";
        ads.Systems = new InterestialAdSystemBase[] { dg, ts };
        // TaplighHelper and GlimGamesProduct sit directly under the root, outside the manager's
        // Systems list.
        Add<TaplighHelper>("Tapligh", t).IsTest = true;
        Add<GlimGames.GlimGamesProduct>("GlimGames", t);

        // The ad test panels (debug pages).
        GameObject test = Go("AdTestPanel", t, true);
        AdTest at = test.AddComponent<AdTest>();
        at.Log = Txt(test.transform, "AdLog");
        at.Av = Txt(test.transform, "AdAvailable");
        at.FocousTest = Txt(test.transform, "FocusLog");
        // SceneController on the test panel gets the same ad manager built above.
        test.AddComponent<SceneController>().manager = ads;
        // Called last, once every child under root exists.
        Fill(root);
    }

    /// <summary>
    /// Makes a plain quest with no Car; only title, type and target are set.
    /// </summary>
    static QuestManager.Quest Quest(string title, QuestManager.QuestType type, int target)
    {
        return new QuestManager.Quest { Title = title, Type = type, Target = target };
    }

    /// <summary>
    /// Each car gets its own model object named name plus "Model", so Samand becomes SamandModel.
    /// The model is created without a parent and passed to Engine.Prefab before being stored as the
    /// item's Prefab.
    /// </summary>
    static DataBase.CarItem Car(string name, string farsi, CarType type, int cls, int price, bool inStore)
    {
        GameObject model = Go(name + "Model");
        Engine.Prefab(model);
        return new DataBase.CarItem { Name = name, FarsiName = farsi, MyType = type, Class = cls, Price = price, AvailableInStore = inStore, Prefab = model };
    }

    /// <summary>
    /// inStore defaults to true, so callers pass it only to keep an item out of the store.
    /// </summary>
    static DataBase.Decoration Item(string name, string farsi, int price, bool inStore = true)
    {
        return new DataBase.Decoration { Name = name, FarsiName = farsi, Price = price, AvailableInStore = inStore };
    }

    /// <summary>
    /// Makes one decoration per label, named name plus its index and priced i*i*500 + i*500. For
    /// three labels the prices are 0, 1000 and 3000, so the first tier is free and in the store.
    /// </summary>
    static DataBase.Decoration[] Tiers(string name, params string[] farsi)
    {
        DataBase.Decoration[] d = new DataBase.Decoration[farsi.Length];
        for (int i = 0; i < d.Length; i++)
            d[i] = Item(name + i, farsi[i], i * i * 500 + i * 500);
        return d;
    }

    static void Catalogue(DataBase db)
    {
        // Order matters here: db.Car[0] is the default match's car, and [0] to [2] are the three
        // taxis used for the minigame offsets. The two personal cars cost 0 and are kept out of
        // the store.
        db.Car = new[]
        {
            Car("Peugeot206", "Peugeot 206 taxi", CarType.TaxiPeugeot206, 1, 0, true),
            Car("Samand", "Samand taxi", CarType.TaxiSamand, 2, 6000, true),
            Car("Pride", "Pride taxi", CarType.TaxiPride, 1, 3000, true),
            Car("OldBenz", "Classic Benz", CarType.PersonalOldBenz, 3, 0, false),
            Car("Camaro", "Camaro", CarType.PersonalChevroletCamaro, 3, 0, false),
        };
        // Second-hand cars also stay out of the store.
        db.SecondHandCars = new[]
        {
            Car("UsedPride", "Old Pride", CarType.TaxiPride, 1, 1500, false),
            Car("UsedSamand", "Old Samand", CarType.TaxiSamand, 2, 2500, false),
        };
        string[] drivers = { "Ali", "Reza", "Sara", "Hassan", "Old Nazar" };
        db.Drivers = new DataBase.Decoration[drivers.Length];
        for (int i = 0; i < drivers.Length; i++)
        {
            // Drivers are priced at i*800, giving 0, 800, 1600, 2400 and 3200. They are in the
            // store only while i < 4, so the fifth driver cannot be bought there.
            db.Drivers[i] = Item("Driver" + i, drivers[i], i * 800, i < 4);
            // Each driver also gets a model object named DriverModel plus its index. Its transform
            // is cached in MyTransform, it is made a prefab, and it is linked to the decoration as
            // DriverPrefab.
            DriverIstance d = Go("DriverModel" + i).AddComponent<DriverIstance>();
            d.MyTransform = d.transform;
            Engine.Prefab(d.gameObject);
            db.Drivers[i].DriverPrefab = d.gameObject;
        }
        db.Musics = new[] { Item("Music1", "Pop song", 500), Item("Music2", "Old song", 700) };
        db.Horns = new[] { Item("Horn1", "Two-tone horn", 300), Item("Horn2", "Truck horn", 600) };
        db.GetOutDriver = Item("GetOutDriver", "Get out of the car", 1000);
        db.HandBrake = Item("HandBrake", "Handbrake", 800);
        db.PlusPassenger = Item("PlusPassenger", "One more passenger", 1500);
        db.AdsClear = Item("AdsClear", "No ads", 50000);
        // The no-ads item is the only one marked CashPrice.
        db.AdsClear.CashPrice = true;
        // There are five decoration groups of three tiers each, all priced 0, 1000 and 3000 by
        // Tiers.
        db.DChairCover = Tiers("ChairCover", "Plain seat cover", "Leather seat cover", "Velvet seat cover");
        db.DRadio = Tiers("Radio", "Old radio", "FM radio", "Digital radio");
        db.DBogir = Tiers("Bogir", "Plain bumper", "Chrome bumper", "Sport bumper");
        db.DMirror = Tiers("Mirror", "Plain mirror", "Chrome mirror", "Sport mirror");
        db.DFarmon = Tiers("Farmon", "Plain wheel", "Leather wheel", "Sport wheel");
    }

    static void Necessary(NecessaryInfo ni)
    {
        ni.TrafficAbused = new[]
        {
            new NecessaryInfo.AbuseInfo { FarsiName = "Speeding", Type = Abuse.Overspeed, Price = 200 },
            new NecessaryInfo.AbuseInfo { FarsiName = "Honking in a quiet street", Type = Abuse.Horn, Price = 100 },
            new NecessaryInfo.AbuseInfo { FarsiName = "Stopping where stopping is banned", Type = Abuse.Stop, Price = 150 },
        };
        ni.FarsiCoinName = "coins";
        // These are three separate CarControler prefabs, one per health state. Each is fully built
        // by MapScene.CarPrefab under its own name.
        ni.CarControlerHealthFull = MapScene.CarPrefab("Taxi");
        ni.CarControlerHalfHealth = MapScene.CarPrefab("TaxiDented");
        ni.CarControlerRuined = MapScene.CarPrefab("TaxiWrecked");
        // There is one clip set per taxi engine sound; clip names follow the CarAudioType names
        // through Sound.
        ni.CarAudioSources = new[] { Sound(CarAudioType.Peugeot), Sound(CarAudioType.Samand), Sound(CarAudioType.Pride) };
        ni.AgahiDetailsClass = new[]
        {
            new NecessaryInfo.AgahiTitlesClass { Title = Rtl("* for sale") },
            new NecessaryInfo.AgahiTitlesClass { Title = Rtl("Clean * going cheap") },
            new NecessaryInfo.AgahiTitlesClass { Title = Rtl("* in good shape") },
        };
        // Entry positions exist only for the three taxi types; the two personal cars have none
        // here.
        ni.PassegerEnterPosCars = new[]
        {
            new NecessaryInfo.EnterPosesOfCars { Type = CarType.TaxiPeugeot206, Pos = new Vector3(1.2f, 0, 0.3f) },
            new NecessaryInfo.EnterPosesOfCars { Type = CarType.TaxiSamand, Pos = new Vector3(1.3f, 0, 0.4f) },
            new NecessaryInfo.EnterPosesOfCars { Type = CarType.TaxiPride, Pos = new Vector3(1.2f, 0, 0.2f) },
        };
    }

    /// <summary>
    /// Makes six clips named after the car sound plus a fixed suffix; Moving and Idle get length 2,
    /// the rest 1. For Peugeot this gives PeugeotStarting, PeugeotStart, PeugeotStartMove,
    /// PeugeotMoving, PeugeotBrake and PeugeotIdle.
    /// </summary>
    static CarAudioSource EngineClips(string name)
    {
        return new CarAudioSource
        {
            StartingClip = Clip(name + "Starting", 1), StartClip = Clip(name + "Start", 1), StartMoveClip = Clip(name + "StartMove", 1),
            MovingClip = Clip(name + "Moving", 2), BrakeClip = Clip(name + "Brake", 1), IdleClip = Clip(name + "Idle", 2),
        };
    }

    static NecessaryInfo.CarAudioSourceClass Sound(CarAudioType type)
    {
        // Uses type.ToString(), so renaming a CarAudioType member renames every clip built for it.
        return new NecessaryInfo.CarAudioSourceClass { Type = type, MySource = EngineClips(type.ToString()) };
    }
}
