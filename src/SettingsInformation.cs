using UnityEngine;

/// <summary>
/// The settings panel, shown while the game is paused.
/// </summary>
public class SettingsInformation : MonoBehaviour
{
    static SettingsInformation _refrence = null;
    public static SettingsInformation Instance { get { return _refrence; } }
    void Awake() { _refrence = this; }
    void OnDisable() { Destroy(_refrence); }

    /// <summary>
    /// The panel's object (not this component's, which must stay active).
    /// </summary>
    public GameObject Panel;

    public void SetEffective()
    {
        Panel.SetActive(true);
    }

    public void NotEffective()
    {
        Panel.SetActive(false);
    }

    public void RadioOff()
    {
        // CoreManager.Instance is a destroyed object outside the Map.
        if (CoreManager.Instance)
            CoreManager.Instance.MyRadioPlayer.StopRadio();
    }
}
