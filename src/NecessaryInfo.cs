/*
 * Holds the game's tuning data in one scene component, reached through the static Instance that
 * Awake sets and OnDisable destroys. Inspector-filled fields hold fine types and prices, traffic
 * light timings, wear and repair prices, advice texts, car audio sources, passenger trip settings
 * and rewards. At runtime Update prunes NoStopZ against the player car's Z. Lookup helpers turn a
 * health state, audio type or car type into a price, an audio entry or an enter position.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class NecessaryInfo : MonoBehaviour {
    private static NecessaryInfo _refrence = null;

    #region Class
    /// <summary>
    /// A Z range with a start and an end, used by EnvironmentObjectZ and NoStopZ.
    /// </summary>
    [Serializable]
    public class ZDetail
    {
        public float Start;
        public float End;
    }
    /// <summary>
    /// One traffic offence: the text shown as its name, its Abuse type and the coin price
    /// MulctManager charges.
    /// </summary>
    [Serializable]
    public class AbuseInfo
    {
        public string FarsiName;
        public Abuse Type;
        public int Price;
    }
    [Serializable]
    public class TrafficLightTimes
    {
        public float GreenTime;
        public float YellowTime;
        public float RedTime;
    }
    /// <summary>
    /// Pairs an audio type with its source so that GetCarAudioSource can find it.
    /// </summary>
    [Serializable]
    public class CarAudioSourceClass
    {
        public CarAudioType Type;

        public CarAudioSource MySource;
    }
    [Serializable]
    public class AgahiTitlesClass
    {
        public string Title;
        [Multiline]
		public string Des;
    }
    /// <summary>
    /// The passenger entry position for one car type, read by GetPassengerEnterPosCars.
    /// </summary>
    [Serializable]
    public class EnterPosesOfCars
    {
        public CarType Type;
        public Vector3 Pos;
    }
    #endregion

    #region Variables

    #region Variables.EnvironmnetObject
    /// <summary>
    /// Update removes NoStopZ entries while the car's Z is set.
    /// </summary>
    public List<ZDetail> EnvironmentObjectZ;
    public List<ZDetail> NoStopZ;
    #endregion
    #region Variables.Police
    /// <summary>
    /// Update does nothing while this is null.
    /// </summary>
    public CarControler MyCarControl;

    /// <summary>
    /// MulctManager scans every entry and charges the last one whose Type matches, so several
    /// entries may share a type.
    /// </summary>
    public AbuseInfo[] TrafficAbused;
    public TrafficLightTimes MyTrafficLightTimes;
    #endregion

    #region Variables.FareControl&&Setting
    public float InfluxOilOnMaxSpeedPercent;
    public float InfluxPilOnStartPercent;
    public float InfluxTireOnMaxSpeedPercent;
    public float InfluxTireOnBrakeTimePercent;
    public float InfluxBreakePadOnBrakeTimePercent;
    /// <summary>
    /// Placed before the price in MulctManager's fine text.
    /// </summary>
    public string FarsiCoinName;
    public float OilPrice;
    public float BreakePadPrice;
    public float TirePrice;
    public float PilePrice;
    public int AllRepairPrice;
	public float SabteNamBaTAkhirTakhfifRatio;
	public int SabteNamBaTakhirTime;
    #endregion

    #region Variables.SecondHand
    public string[] SecondHandCarsTitle;

	public string[] NameOfDayOfWeek;
	#endregion

	#region Variables.AdviseRepairman
	[Header("Advise Repairman")]
	public string[] PileMediumAR;
	public string[] PileLowAR;
	public string[] OilMediumAR;
	public string[] OilLowAR;
	public string[] TireMediumAR;
	public string[] TireLowAR;
	public string[] BreakePadMediumAR;
	public string[] BreakePadLowAR;
	public string[] BodyMediumAR;
	public string[] BodyLowAR;
	public string[] AllConsumerHighAR;
	public string[] AllConsumerMediumAR;
	public string[] AllConsumerLowAR;
	#endregion
    #region Variables.CarSound
    public CarAudioSourceClass[] CarAudioSources;
    #endregion

    #region Variables.HealtControlers
    [Header("CarControlers")]
    public GameObject CarControlerHealthFull;
    [Header("CarControlers")]
    public GameObject CarControlerHalfHealth;
    [Header("CarControlers")]
    public GameObject CarControlerRuined;


    public int RepairingTime = 1800;
    public int EndRepairTimePrice = 5000;
    #endregion

    #region Variables.AnotherinRoad
    public float TurningOffDistance = 60;
    public float EveryTimeMakeRandomForSwitchOff = 10;
    public int StartChanceRandomSwitchOff = 40;
    public float DriverManyStartDialog = 2;
    public float LastPlayRadio;
    #endregion
    #region Variables.Information
    [Header("Information")]
    public string CafeBazaarGameLink;
    public string CafeBazaarRatePageUrl;
    public AgahiTitlesClass[] AgahiDetailsClass;
    #endregion

	#region Variables.AwardCoin
	public int TelegramGift = 100;
	public int InstagramGift = 100;
    public int WatchAdsGift = 500;
    public int InstalledAdsGift = 500;
    #endregion

	#region Variables.LayiBazi

	[Header("Repecharge Vlaue")]
	public float RepechargeWaitTime = 5;
	public int RepechargePayCoinPrice = 100;
	public int QuestSkipCoinValue = 10;
	public int QuestGiftCoinValue = 200;
	#endregion

	#region Variables.PassengerTrip
	[Header("Passenger Trip")]
	public float MinTripLength = 1000f;
	public float MaxTripLength = 2000f;

	public float GreenLenghTripEnd = 20;
	/// <summary>
	/// Range limits these ratios to 0..1 only in the Inspector; values set from code are not
	/// clamped.
	/// </summary>
	[Range(0,1)]
	public float GreenAreaRatio = 1f;
	public float YellowLengthTripEnd = 50f;
	[Range(0,1)]
	public float YellowAreaRatio = .7f;
	public float RedLengthTripEnd = 100f;
	[Range(0,1)]
	public float RedAreaRatio = .5f;
	public float EveryMeterPrice = 4f;

	/// <summary>
	/// Searched in order by GetPassengerEnterPosCars, so the first entry for a car type wins.
	/// </summary>
	public EnterPosesOfCars[] PassegerEnterPosCars;
	#endregion

	#region Variables.Beggar
	[Header("Beggar")]
	public int BeggarCoin = 10;
	public int mooiiCoinValue = 50;
	public float PassengerWithShipmentChangeBuyyed = .1f;
	public float PassengerWithShipmentChangeNotBuyyed = .3f;
	public float MooiiDistance = 5;

	#endregion

	#region Variables.Job   
	[Header("Radio Every Time Play")]
	public float RadioTime = 300;

	public int ShipmentPassengerDriverCoin = 20;

	public int AdShowDelay = 300;
	public int AdShowDelayGlimGames = 300;

	public float DistanceEOIShow = 20;
	#endregion
	#endregion
	void Update()
    {
        if (MyCarControl != null)
        {
            for (int i = 0; i < EnvironmentObjectZ.Count; i++)
            {
                if (EnvironmentObjectZ[i].End > MyCarControl.MyZ)
                {

                }
            }

            // After a removal the index steps back, so the element that slides into the removed
            // slot is checked too.
            for (int i = 0; i < NoStopZ.Count; i++)
            {
                if (NoStopZ[i].End > MyCarControl.MyZ)
                {
                    NoStopZ.Remove(NoStopZ[i]);
                    i--;
                }
            }
        }
    }

    /// <summary>
    /// Repair price by body health: 0 for Normal, 1500 for HalfRuined, 2500 for Ruined. Any other
    /// value yields -1, which callers must not use as a price.
    /// </summary>
    public int RepairBodyHealthPrice(HealthState s)
    {
        switch (s)
        {
            case HealthState.Normal:
                {
                    return 0;
                }
            case HealthState.HalfRuined:
                {
                    return 1500;
                }
            case HealthState.Ruined:
                {
                    return 2500;
                }
            default:
                {
                    return -1;
                }
        }
    }

    /// <summary>
    /// Linear search that returns the first entry with the given type, or null when none matches.
    /// </summary>
    public CarAudioSourceClass GetCarAudioSource(CarAudioType type)
    {
        for (int i = 0; i < CarAudioSources.Length; i++)
        {
            if (CarAudioSources[i].Type == type)
            {
                return CarAudioSources[i];
            }

        }
        return null;
    }

    /// <summary>
    /// Returns the first matching entry's Pos. It returns (-1,-1,-1) when the array is empty or has
    /// no entry for c, so callers must check for that sentinel.
    /// </summary>
    public Vector3 GetPassengerEnterPosCars(CarType c)
    {
        Vector3 tmpReturn = new Vector3(-1, -1, -1);
        if (PassegerEnterPosCars.Length > 0)
        {
            for (int i = 0; i < PassegerEnterPosCars.Length; i++)
            {
                if (PassegerEnterPosCars[i].Type == c)
                {
                    tmpReturn = PassegerEnterPosCars[i].Pos;
                    break;
                }
            }
        }

        return tmpReturn;
    }

    public static NecessaryInfo Instance
    {
        get
        {
            return _refrence;
        }
    }
    /// <summary>
    /// The last instance to run Awake becomes Instance.
    /// </summary>
    void Awake()
    {
        _refrence = this;
    }

    /// <summary>
    /// Destroys the component held in the static field, not its GameObject; Instance is not cleared
    /// but compares equal to null in Unity afterwards.
    /// </summary>
    void OnDisable()
    {
        Destroy(_refrence);
    }



}
