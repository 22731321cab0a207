using UnityEngine;

/// <summary>
/// Activates the road's environment objects on their lanes ahead of the car and brings back, further
/// ahead, those the car has left behind.
/// </summary>
public class EOMaker : MonoBehaviour
{
    public EnvironmentObject[] EnvironmentObjects;
    public EnvironmentManager MyEnvironmentManager;
    public float AheadDistance = 150;
    public float Gap = 30;
}
