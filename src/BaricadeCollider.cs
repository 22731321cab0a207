/*
 * Links a collider's object back to its Baricade.
 */
using UnityEngine;

public class BaricadeCollider : MonoBehaviour 
{
    public Baricade MyBaricade; 
}
