/*
 * Watches exactly one touch: it notes where the touch began and, when it ends, raises OnSwipe if
 * the x move beats both Threshold and the y move. From (100, 200) to (180, 230) the move is (80,
 * 30), a right swipe; to (130, 300) the x move is too short.
 */
using System;
using UnityEngine;

/// <summary>
/// A one-finger horizontal swipe (more than Threshold pixels, more sideways than up or down).
/// </summary>
public class SwipeSystem : MonoBehaviour
{
    public event Action<SwipeX> OnSwipe;
    public float Threshold = 50;
    Vector2 _start;
    bool _touching;

    void Update()
    {
        if (Input.touchCount != 1)
        {
            return;
        }
        Touch t = Input.GetTouch(0);
        if (t.phase == TouchPhase.Began)
        {
            _start = t.position;
            _touching = true;
        }
        else if (t.phase == TouchPhase.Ended && _touching)
        {
            _touching = false;
            Vector2 d = t.position - _start;
            if (Mathf.Abs(d.x) > Threshold && Mathf.Abs(d.x) > Mathf.Abs(d.y) && OnSwipe != null)
            {
                OnSwipe(d.x > 0 ? SwipeX.Right : SwipeX.Left);
            }
        }
    }
}
