using System;

/// <summary>
/// The ad networks behind one face: available when an enabled network is, shows through the first
/// enabled available one and hands the result to the caller and to OnAdCompleted.
/// </summary>
public class InterestialAdManager : InterestialAdSystemBase
{
    static InterestialAdManager _refrence = null;
    public static InterestialAdManager Instance { get { return _refrence; } }
    public bool isTestMode;
    public InterestialAdSystemBase[] Systems;
    public event Action<AdShowResult, string> OnAdCompleted;

    void Awake() { _refrence = this; }
    void OnDisable() { Destroy(_refrence); }

    InterestialAdSystemBase AvailableSystem()
    {
        for (int i = 0; i < Systems.Length; i++)
        {
            if (Systems[i].IsEnabled && Systems[i].IsAdAvailable)
                return Systems[i];
        }
        return null;
    }

    public override bool IsAdAvailable
    {
        get { return AvailableSystem() != null; }
    }

    public override void ShowAd(Action<AdShowResult, string> done)
    {
        InterestialAdSystemBase s = AvailableSystem();
        if (s == null)
        {
            Finish(done, AdShowResult.Failed, systemName);
            return;
        }
        s.ShowAd((r, n) => Finish(done, r, n));
    }

    void Finish(Action<AdShowResult, string> done, AdShowResult r, string n)
    {
        if (done != null)
            done(r, n);
        if (OnAdCompleted != null)
            OnAdCompleted(r, n);
    }
}
