/*
 * Keeps running totals in PlayerData as floats under the key SD plus the type's name, e.g.
 * SDPlayCount. AddSdValue reads the total, which is 0 when missing, adds to it and writes it back,
 * so 3 plus 2 stores 5.
 */
using UnityEngine;

/// <summary>
/// Saved totals, one per SDType.
/// </summary>
public class StatisticsData : MonoBehaviour
{
    public enum SDType { PlayCount, WatchAdVideo, TotalDistance }
    static StatisticsData _refrence = null;
    public static StatisticsData Instance { get { return _refrence; } }
    void Awake() { _refrence = this; }
    void OnDisable() { Destroy(_refrence); }

    public void AddSdValue(SDType type, int value)
    {
        PlayerData.SetFloat("SD" + type, GetValue(type) + value);
    }

    public float GetValue(SDType type)
    {
        return PlayerData.GetFloat("SD" + type, 0);
    }
}
