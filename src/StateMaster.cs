/*
 * Switches between IState components found under this object, keeping at most one active; an empty
 * string means no state. Awake registers each component by Name, so duplicate names throw. It also
 * deactivates each one and hands it a reference back, and ExecuteInEditMode makes this run in the
 * editor too. PushState saves the current name on a stack so PopScreen can return to it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[ExecuteInEditMode()]
public class StateMaster : MonoBehaviour
{
	public Dictionary<string, IState> _states;
	private string _current;
	private Stack<string> _stateStack;
	
	protected void Awake()
	{
		_current = string.Empty;

		var comps = GetComponentsInChildren(typeof(IState), true);
		_states = new Dictionary<string, IState>(comps.Length);

		for (int i = 0; i < comps.Length; ++i) {
			IState state = comps[i] as IState;
			_states.Add(state.Name, state);
			_states[state.Name].SetActive(false);
			_states[state.Name].SetStateManager(this);
		}
		
		_stateStack = new Stack<string>();	
	}
	
	protected void Start() 
    {
    }
	
	public void ChangeState(string sta)
	{
		if (sta != string.Empty && _states.ContainsKey(sta) == false) {
			Debug.Log(string.Format("Key {0} not contained.", sta));
			return;
		}
		
		if (_current != string.Empty) {
			_states[_current].LeaveState();
			_states[_current].SetActive(false);
		}
		
		if (sta != string.Empty) {
			_states[sta].EnterState();
			_states[sta].SetActive(true);
		}
		
		_current = sta;
	}
	
	public void ChangeToNone()
	{
		if (_current != string.Empty) {
			_states[_current].SetActive(false);
		}
		
		_current = string.Empty;
	}
	
	public void PushState(string sta)
	{
		// Pushes only when the change will succeed, so a rejected name leaves the stack untouched.
		if (_current != string.Empty && (sta == string.Empty || _states.ContainsKey(sta)))
			_stateStack.Push(_current);
		
		ChangeState(sta);
	}
	
	public void PopScreen()
	{
		// Stack.Pop throws when nothing has been pushed.
		ChangeState(_stateStack.Pop());
	}
	
	public void ClearStack()
	{
		_stateStack.Clear();
	}
	
	public string GetState()
	{
		return _current;
	}
}
