/*
 * Awake rebuilds the owned-car list from one comma-joined string of names, and AddCar appends a
 * car and rewrites that string. Egg item counts and the last selected car are read from and
 * written to PlayerData on every call, with no cached copy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's own things: cars (catalogue items, saved by name; a new player owns Car[0]), the
/// last selected car, egg repair items, and the ad-panel timing. Needs DataBase awake first.
/// </summary>
public class PlayerInformation : MonoBehaviour
{
    [Serializable]
    public class Ads
    {
        public long SetedTime;
        public long EndTimeLength;
    }

    static PlayerInformation _refrence = null;
    public static PlayerInformation Instance { get { return _refrence; } }

    public List<DataBase.CarItem> PlayerCar;
    public bool Adveritised;
    public Ads CurrentAds;

    void Awake()
    {
        _refrence = this;
        PlayerCar = new List<DataBase.CarItem>();
        string saved = PlayerData.GetString("PlayerCars", "");
        // An empty save means a new player: AddCar both adds the first catalogue car and saves the
        // list.
        if (saved == "")
        {
            AddCar(DataBase.Instance.Car[0].MyType);
            return;
        }
        // A saved name found in neither array is skipped.
        foreach (string n in saved.Split(','))
        {
            // Bought second-hand cars are saved by name beside the catalogue's.
            DataBase.CarItem c = Array.Find(DataBase.Instance.Car, x => x.Name == n);
            if (c == null)
                c = Array.Find(DataBase.Instance.SecondHandCars, x => x.Name == n);
            if (c != null)
                PlayerCar.Add(c);
        }
    }
    void OnDisable() { Destroy(_refrence); }

    public void AddCar(CarType type)
    {
        DataBase.CarItem c = Array.Find(DataBase.Instance.Car, x => x.MyType == type);
        if (c != null)
            AddCar(c);
    }

    public void AddCar(DataBase.CarItem c)
    {
        // An owned car changes nothing, so each name is saved once; items A and B save "A,B".
        if (PlayerCar.Contains(c))
            return;
        PlayerCar.Add(c);
        c.Purchased = true;
        PlayerData.SetString("PlayerCars", string.Join(",", PlayerCar.ConvertAll(x => x.Name)));
    }

    public int LastCarSelected
    {
        get { return PlayerData.GetInt("LastCarSelected", 0); }
        set { PlayerData.SetInt("LastCarSelected", value); }
    }

    public int GetEasterEggConsumbaleNumber(Consumables c)
    {
        return PlayerData.GetInt("EggConsumable" + c, 0);
    }

    /// <summary>
    /// Adds n items.
    /// </summary>
    public void SetEasterEggConsumbaleNumber(Consumables c, int n)
    {
        // For example, 2 stored and n = 3 saves 5.
        PlayerData.SetInt("EggConsumable" + c, GetEasterEggConsumbaleNumber(c) + n);
    }

    public void UseEasterEggConsumbaleNumber(Consumables c, int n)
    {
        // The count never drops below 0: 2 stored, using 5, saves 0.
        PlayerData.SetInt("EggConsumable" + c, Mathf.Max(0, GetEasterEggConsumbaleNumber(c) - n));
    }

    public long ConvertToSecond(long ticks)
    {
        // Integer division truncates: 25,000,000 ticks (2.5 seconds) gives 2.
        return ticks / TimeSpan.TicksPerSecond;
    }
}
