/*
 * Stun pushes the player backwards at stunSpeed with the STUN animation. Stunned and Falling are
 * overridden with empty bodies. LateUpdate waits for the current clip to end twice: first it
 * switches to STUN_RECOVER and stops moving, then it swaps to Idle.
 */
using UnityEngine;

public class Stun : BaseState
{
    MoveStats _ms;

    public Stun ()
    {
    }

    public override void Awake ()
    {
        base.Awake ();
        lookForward = false;
        _ms = player.GetComponent (typeof(MoveStats)) as MoveStats;
    }

    public override void Start ()
    {
        _name = STATES.STUN;
    }

    public override void Falling ()
    {
    }

    public override void Stunned ()
    {
    }

    public override void Wake ()
    {
        direction = player.transform.forward * -_ms.stunSpeed;
        direction.y = 0f;
        _actionMatcher.matchCaps.Add ((int)ACTION.STUN);
    }

    public override void Sleep ()
    {
        base.Sleep ();
        _actionMatcher.matchCaps.Clear ();
    }

    public override void LateUpdate ()
    {
        float total = _actionMatcher.avatarAnimation [_actionMatcher.currentAnimName].length;
        float current = _actionMatcher.avatarAnimation [_actionMatcher.currentAnimName].time;

        if (current > total) {
            // If STUN is still in the caps, the hit clip has just ended; otherwise the recovery
            // clip has, and the stun is over.
            if (_actionMatcher.matchCaps.Contains ((int)ACTION.STUN)) {
                _actionMatcher.matchCaps.Remove ((int)ACTION.STUN);
                _actionMatcher.matchCaps.Add ((int)ACTION.STUN_RECOVER);
                direction = Vector3.zero;
            } else {
                SwapState (STATES.IDLE);
            }
        }
    }
}
