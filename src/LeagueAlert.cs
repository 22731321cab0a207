using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a league goal's count rising from startNumber to endNumber over CountTime seconds.
/// CoreManager keeps the object shown for the whole match when the league goal is an alert type.
/// </summary>
public class LeagueAlert : MonoBehaviour
{
    public class data
    {
        public LeagueRewards.LeagueMatch match;
        public int startNumber;
        public int endNumber;
    }

    public GameObject MyGameObject;
    public Text MatchNameText;
    public Text NumberText;
    public float CountTime = 1;

    data _current;
    float _t;

    public void Show(data d)
    {
        _current = d;
        _t = 0;
        MatchNameText.text = d.match.FarsiName;
        NumberText.text = d.startNumber.ToString();
        MyGameObject.SetActive(true);
    }

    void Update()
    {
        if (_current == null)
            return;
        _t += Time.deltaTime;
        NumberText.text = Mathf.RoundToInt(Mathf.Lerp(_current.startNumber, _current.endNumber, _t / CountTime)).ToString();
        if (_t >= CountTime)
            _current = null;
    }
}
