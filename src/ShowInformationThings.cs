using UnityEngine;

/// <summary>
/// Shows the information card of an environment object type (one GameObject per EOIType) for ShowTime seconds.
/// </summary>
public class ShowInformationThings : MonoBehaviour
{
    public enum EOIType { Ambulance, Beggar, JumpRoad, Police }

    public GameObject[] Cards;
    public float ShowTime = 4;

    public void Active(EOIType t)
    {
        Hide();
        Cards[(int)t].SetActive(true);
        CancelInvoke("Hide");
        Invoke("Hide", ShowTime);
    }

    void Hide()
    {
        for (int i = 0; i < Cards.Length; i++)
            Cards[i].SetActive(false);
    }
}
