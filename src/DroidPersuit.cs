using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Chases the closest enemy along a resolved path, goes to Combat when one is in shooting sight,
/// and falls back to BackToPatrol or Idle when the enemy cannot be reached.
/// </summary>
public class DroidPersuit : MonoBehaviour, IState {
	
	#region Variables
	private DroidStateMaster	_sm;
	private Vector3[]			_path;		// List of points to reach my enemy.
	private Vector3				_movingToPoint;	// Point to reach.
	private int					_curNode;
	private	CharacterController	_cc;
	private LegoCharacterProps	_lcp;
	private GameObject			_lockedEnemy;
	private Vector3				_translationDir;
	private	float				_accumTimeEvading;
	private	bool				_evading;
	private	Vector3				_prevPosition;
	private	int					_samePositionCounter;
	#endregion
	
	void Start() {
		_cc = _sm.parentGO.GetComponent(typeof(CharacterController)) as CharacterController;
        _lcp = _sm.parentGO.GetComponent(typeof(LegoCharacterProps)) as LegoCharacterProps;
	}

	public void EnterState() {
		if (_lcp == null) {
			_lcp = _sm.parentGO.GetComponent(typeof(LegoCharacterProps)) as LegoCharacterProps;
		}
		
		_lockedEnemy = _sm.GetClosestEnemy();
		_evading = false;
		if (_lockedEnemy != null) {
			findPath();
		}
		_samePositionCounter = 0;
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
				_sm.Notify("PERSUIT", "Change to COMBAT. Enemy at shoot distance.");
			}
			// No return after the change, so movement below still runs this frame.
			_sm.ChangeState("Combat");
		}

		//////////////////////////
		if (!_sm.stayInPlace) {
			if (_path == null) {
				// Try to find path to enemy.
				if (_lockedEnemy == null) {
					_lockedEnemy = _sm.GetClosestEnemy();
				}
				if (_lockedEnemy == null || !findPath()) {
					if (_sm.debugIA) {
						_sm.Notify("PERSUIT", "Change to IDLE. Cannot find a path to the locked enemy.");
					}
					_sm.ChangeState("Idle");
					return;
				}
			}
			else {
				if (_evading) {
					// We have to venture to a location that doesn't has wall in front of me.
					_accumTimeEvading += Time.deltaTime;
					// Sidesteps for 0.6 s before trying a fresh path.
					if (_accumTimeEvading > 0.6f) {
						_evading = false;
						// Maybe the position is good, but we need to check if there is path to enemy.
						if (_lockedEnemy == null) {
							_lockedEnemy = _sm.GetClosestEnemy();
						}
						if (_lockedEnemy == null || !findPath()) {
							if (_sm.debugIA) {
								_sm.Notify("PERSUIT", "Change to IDLE. Cannot find a path to the locked enemy.");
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
						// Check if we are locked.
						lockAvoider();
						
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
							// Try other path to enemy.
							if (_lockedEnemy == null) {
								_lockedEnemy = _sm.GetClosestEnemy();
							}
							if (!findPath()) {
								// With a patrol route the robot goes back to it; without one it
								// idles.
								if (_sm.patrolWayPath != null) {
									if (_sm.debugIA) {
										_sm.Notify("PERSUIT", "Change to BACKTOPATROL. Enemy out of sight, return to patrol path.");
									}
									_sm.ChangeState("BackToPatrol");
								}
								else {
									if (_sm.debugIA) {
										_sm.Notify("PERSUIT", "Change to IDLE. Enemy out of sight, no patrol path so go to IDLE.");
									}
									_sm.ChangeState("Idle");
								}
								return;
							}
						}
					}
					else {
						if (_sm.CanMove(_sm.parentGO.transform.position, _translationDir, 1f)) {
							_cc.SimpleMove(_translationDir * _sm.persuitSpeed);
						}
						else {
							// Lock.
							_evading = true;
							_accumTimeEvading = 0f;
							// Turn the translation dir a little bit.
							_translationDir = Quaternion.Euler(0, 90 * PseudoRandom.GetNextSingle(), 0) * _translationDir;
							_translationDir.Normalize();
							_cc.SimpleMove(_translationDir * _sm.persuitSpeed);
						}
						// Check if we are locked.
						lockAvoider();
					}
				}
			}
		}
		else {
			if (_lockedEnemy != null) {
				// Look at the enemy and shot.
				// Look to the new point.
				_sm.parentGO.transform.LookAt(_lockedEnemy.transform.position);
				_sm.parentGO.transform.eulerAngles = new Vector3(0, _sm.parentGO.transform.eulerAngles.y, 0);
			}
		}
	}
	
	private	void lockAvoider() {
		// Counts consecutive frames of less than 0.01 units of movement; after 61 frames a new
		// path is sought.
		if (Vector3.Distance(_prevPosition, _sm.parentGO.transform.position) < 0.01f) {
			// Locked.
			_samePositionCounter++;
			if (_samePositionCounter > 60) {
				Debug.Log("Droid: Mmmm, locked for a while. Look for other path.");
				if (_lockedEnemy == null) {
					_lockedEnemy = _sm.GetClosestEnemy();
				}
				// A successful findPath resets the counter and stored position, so the check
				// restarts from zero.
				if (!findPath()) {
					if (_sm.debugIA) {
						_sm.Notify("PERSUIT", "Change to IDLE. Cannot find a path to the locked enemy.");
					}
					_sm.ChangeState("Idle");
					return;
				}
			}
		}
		_prevPosition = _sm.parentGO.transform.position;
	}
	
	private bool isCurrentNodeReached() {
		float dist = Vector3Util.DistanceXZ(_sm.parentGO.transform.position, _movingToPoint);
		// Rising distance means overshoot or drift, so the heading is re-aimed without advancing.
		if (dist > prevDistance) {
			// We are going far away from the point.
			// Calculate new move direction.
			_translationDir = _movingToPoint - _sm.parentGO.transform.position;
			_translationDir.Normalize();
			_sm.parentGO.transform.LookAt(_movingToPoint); // Look to the new point.
			_sm.parentGO.transform.eulerAngles = new Vector3(0, _sm.parentGO.transform.eulerAngles.y, 0);
		}
		prevDistance = dist;
		// A node counts as reached within 0.1 units on XZ.
		return dist < 0.1f;
	}
	#endregion

	#region Logic methods
	private	GameObject enemyAtShootDistance() {
		GameObject[]		enemyList = CharacterManager.GetEnemyList(_lcp.team);
		if (enemyList != null) {
			for (int i = 0; i < enemyList.Length; ++i) {
				GameObject enemyInSight = CharacterSight.IsEnemyAtSight(_sm.parentGO, enemyList[i],
						_sm.radiusOfShootSight * 0.8f, // Work-around. It fails in external corners.
						_sm.angleOfShootSight, true);
				if (enemyInSight != null) {
					_lockedEnemy = enemyInSight;
					return _lockedEnemy;
				}
			}
		}
		return null;
	}
	
	private	bool	findPath() {
		if (_lockedEnemy != null) {
			// Get a path to my enemy.
			_path = DroidBrainMaster.ResolvePath(_sm.parentGO.transform.position, _lockedEnemy.transform.position, _sm.pathFindingMaxDepth);
			if (_path == null) {
				return false;
			}
			
			// Reset parameteres.
			_curNode = 0;
			// Assumes a non-null path holds at least one point.
			_movingToPoint = _path[_curNode];
			
			_translationDir = _movingToPoint - _sm.parentGO.transform.position;
			_translationDir.Normalize();
			
			// Reset variables.
			_samePositionCounter = 0;
			_prevPosition = _sm.parentGO.transform.position;
			
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// May lock onto the closest enemy as a side effect, but does not store the path.
	/// </summary>
	public bool IsAPathToEnemy() {
		if (_lockedEnemy == null) {
			_lockedEnemy = _sm.GetClosestEnemy();
			if (_lockedEnemy == null) {
				return false;
			}
		}

		// Get a path to my enemy.
		return !(DroidBrainMaster.ResolvePath(_sm.parentGO.transform.position, _lockedEnemy.transform.position, _sm.pathFindingMaxDepth) == null);
	}
	#endregion
}
