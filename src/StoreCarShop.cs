/*
 * Fills the car shop list once in Start and shows the name and price of the car whose button is
 * pressed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Store's car shop: one StoreCarButton per DataBase.Car entry available in the store.
/// </summary>
public class StoreCarShop : MonoBehaviour
{
    public StoreCarButton Prefab;
    public RectTransform Content;
    public int ShowedCar;
    public Text NameText;
    public Text PriceText;

    void Start()
    {
        for (int i = 0; i < DataBase.Instance.Car.Length; i++)
        {
            if (DataBase.Instance.Car[i].AvailableInStore)
            {
                // Each button gets its index into the full DataBase.Car array, not its place in
                // the list, so OnClickCarsButton can index Car with it directly.
                StoreCarButton b = Instantiate(Prefab, Content);
                b.SetValue(i, this);
                b.name = DataBase.Instance.Car[i].Name + "Button";
            }
        }
    }

    public void OnClickCarsButton(int n)
    {
        ShowedCar = n;
        NameText.text = DataBase.Instance.Car[n].FarsiName;
        PriceText.text = MathHelper.GetStringWithComma(DataBase.Instance.Car[n].Price);
    }
}
