/*
 * Turns touch or mouse input from the UiObject on the same GameObject into steering. Press and
 * hold raise OnChangePositionEvent with the pointer's x, and release sets CurrentState to None.
 */
using UnityEngine;
using System;

public class TopDownCarController : MonoBehaviour {
	public TopDownSelectState CurrentState;
	public Transform MyTransfrom;
	public event Action<float> OnChangePositionEvent;
	UiObject ui;
	int currentIndex;

	/// <summary>
	/// GetComponent expects a UiObject on this GameObject, and the subscriptions depend on it.
	/// </summary>
	void Start () {
		ui = GetComponent<UiObject>();
		ui.OnTouchOrMouseDownEvent += ui_OnTouchOrMouseDownEvent;
		ui.OnTouchingOrHoldEvent += ui_OnTouchingOrHoldEvent;
		ui.OnDetouchOrMouseUpEvent += ui_OnDetouchOrMouseUpEvent;

	}


	void ui_OnDetouchOrMouseUpEvent (Vector3 pos, int index)
	{
		CurrentState = TopDownSelectState.None;
	}

	void ui_OnTouchingOrHoldEvent (Vector3 pos, int index)
	{
		if(OnChangePositionEvent != null){
			OnChangePositionEvent(pos.x);
		}
	}

	void ui_OnTouchOrMouseDownEvent (Vector3 pos, int index)
	{
		currentIndex = index;

		if(OnChangePositionEvent != null){
			OnChangePositionEvent(pos.x);
		}
	}


}
