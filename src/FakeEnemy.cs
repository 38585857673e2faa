/*
 * Adds the parent object to the combat handler's active enemies on trigger entry and removes it on
 * exit.
 */
using UnityEngine;

public class FakeEnemy : MonoBehaviour {

	public void OnTriggerEnter () {			
		CombatHandler.instance.activeEnemies.Add(gameObject.transform.parent.gameObject);
	}
	
	public void OnTriggerExit () {			
		CombatHandler.instance.activeEnemies.Remove(gameObject.transform.parent.gameObject);
	}
}
