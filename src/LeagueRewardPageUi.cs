using System;
using UnityEngine;

/// <summary>
/// The Menu's reward page for a league won; onDone runs when it closes.
/// </summary>
public class LeagueRewardPageUi : MonoBehaviour
{
    public GameObject MyGameObject;
    // The reward shown for each LeagueState, in enum order (None first; null allowed).
    public GameObject[] StateObjects;

    Action _onDone;

    public void Active(SoldatroGames.LeagueState state, Action onDone)
    {
        _onDone = onDone;
        for (int i = 0; i < StateObjects.Length; i++)
        {
            if (StateObjects[i] != null)
                StateObjects[i].SetActive(i == (int)state);
        }
        MyGameObject.SetActive(true);
    }

    public void Close()
    {
        MyGameObject.SetActive(false);
        Action done = _onDone;
        _onDone = null;
        if (done != null)
            done();
    }
}
