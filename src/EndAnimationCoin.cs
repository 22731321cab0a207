/*
 * Passes an end-of-animation call on to the linked Coin's Deactive.
 */
using UnityEngine;

public class EndAnimationCoin : MonoBehaviour
{
    public Coin MyCoin;
    public void EndAnimation()
    {
        MyCoin.Deactive();
    }
}
