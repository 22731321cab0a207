using UnityEngine;

/// <summary>
/// The flat-tire change: one NewTire at a time is dragged onto MyLent.
/// </summary>
public class FlatTire : MonoBehaviour
{
    static FlatTire _refrence = null;
    public static FlatTire Instance { get { return _refrence; } }

    void Awake()
    {
        _refrence = this;
        // The tires' UiObjects read touches through this scene's camera.
        InputManager.InputCamerasArr = new Camera[] { MyCamera };
        InputManager.SetActiveUIGroups(UiGroups.General);
    }

    void OnDisable() { Destroy(_refrence); }

    public Camera MyCamera;
    public Transform MyLent;
    public bool Selected;
    public GameObject SelectedTire;
    public bool Changed;
    public GameObject ChangedObject;

    public void Select(GameObject g)
    {
        Selected = true;
        SelectedTire = g;
    }

    public void UnSelect()
    {
        Selected = false;
        SelectedTire = null;
    }

    public Vector2 WorldToScree(Transform t)
    {
        return MyCamera.WorldToScreenPoint(t.position);
    }

    public void NewTireOnLent()
    {
        Changed = true;
        ChangedObject.SetActive(true);
    }
}
