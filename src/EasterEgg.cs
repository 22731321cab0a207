/*
 * A collectible egg placed in the environment. Each time it is activated it shows a random sprite.
 * When the player touches it, it reports that sprite index to CoreManager and plays its animation
 * and sound, once per activation. While the car is within 20 units along z, it turns to face the
 * camera from time to time.
 */
using UnityEngine;

public class EasterEgg : EnvironmentObject
{
    public Transform EggTransform;
    public SpriteRenderer MyRenderer;
    public AudioSource MyAduioClip;
    public Sprite[] EggSprites;
    public Animator MyAnimator;

    public bool Used;

    int frameCount = 0;

    int lastSprite = -1;
    public override void Activate(int lineNumber, float z, LineManager linemanager)
    {
        Used = false;
        // Rerolls until the index differs from the one used at the previous activation, so two
        // activations in a row never show the same sprite.
        while(true)
        {
            int t = Random.Range(0, EggSprites.Length);
            if(t != lastSprite)
            {
                MyRenderer.sprite = EggSprites[t];
                lastSprite = t;
                break;                
            }
        }
        
        base.Activate(lineNumber, z, linemanager);        
    }

    public override void Interact()
    {   
        Used = true;
        // The index of the shown sprite is what gets recorded for the egg.
        CoreManager.Instance.AddEasterNumber(lastSprite);
        MyAnimator.SetTrigger("Intract");
        MyAduioClip.Play();
    }

    void OnTriggerEnter(Collider c)
    {
        // Used is set on the first touch, so further trigger contacts do nothing until the next
        // Activate.
        if(Used)
            return;

        if(c.tag == "Player")
        {
            Interact();
        }
    }
  
     void Update()
    {
        if(Mathf.Abs(MyTransform.position.z - CarControler.Instance.CarTransform.position.z) < 20f)
        {
            frameCount++;
            // frameCount only advances while the car is near, so LookAt runs on every tenth near
            // frame rather than on every frame.
            if(frameCount % 10 == 0)
            {
                EggTransform.LookAt(CoreManager.Instance.MyCameraSystem.CameraTransfrom);                
            }
        }
    }
}
