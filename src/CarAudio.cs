/*
 * Drives the player car's engine sound as a small state machine. Setting CurrentAudioState loads
 * that state's clip from the car's CarAudioSource, plays it and records the state to enter once it
 * ends; Update makes that move whenever the AudioSource stops. StartEngine, StartMoving and Brake
 * lead on to StartMoving, Moving and Idle, while Starting, Moving, Idle and Acc follow themselves
 * and so loop. Moving and Acc also set a pitch target that Update eases toward over six seconds.
 */
using UnityEngine;

public class CarAudio : MonoBehaviour
{
    static CarAudio _refrence = null;

    public static CarAudio Instance
    {
        get { return _refrence; }
    }
    private void Awake()
    {
        _refrence = this;
    }
    private void OnDisable()
    {
        Destroy(_refrence);
    }

    /// <summary>
    /// Read on each state change, so clips come from whatever car CarControler holds at that
    /// moment.
    /// </summary>
    public CarAudioSource MySource
    {
        get
        {
            return CarControler.Instance.MyAudio;
        }
    }


    CarAudioState _currentAudioState;
    public CarAudioState CurrentAudioState
    {
        get { return _currentAudioState; }
        set
        {
            // Setting the same state again still replays it while HaveNextAudio is true; this is
            // how a looping state restarts its clip when Update assigns NextCarAudioState after
            // the clip ends.
            if (_currentAudioState != value || HaveNextAudio)
            {
                _currentAudioState = value;
                switch (_currentAudioState)
                {
                    // Off clears HaveNextAudio and queues Off itself, so after stopping, Update's
                    // reassignment changes nothing and the engine stays silent.
                    case CarAudioState.Off:
                        HaveNextAudio = false;
                        MyAudioSource.Stop();
                        NextCarAudioState = CarAudioState.Off;
                        break;
                    case CarAudioState.Starting:
                        HaveNextAudio = true;
                        MyAudioSource.clip = MySource.StartingClip;
                        NextCarAudioState = CarAudioState.Starting;
                        MyAudioSource.Play();
                        break;
                    case CarAudioState.StartEngine:
                        HaveNextAudio = true;
                        MyAudioSource.clip = MySource.StartClip;
                        NextCarAudioState = CarAudioState.StartMoving;
                        MyAudioSource.Play();
                        break;
                    case CarAudioState.StartMoving:
                        HaveNextAudio = true;
                        MyAudioSource.clip = MySource.StartMoveClip;
                        NextCarAudioState = CarAudioState.Moving;
                        MyAudioSource.Play();
                        break;
                    case CarAudioState.Moving:
                        HaveNextAudio = true;
                        MyAudioSource.clip = MySource.MovingClip;
                        NextCarAudioState = CarAudioState.Moving;
                        TargetPitch = 1f;
                        MyAudioSource.Play();
                        break;
                    case CarAudioState.Brake:
                        HaveNextAudio = true;
                        MyAudioSource.clip = MySource.BrakeClip;
                        NextCarAudioState = CarAudioState.Idle;
                        MyAudioSource.Play();
                        break;
                    case CarAudioState.Idle:
                        HaveNextAudio = true;
                        MyAudioSource.clip = MySource.IdleClip;
                        NextCarAudioState = CarAudioState.Idle;
                        MyAudioSource.Play();
                        break;
                    case CarAudioState.Acc:
                        HaveNextAudio = true;
                        MyAudioSource.clip = MySource.MovingClip;
                        NextCarAudioState = CarAudioState.Acc;
                        TargetPitch = 1.4f;
                        MyAudioSource.Play();
                        break;
                    default:
                        break;
                }
            }
        }
    }
    public CarAudioState NextCarAudioState;
    public bool HaveNextAudio;
    public AudioSource MyAudioSource;
    float _targetPitch;
    public float TargetPitch
    {
        get { return _targetPitch; }
        set 
        {
            if (_targetPitch != value)
            {
                _targetPitch = value;
                _startPitch = MyAudioSource.pitch;
                _pitchLerping = true;
                _t = 0;
            }
        }
    }
    float _t;
    float _startPitch;
    bool _pitchLerping;
    void Update()
    {
        if (_pitchLerping)
        {
            _t += Time.deltaTime;
            // _t/6 reaches 1 after six seconds, when Lerp returns exactly the target and the
            // equality check ends the ease; from 1.0 toward 1.4, the pitch is 1.2 after three
            // seconds.
            MyAudioSource.pitch = Mathf.Lerp(_startPitch, _targetPitch,_t/6);
            if (MyAudioSource.pitch == _targetPitch)
            {
                _pitchLerping = false;
            }
        }
        Debug.Log(MyAudioSource.isPlaying);
        // An ended clip advances to the queued state; for a looping state, this replays the same
        // clip.
        if (!MyAudioSource.isPlaying)
        {
           CurrentAudioState = NextCarAudioState;
        }
        if (Debug.isDebugBuild)
        {
            // In debug builds, pressing Space plays the starting clip and releasing it starts the
            // engine.
            if (Input.GetKeyDown(KeyCode.Space))
            {
                CurrentAudioState = CarAudioState.Starting;
            }
            if (Input.GetKeyUp(KeyCode.Space))
            {
                CurrentAudioState = CarAudioState.StartEngine;
            }
        }
    }
}
