using UnityEngine;

/// <summary>
/// The driver's lines; Dialogs holds one AudioPart per DriverDiloges, in its order.
/// </summary>
public class DriverVoices : MonoBehaviour
{
    public enum DriverDiloges { GetOutLock, Bumbing, Chale, Jarime, Minigame_ParkBad, Minigame_ParkGood }
    static DriverVoices _refrence = null;
    public static DriverVoices Instance { get { return _refrence; } }
    void Awake() { _refrence = this; }
    void OnDisable() { Destroy(_refrence); }

    public AudioManager.AudioPart[] Dialogs;

    public void Play(DriverDiloges d)
    {
        AudioManager.AudioPart p = Dialogs[(int)d];
        AudioManager.Instance.Play(p, p.Instant);
    }
}
