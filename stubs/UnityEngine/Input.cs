// Stand-in for Unity's input (no devices): keys and one finger, set by the start and tests; edges last one frame.
using System.Collections.Generic;

namespace UnityEngine;

// The keys the game reads.
public enum KeyCode { Escape, Space, A, C, X, Z }

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public struct Touch
{
    public Vector2 position, deltaPosition;
    public TouchPhase phase;
    public int fingerId;
}

public static class Input
{
    static readonly HashSet<KeyCode> held = new(), downs = new(), ups = new();
    static Touch? touch;
    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => downs.Contains(key);
    public static bool GetKeyUp(KeyCode key) => ups.Contains(key);
    public static int touchCount => touch == null ? 0 : 1;
    /// <summary>
    /// Any index returns the single touch, unlike Unity, where an index at or above touchCount
    /// throws.
    /// </summary>
    public static Touch GetTouch(int index) => touch.Value;

    public static void SetKey(KeyCode key, bool down) { if (down ? held.Add(key) : held.Remove(key)) (down ? downs : ups).Add(key); }
    public static void SetTouch(Vector2 screenPos)
    {
        if (touch == null || touch.Value.phase == TouchPhase.Ended) touch = new Touch { position = screenPos, phase = TouchPhase.Began };
        else
        {
            var t = touch.Value;
            t.deltaPosition += screenPos - t.position;
            if (t.phase != TouchPhase.Began) t.phase = t.deltaPosition == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved;
            t.position = screenPos;
            touch = t;
        }
    }
    public static void ReleaseTouch() { if (touch != null) { var t = touch.Value; t.phase = TouchPhase.Ended; touch = t; } }

    internal static void EndFrame()
    {
        downs.Clear(); ups.Clear();
        if (touch == null) return;
        var t = touch.Value;
        if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) touch = null;
        else { t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; touch = t; }
    }
    internal static void Clear() { held.Clear(); downs.Clear(); ups.Clear(); touch = null; }
}
