/** 
 * Nos indica quién se ha llevado la victoria en la última misión.
 */
public enum LevelConqueror {
	/// <summary>
	/// Shares 0 and 1 with Team's REPUBLIC and SEPARATIST. TIE (2) has no Team counterpart.
	/// </summary>
	LIGHT = 0,
	DARK = 1,
	TIE = 2
};
