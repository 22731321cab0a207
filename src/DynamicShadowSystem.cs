/*
 * Keeps a scene-wide Day or Tunnel shadow state reachable through Instance; SetState only records
 * the value and changes nothing else.
 */
using UnityEngine;

public class DynamicShadowSystem : MonoBehaviour
{
    public enum ShadowState { Day, Tunnel }
    static DynamicShadowSystem _refrence = null;
    public static DynamicShadowSystem Instance { get { return _refrence; } }
    void Awake() { _refrence = this; }
    void OnDisable() { Destroy(_refrence); }

    public ShadowState CurrentState;

    public void SetState(ShadowState s)
    {
        CurrentState = s;
    }
}
