using UnityEngine;

/// <summary>
/// A short message bubble over the HUD; hides itself after ShowTime seconds.
/// </summary>
public class CloudMessage : MonoBehaviour
{
    public GameObject MyGameObject;
    public float ShowTime = 2;

    public void Show()
    {
        MyGameObject.SetActive(true);
        CancelInvoke("Hide");
        Invoke("Hide", ShowTime);
    }

    void Hide()
    {
        MyGameObject.SetActive(false);
    }
}
