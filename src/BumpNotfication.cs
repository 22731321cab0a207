/*
 * Singleton that, on Show, activates its D object and plays its sound; nothing here hides D again.
 */
using UnityEngine;

public class BumpNotfication : MonoBehaviour 
{
    static BumpNotfication _refrence = null;

    public static BumpNotfication Instance
    {
        get { return _refrence; }
    }
    private void Awake()
    {
        _refrence = this;
    }
    private void OnDisable()
    {
        Destroy(_refrence);
    }

    public AudioSource MyAudioSource;
    public GameObject D;
    public void Show()
    {
        D.SetActive(true); 
        MyAudioSource.Play();
    }
}
