using UnityEngine;

/** 
 * Interfaz que ha de implementar los objetos que pueden recibir hits.
 */
public interface IDamageable
{
	/// <summary>
	/// from is the GameObject dealing the hit. Damage is a float, while GetEnergy returns an int.
	/// </summary>
	void Hit(GameObject from, float damage);
	
	int GetEnergy();
}
