using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The league's goals; AddValue reports progress on one to OnAddValue.
/// </summary>
public class LeagueRewards : MonoBehaviour
{
    public enum LeagueType
    {
        PassengerPickUpMatch, PassengerPickUpAll, PassengerDropMatch, passengerDropAll, MooiiMatch, MooiiAll,
        JumpMatch, JumpAll, ScarePeapleMatch, ScarePeapleAll, TotalDistanceMatch, TotalDistanceAll,
        TotalDistanceOverSpeed30Match, TotalDistanceOverSpeed30All, TotalDistanceOverSpeed40Match, TotalDistanceOverSpeed40All,
        TotalDistanceOverSpeed50Match, TotalDistanceOverSpeed50All, TotalDistanceOverSpeed60Match, TotalDistanceOverSpeed60All,
        TotalDistanceOverSpeed70Match, TotalDistanceOverSpeed70All
    }

    /// <summary>
    /// IsAll: the goal counts over the whole league, not one match.
    /// </summary>
    [Serializable]
    public class LeagueMatch
    {
        public string FarsiName;
        public LeagueType Type;
        public bool IsAll;
    }

    static LeagueRewards _refrence = null;
    public static LeagueRewards Instance { get { return _refrence; } }
    void Awake() { _refrence = this; }
    void OnDisable() { Destroy(_refrence); }

    public LeagueMatch[] LeagueMatchs;
    /// <summary>
    /// Index in LeagueMatchs of the league's current goal (the league server's answer).
    /// </summary>
    public int ActiveMatch;
    public event Action<LeagueType, int> OnAddValue;

    /// <summary>
    /// Answers on a later frame with the index in LeagueMatchs of the league's current goal.
    /// </summary>
    public void GetLeagueMatchActive(Action<int> callback)
    {
        StartCoroutine(Answer(callback));
    }

    IEnumerator Answer(Action<int> callback)
    {
        yield return null;
        callback(ActiveMatch);
    }

    public void AddValue(LeagueType type, int value)
    {
        if (OnAddValue != null)
            OnAddValue(type, value);
    }
}
