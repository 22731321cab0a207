using System;
using UnityEngine;

/// <summary>
/// The Store's decorations tab: one DecorationsPart row per DataBase.DecorationsType.
/// </summary>
public class StoreTabDecorations : MonoBehaviour
{
    public DecorationsPart Prefab;
    public RectTransform Content;

    void Start()
    {
        foreach (DataBase.DecorationsType t in Enum.GetValues(typeof(DataBase.DecorationsType)))
            // Named by type, so the console can press a given row's button (e.g. RadioRow/DecorationsPart).
            Instantiate(Prefab).Active(t, this, Content).name = t + "Row";
    }
}
