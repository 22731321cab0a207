using UnityEngine;

/// <summary>
/// The Store scene: its tabs (CurrentStoreTabClass is the open one).
/// </summary>
public class StoreScene : MonoBehaviour
{
    static StoreScene _refrence = null;
    public static StoreScene Instance { get { return _refrence; } }
    void Awake() { _refrence = this; }
    void OnDisable() { Destroy(_refrence); }

    public Component CurrentStoreTabClass;

    void Start()
    {
        SceneLoader.Instance.IAmLoaded(Scenes.Store);
    }
}
