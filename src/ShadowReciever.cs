/*
 * A trigger volume: when a collider tagged Player enters, it passes its MyState to the shadow
 * system, if one exists.
 */
using UnityEngine;

public class ShadowReciever : MonoBehaviour
{
    public DynamicShadowSystem.ShadowState MyState;

    void OnTriggerEnter(Collider c)
    {
        if(c.tag == "Player")
        {
            if(DynamicShadowSystem.Instance != null)
            {
                DynamicShadowSystem.Instance.SetState(MyState);
            }
        }
    }
}
