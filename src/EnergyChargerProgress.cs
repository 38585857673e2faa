using UnityEngine;

/// <summary>
/// Provides a representation of the progress of the charging in the EnergyCharger
/// </summary>
public class EnergyChargerProgress : MonoBehaviour
{
	public GameObject[] lights;
	public Color lightOn;
	public Color lightOff;

	public void SetChargerLevel(float energy, float maxEnergy)
	{
		if (lights == null)
			return;

		// Rounds to the nearest LED: 10 lights at 34% lights 3, at 35% lights 4; maxEnergy must be
		// non-zero.
		int numLedsToLit = System.Convert.ToInt32((energy * lights.Length) / (maxEnergy));

		for (int i = 0; i < numLedsToLit; ++i)
		{
			// Energy above maxEnergy would index past the array.
			lights[i].renderer.material.color = lightOn;
		}

		for (int i = numLedsToLit; i < lights.Length; ++i)
		{
			lights[i].renderer.material.color = lightOff;
		}
	}
}
