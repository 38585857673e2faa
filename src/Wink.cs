/*
 * Wink stands still with the WINK action and returns to Idle once the "complicity02" clip passes
 * its length; Sleep removes only WINK from the caps.
 */
using UnityEngine;

public class Wink : BaseState
{
    public Wink ()
    {
    }

    public override void Awake ()
    {
        base.Awake ();
        _name = STATES.WINK;
    }

    public override void Wake ()
    {
        _actionMatcher.matchCaps.Add ((int)ACTION.WINK);
        direction = Vector3.zero;
    }

    public override void Sleep ()
    {
        base.Sleep ();
        _actionMatcher.matchCaps.Remove ((int)ACTION.WINK);
    }

    public override void Falling ()
    {
    }

    public override void LateUpdate ()
    {
        float total = _actionMatcher.avatarAnimation ["complicity02"].length;
        float current = _actionMatcher.avatarAnimation ["complicity02"].time;

        if (current > total) {
            SwapState (STATES.IDLE);
        }
    }
}
