/*
 * Handles airborne falling: Move steers with raw input at MoveStats air speed while keeping the
 * current vertical speed, and attack, jump and landing swap to AirAttack, Jump and Idle.
 */
using UnityEngine;

public class Fall : BaseState
{
    MoveStats _ms;

    public Fall ()
    {

    }

    public override void Awake ()
    {
        base.Awake ();
        _name = STATES.FALL;
    }

    public override void Start ()
    {
        _ms = player.GetComponent (typeof(MoveStats)) as MoveStats;
    }

    public override void Falling ()
    {

    }

    public override void Move ()
    {
        // y is saved and restored so that normalizing and scaling apply only to the horizontal
        // input. Input (1,0,1) becomes (0.707,0,0.707) times airSpeed, with the old fall speed
        // kept.
        float y = direction.y;

        direction.x = Input.GetAxisRaw ("Horizontal");
        direction.y = 0;
        direction.z = Input.GetAxisRaw ("Vertical");
        direction.Normalize ();

        direction = direction * _ms.airSpeed;

        direction.y = y;
    }

    public override void Wake ()
    {
        // Sleep removes only FALL, leaving any other caps in place.
        _actionMatcher.matchCaps.Add ((int)ACTION.FALL);
    }

    public override void Sleep ()
    {
        base.Sleep ();
        _actionMatcher.matchCaps.Remove ((int)ACTION.FALL);
    }

    public override void Attack ()
    {
        SwapState (STATES.AIR_ATTACK);
    }

    public override void DoJump ()
    {
        SwapState (STATES.JUMP);
    }

    public override void OnGround ()
    {
        SwapState (STATES.IDLE);
    }
}
