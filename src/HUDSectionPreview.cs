using UnityEngine;

public class HUDSectionPreview : MonoBehaviour
{
    public void ShowTrafficBoard(TrafficBoardType t) { }
}
