/*
 * Persistent singleton over a rewarded-ad interface with five ad units, each mapped by its enum
 * value to a unit ID in units. LoadAd records one unit as the awaited one, together with its
 * callback. The ready and error listeners find the reporting zone's index, update that unit's
 * availability flag, and call the callback only when the index matches the awaited unit. ShowAd
 * clears the unit's flag and keeps one pair of done and failed callbacks, which AdDone calls
 * according to how the ad ended.
 */
using System;
using UnityEngine;

public class TaplighHelper : MonoBehaviour
{
    public enum AdUnits
    {
        BetweenScenes = 0,
        FreeCoin = 1,
        TryAgain = 2,
        RepairCar = 3,
        NazarDriver = 4,
    }
    static TaplighHelper _instance;

    public static TaplighHelper Instance
    {
        get { return _instance; }
    }

    private void Awake()
    {
        _instance = this;
    }

    public bool IsTest;

    public bool Disable;

    /// <summary>
    /// The order must match AdUnits, since each enum's int value indexes this array.
    /// </summary>
    string[] units = new string[] 
    {
        "TAPLIGH_UNIT_ID_BETWEEN_SCENES",
        "TAPLIGH_UNIT_ID_FREE_COIN",
        "TAPLIGH_UNIT_ID_TRY_AGAIN",
        "TAPLIGH_UNIT_ID_REPAIR_CAR",
        "TAPLIGH_UNIT_ID_NAZAR_DRIVER"
    };

    bool[] isAdAvailable;
    bool[] hasLoadRequest;

    AdUnits requestingUnit;
    Action<bool> adAvailablilityAction;
    string adID;
    int requestingZoneIndex;
    Action onDone;
    Action onFailed;
    public void LoadAd(AdUnits unit,Action<bool> adAvailablilityAction)
    {
        requestingUnit = unit;
        this.adAvailablilityAction = adAvailablilityAction;
        TaplighInterface.Instance.LoadAd(units[(int)unit]);
        MainManager.Instance.ShowLog3("Load ad " + unit.ToString());
    }
    public bool IsAvailble(AdUnits unit)
    {
        // Disable forces every unit to report unavailable without touching the flags; otherwise
        // this needs Start to have allocated isAdAvailable.
        if (Disable)
            return false;
        return isAdAvailable[(int)unit];
    }
	void Start () 
    {
        // DontDestroyOnLoad keeps this object and its registered listeners across scene loads.
        DontDestroyOnLoad(this.gameObject);
        TaplighInterface.Instance.InitializeTapligh("TAPLIGH_APP_TOKEN");
        TaplighInterface.Instance.OnLoadReadyListener = AdReady;
        TaplighInterface.Instance.OnLoadErrorListener = AdLoadError;
        TaplighInterface.Instance.OnAdListener = AdDone;
        TaplighInterface.Instance.OnRewardReadyListener=RewardDone;
        if(IsTest)
            TaplighInterface.Instance.SetTestEnable(IsTest);
        MainManager.Instance.ShowLog3("after init");
        isAdAvailable = new bool[units.Length];
        hasLoadRequest = new bool[units.Length];
        for (int i = 0; i < hasLoadRequest.Length; i++)
        {
            hasLoadRequest[i] = true;
        }
	}

    private void AdReady(string zoneID,string adID)
    { 
        for (int i = 0; i < units.Length; i++)
        {
            if (zoneID == units[i])
            {
                requestingZoneIndex = i;
                break;
            }
        }
        MainManager.Instance.ShowLog3("Ad ready " + (AdUnits)requestingZoneIndex);
        // The flag is set before the callback, so an ad shown from inside it stays consumed.
        isAdAvailable[requestingZoneIndex] = true;
        // Only one unit is awaited at a time: if LoadAd asked for FreeCoin (1) and BetweenScenes
        // (0) becomes ready, its flag is set but no callback runs.
        if ((int)requestingUnit == requestingZoneIndex && adAvailablilityAction != null)
        {
            adAvailablilityAction(true);
        }
        this.adID = adID;
    }

    private void AdLoadError(string zoneID, LoadErrorStatus obj)
    {
        for (int i = 0; i < units.Length; i++)
        {
            if (zoneID == units[i])
            {
                requestingZoneIndex = i;
                break;
            }
        }
        isAdAvailable[requestingZoneIndex] = false;
        if ((int)requestingUnit == requestingZoneIndex && adAvailablilityAction != null)
        {
            adAvailablilityAction(false);
        }
    }

    public void ShowAd(AdUnits unit,Action onDone,Action onFailed)
    {
        MainManager.Instance.ShowLog3("try to show " + unit);
        TaplighInterface.Instance.ShowAd(this.units[(int)unit]);
        // A single pair of callbacks is shared by all units, so a later ShowAd replaces the
        // earlier one's callbacks.
        this.onDone = onDone;
        this.onFailed = onFailed;
        // A shown unit counts as unavailable until a later ready event for its zone sets it again.
        isAdAvailable[(int)unit] = false;
        hasLoadRequest[(int)unit] = true;
    }
    private void RewardDone(string obj)
    {
       
    }
    private void AdDone(AdResult result,string adid)
    {
        MainManager.Instance.ShowLog3("ad done " + result);
        // A result in neither group calls neither callback.
        switch (result)
        {
            //Failed
            case AdResult.NO_INTERNET_ACSSES:
            case AdResult.BAD_TOKEN_USED:
            case AdResult.NO_AD_READY:
            case AdResult.INTERNAL_ERROR:
            case AdResult.AD_VIDEO_CLOSED_ON_VIEW:
                if (onFailed != null)
                    onFailed();
                break;
                //done
            case AdResult.AD_CLICKED:
            case AdResult.AD_IMAGE_CLOSED:
            case AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW:
                if (onDone != null)
                    onDone();
                break;
        }
    }

}
