// Stand-in for the Soldatro Games gift service: no server; a gift is collected when the console or a test says so.
using System;
namespace SoldatroGames
{
    public static class FetchGifts
    {
        public static event Action<int, int> OnCollected;
        // EXTRA: the player collects gift `item` of category `categoryIndex`.
        public static void Collect(int categoryIndex, int item) { OnCollected?.Invoke(categoryIndex, item); }
    }
}
