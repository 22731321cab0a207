using System;
using UnityEngine;

/// <summary>
/// The engine clips of one car sound.
/// </summary>
[Serializable]
public class CarAudioSource
{
    public AudioClip StartingClip;
    public AudioClip StartClip;
    public AudioClip StartMoveClip;
    public AudioClip MovingClip;
    public AudioClip BrakeClip;
    public AudioClip IdleClip;
}
