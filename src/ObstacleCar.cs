/*
 * Drives a reusable traffic car along a road of numbered lanes and reacts to what its raycasts
 * find around it. Each frame Update moves the car forward by Speed, except that in some player
 * states it holds still behind the player car. It then uses the forward, side and back checks to
 * wait, start a short speed burst, or start a lane move. The burst, the slowdown that follows it
 * and the lane move are timed lerps, driven by flags and timers that Update advances. Activate
 * resets this state when the car is reused, and Interact ends its run by clearing Live.
 */
using UnityEngine;
using System.Collections;

public class ObstacleCar : Obstacle
{
    #region Values
    [Header("Values")]
    public float DistanceDetect = 10;
    /// <summary>
    /// Base distance within which a hit behind counts in CheckBackAmbulance, also extended by the
    /// current Speed.
    /// </summary>
    public float DistanceDetectBack = 10;
    /// <summary>
    /// Chance from 0 to 1 that a horn from the player is ignored: HurryUp returns early when
    /// Random.value falls below it, so 0.5 ignores about half of the horns.
    /// </summary>
    public float HornRatioDetect = 0.5f;
    #endregion

    #region Health
    [Header("Health")]
    public bool Live = true;
        #endregion
    #region Car
        [Header("Car")]
    public ObstacleCarState CurrentState;
    public Transform RightRaycastPoint;
    public Transform LeftRaycastPoint;
    public Transform CenterRaycastPoint;
    public Transform CenterBackRaycastPoint;
    public Animator BodyAniamtor;
    public ObstacleCarType MyType;
    public float AccelerationTime;
    public float MaxSpeed;
    public float MinSpeed;
    public float Speed;
    /// <summary>
    /// Set by StartingWait and cleared by EndWaiting; while it is true, Update skips both movement
    /// and checks, so the car stands still.
    /// </summary>
    public bool Waiting;
    /// <summary>
    /// _accLerp, _timeLerp and _accSpeedCatch drive the speed burst, the three brake fields drive
    /// the slowdown after it, and _changeLine, its timer and the two lane x values drive the
    /// sideways move.
    /// </summary>
    bool _accLerp;
    float _timeLerp;
    float _accSpeedCatch;
    bool _brakeLerp;
    float _timeBrake;
    float _brakeSpeedCatch;
    bool _changeLine;
    float _timeChangeLine;
    float _currentLineXCatch;
    float _NextLineXCatch;
    bool _checkForward;
    /// <summary>
    /// Target of the speed burst, fixed at six times the speed drawn in Activate; for example, a
    /// drawn speed of 4 gives 24.
    /// </summary>
    float hurrySpeed;
    /// <summary>
    /// Layer mask used by every raycast in this class.
    /// </summary>
    public LayerMask LayerMasss;
    #endregion
    #region Interact
    /// <summary>
    /// Crashes the car: clearing Live freezes Update, and the crash animator bool is set now and
    /// cleared 0.2 seconds later by WaitForDeactiveCrash.
    /// </summary>
    public override void Interact()
    {
        base.Interact();
        Live = false;
        CurrentState = ObstacleCarState.Crash;
        BodyAniamtor.SetBool("CrashObstacleCAR", true);
        StartCoroutine(WaitForDeactiveCrash(0.2f));
    }
    IEnumerator WaitForDeactiveCrash(float s)
    {
        yield return new WaitForSeconds(s);
        BodyAniamtor.SetBool("CrashObstacleCAR", false);
    }
    #endregion

    #region Trigger

    void OnTriggerEnter(Collider other)
    {
        // Only colliders on layer 8 that carry an Obstacle with the Stopple field are handled;
        // this car and that obstacle then both run Interact.
        if (other.gameObject.layer == 8)
        {
            if (other.GetComponent<Obstacle>() != null)
            {
                if (other.GetComponent<Obstacle>().Field == ObstacleField.Stopple)
                {
                    Interact();
                    other.GetComponent<Obstacle>().Interact();
                }
            }
        }
    }

    #endregion

