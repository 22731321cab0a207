/*
 * Runs every scene change behind a black overlay. Load records the target scene, decides whether a
 * tip may show, may play an ad and then raises the overlay. EndShowing then loads the scene
 * through a coroutine, after the tip if one is allowed. The new scene calls IAmLoaded, which runs
 * HideBlackPage: it saves pending radio clips, sets the coin board and menu music for the scene
 * and lowers the overlay. CurrentScene and CanShowTip are written in Load and read by the later
 * steps, so Load must run first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class SceneLoader : MonoBehaviour
{
	/// <summary>
	/// Awake assigns the newest instance here. Instance returns it, and it is null before any Awake
	/// has run.
	/// </summary>
	static SceneLoader _refrence = null;
    public static SceneLoader Instance
    {
        get
        {
			return _refrence;
        }
    }


    /// <summary>
    /// The screen size and dpi are read once in Awake and are not refreshed afterwards.
    /// </summary>
    public int ScreenWidth;
    public int ScreenHeight;
    public float ScreenDpi;

    void Awake()
    {
		_refrence = this;
		
		ScreenHeight = Screen.height;
        ScreenWidth = Screen.width;
        ScreenDpi = Screen.dpi;
    }

	
	void OnDisable (){
		// Destroys only this component, not its GameObject, so a disabled loader is removed rather
		// than reused.
		Destroy (this);
	}
	
    void Start()
    {
		Application.targetFrameRate = 60;
		// Keeps the loader alive across scene loads, so CurrentScene and the timestamps carry over
		// between transitions.
		DontDestroyOnLoad (gameObject);
		// Requests the first between-scenes ad one second after Start. The call is by method name.
		Invoke ("LoadAd" , 1);
	}

	/// <summary>
	/// Set in HideBlackPage so that RefreshAdad runs only once for this instance.
	/// </summary>
	bool _releaseAdad;
	void LoadAd(){
		TaplighHelper.Instance.LoadAd(TaplighHelper.AdUnits.BetweenScenes ,(result)=>{});
	}

	public void Load(Scenes s){
		SettingsInformation.Instance.RadioOff ();
		SettingsInformation.Instance.NotEffective ();
		CoinSystem.Instance.SetStateCoinBoard (false);
		// LastScene is copied before the switch overwrites CurrentScene. Splash has no case, so
		// Load(Splash) leaves CurrentScene as it was.
		LastScene = CurrentScene;
		switch (s) {
		case Scenes.Loader:
			CurrentScene = Scenes.Loader;
			CanShowTip = false;
			break;
		case Scenes.Menu:
			CurrentScene = Scenes.Menu;
			CanShowTip = false;
			break;
		case Scenes.Map:
			CurrentScene = Scenes.Map;
				// A tip is allowed on the first Map load, when LastShowTipTime is 0, or when more
				// than 30 s have passed since the last one. For example, with the last tip at 40 s
				// and now at 65 s, 25 is not above 30, so no tip shows.
				if (Time.time - LastShowTipTime > 30 || LastShowTipTime == 0)
				{
					LastShowTipTime = Time.time;
					CanShowTip = true;
				}else{
					CanShowTip = false;
				}
			break;
		case Scenes.Store:
			CurrentScene = Scenes.Store;
			CanShowTip = false;
			break;
		case Scenes.Minigame_Park:
			CurrentScene = Scenes.Minigame_Park;
			CanShowTip = false;
			break;
		case Scenes.Minigame_LayiBazi:
			CurrentScene = Scenes.Minigame_LayiBazi;
			CanShowTip = false;
			break;
		}

		//Ads
		if(!DataBase.Instance.AdsClear.Purchased
            && Time.time - LastShowAds >= NecessaryInfo.Instance.AdShowDelay
            && TaplighHelper.Instance.IsAvailble(TaplighHelper.AdUnits.BetweenScenes))
        {
			// Both callbacks request a new ad so the next transition has one ready. Only the first
			// one also counts a watched video.
			TaplighHelper.Instance.ShowAd(TaplighHelper.AdUnits.BetweenScenes
				,()=>{
					StatisticsData.Instance.AddSdValue(StatisticsData.SDType.WatchAdVideo , 1);
					TaplighHelper.Instance.LoadAd(TaplighHelper.AdUnits.BetweenScenes ,(result)=>{});
				}
				,()=>{
					TaplighHelper.Instance.LoadAd(TaplighHelper.AdUnits.BetweenScenes ,(result)=>{});
				});
			// Time.time is cut to whole seconds, so 12.7 is stored as 12 and the next delay check
			// measures from 12.
			LastShowAds = (int)Time.time;

		}else if(Time.time - LastShowAdsGlimGames >= NecessaryInfo.Instance.AdShowDelayGlimGames
            && GlimGames.GlimGamesProduct.Instance != null
            && GlimGames.GlimGamesProduct.IsLoaded)
        {
            // Runs only when the main ad did not show, its own delay has passed and the product is
            // loaded.
            GlimGames.GlimGamesProduct.ShowProduct(() => 
            {
                
            });
			LastShowAdsGlimGames = (int)Time.time;
		}
		// The overlay goes up whether or not an ad was shown.
		ShowBlackPage ();
	}

	public int BlackPageAnimationNumber;
	public float LoadWaitTime;
	//Animation BlackPage
	public Animator BlackPageAnimator;
	public GameObject BlackPageGameobject;
	public GameObject ScreenTouchBlock;
	public void ShowBlackPage()
	{
		// The touch blocker is switched on with the overlay, so input is blocked for the whole
		// transition.
		BlackPageGameobject.SetActive (true);
		ScreenTouchBlock.SetActive (true);
		BlackPageAnimator.SetBool ("Show" , true);
	}

	public void EndShowing(){
		if (CanShowTip) {
			// With a tip, the scene load waits for the tip's callback. Without one, it starts at
			// once.
			MyTips.Show ((x) => {
				StartCoroutine (LoadScene (0));
			});
		} else {
			StartCoroutine (LoadScene (0));
		}
	}

	IEnumerator LoadScene(float s)
	{
		yield return new WaitForSeconds (s);
		// Maps CurrentScene to a build scene name. Splash has no case here, so nothing loads for
		// it.
		switch (CurrentScene) {
		case Scenes.Loader:
			SceneManager.LoadScene ("Laoder");
			break;
		case Scenes.Menu:
			SceneManager.LoadScene ("Menu");
			break;
		case Scenes.Map:
			SceneManager.LoadScene ("Map");
				break;
		case Scenes.Store:
			SceneManager.LoadScene ("Store");
			break;
		case Scenes.Minigame_Park:
			SceneManager.LoadScene ("MiniGamePark");
			break;
		case Scenes.Minigame_LayiBazi:
			SceneManager.LoadScene ("TopDown");
			break;
		}
	}

    public Scenes CurrentScene;
    public Scenes LastScene;

    /// <summary>
    /// Set only once the overlay is lowered, so it keeps the old scene until the transition ends.
    /// </summary>
    public Scenes AvailbeScene;
	public void HideBlackPage(){
		if (RadioSystem.Instance) {
			for (int i = 0; i < RadioSystem.Instance.SaveFeedList.Count; i++) {
				if (!RadioSystem.Instance.SaveFeedList [i].Saved) {
					// A clip whose save fails stays unsaved and is tried again on the next
					// HideBlackPage.
					if (SavWav.Save (RadioSystem.Instance.SaveFeedList [i].url, RadioSystem.Instance.SaveFeedList [i].clip)) {
						RadioSystem.Instance.SaveFeedList [i].Saved = true;
					} else {
						RadioSystem.Instance.SaveFeedList [i].Saved = false;
					}
				}
			}
		}
		if (CanShowTip) {
			// Cleared before hiding so a tip shows at most once per Load. The scene setup below
			// then waits for the tip's hide callback.
			CanShowTip = false;
			MyTips.Hide (() => {
				// Menu and Store show the coin board and play menu music, while Map and the
				// minigames hide it and stop the music. Loader changes neither.
				switch (CurrentScene) {
				case Scenes.Loader:
					break;
				case Scenes.Menu:
					CoinSystem.Instance.SetStateCoinBoard (true);
					MainManager.Instance.MyMenuMusic.CurrentState = MenuMusic.State.Playing;
					break;
				case Scenes.Map:
					CoinSystem.Instance.SetStateCoinBoard (false);
					MainManager.Instance.MyMenuMusic.CurrentState = MenuMusic.State.Stop;
					break;
				case Scenes.Store:
					CoinSystem.Instance.SetStateCoinBoard (true);
					MainManager.Instance.MyMenuMusic.CurrentState = MenuMusic.State.Playing;
					break;
				case Scenes.Minigame_Park:
					CoinSystem.Instance.SetStateCoinBoard (false);
					MainManager.Instance.MyMenuMusic.CurrentState = MenuMusic.State.Stop;
					break;
				case Scenes.Minigame_LayiBazi:
					CoinSystem.Instance.SetStateCoinBoard (false);
					MainManager.Instance.MyMenuMusic.CurrentState = MenuMusic.State.Stop;
					break;
				}
				BlackPageAnimator.SetBool ("Show", false);
				AvailbeScene = CurrentScene;
			});
		} else {
			// The same per-scene setup as in the tip branch, but it runs at once because no tip is
			// showing.
			switch (CurrentScene) {
			case Scenes.Loader:
				break;
			case Scenes.Menu:
				CoinSystem.Instance.SetStateCoinBoard (true);
				MainManager.Instance.MyMenuMusic.CurrentState = MenuMusic.State.Playing;
				break;
			case Scenes.Map:
				CoinSystem.Instance.SetStateCoinBoard (false);
				MainManager.Instance.MyMenuMusic.CurrentState = MenuMusic.State.Stop;
				break;
			case Scenes.Store:
				CoinSystem.Instance.SetStateCoinBoard (true);
				MainManager.Instance.MyMenuMusic.CurrentState = MenuMusic.State.Playing;
				break;
			case Scenes.Minigame_Park:
				CoinSystem.Instance.SetStateCoinBoard (false);
				MainManager.Instance.MyMenuMusic.CurrentState = MenuMusic.State.Stop;
				break;
			case Scenes.Minigame_LayiBazi:
				CoinSystem.Instance.SetStateCoinBoard (false);
				MainManager.Instance.MyMenuMusic.CurrentState = MenuMusic.State.Stop;
				break;
			}
			BlackPageAnimator.SetBool ("Show", false);
			AvailbeScene = CurrentScene;
		}
		if (!_releaseAdad) {
			_releaseAdad = true;
			MainManager.Instance.RefreshAdad ();
		}
	}

	public void DeactiveBlackPage()
	{
		 // Only hides the objects. It does not reset the animator's Show flag.
		 BlackPageGameobject.SetActive (false);
		 ScreenTouchBlock.SetActive (false);
	}

	public void IAmLoaded(Scenes s)
	{
		// The loaded scene reports back here, which finishes the transition.
		HideBlackPage ();
	}

    /// <summary>
    /// A value of 0 means no tip has been shown yet, and Load treats that as allowing one.
    /// </summary>
    public float LastShowTipTime;
    public int LastShowAds;
    public int LastShowAdsGlimGames;
    public bool CanShowTip;
    public Tip MyTips;
    public void ShowTip()
    {
    }

    public void HideTip()
    {
    }
}
/// <summary>
/// Only Splash has no case in Load, LoadScene or HideBlackPage.
/// </summary>
public enum Scenes
{
    Loader,
    Menu,
    Map,
    Store,
    Minigame_Park,
    Minigame_LayiBazi,
    Splash
}
