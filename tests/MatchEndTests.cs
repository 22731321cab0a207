/*
 * Plays a match on the Map to its end and checks which end screen opens and in what order: egg
 * gifts, quest panel, ad panel (Telegram) and game over, then the menu or a new match. Helpers set
 * up each cause: Honk completes a quest, Eggs collects eggs by index, Ad sets when the ad was
 * placed and for how long, and Refuse ends the match by declining the second chance. Later tests
 * check the egg screen's one-at-a-time opening, the bands and values GetEasterGift draws by seed
 * and by the decoration tiers left, and the repair buttons for egg items, which MapWithItems
 * grants before the Map loads.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static CoreManager;

// The Map's end of the match (end sequence, egg screen, gift draw, egg repair items, ad panel timing).
public class MatchEndTests
{
    static CoreManager Core => CoreManager.Instance;
    static SystemHUD Hud => CoreManager.Instance.MySystemHUD;

    // Completes the quest "Honk 10 times".
    static void Honk(Game g)
    {
        for (int i = 0; i < 10; i++)
            g.Run("call GamePlayHUD.HornDown", "call GamePlayHUD.HornUp");
    }

    static void Eggs(Game g, int n)
    {
        // The eggs are collected with indices 0 to n-1.
        for (int i = 0; i < n; i++)
            g.Run("call CoreManager.AddEasterNumber " + i);
    }

    /// <summary>
    /// The player is wasted and the second chance refused, which ends the match and starts the end
    /// sequence.
    /// </summary>
    static void Refuse(Game g) => g.Run("call CoreManager.PlayerWasted", "frames 1", "call SystemHUD.RefuseRepechage", "frames 1");

    // The ad was set secondsAgo (whole seconds) for length seconds.
    static void Ad(long secondsAgo, long length, bool advertised = true)
    {
        PlayerInformation p = PlayerInformation.Instance;
        p.Adveritised = advertised;
        // Dividing ticks by TicksPerSecond gives whole seconds, so Ad(100, 30) makes an ad that
        // ended 70 s ago.
        p.CurrentAds.SetedTime = DateTime.Now.Ticks / TimeSpan.TicksPerSecond - secondsAgo;
        p.CurrentAds.EndTimeLength = length;
    }

    [Fact]
    public void CountdownEndGoesToQuestPanelThenGameOverThenMenu()
    {
        using Game g = Game.Map();
        // After 120 frames of driving the match earns 70 coins, which the game-over page later
        // lists.
        g.Run("call GamePlayHUD.GasDown", "frames 120", "call CoreManager.AddCoin 70");
        Honk(g);
        AudioSource radio = Core.MyRadioPlayer.MyAudioSource;
        Assert.True(radio.isPlaying);
        // Being wasted starts a countdown; 320 frames later the end sequence opens the quest panel
        // for the honk quest.
        g.Run("call CoreManager.PlayerWasted", "frames 320");
        Assert.Equal(GameState.Quest, Core.CurrentGameState);
        Assert.Contains("QuestTitles: Honk 10 times", g.Run("show"));
        g.Run("call SystemHUD.CloseQuestPanel", "frames 1");
        // The Loader's ad panel is due.
        Assert.Equal(GameState.Telegram, Core.CurrentGameState);
        // Closing the ad panel reaches game over: the radio stops, the manager's own audio plays
        // and the Play quest counts this match once.
        string shown = g.Run("call SystemHUD.CloseTelegram", "frames 1", "show");
        Assert.Equal(GameState.GameOver, Core.CurrentGameState);
        Assert.Contains("MatchCoins: 70", shown);
        Assert.False(radio.isPlaying);
        Assert.True(Core.MyAudioSource.isPlaying);
        Assert.Equal(1, QuestManager.Instance.Quests.Find(q => q.Type == QuestManager.QuestType.Play).Progress);
        // Two hundred frames after GoMenu, the Menu scene is active.
        g.Run("call SystemHUD.GoMenu", "frames 200");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Empty(g.Errors);
    }

    /// <summary>
    /// Eggs come before the quest panel, the quest panel before a due ad, and game over comes last.
    /// </summary>
    [Theory]
    [InlineData(2, true, true, GameState.EasterEgg)]
    [InlineData(0, true, true, GameState.Quest)]
    [InlineData(0, false, true, GameState.Telegram)]
    [InlineData(0, false, false, GameState.GameOver)]
    public void EndSequenceOpensTheFirstDueScreen(int eggs, bool quest, bool ad, GameState expected)
    {
        using Game g = Game.Map();
        Eggs(g, eggs);
        if (quest)
            Honk(g);
        // The ad ended 70 s ago, so the panel is due only when advertised is true.
        Ad(100, 30, ad);
        Refuse(g);
        Assert.Equal(expected, Core.CurrentGameState);
        GameObject page = expected == GameState.EasterEgg ? Hud.MyEasterEggGiftPage.MyGameObject : expected == GameState.Quest ? Hud.QuestDonePanel
            : expected == GameState.Telegram ? Hud.TelegramPanel : Hud.GameOverPage;
        Assert.True(page.activeSelf);
        // The egg page holds as many eggs as were collected, even when it doesn't open.
        Assert.Equal(eggs, Hud.MyEasterEggGiftPage.MyEggs.Count);
    }

    [Fact]
    public void NoBrakeMinigameGoesStraightToGameOverAndPlaysAgain()
    {
        using Game g = Game.Map(true);
        // Eggs, a done quest and a due ad are all skipped in the minigame.
        Eggs(g, 2);
        Honk(g);
        Ad(100, 30);
        Refuse(g);
        Assert.Equal(GameState.GameOver, Core.CurrentGameState);
        Assert.True(Hud.GameOverPage.activeSelf);
        Assert.False(Hud.MyEasterEggGiftPage.MyGameObject.activeSelf);
        // Two rounds of PlayAgain each reload the Map into Play.
        g.Run("call SystemHUD.PlayAgain", "frames 240", "call SystemHUD.PlayAgain", "frames 240");
        Assert.Equal("Map", SceneManager.GetActiveScene().name);
        Assert.Equal(GameState.Play, Core.CurrentGameState);
        // Only the live match listens to the league's goals.
        Assert.Single(((Delegate)typeof(LeagueRewards).GetField("OnAddValue", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(LeagueRewards.Instance)).GetInvocationList());
    }

    // The match's end completes "Play 3 matches" at 2 of 3: the quest panel opens.
    [Fact]
    public void AQuestThatTheMatchEndCompletesOpensTheQuestPanel()
    {
        using Game g = Game.Map();
        // At 2 of 3, the match's end brings "Play 3 matches" to 3.
        QuestManager.Instance.Quests.Find(q => q.Type == QuestManager.QuestType.Play).Progress = 2;
        Refuse(g);
        Assert.Equal(GameState.Quest, Core.CurrentGameState);
    }

    [Fact]
    public void QuestPanelCloseGoesToTheDueAdPanelWhoseCloseEndsTheGame()
    {
        using Game g = Game.Map();
        Honk(g);
        // Placed 30 s ago for 30 s, the ad's end is now, so the panel is due.
        Ad(30, 30);
        Refuse(g);
        g.Run("call SystemHUD.CloseQuestPanel", "frames 1");
        Assert.Equal(GameState.Telegram, Core.CurrentGameState);
        Assert.True(Hud.TelegramPanel.activeSelf);
        Assert.False(Hud.QuestDonePanel.activeSelf);
        g.Run("call SystemHUD.CloseTelegram", "frames 1");
        Assert.Equal(GameState.GameOver, Core.CurrentGameState);
        Assert.False(Hud.TelegramPanel.activeSelf);
        Assert.True(Hud.GameOverPage.activeSelf);
    }

    [Fact]
    public void EggScreenOpensOneEggAtATimeAndGivesEachGift()
    {
        using Game g = Game.Map();
        // Four eggs and a done quest, so the quest panel follows the egg screen.
        Eggs(g, 4);
        Honk(g);
        Refuse(g);
        EasterEggRewardUIBase page = Hud.MyEasterEggGiftPage;
        // The eggs are laid out alternately left and right of the centre, 150 apart.
        Assert.Equal(new[] { -75f, 75f, -225f, 225f }, page.MyEggs.Select(e => e.MyRectTransform.anchoredPosition.x));
        // Seeds whose first draw is a coin gift, nothing, a repair item, a decoration.
        int[] seeds = { 34, 132, 52, 75 };
        for (int i = 0; i < 4; i++)
        {
            EasterEggRewardUI egg = page.MyEggs[i];
            // The seed is set right before the click so that the egg's gift draw uses it.
            UnityEngine.Random.InitState(seeds[i]);
            g.Run("call " + egg.name + "/EasterEggRewardUI.OnClick");
            // Clicking the next egg while one is opening is ignored: the current egg stays the
            // first one clicked.
            if (i < 3)
                g.Run("call " + page.MyEggs[i + 1].name + "/EasterEggRewardUI.OnClick");
            Assert.Same(egg, page.CurrentEgg);
            // The button stays hidden for 60 frames; by 100 frames the egg sits centred at three
            // times its scale and the button shows.
            g.Frames(60);
            Assert.False(page.CorrectButtonObj.activeSelf);
            g.Frames(40);
            Assert.Equal(Vector2.zero, egg.MyRectTransform.anchoredPosition);
            Assert.Equal(3, egg.MyRectTransform.localScale.x);
            Assert.True(page.CorrectButtonObj.activeSelf);
            EasterGift gift = egg.MyGift;
            // The ints cast to GiftBase give the gift order of the seeds.
            Assert.Equal((GiftBase)new[] { 0, 3, 1, 2 }[i], gift.Type);
            // The button's text differs for the gift with nothing in it.
            Assert.Equal(i == 1 ? "ﻩﺭﺍﺪﻧ ﻝﺎﻜﺷﺍ" : "ﺖﻓﺎﯾﺭﺩ", page.CorrectTextButton.text);
            int coins = MainManager.Instance.Coin;
            g.Run("call EasterEggRewardUIBase.OnCorrectClick");
            // Only the coin gift changes the balance, by its Value; confirming hides the egg and
            // the button.
            Assert.Equal(coins + (i == 0 ? gift.Value : 0), (int)MainManager.Instance.Coin);
            Assert.False(egg.gameObject.activeSelf);
            Assert.False(page.CorrectButtonObj.activeSelf);
        }
        // The repair gift leaves one item of its kind, and the decoration gift one decoration with
        // its tier at index 1 bought.
        Assert.Equal(1, PlayerInformation.Instance.GetEasterEggConsumbaleNumber(page.MyEggs[2].MyGift.RepairConsumables));
        DataBase.DecorationsType d = page.MyEggs[3].MyGift.DecorationGifted;
        Assert.Equal(1, DataBase.Instance.GetDecorationCurrentNumber(d));
        Assert.True(DataBase.Instance.GetDecorationClass(d)[1].Purchased);
        Assert.False(page.MyGameObject.activeSelf);
        // With every egg confirmed the page closes and the quest panel, due from the honks, opens.
        Assert.Equal(GameState.Quest, Core.CurrentGameState);
        Assert.Empty(g.Errors);
    }

    // Shown again, the screen closes on its own new eggs.
    [Fact]
    public void EggScreenShownAgainClosesOnItsNewEggs()
    {
        using Game g = Game.Map();
        Eggs(g, 1);
        Refuse(g);
        EasterEggRewardUIBase page = Hud.MyEasterEggGiftPage;
        for (int i = 0; i < 2; i++)
        {
            // The first pass runs one frame after the refusal; the second reopens the screen with
            // CheckEasterEggGiftAvailbe. Each pass opens the last egg, waits 100 frames and
            // confirms, which must close the page.
            g.Run(i == 1 ? "call CoreManager.CheckEasterEggGiftAvailbe" : "frames 1", "call " + page.MyEggs.Last().name + "/EasterEggRewardUI.OnClick", "frames 100", "call EasterEggRewardUIBase.OnCorrectClick");
            Assert.False(page.MyGameObject.activeSelf);
        }
    }

    static void OwnAllTiers()
    {
        DataBase db = DataBase.Instance;
        // A tier of 2 on every decoration type leaves no decoration tier to give.
        db.CurrentDChairCover = db.CurrentDRadio = db.CurrentDBogir = db.CurrentDMirror = db.CurrentDDFarmon = 2;
    }

    // The seeds' first draws lie next to the bands' ends: 0.489, 0.507, 0.686, 0.713, 0.908, 0.987. With no
    // tiers left the draw is scaled to 0.9.
    [Fact]
    public void GiftBandsFollowTheDrawAndTheTiersLeft()
    {
        using Game g = Game.Map();
        int[] seeds = { 34, 124, 132, 44, 75, 190 };
        // Each seed is set right before one draw, so draw() returns the same types every time it
        // runs.
        Func<GiftBase[]> draw = () => seeds.Select(s => { UnityEngine.Random.InitState(s); return Core.GetEasterGift().Type; }).ToArray();
        GiftBase coin = GiftBase.Coin, none = GiftBase.Nothing, repair = GiftBase.RepairConsmer, decoration = GiftBase.Decoration;
        Assert.Equal(new[] { coin, none, none, repair, decoration, decoration }, draw());
        OwnAllTiers();
        // Scaled by 0.9, the draws become 0.440 and 0.456 (coin), 0.617 and 0.642 (nothing), 0.817
        // and 0.888 (repair), so none reaches the decoration band.
        Assert.Equal(new[] { coin, coin, none, none, repair, repair }, draw());
    }

    [Fact]
    public void GiftValuesCoverTheirRangesAndDecorationsOnlyTypesWithTiersLeft()
    {
        using Game g = Game.Map();
        OwnAllTiers();
        // Radio and Farmon are set back to tier 1, leaving them the only types with a tier left.
        DataBase.Instance.CurrentDRadio = DataBase.Instance.CurrentDDFarmon = 1;
        UnityEngine.Random.InitState(7);
        EasterGift[] gifts = Enumerable.Range(0, 400).Select(_ => Core.GetEasterGift()).ToArray();
        // Range(5, 15) is 5 to 19, so the 400 draws must give every coin value from 500 to 1900 in
        // steps of 100.
        Assert.Equal(Enumerable.Range(5, 15).Select(i => i * 100), gifts.Where(x => x.Type == GiftBase.Coin).Select(x => x.Value).Distinct().OrderBy(v => v));
        Assert.Equal(4, gifts.Where(x => x.Type == GiftBase.RepairConsmer).Select(x => x.RepairConsumables).Distinct().Count());
        // Decorations are drawn only for Radio and Farmon; once all tiers are owned again, no
        // decoration is drawn.
        Assert.Equal(new[] { DataBase.DecorationsType.Radio, DataBase.DecorationsType.Farmon },
            gifts.Where(x => x.Type == GiftBase.Decoration).Select(x => x.DecorationGifted).Distinct().OrderBy(x => x));
        OwnAllTiers();
        Assert.DoesNotContain(Enumerable.Range(0, 400).Select(_ => Core.GetEasterGift()), x => x.Type == GiftBase.Decoration);
    }

    static Game MapWithItems(params string[] items)
    {
        Game g = new Game();
        // Each argument is an item name and a count, granted before the Map loads so that the
        // repair buttons exist from the start.
        foreach (string i in items)
            g.Run("call PlayerInformation.SetEasterEggConsumbaleNumber " + i);
        g.Run("call SceneLoader.Load Map");
        g.OnMap();
        return g;
    }

    [Fact]
    public void RepairButtonFillsTheMatchCarPartAndHidesWhenNoneRemain()
    {
        using Game g = MapWithItems("Tire 1", "Oil 2");
        DataBase.CarItem car = MainManager.Instance.CurrentMacth.Car;
        // Both parts start at 40, and one use fills a part to 100.
        car.TireValue = car.OilValue = 40;
        string shown = g.Run("show");
        Assert.Contains("RepairLabel3", shown);
        Assert.Contains("RepairLabel1", shown);
        Assert.DoesNotContain("RepairLabel0", shown);
        // One click on each button uses one of each item: the tire count drops to 0 and its label
        // goes, while the oil count drops to 1 and its label stays.
        shown = g.Run("call RepairTire/EasterEggConsumableRepairButton.OnRepairClick", "call RepairOil/EasterEggConsumableRepairButton.OnRepairClick", "show");
        Assert.Equal(100, car.TireValue);
        Assert.Equal(100, car.OilValue);
        Assert.Equal(0, PlayerInformation.Instance.GetEasterEggConsumbaleNumber(Consumables.Tire));
        Assert.Equal(1, PlayerInformation.Instance.GetEasterEggConsumbaleNumber(Consumables.Oil));
        Assert.DoesNotContain("RepairLabel3", shown);
        Assert.Contains("RepairLabel1", shown);
        Assert.Equal(".ﺪﺷ ﺮﯿﻤﻌﺗ ﻩﺰﯾﺎﺟ ﺎﺑ ﺎﻤﺷ ﻦﯿﺷﺎﻣ ﻦﻏﻭﺭ", SubDialogSystem.Instance.MessageText.text);
        Assert.Empty(g.Errors);
    }

    [Fact]
    public void OnTheLoaderSceneNoCarIsRepairedButTheItemIsUsed()
    {
        using Game g = MapWithItems("BreakePad 1");
        DataBase.CarItem car = MainManager.Instance.CurrentMacth.Car;
        car.BreakePadValue = 30;
        // The scene is marked as the Loader after the Map has loaded.
        SceneLoader.Instance.CurrentScene = Scenes.Loader;
        g.Run("call RepairBreakePad/EasterEggConsumableRepairButton.OnRepairClick");
        // The part keeps its 30 while the item is still used up, and the message is shorter than
        // on the Map.
        Assert.Equal(30, car.BreakePadValue);
        Assert.Equal(0, PlayerInformation.Instance.GetEasterEggConsumbaleNumber(Consumables.BreakePad));
        Assert.Equal(".ﺪﺷ ﺮﯿﻤﻌﺗ ﻩﺰﯾﺎﺟ ﺎﺑ ﺎﻤﺷ ﻦﯿﺷﺎﻣ ", SubDialogSystem.Instance.MessageText.text);
    }

    // Set time plus length at or before now (whole seconds) makes the ad panel due.
    [Fact]
    public void AdPanelIsDueOnceItsTimeHasPassed()
    {
        using Game g = Game.Map();
        (bool advertised, long ago, long length)[] ads = { (true, 30, 30), (true, 30, 90), (false, 100, 30) };
        // (30, 30) ends now and is due; (30, 90) ends in 60 s; (false, 100, 30) ended 70 s ago but
        // is not advertised. Each answer is trimmed from the call's printed line.
        Assert.Equal(new[] { "True", "False", "False" }, ads.Select(a =>
        {
            Ad(a.ago, a.length, a.advertised);
            return g.Run("call CoreManager.TelegramAvailbe").Trim();
        }));
    }
}
