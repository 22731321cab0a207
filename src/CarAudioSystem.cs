/*
 * Plays the player's horn and one-shot bump and cone clips through two audio sources, reached
 * through the static Instance of whichever component woke last. Mute and UnMute switch all three
 * sources at once, including the engine source owned by CarAudio.
 */
using UnityEngine;

/// <summary>
/// Horn, bump and cone sounds of the player's car, and muting the car.
/// </summary>
public class CarAudioSystem : MonoBehaviour
{
    static CarAudioSystem _refrence = null;
    public static CarAudioSystem Instance { get { return _refrence; } }
    void Awake() { _refrence = this; }
    void OnDisable() { Destroy(_refrence); }

    public AudioSource HornSource;
    public AudioSource EffectSource;
    public AudioClip BumpClip;
    public AudioClip ConeClip;

    public void Mute() { SetMute(true); }
    public void UnMute() { SetMute(false); }
    public void PlayHornSound() { HornSource.Play(); }
    public void StopHornSound() { HornSource.Stop(); }
    /// <summary>
    /// PlayOneShot lets repeated bump or cone clips overlap instead of cutting each other off.
    /// </summary>
    public void PlayBumpSound() { EffectSource.PlayOneShot(BumpClip); }
    public void PlayConeSound() { EffectSource.PlayOneShot(ConeClip); }

    void SetMute(bool m)
    {
        CarAudio.Instance.MyAudioSource.mute = m;
        HornSource.mute = m;
        EffectSource.mute = m;
    }
}
