/// <summary>
/// Shared random numbers for the game code. One generator serves every caller.
/// </summary>
public class PseudoRandom
{
	static System.Random _random = new System.Random();
	
	/// <summary>
	/// A number from 0 up to, but not including, 1.
	/// </summary>
	public static float GetNextSingle()
	{
		return (float)_random.NextDouble();
	}
	
	/// <summary>
	/// A whole number from 0 to max - 1. For example, GetNextInt(3) gives 0, 1 or 2.
	/// </summary>
	public static int GetNextInt(int max)
	{
		return _random.Next(max);
	}
	
	/// <summary>
	/// A whole number from min to max - 1.
	/// </summary>
	public static int GetNextInt(int min, int max)
	{
		return _random.Next(min, max);
	}
}
