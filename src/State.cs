/// <summary>
/// Player state id that the hover lift looks for and swaps to.
/// </summary>
public class State
{
	public const int HOVER = PlayerStateMaster.HOVER;
}
