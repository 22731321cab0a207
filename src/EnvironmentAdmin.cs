using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The road's sections (z ranges set by the Map scene) and the police and ambulance state.
/// </summary>
public class EnvironmentAdmin : MonoBehaviour
{
    [Serializable]
    public class Section
    {
        public SectionType Type;
        public float Start;
        public float End;
        public bool Abused;
        public Chunk Chunk;
    }

    [Serializable]
    public class PoliceActiveObject
    {
        public PoliceCarState CurrentPoliceCar;
        public bool CanDetect;
    }

    static EnvironmentAdmin _refrence = null;
    public static EnvironmentAdmin Instance { get { return _refrence; } }
    void Awake() { _refrence = this; }
    void OnDisable() { Destroy(_refrence); }

    public List<Section> Sections;
    public EOMaker MyEOMaker;
    public bool AmblanceActive;
    public bool PoliceActivated;
    public PoliceActiveObject PoliceActiveObjectClass;

    public event Action<Transform, Ambulance> IwANTalarm;
    public event Action<Section, SectionType> OnEnterSectonsEvent;
    public event Action OnExitSectionsEvent;

    public void UpdatePlayerPosition(float myZ, float z) { }
    public void DeleteForwardEO(int n) { }
    public ObstacleCar[] FindRadarObstacleCars(float z, int radius, int line) { return new ObstacleCar[0]; }
}
