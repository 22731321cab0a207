/*
 * Declares serializable store data shapes and OfferMaker, a scene singleton that builds an offer
 * on demand. MakeOffer advances a persisted tab index through MyList. It then scans that tab's
 * DataBase array for items still buyable at a non-zero in-game price and picks one uniformly at
 * random. Finally it attaches an OfferValue of 0.05, 0.10, 0.15 or 0.20. The offer's IdClass
 * indexes the tab's DataBase array, not the list of eligible items. Product, ProductDetail and
 * Purchase only carry string and number fields, and nothing in this file reads them.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using RTLService;
using UnityEngine;
using UnityEngine.UI;


[Serializable]
public class Product
{
    public enum ProductType
    {
        InApp,
        Subscription
    }
    public string productId;
    public ProductType type;
}

public class ProductDetail
{
    public string productId;
    public string title;
    public string description;
    public string price;
    public string type;
}

public class Purchase
{
    public string orderId;
    public string purchaseToken;
    public string payload;
    public string packageName;
    public int purchaseState;
    public string purchaseTime;
    public string productId;
    public string json;
}

public class OfferMaker : MonoBehaviour
{
    public StoreTabs[] MyList;
    
    private static OfferMaker _refrence = null;
    
    public static OfferMaker Instance => _refrence;

    private void Awake()
    {
        _refrence = this;
    }
    

    /// <summary>
    /// Persisted in PlayerData, so the tab rotation carries over between sessions.
    /// </summary>
    public int _lastOfferTab {
        get => PlayerData.GetInt("LastOfferTab", 0);
        set => PlayerData.SetInt("LastOfferTab", value);
    }
    
    [System.Serializable]
    public class OfferClass
    {
        public StoreTabs Tab;
        public int IdClass;
        public float OfferValue;
    }
    
    /// <summary>
    /// Each call moves the rotation on by one tab, even when the returned offer ends up empty.
    /// </summary>
    public OfferClass MakeOffer()
    {
        var c = new OfferClass();
        // Advances and wraps: with three tabs, a stored 0 becomes 1, then 2, then 0. A stored
        // value past the end, for example after MyList shrinks, also resets to 0. MyList must hold
        // at least one tab for the lookup below.
        if (_lastOfferTab < MyList.Length - 1)
        {
            _lastOfferTab++;
        }
        else
        {
            _lastOfferTab = 0;
        }
        
        c.Tab = MyList[_lastOfferTab];


        int Id = 0;
        int CarNumber = 0;
        
        switch (c.Tab)
        {
            case StoreTabs.ShopCar:
                for (int i = 0; i < DataBase.Instance.Car.Length; i++)
                {
                    // Eligible cars are in the store, not purchased, priced above zero, not sold
                    // for cash and not already among the player's cars. The other tabs use the
                    // same test without the ownership check.
                    if (DataBase.Instance.Car[i].AvailableInStore == true &&
                        DataBase.Instance.Car[i].Purchased == false &&
                        DataBase.Instance.Car[i].Price != 0 &&
                        DataBase.Instance.Car[i].CashPrice == false &&
                        IHaveThisCar(DataBase.Instance.Car[i].MyType) == false)
                    {
                        CarNumber++;
                    }

                }
                // With nothing eligible, the offer returns with IdClass 0 and OfferValue 0.
                if (CarNumber == 0)
                {
                    return c;
                }

                // Random.Range with ints excludes the maximum, so this picks k from 1 to the
                // count. With 4 eligible cars, each k from 1 to 4 is equally likely.
                CarNumber = UnityEngine.Random.Range(1, CarNumber + 1);
                int NumOBJ = 0;
                // The second pass repeats the same test and stores the array index of the k-th
                // eligible car.
                for (int i = 0; i < DataBase.Instance.Car.Length; i++)
                {
                    if (DataBase.Instance.Car[i].AvailableInStore == true &&
                        DataBase.Instance.Car[i].Purchased == false &&
                        DataBase.Instance.Car[i].Price != 0 &&
                        DataBase.Instance.Car[i].CashPrice == false &&
                        IHaveThisCar(DataBase.Instance.Car[i].MyType) == false)
                    {
                        NumOBJ++;
                        if (NumOBJ == CarNumber)
                        {
                            Id = i;
                        }
                    }

                }

                break;
            // Uses the same two-pass pick as for cars, over DataBase.Instance.Drivers.
            case StoreTabs.Driver:

                for (int i = 0; i < DataBase.Instance.Drivers.Length; i++)
                {
                    if (DataBase.Instance.Drivers[i].AvailableInStore == true &&
                        DataBase.Instance.Drivers[i].Purchased == false &&
                        DataBase.Instance.Drivers[i].Price != 0 &&
                        DataBase.Instance.Drivers[i].CashPrice == false)
                    {
                        CarNumber++;
                    }

                }

                if (CarNumber == 0)
                {
                    return c;
                }

                CarNumber = UnityEngine.Random.Range(1, CarNumber + 1);
                int NumOBJDrv = 0;
                for (int i = 0; i < DataBase.Instance.Drivers.Length; i++)
                {
                    if (DataBase.Instance.Drivers[i].AvailableInStore == true &&
                        DataBase.Instance.Drivers[i].Purchased == false &&
                        DataBase.Instance.Drivers[i].Price != 0 &&
                        DataBase.Instance.Drivers[i].CashPrice == false)
                    {
                        NumOBJDrv++;
                        if (NumOBJDrv == CarNumber)
                        {
                            Id = i;
                        }
                    }

                }
                break;

            // Musics and Horns repeat the driver logic on their own arrays.
            case StoreTabs.Musics:
                for (int i = 0; i < DataBase.Instance.Musics.Length; i++)
                {
                    if (DataBase.Instance.Musics[i].AvailableInStore == true &&
                        DataBase.Instance.Musics[i].Purchased == false &&
                        DataBase.Instance.Musics[i].Price != 0 &&
                        DataBase.Instance.Musics[i].CashPrice == false)
                    {
                        CarNumber++;
                    }

                }

                if (CarNumber == 0)
                {
                    return c;
                }

                CarNumber = UnityEngine.Random.Range(1, CarNumber + 1);
                int NumOBJmusic = 0;
                for (int i = 0; i < DataBase.Instance.Musics.Length; i++)
                {
                    if (DataBase.Instance.Musics[i].AvailableInStore == true &&
                        DataBase.Instance.Musics[i].Purchased == false &&
                        DataBase.Instance.Musics[i].Price != 0 &&
                        DataBase.Instance.Musics[i].CashPrice == false)
                    {
                        NumOBJmusic++;
                        if (NumOBJmusic == CarNumber)
                        {
                            Id = i;
                        }
                    }

                }
                break;

            case StoreTabs.Horns:
                for (int i = 0; i < DataBase.Instance.Horns.Length; i++)
                {
                    if (DataBase.Instance.Horns[i].AvailableInStore == true &&
                        DataBase.Instance.Horns[i].Purchased == false &&
                        DataBase.Instance.Horns[i].Price != 0 &&
                        DataBase.Instance.Horns[i].CashPrice == false)
                    {
                        CarNumber++;
                    }

                }

                if (CarNumber == 0)
                {
                    return c;
                }

                CarNumber = UnityEngine.Random.Range(1, CarNumber + 1);
                int NumOBJhorn = 0;
                for (int i = 0; i < DataBase.Instance.Horns.Length; i++)
                {
                    if (DataBase.Instance.Horns[i].AvailableInStore == true &&
                        DataBase.Instance.Horns[i].Purchased == false &&
                        DataBase.Instance.Horns[i].Price != 0 &&
                        DataBase.Instance.Horns[i].CashPrice == false)
                    {
                        NumOBJhorn++;
                        if (NumOBJhorn == CarNumber)
                        {
                            Id = i;
                        }
                    }

                }
                break;
            
        }
        
        
        
        
        // A tab outside the four handled cases keeps Id 0 and still gets an OfferValue.
        c.IdClass = Id;
        
        // Range(1, 5) yields 1 to 4, so a roll of 3 becomes 15 and then 0.15.
        int offerRandomValue = UnityEngine.Random.Range(1, 5);
        offerRandomValue = offerRandomValue * 5;
        c.OfferValue = offerRandomValue / 100f;
        return c;
    }
    
    public bool IHaveThisCar(CarType c)
    {
        // Matches by car type, so owning any car of a type excludes every store entry of that
        // type.
        for (int i = 0; i < PlayerInformation.Instance.PlayerCar.Count; i++)
        {
            if (PlayerInformation.Instance.PlayerCar[i].MyType == c)
            {
                return true;
            }
        }

        return false;
    }
}
