/*
 * Runs a single driving match by turning a game-state value into time scale, camera speed, audio,
 * coin-board and HUD changes, and by routing player input and environment events to the car. Awake
 * creates the car from the match's health state and subscribes to HUD, swipe, environment, car and
 * league events. Start sets up the tutorial, the no-brake minigame and the league alert. After
 * that, Update polls CurrentGameState every frame to drive the HUD panels. At the end of a match,
 * CheckEasterEggGiftAvailbe starts a chain that can pass through easter egg, quest, telegram,
 * end-of-league and ranking states before it settles on GameOver.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class CoreManager : MonoBehaviour
{
	/// <summary>
	/// Each assignment applies one-off side effects for the new state, even when the value is
	/// unchanged, while Update re-applies HUD panel states every frame. Pause and PurchaseQuestion
	/// set Time.timeScale to 0, which freezes time-based motion while Update keeps running. Pause
	/// also switches the camera to speed 4. EndOfLeague and RankingTable only restore the time
	/// scale.
	/// </summary>
	public GameState CurrentGameState {
		get {
			return this._currentGameState;
		}
		set {
			this._currentGameState = value;
			MainManager.Instance.ShowLog ("Current Setting");
			switch (this._currentGameState) {
			case GameState.Play:
				MainManager.Instance.ShowLog ("Before MyAudioSource");
				MainManager.Instance.ShowLog ("after MyAudioSource");
				Time.timeScale = 1;
				MainManager.Instance.ShowLog ("timeScale");
				MyCameraSystem.ChangeSpeed (1);
				MainManager.Instance.ShowLog ("MyCameraSystem");
				CarAudioSystem.Instance.UnMute ();
				MainManager.Instance.ShowLog ("CarAudioSystem");
				SettingsInformation.Instance.NotEffective ();
				MainManager.Instance.ShowLog ("NotEffective");
				CoinSystem.Instance.SetStateCoinBoard (false);
				MainManager.Instance.ShowLog ("SetStateCoinBoard");
				break;
			case GameState.Pause:
				Time.timeScale = 0;
				MyCameraSystem.ChangeSpeed (4);
				CarAudioSystem.Instance.Mute ();
				SettingsInformation.Instance.SetEffective ();
				CoinSystem.Instance.SetStateCoinBoard (true);
				break;
			case GameState.PurchaseQuestion:
				Time.timeScale = 0;
				MyCameraSystem.ChangeSpeed (1);
				CarAudioSystem.Instance.Mute ();
				SettingsInformation.Instance.NotEffective ();
				CoinSystem.Instance.SetStateCoinBoard (true);
				break;
			case GameState.Repechage:
				Time.timeScale = 1;
				MyCameraSystem.ChangeSpeed (1);
				CarAudioSystem.Instance.Mute ();
				SettingsInformation.Instance.NotEffective ();
				CoinSystem.Instance.SetStateCoinBoard (true);
				DeactiveVisualPolice ();
				break;
			case GameState.GameOver:
				MyRadioPlayer.StopRadio ();
				MyAudioSource.Play ();

				Time.timeScale = 1;
				MyCameraSystem.ChangeSpeed (1);
				CarAudioSystem.Instance.Mute ();
				SettingsInformation.Instance.RadioOff ();
				SettingsInformation.Instance.NotEffective ();
				CoinSystem.Instance.SetStateCoinBoard (true);
				DeactiveVisualPolice ();

				break;
			case GameState.Telegram:
				MySystemHUD.TelegramActive = true;
				Time.timeScale = 1;
				CoinSystem.Instance.SetStateCoinBoard (false);
				DeactiveVisualPolice ();
				break;
			case GameState.Quest:
				Time.timeScale = 1;
				MySystemHUD.QuestDonePanelActive = true;
				CoinSystem.Instance.SetStateCoinBoard (true);
				DeactiveVisualPolice ();
				break;
			case GameState.EndOfLeague:
				Time.timeScale = 1;
				break;
			case GameState.RankingTable:
				Time.timeScale = 1;
				break;
			case GameState.EasterEgg:
				Time.timeScale = 1;
				CoinSystem.Instance.SetStateCoinBoard (true);
				DeactiveVisualPolice ();
				break;
			default:
				break;
			}
		}
	}

	/// <summary>
	/// The initializer bypasses the setter, so the Play side effects do not run at startup until
	/// something assigns the property.
	/// </summary>
	private GameState _currentGameState = GameState.Play;

	/// <summary>
	/// Set by the enter-section event and cleared to null and None by the exit-section event, so
	/// None means the car is outside every section.
	/// </summary>
	public EnvironmentAdmin.Section CurrentSection;
	public SectionType CurrentSectionType = SectionType.None;

	public EnvironmentManager MyEnvironmentManager;
	public EnvironmentAdmin MyEnvironmentAdmin;
	public CarControler MyCarController;
	public Mirror MyMirrorHUD;
	public GamePlayHUD MyGamePlayHUD;
	public SystemHUD MySystemHUD;
	public SwipeSystem MySwipeSystem;
	public CameraSystem MyCameraSystem;
	public EOMaker MyEOMaker;
	public AlarmSystem  MyAlarmSystem;
	public HUDSectionPreview MySectionsPreview;
	public Collider MyCollider;
	public TireTrail MyTireTrail;

	public PurchaseQuestionGamePlayUi MyPQUI;
	public GameObject DriverCamera;
	public DriverController MyDriverController;
	public PassengerExitPlan MyPassengerExitPlan;
	public NotficationGamePlay MyNotfication;
	public RadioPlayer MyRadioPlayer;
	public ShowInformationThings MyShowEOI;
	public AudioSource MyAudioSource;
	public TutorialClass MyTutorialClass;


	public Material MainMaterial;
	public Texture MainTexture;
	public int MaxEasterEggInOneMacth = 4;

	/// <summary>
	/// A non-empty list blocks new ambulances and crossroads in CanMakeAmbulance and
	/// CanMakeCrossRoad.
	/// </summary>
	public List<Passenger> PassengerWaitingForAlertExitList;
	private bool _startingMoving = false;
	public Chunk LastChunk;


	public Text SpeedBoard;

	private GameObject EnvironmentPrefab;
	private GameObject CarPrefab;

	public MainManager.MatchDetails MatchDetails;


	public bool DontCrash_Minigame_NoneBrake = false;
	public GameObject MinigameNoneBrakeCamera;

	/// <summary>
	/// Assigned in Awake, so Instance returns null for any caller that reads it before this
	/// component has woken.
	/// </summary>
	private static CoreManager _refrence = null;

	public LeagueRewards.LeagueMatch LeagueAlertLeagueMatch;
	/// <summary>
	/// Chosen in the league callback in Start. Only the Alert state lets Instance_OnAddValue show
	/// score pop-ups, and the two distance states only turn on the distance HUD object.
	/// </summary>
	public LeagueAlertsState CurrentLeagueAlertState = LeagueAlertsState.None;
	public LeagueRewards.LeagueType CurrentLeagueType;
	public int StartBaseLeagueScore;

	public static CoreManager Instance {
		get {
			
			return _refrence;
		}
	}

	public Mooii MyMoooi;

	public int MatchCoin =0;

	public enum LeagueAlertsState
	{
		None,
		Alert,
		TotalDistance,
		TotalDistanceWithSpeed
	}

	void OnDisable()
	{
		LeagueRewards.Instance.OnAddValue -= Instance_OnAddValue;
		Destroy(_refrence);
	}

	/// <summary>
	/// The first Alley found among the admin's current sections blocks the alert. An active
	/// ambulance blocks it, and so does an active police car that is in the Detecting state. If
	/// none of these applies, the alert is allowed.
	/// </summary>
	public bool CanPassengerAlertToExit()
	{
		for (int i = 0; i < MyEnvironmentAdmin.Sections.Count; i++) {
			if (MyEnvironmentAdmin.Sections [i].Type == SectionType.Alley) {
				return false;
			}
		}
		if (MyEnvironmentAdmin.AmblanceActive == true) {
			return false;
		}
		if (MyEnvironmentAdmin.PoliceActivated == true && MyEnvironmentAdmin.PoliceActiveObjectClass.CurrentPoliceCar == PoliceCarState.Detecting) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// The guard flag makes the radio start only on the first call for this instance, however many
	/// times the car starts moving.
	/// </summary>
	public void StartMovingCar()
	{
		if (_startingMoving == false) {
			_startingMoving = true;
			MyRadioPlayer.StartRadio ();
		}
	}

	/// <summary>
	/// Returns false while any passenger waits for an exit alert or the car has passengers that
	/// want to get out. CanMakeCrossRoad applies the same two checks.
	/// </summary>
	public bool CanMakeAmbulance()
	{
		if (PassengerWaitingForAlertExitList.Count > 0) {
			return false;
		}

		if (MyCarController.WantExitPassengers.Count > 0) {
			return false;
		}

		return true;
	}

	public bool CanMakeCrossRoad()
	{
		if (PassengerWaitingForAlertExitList.Count > 0) {
			return false;
		}

		if (MyCarController.WantExitPassengers.Count > 0) {
			return false;
		}

		return true;
	}



	/// <summary>
	/// Instance is assigned first so that components created here can reach the manager during
	/// their own setup. Subscriptions are made before the car is created, and the car's events are
	/// then wired to this manager.
	/// </summary>
	void Awake()
	{
		_refrence = this;
		MatchDetails = MainManager.Instance.CurrentMacth;
		MyEnvironmentAdmin.IwANTalarm += MyEnvironmentAdmin_IwANTalarm;
		MyEnvironmentAdmin.OnEnterSectonsEvent += MyEnvironmentAdmin_OnEnterSectonsEvent;
		MyEnvironmentAdmin.OnExitSectionsEvent += MyEnvironmentAdmin_OnExitSectionsEvent;



		GameObject CarResource = null;

		// The car prefab depends on the car's health: full, half or ruined. Any other state leaves
		// CarResource null before Instantiate.
		switch (MatchDetails.Car.CarHealthState) {
		case HealthState.Normal:
			CarResource = NecessaryInfo.Instance.CarControlerHealthFull;
			break;
		case HealthState.HalfRuined:
			CarResource =NecessaryInfo.Instance.CarControlerHalfHealth;
			break;
		case HealthState.Ruined:
			CarResource = NecessaryInfo.Instance.CarControlerRuined;
			break;
		default:
			break;
		}

		MyCarController =   GameObject.Instantiate (CarResource).GetComponent<CarControler> ();
		MyCarController.SetCarDetails (MatchDetails.Car.GetUsablePrefab ());
		// The car starts at the X of the current lane, at height 0 and z = -30.
		MyCarController.CarTransform.position = new Vector3 (MyEnvironmentManager.MyLineManager.MyLine [MyEnvironmentManager.MyLineManager.CurrentLine].X, 0, -30);


		MyCarController.MyLineController = MyEnvironmentManager.MyLineManager;
		MyCarController.PlayerChangePosZEvent += MyCarController_PlayerChangePosZEvent;
		MyCarController.OnWantToDisembarkEvent += MyCarController_OnWantToDisembarkEvent;
		MyCarController.OnAbuseProbabiltityEvent += MyCarController_OnAbuseProbabiltityEvent;

		// Published on NecessaryInfo so that other systems can reach this match's car controller.
		NecessaryInfo.Instance.MyCarControl = MyCarController;


		SceneLoader.Instance.IAmLoaded (Scenes.Map);

		MyGamePlayHUD.OnBrakeButtonDownEvent += MyHUD_OnBrakeButtonDownEvent;
		MyGamePlayHUD.OnBrakeButtonUpEvent += MyHUD_OnBrakeButtonUpEvent;
		MyGamePlayHUD.OnGasAccButtonDownEvent += MyHUD_OnGasAccButtonDownEvent;
		MyGamePlayHUD.OnGasAccButtonUpEvent += MyHUD_OnGasAccButtonUpEvent;
		MyGamePlayHUD.OnHornButtonDownEvent += MyHUD_OnHornButtonDownEvent;
		MyGamePlayHUD.OnHornButtonUpEvent += MyHUD_OnHornButtonUpEvent;



		MyGamePlayHUD.OnHandBrakeButtonDownEvent += MyGamePlayHUD_OnHandBrakeButtonDownEvent;
		MyGamePlayHUD.OnHandBrakeUpButtonEvent += MyGamePlayHUD_OnHandBrakeUpButtonEvent;
		MyGamePlayHUD.OnHandBrakeCancellButtonEvent += MyGamePlayHUD_OnHandBrakeCancellButtonEvent;

		MyGamePlayHUD.OnGetOutDriverButtonDownEvent += MyGamePlayHUD_OnGetOutDriverButtonDownEvent;
		MyGamePlayHUD.OnGetOutDrivetButtonUpEvent += MyGamePlayHUD_OnGetOutDrivetButtonUpEvent;
		MyGamePlayHUD.OnGetOutDriverCancellButtonEvent += MyGamePlayHUD_OnGetOutDriverCancellButtonEvent;

		MyGamePlayHUD.OnGetInDriverButtonDownEvent += MyGamePlayHUD_OnGetInDriverButtonDownEvent;
		MyGamePlayHUD.OnGetInDriverButtonUpEvent += MyGamePlayHUD_OnGetInDriverButtonUpEvent;

		MyGamePlayHUD.OnLeftArrowButtonClickDownEvent += MyGamePlayHUD_OnLeftArrowButtonClickDownEvent;
		MyGamePlayHUD.OnLeftArrowButtonClickUpEvent += MyGamePlayHUD_OnLeftArrowButtonClickUpEvent;
		MyGamePlayHUD.OnRightArrowButtonClickDownEvent += MyGamePlayHUD_OnRightArrowButtonClickDownEvent;
		MyGamePlayHUD.OnRightArrowButtonClickUpEvent += MyGamePlayHUD_OnRightArrowButtonClickUpEvent;

	
		// Swipes change lanes. See MySwipeSystem_OnSwipe for the mapping and the tutorial guard.
		MySwipeSystem.OnSwipe += MySwipeSystem_OnSwipe;


		MyCarController.MyCameraSystem = MyCameraSystem;
		MyTutorialClass.MyGameObject.SetActive (false) ;
	

		// LeagueRewards outlives the Map: OnDisable leaves this event.
		LeagueRewards.Instance.OnAddValue += Instance_OnAddValue;
	}

	/// <summary>
	/// Releasing either arrow button calls NARROW, and pressing right or left calls the matching
	/// driver controller method.
	/// </summary>
	private void MyGamePlayHUD_OnRightArrowButtonClickUpEvent ()
	{
		MyDriverController.NARROW ();
	}

	private void MyGamePlayHUD_OnRightArrowButtonClickDownEvent ()
	{
		MyDriverController.OnRightArrow ();
	}

	private void MyGamePlayHUD_OnLeftArrowButtonClickUpEvent ()
	{
		MyDriverController.NARROW ();
	}

	private void MyGamePlayHUD_OnLeftArrowButtonClickDownEvent ()
	{
		MyDriverController.OnLeftArrow ();
	}

	/// <summary>
	/// Switches from the main camera to the driver camera and raises CantShowShipmentIconBool.
	/// DeactiveDriverCamera reverses both changes.
	/// </summary>
	public void ActiveDriverCamera()
	{
		DriverCamera.SetActive (true);
		MyCameraSystem.GameMainCamera.enabled = false;
		CantShowShipmentIcon ();
	}


	public void DeactiveDriverCamera ()
	{
		DriverCamera.SetActive (false);
		MyCameraSystem.GameMainCamera.enabled = true;
		CanShowShipmentIcon ();
	}

	void MyGamePlayHUD_OnGetInDriverButtonUpEvent ()
	{
		
		MyCarController.GetInDriver ();
	}

	void MyGamePlayHUD_OnGetInDriverButtonDownEvent ()
	{
	}

	/// <summary>
	/// Opens the purchase prompt with WantId 2. The hand brake uses 0 and getting out uses 1.
	/// </summary>
	public void NoHavePassengerPlus()
	{
		CurrentGameState = GameState.PurchaseQuestion;
		MyPQUI.MyGameObejct.SetActive (true);
		PurchaseQuestionGamePlayUi.WantId = 2;
	}

	/// <summary>
	/// Acts on button release. If the get-out item has not been bought, the game enters
	/// PurchaseQuestion (time frozen) and a locked voice line plays. Otherwise CanGetOutDriver
	/// decides between leaving the car and showing a notification.
	/// </summary>
	void MyGamePlayHUD_OnGetOutDrivetButtonUpEvent ()
	{
		if (DataBase.Instance.GetOutDriver.Purchased == false) {
			CurrentGameState = GameState.PurchaseQuestion;
			MyPQUI.MyGameObejct.SetActive (true);
			PurchaseQuestionGamePlayUi.WantId = 1;
			DriverVoices.Instance.Play (DriverVoices.DriverDiloges.GetOutLock);
		} else {
			if (CanGetOutDriver ()) {
				MyCarController.GetOutDriver ();
			} else {
				MyNotfication.Show (".ﺖﺴﯿﻧ ﻥﺪﺷ ﻩﺩﺎﯿﭘ ﻪﺳﺍﻭ ﯽﺑﻮﺧ ﻞﺤﻣ ﺎﺠﻨﯾﺍ");
			}
		}

	}

	void MyGamePlayHUD_OnGetOutDriverButtonDownEvent ()
	{
	}

	void MyGamePlayHUD_OnGetOutDriverCancellButtonEvent ()
	{
	}


	/// <summary>
	/// Getting out is refused on a jump road and outside every section. It is also refused while an
	/// active police car can detect, is in the Gereftan state or is in the Detecting state.
	/// </summary>
	public bool CanGetOutDriver()
	{
		if (CurrentSectionType == SectionType.JumpRoad) {
			return false;
		}
		if (CurrentSectionType == SectionType.None) {
			return false;
		}

		if(MyEnvironmentAdmin.PoliceActivated)
		{
			if(MyEnvironmentAdmin.PoliceActiveObjectClass.CanDetect == true || MyEnvironmentAdmin.PoliceActiveObjectClass.CurrentPoliceCar == PoliceCarState.Gereftan || MyEnvironmentAdmin.PoliceActiveObjectClass.CurrentPoliceCar == PoliceCarState.Detecting)
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Releasing the button without the purchase opens the purchase prompt with WantId 0. With the
	/// purchase, releasing takes the hand brake off.
	/// </summary>
	void MyGamePlayHUD_OnHandBrakeUpButtonEvent ()
	{


		Debug.Log ("Up");
		if (DataBase.Instance.HandBrake.Purchased == false) {
			CurrentGameState = GameState.PurchaseQuestion;
			MyPQUI.MyGameObejct.SetActive (true);
			PurchaseQuestionGamePlayUi.WantId = 0;
		} else {

			MyCarController.HandBrakeOff ();
		}

	}

	/// <summary>
	/// Cancelling never opens the purchase prompt. It only releases the brake when the item is
	/// owned.
	/// </summary>
	void MyGamePlayHUD_OnHandBrakeCancellButtonEvent ()
	{
		Debug.Log ("Cancell");
		if (DataBase.Instance.HandBrake.Purchased == false) {

		} else {
			MyCarController.HandBrakeOff ();
		}
	}

	/// <summary>
	/// Pressing the button without the purchase does nothing, so the prompt appears only on
	/// release.
	/// </summary>
	void MyGamePlayHUD_OnHandBrakeButtonDownEvent ()
	{
		if (DataBase.Instance.HandBrake.Purchased == true) {
			MyCarController.HandBrakeOn ();
		}
	}



	void MyEnvironmentAdmin_OnExitSectionsEvent ()
	{
		CurrentSection = null;
		CurrentSectionType = SectionType.None;
	}

	/// <summary>
	/// Ignored in the no-brake minigame. An abuse counts only when it matches the type of the
	/// current section, and the section's Abused flag limits each section to one penalty. For
	/// example, honking twice in one NoHorn section calls PlayerAbused once.
	/// </summary>
	void MyCarController_OnAbuseProbabiltityEvent (Abuse obj)
	{
		if (MainManager.Instance.MiniGameNoneBrake) {
			return;
		}
		switch (obj) {
		case Abuse.Overspeed:
			if (CurrentSectionType == SectionType.NoOverSpeed && CurrentSection != null && CurrentSection.Abused == false) {
				PlayerAbused (Abuse.Overspeed);
				CurrentSection.Abused = true;
			}
			break;
		case Abuse.Horn:
			if (CurrentSectionType == SectionType.NoHorn && CurrentSection != null && CurrentSection.Abused == false) {
				PlayerAbused (Abuse.Horn);
				CurrentSection.Abused = true;
			}
			break;
		case Abuse.Stop:
			if (CurrentSectionType == SectionType.NoStop && CurrentSection != null  && CurrentSection.Abused == false) {
				PlayerAbused (Abuse.Stop);
				CurrentSection.Abused = true;
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Only crossroad, no-horn, overspeed and no-stop sections show a traffic board. Alleys and
	/// trip ends only update the current section.
	/// </summary>
	void MyEnvironmentAdmin_OnEnterSectonsEvent (EnvironmentAdmin.Section section,SectionType obj)
	{
		CurrentSection = section;
		CurrentSectionType = obj;


		switch (obj) {
		case SectionType.CrossRoad:
			MySectionsPreview.ShowTrafficBoard (TrafficBoardType.CrossRoad);
			break;
		case SectionType.NoHorn:
			MySectionsPreview.ShowTrafficBoard (TrafficBoardType.NoHorn);
			break;
		case SectionType.NoOverSpeed:
			MySectionsPreview.ShowTrafficBoard (TrafficBoardType.OverSpeed);
			break;
		case SectionType.NoStop:
			MySectionsPreview.ShowTrafficBoard (TrafficBoardType.NoPark);
			break;
		case SectionType.Alley:
			break;
		case SectionType.EndTrip:
			break;
		default:
			break;
		}


	}

	void MyEnvironmentAdmin_IwANTalarm (Transform t, Ambulance a)
	{
		MyAlarmSystem.GiveAlarmRoad (t, a);
	}

	void MyEnvironmentManager_OnMakeLastChunkEvent (Chunk c)
	{
		LastChunk = c;
	}

	void MyCarController_OnWantToDisembarkEvent (Passenger p)
	{

	}


	void DontCrash_Minigame_NoneBrake_Deactive()
	{
		DontCrash_Minigame_NoneBrake = false;
	}

	/// <summary>
	/// DriverContrloer runs through Invoke instead of a direct call. In the no-brake minigame the
	/// play count and tutorial are skipped, and DontCrash_Minigame_NoneBrake stays true for 3
	/// seconds before the invoked method clears it.
	/// </summary>
	void Start ()
	{
		QuestManager.Instance.GameStarted();

		Invoke ("DriverContrloer", 0f);
		if (!MainManager.Instance.MiniGameNoneBrake) {
			StatisticsData.Instance.AddSdValue (StatisticsData.SDType.PlayCount, 1);

			if (MainManager.Instance.CanPlayTutorial ()) {
				MainManager.Instance.TutorialShowed = true;
				StartTutorial ();
			}

		} else {
			DontCrash_Minigame_NoneBrake = true;
			Invoke ("DontCrash_Minigame_NoneBrake_Deactive", 3);
		}

		// Cleared at each match start, so only easter eggs collected in this match lead to the
		// gift page.
		EasterEggNumber.Clear ();

		MyGamePlayHUD.LeagueTotalDistanceObj.SetActive (false);
		MyGamePlayHUD.MyLeagueAlert.MyGameObject.SetActive (false);

		CurrentLeagueAlertState = LeagueAlertsState.None;

		// The league alert needs a connection, an online league system, a normal match,
		// participation and a running league. The callback receives the index of the active league
		// match.
		if (MainManager.Instance.HasConnection () && SytaVel.LeagueSystem.Instance.IsOnline && MainManager.Instance.MiniGameNoneBrake == false &&
		    SytaVel.LeagueSystem.IsParticipating && SytaVel.LeagueSystem.IsLeagueRunning) {
			LeagueRewards.Instance.GetLeagueMatchActive (delegate(int s) {
				Debug.Log (s);
				LeagueAlertLeagueMatch = LeagueRewards.Instance.LeagueMatchs [s];
				CurrentLeagueType = LeagueRewards.Instance.LeagueMatchs [s].Type;
				switch (LeagueRewards.Instance.LeagueMatchs [s].Type) {
				case LeagueRewards.LeagueType.PassengerPickUpMatch:
				case LeagueRewards.LeagueType.PassengerPickUpAll:
				case LeagueRewards.LeagueType.PassengerDropMatch:
				case LeagueRewards.LeagueType.passengerDropAll: 
				case LeagueRewards.LeagueType.MooiiMatch:
				case LeagueRewards.LeagueType.MooiiAll:
				case LeagueRewards.LeagueType.JumpMatch:
				case LeagueRewards.LeagueType.JumpAll:
				case LeagueRewards.LeagueType.ScarePeapleMatch:
				case LeagueRewards.LeagueType.ScarePeapleAll:
					Debug.Log ("Active");
					MyGamePlayHUD.MyLeagueAlert.MyGameObject.SetActive (true);
					CurrentLeagueAlertState = LeagueAlertsState.Alert;
					break;
				case LeagueRewards.LeagueType.TotalDistanceMatch:
				case LeagueRewards.LeagueType.TotalDistanceAll:
					MyGamePlayHUD.LeagueTotalDistanceObj.SetActive (true);
					CurrentLeagueAlertState = LeagueAlertsState.TotalDistance;
					break;
				case LeagueRewards.LeagueType.TotalDistanceOverSpeed30Match:
				case LeagueRewards.LeagueType.TotalDistanceOverSpeed30All:
				case LeagueRewards.LeagueType.TotalDistanceOverSpeed40Match:
				case LeagueRewards.LeagueType.TotalDistanceOverSpeed40All:
				case LeagueRewards.LeagueType.TotalDistanceOverSpeed50Match:
				case LeagueRewards.LeagueType.TotalDistanceOverSpeed50All:
				case LeagueRewards.LeagueType.TotalDistanceOverSpeed60Match:
				case LeagueRewards.LeagueType.TotalDistanceOverSpeed60All:
				case LeagueRewards.LeagueType.TotalDistanceOverSpeed70Match:
				case LeagueRewards.LeagueType.TotalDistanceOverSpeed70All:
					Debug.Log ("Active");
					MyGamePlayHUD.LeagueTotalDistanceObj.SetActive (true);
					CurrentLeagueAlertState = LeagueAlertsState.TotalDistanceWithSpeed;
					break;
				default:
					break;
				}

				// For "All" league types, pop-ups count up from the local player's current league
				// score. Match types count from 0.
				if (LeagueRewards.Instance.LeagueMatchs [s].IsAll && SytaVel.LeagueSystem.Instance.CurrentLeague.GetLocalPlayer () != null) {
					StartBaseLeagueScore = SytaVel.LeagueSystem.Instance.CurrentLeague.GetLocalPlayer ().Score;
				} else {
					StartBaseLeagueScore = 0;
				}


			});
		}

		// Runs after the league request is sent and does not wait for the callback.
		InitTextures ();

		// In the minigame the car starts Idle, the HUD is hidden and a dedicated camera is
		// parented to the car body at an offset chosen by car type.
		if (MainManager.Instance.MiniGameNoneBrake) {
			MyCarController.CurrentCarState = CarState.Idle;
			MyGamePlayHUD.CurrentGamePlayHUDState = GamePlayHUDState.Hide;
			MinigameNoneBrakeCamera.SetActive (true);
			MinigameNoneBrakeCamera.transform.SetParent (MyCarController.BodyTransform);
			MinigameNoneBrakeCamera.transform.localPosition = Vector3.zero + MainManager.Instance.GetMinigameCameraOffset (MainManager.Instance.CurrentMacth.Car.MyType);
		} else {
			MinigameNoneBrakeCamera.SetActive (false);
		}
	}


	/// <summary>
	/// Loads "Textures/" plus the current map's texture name from Resources. If nothing is found at
	/// that path, it falls back to MainTexture.
	/// </summary>
	public void InitTextures()
	{
		Texture MyNewTexture = Resources.Load("Textures/" + MainManager.Instance.CurrentMacth.CurrentMap.TextureName) as Texture;

		if(MyNewTexture != null)
		{
			MainMaterial.mainTexture = MyNewTexture;
		}else{
			MainMaterial.mainTexture =  MainTexture;
		}
	}

	/// <summary>
	/// Only reacts while the alert state is Alert and the type matches. A pop-up runs from the
	/// running base to base plus end, and the base then advances. For example, base 10 and end 3
	/// shows 10 to 13 and leaves the base at 13.
	/// </summary>
	void Instance_OnAddValue (LeagueRewards.LeagueType obj,int end)
	{
		if (obj == CurrentLeagueType && CurrentLeagueAlertState == LeagueAlertsState.Alert) {
			MyGamePlayHUD.MyLeagueAlert.Show (new LeagueAlert.data () {
				match = LeagueAlertLeagueMatch,
				startNumber = StartBaseLeagueScore,
				endNumber = StartBaseLeagueScore + end
			});
			StartBaseLeagueScore += end;
		}
	}

	void DriverContrloer ()
	{
		DriverController.Instance.Init ();
		DriverCamera.SetActive (false);
	}


	void MyCarController_PlayerChangePosZEvent (float z)
	{
	}





	/// <summary>
	/// Right passes 1 and left passes 2 to the car's lane change. Swipes are ignored while the
	/// tutorial object is active.
	/// </summary>
	void MySwipeSystem_OnSwipe (SwipeX s)
	{
		if (Instance.MyTutorialClass.MyGameObject.activeSelf == true) {
			return;
		}
		switch (s) {
		case SwipeX.Right:
			MyCarController.OnChangeLineClick (1);
			break;
		case SwipeX.Left:
			MyCarController.OnChangeLineClick (2);
			break;
		default:
			break;
		}
	}

	void MyHUD_OnGasAccButtonDownEvent ()
	{
		MyCarController.AccelerationOn ();
	}

	void MyHUD_OnGasAccButtonUpEvent ()
	{
		MyCarController.AccelerationOff ();
	}

	void MyHUD_OnBrakeButtonDownEvent ()
	{
		MyCarController.BrakeOn ();
	}

	void MyHUD_OnBrakeButtonUpEvent ()
	{
		MyCarController.BrakeOff ();
	}

	/// <summary>
	/// A horn press also reports the horn to quests. A release only stops the sound and the car's
	/// horn state.
	/// </summary>
	void MyHUD_OnHornButtonDownEvent ()
	{
		MyCarController.OnHornClick_Down ();
		CarAudioSystem.Instance.PlayHornSound ();
		QuestManager.Instance.Horn ();

	}

	void MyHUD_OnHornButtonUpEvent ()
	{
		MyCarController.OnHornClick_Up ();
		CarAudioSystem.Instance.StopHornSound ();
	}

	/// <summary>
	/// Runs every frame. The Play branch feeds the car position to the environment and picks the
	/// gameplay HUD state from the car state. The other branches mainly switch the system HUD
	/// panels. PurchaseQuestion leaves all panels as they are.
	/// </summary>
	void Update ()
	{
		switch (CurrentGameState) {
		case GameState.Play:
				MyEnvironmentManager.CheckPlayerPos (MyCarController.CarTransform);
				EnvironmentAdmin.Instance.UpdatePlayerPosition (MyCarController.MyZ, MyCarController.CarTransform.position.z);

				// In the minigame the HUD stays hidden and the car keeps accelerating until the
				// black loading page is hidden.
				if (MainManager.Instance.MiniGameNoneBrake) {
					MyGamePlayHUD.CurrentGamePlayHUDState = GamePlayHUDState.Hide;
					if (!SceneLoader.Instance.BlackPageGameobject.activeSelf) {
						MyCarController.AccelerationOn ();
					}
				} else if (MyCarController.CurrentCarState == CarState.Waitning || MyCarController.CurrentCarState == CarState.Starting) {
					MyGamePlayHUD.CurrentGamePlayHUDState = GamePlayHUDState.Start;
				} else if (MyCarController.CurrentCarState == CarState.Idle || MyCarController.CurrentCarState == CarState.Braking || MyCarController.CurrentCarState == CarState.SpeedUp) {
					MyGamePlayHUD.CurrentGamePlayHUDState = GamePlayHUDState.Normal;
				} else if (MyCarController.CurrentCarState == CarState.DriverOut) {
					MyGamePlayHUD.CurrentGamePlayHUDState = GamePlayHUDState.DriverOut;
				} else if (MyCarController.CurrentCarState == CarState.PassengerWithShipmentWaiting) {
					MyGamePlayHUD.CurrentGamePlayHUDState = GamePlayHUDState.WaitForGetOutOrGo;
				} else {
					MyGamePlayHUD.CurrentGamePlayHUDState = GamePlayHUDState.ShowedDontTouchable;
				}


				MySystemHUD.CurrentPauseHUDState = PauseHUDState.Resume;
				MySystemHUD.CurrentRepechageHUDState = RepechageHUDState.Hide;
				MySystemHUD.CurrentGemeOverHUDState = GameOverHUDState.Hide;



				// The board shows car speed times 4 with one decimal place. For example, speed
				// 12.5 shows "50.0". The text is written only when the string changes.
				if (SpeedBoard.text != (MyCarController.Speed * 4).ToString ("0.0")) {
					SpeedBoard.text = (MyCarController.Speed * 4).ToString ("0.0");
				}
			break;
		case GameState.Pause:
			MyGamePlayHUD.CurrentGamePlayHUDState = GamePlayHUDState.Hide;
			MySystemHUD.CurrentPauseHUDState = PauseHUDState.Pause;
			MySystemHUD.CurrentRepechageHUDState = RepechageHUDState.Hide;
			MySystemHUD.CurrentGemeOverHUDState = GameOverHUDState.Hide;
			break;
		case GameState.PurchaseQuestion:
			break;
		case GameState.Repechage:
			MyGamePlayHUD.CurrentGamePlayHUDState = GamePlayHUDState.Hide;
			MySystemHUD.CurrentPauseHUDState = PauseHUDState.Hide;
			MySystemHUD.CurrentRepechageHUDState = RepechageHUDState.Show;
			MySystemHUD.CurrentGemeOverHUDState = GameOverHUDState.Hide;
			break;
		case GameState.GameOver:
			MyGamePlayHUD.CurrentGamePlayHUDState = GamePlayHUDState.Hide;
			MySystemHUD.CurrentPauseHUDState = PauseHUDState.Hide;
			MySystemHUD.CurrentRepechageHUDState = RepechageHUDState.Hide;
			MySystemHUD.CurrentGemeOverHUDState = GameOverHUDState.Show;
			break;
		case GameState.Quest:
			MyGamePlayHUD.CurrentGamePlayHUDState = GamePlayHUDState.Hide;
			MySystemHUD.CurrentRepechageHUDState = RepechageHUDState.Hide;
			MySystemHUD.CurrentGemeOverHUDState = GameOverHUDState.Hide;
			break;
		default:
			break;
		}
			
		//Debug start Envirment Section

		if (Input.GetKeyDown (KeyCode.Space)) {
			MyShowEOI.Active (ShowInformationThings.EOIType.Ambulance);
		}
		if (Input.GetKeyDown (KeyCode.Z)) {
			MyShowEOI.Active (ShowInformationThings.EOIType.Beggar);
		}
		if (Input.GetKeyDown (KeyCode.X)) {
			MyShowEOI.Active (ShowInformationThings.EOIType.JumpRoad);
		}
		if (Input.GetKeyDown (KeyCode.C)) {
			MyShowEOI.Active (ShowInformationThings.EOIType.Police);
		}
		//Debug end Envirment Section
	}

	/// <summary>
	/// Passes the car's available passenger number along with the list, so the mirror can show free
	/// seats.
	/// </summary>
	public void RefreshMirror (List<Passenger> p,bool showed = false)
	{
		MyMirrorHUD.Referesh(p,  MyCarController.PassengerAvailbeNumber,showed);
	}

	/// <summary>
	/// Resumes play after a second chance: the car is refreshed, environment objects ahead are
	/// removed with argument 50, and quests are told. If the car stands in a crossroad chunk, that
	/// chunk's cars are also deactivated.
	/// </summary>
	public void TryAgain()
	{
		MainManager.Instance.ShowLog("CoreManager - TryAgain");
		CurrentGameState = GameState.Play;
		MainManager.Instance.ShowLog("CurrentGameState :"+CurrentGameState);
		MainManager.Instance.ShowLog("Go To RefreshCar");
		MyCarController.RefreshCar ();
		MyEnvironmentAdmin.DeleteForwardEO (50);
		MainManager.Instance.ShowLog("DeletedForwardEO");
		QuestManager.Instance.UsedSecondChance();
		if (CurrentSection != null && CurrentSection.Chunk != null && CurrentSection.Chunk.MyType == ChunkType.CrossRoad) {
			CurrentSection.Chunk.DeactiveCars ();
		}
	}


	public void RemoveEnvironmentObject (EnvironmentObject o)
	{
	}

	/// <summary>
	/// Quests always get the bump result. When Empty is false, the bump also plays an animation,
	/// wears the tire by 1, and plays a sound and a voice line. When Empty is true, only a
	/// notification is shown.
	/// </summary>
	public void CarOnBump (bool Empty)
	{
		if (Empty) {
			QuestManager.Instance.PassedSpeedBump (MyCarController._questAccBool,Empty);
			BumpNotfication.Instance.Show ();
		} else {
			QuestManager.Instance.PassedSpeedBump (MyCarController._questAccBool, Empty);
			CarControler.Instance.BodyAnimator.SetTrigger ("Bumping");


			CarControler.Instance.MyConsumer.UseTire (1);
			CarAudioSystem.Instance.PlayBumpSound ();
			DriverVoices.Instance.Play (DriverVoices.DriverDiloges.Bumbing);
		}
	}

	public void CarOnPit ()
	{
		CarControler.Instance.BodyAnimator.SetTrigger ("Bumping");
		CarControler.Instance.MyConsumer.UseTire (1);
		DriverVoices.Instance.Play (DriverVoices.DriverDiloges.Chale);

	}

	public void PlayerEmalGhanoon()
	{
		MyCarController.PoliceDetectMe ();
	}


	/// <summary>
	/// Entering Repechage keeps the time scale at 1 and shows the repechage panel through Update.
	/// </summary>
	public void PlayerWasted ()
	{
		CurrentGameState = GameState.Repechage;
	}

	public event Action<Abuse> OnPlayerAbusedPoliceEvent;



	/// <summary>
	/// In the minigame no ticket is given, no voice plays and subscribers are not told.
	/// </summary>
	public void PlayerAbused (Abuse a)
	{
		if (!MainManager.Instance.MiniGameNoneBrake) {
			QuestManager.Instance.GotTicket ();
			DriverVoices.Instance.Play (DriverVoices.DriverDiloges.Jarime);

			if (OnPlayerAbusedPoliceEvent != null) {
				OnPlayerAbusedPoliceEvent (a);
			}
		}
	}

	/// <summary>
	/// Shows the near-miss effect, counts it for quests and for both Mooii league types, and adds
	/// the configured coin value. It also raises OnPlayerAbusedPoliceEvent with Abuse.Mooii,
	/// without the minigame check that PlayerAbused has.
	/// </summary>
	public void Mooooiii (bool right)
	{
		MyMoooi.Show (right);
		QuestManager.Instance.NearMiss ();
		MyCarController.PlayJumpAndMooiiDrvierOrPassengers (false);
		LeagueRewards.Instance.AddValue (LeagueRewards.LeagueType.MooiiAll, 1);
		LeagueRewards.Instance.AddValue (LeagueRewards.LeagueType.MooiiMatch, 1);

		Instance.AddCoin (NecessaryInfo.Instance.mooiiCoinValue);
		if (OnPlayerAbusedPoliceEvent != null) {
			OnPlayerAbusedPoliceEvent (Abuse.Mooii);
		}
	}

	public void OnHornHurryUpCars ()
	{
		ObstacleCar[] TempObstacles;
		// Asks the environment for obstacle cars using the car's z, a range of 30 and the current
		// lane, then tells each one found to hurry up.
		TempObstacles = MyEnvironmentAdmin.FindRadarObstacleCars(MyCarController.CarTransform.position.z, 30, MyCarController.MyLineController.CurrentLine);

		for (int i = 0; i < TempObstacles.Length; i++) {
			TempObstacles [i].HurryUp(true);
		}
	}


	public void MakeTireTrail()
	{
		MyTireTrail.MakeTireTrail ();
	}

	public void DriverIsNearCar()
	{
		MyGamePlayHUD.DriverNearTheCar ();
	}

	public void DriverNotNearCar()
	{
		MyGamePlayHUD.DriverNotNearTheCar ();
	}


	/// <summary>
	/// Adds the coins to this match's total and to the player's coins, then refreshes the coin
	/// display.
	/// </summary>
	public void AddCoin(int n)
	{
		MatchCoin += n;
		MainManager.Instance.EarnCoin (n);
		CoinSystem.Instance.ShowGamePlayCoin ();
	}

	public void ActiveGetOutButton()
	{
		if (DataBase.Instance.GetOutDriver.Purchased == true) {
			MyGamePlayHUD.SetActiveGetOutButton ();
		}
	}

	/// <summary>
	/// Without the get-out purchase the button stays active, so that releasing it leads to the
	/// purchase prompt.
	/// </summary>
	public void DeActiveGetOutButton()
	{
		if (DataBase.Instance.GetOutDriver.Purchased == true) {
			MyGamePlayHUD.SetDeActiveGetOutButton ();
		} else {
			MyGamePlayHUD.SetActiveGetOutButton ();
		}
	}



	/// <summary>
	/// Starts the end-of-match chain. The minigame goes straight to GameOver. Otherwise, any
	/// collected easter egg opens the gift page, and with none collected the chain moves on to
	/// GoGameOverStaff.
	/// </summary>
	public void CheckEasterEggGiftAvailbe()
	{
		QuestManager.Instance.GameFinished ();
		if (MainManager.Instance.MiniGameNoneBrake == true) {
			CurrentGameState = GameState.GameOver;
		} else {
			if (Instance.EasterEggNumber.Count > 0) {
				CurrentGameState = GameState.EasterEgg;
				MySystemHUD.MyEasterEggGiftPage.Active ();
			} else {
				GoGameOverStaff ();
			}
		}
	}

	/// <summary>
	/// A completed quest shows the quest panel first; EndQuestDonePanel then resumes the chain.
	/// Otherwise the telegram state comes next if it is available, and after that the league pages.
	/// </summary>
	public void GoGameOverStaff()
	{
		if (QuestManager.Instance.HasCompletedQuest ()) {
			CurrentGameState = GameState.Quest;
		} else {
			if (TelegramAvailbe ()) {
				CurrentGameState = GameState.Telegram;
			} else {
				GoGameOverStaff2 ();
			}
		}
	}

	/// <summary>
	/// When the league is online and the device is connected, the remaining league time is
	/// requested. If the league has ended, the end-of-league page is shown. If time is left (s &gt;
	/// 0), the ranking page is shown. Each page's close callback sets GameOver, and every other
	/// case sets GameOver directly.
	/// </summary>
	public void GoGameOverStaff2()
	{
		MySystemHUD.GameOverPage.SetActive (false);
		if (SytaVel.LeagueSystem.Instance.IsOnline && MainManager.Instance.HasConnection ()) {
			SytaVel.LeagueSystem.GetTimeToEndOfLeague (delegate(int s) {
				if (SytaVel.LeagueSystem.Instance.IsOnline && SytaVel.LeagueSystem.IsParticipating) {
					MySystemHUD.LeagueLoadingPage.SetActive (false);
					if (MainManager.Instance.LeagueEnded) {
						CurrentGameState = GameState.EndOfLeague;
						MySystemHUD.EndOfLeaguePage.Active (delegate() {
							CurrentGameState = GameState.GameOver;
						});
					} else {
						if (s > 0) {
							CurrentGameState = GameState.RankingTable;
							MySystemHUD.LeageRankingPage.Acitve (delegate() {
								CurrentGameState = GameState.GameOver;
							});
						} else {
							CurrentGameState = GameState.GameOver;
						}
					}
				} else {
					CurrentGameState = GameState.GameOver;
				}
			});
		} else {
			CurrentGameState = GameState.GameOver;
		}
	}

	public void EndQuestDonePanel ()
	{
		if (TelegramAvailbe()) {
			CurrentGameState = GameState.Telegram;
		} else {
			GoGameOverStaff2 ();
		}
	}


	/// <summary>
	/// True only when an ad is set and its start time plus its length, in seconds, is not after
	/// now. For example, a start of 1000 and a length of 300 return true once now reaches 1300.
	/// </summary>
	public bool TelegramAvailbe ()
	{
		if (PlayerInformation.Instance.Adveritised) {
			if ((PlayerInformation.Instance.CurrentAds.SetedTime + PlayerInformation.Instance.CurrentAds.EndTimeLength) <= PlayerInformation.Instance.
				ConvertToSecond (DateTime.Now.Ticks)) {
				return true;
			} else {
				return false;
			}
		} else {
			return false;
		}
	}

	/// <summary>
	/// A null passenger hides the plan. While the tutorial is active the exit side is always left
	/// (false) and the tutorial is told. Otherwise Random.value below 0.5 picks the right side.
	/// </summary>
	public void ActivePassengerExitPlan (Passenger p)
	{
		if (p == null) {
			DeActivePassengerExitPlan ();
			return;
		}
		// _exitPlanShown marks that the exit plan for the current passenger is shown. A different
		// passenger resets it, so each passenger gets one plan until it is deactivated.
		if (p != MyPassengerExitPlan.CurrentPassenger) {
			_exitPlanShown = false;
		}
		if (_exitPlanShown == false) {
			_exitPlanShown = true;
			if (MyTutorialClass.MyGameObject.activeSelf == true) {
				CurrentExitPlanRight = false;
				MyPassengerExitPlan.Active (CurrentExitPlanRight,p);
				MyCarController.MyArrowSystem.Active (CurrentExitPlanRight);
				MyMirrorHUD.PassengerExiting ();
				MyTutorialClass.ExitPlanActived ();
			} else {
				if (UnityEngine.Random.value < 0.5f) {
					CurrentExitPlanRight = true;
				} else {
					CurrentExitPlanRight = false;
				}
				MyPassengerExitPlan.Active (CurrentExitPlanRight,p);
				MyCarController.MyArrowSystem.Active (CurrentExitPlanRight);
				MyMirrorHUD.PassengerExiting ();
			}
		}
	}

	/// <summary>
	/// The side chosen by the last call to ActivePassengerExitPlan: true for right, false for left.
	/// </summary>
	public bool CurrentExitPlanRight = false;

	/// <summary>
	/// Resets the shown flag, so the next activation shows a plan again, even for the same
	/// passenger.
	/// </summary>
	public void DeActivePassengerExitPlan ()
	{
		MyCarController.MyArrowSystem.Deactive ();
		MyPassengerExitPlan.Hide ();
		MyMirrorHUD.PassengerExited ();
		_exitPlanShown = false;
	}


	bool _exitPlanShown;

	public event Action OnCarCrashed;

	public void CarCrashed ()
	{
		if (OnCarCrashed != null) {
			OnCarCrashed ();
		}
	}
	public GameObject PoliceSirenAlarmVisual;

	public void ActiveVisualPolice ()
	{
		PoliceSirenAlarmVisual.SetActive (true);
	}

	public void DeactiveVisualPolice ()
	{
		PoliceSirenAlarmVisual.SetActive (false);
	}

	public void ShowTurnOffMessage ()
	{
		MyGamePlayHUD.MyCloudMessage.Show ();
	}

	public void CanShowShipmentIcon ()
	{
		CantShowShipmentIconBool = false;
	}

	public void CantShowShipmentIcon ()
	{
		CantShowShipmentIconBool = true;
	}

	/// <summary>
	/// True while the driver camera is active, as set by ActiveDriverCamera and cleared by
	/// DeactiveDriverCamera.
	/// </summary>
	public bool CantShowShipmentIconBool = false;

	public void StartTutorial () {
		MyTutorialClass.Active ();
	}


	public List<int> EasterEggNumber;

	public void AddEasterNumber (int n)
	{
		EasterEggNumber.Add (n);
	}

	public CFX_AutoDestructShuriken MyAccidentParticle;

	/// <summary>
	/// Lifts the position by 1 and moves it by zOffset along z before placing the particle. For
	/// example, (2, 0, 100) with offset 5 becomes (2, 1, 105). Vector3 is a struct, so the caller's
	/// vector is not changed.
	/// </summary>
	public void ActiveAccidentParticle (Vector3 pos,float zOffset)
	{
		pos.z += zOffset;
		pos.y += 1;
		MyAccidentParticle.MyTransform.position = pos;
		MyAccidentParticle.gameObject.SetActive (true);
	}


	[System.Serializable]
	public class EasterGift
	{
		public GiftBase Type;
		public int Value;
		public DataBase.DecorationsType DecorationGifted;
		public Consumables RepairConsumables;
	}

	public enum GiftBase
	{
		Coin,
		RepairConsmer,
		Decoration,
		Nothing
	}


	/// <summary>
	/// Picks a surprise gift. The roll is drawn from [0, Max], both ends included: below 0.5 coins,
	/// 0.5 to 0.7 nothing, 0.7 to 0.9 a repair item, 0.9 and above a decoration. Max is 0.9 when no
	/// decoration type has a positive count, and a roll of exactly 0.9 then gives a repair item.
	/// </summary>
	public EasterGift GetEasterGift()
	{
		EasterGift t = new EasterGift ();
		List<int> values = new List<int> ();
		// Checks decoration types 0 to 4 and keeps those whose current count is positive. Only
		// these can be given as a decoration.
		for (int i = 0; i < 5; i++) {
			if (DataBase.Instance.GetDistanceDecorationCurrentNumber ((DataBase.DecorationsType)i) > 0) {
				values.Add (i);
			}
		}

		float Max = 0.9f;
		if (values.Count > 0) {
			Max = 1;
		}
		float RandomPicker = UnityEngine.Random.Range (0, Max);
		if (RandomPicker < 0.5) {
			t.Type = GiftBase.Coin;
			// The integer Range excludes its upper bound, so coin gifts are 500 to 1900 in steps
			// of 100.
			t.Value = UnityEngine.Random.Range (5, 20) * 100;
								
		} else if (RandomPicker < 0.7f) {
			t.Type = GiftBase.Nothing;
		} else if (RandomPicker < 0.9f || values.Count == 0) {
			t.Type = GiftBase.RepairConsmer;
			// The integer Range(0, 4) yields 0 to 3, so each of the four repair items has an equal
			// chance.
			switch (UnityEngine.Random.Range (0, 4)) {
			case 0:
				t.RepairConsumables = Consumables.BreakePad;
				break;
			case 1:
				t.RepairConsumables = Consumables.Oil;
				break;
			case 2:
				t.RepairConsumables = Consumables.Pile;
				break;
			case 3:
				t.RepairConsumables = Consumables.Tire;
				break;
			default:
				break;
			}
		} else {
			t.Type = GiftBase.Decoration;
			// Safe to index because this branch is reached only when values.Count > 0.
			int RandomValuePicker = UnityEngine.Random.Range (0, values.Count);
			t.DecorationGifted = (DataBase.DecorationsType)values [RandomValuePicker];
		}

		return t;
	}

}
