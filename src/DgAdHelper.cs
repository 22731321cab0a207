/*
 * Ad provider backed by a video SDK. Start registers a result listener, loads a video and sets
 * test mode from the manager, and availability is whatever the SDK reports. ShowAd keeps the
 * callback, shows the video and requests the next one. Done, Failed and CancelledByUser pass their
 * result and systemName to that callback.
 */
using System;
using DgadUnity;
public class DgAdHelper : InterestialAdSystemBase
{
    System.Action<AdShowResult,string> done;
    static DgAdHelper _instance;
    public static DgAdHelper Instance
    {
        get { return _instance; }
    }
    private void Awake()
    {
        _instance = this;
    }
    void Start()
    {
        Dgad.setOnVideoResultListener(new OnVideoResultListener());
        Dgad.initVideo();
        Dgad.setTest(InterestialAdManager.Instance.isTestMode);
    }
    public override bool IsAdAvailable
    {
        get
        {
            return Dgad.isReadyVideoToShow();
        }
    }
    public override void ShowAd(Action<AdShowResult,string> done)
    {
        // Only the latest callback is kept; a second ShowAd replaces the first.
        this.done = done;
        Dgad.showVideo();
        Dgad.initVideo();
    }
    public void Done()
    {
        if (done != null)
            done(AdShowResult.Showed,systemName);
    }
    public void Failed()
    {
        if (done != null)
            done(AdShowResult.Failed, systemName);
    }
    public void CancelledByUser()
    {
        if (done != null)
            done(AdShowResult.CancelledByUser, systemName);
    }
}
