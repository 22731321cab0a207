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

    public void SetStateCoinBoard(bool show)
    {
        CoinBoard.SetActive(show);
    }

    public void ShowGamePlayCoin() { }
}
