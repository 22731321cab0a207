using UnityEngine;

public class TutorialClass : MonoBehaviour
{
    public GameObject MyGameObject;

    public void Active() { }
    public void ExitPlanActived() { }
}
