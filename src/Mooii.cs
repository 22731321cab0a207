/*
 * Plays the sound and turns on MyEffectRight when right is false, otherwise MyEffectLeft.
 */
using UnityEngine;

public class Mooii : MonoBehaviour {
	public GameObject MyEffectRight;
	public GameObject MyEffectLeft;
	public AudioSource MyAudioSource;
	public void Show(bool right){
		MyAudioSource.Play();
		if(!right){
			MyEffectRight.SetActive(true);
		}else{
			MyEffectLeft.SetActive(true);
		}
	}
}
