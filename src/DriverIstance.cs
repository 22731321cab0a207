/*
 * Exposes one public Transform field and has no behaviour of its own.
 */
using UnityEngine;

public class DriverIstance : MonoBehaviour
{
    public Transform MyTransform;
}
