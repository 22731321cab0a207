/*
 * Holds game-wide state as a single instance reached through Instance, with most values stored
 * through PlayerData rather than in fields. Start applies the saved graphics level and joins the
 * ad-completion and league-win events, and OnDisable leaves them again. League results arrive
 * through LeagueSystem_OnPlayerWinInLeague, are written to the persisted league properties, and
 * are passed on through OnEndLeague. The coin balance, play time and rate-prompt counters are also
 * read and written through PlayerData keys. EarnCoin and MeasureTime are the paths that update
 * them during play.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Net;
using System;
using System.Text.RegularExpressions;
using CodeStage.AntiCheat.ObscuredTypes;

public class MainManager : MonoBehaviour
{
    public PersianTime MyPersianTime;
    public MenuMusic MyMenuMusic;
    public NewspaperDescription MyNewsPaperFeed;
    public MapManager MyMapManager;
    public Text VersionTestText;
    public bool ShowDailyRewardEid;
    #region Static Variable
    /// <summary>
    /// Set in Awake, so Instance returns null for any caller that runs before this object's Awake.
    /// </summary>
    static MainManager _refrence = null;
    #endregion
    #region Data
    /// <summary>
    /// Holds the car, environment prefab and map for the current match; Serializable lets Unity
    /// show and store it in the Inspector.
    /// </summary>
    [Serializable]
    public class MatchDetails
    {
        [Header("Match Car")]
        public DataBase.CarItem Car;
        [Header("Match Environment")]
        public GameObject EnvironmentPrefab;
        public MapManager.Map CurrentMap;
    }
    #endregion
    #region Variable
    public MatchDetails CurrentMacth;
    #endregion
    public Text LogTest;
    public CarMusicMode CarMusicModes;
    public int CurrentSkipQuest = 0;
    #region UnityMessages
    float lastGameOverTime;
    public static MainManager Instance
    {
        get
        {
            return _refrence;
        }
    }

    private void Awake()
    {
        _refrence = this;
    }

    private void OnDisable()
    {
        // Removes the two handlers added in Start, so the ad manager and league system stop
        // calling this object once it is disabled.
        InterestialAdManager.Instance.OnAdCompleted -= Instance_OnAdCompleted;
        SoldatroGames.LeagueSystem.OnPlayerWinInLeague -= LeagueSystem_OnPlayerWinInLeague;
        Destroy(_refrence);
    }
    #endregion
    #region Funcs

    /// <summary>
    /// Resolves a fixed host name through DNS on the calling thread and reports any exception, such
    /// as having no network, as false.
    /// </summary>
    public bool HasConnection()
    {
        try
        {
            Dns.GetHostEntry("www.google.com");
            return true;
        }
        catch
        {
            return false;
        }
    }

    public bool TutorialShowed
    {
        get
        {
            return PlayerData.GetInt("TutorialShowed", 0) == 1;
        }
        set
        {
            PlayerData.SetInt("TutorialShowed", 1);
        }
    }

    /// <summary>
    /// Returns false once the tutorial flag is stored. Otherwise the rule depends on the app
    /// version, which int.Parse needs as a plain integer. For version 130, which is above 124, the
    /// tutorial plays only when the play count is exactly 1. For version 120 it plays only for a
    /// user at level 0.
    /// </summary>
    public bool CanPlayTutorial()
    {
        if (TutorialShowed)
        {
            return false;
        }
        if (int.Parse(Application.version) > 124)
        {
            if (StatisticsData.Instance.GetValue(StatisticsData.SDType.PlayCount) == 1)
            {
                return true;
            }
        }
        else
        {
            if (UserManager.Instance.MyUsers.Level == 0)
            {
                return true;
            }
        }
        return false;
    }
    public int[] TimesToSuggestRate;
    void Start()
    {
        Screen.sleepTimeout = -1;
        // Maps the saved GraphicState to a Unity quality level: 0 gives 6, 1 gives 2 and 2 gives
        // 5, while any other value leaves the current level. With no saved setting the default of
        // 1 selects level 2. ChangeQualitySetting uses the same table.
        switch (GraphicState)
        {
            case 0:
                QualitySettings.SetQualityLevel(6);
                break;
            case 1:
                QualitySettings.SetQualityLevel(2);
                break;
            case 2:
                QualitySettings.SetQualityLevel(5);
                break;
        }

        // Fills the "*" placeholder in the label's text with the app version.
        VersionTestText.text = VersionTestText.text.Replace("*", Application.version);
        InterestialAdManager.Instance.OnAdCompleted += Instance_OnAdCompleted;
       SoldatroGames.LeagueSystem.OnPlayerWinInLeague += LeagueSystem_OnPlayerWinInLeague;
    }

    /// <summary>
    /// Persists league results before raising OnEndLeague. A Championship result records the
    /// ranking and marks the league ended, and only rank 1 stores the state and the win flag. The
    /// event passes the stored values, so after a rank-3 finish it carries whatever win state and
    /// flag were saved earlier.
    /// </summary>
    private void LeagueSystem_OnPlayerWinInLeague(SoldatroGames.LeagueState State, int Rank)
    {
        Debug.Log("Win In League with rank :" + Rank);
        if (State == SoldatroGames.LeagueState.Championship)
        {
            LeagueEnded = true;
            LeagueEndedRanking = Rank;
        }
        if (Rank == 1)
        {
            LeagueWinState = State;
            PlayerWinInLeague = true;
        }
        if (OnEndLeague != null)
            OnEndLeague(LeagueWinState, PlayerWinInLeague);
    }

    public event Action<SoldatroGames.LeagueState,bool> OnEndLeague;




    public SoldatroGames.LeagueState LeagueWinState
    {

        get { return (SoldatroGames.LeagueState) PlayerData.GetInt("LeagueWinState", 0); }
        set { PlayerData.SetInt("LeagueWinState", (int)value); }
    }

    public bool LeagueEnded
    {

        get { return PlayerData.GetInt("LeagueManagerLeagueEnded", 0) == 1 ? true : false; }
        set { if (value) PlayerData.SetInt("LeagueManagerLeagueEnded", 1); else PlayerData.SetInt("LeagueManagerLeagueEnded", 0); }
    }

    public int LeagueEndedRanking
    {
        get { return PlayerData.GetInt("LeagueEndedRanking", 0); }
        set { PlayerData.SetInt("LeagueEndedRanking", value); }
    }

    public bool PlayerWinInLeague
    {
        get { return PlayerData.GetInt("LeagueManagerPlayerWinInLeague", 0) == 1 ? true : false; }
        set { if (value) PlayerData.SetInt("LeagueManagerPlayerWinInLeague", 1); else PlayerData.SetInt("LeagueManagerPlayerWinInLeague", 0); }
    }


    public void RefreshAdad()
    {
        
    }


    private void Instance_OnAdCompleted(AdShowResult arg1, string arg2)
    {
       
        // Only a shown or installed ad is reported to the server. The network name becomes index
        // 0, 1 or 2, and any other name sends nothing.
        switch (arg1)
        {
            case AdShowResult.Failed:
                break;
            case AdShowResult.CancelledByUser:
                break;
            case AdShowResult.Showed:
            case AdShowResult.Installed:
                switch (arg2)
                {
                    case "tapsell":
                        UserManager.Instance.SetAdVideoToServer(0);
                        break;
                    case "dgad":
                        UserManager.Instance.SetAdVideoToServer(1);
                        break;
                    case "tapligh":
                        UserManager.Instance.SetAdVideoToServer(2);
                        break;

                }
              
                break;
        }
    }
    public void DisableBannerAds()
    {
    }
    public event Action<int> ChangeCoin;

    /// <summary>
    /// Saved graphics choice with a default of 1; Start and ChangeQualitySetting turn it into a
    /// quality level.
    /// </summary>
    public int GraphicState
    {
        
        get
        {           
                return PlayerData.GetInt("Graphic", 1);          
        }
        set
        {
            PlayerData.SetInt("Graphic", value);
        }
    }
    /// <summary>
    /// Saves the choice before applying it, so Start restores the same level on the next run.
    /// </summary>
    public void ChangeQualitySetting(int n)
    {
        GraphicState = n;
        switch (GraphicState)
        {
            case 0:
                QualitySettings.SetQualityLevel(6);
                break;
            case 1:
                QualitySettings.SetQualityLevel(2);
                break;
            case 2:
                QualitySettings.SetQualityLevel(5);
                break;
        }
    }
    /// <summary>
    /// Reads the balance from PlayerData, with 1000 as the default when nothing is saved. The
    /// setter clamps negatives to 0. For example, with 50 stored, Coin += -80 gives -30, which is
    /// saved as 0 and sent to ChangeCoin as 0.
    /// </summary>
    public ObscuredInt Coin
    {

        get
        {
            return PlayerData.GetInt("Coin", 1000);
        }
        set
        {
         

            // The gameplay coin display is shown only on the Map scene, and only when the balance
            // goes down. The old value is read with the getter's default of 1000.
            if (SceneLoader.Instance.AvailbeScene == Scenes.Map && (PlayerData.GetInt("Coin", 1000) > Mathf.Max(0,value)))
            {
                CoinSystem.Instance.ShowGamePlayCoin();
            }
            // Listeners are called before the new value is saved, so reading Coin inside a
            // ChangeCoin handler still returns the old balance.
            if (ChangeCoin != null)
                ChangeCoin(Mathf.Max(0, value));
            PlayerData.SetInt("Coin", Mathf.Max(0, value));
        }
    }
    /// <summary>
    /// Goes through the Coin getter and setter, so clamping and the ChangeCoin event both apply.
    /// The quest manager is told the full n even when clamping lowered the stored amount.
    /// </summary>
    public void EarnCoin(int n)
    {
        Coin += n;
        QuestManager.Instance.EarnedMoney(n);
    }
    private void Update()
    {
        // Pressing C opens the daily reward window directly.
        if (Input.GetKeyDown(KeyCode.C))
        {
            DailyRewardSystem.Instance.Active(true);
        }

        // While a match car is set, the log label is rebuilt every frame from the car's tire, oil,
        // pile, brake-pad and health values.
        if (CurrentMacth.Car != null)
        {
            LogTest.text = "Tire : " + CurrentMacth.Car.TireValue + "\n" + "Oil:" + CurrentMacth.Car.OilValue + "\n" + "Pile:" + CurrentMacth.Car.PileValue + "\n" + "BreakePad :" + CurrentMacth.Car.BreakePadValue + "\n" + CurrentMacth.Car.Health;


        }
    }
    public bool HaveAds()
    {
        return true;
    }
    public void OpenRateWindow()
    {
    }
    /// <summary>
    /// The getter adds the seconds since lastGameOverTime to the saved total without storing the
    /// result, while the setter stores the value as given.
    /// </summary>
    public float TotalTimePlayed
    {
        get
        {
            return PlayerData.GetFloat("TP", 0) + (Time.time - lastGameOverTime);
        }
         set
        {
            PlayerData.SetFloat("TP", value);
        }
    }
    /// <summary>
    /// Commits the running play time and moves the marker. With 600 saved, Time.time at 100 and
    /// lastGameOverTime at 40, it saves 660 and sets the marker to 100. The marker must move after
    /// saving, or the next read would count the same 60 seconds again.
    /// </summary>
    public void MeasureTime()
    {
        Instance.TotalTimePlayed = PlayerData.GetFloat("TP", 0) + Time.time - lastGameOverTime;
        lastGameOverTime = Time.time;
    }
    public int LastSuggestTime
    {
        get
        {
            return PlayerData.GetInt("LastSuggestTime", 0);
        }
        set
        {
            PlayerData.SetInt("LastSuggestTime", value);
        }
    }
    /// <summary>
    /// TimesToSuggestRate holds minutes and is indexed by LastSuggestTime. With {10, 30} and
    /// LastSuggestTime at 1, the prompt is due after 1800 seconds of play. Once LastSuggestTime
    /// reaches the array length it is never due.
    /// </summary>
    public bool IsTimeToSuggestRate()
    {

        if (Instance.LastSuggestTime >= TimesToSuggestRate.Length)
            return false;
        else
            return Instance.TotalTimePlayed >= Instance.TimesToSuggestRate[Instance.LastSuggestTime] * 60;
    }

    public void ShowRatePage()
    {
    }
    [SerializeField]
    public Text LogText;
    public void ShowLog(string s)
    {
       
    }
    public void ShowLog2(string s)
    {
        
    }
    public void ShowLog3(string s)
    {
       
    }
    public void OnClearCick()
    {
        LogText.text = string.Empty;
    }
    public void ClearLog()
    {
        LogText.text = string.Empty;
    }

    public bool MiniGameNoneBrake = false;

    [Serializable]
    public class NoneBrakeMinigameOffsetCars
    {
        public string Name;
        public CarType Type;
        public Vector3 Offset;

    }
    public NoneBrakeMinigameOffsetCars[]MinigameNoneBrakeOffset;
    /// <summary>
    /// Returns the offset of the first entry whose Type matches, or Vector3.zero when there is no
    /// match or the array is empty.
    /// </summary>
    public Vector3 GetMinigameCameraOffset(CarType type)
    {
        for (int i = 0; i < MinigameNoneBrakeOffset.Length; i++)
        {
            if (MinigameNoneBrakeOffset[i].Type== type)
            {
                return MinigameNoneBrakeOffset[i].Offset;
            }
        }
        return Vector3.zero;
    }
    #endregion
}
