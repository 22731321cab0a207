using System;
using UnityEngine;

/// <summary>
/// Lets a thing happen again only WaitSeconds after the last SetNewTime (saved under SaveKey).
/// </summary>
public class TimeWaiter : MonoBehaviour
{
    public string SaveKey = "TimeWaiter";
    public int WaitSeconds = 600;

    long Now { get { return DateTime.Now.Ticks / TimeSpan.TicksPerSecond; } }

    public bool CanShow
    {
        get { return Now - long.Parse(PlayerData.GetString(SaveKey, "0")) >= WaitSeconds; }
    }

    public void SetNewTime()
    {
        PlayerData.SetString(SaveKey, Now.ToString());
    }
}
