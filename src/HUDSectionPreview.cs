using UnityEngine;

/// <summary>
/// Shows the traffic board of the section the car enters (one GameObject per TrafficBoardType) for ShowTime seconds.
/// </summary>
public class HUDSectionPreview : MonoBehaviour
{
    public GameObject[] Boards;
    public float ShowTime = 3;

    public void ShowTrafficBoard(TrafficBoardType t)
    {
        Hide();
        Boards[(int)t].SetActive(true);
        CancelInvoke("Hide");
        Invoke("Hide", ShowTime);
    }

    void Hide()
    {
        for (int i = 0; i < Boards.Length; i++)
            Boards[i].SetActive(false);
    }
}
