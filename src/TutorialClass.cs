using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The first match's tutorial: one text per step; a passenger's exit plan moves it on.
/// </summary>
public class TutorialClass : MonoBehaviour
{
    public GameObject MyGameObject;
    public Text StepText;
    public string[] Steps = { "" };
    public int CurrentStep;

    public void Active()
    {
        CurrentStep = 0;
        StepText.text = Steps[0];
        MyGameObject.SetActive(true);
    }

    public void ExitPlanActived()
    {
        if (CurrentStep < Steps.Length - 1)
            CurrentStep++;
        StepText.text = Steps[CurrentStep];
    }

    public void Close()
    {
        MyGameObject.SetActive(false);
    }
}
