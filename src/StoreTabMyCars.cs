/*
 * Shows one of the player's cars with its parts in the Store, starting from the car last chosen in
 * the Menu. It steps through PlayerCar with wraparound and does not write LastCarSelected back.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Store's tab of the player's cars: CurrentShowedCarNumber indexes PlayerInformation.PlayerCar.
/// </summary>
public class StoreTabMyCars : MonoBehaviour
{
    public int CurrentShowedCarNumber;
    public Text DetailText;
    public EasterEggConsumableRepairButton[] RepairButtons;

    void Awake()
    {
        CurrentShowedCarNumber = PlayerInformation.Instance.LastCarSelected;
    }

    /// <summary>
    /// Unity runs OnEnable before Start, so the first refresh uses the index Awake set; every later
    /// showing of the tab refreshes again.
    /// </summary>
    void OnEnable()
    {
        Refresh();
    }

    void Start()
    {
        foreach (EasterEggConsumableRepairButton b in RepairButtons)
            b.OnRepair += (c) => Refresh();
    }

    void Refresh()
    {
        DataBase.CarItem car = PlayerInformation.Instance.PlayerCar[CurrentShowedCarNumber];
        DetailText.text = car.FarsiName + "\n" + SelectCarPanel.PartsText(car);
    }

    public void Next()
    {
        Show(CurrentShowedCarNumber + 1);
    }

    public void Previous()
    {
        Show(CurrentShowedCarNumber - 1);
    }

    void Show(int n)
    {
        int count = PlayerInformation.Instance.PlayerCar.Count;
        // With 4 cars, Previous from 0 gives (-1 + 4) % 4 = 3.
        CurrentShowedCarNumber = (n + count) % count;
        Refresh();
    }
}
