/*
 * Drives one traffic car in the lane minigame. Update moves it forward along its own z axis every
 * frame. Once GoToNextLine starts a lane change, Update also slides its x to the mirrored value.
 * SetPos places the car and rolls whether it may change lane and which animation flag it gets.
 * Only a car rolled with canChangeLine reacts to GoToNextLine, and only once per placement.
 */
using UnityEngine;

public class Minigame_LayiBazi_Car : MonoBehaviour {


    public float Speed;

    public Transform MyTransform;
    
    private bool canChangeLine;
    private bool changeLine;
    private float catchPos;
    private float targetPos;
    private float t;
    private float changeLineSpeed;

    public Animator MyAnimatro;

    public void SetPos(Vector3 pos)
    {
        MyTransform.position = pos;
        canChangeLine = false;
        // The two Random.value calls are separate draws. 40% of cars may change lane, 0.6 × 0.35 =
        // 21% set "L" and stay in lane, and the remaining 39% do neither.
        if (Random.value < 0.4f)
        {
            canChangeLine = true;
            MyAnimatro.SetBool("L",false);
        }
        else if (Random.value < 0.35f)
        {
            MyAnimatro.SetBool("L",true);
        }
        else
        {
            MyAnimatro.SetBool("L",false);
        }
        Speed = Random.Range(3f, 3f);
    }
    
    public void GoToNextLine()
    {
        if (!canChangeLine) return;
        
        canChangeLine = false;
        
        changeLine = true;
        t = 0;

        catchPos = MyTransform.position.x;
        
        // Mirrors the position across x = 0, so a car at x 1.5 heads for -1.5.
        targetPos = -catchPos;

        changeLineSpeed = Random.Range(1.5f, 2.5f);
    }
    
    
    // Update is called once per frame
    void Update () {
		MyTransform.Translate(0,0, Speed*Time.deltaTime);

        if (changeLine)
        {
            t += Time.deltaTime;
            var pos = MyTransform.position;
            // t*changeLineSpeed reaches 1 after 1/changeLineSpeed seconds, which is about 0.4 to
            // 0.67 s. Lerp clamps at the target, so the move ends within 0.1 of it.
            pos.x = Mathf.Lerp(catchPos, targetPos, t*changeLineSpeed);
            MyTransform.position = pos;

            if (Mathf.Abs(MyTransform.position.x-targetPos) < 0.1f)
            {
                changeLine = false;
            }
        }
	}
}
