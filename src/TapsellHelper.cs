/*
 * Ad provider backed by a rewarded-video SDK. Start initialises the SDK with tapsellKey, requests
 * one ad and registers the finish listener. The available listener stores the ad's ID and marks it
 * ready, and the expiring listener clears that state only for the stored ID. ShowAd shows the
 * stored ad with landscape lock and back disabled, marks it unavailable and requests the next one
 * at once; _Finished maps the outcome to a result for the stored callback.
 */
using System;
public class TapsellHelper : InterestialAdSystemBase
{
    public string tapsellKey;
    public bool onlyShowCachedAds;

    Action<AdShowResult,string> _done;

    string adID;
    bool isAvailable;
    public override bool IsAdAvailable
    {
        get
        {
            return isAvailable;
        }
    }

    void Start()
    {
        Tapsell.initialize(tapsellKey);
        RequestAd();
        Tapsell.setRewardListener(_Finished);
    }

    void RequestAd()
    {
        Tapsell.requestAd("TAPSELL_ZONE_ID", onlyShowCachedAds, onAdAvailableAction, onNoAdAvailableAction, onErrorAction, onNoNetworkAction, onExpiringAction);
    }

    public override void ShowAd(Action<AdShowResult, string> done)
    {
        _done = done;
        TapsellShowOptions options = new TapsellShowOptions();
        options.backDisabled = true;
        options.immersiveMode = false;
        options.rotationMode = TapsellShowOptions.ROTATION_LOCKED_LANDSCAPE;
        options.showDialog = false;
        Tapsell.showAd(adID, options);
        isAvailable = false;
        RequestAd();
    }

    void _Finished(TapsellAdFinishedResult result)
    {
        if (_done != null)
        {
            // Completed and rewarded gives Installed, completed alone gives Showed, and anything
            // not completed gives CancelledByUser.
            if (result.completed)
            {
                if (result.rewarded)
                    _done(AdShowResult.Installed, systemName);
                else
                    _done(AdShowResult.Showed, systemName);
            }
            else
                _done(AdShowResult.CancelledByUser, systemName);
        }
    }

    void onAdAvailableAction(TapsellResult result)
    {
        adID = result.adId;
        isAvailable = true;
    }
    void onExpiringAction(TapsellResult result)
    {
        if (result.adId == adID)
        {
            isAvailable = false;
        }
    }
    void onNoAdAvailableAction(string result) { }
    void onErrorAction(TapsellError error){}

    void onNoNetworkAction(string result) { }
}
