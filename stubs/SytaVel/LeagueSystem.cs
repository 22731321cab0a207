// Stand-in for the SytaVel league client: off line (there is no network), so the Map's league branches don't run; the time left is answered on a later frame.
using System;
using UnityEngine;
namespace SytaVel
{
    public class LeagueSystem
    {
        static LeagueSystem _refrence;
        public static LeagueSystem Instance
        {
            get { return _refrence ?? (_refrence = new LeagueSystem()); }
        }
        public bool IsOnline;
        public static bool IsParticipating;
        public static bool IsLeagueRunning;
        public static int TimeToEnd;
        public League CurrentLeague = new League();
        public static void GetTimeToEndOfLeague(Action<int> callback)
        {
            Engine.Later(() => callback(IsLeagueRunning ? TimeToEnd : 0));
        }
    }
    public class League
    {
        public LeaguePlayer LocalPlayer;
        public LeaguePlayer GetLocalPlayer() { return LocalPlayer; }
    }
    public class LeaguePlayer
    {
        public int Score;
    }
}
