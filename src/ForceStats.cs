using UnityEngine;

/// <summary>
/// Defaults only; values saved on the component in a scene or prefab take precedence.
/// </summary>
public class ForceStats : MonoBehaviour {
	//Force attack
	
	// max dist from player to projectile colliding to force explosion
	public float forceFromPlayerRadius = 8f;
	public float forceFromEnemyRadius = 2f;
	public float forceDamage = 20f;
	public float forceChargeTimer = 3f;	//How long does the force projectile "live"
	public float forceFadeFX = 0.3f;
}
