using UnityEngine;

/// <summary>
/// A droid's patrol state. It extends IState so StateMaster registers it with the other states.
/// </summary>
public interface IPatrolBehaviour : IState
{
	/// <summary>
	/// The point of the patrol route the droid heads for; false when it has no route.
	/// </summary>
	bool GetNextPatrolPoint(out Vector3 pos);
}
