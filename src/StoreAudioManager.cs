/*
 * Plays store sound effects through one shared AudioSource, swapping its clip for the requested
 * effect before playing.
 */
using UnityEngine;

public class StoreAudioManager : MonoBehaviour
{
    public AudioSource MyAudioSource;

    public AudioClip TapClick;
    public AudioClip ClickAudio;

    public void Play(StoreFsx f)
    {
        switch (f)
        {
            case StoreFsx.Tap:
                MyAudioSource.clip = TapClick;
                break;
            case StoreFsx.Click:
                MyAudioSource.clip = ClickAudio;
                break;
        }
        // A new effect cuts off the one already playing, because the clip is swapped on the same
        // source.
        MyAudioSource.Play();
    }
}

public enum StoreFsx
{
    Tap,
    Click
}
