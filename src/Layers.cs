/// <summary>
/// Layer mask helpers. Bit n of a mask stands for layer n.
/// </summary>
public class Layers
{
	/// <summary>
	/// Layers 0 to 30, except those set in mask. For example, GetAllExcept(1 << 28) has bits 0 to 30
	/// set but bit 28. Bit 31 is left out so the value stays positive: CharacterSight casts it to
	/// float and passes it to Physics.Raycast, where it lands as the distance.
	/// </summary>
	public static int GetAllExcept(int mask)
	{
		return int.MaxValue & ~mask;
	}
}
