// Stand-in for the game's online server: in-process players, friend lists, title data and ad-view counts; answers on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;
namespace GameServer
{
    public static class Server
    {
        public const int FriendCapacity = 5;
        class Player
        {
            public string Name;
            public int Number;
            public List<int> Friends = new List<int>();
        }
        static readonly List<Player> players = new List<Player>();
        static readonly int[] adViews = new int[3];
        static int nextNumber;
        public static bool Online = true;
        public static Dictionary<string, string> TitleData;
        static Server()
        {
            Reset();
        }
        // Seeds: Maryam is friends with the first five (her list is full), Kaveh has no friends.
        public static void Reset()
        {
            players.Clear();
            Array.Clear(adViews);
            Online = true;
            nextNumber = 8000001;
            TitleData = new Dictionary<string, string> { { "version", "130" }, { "misionAvailbe", "0" }, { "misionAvailbeUpdateName", "" } };
            string[] names = { "Ali", "Sara", "Reza", "Nima", "Hasan", "Maryam", "Kaveh" };
            int[] numbers = { 1234567, 2345678, 3456789, 4567890, 5678901, 6789012, 7890123 };
            for (int i = 0; i < names.Length; i++)
                players.Add(new Player { Name = names[i], Number = numbers[i] });
            for (int i = 0; i < FriendCapacity; i++)
                MakeFriends(players[i], players[5]);
        }
        static void MakeFriends(Player a, Player b)
        {
            a.Friends.Add(b.Number);
            b.Friends.Add(a.Number);
        }
        // The player's 7-digit number, the same for a name through the run.
        public static int Register(string name)
        {
            Player p = players.Find(x => x.Name == name);
            if (p == null)
                players.Add(p = new Player { Name = name, Number = nextNumber++ });
            return p.Number;
        }
        // Codes as MenuScene lists them: 0 no such number, 1 friends now, 2 their list full, 3 yours full,
        // 4 already friends, 5 no response, 6 your own number, 7 you have no number.
        public static void FriendRequest(string fromName, int number, Action<int> answer)
        {
            int code = Request(fromName, number);
            Engine.Later(() => answer(code));
        }
        static int Request(string fromName, int number)
        {
            if (!Online)
                return 5;
            Player me = players.Find(x => x.Name == fromName);
            if (me == null)
                return 7;
            if (me.Number == number)
                return 6;
            Player other = players.Find(x => x.Number == number);
            if (other == null)
                return 0;
            if (me.Friends.Contains(number))
                return 4;
            if (me.Friends.Count >= FriendCapacity)
                return 3;
            if (other.Friends.Count >= FriendCapacity)
                return 2;
            MakeFriends(me, other);
            return 1;
        }
        public static void GetTitleData(Action<Dictionary<string, string>> answer)
        {
            var copy = new Dictionary<string, string>(TitleData);
            Engine.Later(() => answer(copy));
        }
        // system: 0 Tapsell, 1 Dgad, 2 Tapligh.
        public static void ReportAdView(string name, int system)
        {
            adViews[system]++;
        }
        public static int AdViews(int system)
        {
            return adViews[system];
        }
    }
}
