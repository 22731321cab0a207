/*
 * Starts and stops one audio source on request, and does nothing else.
 */
using UnityEngine;

public class RadioPlayer : MonoBehaviour
{
    public AudioSource MyAudioSource;

    public void StartRadio() { MyAudioSource.Play(); }
    public void StopRadio() { MyAudioSource.Stop(); }
}
