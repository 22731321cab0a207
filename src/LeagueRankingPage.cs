using System;
using UnityEngine;

/// <summary>
/// The Map's league ranking table shown after a match; onDone runs when it closes.
/// </summary>
public class LeagueRankingPage : MonoBehaviour
{
    public GameObject MyGameObject;
    Action _onDone;

    public void Acitve(Action onDone)
    {
        _onDone = onDone;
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
