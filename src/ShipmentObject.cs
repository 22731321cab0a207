/*
 * A shipment marker whose LookAter faces the camera every frame. A collider tagged Driver entering
 * it tells the driver to pick up the shipment.
 */
using UnityEngine;

public class ShipmentObject : MonoBehaviour
{
    public string Name;
    public GameObject Object;
    public Transform Transfrom;
    public Transform UpTransform;
    public Transform LookAter;
    public SpriteRenderer Renderer;

    void Update()
    {
        // Needs CoreManager and its camera system to exist in every frame.
        LookAter.LookAt(CoreManager.Instance.MyCameraSystem.CameraTransfrom);
    }

    void OnTriggerEnter(Collider c)
    {
        if(c.tag == "Driver")
        {
            DriverController.Instance.PickUpShipment();
        }
    }
}
