using System;
using UnityEngine;

/// <summary>
/// The Menu's end-of-league page; onDone gets the player's rank when it closes.
/// </summary>
public class LeagueEndPageUI : MonoBehaviour
{
    public GameObject MyGameObject;

    public void Active(SoldatroGames.LeagueState state, int rank, Action<int> onDone) { }
}
