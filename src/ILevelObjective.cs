/// <summary>
/// Interfaz que deben de implementar los objetos que sean el objetivo de una misión.
/// </summary>
public interface ILevelObjective
{	
	
	/// <summary>
	/// Consulta el tipo de objetivo.
	/// </summary>
	/// <returns>
	/// Tipo del objetivo.
	/// </returns>
	ObjectiveType GetObjectiveType();
	
	/// <summary>
	/// Indica si el objetivo ha sido finalizado.
	/// </summary>
	/// <returns>
	/// true si el objetivo ha finalizado.
	/// </returns>
	bool IsObjectiveDone();
	
}
