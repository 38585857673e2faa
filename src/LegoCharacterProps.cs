/*
 * Stores a character's team, which CharacterManager uses for sorting.
 */
using UnityEngine;

public class LegoCharacterProps : MonoBehaviour 
	{
	public Team 		team;
	}
