using System;
using UnityEngine;

/// <summary>
/// The driving buttons: each button's down/up (and cancel) method raises its event.
/// StatePanels holds one button set per GamePlayHUDState, in its order (Hide's may be null).
/// </summary>
public class GamePlayHUD : MonoBehaviour
{
    public GameObject[] StatePanels;
    public GameObject GetOutButton;
    public GameObject GetInButton;
    public GameObject LeagueTotalDistanceObj;
    public LeagueAlert MyLeagueAlert;
    public CloudMessage MyCloudMessage;

    public event Action OnBrakeButtonDownEvent;
    public event Action OnBrakeButtonUpEvent;
    public event Action OnGasAccButtonDownEvent;
    public event Action OnGasAccButtonUpEvent;
    public event Action OnHornButtonDownEvent;
    public event Action OnHornButtonUpEvent;
    public event Action OnHandBrakeButtonDownEvent;
    public event Action OnHandBrakeUpButtonEvent;
    public event Action OnHandBrakeCancellButtonEvent;
    public event Action OnGetOutDriverButtonDownEvent;
    public event Action OnGetOutDrivetButtonUpEvent;
    public event Action OnGetOutDriverCancellButtonEvent;
    public event Action OnGetInDriverButtonDownEvent;
    public event Action OnGetInDriverButtonUpEvent;
    public event Action OnLeftArrowButtonClickDownEvent;
    public event Action OnLeftArrowButtonClickUpEvent;
    public event Action OnRightArrowButtonClickDownEvent;
    public event Action OnRightArrowButtonClickUpEvent;

    // Out of the enum's range so that the first write applies; CoreManager writes the state every frame.
    GamePlayHUDState _currentState = (GamePlayHUDState)(-1);
    public GamePlayHUDState CurrentGamePlayHUDState
    {
        get { return _currentState; }
        set
        {
            if (_currentState == value)
                return;
            _currentState = value;
            for (int i = 0; i < StatePanels.Length; i++)
            {
                if (StatePanels[i] != null)
                    StatePanels[i].SetActive(i == (int)value);
            }
        }
    }

    public void BrakeDown() { OnBrakeButtonDownEvent?.Invoke(); }
    public void BrakeUp() { OnBrakeButtonUpEvent?.Invoke(); }
    public void GasDown() { OnGasAccButtonDownEvent?.Invoke(); }
    public void GasUp() { OnGasAccButtonUpEvent?.Invoke(); }
    public void HornDown() { OnHornButtonDownEvent?.Invoke(); }
    public void HornUp() { OnHornButtonUpEvent?.Invoke(); }
    public void HandBrakeDown() { OnHandBrakeButtonDownEvent?.Invoke(); }
    public void HandBrakeUp() { OnHandBrakeUpButtonEvent?.Invoke(); }
    public void HandBrakeCancel() { OnHandBrakeCancellButtonEvent?.Invoke(); }
    public void GetOutDown() { OnGetOutDriverButtonDownEvent?.Invoke(); }
    public void GetOutUp() { OnGetOutDrivetButtonUpEvent?.Invoke(); }
    public void GetOutCancel() { OnGetOutDriverCancellButtonEvent?.Invoke(); }
    public void GetInDown() { OnGetInDriverButtonDownEvent?.Invoke(); }
    public void GetInUp() { OnGetInDriverButtonUpEvent?.Invoke(); }
    public void LeftArrowDown() { OnLeftArrowButtonClickDownEvent?.Invoke(); }
    public void LeftArrowUp() { OnLeftArrowButtonClickUpEvent?.Invoke(); }
    public void RightArrowDown() { OnRightArrowButtonClickDownEvent?.Invoke(); }
    public void RightArrowUp() { OnRightArrowButtonClickUpEvent?.Invoke(); }

    public void SetActiveGetOutButton() { GetOutButton.SetActive(true); }
    public void SetDeActiveGetOutButton() { GetOutButton.SetActive(false); }
    public void DriverNearTheCar() { GetInButton.SetActive(true); }
    public void DriverNotNearTheCar() { GetInButton.SetActive(false); }
}
