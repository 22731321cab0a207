/*
 * A spare tire that the player drags onto the lent of FlatTire by touch or mouse. Pressing it
 * selects it in FlatTire, unless something is already selected, and binds it to the pressing
 * pointer's index. While that pointer holds, the tire follows it in y and z with x pinned to Xpos.
 * Within 20 units of the lent in FlatTire's screen coordinates, it snaps there and is released.
 * Letting go anywhere else hands the tire back to physics in the Droped state.
 */
using DG.Tweening;
using UnityEngine;


public class NewTire : MonoBehaviour
{

	public enum State
	{
		OnLent,
		InBox,
		OnHold,
		Droped
	}

	public Transform MyTransform;
	public UiObject ui;

	public State CurrentState = State.InBox;

	public float Xpos;

	public Rigidbody MyRigidBody;

	private int _index = -1;

	// Use this for initialization
	void Start ()
	{
		ui.OnTouchOrMouseDownEvent += ui_OnTouchOrMouseDownEvent;
		ui.OnTouchingOrHoldEvent += ui_OnTouchingOrHoldEvent;
		ui.OnDetouchOrMouseUpEvent += ui_OnDetouchOrMouseUpEvent;
		ui.OnCancelEvent += ui_OnCancelEvent;
	}

	private void ui_OnTouchOrMouseDownEvent(Vector3 pos, int index)
	{
		if (FlatTire.Instance.Selected) return;
		
		FlatTire.Instance.Select(this.gameObject);
		
		// A tire already on the lent becomes selected but is not bound to the pointer, so the hold
		// handler never moves it.
		if (CurrentState == State.OnLent) return;

		_index = index;
		MyRigidBody.isKinematic = true;
	}

	private void ui_OnTouchingOrHoldEvent(Vector3 pos, int index)
	{
		if (_index != index) return;
		
		MyRigidBody.isKinematic = true;
		var xpos = MyTransform.position;
		xpos.x = this.Xpos;
		xpos.y = pos.y;
		xpos.z = pos.z;
		MyTransform.position = xpos;

		if (Vector2.Distance(FlatTire.Instance.WorldToScree(MyTransform), FlatTire.Instance.WorldToScree(FlatTire.Instance.MyLent)) < 20)
		{
			FlatTire.Instance.NewTireOnLent();
			GotoLent();
			_quitTouch(pos, index);
		}
	}
	


	private void ui_OnDetouchOrMouseUpEvent(Vector3 pos, int index)
	{
		_quitTouch(pos, index);
	}
	
	private void ui_OnCancelEvent(Vector3 pos, int index)
	{
		_quitTouch(pos, index);
	}
	
	private void _quitTouch(Vector3 pos, int index)
	{
		// Lets go only of this tire, by the touch that owns it (a tire on the lent has no owner).
		if (FlatTire.Instance.SelectedTire == gameObject && (_index == index || _index == -1))
			FlatTire.Instance.UnSelect();
		
		if (_index != index) return;
		
		_index = -1;

		if (CurrentState == State.OnLent) return;
		
		CurrentState = State.Droped;
		MyRigidBody.isKinematic = false;
	}

	public void GotoLent()
	{
		MyTransform.position = FlatTire.Instance.MyLent.position;
		CurrentState = State.OnLent;

	}

	
	// Update is called once per frame
	void Update () {
		
	}
	
	
}
