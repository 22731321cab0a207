/*
 * Serves as the scene's catalogue singleton. Item classes read and write their saved state through
 * PlayerData on every property access instead of caching it, so two items with the same Name share
 * saved values. Two parallel switches map DecorationsType to a tier array and to its owned index.
 */
using System;
using UnityEngine;

/// <summary>
/// The catalogue (cars, store items, decoration tiers, upgrades), filled in by the Loader scene. What
/// the player owns and the wear of each car are saved with PlayerData, keyed by item name.
/// </summary>
public class DataBase : MonoBehaviour
{
    public enum DecorationsType { ChairCover, Radio, Bogir, Mirror, Farmon }

    /// <summary>
    /// A car of the store, or a second-hand car of the newspaper.
    /// </summary>
    [Serializable]
    public class CarItem
    {
        public string Name;
        public string FarsiName;
        public CarType MyType;
        public int Class;
        public int Price;
        public bool CashPrice;
        public bool AvailableInStore;
        public GameObject Prefab;
        public HealthState CarHealthState;

        public GameObject GetUsablePrefab() { return Prefab; }

        /// <summary>
        /// Keys are "Car" + Name + suffix, so a car named X stores its tire wear under "CarXTire".
        /// </summary>
        int Get(string k, int d) { return PlayerData.GetInt("Car" + Name + k, d); }
        void Set(string k, int v) { PlayerData.SetInt("Car" + Name + k, v); }
        public bool Purchased { get { return Get("Purchased", 0) == 1; } set { Set("Purchased", value ? 1 : 0); } }
        /// <summary>
        /// Wear values read as 100 until first written; flags read false until set.
        /// </summary>
        public int TireValue { get { return Get("Tire", 100); } set { Set("Tire", value); } }
        public int OilValue { get { return Get("Oil", 100); } set { Set("Oil", value); } }
        public int PileValue { get { return Get("Pile", 100); } set { Set("Pile", value); } }
        public int BreakePadValue { get { return Get("BreakePad", 100); } set { Set("BreakePad", value); } }
        public int Health { get { return Get("Health", 100); } set { Set("Health", value); } }
        public bool SecondHandCarSold { get { return Get("Sold", 0) == 1; } set { Set("Sold", value ? 1 : 0); } }
        public bool SecondHandCarVisit { get { return Get("Visit", 0) == 1; } set { Set("Visit", value ? 1 : 0); } }
    }

    /// <summary>
    /// One store item: a driver (DriverPrefab), a music, a horn, an upgrade or a decoration tier.
    /// </summary>
    [Serializable]
    public class Decoration
    {
        public string Name;
        public string FarsiName;
        public Sprite DefultSprite;
        public int Price;
        public bool CashPrice;
        public bool AvailableInStore;
        public GameObject DriverPrefab;
        public bool Purchased
        {
            // Stored as 1 for bought and 0 otherwise, under "Item" + Name + "Purchased".
            get { return PlayerData.GetInt("Item" + Name + "Purchased", 0) == 1; }
            set { PlayerData.SetInt("Item" + Name + "Purchased", value ? 1 : 0); }
        }
    }

    static DataBase _refrence = null;
    public static DataBase Instance { get { return _refrence; } }
    void Awake() { _refrence = this; }
    void OnDisable() { Destroy(_refrence); }

    public CarItem[] Car;
    /// <summary>
    /// Newspaper cars use the same CarItem type; selling one sets its Sold flag.
    /// </summary>
    public CarItem[] SecondHandCars;
    public Decoration[] Drivers;
    public Decoration[] Musics;
    public Decoration[] Horns;
    [Header("Upgrades")]
    public Decoration GetOutDriver;
    public Decoration HandBrake;
    public Decoration PlusPassenger;
    public Decoration AdsClear;
    [Header("Decorations")]
    public Decoration[] DChairCover;
    public Decoration[] DRadio;
    public Decoration[] DBogir;
    public Decoration[] DMirror;
    public Decoration[] DFarmon;
    public int NumberOfEasterEggGiftDChairCover;
    public int NumberOfEasterEggGiftDRadio;
    public int NumberOfEasterEggGiftDBogir;
    public int NumberOfEasterEggGiftDMirror;
    public int NumberOfEasterEggGiftDFarmon;

    // Owned tier index of each decoration list; tier 0 is owned from the start.
    public int CurrentDChairCover { get { return PlayerData.GetInt("CurrentDChairCover", 0); } set { PlayerData.SetInt("CurrentDChairCover", value); } }
    public int CurrentDRadio { get { return PlayerData.GetInt("CurrentDRadio", 0); } set { PlayerData.SetInt("CurrentDRadio", value); } }
    public int CurrentDBogir { get { return PlayerData.GetInt("CurrentDBogir", 0); } set { PlayerData.SetInt("CurrentDBogir", value); } }
    public int CurrentDMirror { get { return PlayerData.GetInt("CurrentDMirror", 0); } set { PlayerData.SetInt("CurrentDMirror", value); } }
    /// <summary>
    /// Reads and writes the key "CurrentDFarmon".
    /// </summary>
    public int CurrentDDFarmon { get { return PlayerData.GetInt("CurrentDFarmon", 0); } set { PlayerData.SetInt("CurrentDFarmon", value); } }
    public int CurrentDriverId { get { return PlayerData.GetInt("CurrentDriverId", 0); } set { PlayerData.SetInt("CurrentDriverId", value); } }

    public Decoration[] GetDecorationClass(DecorationsType type)
    {
        // Any value other than the first four, Farmon included, returns DFarmon.
        switch (type)
        {
            case DecorationsType.ChairCover: return DChairCover;
            case DecorationsType.Radio: return DRadio;
            case DecorationsType.Bogir: return DBogir;
            case DecorationsType.Mirror: return DMirror;
            default: return DFarmon;
        }
    }

    public int GetDecorationCurrentNumber(DecorationsType type)
    {
        // Same mapping as GetDecorationClass, so the index returned points into the array that
        // method returns.
        switch (type)
        {
            case DecorationsType.ChairCover: return CurrentDChairCover;
            case DecorationsType.Radio: return CurrentDRadio;
            case DecorationsType.Bogir: return CurrentDBogir;
            case DecorationsType.Mirror: return CurrentDMirror;
            default: return CurrentDDFarmon;
        }
    }

    /// <summary>
    /// How many tiers remain above the owned one.
    /// </summary>
    public int GetDistanceDecorationCurrentNumber(DecorationsType type)
    {
        // With 5 tiers and index 1 owned this gives 3; at the top tier it gives 0, and a saved
        // index past the array's end gives a negative result.
        return GetDecorationClass(type).Length - 1 - GetDecorationCurrentNumber(type);
    }
}
