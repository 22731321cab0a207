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
    // The tabs' scripts, one per tab; the first is the My Cars tab (StoreTabMyCars).
    public Component[] Tabs;

    void Start()
    {
        ChangeTab(0);
        SceneLoader.Instance.IAmLoaded(Scenes.Store);
    }

    public void ChangeTab(int index)
    {
        for (int i = 0; i < Tabs.Length; i++)
            Tabs[i].gameObject.SetActive(i == index);
        CurrentStoreTabClass = Tabs[index];
    }

    public void GoMenu()
    {
        SceneLoader.Instance.Load(Scenes.Menu);
    }
}
