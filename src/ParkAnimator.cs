/*
 * Relays the parking result: any trigger contact reports a crash, and EndPark reports success.
 */
using UnityEngine;

public class ParkAnimator : MonoBehaviour
{
    public ParkMiniGame p;

    void OnTriggerEnter(Collider c)
    {
        p.EndPark(true);
    }
    public void EndPark()
    {
        p.EndPark(false);
    }
}
