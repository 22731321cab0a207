/*
 * Shows one decoration type's upgrade row in the store, with the owned level, the next level and
 * its price, and a buy button. Active binds the row to a type and a tab, reads that type's level
 * array from DataBase and calls Refresh. Refresh reads the current level index from DataBase and
 * lays the row out either for an upgrade or for the last level. Purchase spends coins on the next
 * level, advances the matching DataBase counter and calls Refresh again, so the row shows the new
 * index.
 */
using UnityEngine;
using UnityEngine.UI;

public class DecorationsPart : MonoBehaviour
{
    public DataBase.DecorationsType MyType;
    /// <summary>
    /// Levels of MyType in order. Index CurrentNumber is the owned level and CurrentNumber + 1 is
    /// the one offered next.
    /// </summary>
    public DataBase.Decoration[] MyDecoration;
    public RectTransform MyRect;
    public RectTransform CurrentRect;
    
    public RectTransform FullPos;
    public RectTransform NotFullPos;
    
    public Text CurrentNameText;
    public Text NextName;
    public Text PriceText;
    public Text RatioText;
    public Image CurrentImage;
    public Image NextImage;
    
    public GameObject FullDeacitveObjects;

    public StoreTabDecorations MyTab;
    public GameObject Button;
    public bool Purchased;

    public int CurrentNumber;

    public DecorationsPart Active(DataBase.DecorationsType type, StoreTabDecorations tab, RectTransform parent)
    {
        MyType = type;
        MyDecoration = DataBase.Instance.GetDecorationClass(MyType);

        // Reparents the row under the tab's list and resets its position and scale, so it sits at
        // the parent's origin at normal size.
        MyRect.parent = parent;
        MyRect.anchoredPosition = new Vector2(0, 0);
        MyRect.localScale = new Vector3(1, 1, 1);
        MyTab = tab;
        Refresh();

        return this;
    }
    public bool AllUpdated()
    {
        // The type counts as maxed when the stored index equals the last array index. With five
        // levels that is index 4.
        if(DataBase.Instance.GetDecorationCurrentNumber(MyType) == (MyDecoration.Length-1))
        {
            return true;
        }
        return false;
    }

    public void Refresh()
    {
        CurrentNumber = DataBase.Instance.GetDecorationCurrentNumber(MyType);
        if(AllUpdated() == false)
        {
            CurrentNameText.text = MyDecoration[CurrentNumber].FarsiName;
            CurrentImage.sprite = MyDecoration[CurrentNumber].DefultSprite;

            NextName.text = MyDecoration[CurrentNumber + 1].FarsiName;
            NextImage.sprite = MyDecoration[CurrentNumber + 1].DefultSprite;

            PriceText.text = MathHelper.GetStringWithComma(MyDecoration[CurrentNumber + 1].Price);
            // The number grows by 5 per level: index 0 shows 5 and index 3 shows 20.
            RatioText.text = "ﺮﺘﺸﯿﺑ ﻪﯾﺍﺮﻛ ﺪﺻﺭﺩ " + ((CurrentNumber * 5) +5);

            FullDeacitveObjects.SetActive(true);
            Button.SetActive(true);

            CurrentRect.anchoredPosition = NotFullPos.anchoredPosition;
        }
        else
        {
            // Last level: only the owned item is filled, because there is no CurrentNumber + 1
            // entry to read.
            CurrentNameText.text = MyDecoration[CurrentNumber].FarsiName;
            CurrentImage.sprite = MyDecoration[CurrentNumber].DefultSprite;

            FullDeacitveObjects.SetActive(false);
            Button.SetActive(false);

            // Purchase indexes CurrentNumber + 1, which exists only while AllUpdated is false.
            // This branch hides the button for that reason.
            CurrentRect.anchoredPosition = FullPos.anchoredPosition;
        }
    }
    public void SetPurchased(bool p)
    {
        if(p == true)
        {
            Button.SetActive(false);
        }
        else
        {
            Button.SetActive(true);
        }
    }
    public void Purchase()
    {
        // The purchase goes through when the balance covers the price exactly or more. For
        // example, 1000 coins against a price of 1000 passes and leaves 0.
        if(MainManager.Instance.Coin - MyDecoration[CurrentNumber + 1].Price >= 0)
        {
            MainManager.Instance.Coin  -= MyDecoration[CurrentNumber + 1].Price;
           
            MyDecoration[CurrentNumber +1].Purchased = true;

            ShowThingsSystem.Instance.Active(MyDecoration[CurrentNumber+1].DefultSprite, MyDecoration[CurrentNumber+1].FarsiName);
            // Each type keeps its own level counter in DataBase, so each case bumps its own field.
            // Types not listed leave every counter unchanged.
            switch(MyType)
            {
                case DataBase.DecorationsType.ChairCover:
                    DataBase.Instance.CurrentDChairCover++;
                    break;
                case DataBase.DecorationsType.Radio:
                    DataBase.Instance.CurrentDRadio++;
                    break;
                case DataBase.DecorationsType.Bogir:
                    DataBase.Instance.CurrentDBogir++;
                    break;
                case DataBase.DecorationsType.Mirror:
                    DataBase.Instance.CurrentDMirror++;
                    break;
                case DataBase.DecorationsType.Farmon:
                    DataBase.Instance.CurrentDDFarmon++;
                    break;
            }
            // Refresh rereads the counter through GetDecorationCurrentNumber, so CurrentNumber
            // moves on to the new level.
            Refresh();
            QuestManager.Instance.BoughtSomethingFromStore();
        }
        else
        {
            SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.NotEnoughCoin);
        }
    }
}
