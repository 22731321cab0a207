using System;
using UnityEngine;

/// <summary>
/// The tip page shown while the Map loads.
/// </summary>
public class Tip : MonoBehaviour
{
    public GameObject MyGameObject;

    public void Show(Action<bool> onShown)
    {
        MyGameObject.SetActive(true);
        onShown(true);
    }

    public void Hide(Action onHidden)
    {
        MyGameObject.SetActive(false);
        onHidden();
    }
}
