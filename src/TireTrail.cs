using UnityEngine;

public class TireTrail : MonoBehaviour
{
    public void MakeTireTrail() { }
}
