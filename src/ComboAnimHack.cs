/*
 * Holds inspector-tunable float settings in three sets, A, B and C, each with three numbered
 * attack values and three back values, plus dash and air attack values. The shown code only
 * declares these fields with their defaults and reads none of them.
 */
using UnityEngine;

public class ComboAnimHack : MonoBehaviour
{
	//First combo as default
	public float attackSpeedA_1 = 1.2f;
	public float attackSpeedA_2 = 1.2f;
	public float attackSpeedA_3 = 1.2f;
	
	public float backSpeedA_1 = 3f;
	public float backSpeedA_2 = 3f;
	public float backSpeedA_3 = 3f;
	
	//Second combo
	public float attackSpeedB_1 = 1.2f;
	public float attackSpeedB_2 = 1.2f;	
	public float attackSpeedB_3 = 1.2f;
	
	public float backSpeedB_1 = 3f;
	public float backSpeedB_2 = 3f;	
	public float backSpeedB_3 = 3f;
	
	//Third combo
	public float attackSpeedC_1 = 1.2f;
	public float attackSpeedC_2 = 1.2f;	
	public float attackSpeedC_3 = 1.2f;
	
	public float backSpeedC_1 = 3f;
	public float backSpeedC_2 = 3f;	
	public float backSpeedC_3 = 3f;
	
	/// <summary>
	/// Dash values are three separate steps shared by all sets, defaulting to 3, 1.5 and 1.
	/// </summary>
	public float dashStartSpeed = 3f;
	public float dashAttackSpeed = 1.5f;
	public float dashEndSpeed = 1f;

	public float airFallAttackSpeed = 3f;
	public float airGroundAttackSpeed = 2.5f;
}
