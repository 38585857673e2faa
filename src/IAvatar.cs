using UnityEngine;

/** 
 * Define un interfaz que han de implementar los personajes.
 */
public interface IAvatar
{
	/// <summary>
	/// Pairs with GetAction to walk a character's actions by index.
	/// </summary>
	int GetActionCount();
	
	Action GetAction(int idx);
}
