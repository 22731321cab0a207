using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The coin board (kept with the Loader scene) and the gameplay coin display.
/// </summary>
public class CoinSystem : MonoBehaviour
{
    static CoinSystem _refrence = null;
    public static CoinSystem Instance { get { return _refrence; } }
    void Awake() { _refrence = this; }
    void OnDisable() { Destroy(_refrence); }

    public GameObject CoinBoard;
    public Text CoinText;
    public GameObject GamePlayCoin;
    public Text GamePlayCoinText;
    public float GamePlayCoinShowTime = 2;

    void Start()
    {
        ShowCoin(MainManager.Instance.Coin);
        MainManager.Instance.ChangeCoin += ShowCoin;
    }

    // MainManager.Coin raises ChangeCoin before it stores the value, so the texts take it from the event.
    void ShowCoin(int coin)
    {
        CoinText.text = GamePlayCoinText.text = MathHelper.GetStringWithComma(coin);
    }

    public void SetStateCoinBoard(bool show)
    {
        CoinBoard.SetActive(show);
    }

    public void ShowGamePlayCoin()
    {
        GamePlayCoin.SetActive(true);
        CancelInvoke("HideGamePlayCoin");
        Invoke("HideGamePlayCoin", GamePlayCoinShowTime);
    }

    void HideGamePlayCoin()
    {
        GamePlayCoin.SetActive(false);
    }
}
