using System;
using UnityEngine;

/// <summary>
/// Combat state: it faces and shoots at the first enemy in shoot range, backs off when too close if
/// floor and wall allow, and falls back to Persuit or BackToPatrol when the enemy is lost.
/// </summary>
[ExecuteInEditMode]
public class DroidShootAtSight : MonoBehaviour, ICombatBehaviour
{
	private const int CAP_WALK_BACKWARDS = 7;
	/// <summary>
	/// Bit 20 selects layer 20, the layer whose colliders count as walkable floor in
	/// canMoveBackward.
	/// </summary>
	private const int LEVEL_LAYER_MASK = 1 << 20;
	
	bool enemyDetected;
	LegoCharacterProps _lcp;
	
	UnityEngine.CharacterController _cc;
	
	float _accumTime;
	float _shootRate;
	Transform _weaponFirePoint;
	Transform _weaponFirePoint2;
	
	DroidStateMaster _sm;
	
	float _accumTimeNotDetected;
	float _accumTimeRecoil;
	bool _shoot;
	GameObject _lockedEnemy;
	bool _movingBackward;
	bool _shouldSwitchGun;
	bool _switchGun;
	int _currentCap;
	
    #region IState
	public void EnterState()
	{
		//El combat manager tiene en cuenta este droide a la hora de actualizar los ataques.
		if(!CombatHandler.instance.activeEnemies.Contains(transform.parent.parent.gameObject))
		{
			CombatHandler.instance.activeEnemies.Add(transform.parent.parent.gameObject);
		}
		
		// Primes the cooldown so the first shot fires on the first frame in range.
		_accumTime = _shootRate;
	}
	
	public void LeaveState()
	{
		_sm.RemoveCap(ActionMatcher.CAP3_SHOOT);
	}
	
	public void SetActive(bool active)
	{
		gameObject.active = active;
	}
	
	public void SetStateManager(StateMaster sm)
	{
		_sm = sm as DroidStateMaster;
	}
	
	public string Name
	{
		get
		{
			return gameObject.name;
		}
	}
	
	public void HeavyUpdate()
	{
		
	}
	#endregion
	
	private void Start()
	{
		if(_sm == null)
			_sm = transform.parent.GetComponent(typeof(DroidStateMaster)) as DroidStateMaster;

		_lcp = _sm.parentGO.GetComponent(typeof(LegoCharacterProps)) as LegoCharacterProps;		
		_cc = _sm.parentGO.GetComponent(typeof(UnityEngine.CharacterController)) as UnityEngine.CharacterController;		
		
		// Shots per second become seconds per shot, for example 2 gives 0.5 s. A value of 0 gives
		// Infinity and the droid never fires.
		_shootRate = 1/(float)_sm.shootsPerSecond;
		_accumTime = _shootRate;
	}
	
	private void Update()
	{
		if(Options.OnPause)
			return;

		if(!Application.isPlaying)
			return;
		
		_accumTime += Time.deltaTime;
		
		//El retroceso de arma durará 0.2 segundos.
		if(_shoot)
		{
			_accumTimeRecoil += Time.deltaTime;
			// After 0.2 s the shooting cap is cleared so the shoot animation does not stay
			// matched.
			if(_accumTimeRecoil > 0.2f)
			{
				_sm.RemoveCap(_currentCap);
				_shoot = false;
			}	
		}

		//Existe un enemigo en rango de disparo?
		if(enemyAtShootSight(false) != null)
		{					
			_accumTimeNotDetected = 0;
			enemyDetected = true;
			
			//Si el personaje es vigía entonces no se movera...
			if(!_sm.stayInPlace)
			{			
				//Existe en el rango de distancia de retroceso?
				if((distanceToEnemy() < _sm.radiusOfKeepDistance && !_movingBackward) || (distanceToEnemy() < _sm.radiusOfKeepDistance * 1.1f && _movingBackward))
				{				
					if(canMoveBackward())
					{
						_movingBackward = true;
						_sm.RemoveCap(_currentCap);
						_sm.AddCap(CAP_WALK_BACKWARDS);
						_cc.SimpleMove(_sm.parentGO.transform.forward * -1 * _sm.backwardSpeed);
					}
					else
					{
						//Parar
						_sm.RemoveCap(CAP_WALK_BACKWARDS);
						_movingBackward = false;
					}
				}
				else //Está en modo mira.
				{
					_sm.RemoveCap(CAP_WALK_BACKWARDS);
					_movingBackward = false;
				}
			}
			else //Está en modo mira.
			{
				_sm.RemoveCap(CAP_WALK_BACKWARDS);
				_movingBackward = false;
			}
		}
		else
		{
			//Si el enemigo sale de la visión suficiente tiempo como para originar una pérdida total de la visión, entonces volver a patrullar
			if(enemyAtSight(false) != null)
			{				
				if(_sm.debugIA)
					_sm.Notify("COMBAT", "Change to PERSUIT. Enemy out of shoot distance.");
				
				//El personaje sigue al enemigo en el estado de persecución.
				_sm.ChangeState("Persuit");
			}
			else
			{				
				_accumTimeNotDetected += Time.deltaTime;
				if(_accumTimeNotDetected > _sm.outOfSightTimeout)
				{
					enemyDetected = false;
				
					if(_sm.debugIA)
						_sm.Notify("COMBAT", "Change to BACKTOPATROL. Enemy out of sight for about " + _sm.outOfSightTimeout + ".");
				
					_sm.ChangeState("BackToPatrol");
				}
			}
		}
		
		// Called every frame, even after a backward SimpleMove earlier in the frame, so gravity
		// still applies when standing.
		_cc.SimpleMove(Vector3.zero);
	}
	
