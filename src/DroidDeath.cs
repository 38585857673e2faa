using UnityEngine;

/// <summary>
/// Death: the droid falls (or bursts into pieces) and is pushed away from the closest enemy for
/// fallBackTImeAtDeath. It leaves the combat and, if it was the hero's enemy, counts as a kill of
/// its type. It never leaves this state.
/// </summary>
public class DroidDeath : MonoBehaviour, IState
{
	#region Variables
	private	float				_accumTime;
	private DroidStateMaster	_sm;
	private CharacterController	_cc;
	private	GameObject			_enemy;
	#endregion

	public void EnterState() {
		_accumTime = 0f;
		
		_sm.RemoveAllCaps();
		_sm.AddCap(BattleDroid.CAP_DEATH);
		
		if (_cc == null) {
			_cc = _sm.parentGO.GetComponent(typeof(CharacterController)) as CharacterController;
		}
		_enemy = _sm.GetClosestEnemy();
		
		// The combat handler no longer counts this droid.
		if (CombatHandler.instance != null) {
			CombatHandler.instance.activeEnemies.Remove(_sm.parentGO);
		}
		countKill();
		
		if (_sm.droidInPieces != null && (_sm.fallInPieces || PseudoRandom.GetNextSingle() < _sm.dieInPiecesProb)) {
			fallInPieces();
		}
		else if (_sm.materialToUseInDeath != null && _sm.droidSkinned != null) {
			foreach (Renderer r in _sm.droidSkinned.GetComponentsInChildren(typeof(Renderer))) {
				r.material = _sm.materialToUseInDeath;
			}
		}
		
		if (_sm.blueDiamond != null) {
			Instantiate(_sm.blueDiamond, _sm.parentGO.transform.position, Quaternion.Euler(Vector3.zero));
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
		if (_accumTime < _sm.fallBackTImeAtDeath) {
			fallback(_accumTime / _sm.fallBackTImeAtDeath);
		}
	}
	
	private	void 	fallback(float t) {
		// Pushed only over floor, from 3 units/s down to none, as when hitted.
		if (_enemy != null && isFloorUnderMyFeet()) {
			Vector3		dir = _sm.parentGO.transform.position - _enemy.transform.position;
			dir = new Vector3(dir.x, 0f, dir.z);
			dir.Normalize();
			_cc.SimpleMove(dir * 3f * (1 - t));
		}
	}
	
	private	bool	isFloorUnderMyFeet() {
		RaycastHit		hitInfo;
		return Physics.Raycast(_sm.parentGO.transform.position, new Vector3(0, -1, 0), out hitInfo, 2.0f, (1<<20));
	}
	#endregion
	
	#region Logic methods
	/// <summary>
	/// The hero's allies that fall are not his kills.
	/// </summary>
	private void countKill() {
		GameObject hero = GameObject.FindGameObjectWithTag("Player");
		LegoCharacterProps heroProps = hero.GetComponent(typeof(LegoCharacterProps)) as LegoCharacterProps;
		if (heroProps.team == _sm.GetTeam()) {
			return;
		}
		
		switch (_sm.droidType) {
			case DroidStateMaster.DroidType.Simple:
				ScoreManager.AddBasicEnemy();
				break;
			case DroidStateMaster.DroidType.Blue:
				ScoreManager.AddBlueEnemy();
				break;
			case DroidStateMaster.DroidType.Red:
				ScoreManager.AddRedEnemy();
				break;
			case DroidStateMaster.DroidType.Super:
				ScoreManager.AddSuperEnemy();
				break;
		}
	}
	
	/// <summary>
	/// The intact droid gives way to its pieces, each thrown upwards with a random force of up to
	/// maxFallInPiecesForce.
	/// </summary>
	private void fallInPieces() {
		if (_sm.droidSkinned != null) {
			_sm.droidSkinned.SetActiveRecursively(false);
		}
		_sm.droidInPieces.SetActiveRecursively(true);
		foreach (Rigidbody rb in _sm.droidInPieces.GetComponentsInChildren(typeof(Rigidbody))) {
			Vector3 dir = new Vector3(PseudoRandom.GetNextSingle() - 0.5f, 1f, PseudoRandom.GetNextSingle() - 0.5f);
			dir.Normalize();
			rb.AddForce(dir * _sm.maxFallInPiecesForce * PseudoRandom.GetNextSingle());
		}
	}
	#endregion
}
