using System;
using UnityEngine;

/// <summary>
/// The Menu's reward page for a league won; onDone runs when it closes.
/// </summary>
public class LeagueRewardPageUi : MonoBehaviour
{
    public GameObject MyGameObject;

    public void Active(SoldatroGames.LeagueState state, Action onDone) { }
}
