/*
 * Plays one of three randomly chosen idle actions, firing a single shot during the third, and
 * switches to Patrol once the current animation's length has elapsed; Update only advances while
 * ShouldThink allows.
 */
using UnityEngine;

public class DroidIdle : MonoBehaviour, IState
{
	private	const	float	TIME_IDLE_1 = 2f;
	private	const	float	TIME_IDLE_2 = 2f;
	private	const	float	TIME_IDLE_3 = 3.8f;
	private DroidStateMaster	_sm;
	private	float		accumTime;
	private LegoCharacterProps	_lcp;
	private Transform			_weaponFirePoint;
	private Transform			_weaponHandPoint;
	private	float				_timeOfAnim;
	private	float				_shootAtTime;
	private	bool				_shouldShoot;
	
	public void EnterState() {
		accumTime = 0f;
		_sm.RemoveAllCaps();
		// Case 2 is the only one that schedules a shot, at 3.3 seconds.
		int		i = PseudoRandom.GetNextInt(3);
		_shouldShoot = false;
		switch (i) {
			case 0:
				_sm.AddCap((int)DroidStateMaster.DroidAction.IDLE_1);
				break;
			case 1:
				_sm.AddCap((int)DroidStateMaster.DroidAction.IDLE_2);
				break;
			case 2:
				_sm.AddCap((int)DroidStateMaster.DroidAction.IDLE_3);
				_shootAtTime = 3.3f;
				_shouldShoot = true;
				break;
		}
		_lcp = _sm.parentGO.GetComponent(typeof(LegoCharacterProps)) as LegoCharacterProps;
		if (_weaponFirePoint == null) {
        	BattleDroid			bd;
        	bd = _sm.parentGO.GetComponent(typeof(BattleDroid)) as BattleDroid;
        	_weaponFirePoint = bd.GetWeaponFirePoint();
        	_weaponHandPoint = bd.GetWeaponHandPoint();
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
		if (!_sm.ShouldThink()) {
			return;
		}
		accumTime += Time.deltaTime;
		// Setting _shootAtTime to 0 afterwards makes the shot fire once; on the frame it fires,
		// the animation-length check is skipped.
		if (_shootAtTime > 0f && accumTime > _shootAtTime) {
			// Shot
			if (_shouldShoot && _sm.droidType == DroidStateMaster.DroidType.CS8) {
				// Aims one hand-to-muzzle length past the fire point: hand at (0,1,0) and muzzle
				// at (0,1,0.5) give a target of (0,1,1). Only CS8 droids shoot.
				BulletManager.Shoot(_lcp.team, _weaponFirePoint, _weaponFirePoint.position +
				 	(_weaponFirePoint.position - _weaponHandPoint.position), 0f, _sm.parentGO.transform);
			}
			_shootAtTime = 0f;
		}
		else {
			// Uses the length of the animation the ActionMatcher is currently playing, so the idle
			// lasts as long as the chosen clip.
			if (accumTime > (_sm.ActionMatcher.avatarAnimation[_sm.ActionMatcher.currentAnimName] as AnimationState).length) {
				_sm.RemoveAllCaps();
				if (_sm.debugIA) {
					_sm.Notify("IDLE", "Change to PATROL. Idle anims has finished.");
				}
				_sm.ChangeState("Patrol");
			}
		}
	}
	#endregion
}
