using UnityEngine;

/// <summary>
/// Walks the droid back along a resolved path to the point of its patrol route it heads for, or
/// to where it stood at the start when it has no route, and then hands over to Patrol (or Idle).
/// An enemy in shooting sight on the way sends it to Combat.
/// </summary>
public class DroidBackToPatrol : MonoBehaviour, IState {
	
	#region Variables
	private DroidStateMaster	_sm;
	private Vector3[]			_path;		// List of points back to the patrol.
	private Vector3				_movingToPoint;	// Point to reach.
	private int					_curNode;
	private	CharacterController	_cc;
	private LegoCharacterProps	_lcp;
	private Vector3				_translationDir;
	private	Vector3				_startPos;
	private	bool				_hasRoute;
	private float				prevDistance;
	#endregion
	
	public void EnterState() {
		if (_cc == null) {
			_cc = _sm.parentGO.GetComponent(typeof(CharacterController)) as CharacterController;
			_lcp = _sm.parentGO.GetComponent(typeof(LegoCharacterProps)) as LegoCharacterProps;
		}
		
		Vector3		goal;
		IPatrolBehaviour	patrol = _sm._states[DroidStateMaster.PATROL] as IPatrolBehaviour;
		_hasRoute = patrol.GetNextPatrolPoint(out goal);
		if (!_hasRoute) {
			goal = _startPos;
		}
		
		_path = DroidBrainMaster.ResolvePath(_sm.parentGO.transform.position, goal, _sm.pathFindingMaxDepth);
		if (_path != null) {
			_curNode = 0;
			prevDistance = float.MaxValue;
			aimAt(_path[_curNode]);
		}
	}

	public void LeaveState() {
	}

	public void SetActive(bool active) {
		gameObject.active = active;
	}
	/// <summary>
	/// Runs in the droid's Awake, before it has moved, so the start position is taken here from the
	/// droid root two levels up.
	/// </summary>
	public void SetStateManager(StateMaster sm) {
		_sm = sm as DroidStateMaster;
		_startPos = transform.parent.parent.position;
	}

	public string Name {
		get { return gameObject.name; }
	}

	#region Update methods
	public void HeavyUpdate() {
	}
	
	void Update() {
		if (Options.OnPause) {
			return;
		}
		if (enemyAtShootDistance() != null) {
			if (_sm.debugIA) {
				_sm.Notify("BACKTOPATROL", "Change to COMBAT. Enemy at shoot distance.");
			}
			_sm.ChangeState("Combat");
			return;
		}
		
		// Without a path the droid hands over where it is.
		if (_path == null) {
			backOnPatrol();
			return;
		}
		if (isCurrentNodeReached()) {
			_curNode++;
			if (_curNode == _path.Length) {
				backOnPatrol();
				return;
			}
			aimAt(_path[_curNode]);
		}
		_cc.SimpleMove(_translationDir * _sm.backToPatrolSpeed);
	}
	
	private void backOnPatrol() {
		if (_hasRoute) {
			if (_sm.debugIA) {
				_sm.Notify("BACKTOPATROL", "Change to PATROL. Back at the patrol path.");
			}
			_sm.ChangeState("Patrol");
		}
		else {
			if (_sm.debugIA) {
				_sm.Notify("BACKTOPATROL", "Change to IDLE. Back at the start, no patrol path.");
			}
			_sm.ChangeState("Idle");
		}
	}
	
	private void aimAt(Vector3 point) {
		_movingToPoint = point;
		_translationDir = _movingToPoint - _sm.parentGO.transform.position;
		_translationDir = new Vector3(_translationDir.x, 0f, _translationDir.z);
		_translationDir.Normalize();
		_sm.parentGO.transform.LookAt(_movingToPoint); // Look to the new point.
		_sm.parentGO.transform.eulerAngles = new Vector3(0, _sm.parentGO.transform.eulerAngles.y, 0);
	}
	
	private bool isCurrentNodeReached() {
		float dist = Vector3Util.DistanceXZ(_sm.parentGO.transform.position, _movingToPoint);
		// Rising distance means overshoot or drift, so the heading is re-aimed without advancing.
		if (dist > prevDistance) {
			aimAt(_movingToPoint);
		}
		prevDistance = dist;
		// A node counts as reached within 0.1 units on XZ.
		return dist < 0.1f;
	}
	#endregion

	#region Logic methods
	private	GameObject enemyAtShootDistance() {
		GameObject[]		enemyList = CharacterManager.GetEnemyList(_lcp.team);
		for (int i = 0; i < enemyList.Length; ++i) {
			if (CharacterSight.IsEnemyAtSight(_sm.parentGO, enemyList[i], _sm.radiusOfShootSight, _sm.angleOfShootSight, true) != null) {
				return enemyList[i];
			}
		}
		return null;
	}
	#endregion
}
