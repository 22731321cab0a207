// Stand-in for the GlimGames cross-promotion SDK: no server; a product asked for is loaded on a later frame, a shown one closes on a later frame.
using System;
using UnityEngine;
namespace GlimGames
{
    public class GlimGamesProduct : MonoBehaviour
    {
        static GlimGamesProduct _refrence = null;
        public static GlimGamesProduct Instance
        {
            get { return _refrence; }
        }
        public static bool IsLoaded;
        void Awake()
        {
            _refrence = this;
        }
        void Start()
        {
            Load();
        }
        static void Load()
        {
            Engine.Later(() => IsLoaded = true);
        }
        public static void ShowProduct(Action onClosed)
        {
            IsLoaded = false;
            Engine.Later(() =>
            {
                onClosed();
                Load();
            });
        }
    }
}
