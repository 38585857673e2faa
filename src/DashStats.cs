/*
 * Inspector-set dash values; all three fields default to zero.
 */
using UnityEngine;

public class DashStats : MonoBehaviour {
	
		//Stats
		public float dashSpeed;
		public float dashDistance;
	
		//Dash Attack
		public float dashDamage;
}
