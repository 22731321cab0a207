using System;

/// <summary>
/// The Map's league ranking table shown after a match; onDone runs when it closes.
/// </summary>
public class LeagueRankingPage : LeagueEndOfLeaguePage
{
    public void Acitve(Action onDone)
    {
        Active(onDone);
    }
}
