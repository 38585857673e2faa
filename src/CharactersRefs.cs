/*
 * Returns a character object by its index in an inspector-filled array.
 */
using UnityEngine;

public class CharactersRefs : MonoBehaviour {
	public GameObject[] characters;
	
	public GameObject GetCharacter (int charNum){
		return characters[charNum];
	}
}
