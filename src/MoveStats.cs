using UnityEngine;

/// <summary>
/// Only the fields from firstJumpForce on have defaults; runSpeed, airSpeed, jumpSpeed, jumpBreak
/// and gravity stay 0 unless set in the Inspector.
/// </summary>
public class MoveStats : MonoBehaviour {
	
		//Run
		public float runSpeed;

		//Air move.Acceleration while jumping
		public float airSpeed;
	
		//Jump
		public float jumpSpeed;

		//Airbreak when releasing jump key
		public float jumpBreak;
	
		//Add gravity
		public Vector3 gravity;

		//First jump force
		//we force the first jump to activate riser when you jump but the base force is all on ForceJump of RiseToJump script
		public float firstJumpForce = 8;
		/// <summary>
		/// Defaults to 5, below the 8 of the first jump.
		/// </summary>
		public float secondJumpForce = 5;

		public float deathCooldown = 3;

		//Move speed when stunned
		public float stunSpeed = 1;

		public float hoverMaxSpeed = 1.5f;
		public float hoverRange = 0.5f;
}
