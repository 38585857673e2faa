using UnityEngine;

/** 
 * Interfaz que ha de implementar el motor de fisica de rotura de los objetos.
 */
public interface IBreakable
{
	/// <summary>
	/// Damage is a float here, while IDamageable reports energy as an int.
	/// </summary>
	void HitObject(float damage);
	
	void Destroy();
}
