/*
 * A repair button backed by easter-egg consumables. It stays visible only while the player holds
 * at least one consumable of MyType. A click fully restores the matching part on the car currently
 * in focus. GetCurrentCarNumber finds that car for each scene. OnRepairClick sets the part value
 * to 100, spends one consumable, runs Check again and shows a message, then raises OnRepair.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class EasterEggConsumableRepairButton : MonoBehaviour
{
    public Consumables MyType;
    public GameObject MyGameObject;
    public RectTransform MyRectTransform;
    public Image MyEggImage;

    public Sprite[] Sprites;
   
    public event Action<Consumables> OnRepair;


    void OnEnable()
    {
        Check();
    }
    public void Check()
    {
        // Runs on enable and after each use, so the object hides itself once the count reaches
        // zero. The enum's integer value picks the sprite, so Sprites must follow the enum order.
        if(PlayerInformation.Instance.GetEasterEggConsumbaleNumber(MyType) > 0)
        {
            MyEggImage.sprite = Sprites[(int)MyType];
        }
        else
        {
            MyGameObject.SetActive(false);
        }
    }
    public int GetCurrentCarNumber()
    {
        // Returns an index into PlayerInformation.PlayerCar, or -1 when there is no car to pick:
        // in Loader, or in Map when no name matches.
        switch(SceneLoader.Instance.CurrentScene)
        {
            case Scenes.Loader:

                break;

            case Scenes.Menu:
                return MenuScene.Instance.SelectCarPanelScript._SelectedCarNumeber;

            case Scenes.Map:
                // In Map the match's car is compared by name against the player's list, and the
                // first match wins.
                for(int t=0; t<PlayerInformation.Instance.PlayerCar.Count; t++)
                {
                    if(PlayerInformation.Instance.PlayerCar[t].Name == MainManager.Instance.CurrentMacth.Car.Name)
                    {
                        return t;
                    }
                }
                break;

            case Scenes.Store:
                // In Store this reads the current tab's StoreTabMyCars component, so that tab must
                // be the one open.
                return StoreScene.Instance.CurrentStoreTabClass.GetComponent<StoreTabMyCars>().CurrentShowedCarNumber;
                
        }
        return -1;
    }

    public void OnRepairClick()
    {
        // partName stays empty when no car index was found, and the message then ends without a
        // part name.
        string partName = string.Empty;
        switch(MyType)
        {
            case Consumables.Pile:
			if(GetCurrentCarNumber() != -1)
			{
                partName = "ﻊﻤﺷ";
                PlayerInformation.Instance.PlayerCar[GetCurrentCarNumber()].PileValue = 100;
            }
            break;

			case Consumables.Tire:
			if(GetCurrentCarNumber() != -1)
			{
                partName = "ﻚﯿﺘﺳﻻ";
                PlayerInformation.Instance.PlayerCar[GetCurrentCarNumber()].TireValue = 100;
            }
            break;

            case Consumables.Oil:
			if(GetCurrentCarNumber() != -1)
			{
                partName = "ﻦﻏﻭﺭ";
                PlayerInformation.Instance.PlayerCar[GetCurrentCarNumber()].OilValue = 100;
            }
            break;
			
            case Consumables.BreakePad:
			if(GetCurrentCarNumber() != -1)
			{
                partName = "ﺖﻨﻟ";
                PlayerInformation.Instance.PlayerCar[GetCurrentCarNumber()].BreakePadValue = 100;
            }
            break;
        }
        PlayerInformation.Instance.UseEasterEggConsumbaleNumber(MyType, 1);
        Check();
        SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.CustomMessage,".ﺪﺷ ﺮﯿﻤﻌﺗ ﻩﺰﯾﺎﺟ ﺎﺑ ﺎﻤﺷ ﻦﯿﺷﺎﻣ " + partName );
        
        // Listeners are notified after the repair and the message, so they see the updated part
        // value.
        if(OnRepair != null)
        {
            OnRepair(MyType);
        }
    }
}
