/*
 * One clickable egg on the reward screen. Active places it under the eggs' parent and links it to
 * its EasterEggRewardUIBase. A click passes to that base's ShowEgg, and the base then calls Show
 * with the gift to reveal. Show fills the image and caption for the gift type. On the first call
 * only, it also starts a tween in Update that moves the egg to the parent's centre and triples its
 * size over half a second. The tween then enables the Animator to play the reveal.
 */
using UnityEngine;
using UnityEngine.UI;

public class EasterEggRewardUI : MonoBehaviour
{

    public Image ItemImage;
    public Text ItemText;

    public CoreManager.EasterGift MyGift;
    public EasterEggRewardUIBase baseA;

    public Button MyButton;
    public Animator MyAnimator;
    public RectTransform MyRectTransform;

    /// <summary>
    /// Elapsed tween time in seconds. It is not reset anywhere here, so an instance tweens once.
    /// </summary>
    float t = 0;
    const float DURATION = 0.5f;
    bool _lerp = false;

    /// <summary>
    /// Start position of the tween, captured when Show begins it.
    /// </summary>
    Vector2 pos;
    #region Base Sprites and Texts
    public Sprite CoinSprite;
    public string CoinText;

    public Sprite[] RepairConsumerSprite;
    public string[] TextRepairConsumer;


    public Sprite NothingSprite;
    public string NothingText;

    #endregion
    public void  Active(float x, RectTransform parent, EasterEggRewardUIBase b)
    {
        baseA = b;
        // Appends the x offset to the object name, which tells instances apart in the log line
        // below and in the hierarchy.
        name += ("-" + x);
        MyRectTransform.parent = parent;
        Debug.Log(name + " " + parent);
        // Only x comes from the caller. y is forced to 0, so every egg sits on one row.
        Vector2 r = MyRectTransform.anchoredPosition;
        r.x = x;
        r.y = 0;
        MyRectTransform.anchoredPosition = r;
        MyRectTransform.localScale = new Vector3(1, 1, 1);
    }

    public void OnClick()
    {
        baseA.ShowEgg(this);
    }

    public void Show(CoreManager.EasterGift eg)
    {
        MyGift = eg;

        switch(eg.Type)  
        {
            case CoreManager.GiftBase.Coin:
            ItemImage.sprite = CoinSprite;
            ItemText.text = CoinText + " " +  eg.Value;
            break;
            case CoreManager.GiftBase.RepairConsmer:
            // The consumable's integer value indexes both arrays, so their order must match the
            // enum.
            ItemImage.sprite = RepairConsumerSprite[(int)eg.RepairConsumables];
            ItemText.text = TextRepairConsumer[(int)eg.RepairConsumables];
            break;
            case CoreManager.GiftBase.Decoration:
            switch(eg.DecorationGifted)
            {
                case DataBase.DecorationsType.ChairCover:
                // Previews the level after the current one plus those already gifted by eggs. For
                // example, current 2 with 1 gifted shows index 4.
                ItemImage.sprite = DataBase.Instance.DChairCover[DataBase.Instance.CurrentDChairCover + DataBase.Instance.NumberOfEasterEggGiftDChairCover + 1].DefultSprite;
                ItemText.text = DataBase.Instance.DChairCover[DataBase.Instance.CurrentDChairCover + DataBase.Instance.NumberOfEasterEggGiftDChairCover + 1].FarsiName;
                break;
                case DataBase.DecorationsType.Radio:
                ItemImage.sprite = DataBase.Instance.DRadio[DataBase.Instance.CurrentDRadio + DataBase.Instance.NumberOfEasterEggGiftDRadio + 1].DefultSprite;
                ItemText.text = DataBase.Instance.DRadio[DataBase.Instance.CurrentDRadio + DataBase.Instance.NumberOfEasterEggGiftDRadio + 1].FarsiName;
                break;
                case DataBase.DecorationsType.Bogir:
                ItemImage.sprite = DataBase.Instance.DBogir[DataBase.Instance.CurrentDBogir + DataBase.Instance.NumberOfEasterEggGiftDBogir + 1].DefultSprite;
                ItemText.text = DataBase.Instance.DBogir[DataBase.Instance.CurrentDBogir + DataBase.Instance.NumberOfEasterEggGiftDBogir + 1].FarsiName;
                break;  
                case DataBase.DecorationsType.Mirror:
                ItemImage.sprite = DataBase.Instance.DMirror[DataBase.Instance.CurrentDMirror + DataBase.Instance.NumberOfEasterEggGiftDMirror + 1].DefultSprite;
                ItemText.text = DataBase.Instance.DMirror[DataBase.Instance.CurrentDMirror + DataBase.Instance.NumberOfEasterEggGiftDMirror + 1].FarsiName;
                break;
                case DataBase.DecorationsType.Farmon:
                ItemImage.sprite = DataBase.Instance.DFarmon[DataBase.Instance.CurrentDDFarmon +DataBase.Instance.NumberOfEasterEggGiftDFarmon + 1].DefultSprite;
                ItemText.text = DataBase.Instance.DFarmon[DataBase.Instance.CurrentDDFarmon + DataBase.Instance.NumberOfEasterEggGiftDFarmon + 1].FarsiName;
                break;
            }
            break;
            case CoreManager.GiftBase.Nothing:
            ItemImage.sprite = NothingSprite;
            ItemText.text = NothingText;
            break;
        }

        // Starting the tween only once keeps a second Show from restarting it from mid-flight. The
        // button is disabled so the egg can't be clicked again.
        if(_lerp == false)
        {
            MyButton.enabled = false;
            _lerp = true;
            pos = MyRectTransform.anchoredPosition;
        }
    }
    void Update()
    {
        if(_lerp)
        {
            t += Time.deltaTime;
            
            // q goes from 0 to 1 over DURATION. At t = 0.25 s it is 0.5 before easing.
            float q = t/ DURATION;
            q = MathHelper.GetEaseFlow(q, GalvelioEaseMode.CubicInOut);
            MyRectTransform.anchoredPosition = Vector2.Lerp(pos, Vector2.zero, q);

            MyRectTransform.localScale = Vector3.Lerp(new Vector3(1,1,1), new Vector3(3,3,3), q);

            // Vector3.Lerp clamps its factor at 1, so once the eased value reaches 1 the scale is
            // exactly 3 and this exact comparison ends the tween.
            if(MyRectTransform.localScale.x == 3)
            {
                _lerp = false;
                MyAnimator.enabled = true;
            }
        }
    }
}
