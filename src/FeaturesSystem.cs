/*
 * Holds the feature switches, only a DailyReward flag, and GetCurrentFeatures returns that same
 * object, so changes made through it change CurrentFeatures.
 */
using System;
using UnityEngine;

public class FeaturesSystem : MonoBehaviour
{
    [Serializable]
    public class Features
    {
        public bool DailyReward;
    }

    static FeaturesSystem _refrence = null;
    public static FeaturesSystem Instance { get { return _refrence; } }
    void Awake() { _refrence = this; }
    void OnDisable() { Destroy(_refrence); }

    public Features CurrentFeatures;

    public Features GetCurrentFeatures()
    {
        return CurrentFeatures;
    }
}
