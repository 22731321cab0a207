using UnityEngine;

/// <summary>
/// The road alarm (an ambulance coming), shown for ShowTime seconds.
/// </summary>
public class AlarmSystem : MonoBehaviour
{
    public GameObject AlarmObject;
    public float ShowTime = 3;

    public void GiveAlarmRoad(Transform t, Ambulance a)
    {
        AlarmObject.SetActive(true);
        CancelInvoke("HideAlarm");
        Invoke("HideAlarm", ShowTime);
    }

    void HideAlarm()
    {
        AlarmObject.SetActive(false);
    }
}
