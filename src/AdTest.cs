/*
 * Test screen for the interstitial ad manager. A button handler shows an ad when one is ready and
 * writes the reported result to a log text. Every frame the screen shows ad availability and a
 * focus-loss log. Each loss of application focus appends the game time to that log, which is kept
 * through PlayerData rather than in a field, and Clear empties it.
 */
using UnityEngine;
using UnityEngine.UI;
public class AdTest : MonoBehaviour 
{
    public Text Log;
    public Text Av;
    public Text FocousTest;
    public void ShowAd()
    {
        if (InterestialAdManager.Instance.IsAdAvailable)
        {
            // The callback's second argument, the reporting system's name, is ignored here.
            InterestialAdManager.Instance.ShowAd((result,s) =>
            {
                switch (result)
                {
                    case AdShowResult.Failed:
                        Log.text = "Failed";
                        break;
                    case AdShowResult.CancelledByUser:
                        Log.text = "CancelledByUser";
                        break;
                    case AdShowResult.Showed:
                        Log.text = "Showed";
                        break;
                    case AdShowResult.Installed:
                        Log.text = "Installed";
                        break;
                    default:
                        break;
                }
                
            });
        }
    }

    private void Update()
    {
       Av.text="Ad Availbe =" + InterestialAdManager.Instance.IsAdAvailable;
       FocousTest.text = fouc;
    }

    public string fouc
    {
        get { return PlayerData.GetString("afasfaf",string.Empty); }
        set { PlayerData.SetString("afasfaf", value); }
    }

    void OnApplicationFocus(bool hasFocus)
    {
        // OnApplicationFocus gets false when focus is lost, when this line is added.
        if (!hasFocus)
        {
            // Each focus loss appends a line such as "Minimiz - Time :12.5" plus a newline, read
            // and written back through fouc.
            fouc += "Minimiz - Time :"+ Time.time +System.Environment.NewLine;
        }
    }

    public void Clear()
    {
        fouc = string.Empty;
    }
}
