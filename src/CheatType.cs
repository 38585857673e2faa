/// <summary>
/// Nine cheat options, explicitly numbered 0 to 8 with no gaps between values.
/// </summary>
public enum CheatType {
	RED_SABER = 0,
	DUAL_SABER = 1,
	GREEN_SABER = 2,
	DARK_FORCE = 3,
	BIGHEADS = 4,
	MEGAFORCE = 5,
	BERSERKER = 6,
	TRIPLEJUMP = 7,
	AUTOREGEN = 8
};
