/*
 * Builds the list once in Start, one button per newspaper car index, and opens a buy panel with
 * the chosen car's name and price. Buying takes the coins, marks the car sold, hands it to
 * PlayerInformation and refreshes every button; with too few coins a sub-dialog says so and the
 * panel stays open.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The newspaper of second-hand cars: one AgahiButton per DataBase.SecondHandCars entry.
/// </summary>
public class Rozname : MonoBehaviour
{
    public AgahiButton AgahiPrefab;
    public RectTransform Content;
    public GameObject BuyPanel;
    public Text BuyNameText;
    public Text BuyPriceText;
    public int SelectedCar;

    List<AgahiButton> _agahis = new List<AgahiButton>();

    void Start()
    {
        for (int i = 0; i < DataBase.Instance.SecondHandCars.Length; i++)
        {
            AgahiButton a = Instantiate(AgahiPrefab, Content);
            a.Init(i, this);
            a.name = DataBase.Instance.SecondHandCars[i].Name + "Ad";
            _agahis.Add(a);
        }
    }

    public void OnAgahiClick(int id)
    {
        // Buy acts on the most recently clicked index.
        SelectedCar = id;
        BuyNameText.text = DataBase.Instance.SecondHandCars[id].FarsiName;
        BuyPriceText.text = MathHelper.GetStringWithComma(DataBase.Instance.SecondHandCars[id].Price);
        BuyPanel.SetActive(true);
    }

    public void Buy()
    {
        DataBase.CarItem car = DataBase.Instance.SecondHandCars[SelectedCar];
        // An exact balance is enough: 500 coins buys a car priced 500.
        if (MainManager.Instance.Coin - car.Price >= 0)
        {
            MainManager.Instance.Coin -= car.Price;
            car.SecondHandCarSold = true;
            PlayerInformation.Instance.AddCar(car);
            // Init again so the sold entry shows locked.
            foreach (AgahiButton a in _agahis)
                a.Init(a.Id, this);
            Close();
        }
        else
        {
            SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.NotEnoughCoin);
        }
    }

    public void Close()
    {
        BuyPanel.SetActive(false);
    }
}
