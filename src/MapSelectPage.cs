using UnityEngine;

/// <summary>
/// The Menu's map page: a map click opens its NotifPage; the NotifPage's enter starts the match.
/// </summary>
public class MapSelectPage : MonoBehaviour
{
    public NotifPage MyNotifPage;
    public int SelectedMap;

    DataBase.CarItem SelectedCar()
    {
        return PlayerInformation.Instance.PlayerCar[MenuScene.Instance.SelectCarPanelScript._SelectedCarNumeber];
    }

    public void OnMapClick(int n)
    {
        SelectedMap = n;
        MyNotifPage.Active(MainManager.Instance.MyMapManager.Maps[n], Vector2.zero, SelectedCar().Class);
    }

    public void OnSelectClick()
    {
        MainManager.Instance.CurrentMacth.Car = SelectedCar();
        MainManager.Instance.CurrentMacth.CurrentMap = MainManager.Instance.MyMapManager.Maps[SelectedMap];
        SceneLoader.Instance.Load(Scenes.Map);
    }

    /// <summary>
    /// The Menu's minigames button: the no-brake minigame, started as a match.
    /// </summary>
    public void OnMiniGameNoneBrakeClick()
    {
        MainManager.Instance.MiniGameNoneBrake = true;
        OnSelectClick();
    }
}
