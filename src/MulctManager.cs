/*
 * Charges the player for traffic offences. Each non-Mooii abuse raised by CoreManager is looked up
 * in NecessaryInfo.TrafficAbused, logged, and its price is taken from MainManager.Instance.Coin.
 * The fine's name and price are shown on a panel for three seconds. Fines that arrive while the
 * panel is up wait in ShowList and appear one at a time, each two seconds after the previous panel
 * hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class MulctManager : MonoBehaviour
{
    private static MulctManager _refrence = null;

    private mulctUiState _currentUiState;

    public Animator UIAnimator;
    public System.Collections.Generic.List<NecessaryInfo.AbuseInfo> PlayerAbuses;

    public Text AbuseNameText;
    public Text AbusePriceText;

    public System.Collections.Generic.List<NecessaryInfo.AbuseInfo> ShowList;


    public static MulctManager Instance
    {
        get
        {
            return _refrence;
        }
    }
    void Awake()
    {
        _refrence = this;
    }

    void OnDisable()
    {
        Destroy(_refrence);
    }

    public mulctUiState CurrentUiState
    {

        get
        {
            return _currentUiState;
        }
        set
        {
            _currentUiState = value;
        }
    }

    // Use this for initialization
    void Start()
    {
        CoreManager.Instance.OnPlayerAbusedPoliceEvent += Instance_OnPlayerAbusedPoliceEvent;

    }

    void Instance_OnPlayerAbusedPoliceEvent(Abuse obj)
    {
        if (obj != Abuse.Mooii)
        {
            PlayerAbused(obj);
        }
    }

    /// <summary>
    /// Every matching entry is appended, and the coin cost and the panel use the last match.
    /// </summary>
    public void PlayerAbused(Abuse A)
    {
        NecessaryInfo.AbuseInfo tAInfo = null;
        for (int i = 0; i < NecessaryInfo.Instance.TrafficAbused.Length; i++)
        {
            if (NecessaryInfo.Instance.TrafficAbused[i].Type == A)
            {
                tAInfo = NecessaryInfo.Instance.TrafficAbused[i];
                PlayerAbuses.Add(tAInfo);
            }
        }
        MainManager.Instance.Coin -= PlayerAbuses[PlayerAbuses.Count - 1].Price;
        ShowMulctUI(tAInfo);
    }

    public void ShowMulctUI(NecessaryInfo.AbuseInfo a)
    {
        if (UIAnimator.GetBool("Show"))
        {
            ShowList.Add(a);
        }
        else
        {
            _shownTime = 0;
            AbuseNameText.text = a.FarsiName;
            AbusePriceText.text = NecessaryInfo.Instance.FarsiCoinName + " " + a.Price.ToString();
            UIAnimator.SetBool("Show", true);
        }
    }
    public void HideMulctUI()
    {
        UIAnimator.SetBool("Show", false);
        if (ShowList.Count > 0)
        {
            Invoke("ShowAgain", 2);
        }
    }

    /// <summary>
    /// If a fine arrives during the two-second wait, ShowMulctUI re-queues this entry and the
    /// removal then drops its first copy, so the entry moves to the back of the queue.
    /// </summary>
    void ShowAgain()
    {
        ShowMulctUI(ShowList[0]);
        ShowList.Remove(ShowList[0]);
    }

    float _shownTime;

    /// <summary>
    /// ShowMulctUI resets _shownTime, so each panel stays up until 3 seconds of frame time have
    /// passed.
    /// </summary>
    void Update()
    {

        if (UIAnimator.GetBool("Show"))
        {
            if (_shownTime < 3)
            {
                _shownTime += Time.deltaTime;
            }
            else
            {
                HideMulctUI();
            }
        }
    }
}
