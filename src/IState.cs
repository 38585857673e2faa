/*
 * State contract: activation flag, StateMaster link, enter and leave hooks, heavy update,
 * read-only Name.
 */
using UnityEngine;

public interface IState
{
	void SetActive(bool active);
	void SetStateManager(StateMaster sm);
	void EnterState();
	void LeaveState();
	void HeavyUpdate();
	string Name { get; }
}
