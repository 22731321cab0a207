/*
 * Runs a small parking round: the car drives forward at a random speed until Park is called, and
 * then the animator's Park trigger plays the parking move. The CurrentParkState setter shows and
 * hides the play panel, text and game-over panel, while Update reads the same state to move the
 * car and set the animator speed. The round ends through EndPark, called by ParkAnimator either on
 * a trigger contact (crash) or from its own EndPark (success), and the result is passed on to the
 * MiniGamePark core. Refresh sets up a new round with a random side, speed, spacing and placement
 * of parked cars.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParkMiniGame : MonoBehaviour
{
    #region Variables
    public MiniGamePark Core;
    public Transform MapGameObject;
    public Transform MyTransform;
    public Animator MyAnimator;
    public GameObject AniamtorGameObject;
    public float Speed;
    public Vector3 StartPos;
    public GameObject TextObj;
    public Text MyText;
    public Image MyButton;
    private ParkState _currentParkState = ParkState.Wait;
    public GameObject GamePlayPanel;
    public GameObject GameOverPanel;
    public Transform Car2Transform;
    public Transform Car3Transform;
    public float MinCar2;
    public float MaxCar2;
    public float MinCar3;
    public float MaxCar3;
    public Transform[] Cars;
    public Transform[] Poses;
    #endregion

    #region Properties
    /// <summary>
    /// Setting the state also updates the UI; Crash and Parked leave GameOverPanel as it was.
    /// </summary>
    public ParkState CurrentParkState
    {
        get
        {
            return _currentParkState;
        }
        set
        {
            _currentParkState = value;
            switch (_currentParkState)
            {
                case ParkState.Idle:
                    TextObj.SetActive(false);
                    GamePlayPanel.SetActive(true);
                    GameOverPanel.SetActive(false);
                    break;
                case ParkState.GotoPark:
                    TextObj.SetActive(false);
                    GamePlayPanel.SetActive(false);
                    GameOverPanel.SetActive(false);
                    break;
                case ParkState.Crash:
                    TextObj.SetActive(true);
                    MyText.text = "Crash";
                    GamePlayPanel.SetActive(false);

                    break;
                case ParkState.Parked:
                    TextObj.SetActive(true);
                    MyText.text = "!ﻝﻮﯾﺍ";
                    GamePlayPanel.SetActive(false);
                    break;
                case ParkState.Wait:
                    GamePlayPanel.SetActive(false);
                    TextObj.SetActive(false);
                    GameOverPanel.SetActive(false);
                    break;
                default:
                    break;
            }
        }
    }
    #endregion
    #region Functions
    #region Start
    void Start()
    {
        // Keeps the animator off and the round in Wait until Play is called. Speed is a whole
        // number from 2 to 9, because Random.Range with int arguments excludes its maximum.
        MyAnimator.enabled = false;
        StartPos = MyTransform.position;
        CurrentParkState = ParkState.Wait;
        Speed = Random.Range(2, 10);
        RefreshCars();

    }
    public void Play()
    {
        MyAnimator.enabled = true;
        CurrentParkState = ParkState.Idle;
    }
    #endregion
    #region Refresh
    public void Refresh()
    {
        int side = 1;
        // The start x and the map's x scale are mirrored together, each with a chance of 0.5: side
        // 1 uses -1.630005, and side -1 flips the map and uses 1.630005.
        StartPos.x = -1.630005f;
        if (Random.value < 0.5f)
        {
            side = -1;
            StartPos.x = 1.630005f;
        }
        MapGameObject.localScale = new Vector3(side, 1, 1);
        // The animator object is inactive while the car is moved back and the state is reset, and
        // it is turned on again afterwards.
        AniamtorGameObject.SetActive(false);
        MyTransform.position = StartPos;
        CurrentParkState = ParkState.Idle;
        AniamtorGameObject.SetActive(true);
        Speed = Random.Range(2, 10);
        // Parked cars 2 and 3 each get a random z within their own range, which changes their
        // spacing on the map.
        Vector3 pose = Car2Transform.localPosition;
        pose.z = Random.Range(MinCar2, MaxCar2);
        Car2Transform.localPosition = pose;
        pose = Car3Transform.localPosition;
        pose.z = Random.Range(MinCar3, MaxCar3);
        Car3Transform.localPosition = pose;
        RefreshCars();
    }
    #endregion
    #region Park
    public void Park()
    {
        CurrentParkState = ParkState.GotoPark;
    }
    #endregion
    #region End
    public void EndPark(bool crash)
    {
        // A crash shows Crash, otherwise Parked is shown; the same flag is passed on to Core.
        if (crash)
        {
            CurrentParkState = ParkState.Crash;
        }
        else
        {
            CurrentParkState = ParkState.Parked;
        }
        Core.EndPark(crash);
    }
    #endregion
    #endregion

    #region Update
    void Update()
    {
        // GotoPark sets the Park trigger on every frame while in that state, and Crash freezes the
        // animation by setting the animator speed to 0.
        switch (CurrentParkState)
        {
            case ParkState.Idle:
                MyTransform.Translate(0, 0, Speed * Time.deltaTime);
                MyAnimator.speed = 1;
                break;
            case ParkState.GotoPark:
                MyAnimator.SetTrigger("Park");
                MyAnimator.speed = 1;
                break;
            case ParkState.Crash:
                MyAnimator.speed = 0;
                break;
            case ParkState.Parked:

                break;
            default:
                break;
        }
    }

    #endregion

 
    #region RandomCars
    void RefreshCars()
    {
        int[] carPicks = new int[Poses.Length];
        for (int i = 0; i < carPicks.Length; i++)
        {
            carPicks[i] = Random.Range(0, Cars.Length);
            if (i != 0)
            {
                while (carPicks[i] == carPicks[i - 1])
                {
                    carPicks[i] = Random.Range(0, Cars.Length);
                }
            }
        }
        // Every car is unparented and moved far out of view to (-900, -900, -900); then the first
        // Poses.Length cars, in array order, are placed on the poses, so Cars needs at least as
        // many entries as Poses.
        for (int i = 0; i < Cars.Length; i++)
        {
            Cars[i].parent = null;
            Cars[i].position = new Vector3(-900, -900, -900);

        }
        for (int i = 0; i < Poses.Length; i++)
        {
            Cars[i].SetParent(Poses[i]);
            Cars[i].localPosition = Vector3.zero;

        }
    }
    #endregion
}
