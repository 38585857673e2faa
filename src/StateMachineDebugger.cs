using UnityEngine;

/// <summary>
/// Debug trace of a droid's state machine: with debugIA on, DroidStateMaster.Notify sends every
/// state change here and it goes to the log with the droid's name.
/// </summary>
public class StateMachineDebugger : MonoBehaviour
{
	private Transform _transform;

	/// <summary>
	/// t is the droid's root, whose name heads each line.
	/// </summary>
	public void SetTransform(Transform t)
	{
		_transform = t;
	}

	public void Notify(string stateFrom, string str)
	{
		Debug.Log(string.Format("{0} [{1}] {2}", _transform.name, stateFrom, str));
	}
}
