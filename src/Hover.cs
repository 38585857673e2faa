/*
 * Floats the player inside a vertical field bounded by currentCollider, with gravity turned off.
 * Update steers horizontally at air speed. SEARCH_MID eases toward a point one unit below the
 * collider's top; the state then bobs between that point minus and plus hoverRange, with vertical
 * speed clamped to hoverMaxSpeed. TriggerExit ends the hover by swapping to Fall.
 */
using UnityEngine;

public class Hover : BaseState
{
    /// <summary>
    /// Must be assigned before Wake, which plays the loop sound at its position, and is read every
    /// Update.
    /// </summary>
    public Collider currentCollider;

    MoveStats _ms;

    enum SubState
    {
        SEARCH_MID,
        GO_DOWN,
        GO_UP
    }

    SubState state;
    float _velocity;
    int _soundId;

    CharacterController _cc;
    Transform _playerTransform;

    public Hover ()
    {
    }

    public override void Awake ()
    {
        base.Awake ();
        _name = STATES.HOVER;
        _gravityDriven = false;
        _ms = player.GetComponent (typeof(MoveStats)) as MoveStats;
        _cc = player.GetComponent (typeof(CharacterController)) as CharacterController;
    }

    public override void Wake ()
    {
        _actionMatcher.matchCaps.Add ((int)ACTION.FALL);

        state = SubState.SEARCH_MID;

        // The sound id is kept so that Sleep can stop this loop.
        _soundId = SoundManager.PlaySound (currentCollider.transform.position, SndId.SND_PLASMA_ELEVATOR_LOOP);

        _playerTransform = player.transform;
    }

    public override void Sleep ()
    {
        base.Sleep ();
        direction = Vector3.zero;
        _actionMatcher.matchCaps.Clear ();

        SoundManager.StopSound (_soundId);
    }

    public override void Hoving ()
    {
    }

    public override void Falling ()
    {
    }

    public override void Update ()
    {
        direction.x = Input.GetAxisRaw ("Horizontal");
        direction.y = 0f;
        direction.z = Input.GetAxisRaw ("Vertical");
        direction.Normalize ();
        direction = direction * _ms.airSpeed;

        Vector3 playerY = Vector3.zero;
        playerY.y = player.transform.position.y;

        Vector3 colliderMax = Vector3.zero;
        // The target height is one unit below the top of the field.
        colliderMax.y = currentCollider.bounds.max.y - 1;
        switch (state) {
        case SubState.SEARCH_MID:
            // The absolute SmoothDamp result, clamped to 0..hoverMaxSpeed, becomes the vertical
            // speed. The sign comes from which side of the target the player is on.
            direction.y = Mathf.SmoothDamp (player.transform.position.y, colliderMax.y, ref _velocity, 0.5f);
            float dirY = (colliderMax.y - player.transform.position.y > 0f) ? 1 : -1;
            direction.y = Mathf.Clamp (Mathf.Abs (direction.y), 0f, _ms.hoverMaxSpeed);
            direction.y *= dirY;

            // Within 0.1 of the target, bobbing starts in the direction currently being moved.
            if (Vector3.Distance (playerY, colliderMax) < 0.1f)
                state = (direction.y > 0f) ? SubState.GO_UP : SubState.GO_DOWN;
            break;
        case SubState.GO_DOWN:
            // GO_DOWN aims hoverRange below the centre height and turns to GO_UP once the player
            // drops below it.
            colliderMax.y = colliderMax.y - _ms.hoverRange;
            direction.y = Mathf.SmoothDamp (player.transform.position.y, colliderMax.y, ref _velocity, 1f);

            direction.y = Mathf.Clamp (Mathf.Abs (direction.y), 0f, _ms.hoverMaxSpeed);
            direction.y *= -1;

            if (playerY.y < colliderMax.y) {
                state = SubState.GO_UP;
            }
            break;
        case SubState.GO_UP:
            // GO_UP mirrors GO_DOWN, turning back once the player rises above centre plus
            // hoverRange.
            colliderMax.y = colliderMax.y + _ms.hoverRange;
            direction.y = Mathf.SmoothDamp (player.transform.position.y, colliderMax.y, ref _velocity, 1f);

            direction.y = Mathf.Clamp (Mathf.Abs (direction.y), 0f, _ms.hoverMaxSpeed);

            if (playerY.y > colliderMax.y) {
                state = SubState.GO_DOWN;
            }
            break;
        }
    }

    public void TriggerExit ()
    {
        SwapState (STATES.FALL);
    }
}
