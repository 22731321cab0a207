/*
 * Tutorial overlay whose visibility, exposed through IsActive, pauses scoring and game time.
 * Activate shows it and records the time. Steering input hides it, but only after more than one
 * second has passed.
 */
using UnityEngine;

public class TopDownTutorial : MonoBehaviour {
	public GameObject myGameObject;
	public GameObject childGameObject;
	public TopDownCarController input;

	public bool IsActive{
		get{
			return myGameObject.activeSelf;
		}
	}

	float activateTime;

	void OnEnable () {
		input.OnChangePositionEvent += input_OnChangePositionEvent;
	}
	void OnDisable () {
		input.OnChangePositionEvent -= input_OnChangePositionEvent;

	}

	void input_OnChangePositionEvent (float obj)
	{
		ScreenTouched ();
	}
	public void Deactivate(){
		myGameObject.SetActive (false);
	}
	public void Activate(){
		activateTime = Time.time;
		myGameObject.SetActive (true);
	}
	public void ScreenTouched(){
		if(Time.time  - activateTime > 1){
			Deactivate ();
		}
	}
}
