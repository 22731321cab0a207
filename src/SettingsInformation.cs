using UnityEngine;

public class SettingsInformation : MonoBehaviour
{
    static SettingsInformation _refrence = null;
    public static SettingsInformation Instance { get { return _refrence; } }
    void Awake() { _refrence = this; }
    void OnDisable() { Destroy(_refrence); }

    public void SetEffective() { }
    public void NotEffective() { }
    public void RadioOff() { }
}
