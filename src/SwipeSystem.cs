using System;
using UnityEngine;

public class SwipeSystem : MonoBehaviour
{
    public event Action<SwipeX> OnSwipe;
}
