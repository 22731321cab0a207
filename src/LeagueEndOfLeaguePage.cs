using System;
using UnityEngine;

/// <summary>
/// The Map's page shown after a match when the league has ended; onDone runs when it closes.
/// </summary>
public class LeagueEndOfLeaguePage : MonoBehaviour
{
    public GameObject MyGameObject;

    public void Active(Action onDone) { }
}
