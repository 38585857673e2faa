/*
 * Deactivates every listed lobby object, together with all of its children, when DisableLobby is
 * called.
 */
using UnityEngine;

public class LobbySceneManager : MonoBehaviour {
	
	public GameObject[] objsToDisable;
	
	public void DisableLobby () {
		for(int i=0; i<objsToDisable.Length; i++) {
			objsToDisable[i].SetActiveRecursively(false);
		}
	}
	
}
