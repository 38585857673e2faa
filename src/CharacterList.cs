/// <summary>
/// The two Republic hero ids, as CharacterProgress tests them to pick a character's team.
/// </summary>
public enum CharacterList
{
	JEDI = 0,
	OBI_WAN
}
