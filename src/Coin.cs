using UnityEngine;

/// <summary>
/// A coin of the coin animation.
/// </summary>
public class Coin : MonoBehaviour
{
    public void Deactive()
    {
        gameObject.SetActive(false);
    }
}
