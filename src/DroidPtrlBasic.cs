using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Patrol state for a soldier. Each think it checks hearing, sight and paths, then hands off to
/// Persuit, Combat, FollowFriend or Idle; it moves only when its patrol path has more than one
/// node.
/// </summary>
[ExecuteInEditMode]
public class DroidPtrlBasic : MonoBehaviour, IPatrolBehaviour
{
    
    #region Variables
	private float _timeToIdle = 1f;
	
	//referencias a utilidades de movimiento
    UnityEngine.CharacterController _cc;
	
	bool enemyDetected;
	LegoCharacterProps _lcp;
	
	DroidStateMaster _sm;
	DroidPersuit _dp;
	DroidFollower _df;
	float _accumTimeToIdle;
	int _nodeCount;
    #endregion
	
	private void Start()
	{
		//No hay charactercontroller
		if (_cc == null)
		{		
        	// _sm must already be set through SetStateManager or LateUpdate before this runs,
        	// otherwise _sm.parentGO throws.
        	_cc = _sm.parentGO.GetComponent(typeof(UnityEngine.CharacterController)) as UnityEngine.CharacterController;		
		}
		
		if (_lcp == null)
		{
			//las propiedades de Lego-Droide 		
			_lcp = _sm.parentGO.GetComponent(typeof(LegoCharacterProps)) as LegoCharacterProps;
		}
		
		//Otros estados
		Component[] compArray;
		// Persuit and follower states are looked up among the siblings, inactive ones included,
		// because only the active state's object is enabled. GetComponentsInChildren returns an
		// empty array rather than null, so the [0] index needs at least one match.
		compArray = transform.parent.GetComponentsInChildren(typeof(DroidPersuit), true);		
		if(compArray != null)
			_dp = compArray[0] as DroidPersuit;
		
		compArray = transform.parent.GetComponentsInChildren(typeof(DroidFollower), true);
		if(compArray != null)
			_df = compArray[0] as DroidFollower;		
	}	
	
	private void Update()
	{
		// Order matters: pause, then the distance cull from ShouldThink, then edit mode. A droid
		// far from the player does nothing at all, not even SimpleMove.
		if(Options.OnPause)
			return;

		//Es necesario refrescar el estado en este instante?
		if(!_sm.ShouldThink())
		{
			return;
		}
		
		if(!Application.isPlaying)
			return;
		//Existe un enemigo en rango de escucha?
		if(enemyInListenRadius() != null || enemyAtSight() != null || _sm.alwaysSeeThePlayer)
		{
			//Está en el rango de visión un enemigo con el que este conectado a través de un camino?
			if(_dp.IsAPathToEnemy())
			{
				if(_sm.debugIA)
					_sm.Notify("PATROL", "Change to PERSUIT. Enemy at sight.");
				
				//Cambiar a estado de persecución
				_sm.ChangeState("Persuit");
				
				//Esta alerta sólo la disparan los separatistas.
				if(_sm.GetTeam() == Team.SEPARATIST)
				{
					// The int overload of Random.Range excludes the max, so rnd is 0..8 and only 8
					// passes "> 7", a 1 in 9 chance of the alert sound.
					float rnd = UnityEngine.Random.Range(0, 9);
					if(rnd > 7)
						SoundManager.PlaySound(_sm.parentGO.transform.position, SndId.SND_UH_OH);
				}
			}		
			else
			{
				//Busca al enemigo más cercano y mira hacia él
				GameObject closestEnemy = _sm.GetClosestEnemy();
				if(closestEnemy != null)
				{
					// LookAt can pitch the body toward a target at a different height; zeroing x
					// and z keeps only the yaw so the droid stays upright.
					_sm.parentGO.transform.LookAt(closestEnemy.transform.position);
					_sm.parentGO.transform.eulerAngles = new Vector3(0, _sm.parentGO.transform.eulerAngles.y, 0);
				}
				
				//Está en el rango de tiro un enemigo... empezar a disparar.
				if(enemyAtShootDistance() != null)
				{
					if(_sm.debugIA)
						_sm.Notify("PATROL", "Change to COMBAT. Enemy at shoot distance.");
					
					_sm.ChangeState("Combat");
				}
			}
		}
		else
		{
			//Hay un droide amigo con el que este conectado
			if(_df.IsAPathToFriend())
			{
				if(_sm.debugIA)
					_sm.Notify("PATROL", "Change to FOLLOW_LEADER. There is a path to a friend.");
				
				//Cambiar a estado de seguimiento de un amigo
				_sm.ChangeState("FollowFriend");
			}
		}
		
		//Pasado un tiempo el estado se cambia a idle...
		_accumTimeToIdle += Time.deltaTime;
		// Several ChangeState calls can run in one frame; this idle timeout runs after the
		// detection checks and can override them in the same Update.
		if(_accumTimeToIdle > _timeToIdle)
		{
			_accumTimeToIdle = 0;
			if(_sm.debugIA)
				_sm.Notify("PATROL", "Change to IDLE. TimeCounter.");
			
			_sm.ChangeState("Idle");
		}
		
		// With 0 or 1 nodes there is nowhere to go, but SimpleMove is still called with zero so
		// gravity keeps the controller grounded.
		if(_nodeCount > 1)
		{
			patrol();
		}
		else
		{
			_cc.SimpleMove(Vector3.zero);
		}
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
			CharacterSight.DrawCone(_sm.parentGO, _sm.radiusOfSight, _sm.angleOfSight, (!enemyDetected)? Color.green : Color.red);
	}

