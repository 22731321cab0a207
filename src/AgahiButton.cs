/*
 * One entry in a list of second-hand car listings. Init fills its texts from the car at the given
 * index in DataBase.SecondHandCars and a randomly chosen title template. It also tilts and
 * possibly mirrors the backing graphic, and sets the lock and visited markers from the car's sold
 * and visited flags. A click marks the car visited and passes the index back to the owning
 * Rozname.
 */
using UnityEngine;
using UnityEngine.UI;

public class AgahiButton : MonoBehaviour 
{

    public Rozname MyParent;
    public RectTransform MyRect;
    public int Id;
    public Text TitleText;
    public Text DescriptionText;
    public Text PriceText;
    public Button MyButton;
    public GameObject MyLock;
    public GameObject MyDayere;
    public RectTransform ZirDayere;

    public void Init(int id, Rozname parent)
    {
        // Only the z component is random, between -0.3 and 0.2, with w fixed at 1, giving a small
        // random tilt about the z axis.
        ZirDayere.localRotation = new Quaternion(0, 0,Random.Range(-0.3f,0.2f), 1);
        // About half of the entries are mirrored.
        if (Random.value > 0.5f)
        {
            ZirDayere.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            ZirDayere.localScale = new Vector3(-1, 1, 1);
        }
        MyParent = parent;
        Id = id;
        int rd = Random.Range(0, NecessaryInfo.Instance.AgahiDetailsClass.Length);
        // The template is run through RTL conversion first, then any * in it is replaced by the
        // car's FarsiName.
        TitleText.text= RTLService.RTL.GetText(NecessaryInfo.Instance.AgahiDetailsClass[rd].Title, RTLService.RTL.NumberFormat.None).Replace("*", DataBase.Instance.SecondHandCars[Id].FarsiName);
        DescriptionText.text = MainManager.Instance.MyNewsPaperFeed.GetDescription();
        PriceText.text="ﻪﻜﺳ"+MathHelper.GetStringWithComma(DataBase.Instance.SecondHandCars[Id].Price)+"ﺖﻤﯿﻗ";
        // A sold car gets a disabled button and a visible lock; an unsold one gets the reverse.
        if (!DataBase.Instance.SecondHandCars[id].SecondHandCarSold)
        {
            MyButton.interactable=true;
            MyLock.SetActive(false);
        }
        else
        {
            MyButton.interactable=false;
            MyLock.SetActive(true);
        }
        if (!DataBase.Instance.SecondHandCars[id].SecondHandCarVisit)
        {
            MyDayere.SetActive(false);
        }else
        {
            MyDayere.SetActive(true);
        }
    }
    public void OnClick()
    {
        MyDayere.SetActive(true);
        DataBase.Instance.SecondHandCars[Id].SecondHandCarVisit = true;
        MyParent.OnAgahiClick(Id);
    }
}
