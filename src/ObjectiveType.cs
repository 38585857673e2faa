/// <summary>
/// Tipos de objetivo posibles de una misión.
/// </summary>
public enum ObjectiveType
{
	/// <summary>
	/// Values are implicit from zero. They differ from ObjectiveTypes, where BUILD is 0 rather than
	/// 1.
	/// </summary>
	GO_TO_POINT,
	BUILD,
	DESTROY,
	KILLEM_ALL,
	FIND,
	SWITCH,
	SURVIVE,
	
}
