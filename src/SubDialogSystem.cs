using System;
using UnityEngine;

/// <summary>
/// Small message and question dialogs; callback gets true when the player agrees.
/// </summary>
public class SubDialogSystem : MonoBehaviour
{
    static SubDialogSystem _refrence = null;
    public static SubDialogSystem Instance { get { return _refrence; } }
    void Awake() { _refrence = this; }
    void OnDisable() { Destroy(_refrence); }

    public void ShowSubDialog(SubDialogTypes type, string a = "", string b = "", Action<bool> callback = null) { }
}
