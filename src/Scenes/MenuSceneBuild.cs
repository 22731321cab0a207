/*
 * Builds the Menu scene in code: a root holding the MenuScene script, a tagged main camera with an
 * animator, and every page as an inactive child linked into its MenuScene field as soon as it is
 * made. Helper builders add the repeated parts, and RepairButtons is public because the Store
 * builder reuses it. Fill runs last over the whole tree, so it only gives blanks to references the
 * steps above left null and never replaces one they set.
 */
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The "Menu" scene: the menu's pages (login, logo, first page, car choice, map choice), the phone,
/// the league pages, the extra rewards and the newspaper of second-hand cars.
/// </summary>
public static class MenuSceneBuild
{
    public static void Build()
    {
        Transform root = Go("Menu").transform;
        MenuScene ms = Add<MenuScene>("MenuScene", root);
        Transform t = ms.transform;
        GameObject cam = Go("MenuCamera", root);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        ms.CamAnimator = cam.AddComponent<Animator>();
        // The camera's moves end by showing the page they went to.
        ms.CamAnimator.AddEvent("State", 1, 0.5f, () => ms.ActiveChunk(UIPanel.FirstPage));
        ms.CamAnimator.AddEvent("State", 2, 0.5f, () => ms.ActiveChunk(UIPanel.SelectCar));

        // Page makes each page inactive with a title text, so every page starts hidden until
        // MenuScene shows it; the Fader made right after needs the page to exist already.
        ms.LoginPage = Page(t, "LoginPage", "Welcome! Enter your name to play.");
        ms.LoginPageAnimator = Fader(ms.LoginPage);
        ms.LogoPanel = Page(t, "LogoPage", "TAXI");
        Txt(ms.LogoPanel.transform, "TapToStart", "Tap to start");
        ms.LogoPageAnimator = Fader(ms.LogoPanel);

        GameObject first = ms.FirstPagePanel = Page(t, "FirstPage", "Taxi driver");
        ms.FirstPageAnimator = Fader(first);
        // The four buttons are only labelled Text children named PlayButton, StoreButton,
        // GarageButton and MinigamesButton; no clicks are wired here.
        foreach (string b in new[] { "Play", "Store", "Garage", "Minigames" })
            Txt(first.transform, b + "Button", b);
        // The mission, rate and league buttons start inactive, so they appear only when the game
        // turns them on.
        ms.AvailbeMissionObj = Go("MissionButton", first.transform, false);
        ms.AvailbeMissionObjText = Txt(ms.AvailbeMissionObj.transform, "MissionText");
        ms.RateButtonObj = Go("RateButton", first.transform, false);
        ms.RateButtonAnimator = ms.RateButtonObj.AddComponent<Animator>();
        ms.RateDialog = Page(t, "RateDialog", "Do you like the game? Rate it!");
        ms.MyGLeagueGameObject = Go("LeagueButton", first.transform, false);
        Txt(ms.MyGLeagueGameObject.transform, "LeagueLabel", "League");
        Newspaper(first.transform);

        GameObject select = ms.SelectCarPanel = Page(t, "SelectCarPage", "Choose your car");
        ms.SelectCarAnimator = Fader(select);
        SelectCarPanel sc = ms.SelectCarPanelScript = select.AddComponent<SelectCarPanel>();
        sc.NameText = Txt(select.transform, "CarName");
        sc.ClassText = Txt(select.transform, "CarClass");
        sc.DetailText = Txt(select.transform, "CarParts");
        // SelectCarPanel subscribes to these buttons' OnRepair in its Start, so they must be
        // linked before the scene runs.
        sc.RepairButtons = RepairButtons(select.transform);

        GameObject maps = ms.SelectMapPanel = Page(t, "SelectMapPage", "Choose a map");
        MapSelectPage mp = ms.MyMapSelectPage = maps.AddComponent<MapSelectPage>();
        Txt(maps.transform, "Map0", "Downtown");
        Txt(maps.transform, "Map1", "Highway");
        // The map info card starts inactive and keeps a back link to the map page that owns it;
        // its animator runs OnEndFadeAnimation 0.3 into the Show=false state.
        NotifPage np = mp.MyNotifPage = Add<NotifPage>("MapInfo", maps.transform, false);
        np.gameObject.AddComponent<RectTransform>();
        np.MyMapSelectPage = mp;
        np.MyAnimator = np.gameObject.AddComponent<Animator>();
        np.MyAnimator.AddEvent("Show", false, 0.3f, np.OnEndFadeAnimation);
        np.TitleText = Txt(np.transform, "MapTitle");
        np.DesxText = Txt(np.transform, "MapDescription");
        np.EnterButtonObj = Go("EnterButton", np.transform);
        Txt(np.EnterButtonObj.transform, "EnterLabel", "Go");
        np.ErrorTextObj = Go("Error", np.transform, false);
        np.ErrorNotifText = Txt(np.ErrorTextObj.transform, "ErrorText");
        // Back hangs under the map page, not under the info card, so hiding the card leaves it in
        // place.
        np.BackObj = Go("Back", maps.transform, false);

        ms.PhonePleaseWait = Page(t, "PhonePleaseWait", "Calling, please wait...");
        ms.PleaseWaitCancellObj = Go("PleaseWaitCancel", ms.PhonePleaseWait.transform, false);
        ms.MyPhone = Add<SoldatroGames.Phone>("Phone", t);
        ms.MainMaterial = new Material();
        ms.Eid97RewardUpdate = 500;

        LeagueEndPageUI end = ms.MyLeagueEndPageUi = Add<LeagueEndPageUI>("LeagueEnd", t);
        end.MyGameObject = Page(end.transform, "LeagueEndPage", "The league is over");
        end.RankText = Txt(end.MyGameObject.transform, "Rank");
        LeagueRewardPageUi reward = ms.MyLeagueRewardPageUI = Add<LeagueRewardPageUi>("LeagueReward", t);
        reward.MyGameObject = Page(reward.transform, "LeagueRewardPage", "You won the league!");
        // One prize object per LeagueState name, each starting hidden. The loop starts at 1, so
        // slot 0 (the enum's first name) stays null, and Fill never fills array slots. For names
        // A, B and C the page gets BPrize and CPrize at slots 1 and 2.
        string[] states = System.Enum.GetNames(typeof(SoldatroGames.LeagueState));
        reward.StateObjects = new GameObject[states.Length];
        for (int i = 1; i < states.Length; i++)
            reward.StateObjects[i] = Txt(reward.MyGameObject.transform, states[i] + "Prize", states[i] + " prize", false).gameObject;

        ExtraRewards ex = Add<ExtraRewards>("ExtraRewards", t);
        ex.MyGameObjectPanel = Page(ex.transform, "ExtraRewardsPanel", "Extra rewards");
        ex.DistanceExtraWindow = Window(ex, ExtraRewardWindow.type.Distance, "Drive 500,000 m: a classic Benz");
        ex.NazarDriverExtraWindow = Window(ex, ExtraRewardWindow.type.NazarDriver, "Watch 200 videos: driver Old Nazar");
        // Fill must come last: run earlier, it would make blank children for fields that are
        // assigned further down, leaving stray objects in the tree.
        Fill(root.gameObject);
    }

