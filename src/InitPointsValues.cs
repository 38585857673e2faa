/// <summary>
/// Starting upgrade counts handed to CharacterProgress.SetDefaultSkills; an upgrade goes up to 2.
/// </summary>
public class InitPointsValues
{
	public const int ZERO   = 0;
	public const int NORMAL = 1;
	public const int MORE   = 2;
	public const int INCR   = 2;
}
