/*
 * Plays a droid's hit reaction: EnterState marks the HITTED action, picks the closest enemy,
 * precomputes a yaw-only rotation toward it, and emits sparks plus smoke that depends on energy.
 * Update then turns toward that rotation over hittedTime, pushes the droid back from the enemy
 * during fallBackTimeAtHit, and returns to Combat when hittedTime ends.
 */
using UnityEngine;

public class DroidHitted : MonoBehaviour, IState
{
	#region Variables
	private	float				_accumTime;
	private	float				_accumTimeFallback;
	private DroidStateMaster	_sm;
	private Quaternion			_rotFrom;
	private Quaternion			_rotTo;
	private CharacterController	_cc;
	private BattleDroid			_bd;
	private	GameObject			_enemy;
	private bool				_dashHit;
	#endregion

	public void EnterState() {
		_accumTime = 0f;
		_accumTimeFallback = 0f;
		
		_sm.RewindCurrentAction();
		_sm.AddCap((int)DroidStateMaster.DroidAction.HITTED);
		// Look to the enemy (if it exists).
		_rotFrom = _sm.parentGO.transform.rotation;
		_enemy = _sm.GetClosestEnemy();
		if (_enemy != null) {
			_sm.parentGO.transform.LookAt(_enemy.transform.position);
			_sm.parentGO.transform.eulerAngles = new Vector3(0, _sm.parentGO.transform.eulerAngles.y, 0);
			_rotTo = _sm.parentGO.transform.rotation;
			_sm.parentGO.transform.rotation = _rotFrom;
		}
		else {
			_rotTo = _rotFrom;
		}
		
		if (_cc == null) {
			_cc = _sm.parentGO.GetComponent(typeof(CharacterController)) as CharacterController;
		}
		if (_bd == null) {
			_bd = _sm.parentGO.GetComponent(typeof(BattleDroid)) as BattleDroid;
		}

		// Add sparks.
		ParticleManager.EmitSparks(_sm.parentGO.transform.position, _sm.parentGO.transform, _sm.hitSparksLifeTime);
		if (_sm.npcType == DroidStateMaster.NPCType.Droid) {
			// Energy below 40 smokes at hit point 1, 40 to 59 at hit point 2, and 60 or more adds
			// no smoke; for example 50 uses hit point 2.
			int		energy = _bd.GetEnergy();
			if (energy < 40) {
				ParticleManager.EmitSmoke(_bd.GetHitPoint1().position, _bd.GetHitPoint1(), 3f);
			}
			else if (energy < 60) {
				ParticleManager.EmitSmoke(_bd.GetHitPoint2().position, _bd.GetHitPoint2(), 3f);
			}
		}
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
	public void HeavyUpdate() {
	}
	
	void Update() {
		if (Options.OnPause) {
			return;
		}
		_accumTime += Time.deltaTime;
		if (_accumTime > _sm.hittedTime) {
			_sm.RemoveAllCaps();
			
			if (_sm.debugIA) {
				_sm.Notify("HITTED", "Change to COMBAT. TimeCounter.");
			}
			_sm.ChangeState("Combat");
		}
		else {
			// Look the enemy.
        	GameObject		soldier;
        	Transform		tr;
        
        	soldier = gameObject.transform.parent.parent.gameObject;
        
        	tr = soldier.transform;
			// The fraction goes from 0 to 1 over hittedTime, so the grandparent's turn ends when
			// the state does.
			tr.rotation = Quaternion.Slerp(_rotFrom, _rotTo, _accumTime / _sm.hittedTime);
		}
		
		_accumTimeFallback += Time.deltaTime;
		
		if (_accumTimeFallback < _sm.fallBackTimeAtHit) {
			fallback(_accumTimeFallback / _sm.fallBackTimeAtHit);
		}
		
	}
	
	private	void 	fallback(float t) {
		// Go back a little bit when you are hitted.
		if (isFloorUnderMyFeet()) {
			if (_enemy == null) {
				Debug.Log("Enemy is null");
				return;
			}
			Vector3		dir = _sm.parentGO.transform.position - _enemy.transform.position;
			dir = new Vector3(dir.x, 0f, dir.z);
			dir.Normalize();
			// Speed fades linearly from 3 to 0 as t rises; at t = 0.5 the push is 1.5.
			_cc.SimpleMove(dir * 3f * (1 - t));
		}
	}
	
	private	bool	isFloorUnderMyFeet() {
		RaycastHit		hitInfo;
		float			maxDistance = 2.0f;
		Vector3			dir_shoot = new Vector3(0, -1, 0);
		// Casts 2 units straight down against layer 20 only, so the push stops when nothing on
		// that layer is below.
		return Physics.Raycast(_sm.parentGO.transform.position, dir_shoot, out hitInfo, maxDistance, (1<<20));
	}
	#endregion
}
