using UnityEngine;

/// <summary>
/// The handbrake's skid mark, left on the road where the car is for ShowTime seconds.
/// </summary>
public class TireTrail : MonoBehaviour
{
    public GameObject Trail;
    public float ShowTime = 3;

    public void MakeTireTrail()
    {
        Trail.transform.position = CarControler.Instance.CarTransform.position;
        Trail.SetActive(true);
        CancelInvoke("HideTrail");
        Invoke("HideTrail", ShowTime);
    }

    void HideTrail()
    {
        Trail.SetActive(false);
    }
}
