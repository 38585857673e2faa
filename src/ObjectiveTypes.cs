/// <summary>
/// Tipos de objetivo posibles de una misión.
/// </summary>
public enum ObjectiveTypes  {
	/// <summary>
	/// Numbers do not match ObjectiveType. DESTROY is 1 here but 2 there, so never cast one to the
	/// other.
	/// </summary>
	BUILD = 0,
	DESTROY = 1,
	KILL_EM_ALL = 2
}
