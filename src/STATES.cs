/// <summary>
/// Player state ids as the hero's states name themselves and each other; each is the id
/// PlayerStateMaster gives that state.
/// </summary>
public class STATES
{
	public const int IDLE        = PlayerStateMaster.IDLE;
	public const int RUN         = PlayerStateMaster.RUN;
	public const int JUMP        = PlayerStateMaster.JUMP;
	public const int ATTACK      = PlayerStateMaster.COMBO;
	public const int STUN        = PlayerStateMaster.STUN;
	public const int DEATH       = PlayerStateMaster.DEATH;
	public const int RESPAWN     = PlayerStateMaster.RESPAWN;
	public const int FALL        = PlayerStateMaster.FALL;
	public const int AIR_ATTACK  = PlayerStateMaster.AIR_ATTACK;
	public const int WINK        = PlayerStateMaster.WINK;
	public const int DASH_ATTACK = PlayerStateMaster.DASH;
	public const int FORCE       = PlayerStateMaster.FORCE;
	public const int HOVER       = PlayerStateMaster.HOVER;
}
