/*
 * Base for objects placed on road lanes: Activate puts the object at a lane's x and the given z
 * and shows it, and Deactive hides it so EOMaker can place it again.
 */
using UnityEngine;

/// <summary>
/// Something placed on a lane of the road (obstacle, traffic car, egg, barricade).
/// </summary>
public class EnvironmentObject : MonoBehaviour
{
    public Transform MyTransform;
    public GameObject MyGameObject;
    public ObstacleType Type;
    public ObstacleField Field;
    public int CurrentLineNumber;
    public LineManager MyLineManager;

    public virtual void Activate(int lineNumber, float z, LineManager linemanager)
    {
        CurrentLineNumber = lineNumber;
        MyLineManager = linemanager;
        // lineNumber must index linemanager.MyLine; the height stays as it was.
        MyTransform.position = new Vector3(linemanager.MyLine[lineNumber].X, MyTransform.position.y, z);
        MyGameObject.SetActive(true);
    }

    public virtual void Deactive()
    {
        MyGameObject.SetActive(false);
    }

    public virtual void Interact()
    {
    }
}
