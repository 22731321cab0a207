/*
 * Builds the Store scene in code: a tagged camera, the StoreScene script with its three tabs, the
 * offer maker, the store's audio and the tire change section. Each part is linked into its owner
 * as soon as it is made. The decoration row and car button templates are made without a parent and
 * filled by Prefab, while everything under the root is filled by the final Fill once all links are
 * set.
 */
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The "Store" scene: the tabs (my cars with the egg repair buttons, decorations, car shop), the
/// offer maker, the store's sounds and the tire change.
/// </summary>
public static class StoreSceneBuild
{
    public static void Build()
    {
        Transform root = Go("Store").transform;
        GameObject cam = Go("StoreCamera", root).At(0, 2, -8);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        StoreScene ss = Add<StoreScene>("StoreScene", root);
        Transform t = ss.transform;
        Txt(t, "StoreTitle", "Store");

        // Only the My cars tab starts active; the other two are built inactive, and
        // StoreScene.Tabs holds all three in the order mine, decorations, shop.
        StoreTabMyCars mine = Add<StoreTabMyCars>("MyCarsTab", t);
        Txt(mine.transform, "MyCarsTitle", "My cars");
        mine.DetailText = Txt(mine.transform, "MyCarDetail");
        // StoreTabMyCars refreshes its text whenever one of these buttons repairs.
        mine.RepairButtons = MenuSceneBuild.RepairButtons(mine.transform);

        StoreTabDecorations deco = Add<StoreTabDecorations>("DecorationsTab", t, false);
        Txt(deco.transform, "DecorationsTitle", "Decorations");
        deco.Content = Go("Rows", deco.transform).AddComponent<RectTransform>();
        // DecorationRow is built outside the scene tree, so Prefab fills it before it becomes the
        // tab's template.
        deco.Prefab = Prefab(DecorationRow());

        StoreCarShop shop = Add<StoreCarShop>("CarShopTab", t, false);
        Txt(shop.transform, "CarShopTitle", "Car shop");
        shop.Content = Go("Cars", shop.transform).AddComponent<RectTransform>();
        shop.NameText = Txt(shop.transform, "ShopCarName");
        shop.PriceText = Txt(shop.transform, "ShopCarPrice");
        // The car button template has no parent, and its MyImage field is given the object's
        // Button component.
        StoreCarButton b = Go("CarButton").AddComponent<StoreCarButton>();
        b.MyImage = b.gameObject.AddComponent<Button>();
        shop.Prefab = Prefab(b);
        ss.Tabs = new Component[] { mine, deco, shop };

        Add<OfferMaker>("OfferMaker", t).MyList = new[] { StoreTabs.ShopCar, StoreTabs.Driver, StoreTabs.Musics, StoreTabs.Horns };
        StoreAudioManager sa = Add<StoreAudioManager>("StoreAudio", t);
        sa.MyAudioSource = sa.gameObject.AddComponent<AudioSource>();
        sa.TapClick = Clip("Tap", 0.2f);
        sa.ClickAudio = Clip("Click", 0.2f);
        TireChange(root);
        Fill(root.gameObject);
    }

    /// <summary>
    /// Builds one decoration row template on a RectTransform root: Current holds the owned name and
    /// image, FullPos and NotFullPos mark anchored x 0 and -120, and Next holds the next item's
    /// name, image, price and fare bonus, linked as FullDeacitveObjects. Buy is a separate child.
    /// </summary>
    static DecorationsPart DecorationRow()
    {
        DecorationsPart d = Go("DecorationRow").AddComponent<DecorationsPart>();
        Transform t = d.MyRect = d.gameObject.AddComponent<RectTransform>();
        d.CurrentRect = Go("Current", t).AddComponent<RectTransform>();
        d.FullPos = Go("FullPos", t).AddComponent<RectTransform>();
        d.NotFullPos = Go("NotFullPos", t).AddComponent<RectTransform>();
        d.FullPos.anchoredPosition = new Vector2(0, 0);
        d.NotFullPos.anchoredPosition = new Vector2(-120, 0);
        d.CurrentNameText = Txt(d.CurrentRect, "Owned");
        d.CurrentImage = Add<Image>("OwnedImage", d.CurrentRect);
        d.FullDeacitveObjects = Go("Next", t);
        d.NextName = Txt(d.FullDeacitveObjects.transform, "NextName");
        d.NextImage = Add<Image>("NextImage", d.FullDeacitveObjects.transform);
        d.PriceText = Txt(d.FullDeacitveObjects.transform, "Price");
        d.RatioText = Txt(d.FullDeacitveObjects.transform, "FareBonus");
        d.Button = Go("BuyButton", t);
        Txt(d.Button.transform, "BuyLabel", "Buy");
        return d;
    }

    // The flat tire, seen from the side: a camera looking along world x, the rim, and two new tires
    // to drag (y, z) onto it.
    static void TireChange(Transform root)
    {
        FlatTire ft = Add<FlatTire>("TireChange", root);
        // A 90 degree turn about y swings the camera's forward from +z to +x, so from x = -10 and
        // height 1 it faces the rim straight on.
        Camera cam = ft.MyCamera = Add<Camera>("TireCamera", ft.transform).At(-10, 1, 0);
        cam.transform.localRotation = Quaternion.Euler(0, 90, 0);
        cam.orthographicSize = 2;
        ft.MyLent = Go("Rim", ft.transform).At(0, 1, 0).transform;
        ft.ChangedObject = Page(ft.transform, "TireChanged", "The new tire is on!");
        for (int i = 0; i < 2; i++)
        {
            // The two tires stand at z 1.5 and -1.5, either side of the rim's z 0, at height 0.5.
            NewTire tire = Add<NewTire>("NewTire" + (i + 1), ft.transform).At(0, 0.5f, i == 0 ? 1.5f : -1.5f);
            tire.MyTransform = tire.transform;
            tire.ui = tire.gameObject.AddComponent<UiObject>();
            // The trigger box gives touches something to hit; the kinematic body keeps gravity and
            // collisions from moving the tire.
            tire.gameObject.Box(0.7f, 0.7f, 0.7f);
            tire.MyRigidBody = tire.gameObject.AddComponent<Rigidbody>();
            tire.MyRigidBody.isKinematic = true;
        }
    }
}
