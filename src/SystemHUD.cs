using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Map's system pages: pause, second chance (Repechage), quest done, ad (Telegram), game over,
/// egg gifts and the league pages.
/// </summary>
public class SystemHUD : MonoBehaviour
{
    public GameObject PausePanel;
    public GameObject PauseButton;
    public GameObject RepechagePanel;
    public Text RepechageTimeText;
    public GameObject QuestDonePanel;
    public Text QuestTitlesText;
    public GameObject TelegramPanel;
    public GameObject GameOverPage;
    public Text MatchCoinText;
    public GameObject LeagueLoadingPage;
    public EasterEggRewardUIBase MyEasterEggGiftPage;
    public LeagueEndOfLeaguePage EndOfLeaguePage;
    public LeagueRankingPage LeageRankingPage;

    // CoreManager writes the HUD states every frame: they act only on a change. Out of the enums'
    // range at first, so that the first write applies.
    PauseHUDState _pause = (PauseHUDState)(-1);
    RepechageHUDState _repechage = (RepechageHUDState)(-1);
    GameOverHUDState _gameOver = (GameOverHUDState)(-1);
    float _repechageLeft;

    public bool TelegramActive
    {
        get { return TelegramPanel.activeSelf; }
        set { TelegramPanel.SetActive(value); }
    }

    // Shows the titles of the quests completed in this match, one a line.
    public bool QuestDonePanelActive
    {
        get { return QuestDonePanel.activeSelf; }
        set
        {
            if (value)
                QuestTitlesText.text = string.Join("\n", QuestManager.Instance.CompletedQuests.ConvertAll(q => q.Title));
            QuestDonePanel.SetActive(value);
        }
    }

    public PauseHUDState CurrentPauseHUDState
    {
        get { return _pause; }
        set
        {
            if (_pause == value)
                return;
            _pause = value;
            PauseButton.SetActive(value == PauseHUDState.Resume);
            PausePanel.SetActive(value == PauseHUDState.Pause);
        }
    }

    public RepechageHUDState CurrentRepechageHUDState
    {
        get { return _repechage; }
        set
        {
            if (_repechage == value)
                return;
            _repechage = value;
            _repechageLeft = NecessaryInfo.Instance.RepechargeWaitTime;
            RepechageTimeText.text = Mathf.CeilToInt(_repechageLeft).ToString();
            RepechagePanel.SetActive(value == RepechageHUDState.Show);
        }
    }

    public GameOverHUDState CurrentGemeOverHUDState
    {
        get { return _gameOver; }
        set
        {
            if (_gameOver == value)
                return;
            _gameOver = value;
            if (value == GameOverHUDState.Show)
                MatchCoinText.text = CoreManager.Instance.MatchCoin.ToString();
            GameOverPage.SetActive(value == GameOverHUDState.Show);
        }
    }

    void Update()
    {
        if (!RepechagePanel.activeSelf)
            return;
        _repechageLeft -= Time.deltaTime;
        RepechageTimeText.text = Mathf.CeilToInt(Mathf.Max(0, _repechageLeft)).ToString();
        if (_repechageLeft <= 0)
            RefuseRepechage();
    }

    public void Pause()
    {
        if (_pause == PauseHUDState.Resume)
            CoreManager.Instance.CurrentGameState = GameState.Pause;
    }

    public void Resume()
    {
        if (_pause == PauseHUDState.Pause)
            CoreManager.Instance.CurrentGameState = GameState.Play;
    }

    public void PayRepechage()
    {
        if (!RepechagePanel.activeSelf)
            return;
        int price = NecessaryInfo.Instance.RepechargePayCoinPrice;
        if (MainManager.Instance.Coin < price)
        {
            SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.NotEnoughCoin);
            return;
        }
        MainManager.Instance.Coin -= price;
        RepechagePanel.SetActive(false);
        CoreManager.Instance.TryAgain();
    }

    // Also the countdown's end. CoreManager does not reset the Repechage state in every following
    // game state (EasterEgg, Telegram), so the panel is closed here and the end sequence starts once.
    public void RefuseRepechage()
    {
        if (!RepechagePanel.activeSelf)
            return;
        RepechagePanel.SetActive(false);
        CoreManager.Instance.CheckEasterEggGiftAvailbe();
    }

    public void CloseQuestPanel()
    {
        if (!QuestDonePanelActive)
            return;
        QuestDonePanelActive = false;
        CoreManager.Instance.EndQuestDonePanel();
    }

    public void CloseTelegram()
    {
        if (!TelegramActive)
            return;
        TelegramActive = false;
        CoreManager.Instance.GoGameOverStaff2();
    }

    // The scene fade runs on scaled time, so a page that leaves from a paused game must restart time.
    public void GoMenu()
    {
        Time.timeScale = 1;
        SceneLoader.Instance.Load(Scenes.Menu);
    }

    public void PlayAgain()
    {
        Time.timeScale = 1;
        SceneLoader.Instance.Load(Scenes.Map);
    }
}
