// Stand-in for Cartoon FX's CFX_AutoDestructShuriken: hides its effect object Duration seconds after it is shown.
using System.Collections;
using UnityEngine;
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public Transform MyTransform;
    public float Duration = 1;
    void OnEnable()
    {
        StartCoroutine(Hide());
    }
    IEnumerator Hide()
    {
        yield return new WaitForSeconds(Duration);
        gameObject.SetActive(false);
    }
}
