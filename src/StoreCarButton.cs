/*
 * A car button in the store: SetValue stores its index and owning tab, and a click passes that
 * index back to the tab.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreCarButton : MonoBehaviour
{
    public int Number;
    public StoreCarShop MyTab;
    public Button MyImage;

    public void SetValue(int number, StoreCarShop tab)
    {
        Number = number;
        MyTab = tab;
    }

    public void OnClickMe()
    {
        MyTab.OnClickCarsButton(Number);
    }
}
