using UnityEngine;

/// <summary>
/// The Menu's car choice: _SelectedCarNumeber indexes PlayerInformation.PlayerCar.
/// </summary>
public class SelectCarPanel : MonoBehaviour
{
    public int _SelectedCarNumeber;

    public void RefreshDetailCar() { }
}
