using UnityEngine;

/// <summary>
/// The driver walking outside the car.
/// </summary>
public class DriverController : MonoBehaviour
{
    static DriverController _refrence = null;
    public static DriverController Instance { get { return _refrence; } }
    void Awake() { _refrence = this; }
    void OnDisable() { Destroy(_refrence); }

    public void Init() { }
    public void OnRightArrow() { }
    public void OnLeftArrow() { }
    public void NARROW() { }
    public void PickUpShipment() { }
}
