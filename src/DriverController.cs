using UnityEngine;

/// <summary>
/// The driver walking outside the car; shown only while the car is DriverOut.
/// </summary>
public class DriverController : MonoBehaviour
{
    static DriverController _refrence = null;
    public static DriverController Instance { get { return _refrence; } }
    void Awake() { _refrence = this; }
    void OnDisable() { Destroy(_refrence); }

    // The driver (its collider tagged "Driver"), where it gets out beside the car, its walk speed, and
    // how near (in x and z) counts as near the car.
    public GameObject DriverObject;
    public Transform DriverTransform;
    public Vector3 GetOutOffset = new Vector3(-1.5f, 0, 0);
    public float WalkSpeed = 2;
    public float NearDistance = 2;
    // The road's parcel; it leaves the road when picked up.
    public ShipmentObject Shipment;
    // Notification for a picked-up shipment; {0} is the coins.
    public string ShipmentText = "+{0}";
    float _dir;
    bool _near;

    public void Init()
    {
        DriverTransform.position = CarControler.Instance.CarTransform.position + GetOutOffset;
        DriverObject.SetActive(false);
        _dir = 0;
    }

    public void OnRightArrow() { _dir = 1; }
    public void OnLeftArrow() { _dir = -1; }
    public void NARROW() { _dir = 0; }

    public void PickUpShipment()
    {
        int coin = NecessaryInfo.Instance.ShipmentPassengerDriverCoin;
        Shipment.Object.SetActive(false);
        CoreManager.Instance.AddCoin(coin);
        CoreManager.Instance.MyNotfication.Show(string.Format(ShipmentText, coin));
    }

    void Update()
    {
        bool driverOut = CarControler.Instance.CurrentCarState == CarState.DriverOut;
        if (driverOut != DriverObject.activeSelf)
        {
            if (!driverOut && _near)
            {
                _near = false;
                CoreManager.Instance.DriverNotNearCar();
            }
            Init();
            DriverObject.SetActive(driverOut);
        }
        if (!driverOut)
        {
            return;
        }
        Vector3 p = DriverTransform.position;
        p.x += _dir * WalkSpeed * Time.deltaTime;
        DriverTransform.position = p;
        Vector3 c = CarControler.Instance.CarTransform.position;
        bool near = Mathf.Abs(p.x - c.x) < NearDistance && Mathf.Abs(p.z - c.z) < NearDistance;
        if (near != _near)
        {
            _near = near;
            if (near)
            {
                CoreManager.Instance.DriverIsNearCar();
            }
            else
            {
                CoreManager.Instance.DriverNotNearCar();
            }
        }
    }
}
