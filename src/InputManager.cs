using UnityEngine;

/// <summary>
/// The cameras UiObjects read touches through, and the active group of UiObjects.
/// </summary>
public static class InputManager
{
    public static Camera[] InputCamerasArr;
    public static UiGroups ActiveUIGroup;

    public static void SetActiveUIGroups(UiGroups g)
    {
        ActiveUIGroup = g;
    }
}
