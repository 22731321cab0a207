using UnityEngine;

/// <summary>
/// The newspaper of second-hand cars: one AgahiButton per DataBase.SecondHandCars entry.
/// </summary>
public class Rozname : MonoBehaviour
{
    public AgahiButton AgahiPrefab;
    public RectTransform Content;

    public void OnAgahiClick(int id) { }
}
