/*
 * Base for one ad provider: availability, a show call that reports a result and systemName, and
 * IsEnabled, which is true only when both the manual switch and the runtime switch are on.
 */
using System;
using UnityEngine;

public abstract class InterestialAdSystemBase : MonoBehaviour
{
    public string systemName;
    public abstract bool IsAdAvailable { get; }
    public abstract void ShowAd(Action<AdShowResult,string> done);
    public bool ManualEnabled = true;
    [HideInInspector]public bool systemEnabled = true;
    public bool IsEnabled
    {
        get
        {
            return ManualEnabled && systemEnabled;
        }
    }
}
