/*
 * Turns UI button calls into C# events for other components to subscribe to, and shows one button
 * panel at a time from a single HUD state. The get-out and get-in buttons are switched on and off
 * apart from the state panels.
 */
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
            // Writing the same value again returns at once, so the per-frame writes do not call
            // SetActive every frame.
            if (_currentState == value)
                return;
            _currentState = value;
            // Exactly the panel at index (int)value is active and all others are off: Normal (2)
            // shows StatePanels[2] only. A state with no panel at its index shows none.
            for (int i = 0; i < StatePanels.Length; i++)
            {
                // Null entries are skipped.
                if (StatePanels[i] != null)
                    StatePanels[i].SetActive(i == (int)value);
            }
        }
    }

    /// <summary>
    /// Each method raises its event only when something has subscribed, otherwise it does nothing;
    /// handbrake and get-out cancels raise their own events, separate from Up.
    /// </summary>
    public void BrakeDown() { if (OnBrakeButtonDownEvent != null) OnBrakeButtonDownEvent(); }
    public void BrakeUp() { if (OnBrakeButtonUpEvent != null) OnBrakeButtonUpEvent(); }
    public void GasDown() { if (OnGasAccButtonDownEvent != null) OnGasAccButtonDownEvent(); }
    public void GasUp() { if (OnGasAccButtonUpEvent != null) OnGasAccButtonUpEvent(); }
    public void HornDown() { if (OnHornButtonDownEvent != null) OnHornButtonDownEvent(); }
    public void HornUp() { if (OnHornButtonUpEvent != null) OnHornButtonUpEvent(); }
    public void HandBrakeDown() { if (OnHandBrakeButtonDownEvent != null) OnHandBrakeButtonDownEvent(); }
    public void HandBrakeUp() { if (OnHandBrakeUpButtonEvent != null) OnHandBrakeUpButtonEvent(); }
    public void HandBrakeCancel() { if (OnHandBrakeCancellButtonEvent != null) OnHandBrakeCancellButtonEvent(); }
    public void GetOutDown() { if (OnGetOutDriverButtonDownEvent != null) OnGetOutDriverButtonDownEvent(); }
    public void GetOutUp() { if (OnGetOutDrivetButtonUpEvent != null) OnGetOutDrivetButtonUpEvent(); }
    public void GetOutCancel() { if (OnGetOutDriverCancellButtonEvent != null) OnGetOutDriverCancellButtonEvent(); }
    public void GetInDown() { if (OnGetInDriverButtonDownEvent != null) OnGetInDriverButtonDownEvent(); }
    public void GetInUp() { if (OnGetInDriverButtonUpEvent != null) OnGetInDriverButtonUpEvent(); }
    public void LeftArrowDown() { if (OnLeftArrowButtonClickDownEvent != null) OnLeftArrowButtonClickDownEvent(); }
    public void LeftArrowUp() { if (OnLeftArrowButtonClickUpEvent != null) OnLeftArrowButtonClickUpEvent(); }
    public void RightArrowDown() { if (OnRightArrowButtonClickDownEvent != null) OnRightArrowButtonClickDownEvent(); }
    public void RightArrowUp() { if (OnRightArrowButtonClickUpEvent != null) OnRightArrowButtonClickUpEvent(); }

    /// <summary>
    /// These buttons are set only here; changing the HUD state does not switch them.
    /// </summary>
    public void SetActiveGetOutButton() { GetOutButton.SetActive(true); }
    public void SetDeActiveGetOutButton() { GetOutButton.SetActive(false); }
    public void DriverNearTheCar() { GetInButton.SetActive(true); }
    public void DriverNotNearTheCar() { GetInButton.SetActive(false); }
}
