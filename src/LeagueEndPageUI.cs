using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Menu's end-of-league page; onDone gets the player's rank when it closes.
/// </summary>
public class LeagueEndPageUI : MonoBehaviour
{
    public GameObject MyGameObject;
    public Text RankText;

    int _rank;
    Action<int> _onDone;

    public void Active(SoldatroGames.LeagueState state, int rank, Action<int> onDone)
    {
        _rank = rank;
        _onDone = onDone;
        RankText.text = rank.ToString();
        MyGameObject.SetActive(true);
    }

    public void Close()
    {
        MyGameObject.SetActive(false);
        Action<int> done = _onDone;
        _onDone = null;
        if (done != null)
            done(_rank);
    }
}
