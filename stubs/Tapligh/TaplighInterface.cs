// Stand-in for the Tapligh ad SDK: no server; a unit asked for is loaded on a later frame, a shown one is fully viewed.
using System;
using System.Collections.Generic;
using UnityEngine;
public enum AdResult { NO_INTERNET_ACSSES, BAD_TOKEN_USED, NO_AD_READY, INTERNAL_ERROR, AD_VIDEO_CLOSED_ON_VIEW, AD_CLICKED, AD_IMAGE_CLOSED, AD_VIDEO_CLOSED_AFTER_FULL_VIEW }
public enum LoadErrorStatus { NO_INTERNET_ACSSES, NO_AD_READY, INTERNAL_ERROR }
public class TaplighInterface
{
    static TaplighInterface _refrence;
    public static TaplighInterface Instance
    {
        get { return _refrence ?? (_refrence = new TaplighInterface()); }
    }
    public Action<string, string> OnLoadReadyListener;
    public Action<string, LoadErrorStatus> OnLoadErrorListener;
    public Action<AdResult, string> OnAdListener;
    public Action<string> OnRewardReadyListener;
    readonly Dictionary<string, string> loaded = new Dictionary<string, string>(); // unit id -> ad id
    int lastId;
    public void InitializeTapligh(string token) { }
    public void SetTestEnable(bool enable) { }
    public void LoadAd(string unitId)
    {
        string adId = "tapligh-" + (++lastId);
        Engine.Later(() =>
        {
            loaded[unitId] = adId;
            OnLoadReadyListener?.Invoke(unitId, adId);
        });
    }
    public void ShowAd(string unitId)
    {
        if (loaded.Remove(unitId, out string adId))
            Engine.Later(() => OnAdListener?.Invoke(AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW, adId));
        else
            Engine.Later(() => OnAdListener?.Invoke(AdResult.NO_AD_READY, ""));
    }
}
