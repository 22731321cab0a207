/*
 * Holds a reference to an obstacle's own object, which the top-down builder sets.
 */
using UnityEngine;

public class TopDownObstacle : MonoBehaviour
{
    public GameObject MyGameObject;
}
