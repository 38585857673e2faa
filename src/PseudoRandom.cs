using UnityEngine;

/// <summary>
/// Random numbers for the game code, drawn from the engine's generator, so a run that starts the
/// same repeats the same numbers.
/// </summary>
public class PseudoRandom
{
	/// <summary>
	/// A number from 0 to 1.
	/// </summary>
	public static float GetNextSingle()
	{
		return Random.value;
	}
	
	/// <summary>
	/// A whole number from 0 to max - 1. For example, GetNextInt(3) gives 0, 1 or 2.
	/// </summary>
	public static int GetNextInt(int max)
	{
		return Random.Range(0, max);
	}
	
	/// <summary>
	/// A whole number from min to max - 1.
	/// </summary>
	public static int GetNextInt(int min, int max)
	{
		return Random.Range(min, max);
	}
}
