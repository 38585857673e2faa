/// <summary>
/// Layer mask helpers. Bit n of a mask stands for layer n.
/// </summary>
public class Layers
{
	/// <summary>
	/// Every layer bit except those set in mask. For example, GetAllExcept(1 << 28) has all bits set
	/// but bit 28.
	/// </summary>
	public static int GetAllExcept(int mask)
	{
		return ~mask;
	}
}
