/*
 * Holds a passenger's head sprite; has no behaviour of its own.
 */
using UnityEngine;

public class Passenger : MonoBehaviour
{
    public Sprite HeadSprite;
}
