using UnityEngine;

/// <summary>
/// The Store's car shop: one StoreCarButton per DataBase.Car entry available in the store.
/// </summary>
public class StoreCarShop : MonoBehaviour
{
    public StoreCarButton Prefab;
    public RectTransform Content;

    public void OnClickCarsButton(int n) { }
}
