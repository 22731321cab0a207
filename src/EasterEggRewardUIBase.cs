/*
 * Runs the egg reward screen. It creates one egg per entry in CoreManager.EasterEggNumber, and the
 * player opens each egg in turn to reveal a gift. Active creates and lays out the eggs. ShowEgg
 * reveals one egg at a time, using the State field as a lock. EndAnimation shows the confirm
 * button once the reveal animation ends. OnCorrectClick grants the gift, hides that egg and
 * releases the lock. When every egg has been confirmed, the screen closes and CoreManager moves on
 * through GoGameOverStaff.
 */
using UnityEngine;
using UnityEngine.UI;

public class EasterEggRewardUIBase : MonoBehaviour
{
    public enum State { none, EggShow}

    /// <summary>
    /// none means no egg is being revealed. EggShow blocks further clicks until the current gift is
    /// confirmed.
    /// </summary>
    public State EggShowCurrent;

    
    public GameObject MyGameObject;

    public RectTransform ParentOfEggs;

    public float DistanceAnyEgg = 10;
    public int NumberOfEggs;

    public EasterEggRewardUI Prefab;
    public EasterEggRewardUI CurrentEgg;

    public System.Collections.Generic.List<float> Poses;

    public System.Collections.Generic.List<EasterEggRewardUI> MyEggs;

    public GameObject CorrectButtonObj;
    public Transform CorrectButtonObjTransform;
    public Text CorrectTextButton;

    /// <summary>
    /// Number of eggs confirmed in this showing. Reaching NumberOfEggs closes the screen.
    /// </summary>
    int _corrected = 0;


    void OnEnable()
    {

    }

    public void Active()
    {
        EggShowCurrent = State.none;
        // Each showing lays out and counts only its own eggs.
        _corrected = 0;
        MyEggs.Clear();
        NumberOfEggs = CoreManager.Instance.EasterEggNumber.Count;
        // Poses holds x offsets and needs at least NumberOfEggs entries. With an odd count every
        // offset is shifted by Poses[0], so the first egg lands at x 0: offsets 10, 30 and -10
        // become 0, 20 and -20.
        if(NumberOfEggs % 2 == 0)
        {
            for(int t=0; t<NumberOfEggs; t++)
            {
                EasterEggRewardUI a = Instantiate(Prefab);
                a.Active(Poses[t], ParentOfEggs, this);
                MyEggs.Add(a);
            }

        }
        else 
        {
            for(int t=0; t<NumberOfEggs; t++)
            {
                EasterEggRewardUI a = Instantiate(Prefab);
                a.Active(Poses[t] - Poses[0], ParentOfEggs, this);
                MyEggs.Add(a);
            }
        }
        MyGameObject.SetActive(true);
    }

    public void ShowEgg(EasterEggRewardUI egg)
    {
        if(EggShowCurrent != State.none)
        {
            return;
        }
        // Only eggs created by this screen's Active are accepted.
        int c = -1;
        for(int t=0; t<MyEggs.Count; t++)
        {
            if(MyEggs[t] == egg)
            {
                c = t;
                break;
            }
        }

        if(c != -1)
        {
            CurrentEgg = egg;

            EggShowCurrent = State.EggShow;
            // Slot 7 sits above slots 5 and 6, which the animation event uses for the backdrop and
            // the item. The button is moved last so it stays on top.
            egg.MyRectTransform.SetSiblingIndex(7);
            CorrectButtonObjTransform.SetAsLastSibling();

            // CoreManager chooses the gift at click time, and the egg keeps it in MyGift for
            // EndAnimation and OnCorrectClick.
            egg.Show(CoreManager.Instance.GetEasterGift());
        }

    }

    public void EndAnimation()
    {
        Debug.Log("end2");
        CorrectButtonObj.SetActive(true);

        // The button caption depends only on whether there is anything to receive.
        if(CurrentEgg.MyGift.Type != CoreManager.GiftBase.Nothing)
        {
            CorrectTextButton.text = "ﺖﻓﺎﯾﺭﺩ";
            
        }
        else 
        {
            CorrectTextButton.text = "ﻩﺭﺍﺪﻧ ﻝﺎﻜﺷﺍ";
        }
    }
    public void OnCorrectClick()
    {
        switch(CurrentEgg.MyGift.Type)
        {
            case CoreManager.GiftBase.Coin:
                MainManager.Instance.Coin += CurrentEgg.MyGift.Value;
            break;
            case CoreManager.GiftBase.RepairConsmer:
                PlayerInformation.Instance.SetEasterEggConsumbaleNumber(CurrentEgg.MyGift.RepairConsumables, 1);
            break;
            case CoreManager.GiftBase.Decoration:
                // Unlocks the level after the current one and advances the counter. This is the
                // same step DecorationsPart.Purchase takes, without charging coins.
                DataBase.Decoration[] d = DataBase.Instance.GetDecorationClass(CurrentEgg.MyGift.DecorationGifted);
                switch(CurrentEgg.MyGift.DecorationGifted)
                {
                    case DataBase.DecorationsType.ChairCover:
                        d[DataBase.Instance.CurrentDChairCover + 1].Purchased = true;
                        DataBase.Instance.CurrentDChairCover++;
                        break;
                    case DataBase.DecorationsType.Radio:
                        d[DataBase.Instance.CurrentDRadio + 1].Purchased = true;
                        DataBase.Instance.CurrentDRadio++;
                        break;
                    case DataBase.DecorationsType.Bogir:
                       d[DataBase.Instance.CurrentDBogir + 1].Purchased = true;
                        DataBase.Instance.CurrentDBogir++;
                        break;
                    case DataBase.DecorationsType.Mirror:
                        d[DataBase.Instance.CurrentDMirror + 1].Purchased = true;
                        DataBase.Instance.CurrentDMirror++;
                        break;
                    case DataBase.DecorationsType.Farmon:
                        d[DataBase.Instance.CurrentDDFarmon + 1].Purchased = true;
                        DataBase.Instance.CurrentDDFarmon++;
                        break;
                }
                
            break;
            case CoreManager.GiftBase.Nothing:

            break;
        }
            // Every gift type is counted, Nothing included, so the screen only closes after every
            // egg has been confirmed.
            _corrected++;
            CurrentEgg.gameObject.SetActive(false);
            CorrectButtonObj.SetActive(false);
            EggShowCurrent = State.none;

            if(_corrected == NumberOfEggs)
            {
                Deactive();
                CoreManager.Instance.GoGameOverStaff();
            }
    }  

    public void Deactive()
    {
        MyGameObject.SetActive(false);
        
    }

}
