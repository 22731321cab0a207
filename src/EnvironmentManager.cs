using UnityEngine;

/// <summary>
/// The road's lanes and its chunks, brought ahead again once the car has left them behind.
/// </summary>
public class EnvironmentManager : MonoBehaviour
{
    public LineManager MyLineManager;
    public Chunk[] Chunks;
    public float ChunkLength = 100;

    public void CheckPlayerPos(Transform t) { }
}
