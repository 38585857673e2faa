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
}
