/** 
 * Nos indica en qué estado está una misión: si está disponible y en qué grado de completitud o si está bloqueada.
 */
public enum LevelStatus {
	/// <summary>
	/// AVAILABLE is zero, so a default LevelStatus means available.
	/// </summary>
	AVAILABLE = 0,
	LOCKED = 1,
	COMING_SOON = 2
};
