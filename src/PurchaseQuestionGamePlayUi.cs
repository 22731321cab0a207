using UnityEngine;

/// <summary>
/// Offers, during play, the upgrade WantId names (0 handbrake, 1 get-out, 2 extra passenger) for coins.
/// </summary>
public class PurchaseQuestionGamePlayUi : MonoBehaviour
{
    public static int WantId;
    public GameObject MyGameObejct;
}
