using UnityEngine;

public class AlarmSystem : MonoBehaviour
{
    public void GiveAlarmRoad(Transform t, Ambulance a) { }
}
