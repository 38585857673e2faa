/*
 * When the player enters this trigger, points the player's hover state at this object's collider
 * and switches the player into hover.
 */
using UnityEngine;

public class SuperGravitationalFloorHoleElevator : MonoBehaviour {
	private float _v0;
	private bool _onTrigger;
	private Transform _playerTransform;
	private float _holeYPos;
	private int _soundId;
	private float _accumTime;

	void OnTriggerEnter(Collider collider){
		if (collider.gameObject.tag == "Player"){
			PlayerStateMaster psm = collider.gameObject.GetComponent(typeof(PlayerStateMaster)) as PlayerStateMaster;
			// Each state named HOVER gets this collider before the switch, so the collider is set
			// when hover starts.
			foreach (BaseState state in psm.States){
				if (state.Name == State.HOVER){
					(state as Hover).currentCollider = gameObject.collider;
				}
			}
			
			psm.currentState.SwapState(State.HOVER);
		}
	}
	void OnTriggerStay(Collider collider){
		if (_onTrigger){
			
		}
	}
	void OnTriggerExit(Collider collider){
		
		
	}
}
