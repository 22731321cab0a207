/*
 * Moves the player's car each frame forward along z and eases its x toward the current lane's X,
 * driven by the state held in CurrentCarState. Pedal and button methods set the held-input flags
 * and call Drive, which picks Braking, SpeedUp or Idle only while the car is drivable; Update then
 * turns that state into speed. For each forward step Update reports z to PlayerChangePosZEvent
 * subscribers, totals the distance statistic and checks near misses, while CheckAbuse raises
 * Overspeed and Stop through OnAbuseProbabiltityEvent. Trigger contacts start a jump or, for a
 * Stopple obstacle, a crash that CoreManager handles.
 */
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
        /// <summary>
        /// Lowers the match car's saved TireValue by n, clamped at zero: a value of 3 worn by 5
        /// becomes 0, not -2.
        /// </summary>
        public void UseTire(int n)
        {
            DataBase.CarItem c = MainManager.Instance.CurrentMacth.Car;
            c.TireValue = Mathf.Max(0, c.TireValue - n);
        }
    }

    /// <summary>
    /// Set in Awake, so Instance returns the CarControler that woke last and is null before any
    /// has.
    /// </summary>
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
    public float HandBrakeDeceleration = 30;
    public float CoastDeceleration = 2;
    public float LaneChangeSpeed = 10;
    // Seconds from the first gas to the engine running.
    public float StartTime = 1;
    // Limit on the shown speed (Speed * 4); going over it raises Overspeed.
    public float SpeedLimit = 60;
    // Seconds standing still before Stop is raised.
    public float StopTime = 1;
    // Seconds in the air after the barricade's jump road.
    public float JumpTime = 1;
    /// <summary>
    /// Only ever moved toward MaxSpeed or 0 by MoveTowards, or set to 0; each frame's forward step
    /// is Speed * dt.
    /// </summary>
    public float Speed;
    /// <summary>
    /// Running total of every frame's forward step d, added only while the car moves forward.
    /// </summary>
    public float MyZ;
    /// <summary>
    /// Seats: 5 once the PlusPassenger upgrade is bought, otherwise 4.
    /// </summary>
    public int PassengerAvailbeNumber { get { return DataBase.Instance.PlusPassenger.Purchased ? 5 : 4; } }
    // The gas pedal is held.
    public bool _questAccBool;

    public event Action<float> PlayerChangePosZEvent;
    public event Action<Passenger> OnWantToDisembarkEvent;
    public event Action<Abuse> OnAbuseProbabiltityEvent;

    /// <summary>
    /// _moved turns true on the first forward step and nothing here sets it back; _stopRaised keeps
    /// Stop from being raised twice during one standstill.
    /// </summary>
    bool _brake, _handBrake, _moved, _stopRaised;
    /// <summary>
    /// _metres holds distance not yet written to the statistics.
    /// </summary>
    float _stopTimer, _metres;
    CarAudioState _audio;
    /// <summary>
    /// Traffic cars already counted as a near miss; an entry stays until its car goes inactive or
    /// leaves the range.
    /// </summary>
    readonly List<ObstacleCar> _mooiied = new List<ObstacleCar>();

    /// <summary>
    /// Places an instance of the prefab under BodyTransform when one is given, then picks the
    /// engine sound by the match car's type: TaxiSamand gives Samand, TaxiPride gives Pride, every
    /// other type Peugeot.
    /// </summary>
    public void SetCarDetails(GameObject prefab)
    {
        if (prefab != null)
        {
            Instantiate(prefab, BodyTransform);
        }
        CarType t = MainManager.Instance.CurrentMacth.Car.MyType;
        MyAudio = NecessaryInfo.Instance.GetCarAudioSource(t == CarType.TaxiSamand ? CarAudioType.Samand : t == CarType.TaxiPride ? CarAudioType.Pride : CarAudioType.Peugeot).MySource;
    }

    /// <summary>
    /// Only these three states accept pedal input; in Waitning, Starting, Jump, Crashed, DriverOut
    /// and the rest, Drive leaves the state alone.
    /// </summary>
    bool Drivable
    {
        get { return CurrentCarState == CarState.Idle || CurrentCarState == CarState.SpeedUp || CurrentCarState == CarState.Braking; }
    }

    // Idle (coasting), SpeedUp or Braking from the pedals held.
    void Drive()
    {
        if (Drivable)
        {
            // Braking wins over gas: holding both pedals gives Braking.
            CurrentCarState = _brake || _handBrake ? CarState.Braking : _questAccBool ? CarState.SpeedUp : CarState.Idle;
        }
    }

    /// <summary>
    /// The first gas press from Waitning only starts the engine, with EngineStarted due after
    /// StartTime seconds; presses during Starting just set the flag, since Starting is not
    /// drivable.
    /// </summary>
    public void AccelerationOn()
    {
        _questAccBool = true;
        if (CurrentCarState == CarState.Waitning)
        {
            CurrentCarState = CarState.Starting;
            Invoke("EngineStarted", StartTime);
        }
        Drive();
    }

    void EngineStarted()
    {
        // If the state changed while the engine was starting, the late call does nothing;
        // otherwise the pedals held right now decide the state.
        if (CurrentCarState == CarState.Starting)
        {
            CurrentCarState = CarState.Idle;
            Drive();
        }
    }

    public void AccelerationOff() { _questAccBool = false; Drive(); }
    public void BrakeOn() { _brake = true; Drive(); }
    public void BrakeOff() { _brake = false; Drive(); }

    /// <summary>
    /// The flag is always recorded, but the tire trail appears only while the car is drivable.
    /// </summary>
    public void HandBrakeOn()
    {
        _handBrake = true;
        if (Drivable)
        {
            Drive();
            CoreManager.Instance.MakeTireTrail();
        }
    }

    public void HandBrakeOff() { _handBrake = false; Drive(); }

    /// <summary>
    /// Every press raises a Horn abuse and hurries the traffic; releasing the horn does nothing.
    /// </summary>
    public void OnHornClick_Down()
    {
        RaiseAbuse(Abuse.Horn);
        CoreManager.Instance.OnHornHurryUpCars();
    }

    public void OnHornClick_Up() { }

    /// <summary>
    /// 1 moves one lane right, 2 one lane left.
    /// </summary>
    public void OnChangeLineClick(int direction)
    {
        // No lane change after a crash or while the driver is out.
        if (CurrentCarState == CarState.Crashed || CurrentCarState == CarState.DriverOut)
        {
            return;
        }
        // Only CurrentLine changes here, kept within 0 and MyLine.Length - 1; Update slides x
        // toward the new lane. With three lanes, direction 1 at lane 2 does nothing, and any
        // direction other than 1 or 2 is ignored.
        if (direction == 1 && MyLineController.CurrentLine + 1 < MyLineController.MyLine.Length)
        {
            MyLineController.CurrentLine++;
        }
        else if (direction == 2 && MyLineController.CurrentLine > 0)
        {
            MyLineController.CurrentLine--;
        }
    }

    public void GetOutDriver()
    {
        // Clearing the pedal flags means that getting back in does not resume a gas pedal that was
        // held before.
        _questAccBool = _brake = _handBrake = false;
        CurrentCarState = CarState.DriverOut;
        Speed = 0;
        CoreManager.Instance.ActiveDriverCamera();
    }

    public void GetInDriver()
    {
        // Only from DriverOut; GetInDriver does nothing in any other state, and the car comes back
        // Idle.
        if (CurrentCarState == CarState.DriverOut)
        {
            CurrentCarState = CarState.Idle;
            CoreManager.Instance.DeactiveDriverCamera();
        }
    }

    // After a crash (TryAgain): standing, engine on, drivable.
    public void RefreshCar()
    {
        // Clears pedals and the stop timer so the next Stop abuse is counted from scratch after
        // the car moves again.
        _questAccBool = _brake = _handBrake = false;
        Speed = 0;
        _stopTimer = 0;
        CurrentCarState = CarState.Idle;
    }

    public void PoliceDetectMe()
    {
        // Changes only the police state and visuals; the car itself keeps running.
        EnvironmentAdmin.Instance.PoliceActivated = true;
        EnvironmentAdmin.Instance.PoliceActiveObjectClass.CurrentPoliceCar = PoliceCarState.Detecting;
        CoreManager.Instance.ActiveVisualPolice();
    }

    public void PlayJumpAndMooiiDrvierOrPassengers(bool b)
    {
        // true fires the animator trigger "Jump", false fires "Mooii".
        BodyAnimator.SetTrigger(b ? "Jump" : "Mooii");
    }

    void RaiseAbuse(Abuse a)
    {
        if (OnAbuseProbabiltityEvent != null)
        {
            OnAbuseProbabiltityEvent(a);
        }
    }

    void Update()
    {
        // Outside GameState.Play nothing is updated: pauses and dialogs freeze speed, position,
        // statistics and abuse checks.
        if (CoreManager.Instance.CurrentGameState != GameState.Play)
        {
            return;
        }
        float dt = Time.deltaTime;
        // Each state moves Speed by its rate * dt: with Acceleration 5 and dt 0.02, SpeedUp adds
        // 0.1 per frame up to MaxSpeed. Starting, Jump, DriverOut and Crashed leave Speed as it
        // is, so a jumping car keeps its speed.
        if (CurrentCarState == CarState.SpeedUp)
        {
            Speed = Mathf.MoveTowards(Speed, MaxSpeed, Acceleration * dt);
        }
        else if (CurrentCarState == CarState.Braking)
        {
            // The handbrake rate is used whenever the handbrake is held, even with the brake pedal
            // also down.
            Speed = Mathf.MoveTowards(Speed, 0, (_handBrake ? HandBrakeDeceleration : BrakeDeceleration) * dt);
        }
        else if (CurrentCarState == CarState.Idle)
        {
            Speed = Mathf.MoveTowards(Speed, 0, CoastDeceleration * dt);
        }

        Vector3 pos = CarTransform.position;
        // The slide toward the lane runs in every state, so x still settles on the chosen lane
        // while standing.
        float x = Mathf.MoveTowards(pos.x, MyLineController.MyLine[MyLineController.CurrentLine].X, LaneChangeSpeed * dt);
        float d = Speed * dt;
        // The transform is written only when x or z actually changes.
        if (x != pos.x || d > 0)
        {
            pos.x = x;
            pos.z += d;
            CarTransform.position = pos;
        }
        if (d > 0)
        {
            if (!_moved)
            {
                _moved = true;
                // CoreManager is told once, on the very first forward step.
                CoreManager.Instance.StartMovingCar();
            }
            MyZ += d;
            // Saved every 10 whole metres (each save writes the prefs file).
            _metres += d;
            if (_metres >= 10)
            {
                StatisticsData.Instance.AddSdValue(StatisticsData.SDType.TotalDistance, (int)_metres);
                // Only whole metres are saved and the fraction is kept: 10.7 saves 10 and leaves
                // 0.7.
                _metres -= (int)_metres;
            }
            if (PlayerChangePosZEvent != null)
            {
                PlayerChangePosZEvent(pos.z);
            }
            // Near-miss checks run only while moving forward.
            CheckMooii(pos.z);
        }
        CheckAbuse(dt);
        CheckAudio();
    }

    void CheckAbuse(float dt)
    {
        // Every frame over the limit, so that speeding into a section is seen there (CoreManager fines once per section).
        if (Speed * 4 > SpeedLimit)
        {
            RaiseAbuse(Abuse.Overspeed);
        }
        // Any movement resets the timer and re-arms Stop.
        if (Speed > 0)
        {
            _stopTimer = 0;
            _stopRaised = false;
        }
        else if (!_moved || CurrentCarState == CarState.Waitning || CurrentCarState == CarState.DriverOut || CurrentCarState == CarState.Crashed)
        {
            _stopTimer = 0;
        }
        else if (!_stopRaised && (_stopTimer += dt) >= StopTime)
        {
            _stopRaised = true;
            RaiseAbuse(Abuse.Stop);
        }
    }

    // Tells CarAudio the engine state, only when it changes.
    void CheckAudio()
    {
        CarAudioState a;
        switch (CurrentCarState)
        {
            // In Waitning the audio is left untouched; the default case covers Idle, DriverOut,
            // Jump and Crashed, giving Moving when Speed > 0 and Idle otherwise.
            case CarState.Waitning:
                return;
            case CarState.Starting:
                a = CarAudioState.StartEngine;
                break;
            case CarState.SpeedUp:
                a = CarAudioState.Acc;
                break;
            case CarState.Braking:
                a = CarAudioState.Brake;
                break;
            default:
                a = Speed > 0 ? CarAudioState.Moving : CarAudioState.Idle;
                break;
        }
        // _audio starts at Off, which no case produces, so the first frame after Waitning always
        // sends a state.
        if (a != _audio)
        {
            _audio = a;
            CarAudio.Instance.CurrentAudioState = a;
        }
    }

    // A near miss: a live traffic car in a next lane within MooiiDistance, once per car while it stays near.
    void CheckMooii(float z)
    {
        float r = NecessaryInfo.Instance.MooiiDistance;
        // The loop runs backwards so RemoveAt does not skip entries; a car dropped here can count
        // again if it comes near again later.
        for (int i = _mooiied.Count - 1; i >= 0; i--)
        {
            if (!_mooiied[i].MyGameObject.activeInHierarchy || Mathf.Abs(_mooiied[i].MyTransform.position.z - z) > r)
            {
                _mooiied.RemoveAt(i);
            }
        }
        int line = MyLineController.CurrentLine;
        // Only the lanes next to the current one are checked, when they exist; line + 1 counts as
        // the right side.
        if (line + 1 < MyLineController.MyLine.Length)
        {
            CheckMooii(z, r, line + 1, true);
        }
        if (line > 0)
        {
            CheckMooii(z, r, line - 1, false);
        }
    }

    void CheckMooii(float z, float r, int line, bool right)
    {
        // The search radius is r rounded up (2.5 becomes 3), so the exact |dz| <= r test below
        // filters the wider result.
        ObstacleCar[] cars = EnvironmentAdmin.Instance.FindRadarObstacleCars(z, Mathf.CeilToInt(r), line);
        for (int i = 0; i < cars.Length; i++)
        {
            // Contains keeps one car from counting more than once while it stays near.
            if (Mathf.Abs(cars[i].MyTransform.position.z - z) <= r && !_mooiied.Contains(cars[i]))
            {
                _mooiied.Add(cars[i]);
                CoreManager.Instance.Mooooiii(right);
            }
        }
    }

    // The jump road throws the car over the barricade: Jump for JumpTime, counted for the league.
    void Jump()
    {
        // Jump is not drivable, so pedals and further jump roads are ignored until Land.
        CurrentCarState = CarState.Jump;
        PlayJumpAndMooiiDrvierOrPassengers(true);
        // Both the per-match and the overall jump counters go up by one.
        LeagueRewards.Instance.AddValue(LeagueRewards.LeagueType.JumpMatch, 1);
        LeagueRewards.Instance.AddValue(LeagueRewards.LeagueType.JumpAll, 1);
        Invoke("Land", JumpTime);
    }

    void Land()
    {
        // If the car crashed in the air, the state is no longer Jump and Land does nothing.
        if (CurrentCarState == CarState.Jump)
        {
            CurrentCarState = CarState.Idle;
            Drive();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // A jump road counts only while drivable; otherwise the collider goes on to the obstacle
        // check.
        if (Drivable && other.GetComponent<JumpRoad>() != null)
        {
            Jump();
            return;
        }
        Obstacle o = other.GetComponent<Obstacle>();
        if (o == null || CurrentCarState == CarState.Crashed)
        {
            return;
        }
        // Obstacles that are not Stopple never crash the car or change its speed.
        if (o.Field != ObstacleField.Stopple)
        {
            // Knocked aside (a cone plays its sound); the car drives on.
            o.Interact();
            return;
        }
        // While this CoreManager flag is set, Stopple obstacles are passed through without
        // Interact or a crash.
        if (CoreManager.Instance.DontCrash_Minigame_NoneBrake)
        {
            return;
        }
        o.Interact();
        // Crashed is set before the CoreManager calls; from then on triggers, lane changes and
        // pedals are ignored until RefreshCar.
        Speed = 0;
        CurrentCarState = CarState.Crashed;
        CoreManager.Instance.ActiveAccidentParticle(CarTransform.position, 2);
        CoreManager.Instance.CarCrashed();
        CoreManager.Instance.PlayerWasted();
    }
}
