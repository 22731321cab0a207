using UnityEngine;

/// <summary>
/// The game camera, following the player's car at Offset.
/// </summary>
public class CameraSystem : MonoBehaviour
{
    public Camera GameMainCamera;
    public Transform CameraTransfrom;
    public Vector3 Offset = new Vector3(0, 6, -10);
    // How fast the camera closes on its place; ChangeSpeed(n) divides it by n.
    public float FollowSpeed = 5;
    float _speed = 1;

    public void ChangeSpeed(int speed)
    {
        _speed = speed;
    }

    void LateUpdate()
    {
        Vector3 target = CarControler.Instance.CarTransform.position + Offset;
        CameraTransfrom.position = Vector3.Lerp(CameraTransfrom.position, target, Mathf.Clamp01(FollowSpeed * Time.unscaledDeltaTime / _speed));
    }
}
