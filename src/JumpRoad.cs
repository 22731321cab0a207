/*
 * Empty marker component; CarControler jumps when it touches one while drivable.
 */
using UnityEngine;

public class JumpRoad : MonoBehaviour
{
}
