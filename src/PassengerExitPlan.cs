using UnityEngine;

/// <summary>
/// Shows on which side the current passenger wants to get out.
/// </summary>
public class PassengerExitPlan : MonoBehaviour
{
    public GameObject RightPlan;
    public GameObject LeftPlan;
    public Passenger CurrentPassenger;

    public void Active(bool right, Passenger p)
    {
        CurrentPassenger = p;
        RightPlan.SetActive(right);
        LeftPlan.SetActive(!right);
    }

    public void Hide()
    {
        CurrentPassenger = null;
        RightPlan.SetActive(false);
        LeftPlan.SetActive(false);
    }
}
