using System;
using UnityEngine;

/// <summary>
/// Touch or mouse on this object: the events carry the world position and the finger index.
/// </summary>
public class UiObject : MonoBehaviour
{
    public event Action<Vector3, int> OnTouchOrMouseDownEvent;
    public event Action<Vector3, int> OnTouchingOrHoldEvent;
    public event Action<Vector3, int> OnDetouchOrMouseUpEvent;
    public event Action<Vector3, int> OnCancelEvent;
}
