/*
 * Inspector-set combo tuning: cooldowns, three hit damages and speeds, three odds values and air
 * damage. All default to zero except runAttackEaseSpeed, which defaults to 0.04.
 */
using UnityEngine;

public class ComboStats : MonoBehaviour {

		public float comboCooldown;
		public float attackCooldown;
	
		public float firstDamage;
		public float secondDamage;
		public float thirdDamage;
	
		public float comboSpeed1;
		public float comboSpeed2;	
		public float comboSpeed3;
	
		public float lastAttackSpeed;

		public float firstComboOdds;
		public float secondComboOdds;
		public float thirdComboOdds;
		
		public float airAttackDamage;
		
		public float runAttackEaseSpeed = 0.04f;
}
