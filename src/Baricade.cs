/*
 * An environment object linked to a JumpRoad; its Interact does nothing.
 */
using UnityEngine;
using UnityEngine.AI;
public class Baricade : EnvironmentObject 
{
    public JumpRoad MyJumpRoad;
    public override void Interact()
    {
       
    }
}
