using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Radio feeds; SceneLoader saves the unsaved ones as WAV files.
/// </summary>
public class RadioSystem : MonoBehaviour
{
    [Serializable]
    public class Feed
    {
        public string url;
        public AudioClip clip;
        public bool Saved;
    }

    static RadioSystem _refrence = null;
    public static RadioSystem Instance { get { return _refrence; } }
    void Awake() { _refrence = this; }
    void OnDisable() { Destroy(_refrence); }

    public List<Feed> SaveFeedList;
}
