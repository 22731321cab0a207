using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Touch or mouse on this object: the events carry the world position and the finger index.
/// A finger that begins on this object's collider (raycast through InputManager.InputCamerasArr while
/// Group is the active group) is held by it until it ends; its positions are taken at this object's depth.
/// </summary>
public class UiObject : MonoBehaviour
{
    public UiGroups Group;

    public event Action<Vector3, int> OnTouchOrMouseDownEvent;
    public event Action<Vector3, int> OnTouchingOrHoldEvent;
    public event Action<Vector3, int> OnDetouchOrMouseUpEvent;
    public event Action<Vector3, int> OnCancelEvent;

    readonly Dictionary<int, Camera> _held = new Dictionary<int, Camera>();

    void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch t = Input.GetTouch(i);
            Camera cam;
            if (t.phase == TouchPhase.Began)
            {
                if (Group != InputManager.ActiveUIGroup)
                    continue;
                foreach (Camera c in InputManager.InputCamerasArr)
                {
                    RaycastHit hit;
                    if (Physics.Raycast(c.ScreenPointToRay(t.position), out hit) && IsMine(hit.collider.transform))
                    {
                        _held[t.fingerId] = c;
                        if (OnTouchOrMouseDownEvent != null)
                            OnTouchOrMouseDownEvent(WorldPoint(c, t.position), t.fingerId);
                        break;
                    }
                }
            }
            else if (_held.TryGetValue(t.fingerId, out cam))
            {
                Vector3 p = WorldPoint(cam, t.position);
                if (t.phase == TouchPhase.Moved || t.phase == TouchPhase.Stationary)
                {
                    if (OnTouchingOrHoldEvent != null)
                        OnTouchingOrHoldEvent(p, t.fingerId);
                    continue;
                }
                _held.Remove(t.fingerId);
                if (t.phase == TouchPhase.Ended && OnDetouchOrMouseUpEvent != null)
                    OnDetouchOrMouseUpEvent(p, t.fingerId);
                else if (t.phase == TouchPhase.Canceled && OnCancelEvent != null)
                    OnCancelEvent(p, t.fingerId);
            }
        }
    }

    bool IsMine(Transform t)
    {
        for (; t != null; t = t.parent)
            if (t == transform)
                return true;
        return false;
    }

    // The touch on the camera's plane through this object, so a drag follows the finger.
    Vector3 WorldPoint(Camera c, Vector2 screen)
    {
        float depth = Vector3.Dot(transform.position - c.transform.position, c.transform.forward);
        return c.ScreenToWorldPoint(new Vector3(screen.x, screen.y, depth));
    }
}
