/// <summary>
/// Action caps the hero's states set on ActionMatcher.matchCaps, and PlayerAvatar keys its clips
/// to. The Caps.COMBO_*, DASH_* and JUMP_ATTACK_* ids share the same cap set and follow on from
/// FORCE_RELEASE.
/// </summary>
public enum ACTION
{
	JUMP = 0,
	JUMP_MULTIPLE,
	FALL,
	STUN,
	STUN_RECOVER,
	DEATH,
	DEATH_POST,
	WINK,
	FORCE,
	FORCE_LOOP,
	FORCE_RELEASE
}
