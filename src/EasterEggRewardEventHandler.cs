/*
 * Animation event targets: Event reorders the backdrop and then the item so the item draws on top,
 * and OnEnd notifies the gift page.
 */
using UnityEngine;

public class EasterEggRewardEventHandler : MonoBehaviour
{
    public EasterEggRewardUI ui;
    public Transform Item;
    public Transform BlackBACK;

    public void Event()
    {
        BlackBACK.SetSiblingIndex(5);
        Item.SetSiblingIndex(6);
    }
    
    public void OnEnd()
    {
        CoreManager.Instance.MySystemHUD.MyEasterEggGiftPage.EndAnimation();
        Debug.Log("end");
    }
}