    // A page's animator; the end of its hide clip hides the page.
    static Animator Fader(GameObject page)
    {
        Animator a = page.AddComponent<Animator>();
        a.AddEvent("Show", false, 0.3f, () => page.SetActive(false));
        return a;
    }

    /// <summary>
    /// Makes four buttons, one per Consumables value 0 to 3, each named from that value's enum
    /// name, with four blank sprites and a label. Both the Menu's car choice and the Store's My
    /// cars tab get a set made here.
    /// </summary>
    public static EasterEggConsumableRepairButton[] RepairButtons(Transform parent)
    {
        EasterEggConsumableRepairButton[] r = new EasterEggConsumableRepairButton[4];
        for (int i = 0; i < 4; i++)
        {
            r[i] = Add<EasterEggConsumableRepairButton>("Repair" + (Consumables)i, parent);
            r[i].MyType = (Consumables)i;
            r[i].Sprites = Sprites(4);
            Txt(r[i].transform, "RepairLabel" + i, "Repair the " + (Consumables)i + " with a gift");
        }
        return r;
    }

    /// <summary>
    /// Builds one reward window under the extra rewards panel, with its type and a back link to ex.
    /// The claim, left-to-go and tick parts start hidden so the window script can pick which one
    /// shows, while the bar starts active. The TimeWaiter's save key includes the type's name, so
    /// each window keeps its own saved time.
    /// </summary>
    static ExtraRewardWindow Window(ExtraRewards ex, ExtraRewardWindow.type type, string title)
    {
        ExtraRewardWindow w = Add<ExtraRewardWindow>(type + "Reward", ex.MyGameObjectPanel.transform);
        w.CurrentType = type;
        w.Parent = ex;
        Txt(w.transform, type + "Title", title);
        w.FullObj = Go("Claim", w.transform, false);
        Txt(w.FullObj.transform, "ClaimLabel", "Claim");
        w.NonFullObj = Go("Left", w.transform, false);
        w.CurrentValueText = Txt(w.NonFullObj.transform, type + "Left");
        w.TickObj = Go("Tick", w.transform, false);
        Txt(w.TickObj.transform, "TickLabel", "Claimed");
        w.GreenBarRectTransform = Go("Bar", w.transform).AddComponent<RectTransform>();
        w.MyTimeWaiter = w.gameObject.AddComponent<TimeWaiter>();
        w.MyTimeWaiter.SaveKey = type + "AdTime";
        return w;
    }

    /// <summary>
    /// Builds the newspaper under parent: an ad content area, a hidden buy panel and one ad
    /// template. The template is made with no parent, so the scene root's final Fill never reaches
    /// it; Prefab fills it itself before Rozname keeps it as AgahiPrefab.
    /// </summary>
    static void Newspaper(Transform parent)
    {
        Rozname rz = Add<Rozname>("Newspaper", parent);
        rz.Content = Go("Ads", rz.transform).AddComponent<RectTransform>();
        rz.BuyPanel = Page(rz.transform, "BuyPanel", "Buy this car?");
        rz.BuyNameText = Txt(rz.BuyPanel.transform, "BuyName");
        rz.BuyPriceText = Txt(rz.BuyPanel.transform, "BuyPrice");
        AgahiButton a = Go("Ad", null).AddComponent<AgahiButton>();
        a.gameObject.AddComponent<RectTransform>();
        a.TitleText = Txt(a.transform, "AdTitle");
        a.DescriptionText = Txt(a.transform, "AdText");
        a.PriceText = Txt(a.transform, "AdPrice");
        a.MyButton = a.gameObject.AddComponent<Button>();
        a.MyLock = Go("Sold", a.transform, false);
        Txt(a.MyLock.transform, "SoldLabel", "Sold");
        a.MyDayere = Go("Circle", a.transform, false);
        a.ZirDayere = Go("CircleMark", a.transform).AddComponent<RectTransform>();
        rz.AgahiPrefab = Prefab(a);
    }
}
