using UnityEngine;

public class DailyRewardSystem : MonoBehaviour
{
    static DailyRewardSystem _refrence = null;
    public static DailyRewardSystem Instance { get { return _refrence; } }
    void Awake() { _refrence = this; }
    void OnDisable() { Destroy(_refrence); }

    public void Active(bool b) { }
    public void CheckForFirstShow() { }
}
