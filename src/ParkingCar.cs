/*
 * An obstacle that is shown by ActiveEmergency and stops its animator on Interact.
 */
using UnityEngine;

public class ParkingCar : Obstacle {

    public void ActiveEmergency()
    {
        MyGameObject.SetActive(true);
    }
    public override void Interact()
    {
        MyAnimator.enabled = false;
    }
}
