/*
 * Shows one animated text notice for ShowTime seconds. Show calls made while a notice is showing
 * are dropped, not queued.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotficationGamePlay : MonoBehaviour {

	public GameObject MyGameObeject;
	public Animator MyAnimator;
	public Text MyText;

	public float ShowTime = 3;
	
	
	public void Show(string text)
	{
		
		
		if (MyAnimator.GetBool("Showed") == false)
		{
			MyText.text = text;
			MyAnimator.SetBool("Showed",true);
			Invoke("Hide",ShowTime);	
		}

	}

	public void Hide()
	{
		
		MyAnimator.SetBool("Showed",false);
	}
}
