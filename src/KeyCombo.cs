/*
 * Tracks one key sequence: each key in comboKeys must come within cooldown seconds of the previous
 * one, or progress restarts. A completed combo is held until ComboComplete is read, or until
 * resetCooldown more seconds pass after the cooldown runs out.
 */
using UnityEngine;

/// <summary>
/// Sequência de teclas precionadas validando um comando.
/// </summary>
public class KeyCombo : MonoBehaviour {
	public int ID;
	public string[] comboKeys;
	public float cooldown = 0.5f;
	public float resetCooldown = 1.0f;
	private float currentCooldown;
	public int currentKey;
	private float currentResetCooldown;
	private bool comboComplete;
	private float lastSign;
	
	public void Start(){
		currentCooldown = cooldown;
		currentResetCooldown = resetCooldown;
	}
	
	public void Update(){
		if(!comboComplete && Input.GetKeyDown(comboKeys[currentKey])){
			currentCooldown = cooldown;
			currentKey += currentKey >= comboKeys.Length ? 0 : 1;
			if(currentKey == comboKeys.Length){
				comboComplete = true;
				currentKey = 0;
			}
		}
		
		// For example, with cooldown 0.5 and resetCooldown 1.0, a finished combo stays readable
		// for about 1.5 s after its last key.
		currentCooldown -= Time.deltaTime;
		if(currentCooldown < 0){
			currentCooldown = 0;
			if(!comboComplete){
				currentKey = 0;
			}else{
				currentResetCooldown -= Time.deltaTime;
				if(currentResetCooldown < 0){
					currentKey = 0;
					comboComplete = false;
					currentResetCooldown = resetCooldown;
				}
			}
		}
	}
	
	/// <summary>
	/// Reading consumes the completion: a true result clears it, so only the first reader sees it.
	/// </summary>
	public bool ComboComplete{
		get{ 
			if(comboComplete){
				currentKey = 0;
				comboComplete = false;
				currentResetCooldown = resetCooldown;
				return true;
			}
			return false;
		}
	}
	
}
