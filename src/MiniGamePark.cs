/*
 * Runs the park minigame scene. Start spawns the current driver and reports the scene as loaded.
 * After that, MoveClick starts a parking attempt and EndPark receives its result. Each clean park
 * raises WinCount and re-arms the attempt after 2.5 s. A crash ends the run, stores a high score
 * and swaps to the game-over panel. RefreshScoreBoard recalculates Score and the coin payout from
 * WinCount, and SetCoin adds that payout to MainManager's coins when the player retries or leaves.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class MiniGamePark : MonoBehaviour {

    [SerializeField] public ParkMiniGame CarMinigameSystem;
    
    [SerializeField] public GameObject ScoreBoardObj;
    [SerializeField] public int WinCount;
    [SerializeField] public DriverIstance MyDriver;
    [SerializeField] public int Score;
    [SerializeField] public float Ratio;
    [SerializeField] public float EveryWinCoin;
    
    [SerializeField] public Text ScoreBoard;
    [SerializeField] public Text ScoreBoardGameover;
    [SerializeField] public Text CoinText;
    [SerializeField] public Text HighScoreText;
    [SerializeField] public GameObject HighScoreObject;

    [SerializeField] public GameObject MoveButton;
    [SerializeField] public GameObject BlackScreen;

    private void Start()
    {
        // Spawns the prefab of the driver chosen in DataBase and keeps its DriverIstance
        // component.
        MyDriver = Instantiate(DataBase.Instance.Drivers[DataBase.Instance.CurrentDriverId].DriverPrefab)
            .GetComponent<DriverIstance>();
        MyDriver.MyTransform.position = new Vector3(900,900,900);
        
        SceneLoader.Instance.IAmLoaded(Scenes.Minigame_Park);
        ScoreBoardObj.SetActive(true);
        RefreshScoreBoard();
        
        DestroyBlack();
    }

    public void MoveClick()
    {
        MoveButton.SetActive(false);
        CarMinigameSystem.Play();
    }
    
    
    public void EndPark(bool crash)
    {
        if (crash)
        {
            DriverVoices.Instance.Play(DriverVoices.DriverDiloges.Minigame_ParkBad);
            GameOver();
        }
        else
        {
            DriverVoices.Instance.Play(DriverVoices.DriverDiloges.Minigame_ParkGood);
            WinCount++;
            // Refresh is invoked by its name as a string, so renaming that method stops the
            // delayed re-arm.
            Invoke("Refresh",2.5f);
        }
        RefreshScoreBoard();
    }
    
    private void RefreshScoreBoard()
    {
        // Mathf.RoundToInt rounds halves to even, so WinCount 3 with Ratio 1.5 gives 4.5, which is
        // stored as 4.
        Score = Mathf.RoundToInt(WinCount*Ratio);
        ScoreBoard.text = WinCount.ToString();
        ScoreBoardGameover.text = Score.ToString();
        // Shows the rounded amount that SetCoin pays: Score 3 with EveryWinCoin 2.5 shows and pays
        // 8.
        CoinText.text = Mathf.RoundToInt(Score*EveryWinCoin).ToString();
    }
    
    
    public void Reload()
    {
        // Pays from the Score of the last refresh. RefreshScoreBoard below sets Score to 0 once
        // WinCount is cleared, so moving this call after it would pay nothing.
        SetCoin();
        BlackScreen.SetActive(true);
        MoveButton.SetActive(false);
        WinCount = 0;
        Refresh();
        RefreshScoreBoard();
        Invoke("DestroyBlack",1);
    }

    private void DestroyBlack()
    {
        BlackScreen.SetActive(false);
    }
    
    private void Refresh()
    {
        ScoreBoardObj.SetActive(true);
        CarMinigameSystem.Refresh();
    }

    private void GameOver()
    {
                
        // If MinigamesData has no ParkDobl entry, GetData logs an error and returns null, and the
        // next line then throws.
        var MyMinigame = MinigamesData.Instance.GetData(MinigameType.ParkDobl);
        var isNewHighScore = MyMinigame.SaveNewHighScore(Score);
        HighScoreObject.SetActive(isNewHighScore);
        HighScoreText.text = MyMinigame.HighScore.ToString();

        ScoreBoardObj.SetActive(false);
        CarMinigameSystem.GamePlayPanel.SetActive(false);
        CarMinigameSystem.GameOverPanel.SetActive(true);
    }
    
    
    public void GoMenu()
    {
        SetCoin();
        SceneLoader.Instance.Load(Scenes.Menu);
    }
    
    private void SetCoin()
    {
        MainManager.Instance.Coin += Mathf.RoundToInt(Score * EveryWinCoin);
    }
    
}
