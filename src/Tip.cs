using System;
using UnityEngine;

/// <summary>
/// The tip page shown while the Map loads; the load waits ShowTime for it.
/// </summary>
public class Tip : MonoBehaviour
{
    public GameObject MyGameObject;
    public float ShowTime = 2;
    Action<bool> _onShown;

    public void Show(Action<bool> onShown)
    {
        _onShown = onShown;
        MyGameObject.SetActive(true);
        Invoke("Shown", ShowTime);
    }

    void Shown()
    {
        _onShown(true);
    }

    public void Hide(Action onHidden)
    {
        MyGameObject.SetActive(false);
        onHidden();
    }
}
