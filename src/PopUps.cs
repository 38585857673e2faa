/// <summary>
/// Listado de pop ups utilizados en el juego.
/// </summary>
public enum PopUps {
	
	/// <summary>
	/// This is the only member and also the zero default.
	/// </summary>
	MISSION_OBJECTIVE = 0,
	
};
