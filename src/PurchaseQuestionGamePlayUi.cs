/*
 * While the dialog is active, shows the title and price of the chosen upgrade and, on Buy, charges
 * the coins and records the purchase in DataBase. It then closes and returns the game to Play.
 * When coins fall short, a warning shows for a short time instead.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Offers, during play, the upgrade WantId names (0 handbrake, 1 get-out, 2 extra passenger) for coins.
/// </summary>
public class PurchaseQuestionGamePlayUi : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares it; it indexes Prices and Titles and must be 0, 1 or 2.
    /// </summary>
    public static int WantId;
    public GameObject MyGameObejct;
    public int[] Prices = { 1000, 1000, 1000 };
    public string[] Titles = { "", "", "" };
    public Text QuestionText;
    public GameObject NotEnoughCoin;
    public float NotEnoughCoinTime = 2;

    int _shownId = -1;

    // CoreManager sets WantId after activating the dialog, so the text follows WantId here.
    void Update()
    {
        if (MyGameObejct.activeSelf && _shownId != WantId)
        {
            _shownId = WantId;
            QuestionText.text = Titles[WantId] + "\n" + MathHelper.GetStringWithComma(Prices[WantId]);
        }
    }

    public void Buy()
    {
        if (!MyGameObejct.activeSelf)
            return;
        if (MainManager.Instance.Coin < Prices[WantId])
        {
            NotEnoughCoin.SetActive(true);
            // Cancelling first restarts the timer, so the warning stays for NotEnoughCoinTime
            // after the last press.
            CancelInvoke("HideNotEnoughCoin");
            Invoke("HideNotEnoughCoin", NotEnoughCoinTime);
        }
        else
        {
            MainManager.Instance.Coin -= Prices[WantId];
            switch (WantId)
            {
                case 0:
                    DataBase.Instance.HandBrake.Purchased = true;
                    break;
                case 1:
                    DataBase.Instance.GetOutDriver.Purchased = true;
                    break;
                case 2:
                    DataBase.Instance.PlusPassenger.Purchased = true;
                    // Refreshes the mirror HUD so the added passenger seat takes effect at once.
                    CoreManager.Instance.MyMirrorHUD.RefreshLock();
                    break;
            }
        }
        // Reached both after a purchase and after the not-enough-coin case, so the dialog closes
        // either way.
        Cancel();
    }

    public void Cancel()
    {
        // The guard keeps a second Cancel from setting the game state back to Play again.
        if (!MyGameObejct.activeSelf)
            return;
        MyGameObejct.SetActive(false);
        CoreManager.Instance.CurrentGameState = GameState.Play;
    }

    void HideNotEnoughCoin()
    {
        NotEnoughCoin.SetActive(false);
    }
}
