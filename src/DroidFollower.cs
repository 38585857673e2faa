/*
 * Drives a droid toward the point returned by the state master's GetPositionInFormation, walking a
 * node path from DroidBrainMaster.ResolvePath with its CharacterController. EnterState and
 * findPath lock the target and reset the path cursor. Each Update first switches to Combat if an
 * enemy is in shooting sight, then advances node by node, swerves when CanMove refuses the
 * heading, repaths on a timer or at path end, or goes Idle when no path exists. SetStateManager
 * must run before Start or EnterState, since every method reads _sm.
 */
using UnityEngine;
using System.Collections.Generic;

public class DroidFollower : MonoBehaviour, IState {
	
	#region Variables
	private LegoCharacterProps	_lcp;
	private DroidStateMaster	_sm;
	private Vector3[]			_path;		// List of points to reach my friend.
	private Vector3				_movingToPoint;	// Point to reach.
	/// <summary>
	/// Index into _path of the node being walked to; findPath resets it to 0 and Update advances it
	/// once isCurrentNodeReached reports arrival.
	/// </summary>
	private int					_curNode;
	private	CharacterController	_cc;
	/// <summary>
	/// Formation position captured by EnterState, findPath or IsAPathToFriend; Vector3.zero means
	/// none, and the stay-in-place branch faces it.
	/// </summary>
	private Vector3				_lockedFriendPos;
	private Vector3				_translationDir;
	private	float				_accumTime;
	/// <summary>
	/// Seconds spent in the current swerve; after 0.5 the droid stops swerving and repaths.
	/// </summary>
	private	float				_accumTimeEvading;
	private	bool				_evading;
	
	#endregion
	
	void Start() {
		_cc = _sm.parentGO.GetComponent(typeof(CharacterController)) as CharacterController;
        _lcp = _sm.parentGO.GetComponent(typeof(LegoCharacterProps)) as LegoCharacterProps;
	}

	public void EnterState() {
		if (_lcp == null) {
			_lcp = _sm.parentGO.GetComponent(typeof(LegoCharacterProps)) as LegoCharacterProps;
		}
		
		_lockedFriendPos = _sm.GetPositionInFormation();
		
		findPath();
	}

	public void LeaveState() {
	}

	public void SetActive(bool active) {
		gameObject.active = active;
	}
	public void SetStateManager(StateMaster sm) {
		_sm = sm as DroidStateMaster;
	}
	
	public string Name {
		get { return gameObject.name; }
	}

	#region Update methods
	/// <summary>
	/// Last XZ distance to _movingToPoint; findPath sets it to 0, so the first check after a new
	/// path always sees a larger distance and re-aims at the first node.
	/// </summary>
	private float prevDistance = float.MaxValue;

	public void HeavyUpdate() {
	}
	
	void Update() {
		if (Options.OnPause) {
			return;
		}
		//////////////////////////
		// Check if the enemy is at shooting distance
		if (enemyAtShootDistance() != null) {
			if (_sm.debugIA) {
				_sm.Notify("FOLLOW_LEADER", "Change to COMBAT. Enemy at shoot distance.");
			}
			_sm.ChangeState("Combat");
		}

		//////////////////////////
		if (!_sm.stayInPlace) {
			_accumTime += Time.deltaTime;
			// A period of 0 disables timed repathing; with a period of 2, the path is dropped
			// after more than 2 seconds and the next branch rebuilds it in this same frame.
			if (_sm.recalculatePathPeriod != 0 && _accumTime > _sm.recalculatePathPeriod) {
				_path = null;
			}
			if (_path == null) {
				// Try to find other path
				if (!findPath()) {
					if (_sm.debugIA) {
						_sm.Notify("FOLLOW_LEADER", "Change to IDLE. There is not path to friend.");
					}
					_sm.ChangeState("Idle");
					return;
				}
			}
			else {
				if (_evading) {
					// We have to venture to a location that doesn't has wall in front of me.
					_accumTimeEvading += Time.deltaTime;
					if (_accumTimeEvading > 0.5f) {
						_evading = false;
						// Maybe the position is good, but we need to check if there is path to the leader.
						if (!findPath()) {
							if (_sm.debugIA) {
								_sm.Notify("FOLLOW_LEADER", "Change to IDLE. Cannot find a path to the leader.");
							}
							_sm.ChangeState("Idle");
							return;
						}
					}
					else {
						if (_sm.CanMove(_sm.parentGO.transform.position, _translationDir, 1f)) {
							_cc.SimpleMove(_translationDir * _sm.persuitSpeed);
						}
						else {
							_evading = true;
							_accumTimeEvading = 0f;
							// Turn the translation dir a little bit.
							_translationDir = Quaternion.Euler(0, 90 * PseudoRandom.GetNextSingle(), 0) * _translationDir;
							_translationDir.Normalize();
							_cc.SimpleMove(_translationDir * _sm.persuitSpeed);
						}
					}
				}
				else {
					if (isCurrentNodeReached()) {
						_curNode++;
						if (_curNode < _path.Length) {
							// Calculate new move direction.
							_movingToPoint = _path[_curNode];
							_translationDir = _movingToPoint - _sm.parentGO.transform.position;
							_translationDir.Normalize();
							_sm.parentGO.transform.LookAt(_movingToPoint); // Look to the new point.
							_sm.parentGO.transform.eulerAngles = new Vector3(0, _sm.parentGO.transform.eulerAngles.y, 0);
						}
						else {
							// The slot may have moved since the path was built, so the goal needs
							// the droid within 1.5 horizontal units of the current formation
							// position; otherwise a fresh path is computed.
							if (Vector3Util.DistanceXZ(_sm.parentGO.transform.position, _sm.GetPositionInFormation()) <= 1.5) {
								if (_sm.debugIA) {
									_sm.Notify("FOLLOW_LEADER", "Change to IDLE. GOAL reached.");
								}
								_sm.ChangeState("Idle");
							}
							else {
								if (!findPath()) {
									if (_sm.debugIA) {
										_sm.Notify("FOLLOW_LEADER", "Change to IDLE. There is not path to friend.");
									}
									_sm.ChangeState("Idle");
									return;
								}
							}
						}
					}
					else {
						if (_sm.CanMove(_sm.parentGO.transform.position, _translationDir)) {
							_cc.SimpleMove(_translationDir * _sm.persuitSpeed);
						}
						else {
							_evading = true;
							_accumTimeEvading = 0f;
							// Turn the translation dir a little bit.
							_translationDir = Quaternion.Euler(0, 90 * PseudoRandom.GetNextSingle(), 0) * _translationDir;
							_translationDir.Normalize();
							_cc.SimpleMove(_translationDir * _sm.persuitSpeed);
						}
					}
				}
			}
		}
		else {
			// While holding position no path is followed; the droid only turns its yaw toward the
			// last locked formation position.
			if (_lockedFriendPos != Vector3.zero) {
				_sm.parentGO.transform.LookAt(_lockedFriendPos); // Look to the new point.
				_sm.parentGO.transform.eulerAngles = new Vector3(0, _sm.parentGO.transform.eulerAngles.y, 0);
			}
		}
	}
	
