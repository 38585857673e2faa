/*
 * Run scales normalized raw input by runSpeed while keeping vertical speed. It returns to Idle
 * when both raw axes read zero and swaps to Jump, Attack, DashAttack or Force on those inputs.
 */
using UnityEngine;

public class Run : BaseState
{
    MoveStats _ms;

    public Run ()
    {

    }

    public override void Awake ()
    {
        base.Awake ();

    }

    public override void Start ()
    {
        _name = STATES.RUN;
        _ms = player.GetComponent (typeof(MoveStats)) as MoveStats;
    }

    public override void DoJump ()
    {
        SwapState (STATES.JUMP);
    }

    public override void Attack ()
    {
        SwapState (STATES.ATTACK);
    }

    public override void DashAttack ()
    {
        SwapState (STATES.DASH_ATTACK);
    }

    public override void Force ()
    {
        SwapState (STATES.FORCE);
    }

    public override void Move ()
    {
        // y is kept so that normalizing affects only the horizontal direction.
        float y = direction.y;

        direction.x = Input.GetAxisRaw ("Horizontal");
        direction.y = 0;
        direction.z = Input.GetAxisRaw ("Vertical");
        direction.Normalize ();

        direction = direction * _ms.runSpeed;

        direction.y = y;
    }

    public override void FixedUpdate ()
    {
        float x = Input.GetAxisRaw ("Horizontal");
        float z = Input.GetAxisRaw ("Vertical");

        // Checked every fixed step, so letting go of the stick ends the run.
        if (x == 0f && z == 0f)
            SwapState (STATES.IDLE);
    }
}
