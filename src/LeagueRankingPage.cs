using System;
using UnityEngine;

/// <summary>
/// The Map's league ranking table shown after a match; onDone runs when it closes.
/// </summary>
public class LeagueRankingPage : MonoBehaviour
{
    public GameObject MyGameObject;

    public void Acitve(Action onDone) { }
}
