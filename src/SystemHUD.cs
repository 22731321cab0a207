using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Map's system pages: pause, second chance (Repechage), quest done, ad (Telegram), game over,
/// egg gifts and the league pages.
/// </summary>
public class SystemHUD : MonoBehaviour
{
    public bool TelegramActive;
    public bool QuestDonePanelActive;
    public PauseHUDState CurrentPauseHUDState;
    public RepechageHUDState CurrentRepechageHUDState;
    public GameOverHUDState CurrentGemeOverHUDState;
    public GameObject PausePanel;
    public GameObject PauseButton;
    public GameObject RepechagePanel;
    public Text RepechageTimeText;
    public GameObject QuestDonePanel;
    public GameObject TelegramPanel;
    public GameObject GameOverPage;
    public Text MatchCoinText;
    public GameObject LeagueLoadingPage;
    public EasterEggRewardUIBase MyEasterEggGiftPage;
    public LeagueEndOfLeaguePage EndOfLeaguePage;
    public LeagueRankingPage LeageRankingPage;
}
