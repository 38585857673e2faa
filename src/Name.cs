/// <summary>
/// Player state ids as BaseState, Combo, Dash and AirAttack name them; each is the id
/// PlayerStateMaster gives that state.
/// </summary>
public enum Name
{
	IDLE        = PlayerStateMaster.IDLE,
	RUN         = PlayerStateMaster.RUN,
	COMBO       = PlayerStateMaster.COMBO,
	STUNNED     = PlayerStateMaster.STUN,
	DEATH       = PlayerStateMaster.DEATH,
	FALLING     = PlayerStateMaster.FALL,
	AIR_ATTACK  = PlayerStateMaster.AIR_ATTACK,
	TAUNT       = PlayerStateMaster.WINK,
	DASH_ATTACK = PlayerStateMaster.DASH,
	HOVING      = PlayerStateMaster.HOVER,
	/// <summary>
	/// A jump out of a dash is an ordinary first jump; there is no state of its own.
	/// </summary>
	DASH_JUMP   = PlayerStateMaster.JUMP
}
