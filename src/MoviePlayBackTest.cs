/*
 * Cycles RawImage r through the textures in m every 0.1 seconds, and Change reschedules itself
 * with Invoke each time.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoviePlayBackTest : MonoBehaviour {
	public Texture[] m;
	public RawImage r;
	int n;
	// Use this for initialization
	void Start () {
		Invoke("Change",.1f);
	}

	public void Change(){
		if(n < m.Length - 1){
			n++;
		}else{
			n = 0;
		}
		r.texture = m[n];
		Invoke("Change",.1f);
	}
}
