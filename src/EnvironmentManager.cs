using UnityEngine;

/// <summary>
/// The road's lanes and its chunks, brought ahead again once the car has left them behind.
/// </summary>
public class EnvironmentManager : MonoBehaviour
{
    public LineManager MyLineManager;
    // Each chunk starts at its z and is ChunkLength long.
    public Chunk[] Chunks;
    public float ChunkLength = 100;

    // A chunk that ends more than ChunkLength behind the car goes in front of the first chunk.
    public void CheckPlayerPos(Transform t)
    {
        float z = t.position.z;
        for (int i = 0; i < Chunks.Length; i++)
        {
            Transform c = Chunks[i].transform;
            Vector3 p = c.position;
            if (p.z + ChunkLength < z - ChunkLength)
            {
                p.z = FrontZ() + ChunkLength;
                c.position = p;
            }
        }
    }

    // Where the front chunk starts.
    public float FrontZ()
    {
        float front = float.MinValue;
        for (int j = 0; j < Chunks.Length; j++)
        {
            front = Mathf.Max(front, Chunks[j].transform.position.z);
        }
        return front;
    }
}
