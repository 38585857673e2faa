/** 
 * Tipos de sable - coinciden con los nombres de los materiales
 **/
public enum SaberMaterials{
	/// <summary>
	/// Renaming a member would require renaming the matching material as well.
	/// </summary>
	BLUE = 0,
	GREEN = 1,
	ORANGE = 2,
	PURPLE = 3,
	RED = 4,
	YELLOW = 5
};
