/*
 * Sets the menu music when CurrentState is written: Playing starts the source only if it is
 * silent, so repeated writes don't restart the track, and Stop always stops it.
 */
using UnityEngine;

public class MenuMusic : MonoBehaviour
{
    public enum State { Stop, Playing }

    public AudioSource MyAudioSource;
    State _currentState;

    public State CurrentState
    {
        get { return _currentState; }
        set
        {
            _currentState = value;
            if (value == State.Playing)
            {
                if (!MyAudioSource.isPlaying)
                    MyAudioSource.Play();
            }
            else
                MyAudioSource.Stop();
        }
    }
}
