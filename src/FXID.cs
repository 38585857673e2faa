/// <summary>
/// Effect identifiers; values after FORCE_ENEMY continue implicitly, so EXPLOSION_GENERIC is 5.
/// </summary>
public enum FXID {
	FORCE_CHARGE = 0,
	FORCE_ENEMY = 1,
	FORCE_EXPLODE,
	FORCE_DARK_CHARGE,
	FORCE_DARK_EXPLODE,
	EXPLOSION_GENERIC
};
