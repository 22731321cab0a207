using UnityEngine;

/// <summary>
/// The Store's tab of the player's cars: CurrentShowedCarNumber indexes PlayerInformation.PlayerCar.
/// </summary>
public class StoreTabMyCars : MonoBehaviour
{
    public int CurrentShowedCarNumber;
}