	void LateUpdate()
	{
		if(Options.OnPause)
			return;

		if(_sm == null)
			_sm = transform.parent.GetComponent(typeof(DroidStateMaster)) as DroidStateMaster;
		
		//Debug		
		//Cono de visión
		if(_sm.drawGuideLines)
			CharacterSight.DrawCone(_sm.parentGO, _sm.radiusOfShootSight, _sm.angleOfShootSight, (!enemyDetected)? Color.cyan : Color.red);
	}
	
	GameObject enemyAtShootSight(bool useAngleOfSight)
	{
		//Enemigos
		GameObject[] enemies = CharacterManager.GetEnemyList(_lcp.team);
		if(enemies != null)
		{
			for(int cont=0; cont<enemies.Length; cont++)
			{
				GameObject enemyDetected = CharacterSight.IsEnemyAtSight(_sm.parentGO, enemies[cont], _sm.radiusOfShootSight, (useAngleOfSight)? _sm.angleOfShootSight:360.0f, true);
				if(enemyDetected != null)
				{
					//Mira hacia el enemigo detectado
					_sm.parentGO.transform.LookAt(enemyDetected.transform.position);
					_sm.parentGO.transform.eulerAngles = new Vector3(0, _sm.parentGO.transform.eulerAngles.y, 0);
					
					//Actualiza el enemigo al que se le está disparando
					_lockedEnemy = enemyDetected;
					
					//Dispara contra el enemigo
					shootAtEnemy(enemyDetected);
					
					return enemyDetected;
				}
			}
		}		
		return null;
	}
	
	void shootAtEnemy(GameObject go)
	{
		//Cooldown
		if(_accumTime >= _shootRate)
		{
			//Obtener el punto desde el cual dispara el Droide
			if(_weaponFirePoint == null)
			{
				// The fire points are cached on first shot. Handguns get a second point and
				// alternate between them.
				BattleDroid bd = _sm.parentGO.GetComponent(typeof(BattleDroid)) as BattleDroid;
				_weaponFirePoint = bd.GetWeaponFirePoint();
				if(bd.weaponType == WeaponType.HANDGUN)
				{
					_weaponFirePoint2 = bd.GetWeaponFirePoint2();
					_shouldSwitchGun = true;
				}
			}
			
			_sm.RemoveCap(CAP_WALK_BACKWARDS);
			
			Transform tWeaponFirePoint;
			if(_shouldSwitchGun)
			{	
				// Alternates hands each shot: the first shot uses point 2 with CAP8_SHOOT_R, then
				// point 1 with CAP3_SHOOT.
				tWeaponFirePoint = (_switchGun)? _weaponFirePoint : _weaponFirePoint2;
				_currentCap = (_switchGun)? ActionMatcher.CAP3_SHOOT : ActionMatcher.CAP8_SHOOT_R;
				_switchGun = !_switchGun;
			}
			else
			{
				tWeaponFirePoint = _weaponFirePoint;
				_currentCap = ActionMatcher.CAP3_SHOOT;
			}
			
			//Lanzar proyectil
			BulletManager.Shoot(_lcp.team, tWeaponFirePoint, go.transform.position, _sm.weaponDamage, _sm.parentGO.transform);
			
			//Añadir cap de combate			
			_sm.AddCap(_currentCap);
			_accumTimeRecoil = 0;
			_shoot = true;
			
			//Sonidos de disparo
			if(_sm.npcType == DroidStateMaster.NPCType.Droid)
				SoundManager.PlaySound(_sm.parentGO.transform.position, SndId.SND_LASER_FIRE);
			else
				SoundManager.PlaySound(_sm.parentGO.transform.position, SndId.SND_TROOPER_FIRE);
			
			// Modulo keeps the overshoot, for example accum 1.3 with rate 1 leaves 0.3, so the
			// rate holds at uneven frame times.
			_accumTime %= _shootRate;
		}
	}
	
	GameObject enemyAtSight(bool useAngleOfSight)
	{
		//Enemigos
		GameObject[] enemies = CharacterManager.GetEnemyList(_lcp.team);
		if(enemies != null)
		{
			for(int cont=0; cont<enemies.Length; cont++)
			{
				GameObject enemyDetected = CharacterSight.IsEnemyAtSight(_sm.parentGO, enemies[cont], _sm.radiusOfSight, (useAngleOfSight)? _sm.angleOfSight:360.0f, true);
				if(enemyDetected != null)
				{
					return enemyDetected;
				}
			}
		}
		
		return null;
	}
	
	float distanceToEnemy()
	{
		if(_lockedEnemy != null)
		{
			return Vector3Util.DistanceXZ(_lockedEnemy.transform.position, _sm.parentGO.transform.position);
		}
		
		// With no locked enemy the distance is MaxValue, so the keep-distance test always fails
		// and no retreat happens.
		return float.MaxValue;
	}
	
	bool canMoveBackward()
	{
		RaycastHit hit;
		
		float testWallDistance = 1;
		float testFloorDistance = 2;
		
		//Punto final detrás del droide
		Vector3 testBackPos = _sm.parentGO.transform.position + _sm.parentGO.transform.forward * -1 * testWallDistance;
		Vector3 downV = new Vector3(0, -1, 0);
		
		Debug.DrawLine(_sm.parentGO.transform.position, testBackPos, Color.red);
		Debug.DrawLine(testBackPos, testBackPos+downV*testFloorDistance, Color.red);
		
		//Comprueba que no esté el muro detras.
		if(Physics.Raycast(_sm.parentGO.transform.position, _sm.parentGO.transform.forward * -1, out hit, testWallDistance))
			return false;
		
		//Comprueba el suelo detrás.
        if (Physics.Raycast(testBackPos, downV, out hit, testFloorDistance, LEVEL_LAYER_MASK))
		{
			return true;
		}
		
		return false;
	}
}
