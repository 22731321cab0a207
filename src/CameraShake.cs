/*
 * Fires one of two animator shake triggers, "1" or "2", with even odds.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour 
{

    public Animator MyAnimator;
    public void Shake()
    {
        if (Random.value > 0.5f)
        {
            MyAnimator.SetTrigger("1");
        }
        else
        {
            MyAnimator.SetTrigger("2");
        }
    }
}
