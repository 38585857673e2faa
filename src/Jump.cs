/*
 * Handles first and repeated jumps. Wake picks a jump height and sets the target finalY.
 * FixedUpdate pushes y toward finalY with a force proportional to the remaining distance, turns
 * downward once within jumpBreak of the top, and switches the animation to FALL when the
 * controller starts descending. The jump ends with Idle on landing or Fall on hitting a ceiling.
 * jumpCount limits how often DoJump may start another jump.
 */
using UnityEngine;

public class Jump : BaseState
{
    float _jumpForce;
    float _jumpDir;
    bool _doOnce = false;
    MoveStats _ms;
    UpgradeStats _upgradeStats;
    float _jumpMax;

    /// <summary>
    /// Jumps in the current airborne sequence; reset by a jump from the ground and on landing.
    /// </summary>
    float jumpCount;

    bool _maxReached;
    float finalY;
    float currentY;

    bool _stillInContactWithFloor;

    public Jump ()
    {
    }

    public override void Awake ()
    {
        base.Awake ();
    }

    public override void Start ()
    {
        _name = STATES.JUMP;
        _gravityDriven = false;
        _ms = player.GetComponent (typeof(MoveStats)) as MoveStats;
        speed = _ms.airSpeed;
        _upgradeStats = player.GetComponent (typeof(UpgradeStats)) as UpgradeStats;
    }

    public override void Wake ()
    {
        _maxReached = false;
        _jumpForce = 0;
        // Entering from Jump or Fall counts as an air jump, using the second jump force or the
        // upgrade thrust.
        if (_lastState.Name == STATES.JUMP || _lastState.Name == STATES.FALL) {
            _jumpMax = _ms.secondJumpForce;
            if (PlayerSession.IsLoaded ())
                _jumpMax = _upgradeStats.jumpThrust [PlayerSession.characterPrg [PlayerSession.selectedCharacter].jumpUpgrades];
            _actionMatcher.matchCaps.Remove ((int)ACTION.JUMP);
            _actionMatcher.matchCaps.Add ((int)ACTION.JUMP_MULTIPLE);
            // Entering from Fall adds an extra count. From Fall with 0: 0, then +1, then +1 below
            // = 2, so only TRIPLEJUMP or WINGS allow another jump.
            jumpCount += (_lastState.Name == STATES.FALL) ? 1 : 0;
            SoundManager.PlaySound (player.transform.position, SndId.SND_JUMP_DOUBLE);
        } else {
            SoundManager.PlaySound (player.transform.position, SndId.SND_JUMP);
            jumpCount = 0;
            _jumpMax = _ms.firstJumpForce;
            _actionMatcher.matchCaps.Add ((int)ACTION.JUMP);
        }
        // The count grows by one and stays at 3. Trace: ground jump 0 to 1, double jump 1 to 2,
        // triple jump 2 to 3, after that 3.
        jumpCount = jumpCount + ((jumpCount > 2f) ? 0 : 1);
        _doOnce = false;
        currentY = player.transform.position.y;
        finalY = currentY + _jumpMax;
        direction = Vector3.zero;
        _stillInContactWithFloor = true;
    }

    public override void Move ()
    {
        float y = direction.y;

        direction.x = Input.GetAxisRaw ("Horizontal");
        direction.y = 0;
        direction.z = Input.GetAxisRaw ("Vertical");
        direction.Normalize ();

        direction = direction * _ms.airSpeed;

        direction.y = y;
    }

    public override void Sleep ()
    {
        base.Sleep ();
        _actionMatcher.matchCaps.Clear ();
    }

    public override void DoJump ()
    {
        bool unlimitedJump = CheatMaster.instance.HasCheatEnabled ("TRIPLEJUMP");
        bool wingsActives = CheatMaster.instance.HasCheatEnabled ("WINGS");

        // Allowed at count 1 (double jump), at 2 with TRIPLEJUMP, and at any count with WINGS.
        if (jumpCount == 1 || (unlimitedJump && jumpCount == 2) || wingsActives) {
            if (PlayerSession.IsLoaded ()) {
                SwapState (STATES.JUMP);
            } else {
                SwapState (STATES.JUMP);
            }
        }
    }

    public override void Attack ()
    {
        SwapState (STATES.AIR_ATTACK);
    }

    public override void Falling ()
    {
    }

    public override void FixedUpdate ()
    {
        Vector3 toLook;
        // Once within jumpBreak of the top, _maxReached latches and the jump turns downward.
        if (player.transform.position.y >= finalY - _ms.jumpBreak && !_maxReached) {
            _jumpForce = 0;
            _maxReached = true;
        }
        if (!_maxReached)
            _jumpDir = 1;
        else
            _jumpDir = -1;
        // Force is recomputed every step. With finalY 10, y 6 and jumpSpeed 3 it is 12, applied
        // upward before the peak and downward after it.
        _jumpForce = (finalY - player.transform.position.y) * _ms.jumpSpeed;
        // Turns 20% toward the horizontal velocity each step, only while moving horizontally.
        if (_controller.velocity.x != 0 || _controller.velocity.z != 0) {
            toLook = _controller.velocity;
            toLook.y = 0;
            player.transform.rotation = Quaternion.Lerp (player.transform.rotation, Quaternion.LookRotation (toLook), 0.2f);
        }
        direction.y = (_jumpForce * _jumpDir);
        // Landing counts only after the floor contact has been lost once, so the take-off step
        // does not end the jump.
        if ((int)(_flags & CollisionFlags.Below) != 0) {
            if (!_stillInContactWithFloor) {
                SwapState (STATES.IDLE);
                jumpCount = 0;
            }
        } else {
            _stillInContactWithFloor = false;
        }
        // _doOnce makes the switch to the FALL animation happen only once per jump.
        if (!_doOnce) {
            if (_controller.velocity.y < 0f) {
                _actionMatcher.matchCaps.Remove ((int)ACTION.JUMP);
                _actionMatcher.matchCaps.Remove ((int)ACTION.JUMP_MULTIPLE);
                _actionMatcher.matchCaps.Add ((int)ACTION.FALL);
                _doOnce = true;
            }
        }
        if ((int)(_flags & CollisionFlags.Above) != 0)
            SwapState (STATES.FALL);
    }
}
