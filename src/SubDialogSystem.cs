using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small message and question dialogs; callback gets true when the player agrees.
/// </summary>
public class SubDialogSystem : MonoBehaviour
{
    static SubDialogSystem _refrence = null;
    public static SubDialogSystem Instance { get { return _refrence; } }
    void Awake() { _refrence = this; }
    void OnDisable() { Destroy(_refrence); }

    public GameObject Panel;
    public Text TitleText;
    public Text MessageText;
    /// <summary>
    /// The message of each SubDialogTypes, in enum order (CustomMessage's is unused).
    /// </summary>
    public string[] Messages;
    public SubDialogTypes CurrentType;
    Action<bool> _callback;

    /// <summary>
    /// CustomMessage shows a as the title and b as the message (a alone is the message); a new
    /// dialog replaces a shown one.
    /// </summary>
    public void ShowSubDialog(SubDialogTypes type, string a = "", string b = "", Action<bool> callback = null)
    {
        CurrentType = type;
        _callback = callback;
        if (type != SubDialogTypes.CustomMessage)
        {
            TitleText.text = "";
            MessageText.text = Messages[(int)type];
        }
        else if (string.IsNullOrEmpty(b))
        {
            TitleText.text = "";
            MessageText.text = a;
        }
        else
        {
            TitleText.text = a;
            MessageText.text = b;
        }
        Panel.SetActive(true);
    }

    public void OnOkClick()
    {
        Action<bool> callback = _callback;
        _callback = null;
        Panel.SetActive(false);
        if (CurrentType == SubDialogTypes.Exit)
            Application.Quit();
        if (callback != null)
            callback(true);
    }

    public void OnCancelClick()
    {
        _callback = null;
        Panel.SetActive(false);
    }
}
