/*
 * Shows an item just got: Active sets the picture and name before showing Page, and Close hides
 * it. Instance is the one that woke last.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a thing just got (its picture and name).
/// </summary>
public class ShowThingsSystem : MonoBehaviour
{
    static ShowThingsSystem _refrence = null;
    public static ShowThingsSystem Instance { get { return _refrence; } }
    void Awake() { _refrence = this; }
    void OnDisable() { Destroy(_refrence); }

    public GameObject Page;
    public Image ItemImage;
    public Text ItemText;

    public void Active(Sprite s, string name)
    {
        ItemImage.sprite = s;
        ItemText.text = name;
        Page.SetActive(true);
    }

    public void Close()
    {
        Page.SetActive(false);
    }
}
