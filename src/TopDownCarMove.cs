/*
 * Drives the player's car in the top-down minigame. Speed grows along speedCurve with play time,
 * each input event picks a lane target two units left or right, and any trigger contact ends the
 * game through TopDownGamePlay.
 */
using UnityEngine;

public class TopDownCarMove : MonoBehaviour {
	public TopDownCarStateLive CurrentLive;
	public TopDownCarController MyController;
	public Transform MyTransform;
	public Transform CameraTransform;
	public Animator MyAnimator;
	public BoxCollider Col;
	public float Speed;
	public float MoveRatio;
	float _t;
	float _cathPos;
	float _targetPos;
	bool _canMove;

	float gameTime = 0;
	float additionalSpeed = 0;

	public Animator carAnimator;

	public AnimationCurve speedCurve;
	// Use this for initialization
	void Start () {
		CurrentLive = TopDownCarStateLive.Live;
		MyController.OnChangePositionEvent += MyController_OnChangePositionEvent;
		if (!Debug.isDebugBuild)
			Col.enabled =true;
	}

	/// <summary>
	/// Only the sign of x matters: a positive value targets two units right of the current x and
	/// anything else two units left, clamped to ±5.2, so x 4.5 moving right gives 5.2.
	/// </summary>
	void MyController_OnChangePositionEvent (float x)
	{
		if(x >0 ){
			_targetPos = MyTransform.position.x + 2;
		}else{
			_targetPos = MyTransform.position.x - 2;
		}
		_targetPos = Mathf.Clamp (_targetPos, -5.2f, 5.2f);
		_cathPos = MyTransform.position.x;
		_t = 0;
		_canMove = true;
	}



	void Update () {
		if(CurrentLive == TopDownCarStateLive.Live){
			if (!TopDownGamePlay.Instance.tutorial.IsActive)
				gameTime += Time.deltaTime;
			additionalSpeed = speedCurve.Evaluate (gameTime);

			CameraTransform.Translate((Speed+additionalSpeed)*-Time.deltaTime,0,0);
			Vector3 pos = MyTransform.position;
			pos.z += (Speed+additionalSpeed) * Time.deltaTime;

			// Lerping by MoveRatio times deltaTime closes a share of the gap each frame, so the
			// car eases toward the target.
			pos.x = Mathf.Lerp(pos.x, _targetPos, MoveRatio *Time.deltaTime);

			MyTransform.position = pos;

			float dif = pos.x - _targetPos;
			// dir stays 0 within one unit of the target; at x 3 with target 5, dif is -2 and dir
			// is -1.
			if(Mathf.Abs(dif) <1){
				carAnimator.SetInteger("dir",0);
			}else{
				carAnimator.SetInteger("dir",(dif > 0)? 1 : -1);
			}

		}
	}
	void OnTriggerEnter(Collider c){
		if(c.transform.parent != null){
			Minigame_LayiBazi_Car v = c.transform.parent.GetComponent<Minigame_LayiBazi_Car>();
			if(v != null){
				v.Speed = 0;
				v.MyAnimatro.enabled = false;
			}
		}
		TopDownGamePlay.Instance.GameOver();
	}
}
