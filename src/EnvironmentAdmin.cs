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

    // The road's sections in order (set by the Map scene); Sections lists the live stretch of them.
    public List<Section> RoadSections;
    public List<Section> Sections;
    public EOMaker MyEOMaker;
    public bool AmblanceActive;
    public bool PoliceActivated;
    public PoliceActiveObject PoliceActiveObjectClass;

    public event Action<Transform, Ambulance> IwANTalarm;
    public event Action<Section, SectionType> OnEnterSectonsEvent;
    public event Action OnExitSectionsEvent;

    Section _current;
    readonly List<ObstacleCar> _found = new List<ObstacleCar>();
    static readonly ObstacleCar[] _none = new ObstacleCar[0];

    // A section comes in once the road's chunks are laid up to its start and leaves once the car has
    // passed it; the exit and enter events are raised when the car's z leaves a section or enters one.
    public void UpdatePlayerPosition(float myZ, float z)
    {
        EnvironmentManager road = MyEOMaker.MyEnvironmentManager;
        // The road is laid at least up to the car.
        float laid = Mathf.Max(z, road.FrontZ() + road.ChunkLength);
        for (int i = 0; i < RoadSections.Count; i++)
        {
            Section r = RoadSections[i];
            bool live = r.Start < laid && r.End > z;
            if (live && !Sections.Contains(r))
            {
                Sections.Add(r);
            }
            else if (!live)
            {
                Sections.Remove(r);
            }
        }
        Section s = null;
        for (int i = 0; i < Sections.Count; i++)
        {
            if (z >= Sections[i].Start && z < Sections[i].End)
            {
                s = Sections[i];
                break;
            }
        }
        if (s == _current)
        {
            return;
        }
        if (_current != null && OnExitSectionsEvent != null)
        {
            OnExitSectionsEvent();
        }
        _current = s;
        if (s != null && OnEnterSectonsEvent != null)
        {
            OnEnterSectonsEvent(s, s.Type);
        }
    }

    // Deactivates the environment objects from the car (less the car's length) to n ahead.
    public void DeleteForwardEO(int n)
    {
        float z = CarControler.Instance.CarTransform.position.z;
        EnvironmentObject[] os = MyEOMaker.EnvironmentObjects;
        for (int i = 0; i < os.Length; i++)
        {
            float d = os[i].MyTransform.position.z - z;
            if (os[i].MyGameObject.activeSelf && d >= -5 && d <= n)
            {
                os[i].Deactive();
            }
        }
    }

    // The live traffic cars in that lane within radius of z.
    public ObstacleCar[] FindRadarObstacleCars(float z, int radius, int line)
    {
        EnvironmentObject[] os = MyEOMaker.EnvironmentObjects;
        _found.Clear();
        for (int i = 0; i < os.Length; i++)
        {
            ObstacleCar c = os[i] as ObstacleCar;
            if (c != null && c.Live && c.CurrentLineNumber == line && c.MyGameObject.activeInHierarchy && Mathf.Abs(c.MyTransform.position.z - z) <= radius)
            {
                _found.Add(c);
            }
        }
        return _found.Count == 0 ? _none : _found.ToArray();
    }
}
