/*
 * Singleton queue of voice parts played through one AudioSource. Play stamps a part with the time
 * it was added and appends it; with instant, it first stops playback and empties the queue. _play
 * starts the head of the queue only when the source is idle, and Update notices when a started
 * clip ends, drops the head and starts the next part. A part with several clips picks a random one
 * different from the last it played. A part whose MaxWait has passed by the time it reaches the
 * head is dropped unplayed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    static AudioManager _refrence = null;

    public static AudioManager Instance
    {
        get { return _refrence; }
    }
    private void Awake()
    {
        _refrence = this;
    }
    private void OnDisable()
    {
        Destroy(_refrence);
    }

    public PlayerState CurrentPlayerState;
    public AudioSource Player;
    public List<AudioPart> PlayList;

    public void Play(AudioPart part,bool instant=false)
    {
        // AddTime starts the part's MaxWait window, so queuing the same AudioPart object again
        // restarts its window.
        part.AddTime = Time.time;
        if (instant)
        {
            Player.Stop();
            PlayList.Clear();
            PlayList.Add(part);
            _play();
        }
        else
        {
            PlayList.Add(part);
            _play();
        }
    }

    void _play()
    {
        // While something is playing, a new part just waits in the list until Update reaches it.
        if (!Player.isPlaying)
        {
            CurrentPlayerState = PlayerState.Stop;
            Player.Stop();
            if (PlayList.Count > 0)
            {
                if (PlayList[0].Clip.Length > 0)
                {
                    // -1, the default, means no expiry; otherwise, e.g., MaxWait 3 added at time
                    // 10 plays only if it reaches the head by time 13.
                    if (PlayList[0].MaxWait.ToString() != "-1")
                    {
                        if (PlayList[0].AddTime + PlayList[0].MaxWait >= Time.time)
                        {
                            if (PlayList[0].Clip.Length > 1)
                            {
                                // Rerolls until the index differs from LastClip; with two clips
                                // and LastClip 0, the pick always ends on index 1.
                                while (true)
                                {
                                    int rd = UnityEngine.Random.Range(0, PlayList[0].Clip.Length);
                                    if (rd != PlayList[0].LastClip)
                                    {
                                        Player.clip = PlayList[0].Clip[rd];
                                        PlayList[0].LastClip = rd;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                Player.clip = PlayList[0].Clip[UnityEngine.Random.Range(0, PlayList[0].Clip.Length)];
                            }
                            Player.Play();
                            CurrentPlayerState = PlayerState.Play;
                        }
                        else
                        {
                            // An expired part is removed and the next one is tried at once,
                            // recursively.
                            PlayList.Remove(PlayList[0]);
                            _play();
                        }
                    }
                    else
                    {
                        Player.Stop();
                        if (PlayList[0].Clip.Length > 1)
                        {
                            while (true)
                            {
                                int rd = UnityEngine.Random.Range(0, PlayList[0].Clip.Length);
                                if (rd != PlayList[0].LastClip)
                                {
                                    Player.clip = PlayList[0].Clip[rd];
                                    PlayList[0].LastClip = rd;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            Player.clip = PlayList[0].Clip[UnityEngine.Random.Range(0, PlayList[0].Clip.Length)];
                        }
                        Player.Play();
                        CurrentPlayerState = PlayerState.Play;
                    }
                }
                else
                {
                    // A part with no clips is skipped the same way.
                    PlayList.Remove(PlayList[0]);
                    _play();
                }
            }
        }
    }

    void Update()
    {
        if (CurrentPlayerState == PlayerState.Play)
        {
            if (!Player.isPlaying)
            {
                CurrentPlayerState=PlayerState.Stop;
                // The finished part sits at index 0, since only the head is played.
                PlayList.Remove(PlayList[0]);
                _play();
            }
        }
    }
    public enum PlayerState
    {
        Stop = 0,
        Play = 1
    }
    [Serializable]
    public class AudioPart
    {
        public string Name;
        public AudioClip[] Clip;
        [HideInInspector]
        public int LastClip=0;
        public float MaxWait = -1;
        public float AddTime = 0;
        public bool Instant;
    }
}