    #region Activate
    public override void Activate(int lineNumber, float z, LineManager linemanager)
    {
        base.Activate(lineNumber, z, linemanager);
        Live = true;
        // A reused car starts with no lane change, wait, hurry or brake left from its last run.
        Waiting = _changeLine = _accLerp = _brakeLerp = false;
        // Drops an EndWaiting call still queued from the previous run, which could otherwise
        // release the car or change its lane.
        CancelInvoke("EndWaiting");
        Speed = Random.Range(MinSpeed, MaxSpeed);
        hurrySpeed = Speed * 6;
        CurrentState = ObstacleCarState.Normal;
        // The animator gets State 1 at once and State 2 after 0.5 seconds.
        StartCoroutine(WaitForSetAnimatorState(0.5f));
    }
    IEnumerator WaitForSetAnimatorState(float s)
    {
        BodyAniamtor.SetInteger("State", 1);
        yield return new WaitForSeconds(s);
        BodyAniamtor.SetInteger("State", 2);
    }
    #endregion

    #region Update


    void Update()
    {
        if (Live == true && !Waiting)
        {
            // Movement depends on the player car's state: in DriverOut and the three passenger
            // states, a car that is about 5 units or more behind the player car along z stays put,
            // and otherwise the car moves forward at Speed units per second.
            if (CarControler.Instance.CurrentCarState == CarState.DriverOut)
            {
                if (MyTransform.position.z > CarControler.Instance.CarTransform.position.z - 5f)
                {
                    MyTransform.Translate(0, 0, Speed * Time.deltaTime);
                }
            }
            else if (CarControler.Instance.CurrentCarState == CarState.PassengerEntering || CarControler.Instance.CurrentCarState == CarState.PassengerExiting || CarControler.Instance.CurrentCarState == CarState.PassengerWithShipmentWaiting)
            {
                if (MyTransform.position.z < CarControler.Instance.CarTransform.position.z - 5f)
                {
                }
                else
                {
                    MyTransform.Translate(0, 0, Speed * Time.deltaTime);
                }
            }
            else
            {
                MyTransform.Translate(0, 0, Speed * Time.deltaTime);
            }
            //check forward

            if (CheckForward() == false && _changeLine == false)
            {
              
                // Here the road ahead is blocked and no lane move is running: if neither side lane
                // is clear the car stops and waits, otherwise HurryUp sees the blocked road and
                // picks a clear side lane.
                if (CheckLeft() == false && CheckRight() == false)
                {
                    //waiting for line
                    StartingWait();
                }
                else
                {
                    HurryUp(false);
                }
            }
            else if (Speed == 0)
            {
                // A stopped car whose road is clear again gets MinSpeed back.
                Speed = MinSpeed;
            }
            // An ambulance close behind, or the player car close behind while jumping, triggers
            // the same reaction as a horn, but without the chance of being ignored.
            if (CheckBackAmbulance() == true && _changeLine == false)
            {
                HurryUp(false);
            }

            //acc for safe forward
            if (_accLerp == true)
            {
                CurrentState = ObstacleCarState.Acc;
                _timeLerp += Time.deltaTime;
                // The lerp factor is doubled, so full hurry speed is reached after 0.5 seconds;
                // the hurry ends when the factor reaches 1.
                Speed = Mathf.Lerp(_accSpeedCatch, hurrySpeed, _timeLerp * 2);
                if (_timeLerp * 2 >= 1)
                {
                    CurrentState = ObstacleCarState.Normal;
                    _accLerp = false;
                    // After the burst the car keeps hurry speed for AccelerationTime seconds, and
                    // then WaitForBrake starts the slowdown.
                    StartCoroutine(WaitForBrake(AccelerationTime));
                }
            }
            if (_brakeLerp == true)
            {
                _timeBrake += Time.deltaTime;
                // Braking takes one second; it ends when the factor reaches 1, at MinSpeed up to
                // rounding.
                Speed = Mathf.Lerp(_brakeSpeedCatch, MinSpeed, _timeBrake);
                if (_timeBrake >= 1)
                {
                    CurrentState = ObstacleCarState.Normal;
                    _brakeLerp = false;
                }
            }
            //change  line
            if (_changeLine == true)
            {
                CurrentState = ObstacleCarState.ChangingLine;
                _timeChangeLine += Time.deltaTime;
                Vector3 pos = MyTransform.position;
                // The lane move takes 0.5 seconds; it ends when the factor reaches 1.
                pos.x = Mathf.Lerp(_currentLineXCatch, _NextLineXCatch, _timeChangeLine * 2);
                MyTransform.position = pos;
                if (_timeChangeLine * 2 >= 1)
                {
                    CurrentState = ObstacleCarState.Normal;
                    _changeLine = false;
                    // Both turn bools are cleared, so the lane-change animation ends whichever
                    // side was used.
                    BodyAniamtor.SetBool("ChangeLineLeft", false);
                    BodyAniamtor.SetBool("ChangeLineRight", false);
                }
            }
        }
        // In debug builds the A key forces the hurry reaction, even on a crashed or waiting car,
        // because this check sits outside the Live and Waiting test.
        if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.A))
        {
            HurryUp(false);
        }
    }
    #endregion


    /// <summary>
    /// Freezes the car and schedules EndWaiting for one second later.
    /// </summary>
    public void StartingWait()
    {
        Waiting = true;
        Invoke("EndWaiting", 1);
        Debug.LogWarning(name + ":Waiting");
    }
    public void EndWaiting()
    {
        // Rechecks once a second while the road ahead stays blocked, trying the right lane first
        // and then the left, and reschedules itself if neither is clear; a clear road ahead simply
        // releases the car. Waiting is cleared before ChangeLine, so if ChangeLine declines
        // because the player holds that lane, the next Update sees the blocked road again.
        if (CheckForward() == false)
        {
            if (CheckRight() == false)
            {
                if (CheckLeft() == false)
                {
                    Invoke("EndWaiting", 1);
                }
                else
                {
                    Waiting = false;
                    ChangeLine(1);
                }
            }
            else
            {
                Waiting = false;
                ChangeLine(0);
            }
        }
        else
        {
            Waiting = false;
        }
    }
    #region HurryUp
    /// <summary>
    /// Reacts to a horn (fromCore true) or to the checks in Update: a clear road ahead starts the
    /// speed burst, and a blocked one starts a lane change.
    /// </summary>
    public void HurryUp(bool fromCore = false)
    {
        if (fromCore == true)
        {
            // Each horn is reported to QuestManager with the matching player car type before the
            // ignore roll; any other car type reports nothing.
            switch (MyType)
            {
                case ObstacleCarType.Pegout206:
                    QuestManager.Instance.HornForCar(CarType.TaxiPeugeot206);
                    break;
                case ObstacleCarType.Samand:
                    QuestManager.Instance.HornForCar(CarType.TaxiSamand);
                    break;
                case ObstacleCarType.Nissan:
                    QuestManager.Instance.HornForCar(CarType.Nissan);
                    break;
                case ObstacleCarType.Pride:
                    QuestManager.Instance.HornForCar(CarType.TaxiPride);
                    break;
                case ObstacleCarType.L90:
                    QuestManager.Instance.HornForCar(CarType.TaxiL90);
                    break;
                default:
                    break;
            }
            if (Random.value < HornRatioDetect)
            {
                return;
            }
        }

        if (CheckForward() == true)
        {

            // Any running slowdown is cancelled, and the burst restarts from the current speed
            // with its timer at zero, so a repeated horn extends the fast phase.
            if (_brakeLerp == true)
            {
                _brakeLerp = false;
                _accLerp = true;
                _accSpeedCatch = Speed;
                _timeLerp = 0;
            }
            else
            {
                _accLerp = true;
                _accSpeedCatch = Speed;
                _timeLerp = 0;
            }
        }
        else
        {
            // With the road ahead blocked, the right lane is tried first when one exists, and the
            // left lane is tried otherwise or as a fallback; if no side is clear, nothing happens.
            if (CurrentLineNumber < MyLineManager.MyLine.Length - 1)
            {
                if (CheckRight() == true)
                {
                    ChangeLine(0);

                }
                else if (CurrentLineNumber > 0)
                {
                    if (CheckLeft() == true)
                    {
                        ChangeLine(1);

                    }
                }
            }
            else if (CurrentLineNumber > 0)
            {
                if (CheckLeft() == true)
                {
                    ChangeLine(1);

                }
                else if (CurrentLineNumber < MyLineManager.MyLine.Length - 1)
                {
                    if (CheckRight() == true)
                    {
                        ChangeLine(0);

                    }
                }
            }
        }
    }
    /// <summary>
    /// After s seconds, starts the one-second slowdown to MinSpeed from whatever speed the car has
    /// at that moment.
    /// </summary>
    IEnumerator WaitForBrake(float s)
    {
        yield return new WaitForSeconds(s);
        _brakeLerp = true;
        _brakeSpeedCatch = Speed;
        _timeBrake = 0;
    }
    #endregion
    #region ChangeLine
    /// <summary>
    /// An o of 0 moves one lane right (index up), and any other value moves one lane left; the
    /// caller must make sure that lane exists, because MyLine is indexed here without a check.
    /// </summary>
    public void ChangeLine(int o)
    {
        if (o == 0)
        {
            //go right
            if (Mathf.Abs(MyTransform.position.z - CarControler.Instance.CarTransform.position.z) < 60)
            {
                // Within 60 units of the player car along z, a move into the player's current lane
                // is refused and nothing changes; farther away, the move always starts.
                if (CurrentLineNumber + 1 != CarControler.Instance.MyLineController.CurrentLine)
                {
                    _timeChangeLine = 0;
                    _changeLine = true;
                    _currentLineXCatch = MyLineManager.MyLine[CurrentLineNumber].X;
                    _NextLineXCatch = MyLineManager.MyLine[CurrentLineNumber + 1].X;
                    // The lane index changes at once, so the side checks made during the
                    // half-second move already use the new lane.
                    CurrentLineNumber++;
                    BodyAniamtor.SetBool("ChangeLineRight", true);
                }
            }
            else
            {
                _timeChangeLine = 0;
                _changeLine = true;
                _currentLineXCatch = MyLineManager.MyLine[CurrentLineNumber].X;
                _NextLineXCatch = MyLineManager.MyLine[CurrentLineNumber + 1].X;
                CurrentLineNumber++;
                BodyAniamtor.SetBool("ChangeLineRight", true);
            }
        }
        else
        {
            //go left
            if (Mathf.Abs(MyTransform.position.z - CarControler.Instance.CarTransform.position.z) < 60)
            {
                if (CurrentLineNumber - 1 != CarControler.Instance.MyLineController.CurrentLine)
                {
                    _timeChangeLine = 0;
                    _changeLine = true;
                    _currentLineXCatch = MyLineManager.MyLine[CurrentLineNumber].X;
                    _NextLineXCatch = MyLineManager.MyLine[CurrentLineNumber - 1].X;
                    CurrentLineNumber--;
                    BodyAniamtor.SetBool("ChangeLineLeft", true);

                }
            }
            else
            {
                _timeChangeLine = 0;
                _changeLine = true;
                _currentLineXCatch = MyLineManager.MyLine[CurrentLineNumber].X;
                _NextLineXCatch = MyLineManager.MyLine[CurrentLineNumber - 1].X;
                CurrentLineNumber--;
                BodyAniamtor.SetBool("ChangeLineLeft", true);

            }
        }
    }
    #endregion
    #region RayCasts


    /// <summary>
    /// True only when there is a lane on that side and it is clear for DistanceDetect + Speed ahead
    /// and for half that distance behind; for example, 10 + 20 gives 30 ahead and 15 behind.
    /// </summary>
    public bool CheckLeft()
    {
        if (CurrentLineNumber > 0 && Physics.Raycast(LeftRaycastPoint.position, MyTransform.forward, DistanceDetect + Speed, LayerMasss.value) == false)
        {
            if (Physics.Raycast(LeftRaycastPoint.position, -MyTransform.forward, (DistanceDetect + Speed) / 2, LayerMasss.value) == false)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Mirrors CheckLeft, using the right ray point and the last lane as its bound.
    /// </summary>
    public bool CheckRight()
    {
        if (CurrentLineNumber < MyLineManager.MyLine.Length - 1 && Physics.Raycast(RightRaycastPoint.position, MyTransform.forward, DistanceDetect + Speed, LayerMasss.value) == false)
        {
            if (Physics.Raycast(RightRaycastPoint.position, -MyTransform.forward, (DistanceDetect + Speed) / 2, LayerMasss.value) == false)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }
    public bool CheckBackAmbulance()
    {
        RaycastHit hit;
        // Casts backwards without a length limit and then accepts only a hit closer than
        // DistanceDetectBack + Speed; only the first collider hit counts, so another car in
        // between hides an ambulance.
        if (Physics.Raycast(CenterBackRaycastPoint.position, -MyTransform.forward, out hit, Mathf.Infinity, LayerMasss.value))
        {
            if (hit.distance < DistanceDetectBack + Speed)
            {
                if (hit.collider.tag == "Ambulance")
                {

                    return true;
                }
                else if (hit.collider.tag == "Player")
                {
                    if (CarControler.Instance.CurrentCarState == CarState.Jump)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
          
        }
        else
        {
            return false;
        }
    }
    public bool CheckForward()
    {
        // True when the road is clear: the centre ray ahead hits nothing on LayerMasss within
        // DistanceDetect + Speed, for example 10 + 4 gives 14 units.
        if (Physics.Raycast(CenterRaycastPoint.position, MyTransform.forward, DistanceDetect + Speed, LayerMasss.value) == false)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion
}
