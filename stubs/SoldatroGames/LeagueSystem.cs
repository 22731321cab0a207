// Stand-in for the Soldatro Games league client: no server; a result or the initialisation is raised when the console or a test says so.
using System;
namespace SoldatroGames
{
    public enum LeagueState { None, Qualification, Group, Championship }
    public static class LeagueSystem
    {
        public static event Action<LeagueState, int> OnPlayerWinInLeague;
        public static event Action OnInitialize;
        // EXTRA: the league server announces the player's result.
        public static void AnnounceResult(LeagueState state, int rank) { OnPlayerWinInLeague?.Invoke(state, rank); }
        // EXTRA: the league client has connected.
        public static void Initialize() { OnInitialize?.Invoke(); }
    }
}
