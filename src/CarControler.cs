using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's car (the prefab CoreManager makes): drives forward along z in the lanes of
/// MyLineController.
/// </summary>
public class CarControler : MonoBehaviour
{
    /// <summary>
    /// Wear of the match car's parts.
    /// </summary>
    [Serializable]
    public class Consumer
    {
        public void UseTire(int n)
        {
            DataBase.CarItem c = MainManager.Instance.CurrentMacth.Car;
            c.TireValue = Mathf.Max(0, c.TireValue - n);
        }
    }

    static CarControler _refrence = null;
    public static CarControler Instance { get { return _refrence; } }
    void Awake() { _refrence = this; }
    void OnDisable() { Destroy(_refrence); }

    public Transform CarTransform;
    public Transform BodyTransform;
    public Animator BodyAnimator;
    public CarAudioSource MyAudio;
    public ArrowSystem MyArrowSystem;
    public Consumer MyConsumer;
    public LineManager MyLineController;
    public CameraSystem MyCameraSystem;
    public List<Passenger> WantExitPassengers;
    public CarState CurrentCarState = CarState.Waitning;
    [Header("Driving")]
    public float MaxSpeed = 20;
    public float Acceleration = 5;
    public float BrakeDeceleration = 15;
    public float CoastDeceleration = 2;
    public float SpeedLimit = 15;
    public float Speed;
    public float MyZ;
    public int PassengerAvailbeNumber = 3;
    public bool _questAccBool;

    public event Action<float> PlayerChangePosZEvent;
    public event Action<Passenger> OnWantToDisembarkEvent;
    public event Action<Abuse> OnAbuseProbabiltityEvent;

    public void SetCarDetails(GameObject prefab) { }
    public void AccelerationOn() { }
    public void AccelerationOff() { }
    public void BrakeOn() { }
    public void BrakeOff() { }
    public void HandBrakeOn() { }
    public void HandBrakeOff() { }
    public void OnHornClick_Down() { }
    public void OnHornClick_Up() { }
    /// <summary>
    /// 1 moves one lane right, 2 one lane left.
    /// </summary>
    public void OnChangeLineClick(int direction) { }
    public void GetOutDriver() { }
    public void GetInDriver() { }
    public void RefreshCar() { }
    public void PoliceDetectMe() { }
    public void PlayJumpAndMooiiDrvierOrPassengers(bool b) { }
}
