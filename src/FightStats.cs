/*
 * Inspector-exposed combat settings; only airAttackRadius, airAttackConeSight and airAttackSpeed
 * have nonzero defaults.
 */
using UnityEngine;

public class FightStats : MonoBehaviour
{

		//Saber particles
		public GameObject saber1;
		public GameObject saber2;

		//Shoot Reflection
		public float shootReflectionAngle;
		public float shootReflectionHitProb;

		//Air attack
		public float airAttackRadius = 5;
		public float airAttackConeSight = 90;
		public float airAttackSpeed = 5;

		public Vector3 airAttackForce;
}
