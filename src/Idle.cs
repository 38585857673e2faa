/*
 * Idle clears horizontal movement on entry, faces forward, and hands move, jump, attack and force
 * input to their states.
 */
using UnityEngine;

public class Idle : BaseState
{
    public Idle ()
    {
        _name = STATES.IDLE;
    }

    public override void Wake ()
    {
        direction.x = 0;
        direction.z = 0;
        lookForward = true;
    }

    public override void Move ()
    {
        SwapState (STATES.RUN);
    }

    public override void DoJump ()
    {
        SwapState (STATES.JUMP);
    }

    public override void Attack ()
    {
        SwapState (STATES.ATTACK);
    }

    public override void Force ()
    {
        SwapState (STATES.FORCE);
    }
}
