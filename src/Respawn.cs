using UnityEngine;

public class Respawn : BaseState
{
    enum CameraState
    {
        DISABLE_SMOOTH,
        WAITING_TO_LOCATE,
        LOCATING,
        WAITING_RESPAWN
    }


    /// <summary>
    /// Durations, in seconds, for the respawn camera phases.
    /// </summary>
    const float TIME_WAIT_TO_LOCATE = 0.5f;
    const float TIME_WAIT_TO_RESPAWN = 0f;
    const float TIME_LOCATING = 2f;


    Camera _gameCamera;
    CameraState _camState;
    float _accumTime;
    Vector3 posFrom, posTo;
    Vector3 _checkpointPos;
    SmoothFollow _follow;

    public Respawn ()
    {
    }

    public override void Falling ()
    {
    }

    public override void Awake ()
    {
        base.Awake ();

    }

    public override void Start ()
    {
        _name = STATES.RESPAWN;
    }

    public override void Wake ()
    {
        // The camera sequence restarts from its first phase on every respawn.
        _camState = CameraState.DISABLE_SMOOTH;
        _accumTime = 0f;
        direction = Vector3.zero;
    }

    /// <summary>
    /// Stops the follow camera, waits, puts the hero on the ground at the closest checkpoint while
    /// the camera pans there, gives the camera back to the follow script, then returns to Idle.
    /// </summary>
    public override void Update ()
    {
        _accumTime += Time.deltaTime;
        switch (_camState) {
        case CameraState.DISABLE_SMOOTH:
            _follow = Object.FindObjectOfType (typeof(SmoothFollow)) as SmoothFollow;
            _follow.SetEnable (false);
            _gameCamera = _follow.camera;
            posFrom = _gameCamera.transform.position;
            _checkpointPos = CheckpointMaster.instance.GetClosestCheckpoint (player.transform.position);
            _accumTime = 0f;
            _camState = CameraState.WAITING_TO_LOCATE;
            break;
        case CameraState.WAITING_TO_LOCATE:
            if (_accumTime >= TIME_WAIT_TO_LOCATE) {
                // Stands the hero on the level floor (layer 20) below the checkpoint, as at the
                // room's spawn point.
                RaycastHit hit;
                if (Physics.Raycast (_checkpointPos + Vector3.up * 50f, Vector3.down, out hit, 100f, 1 << 20))
                    _checkpointPos.y = hit.point.y + _controller.height / 2 + 0.1f;
                player.transform.position = _checkpointPos;
                // The pan ends where the follow script would place the camera for the hero.
                _follow.LocateCamera (player);
                posTo = _gameCamera.transform.position;
                _gameCamera.transform.position = posFrom;
                _accumTime = 0f;
                _camState = CameraState.LOCATING;
            }
            break;
        case CameraState.LOCATING:
            _gameCamera.transform.position = Vector3.Lerp (posFrom, posTo, _accumTime / TIME_LOCATING);
            if (_accumTime >= TIME_LOCATING) {
                _follow.SetEnable (true);
                _accumTime = 0f;
                _camState = CameraState.WAITING_RESPAWN;
            }
            break;
        case CameraState.WAITING_RESPAWN:
            if (_accumTime >= TIME_WAIT_TO_RESPAWN)
                SwapState (STATES.IDLE);
            break;
        }
    }
}
