/*
 * Reacts to the car hitting it: Barrel, Cone and Trash set the animator's CrashF flag, and Cone
 * also plays the cone sound through CarAudioSystem. JumpRoad does nothing, and activation is left
 * to EnvironmentObject.
 */
using UnityEngine;
using System;

public class Obstacle : EnvironmentObject {

	public Animator MyAnimator;
	public override void Interact ()
	{
		if(Type != ObstacleType.JumpRoad ){
			if(Type == ObstacleType.Barrel){
				MyAnimator.SetBool("CrashF",true);
			}
		}

		if(Type == ObstacleType.Cone){
			MyAnimator.SetBool("CrashF",true);
			CarAudioSystem.Instance.PlayConeSound ();
		}
		if(Type == ObstacleType.Trash){
			MyAnimator.SetBool("CrashF",true);
		}

	}

	public override void Activate (int lineNumber, float z,LineManager linemanager)
	{
		base.Activate (lineNumber, z,linemanager);
	}

	public override void Deactive ()
	{
		base.Deactive ();
	}
		
}