	/// <summary>
	/// Reports arrival when the horizontal distance drops below 0.1, and re-aims at the node
	/// whenever that distance grew since the previous call, correcting drift from swerving.
	/// </summary>
	private bool isCurrentNodeReached() {
		float dist = Vector3Util.DistanceXZ(_sm.parentGO.transform.position, _movingToPoint);
		if (dist > prevDistance) {
			// We are going far away from the point.
			// Calculate new move direction.
			_translationDir = _movingToPoint - _sm.parentGO.transform.position;
			_translationDir.Normalize();
			_sm.parentGO.transform.LookAt(_movingToPoint); // Look to the new point.
			_sm.parentGO.transform.eulerAngles = new Vector3(0, _sm.parentGO.transform.eulerAngles.y, 0);
		}
		prevDistance = dist;
		return dist < 0.1f;
	}
	#endregion
	
	#region Logic methods
	/// <summary>
	/// Returns false when there is no formation position or no path; on success it resets the
	/// timer, cursor and heading so Update restarts at the first node.
	/// </summary>
	private	bool findPath() {
		_lockedFriendPos = _sm.GetPositionInFormation();
		if (_lockedFriendPos != Vector3.zero) {
			// Get a path to my friend.
			_path = DroidBrainMaster.ResolvePath(_sm.parentGO.transform.position, _lockedFriendPos, _sm.pathFindingMaxDepth);
			if (_path == null) {
				return false;
			}
			
			_accumTime = 0f;
			// Reset parameteres.
			prevDistance = 0f;
			_curNode = 0;
			_movingToPoint = _path[_curNode];
			
			_translationDir = _movingToPoint - _sm.parentGO.transform.position;
			_translationDir.Normalize();
			
			return true;
		}
		return false;
	}
	
	public bool IsAPathToFriend() {
		_lockedFriendPos = _sm.GetPositionInFormation();
		if (_lockedFriendPos == Vector3.zero) {
			return false;
		}
		// Get a path to my friend.
		return !(DroidBrainMaster.ResolvePath(_sm.parentGO.transform.position, _lockedFriendPos, _sm.pathFindingMaxDepth) == null);
	}
	#endregion
	
	#region Logic methods
	/// <summary>
	/// Returns the first enemy in the team's list that CharacterSight accepts at 80% of the shoot
	/// radius; null when none is found or the list is null.
	/// </summary>
	private	GameObject enemyAtShootDistance() {
		GameObject			target = null;
		GameObject[]		enemyList = CharacterManager.GetEnemyList(_lcp.team);
		if (enemyList != null) {
			for (int i = 0; i < enemyList.Length; ++i) {
				target = CharacterSight.IsEnemyAtSight(_sm.parentGO, enemyList[i],
						_sm.radiusOfShootSight * 0.8f, // Work-around. It fails in external corners.
						_sm.angleOfShootSight, true);
				if (target != null) {
					return target;
				}
			}
		}
		return null;
	}
	#endregion
}
