// Stand-in for the Soldatro Games phone keypad: digits pressed make a number that is dialled.
using System;
using UnityEngine;
namespace SoldatroGames
{
    public class Phone : MonoBehaviour
    {
        public event Action<string> OnDial;
        public string Number = "";
        public void Press(string digit)
        {
            Number += digit;
        }
        public void Clear()
        {
            Number = "";
        }
        public void Dial()
        {
            OnDial?.Invoke(Number);
            Clear();
        }
        public void Dial(string number)
        {
            OnDial?.Invoke(number);
        }
    }
}
