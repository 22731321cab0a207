/*
 * Shows a left or right lane-change arrow for six seconds. While active, Update hides that arrow
 * whenever the car's current line cannot move further that way, and Deactive hides both arrows.
 */
using UnityEngine;

public class ArrowSystem : MonoBehaviour 
{
    public bool Actived;
    public GameObject ArrowRight;
    public GameObject ArrowLeft;

    bool _right;

    public void Active(bool right)
    {
        Actived = true;
        // _right decides which arrow and which line limit Update keeps checking.
        _right = right;
        if (right)
        {
            ArrowRight.SetActive(true);
            ArrowLeft.SetActive(false);
        }
        else
        {
            ArrowRight.SetActive(false);
            ArrowLeft.SetActive(true);
        }
        // A newer hint cancels the older call's timer, so it is shown for its own 6 seconds.
        CancelInvoke("Deactive");
        Invoke("Deactive", 6);        
    }

    void Update()
    {
        if (Actived)
        {
            if (_right)
            {
                if (CarControler.Instance.MyLineController.CurrentLine < 3)
                {
                    ArrowRight.SetActive(true);
                }
                else
                {
                    ArrowRight.SetActive(false);
                }
            }
            else
            {
                if (CarControler.Instance.MyLineController.CurrentLine > 0)
                {
                    ArrowLeft.SetActive(true);
                }
                else
                {
                    ArrowLeft.SetActive(false);
                }
            }
        }
    }

    public void Deactive()
    {
        // The Actived guard makes a repeated or late call, such as the timer firing after a manual
        // Deactive, do nothing.
        if (Actived)
        {
            Actived = false;
            ArrowRight.SetActive(false);
            ArrowLeft.SetActive(false);
        }
    }
}
