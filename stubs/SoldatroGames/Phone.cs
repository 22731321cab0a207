// Stand-in for the Soldatro Games phone keypad: a number dialled is passed to OnDial.
using System;
using UnityEngine;
namespace SoldatroGames
{
    public class Phone : MonoBehaviour
    {
        public event Action<string> OnDial;
        public void Dial(string number)
        {
            OnDial?.Invoke(number);
        }
    }
}
