/*
 * Keeps the assigned object alive across scene loads once Start runs.
 */
using UnityEngine;

public class DontDestroyOnLoadScript : MonoBehaviour
{
    public GameObject MyGameObject;

    void Start()
    {
        DontDestroyOnLoad(MyGameObject);
    }
}
