/*
 * Per-upgrade lookup tables, each holding three entries in the OFF, NORMAL, PLUS order noted
 * below, so valid indices are 0 to 2; lifeEnergy[2] is 130.
 */
using UnityEngine;

public class UpgradeStats : MonoBehaviour {
	//c = category (1 .. 3)
	
	//inicializamos vectores que gobiernan las propiedades del tssukumo
	//OFF  	NORMAL  	 PLUS  

	public int[] lifeEnergy = new int[]{100, 115, 130};
	public float[] firstHitDamage = new float[]{50, 50, 75};
	public float[] secondHitDamage = new float[]{50, 50, 75};
	public float[] thirdHitDamage = new float[]{100, 100, 150};
	public float[] laserHitReflection = new float[]{0.7f, 0.8f, 0.99f};
	public float[] jumpThrust = new float[]{0, 1.4f, 2};
	
	public float[] forceDamage = new float[]{20, 25, 35};
	public float[] forceFromAvatarRadio = new float[]{4, 5, 6};
	public float[] forceFromEnemyRadio = new float[]{4, 5, 6};
	/// <summary>
	/// This value falls as the level rises, reaching 0 at PLUS.
	/// </summary>
	public float[] forceChargeSpeed = new float[]{0.4f, 0.2f, 0};
}
