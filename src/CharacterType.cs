/// <summary>
/// Hero ids under the roster's first names; each value is the same slot as in Characters
/// (YODA = OBIWAN, OBI_WAN = ANAKIN, CAPTAIN_REX = ASAJJ, GENERAL_GRIEVOUS = DOOKU). The first
/// two are the Republic heroes; OBI_WAN and CAPTAIN_REX are the ones open from the start.
/// </summary>
public enum CharacterType
{
	YODA = 0,
	OBI_WAN,
	CAPTAIN_REX,
	GENERAL_GRIEVOUS
}
