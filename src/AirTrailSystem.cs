/*
 * On the map scene, eases every trail renderer's lifetime each frame. The target is 0.5 s while
 * Active and 0 otherwise, and fading out uses a factor of 15 against 4 for growing.
 */
using UnityEngine;

public class AirTrailSystem : MonoBehaviour 
{

    public bool Active;
    public TrailRenderer[] MyAirTrails;

    public void Activate()
    {
        Active = true;
    }

    public void Deactive()
    {
        Active = false;
    }
    void Update()
    {
        if (SceneLoader.Instance.CurrentScene == Scenes.Map)
        {
            if (Active)
            {
                for (int i = 0; i < MyAirTrails.Length; i++)
                {
                    // Lerp by deltaTime*4 is exponential easing: at 60 fps each frame closes about
                    // 6.7% of the remaining gap.
                    MyAirTrails[i].time = Mathf.Lerp(MyAirTrails[i].time, 0.5f, Time.deltaTime*4);
                }
            }
            else
            {
                for (int i = 0; i < MyAirTrails.Length; i++)
                {
                    MyAirTrails[i].time = Mathf.Lerp(MyAirTrails[i].time, 0f, Time.deltaTime * 15);
                }
            }
        }
    }
}
