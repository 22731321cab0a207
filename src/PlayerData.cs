/*
 * Each getter and setter forwards straight to PlayerPrefs under the caller's key; a getter returns
 * defaultValue when that key holds nothing, and callers build keys from names, as "Quest" plus a
 * title or "EggConsumable" plus an item.
 */
using UnityEngine;

/// <summary>
/// The game's saved values, kept with PlayerPrefs so they outlive a run.
/// </summary>
public static class PlayerData
{
    public static int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt(key, defaultValue); }
    public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
    public static float GetFloat(string key, float defaultValue) { return PlayerPrefs.GetFloat(key, defaultValue); }
    public static void SetFloat(string key, float value) { PlayerPrefs.SetFloat(key, value); }
    public static string GetString(string key, string defaultValue) { return PlayerPrefs.GetString(key, defaultValue); }
    public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
}
