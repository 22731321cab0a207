using UnityEngine;

public class ShowInformationThings : MonoBehaviour
{
    public enum EOIType { Ambulance, Beggar, JumpRoad, Police }

    public void Active(EOIType t) { }
}
