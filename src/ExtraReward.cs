/*
 * Two milestone rewards on one panel: reaching 500000 total distance unlocks a car, and watching
 * 200 video ads unlocks a driver. ExtraRewards fills each ExtraRewardWindow with progress from
 * StatisticsData and a claimed flag stored in PlayerData. A window shows the amount remaining, a
 * claimable state, or a tick. Claiming raises OnCorrect, which ExtraRewards handles by granting
 * the reward once and setting its flag. The ad window's OnClick plays a rewarded video and
 * refreshes the panel, which is how the ad count goes up.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class ExtraRewardWindow : MonoBehaviour
{
    public enum type { Distance, NazarDriver }
    public type CurrentType;

    public Text CurrentValueText;

    public GameObject FullObj;
    public GameObject NonFullObj;
    public GameObject TickObj;

    public RectTransform GreenBarRectTransform;

    public event Action<type> OnCorrect;
    public ExtraRewards Parent;

    public TimeWaiter MyTimeWaiter;

    public void Init(int current, int max, bool corrected, ExtraRewards parent)
    {
        // delta is the amount still missing. Zero or below means the goal is met and the reward
        // can be claimed.
        int delta =  max- current;
        Parent = parent;

        if(corrected)
        {
            NonFullObj.SetActive(false);
            FullObj.SetActive(false); 
            TickObj.SetActive(true);
        }
        else
        {
            TickObj.SetActive(false);
            if(delta <= 0)
            {
                FullObj.SetActive(true);
                NonFullObj.SetActive(false);
            }
            else
            {
                CurrentValueText.text = MathHelper.GetStringWithComma(delta);
                FullObj.SetActive(false);
                NonFullObj.SetActive(true);
                
            }
        }
        Vector2 v = GreenBarRectTransform.sizeDelta;
        // The bar is 350 wide at the goal. For example, 125000 of 500000 gives 87.5, and anything
        // past the goal is capped at 350.
        v.x = current * 350f / max;
        if(v.x > 350 )
        {
            v.x = 350; 
        }
        GreenBarRectTransform.sizeDelta = v;
    }

    public void OnClickCorrect()
    {
        // With no subscriber a click does nothing, so claiming depends on ExtraRewards.Start
        // having subscribed first.
        if(OnCorrect != null)
        {
            OnCorrect(CurrentType);
            NonFullObj.SetActive(false);
            FullObj.SetActive(false);
            TickObj.SetActive(true);
        }   
    }

    public void OnClick()
    {
        // MyTimeWaiter gates the offer, so no ad is offered until its wait ends. SetNewTime starts
        // the wait again after an ad is watched.
        if(MyTimeWaiter.CanShow == false)
        {
            return;
        }
         if(TaplighHelper.Instance.IsAvailble(TaplighHelper.AdUnits.NazarDriver))
         {
             SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.WantSeeVidoeAdAndGetCoin, string.Empty, string.Empty,result =>
             {
                  // Availability is checked again because the ad may no longer be ready when the
                  // dialog returns.
                  if(TaplighHelper.Instance.IsAvailble(TaplighHelper.AdUnits.NazarDriver))
                  {
                      TaplighHelper.Instance.ShowAd(TaplighHelper.AdUnits.NazarDriver,
                      ()=>
                      {
                          MyTimeWaiter.SetNewTime();
                          SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.SuccesfullWatchingAdsForCoin);
                          // Each finished ad adds one to WatchAdVideo, the stat the 200-ad goal
                          // reads. The next ad is then preloaded and both windows are redrawn.
                          StatisticsData.Instance.AddSdValue(StatisticsData.SDType.WatchAdVideo, 1);
                          TaplighHelper.Instance.LoadAd(TaplighHelper.AdUnits.NazarDriver, r=>{});
                          Parent.Refresh();
                      },
                      () =>
                      {

                      });
                  }
             });
         }
         else
         {
             SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.NoVideoAdAvailbe);
         }
    }
}


public class ExtraRewards : MonoBehaviour
{
    /// <summary>
    /// Instance returns whichever ExtraRewards ran Awake last, and is null before any has.
    /// </summary>
    private static ExtraRewards _refrence = null;
    public static ExtraRewards Instance
    {
        get
        {
            return _refrence;
        }
    }
    void Awake()
    {
        _refrence = this;
    }

    public bool NazarDriverCorrected
    {
        get
        {
            // Stored as an int flag. The setter writes 1 whatever value is assigned, so assigning
            // here can only turn the flag on.
            return PlayerData.GetInt("NazarDriverCorrected", 0) == 1;
        }
        set
        {
            PlayerData.SetInt("NazarDriverCorrected", 1);
        }
    }
    public bool BenzClassicCorrected
    {
        get
        {
            return PlayerData.GetInt("BenzClassicCorrected", 0) == 1;
        }
        set
        {
            PlayerData.SetInt("BenzClassicCorrected", 1);
        }
    }

    public Sprite BenzAvatar;
    public ExtraRewardWindow DistanceExtraWindow;
    public ExtraRewardWindow NazarDriverExtraWindow;

    public GameObject MyGameObjectPanel;


    void Start()
    {
        DistanceExtraWindow.OnCorrect  += DistanceExtraWindow_OnCorrect;
        NazarDriverExtraWindow.OnCorrect  += NazarDriverExtraWindow_OnCorrect; 
    }


    public void Refresh()
    {
         // Skipped while the panel is hidden. ShowPage runs the same Init calls when it opens the
         // panel.
         if(MyGameObjectPanel.activeSelf)
         {
              // Statistics are rounded to whole numbers before they reach Init and are compared
              // against the goals.
              DistanceExtraWindow.Init(Mathf.RoundToInt(StatisticsData.Instance.GetValue(StatisticsData.SDType.TotalDistance)), 500000, BenzClassicCorrected, this);
              NazarDriverExtraWindow.Init(Mathf.RoundToInt(StatisticsData.Instance.GetValue(StatisticsData.SDType.WatchAdVideo)), 200, NazarDriverCorrected, this);
         }
    }
    public void ShowPage()
    {
        MyGameObjectPanel.SetActive(true);
         DistanceExtraWindow.Init(Mathf.RoundToInt(StatisticsData.Instance.GetValue(StatisticsData.SDType.TotalDistance)), 500000, BenzClassicCorrected, this);
        NazarDriverExtraWindow.Init(Mathf.RoundToInt(StatisticsData.Instance.GetValue(StatisticsData.SDType.WatchAdVideo)), 200, NazarDriverCorrected, this);



        // Preloads the ad so it is more likely to be ready when the ad window is clicked.
        TaplighHelper.Instance.LoadAd(TaplighHelper.AdUnits.NazarDriver, r=>{});
    }





    void NazarDriverExtraWindow_OnCorrect(ExtraRewardWindow.type obj)
    {
        // The flag check keeps the reward from being granted twice if OnCorrect fires again.
        if(NazarDriverCorrected == false)
        {
            NazarDriverCorrected = true;
            DataBase.Instance.Drivers[4].Purchased = true;
            ShowThingsSystem.Instance.Active(DataBase.Instance.Drivers[4].DefultSprite, DataBase.Instance.Drivers[4].FarsiName);
        }
    }
    void DistanceExtraWindow_OnCorrect(ExtraRewardWindow.type obj)
    {
        // Same one-time guard for the distance reward. It adds the car and shows BenzAvatar with a
        // fixed caption.
        if(BenzClassicCorrected == false)
        {
            BenzClassicCorrected = true;
            PlayerInformation.Instance.AddCar(CarType.PersonalOldBenz);
            ShowThingsSystem.Instance.Active(BenzAvatar, "ﻚﯿﺳﻼﻛ ﺰﻨﺑ");
        }
    }



    
    public void Close()
    {
        MyGameObjectPanel.SetActive(false);
    }
}
