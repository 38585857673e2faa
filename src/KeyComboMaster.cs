/*
 * Answers combo queries for the KeyCombo components on this same object, reachable through the
 * static instance set in Awake. Start collects those components. GetCombo returns the first match
 * by ID and consumes its completion, or false before Start or for an unknown ID.
 */
using UnityEngine;

public class KeyComboMaster : MonoBehaviour {
	public const int LEFT_DASH = 0;
	public const int RIGHT_DASH = 1;
	public const int UP_DASH = 2;
	public const int DOWN_DASH = 3;
	KeyCombo[] combos;
	public static KeyComboMaster instance; 
	
	void Awake(){
		KeyComboMaster.instance = this;
	}
	
	void Start(){
		Component[] temp = GetComponents(typeof(KeyCombo));
		int count = temp.Length;
		combos = new KeyCombo[count];
		for(int i = 0 ; i < count ; ++i){
			combos[i] = temp[i] as KeyCombo;
		}
	}
	
	public bool GetCombo(int id){
		if(combos == null) return false;
		for(int i = 0 ; i < combos.Length ; ++i){
			if(combos[i].ID == id){
				return combos[i].ComboComplete;
			}
		}
		
		return false;
	}
}
