using UnityEngine;

public class CameraSystem : MonoBehaviour
{
    public Camera GameMainCamera;
    public Transform CameraTransfrom;

    public void ChangeSpeed(int speed) { }
}
