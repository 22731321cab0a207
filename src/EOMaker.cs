using UnityEngine;

/// <summary>
/// Activates the road's environment objects on their lanes ahead of the car and brings back, further
/// ahead, those the car has left behind.
/// </summary>
public class EOMaker : MonoBehaviour
{
    // The pool, inactive at first; one object (random pick, random lane) every Gap up to AheadDistance
    // ahead of the car. Objects more than BehindDistance behind it, or twice AheadDistance ahead (traffic
    // that drove away), go back to the pool.
    public EnvironmentObject[] EnvironmentObjects;
    public EnvironmentManager MyEnvironmentManager;
    public float AheadDistance = 150;
    public float Gap = 30;
    public float BehindDistance = 20;
    float _nextZ = float.NaN;

    void Update()
    {
        float z = CarControler.Instance.CarTransform.position.z;
        for (int i = 0; i < EnvironmentObjects.Length; i++)
        {
            EnvironmentObject o = EnvironmentObjects[i];
            if (o.MyGameObject.activeSelf)
            {
                float d = o.MyTransform.position.z - z;
                if (d < -BehindDistance || d > AheadDistance * 2)
                {
                    o.Deactive();
                }
            }
        }
        // The first frame fills the road from Gap ahead; later rows are only placed beyond the view.
        _nextZ = float.IsNaN(_nextZ) ? z + Gap : Mathf.Max(_nextZ, z + AheadDistance - Gap);
        while (_nextZ < z + AheadDistance && Place(_nextZ))
        {
            _nextZ += Gap;
        }
    }

    bool Place(float z)
    {
        LineManager lm = MyEnvironmentManager.MyLineManager;
        int n = EnvironmentObjects.Length;
        int start = Random.Range(0, n);
        // Eggs still on the road count with those collected, so a match never collects more than the maximum.
        int eggs = CoreManager.Instance.EasterEggNumber.Count;
        for (int i = 0; i < n; i++)
        {
            EasterEgg e = EnvironmentObjects[i] as EasterEgg;
            if (e != null && e.MyGameObject.activeSelf && !e.Used)
                eggs++;
        }
        bool eggsFull = eggs >= CoreManager.Instance.MaxEasterEggInOneMacth;
        for (int k = 0; k < n; k++)
        {
            EnvironmentObject o = EnvironmentObjects[(start + k) % n];
            if (!o.MyGameObject.activeSelf && !(eggsFull && o is EasterEgg))
            {
                o.Activate(Random.Range(0, lm.MyLine.Length), z, lm);
                return true;
            }
        }
        return false;
    }
}
