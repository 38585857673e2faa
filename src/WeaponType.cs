/// <summary>
///	Tipos de armas que utilizan los enemigos
/// </summary>
public enum WeaponType {
	
	/// <summary>
	/// NONE is 2, not zero, so a default WeaponType is BLASTER.
	/// </summary>
	BLASTER,
	HANDGUN,
	NONE
	
}
