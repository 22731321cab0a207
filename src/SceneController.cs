/*
 * Test scene hooks for InterestialAdManager: one button writes current availability with the time,
 * and the other shows an ad and writes the result with the time it arrived.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneController : MonoBehaviour {
    static SceneController _instance;
    public InterestialAdManager manager;
    public Text resultText;
    public Text availableText;
    public Text testText;
    public static SceneController Instance
    {
        get { return _instance; }
    }

    private void Awake()
    {
        _instance = this;
    }

    public void CheckButton_Click()
    {
        // The time is formatted to one decimal place, so 12.345 shows as 12.3.
        availableText.text = manager.IsAdAvailable.ToString() + " at " + Time.time.ToString("0.0");
    }

    public void ShowButton_Click()
    {
        manager.ShowAd(_Done);
    }

    void _Done(AdShowResult obj,string s)
    {
        resultText.text = obj.ToString() + " at " + Time.time.ToString("0.0");
    }
}
