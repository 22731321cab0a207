using System;
using UnityEngine;

/// <summary>
/// The maps a match can be played on.
/// </summary>
public class MapManager : MonoBehaviour
{
    [Serializable]
    public class Map
    {
        public string FarsiTitle;
        public string FarsiDesc;
        public string TextureName;
        public int MinClass;

        public bool CarIsAvailble(int carClass)
        {
            return carClass >= MinClass;
        }
    }

    public Map[] Maps;
}