    #region IPatrolBehaviour
    /// <summary>
    /// Returns false with pos set to zero when no patrol path is assigned.
    /// </summary>
    public bool GetNextPatrolPoint(out Vector3 pos)
	{
		if(_sm.patrolWayPath != null)
		{
			pos = _sm.patrolWayPath.GetNextWayPointPos();
			return true;
		}
		pos = Vector3.zero;
		return false;
	}	
	#endregion

    #region IState
	public void EnterState()
	{
		//No hay charactercontroller
		if (_cc == null)
		{		
        	_cc = _sm.parentGO.GetComponent(typeof(UnityEngine.CharacterController)) as UnityEngine.CharacterController;		
		}
		
		if (_lcp == null)
		{
			//las propiedades de Lego-Droide 		
			_lcp = _sm.parentGO.GetComponent(typeof(LegoCharacterProps)) as LegoCharacterProps;
		}
		
		_accumTimeToIdle = 0;
		// Idle timeout is reset to a fresh random span on every entry, for example 12 seconds, so
		// droids do not switch to idle in sync.
		_timeToIdle = PseudoRandom.GetNextInt(5, 30);
		
		if(_sm.patrolWayPath != null)
		{
			// The path object is enabled on entry and disabled in LeaveState, so exactly one
			// active patrol state drives it.
			_sm.patrolWayPath.gameObject.active = true;
			Component[] compArray = _sm.patrolWayPath.GetComponentsInChildren(typeof(WayPathNode));
			if(compArray != null)
				_nodeCount = compArray.Length;				
		}
		
		//El combat manager ya no tiene en cuenta este droide a la hora de actualizar los ataques.
		if(CombatHandler.instance != null)
		{
			// transform.parent.parent is the droid root that combat registers. Leaving patrol
			// combat removes it so the combat handler stops counting it.
			if(CombatHandler.instance.activeEnemies.Contains(transform.parent.parent.gameObject))
			{
				CombatHandler.instance.activeEnemies.Remove(transform.parent.parent.gameObject);
			}
		}
	}
	
	public void LeaveState()
	{
		if(_sm.patrolWayPath != null)
		{
			if(_sm.patrolWayPath.IsPlaying())
			{
				_sm.patrolWayPath.Pause();
			}
			_sm.patrolWayPath.gameObject.active = false;
		}		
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
		
	private GameObject enemyAtSight()
	{
		//Enemigos
		GameObject[] enemies = CharacterManager.GetEnemyList(_lcp.team);
		if(enemies != null)
		{
			for(int cont=0; cont<enemies.Length; cont++)
			{
				// Returns the first enemy in list order that passes the sight cone, not the
				// nearest one.
				GameObject enemyDetected = CharacterSight.IsEnemyAtSight(_sm.parentGO, enemies[cont], _sm.radiusOfSight, _sm.angleOfSight, true);
				if(enemyDetected != null)
				{
					return enemyDetected;
				}
			}
		}
		
		return null;
	}
	
	private GameObject enemyInListenRadius()
	{
		//Enemigos
		GameObject[] enemies = CharacterManager.GetEnemyList(_lcp.team);
		if(enemies != null)
		{
			for(int cont=0; cont<enemies.Length; cont++)
			{
				// Hearing ignores height and direction: only the horizontal distance counts,
				// compared strictly against radiusOfListening.
				if(Vector3Util.DistanceXZ(_sm.parentGO.transform.position, enemies[cont].transform.position) < _sm.radiusOfListening)
				{
					return enemies[cont];
				}
			}
		}		
		return null;
	}
	
	private GameObject enemyAtShootDistance()
	{
		//Enemigos
		GameObject[] enemies = CharacterManager.GetEnemyList(_lcp.team);
		if(enemies != null)
		{
			for(int cont=0; cont<enemies.Length; cont++)
			{
				GameObject enemyDetected = CharacterSight.IsEnemyAtSight(_sm.parentGO, enemies[cont], _sm.radiusOfShootSight, _sm.angleOfShootSight, true);
				if(enemyDetected != null)
				{
					return enemyDetected;
				}
			}
		}
		
		return null;
	}
	
	private void patrol()
	{
		if(!Application.isPlaying)
			return;

		//Actualiza el transform del jugador en la maquina de estados
		if(_sm.patrolWayPath != null)
		{
			//Sigue desde el primer wpoint de la lista
			//De manera que, provoque el desplazamiento por los nodos
			if(!_sm.patrolWayPath.IsPlaying() && _sm.patrolWayPath.gameObject.active)
			{
				//Reanuda si viene de una pausa.
				if(_sm.patrolWayPath.IsPaused())
				{
					_sm.patrolWayPath.Resume();
				}
				else //Ejecuta desde el primer WayPoint de la lista
				{
					_sm.patrolWayPath.Play(_sm.parentGO, true, _sm.patrolSpeed);
				}
			}
		}
		else
		{
			_cc.SimpleMove(Vector3.zero);
		}
	}
}
