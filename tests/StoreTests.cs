/*
 * Exercises the Store scene: buying decoration tiers, the not-enough-coins dialog, offer
 * generation per tab, the car shop, the shared store audio and the easter egg tire repair. InStore
 * builds a Game and runs the optional setup before the Store loads, so data changes appear in the
 * rows it builds. It then switches to the requested tab. Row and StoreQuest read scene objects and
 * the quest list afresh on each use. Console calls may name an object path before the component,
 * as in "SamandButton/StoreCarButton", when several objects carry the same component.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using DT = DataBase.DecorationsType;

public class StoreTests
{
    /// <summary>
    /// The setup runs before the load so the Store builds its rows from the changed data. Ninety
    /// frames finish the fade, and one more applies the tab change. The caller owns the returned
    /// Game and must dispose of it.
    /// </summary>
    static Game InStore(int tab = 0, Action setup = null)
    {
        Game g = new Game();
        setup?.Invoke();
        g.Run("call SceneLoader.Load Store", "frames 90", "call StoreScene.ChangeTab " + tab, "frames 1");
        return g;
    }


    /// <summary>
    /// Single fails when no row, or more than one, has the type.
    /// </summary>
    static DecorationsPart Row(DT t) => UnityEngine.Object.FindObjectsOfType<DecorationsPart>().Single(d => d.MyType == t);

    static int StoreQuest => QuestManager.Instance.Quests.Single(q => q.Type == QuestManager.QuestType.StoreBuy).Progress;

    // The README's example.
    [Fact]
    public void BuyingTheNextSeatCover()
    {
        using Game g = InStore(1);
        DecorationsPart row = Row(DT.ChairCover);
        // The ratio text ends with the next tier's percentage, 5 for the first upgrade.
        Assert.EndsWith(" 5", row.RatioText.text);
        // The 1000 starting coins exactly match the price, leaving 0.
        string shown = g.Run("call DecorationsPart.Purchase", "show");
        Assert.Contains("YouGot: Leather seat cover", shown);
        Assert.Equal(0, (int)MainManager.Instance.Coin);
        Assert.True(DataBase.Instance.DChairCover[1].Purchased);
        Assert.Equal(1, StoreQuest);
        // After the purchase the row shows the owned tier, the next tier and its price with a
        // thousands separator.
        Assert.Equal(("Leather seat cover", "Velvet seat cover", "3,000"), (row.CurrentNameText.text, row.NextName.text, row.PriceText.text));
        Assert.EndsWith(" 10", row.RatioText.text);
        Assert.True(row.Button.activeSelf);
    }

    [Fact]
    public void EachRowRaisesItsOwnTierAndKeepsIt()
    {
        using Game g = InStore(1);
        // 5000 coins pay for one upgrade of every decoration type and are spent exactly.
        MainManager.Instance.Coin = 5000;
        foreach (DT t in Enum.GetValues<DT>())
            g.Run("call " + t + "Row/DecorationsPart.Purchase");
        Assert.Equal(0, (int)MainManager.Instance.Coin);
        g.Restart();
        // After the restart each type is at tier 1, and the rebuilt rows show the saved tier
        // names.
        Assert.All(Enum.GetValues<DT>(), t => Assert.Equal(1, DataBase.Instance.GetDecorationCurrentNumber(t)));
        g.Run("call SceneLoader.Load Store", "frames 90", "call StoreScene.ChangeTab 1", "frames 1");
        Assert.Equal("FM radio", Row(DT.Radio).CurrentNameText.text);
        Assert.Equal("Leather wheel", Row(DT.Farmon).CurrentNameText.text);
    }

    // A fourth seat-cover tier, so that index 2 is not the last.
    [Theory]
    [InlineData(0, "5")]
    [InlineData(2, "15")]
    [InlineData(3, null)]
    public void RowShowsTheOwnedAndNextTier(int owned, string percent)
    {
        using Game g = InStore(1, () =>
        {
            DataBase db = DataBase.Instance;
            // Appended before the Store loads. Owning tier 0 or 2 shows the next tier's 5 or 15.
            // Owning tier 3, the last, hides the button and extra objects and moves the current
            // name to FullPos.
            db.DChairCover = db.DChairCover.Append(new DataBase.Decoration { Name = "ChairCover3", FarsiName = "Silk seat cover", Price = 6000 }).ToArray();
            db.CurrentDChairCover = owned;
        });
        DecorationsPart row = Row(DT.ChairCover);
        Assert.Equal(DataBase.Instance.DChairCover[owned].FarsiName, row.CurrentNameText.text);
        Assert.Equal(percent != null, row.Button.activeSelf);
        Assert.Equal(percent != null, row.FullDeacitveObjects.activeSelf);
        Assert.Equal((percent != null ? row.NotFullPos : row.FullPos).anchoredPosition, row.CurrentRect.anchoredPosition);
        if (percent != null)
        {
            Assert.EndsWith(" " + percent, row.RatioText.text);
            Assert.Equal(DataBase.Instance.DChairCover[owned + 1].FarsiName, row.NextName.text);
        }
    }

    [Fact]
    public void TooFewCoinsShowsTheDialogAndBuysNothing()
    {
        using Game g = InStore(1);
        // 999 is one coin short of the 1000 price, so the NotEnoughCoin dialog opens, no purchase
        // page appears and nothing changes.
        MainManager.Instance.Coin = 999;
        g.Run("call DecorationsPart.Purchase");
        Assert.Equal(SubDialogTypes.NotEnoughCoin, SubDialogSystem.Instance.CurrentType);
        Assert.True(SubDialogSystem.Instance.Panel.activeSelf);
        Assert.False(ShowThingsSystem.Instance.Page.activeSelf);
        Assert.Equal(999, (int)MainManager.Instance.Coin);
        Assert.Equal(0, DataBase.Instance.CurrentDChairCover);
        Assert.False(DataBase.Instance.DChairCover[1].Purchased);
        Assert.Equal(0, StoreQuest);
        Assert.Equal("Leather seat cover", Row(DT.ChairCover).NextName.text);
    }

    /// <summary>
    /// Collects each printed offer's Tab value in order.
    /// </summary>
    static string[] Tabs(string output) => Regex.Matches(output, @"Tab = (\w+)").Select(m => m.Groups[1].Value).ToArray();

    [Fact]
    public void OffersGoRoundTheTabsAcrossRestarts()
    {
        using Game g = InStore();
        // Four offers cycle through Driver, Musics, Horns and ShopCar; after the restart the cycle
        // begins again at Driver.
        string o = g.Run("call OfferMaker.MakeOffer", "call OfferMaker.MakeOffer", "call OfferMaker.MakeOffer", "call OfferMaker.MakeOffer");
        Assert.Equal(new[] { "Driver", "Musics", "Horns", "ShopCar" }, Tabs(o));
        // A car offer's IdClass is 1 or 2, and OfferValue is one of four discounts.
        Assert.Matches(@"Tab = ShopCar, IdClass = [12], OfferValue = 0\.(05|1|15|2)\}", o);
        g.Restart();
        Assert.Equal(new[] { "Driver" }, Tabs(g.Run("call SceneLoader.Load Store", "frames 90", "call OfferMaker.MakeOffer")));
    }

    /// <summary>
    /// Restricts the offer list to one tab and draws n offers. Sixty draws give every eligible id
    /// and discount many chances to appear.
    /// </summary>
    static List<OfferMaker.OfferClass> Offers(StoreTabs tab, int n = 60)
    {
        OfferMaker.Instance.MyList = new[] { tab };
        return Enumerable.Range(0, n).Select(i => OfferMaker.Instance.MakeOffer()).ToList();
    }

    // Changes item 1 of the tab's list: 0 bought, 1 no price, 2 cash only, 3 not in the store, 4 a used car of its type owned.
    [Theory]
    [InlineData(StoreTabs.ShopCar, -1, "1 2")]
    [InlineData(StoreTabs.Driver, -1, "1 2 3")]
    [InlineData(StoreTabs.Musics, -1, "0 1")]
    [InlineData(StoreTabs.Horns, -1, "0 1")]
    [InlineData(StoreTabs.ShopCar, 0, "2")]
    [InlineData(StoreTabs.ShopCar, 1, "2")]
    [InlineData(StoreTabs.ShopCar, 2, "2")]
    [InlineData(StoreTabs.ShopCar, 3, "2")]
    [InlineData(StoreTabs.ShopCar, 4, "2")]
    [InlineData(StoreTabs.Driver, 0, "2 3")]
    [InlineData(StoreTabs.Driver, 1, "2 3")]
    [InlineData(StoreTabs.Driver, 2, "2 3")]
    [InlineData(StoreTabs.Driver, 3, "2 3")]
    [InlineData(StoreTabs.Musics, 2, "0")]
    [InlineData(StoreTabs.Horns, 0, "0")]
    public void OffersPickOnlyEligibleItems(StoreTabs tab, int change, string ids)
    {
        using Game g = InStore();
        DataBase db = DataBase.Instance;
        // Owning a used car of car 1's type removes it from the offers, just as buying or changing
        // it does, leaving only id 2.
        if (change == 4)
            PlayerInformation.Instance.AddCar(db.SecondHandCars[1]);
        else if (change >= 0 && tab == StoreTabs.ShopCar)
        {
            DataBase.CarItem c = db.Car[1];
            if (change == 0) c.Purchased = true;
            if (change == 1) c.Price = 0;
            if (change == 2) c.CashPrice = true;
            if (change == 3) c.AvailableInStore = false;
        }
        else if (change >= 0)
        {
            DataBase.Decoration d = (tab == StoreTabs.Driver ? db.Drivers : tab == StoreTabs.Musics ? db.Musics : db.Horns)[1];
            if (change == 0) d.Purchased = true;
            if (change == 1) d.Price = 0;
            if (change == 2) d.CashPrice = true;
            if (change == 3) d.AvailableInStore = false;
        }
        List<OfferMaker.OfferClass> offers = Offers(tab);
        // Distinct ids are compared sorted. For example, an unchanged ShopCar gives "1 2", while
        // any change to car 1 gives "2".
        Assert.Equal(ids, string.Join(" ", offers.Select(o => o.IdClass).Distinct().OrderBy(i => i)));
        Assert.Equal(new[] { 0.05f, 0.1f, 0.15f, 0.2f }, offers.Select(o => o.OfferValue).Distinct().OrderBy(v => v));
    }

    [Theory]
    [InlineData(StoreTabs.ShopCar)]
    [InlineData(StoreTabs.Horns)]
    public void NothingEligibleGivesAnEmptyOffer(StoreTabs tab)
    {
        using Game g = InStore();
        DataBase db = DataBase.Instance;
        // Buying cars 1 and 2 and horns 0 and 1 leaves those tabs with nothing eligible, so the
        // offer carries id 0 and value 0.
        db.Car[1].Purchased = db.Car[2].Purchased = true;
        db.Horns[0].Purchased = db.Horns[1].Purchased = true;
        OfferMaker.OfferClass o = Offers(tab, 1)[0];
        Assert.Equal((tab, 0, 0f), (o.Tab, o.IdClass, o.OfferValue));
    }

    [Fact]
    public void CarShopButtonShowsItsCar()
    {
        using Game g = InStore(2);
        StoreCarShop shop = UnityEngine.Object.FindObjectOfType<StoreCarShop>();
        StoreCarButton[] b = UnityEngine.Object.FindObjectsOfType<StoreCarButton>();
        // Three buttons, numbered 0 to 2, sit directly under shop.Content.
        Assert.Equal(new[] { 0, 1, 2 }, b.Select(x => x.Number).OrderBy(n => n));
        Assert.All(b, x => Assert.Same(shop.Content, x.transform.parent));
        g.Run("call SamandButton/StoreCarButton.OnClickMe");
        Assert.Equal(1, shop.ShowedCar);
        // Carriage returns are stripped so the check holds under either line ending.
        Assert.Contains("ShopCarName: Samand taxi\nShopCarPrice: 6,000", g.Run("show").Replace("\r", ""));
    }

    [Fact]
    public void StoreSoundsShareOneSource()
    {
        using Game g = InStore();
        StoreAudioManager a = UnityEngine.Object.FindObjectOfType<StoreAudioManager>();
        // One AudioSource plays every store sound: playing Click replaces the tap clip.
        g.Run("call StoreAudioManager.Play Tap", "frames 6");
        Assert.Same(a.TapClick, a.MyAudioSource.clip);
        g.Run("call StoreAudioManager.Play Click", "frames 9");
        Assert.Same(a.ClickAudio, a.MyAudioSource.clip);
        Assert.True(a.MyAudioSource.isPlaying);
    }

    // The second car, shown on the My Cars tab, gets the new tire.
    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void EggTireRepairsTheShownCar(int items)
    {
        using Game g = InStore(0, () =>
        {
            PlayerInformation p = PlayerInformation.Instance;
            // Two tire items; car 0 starts at 50 and the added car at 40.
            p.SetEasterEggConsumbaleNumber(Consumables.Tire, items);
            p.AddCar(CarType.TaxiPride);
            p.PlayerCar[0].TireValue = 50;
            p.PlayerCar[1].TireValue = 40;
        });
        EasterEggConsumableRepairButton tire = UnityEngine.Object.FindObjectsOfType<EasterEggConsumableRepairButton>().Single();
        Assert.Equal(Consumables.Tire, tire.MyType);
        Assert.Same(tire.Sprites[(int)Consumables.Tire], tire.MyEggImage.sprite);
        // Next moves My Cars to the second car, and the repair sets its tire to 100 and uses one
        // item. The button hides when none are left.
        string shown = g.Run("call StoreTabMyCars.Next", "call RepairTire/EasterEggConsumableRepairButton.OnRepairClick", "show");
        Assert.Equal((50, 100), (PlayerInformation.Instance.PlayerCar[0].TireValue, PlayerInformation.Instance.PlayerCar[1].TireValue));
        Assert.Equal(items - 1, PlayerInformation.Instance.GetEasterEggConsumbaleNumber(Consumables.Tire));
        Assert.Equal(items > 1, tire.gameObject.activeSelf);
        Assert.Matches("DialogMessage: .* ﻚﯿﺘﺳﻻ", shown);
        Assert.Contains("MyCarDetail: Pride taxi | Tire : 100", shown);
    }
}
