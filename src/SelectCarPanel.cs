/*
 * Shows the player's selected car and steps through PlayerInformation.PlayerCar with wraparound.
 * Each step writes LastCarSelected back, and the Store's My cars tab starts from that value.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Menu's car choice: _SelectedCarNumeber indexes PlayerInformation.PlayerCar.
/// </summary>
public class SelectCarPanel : MonoBehaviour
{
    public int _SelectedCarNumeber;
    public Text NameText;
    public Text ClassText;
    public Text DetailText;
    public EasterEggConsumableRepairButton[] RepairButtons;

    void Start()
    {
        // A repair changes the shown car's part values.
        foreach (EasterEggConsumableRepairButton b in RepairButtons)
            b.OnRepair += (c) => RefreshDetailCar();
    }

    public static string PartsText(DataBase.CarItem car)
    {
        // StoreTabMyCars uses this too, so both screens word the parts the same way.
        return "Tire : " + car.TireValue + "\nOil : " + car.OilValue + "\nPile : " + car.PileValue + "\nBreakePad : " + car.BreakePadValue + "\nHealth : " + car.Health;
    }

    public void RefreshDetailCar()
    {
        DataBase.CarItem car = PlayerInformation.Instance.PlayerCar[_SelectedCarNumeber];
        NameText.text = car.FarsiName;
        ClassText.text = car.Class.ToString();
        DetailText.text = PartsText(car);
    }

    public void Next()
    {
        Select(_SelectedCarNumeber + 1);
    }

    public void Previous()
    {
        Select(_SelectedCarNumeber - 1);
    }

    void Select(int n)
    {
        int count = PlayerInformation.Instance.PlayerCar.Count;
        // Adding count first keeps -1 in range: with 3 cars, Previous from 0 gives (-1 + 3) % 3 =
        // 2, and Next from 2 gives 5 % 3 = 0.
        _SelectedCarNumeber = (n + count) % count;
        PlayerInformation.Instance.LastCarSelected = _SelectedCarNumeber;
        RefreshDetailCar();
    }
}
