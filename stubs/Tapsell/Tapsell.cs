// Stand-in for the Tapsell ad SDK: no server; an ad requested is ready on a later frame, a shown one is fully viewed (not rewarded).
using System;
using System.Collections.Generic;
using UnityEngine;
public static class Tapsell
{
    static Action<TapsellAdFinishedResult> rewardListener;
    static int lastId;
    // Ads delivered and neither shown nor expired, with their request's onExpiring.
    static readonly Dictionary<string, (TapsellResult ad, Action<TapsellResult> onExpiring)> ads = new Dictionary<string, (TapsellResult, Action<TapsellResult>)>();
    public static void initialize(string key) { }
    public static void setRewardListener(Action<TapsellAdFinishedResult> listener) { rewardListener = listener; }
    public static void requestAd(string zoneId, bool cached, Action<TapsellResult> onAdAvailable, Action<string> onNoAdAvailable, Action<TapsellError> onError, Action<string> onNoNetwork, Action<TapsellResult> onExpiring)
    {
        var ad = new TapsellResult { adId = "tapsell-" + (++lastId) };
        Engine.Later(() =>
        {
            ads[ad.adId] = (ad, onExpiring);
            onAdAvailable(ad);
        });
    }
    public static void showAd(string adId, TapsellShowOptions options)
    {
        var result = new TapsellAdFinishedResult();
        if (adId != null && ads.Remove(adId, out _))
            result.completed = true;
        Engine.Later(() => rewardListener?.Invoke(result));
    }
    // EXTRA: the ad's validity runs out; its request's onExpiring is told.
    public static void Expire(string adId)
    {
        if (ads.Remove(adId, out var a))
            a.onExpiring(a.ad);
    }
}
public class TapsellShowOptions
{
    public const int ROTATION_LOCKED_LANDSCAPE = 2;
    public bool backDisabled;
    public bool immersiveMode;
    public int rotationMode;
    public bool showDialog;
}
public class TapsellResult
{
    public string adId;
}
public class TapsellAdFinishedResult
{
    public bool completed;
    public bool rewarded;
}
public class TapsellError
{
}
