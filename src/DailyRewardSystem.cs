/*
 * Shows the daily reward panel until the coins are collected on the current local date, by
 * comparing a saved date string with today's. Collect pays once and stores the date; later calls
 * on the same day only close the panel.
 */
using System;
using UnityEngine;

/// <summary>
/// The daily reward panel: RewardCoin coins once a day (the day taken is saved).
/// </summary>
public class DailyRewardSystem : MonoBehaviour
{
    static DailyRewardSystem _refrence = null;
    public static DailyRewardSystem Instance { get { return _refrence; } }
    void Awake() { _refrence = this; }
    void OnDisable() { Destroy(_refrence); }

    public GameObject Panel;
    public int RewardCoin = 100;

    /// <summary>
    /// Local time as yyyy-MM-dd, so a new reward becomes available at local midnight.
    /// </summary>
    string Today { get { return DateTime.Now.ToString("yyyy-MM-dd"); } }

    bool TakenToday { get { return PlayerData.GetString("DailyRewardDate", "") == Today; } }

    public void Active(bool b)
    {
        Panel.SetActive(b);
    }

    public void CheckForFirstShow()
    {
        if (!TakenToday)
            Active(true);
    }

    public void Collect()
    {
        if (!TakenToday)
        {
            MainManager.Instance.Coin += RewardCoin;
            PlayerData.SetString("DailyRewardDate", Today);
        }
        Active(false);
    }
}
