/*
 * Drives the main menu by picking the opening panel, switching panels through their animators and
 * answering back-key presses. Start joins the phone, server-response, gift, league-init and
 * league-end events, grants a one-time coin reward to returning players, and then reports the Menu
 * scene as loaded; OnDisable leaves those events. Dialling a number on the in-game phone starts a
 * friend request, and the server's answer is shown as a dialog. Gifts collected from the server
 * add coins or unlock items. League endings saved in MainManager are shown through the end and
 * reward pages, whose callbacks clear the saved flags.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MenuScene : MonoBehaviour
{
    #region Static Variable
    /// <summary>
    /// Set in Awake, so Instance is null until then.
    /// </summary>
    static MenuScene _refrence = null;
    #endregion
    #region Variables
    public Animator CamAnimator;
    public UIPanel CurrentPanel = UIPanel.FirstPage;
    public GameObject LoginPage;
    public GameObject FirstPagePanel;
    public GameObject SelectCarPanel;
    public GameObject SelectMapPanel;
    public GameObject LogoPanel;
    public GameObject PhonePleaseWait;
    public GameObject AvailbeMissionObj;
    public GameObject RateButtonObj;
    public GameObject RateDialog;
    public GameObject PleaseWaitCancellObj;
    public SelectCarPanel SelectCarPanelScript;
    public Text AvailbeMissionObjText;
    public Animator LoginPageAnimator;
    public Animator FirstPageAnimator;
    public Animator SelectCarAnimator;
    public Animator SelectMapAnimator;
    public Animator LogoPageAnimator;
    public Animator RateButtonAnimator;
    public LeagueRewardPageUi MyLeagueRewardPageUI;
    public LeagueEndPageUI MyLeagueEndPageUi;
    public GameObject MyGLeagueGameObject;
    public MapSelectPage MyMapSelectPage;
    /// <summary>
    /// Set after the first update dialog, so once it is true this object shows no further update
    /// prompts.
    /// </summary>
    public bool ShowUpdate;
    /// <summary>
    /// Number of coins granted by the one-time update reward in Start.
    /// </summary>
    public int Eid97RewardUpdate;
    #endregion
    #region Unity Messages
    public static MenuScene Instance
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
        // Unsubscribes from the events joined in Start so the destroyed menu isn't called later.
        MyPhone.OnDial -= MyPhone_OnDial;
        MainManager.Instance.OnEndLeague -= Instance_OnEndLeague;
        UserManager.Instance.OnServerResponse -= Instance_OnServerResponse;
        SoldatroGames.FetchGifts.OnCollected -= FetchGifts_OnCollected;
        SoldatroGames.LeagueSystem.OnInitialize -= LeagueSystem_OnInitialize;
        Destroy(_refrence);
    }
    #endregion
    public Material MainMaterial;
    void Start()
    {
        MyPhone.OnDial += MyPhone_OnDial;
        UserManager.Instance.OnServerResponse += Instance_OnServerResponse;
        SoldatroGames.FetchGifts.OnCollected += FetchGifts_OnCollected;
        SoldatroGames.LeagueSystem.OnInitialize += LeagueSystem_OnInitialize;
        MainManager.Instance.OnEndLeague += Instance_OnEndLeague;
        SetDefualtTextures();

        // Turns off the no-brake mini game mode whenever the menu starts.
        MainManager.Instance.MiniGameNoneBrake = false;
        // Runs once per save. The flag is set even when the play count is 0, so a first-time
        // player never receives this reward later. Coins are added only when the dialog's callback
        // runs, and the "*" in the message is first replaced with the amount.
        if (!Eid97UpdateRewarded)
        {
            if (StatisticsData.Instance.GetValue(StatisticsData.SDType.PlayCount) > 0)
            {
                string s = "ﺎﻤﺷ ىﺍﺮﺑ ﻪﻜﺳ *";
                s = s.Replace("*", Eid97RewardUpdate.ToString());
                SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.CustomMessage, "ىﺯﺎﺑ ﻥﺩﺮﻛ ﺖﯾﺪﭘﺁ ﻩﺰﯾﺎﺟ", s, (t) => { MainManager.Instance.Coin += Eid97RewardUpdate; });
               
            }
            Eid97UpdateRewarded = true;
        }
        // Reported last, after every subscription and the reward check are done.
        SceneLoader.Instance.IAmLoaded(Scenes.Menu);
    }
    /// <summary>
    /// Loads the map texture from Resources into the shared material; if the asset is not found,
    /// the material keeps its current texture.
    /// </summary>
    public void SetDefualtTextures()
    {
        Texture NighttATexture = Resources.Load("Textures/MapTexture1") as Texture;
        if (NighttATexture != null)
        {
            MainMaterial.mainTexture = NighttATexture;
        }
    }

    private void Instance_OnEndLeague(SoldatroGames.LeagueState state, bool playerWinInLeague)
    {
        ShowEndLeague(state);
    }

    private void LeagueSystem_OnInitialize()
    {


    }

    /// <summary>
    /// Category -1 adds item as a coin amount, and -2 marks ad removal as purchased. Categories 11
    /// to 16 unlock a driver, a car or extras, and 16 sets the three flags of 13, 14 and 15 at
    /// once. The item value is used only for -1, and other categories do nothing.
    /// </summary>
    private void FetchGifts_OnCollected(int categoryIndex, int item)
    {
        Debug.Log(categoryIndex + " " +item);
        switch (categoryIndex)
        {
            case -1:
                MainManager.Instance.Coin += item;
                break;
            case -2:
                DataBase.Instance.AdsClear.Purchased = true;
                Debug.Log("Phone Soldatro Game - Remove Ads");
                break;
            case 11:
                DataBase.Instance.Drivers[3].Purchased = true;
                break;
            case 12:
                PlayerInformation.Instance.AddCar(CarType.PersonalChevroletCamaro);
                Debug.Log("Phone Soldatro Game - Camaro");
                break;
            case 13:
                DataBase.Instance.GetOutDriver.Purchased = true;
                break;
            case 14:
                DataBase.Instance.HandBrake.Purchased = true;
                break;
            case 15:
                DataBase.Instance.PlusPassenger.Purchased = true;
                break;
            case 16:
                DataBase.Instance.GetOutDriver.Purchased = true;
                DataBase.Instance.HandBrake.Purchased = true;
                DataBase.Instance.PlusPassenger.Purchased = true;
                break;


        }
    }

    /// <summary>
    /// Handled only while the wait panel is up, so an answer that arrives after
    /// OnPleaseWaitCancellClick is dropped. Codes 0 to 7 each open their own dialog, and any other
    /// code just hides the panel.
    /// </summary>
    private void Instance_OnServerResponse(int obj)
    {
        Debug.Log(obj);
        if (PhonePleaseWait.activeSelf == true)
        {
            PhonePleaseWait.SetActive(false);

            switch (obj)
            {

                case 0:
                    SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.ServerNumberNotFind);
                    break;
                case 1:
                    SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.ServerSuccesfull);
                    break;
                case 2:
                    SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.ServerFriendFullFriend);
                    break;
                case 3:
                    SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.ServerMineFully);
                    break;
                case 4:
                    SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.ServerThisNumberUsed);
                    break;
                case 5:
                    SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.ServerNoResponse);
                    break;
                case 6:
                    SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.ServerYourNumberInput);
                    break;
                case 7:
                    SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.ServerNoAvailbeNumber);
                    break;
            }


        }
    }

    public string nn;
    public SoldatroGames.Phone MyPhone;
    /// <summary>
    /// Only an 11-character number starting with 0934 starts a request. nn keeps the last seven
    /// characters, so 09341234567 gives 1234567. The request is sent 0.3 seconds later while the
    /// wait panel shows.
    /// </summary>
    private void MyPhone_OnDial(string obj)
    {
        if (obj.StartsWith("0934") && obj.Length == 11)
        {
            PhonePleaseWait.SetActive(true);
            PleaseWaitCancellObj.SetActive(true);
            Debug.Log(obj);
            nn = obj.Substring(4);
            // Invoke finds the method by its name string, so renaming ConnectToUseManager stops
            // this call from working without any compile error.
            Invoke("ConnectToUseManager", .3f);
        }
    }

    public void OnPleaseWaitCancellClick()
    {

        if (PhonePleaseWait.activeSelf == true)
        {
            PhonePleaseWait.SetActive(false);
            PleaseWaitCancellObj.SetActive(false);
        }
    }
    public void AvailbeMision()
    {
    }
    #region Funcs
    /// <summary>
    /// The stored tail must be all digits for int.Parse to succeed, and leading zeros are dropped,
    /// so 0012345 is sent as 12345.
    /// </summary>
    private void ConnectToUseManager()
    {
        UserManager.Instance.FriendRequest(int.Parse(nn));
    }
    /// <summary>
    /// Picks the first panel each time the menu is enabled. It shows the login page when the user
    /// has no name, the logo page when coming from the Splash scene, and the first page otherwise.
    /// </summary>
    public void OnEnable()
    {
        if (String.IsNullOrEmpty(UserManager.Instance.MyUsers.Name))
        {
            ChangePanel(UIPanel.LoginPage);
        }
        else if (SceneLoader.Instance.LastScene == Scenes.Splash)
        {
            ChangePanel(UIPanel.LogoPage);
        }
        else
        {
            ChangePanel(UIPanel.FirstPage);
        }


    }
    /// <summary>
    /// Hides the four animated pages before showing the chosen one. The select-map panel is
    /// activated here but never hidden by this method. RefreshCarSelect runs after every switch,
    /// whatever the panel.
    /// </summary>
    public void ChangePanel(UIPanel r)
    {
        
        CurrentPanel = r;
        LoginPageAnimator.SetBool("Show", false);
        LogoPageAnimator.SetBool("Show", false);
        FirstPageAnimator.SetBool("Show", false);
        SelectCarAnimator.SetBool("Show", false);

        switch (r)
        {
            case UIPanel.LoginPage:
                LoginPage.SetActive(true);
                LoginPageAnimator.SetBool("Show", true);
                break;
            case UIPanel.LogoPage:
                LogoPanel.SetActive(true);
                CamAnimator.SetInteger("State", 0);
                LogoPageAnimator.SetBool("Show", true);
                break;
            case UIPanel.FirstPage:
                CamAnimator.SetInteger("State", 1);
                FirstPageAnimator.SetBool("Show", true);
                // Title data is read only after a fetch has succeeded. The mission badge shows
                // only when misionAvailbe is exactly "1", and its label is passed through the RTL
                // text helper.
                if (UserManager.Instance.GetTitleDataUpdated)
                {
                    if (!String.IsNullOrEmpty(UserManager.Instance.GetTitleDataResponseData.Data["misionAvailbe"]))
                    {
                        if (UserManager.Instance.GetTitleDataResponseData.Data["misionAvailbe"] == "1")
                        {

                            AvailbeMissionObj.SetActive(true);
                            
                            AvailbeMissionObjText.text = RTLService.RTL.GetText(UserManager.Instance.GetTitleDataResponseData.Data["misionAvailbeUpdateName"],RTLService.RTL.NumberFormat.Default,false,0);
                        }
                        else
                        {
                            AvailbeMissionObj.SetActive(false);
                        }
                    }
                    else
                    {
                        AvailbeMissionObj.SetActive(false);
                    }
                    // Both versions must parse as integers. A server "131" against an app "130"
                    // opens the update dialog, while a non-numeric value on either side skips the
                    // check.
                    if (!String.IsNullOrEmpty(UserManager.Instance.GetTitleDataResponseData.Data["version"]))
                    {
                        int serverVersion, appVersion;
                        bool a = int.TryParse(UserManager.Instance.GetTitleDataResponseData.Data["version"], out serverVersion);
                        bool b = int.TryParse(Application.version, out appVersion);
                        if (a && b && serverVersion > appVersion )
                        {
                            if (!ShowUpdate)
                            {
                                ShowUpdate = true;
                                SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.GameUpdate);
                            }
                           

                        }
                    }
                      
                   
                }
                else
                {
                    AvailbeMissionObj.SetActive(false);
                }
                // The checks above read the title data held before this request is made.
                if (UserManager.CurrentLoginState == LoginState.Online)
                {
                    UserManager.Instance.GetServerTitleData();
                }
                // A league end saved by MainManager is shown again on each visit until the
                // callback in ShowEndLeague clears it.
                if (MainManager.Instance.LeagueEnded)
                {
                    ShowEndLeague(MainManager.Instance.LeagueWinState);

                }
                MyGLeagueGameObject.SetActive(UserManager.Instance.LeagueSystemInit);
                RateButtonObj.SetActive(false);
                if (FeaturesSystem.Instance.GetCurrentFeatures().DailyReward && MainManager.Instance.ShowDailyRewardEid)
                {
                    // Invoked by name two seconds after the page opens.
                    Invoke("CheckForNewDailyReward",2f);
                }
               
               
                break;
            case UIPanel.SelectCar:
                // Starts the car list at the last car the player chose.
                SelectCarPanelScript._SelectedCarNumeber = PlayerInformation.Instance.LastCarSelected;
                CamAnimator.SetInteger("State", 2);
                SelectCarAnimator.SetBool("Show", true);
                break;
            case UIPanel.SelectMap:
                SelectMapPanel.SetActive(true);
                break;
            default:
                break;
        }

        RefreshCarSelect();
      

    }

    /// <summary>
    /// Shows the end page with the saved ranking. Its callback clears LeagueEnded and, for rank 1,
    /// opens the reward page, whose own callback clears PlayerWinInLeague. If a callback never
    /// runs, its flag stays set and the page appears again on the next first-page visit.
    /// </summary>
    public void ShowEndLeague(SoldatroGames.LeagueState state)
    {
        Debug.Log("Show End League Func Start");
        MyLeagueEndPageUi.Active(state, MainManager.Instance.LeagueEndedRanking, (int myRank) => {


            MainManager.Instance.LeagueEnded = false;

            if (myRank == 1)
            {
                MyLeagueRewardPageUI.Active(state, () => {

                    MainManager.Instance.PlayerWinInLeague = false;


                });
            }


        });

    }
    public void ShowRatePageInvoke()
    {
        
    }

    public void CheckForNewDailyReward()
    {
        DailyRewardSystem.Instance.CheckForFirstShow();
    }
    public void RefreshCarSelect()
    {
       
        SelectCarPanelScript.RefreshDetailCar();
    }

    /// <summary>
    /// Activates only the first-page and select-car panel objects and leaves the other panels as
    /// they are.
    /// </summary>
    public void ActiveChunk(UIPanel u)
    {
        switch (u)
        {
            case UIPanel.LoginPage:
                break;
            case UIPanel.LogoPage:
                break;
            case UIPanel.FirstPage:
                FirstPagePanel.SetActive(true);
                break;
            case UIPanel.SelectCar:
                SelectCarPanel.SetActive(true);
                break;
            case UIPanel.SelectMap:
                break;
            default:
                break;
        }
    }
    public void OnAvialbleMissionClick()
    {
        SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.AvialbeMissionUpdatGame);
    }

    #endregion
    private void Update()
    {
        // GetKeyDown fires once a press, so a held Escape moves back one panel only.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The logo and first pages open the exit dialog, and the car page goes back to the
            // first page. The login and map pages ignore Escape.
            switch (CurrentPanel)
            {
                case UIPanel.LoginPage:
                    break;
                case UIPanel.LogoPage:
                    SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.Exit);
                    break;
                case UIPanel.FirstPage:
                    SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.Exit);
                    break;
                case UIPanel.SelectCar:
                    ChangePanel(UIPanel.FirstPage);
                    break;
                case UIPanel.SelectMap:
                    break;
                default:
                    break;
            }

        }
    }
    /// <summary>
    /// True only when the stored value is exactly 5; a missing key reads as 0 and counts as false.
    /// </summary>
    public bool Eid97UpdateRewarded
    {
        get
        {
            return PlayerData.GetInt("E9218141dsghe", 0) == 5;
        }
        set
        {
            PlayerData.SetInt("E9218141dsghe", 5);
        }
    }
}
