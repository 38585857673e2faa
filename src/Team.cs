/// <summary>
/// Equipos que se enfrentan en la guerra GALACTICA, nombres coherentes con los elementos de DARK y LIGHT
/// </summary>
public enum Team
{
	/// <summary>
	/// Only the two sides are defined here, and a tie is expressed through LevelConqueror.
	/// </summary>
	REPUBLIC = 0,
	SEPARATIST = 1,
}
