using UnityEngine;

/// <summary>
/// A piece of road; a crossroad chunk has its crossing cars.
/// </summary>
public class Chunk : MonoBehaviour
{
    public ChunkType MyType;
    public ObstacleCar[] Cars;

    public void DeactiveCars()
    {
        for (int i = 0; i < Cars.Length; i++)
            Cars[i].Deactive();
    }
}
