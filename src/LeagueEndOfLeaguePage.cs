using System;
using UnityEngine;

/// <summary>
/// The Map's page shown after a match when the league has ended; onDone runs when it closes.
/// </summary>
public class LeagueEndOfLeaguePage : MonoBehaviour
{
    public GameObject MyGameObject;
    Action _onDone;

    public void Active(Action onDone)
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
