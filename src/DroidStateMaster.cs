/*
 * Coordinates one droid's behaviour, sitting on a child of the droid object and caching that
 * parent as parentGO for the state components. Those components read its public tuning fields,
 * switch states by name through ChangeState and toggle animation caps, which are forwarded to the
 * parent's ActionMatcher. Thinking is throttled by horizontal distance to the object tagged
 * Player. Incoming hits are routed to the Stunned or Hitted state. Start enters the DEFAULT state,
 * which is Idle unless changed on the instance.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class DroidStateMaster : StateMaster
{
    public enum NPCType {Droid, Trooper};
    /// <summary>
    /// Because CS8 takes Simple's value, both names are the same enum value and compare equal.
    /// </summary>
    public enum DroidType {Simple, Blue, Red, Super, CS8 = Simple}; // CS8 is the basic droid, whose idle03 fires a shot
    /// <summary>
    /// Each action takes the value of a BattleDroid cap constant, so casting one to int gives a cap
    /// usable with AddCap.
    /// </summary>
    public enum DroidAction {HITTED = BattleDroid.CAP_HIT, IDLE_1 = BattleDroid.CAP_IDLE_1, IDLE_2 = BattleDroid.CAP_IDLE_2, IDLE_3 = BattleDroid.CAP_IDLE_3};
	
	#region Variables
    /// <summary>
    /// The state components pass these same strings as literals ("Persuit", "Combat", "Idle"...),
    /// so renaming a constant means updating those call sites too.
    /// </summary>
    public const string PATROL = "Patrol";
    public const string COMBAT = "Combat";
    public const string HITTED = "Hitted";
    public const string DEATH = "Death";
    public const string PERSUIT = "Persuit";
    public const string BACKTOPATROL = "BackToPatrol";
    public const string IDLE = "Idle";
    public const string STUNNED = "Stunned";
    public const string FOLLOW_FRIEND = "FollowFriend";
    public string DEFAULT = IDLE;
	
    //Para hacer testes
    public bool alwaysSeeThePlayer = false;
    /// <summary>
    /// When true, the combat state never backs away and only turns to face and shoot.
    /// </summary>
    public bool stayInPlace = false;

    public float backToPatrolSpeed = 2f; //Velocidad al retornar la patrulla estandard.
    public float patrolSpeed = 2f;
    public float persuitSpeed = 3.5f;
    public float backwardSpeed = 1.5f;
    public float radiusOfListening = 2f;
    /// <summary>
    /// Combat starts backing off below this distance and keeps going until 1.1 times it, e.g. 2
    /// starts below 2 and stops at 2.2, so it does not flicker at the edge.
    /// </summary>
    public float radiusOfKeepDistance = 2f;
    public float radiusOfShootSight = 5f;
    public float radiusOfSight = 9f;
    public float angleOfShootSight = 140f;
    public float angleOfSight = 175f;
    public WayPath patrolWayPath = null;
    public NPCType npcType = NPCType.Droid;
    public DroidType droidType = DroidType.Simple;	
    /// <summary>
    /// Combat converts this to a cooldown of 1/shootsPerSecond seconds, e.g. 4 gives 0.25 s between
    /// shots.
    /// </summary>
    public int shootsPerSecond = 1; //Numero de disparos por segundo
    public float weaponDamage = 15; //Daño de cada disparo
    public float recalculatePathPeriod;
    public bool debugIA = false;
    public float fallBackTimeAtHit = 0.25f;
    public float fallBackTImeAtDeath = 0.8f;
    /// <summary>
    /// Seconds without the enemy in sight before combat gives up and switches to BackToPatrol.
    /// </summary>
    public float outOfSightTimeout = 2f;
    public float hittedTime = 1f; //Tiempo en segundos que estará en estado de hasteado.
    public bool drawGuideLines = true; ///Debug: en escena muestra una efigie con el radio de visibilidad
    public float dontThinkIfDistanceToPlayerGreaterThan = 35;
    public float hitSparksLifeTime = 2f;
    public GameObject droidSkinned;
    public GameObject droidInPieces;
    public GameObject blueDiamond;
    public Material materialToUseInDeath = null;
    public float maxFallInPiecesForce = 300f;
    public float dieInPiecesProb = 0.3f;
    public bool fallInPieces;
    public int pathFindingMaxDepth = 100;
    #endregion
	
	private ActionMatcher _am;
	private LegoCharacterProps _lcp;
	private NPCGroup _squadGroup;
	private int _squadMemberNum;
	private GameObject _parentGO;
	private StateMachineDebugger _stateMachineDbg;

	private GameObject _player;

    #region StateMaster
    void Awake()
    {
        base.Awake();
		// Needs a parent transform. States reach the droid body through parentGO, so it must be
		// set before their Start runs.
		_parentGO = transform.parent.gameObject;
	}

    // Use this for initialization
    void Start()
    {
        base.Start();

        // AddCap, RemoveCap, RemoveAllCaps and GetTeam rely on these parent components being
        // present after Start.
        _am = transform.parent.GetComponent(typeof(ActionMatcher)) as ActionMatcher;
		_lcp = transform.parent.GetComponent(typeof(LegoCharacterProps)) as LegoCharacterProps;

        //Init transitions
        ChangeState(DEFAULT);
		
		//Debug
		_stateMachineDbg = gameObject.GetComponent(typeof(StateMachineDebugger)) as StateMachineDebugger;
		
		if (_stateMachineDbg != null)
		{
			_stateMachineDbg.SetTransform(transform.parent.transform);
		}
	
		// Found by tag; Update keeps retrying while it is missing.
		_player = GameObject.FindGameObjectWithTag("Player");
		
		//El droid NACE intacto.		
		if(droidInPieces != null)
			droidInPieces.SetActiveRecursively(false);
    }

    // Update is called once per frame
    void Update()
    {
		if(_player == null)
		{
			_player = GameObject.FindGameObjectWithTag("Player");
		}
		
		ShouldThink();
    }

    public bool Hit(GameObject from, float damage, bool stun)
    {
        // While stunned or dead, further hits are ignored and return false. A stun hit, or any other hit,
        // switches state and returns true.
        if (string.Compare(GetState(), STUNNED) == 0 || string.Compare(GetState(), DEATH) == 0)
        {
            //Nothing to do
            return false; //Habrá que atacarlo cuando esté en modo STUN
        }
        else
        {
            if (stun)
            {
                if(debugIA)
                    Notify("Not STUNNED", "Change to STUNNED. Hitted using a combo.");
				
                ChangeState(STUNNED);
                return true; //Habrá que atacarlo cuando esté en modo STUN
            }
            else
            {
                ChangeState(HITTED);
                return true;
            }
        }
    }	
	
	public Team GetTeam()
	{
		return _lcp.team;
	}

    public void Die()
    {
        if(debugIA)
            Notify("ANY", "Change to DEATH. Hitted by sth.");
		
		// Keeps repeated kills from re-entering Death and restarting it.
		if(GetState() != DEATH)
			ChangeState(DEATH);
    }	
	
	//Actúan sobre el actionMatcher.
	public void AddCap(int cap)
	{
		_am.matchCaps.Add(cap);
	}
	
	public void RemoveCap(int cap)
	{
		_am.matchCaps.Remove(cap);
	}

	public ActionMatcher ActionMatcher
	{
		get
		{
			return _am;
		}
	}
	
	public void RemoveAllCaps()
	{
		// The stun state clears every cap this way before adding its own single cap.
		_am.matchCaps.Clear();
	}
	
	public void RewindCurrentAction()
	{
		_am.RewindCurrentAction();
	}
	
	/// <summary>
	/// Measures 3D distance from the parent's position and returns null when the enemy list is null
	/// or empty.
	/// </summary>
	public GameObject GetClosestEnemy()
	{
		GameObject[] enemies = CharacterManager.GetEnemyList(_lcp.team);
		
		float targetDistance = float.MaxValue;
		GameObject closestEnemy = null;
		if(enemies != null)
		{
			for(int cont=0; cont<enemies.Length; cont++)
			{
				float distance = Vector3.Distance(gameObject.transform.parent.position, enemies[cont].transform.position);						
				if(distance<targetDistance)
				{
					targetDistance = distance;
					closestEnemy = enemies[cont];
				}
			}
		}
		
		return closestEnemy;
	}
	
	public void SetSquadGroup(NPCGroup squadGroup, int memberNum)
	{
		_squadGroup = squadGroup;
		_squadMemberNum = memberNum;
	}
	
	public Vector3 GetPositionInFormation()
	{
		if(_squadGroup != null)
		{
			return _squadGroup.GetPositionInFormation(_squadMemberNum);
		}
		// Without a squad this returns the world origin, which callers cannot tell apart from a
		// real slot at zero.
		return Vector3.zero;
	}
	
	public GameObject parentGO
	{
		get
		{
			return _parentGO;
		}
	}
	
	///Aviso: Ray slow...
	public bool CanMove(Vector3 pos, Vector3 dir)
	{
		return CanMove(pos, dir, 1);
	}

	public bool CanMove(Vector3 pos, Vector3 dir, float minDistance)
	{
		if(_squadGroup != null)
		{
			return _squadGroup.CanMove(pos, dir, _squadMemberNum, minDistance);
		}
		// Outside a squad every move is allowed; the two-argument overload uses a minimum distance
		// of 1.
		return true;
	}
	
	public void Notify(string stateFrom, string str)
	{
		if(_stateMachineDbg != null)
		{
			_stateMachineDbg.Notify(stateFrom, str);
		}
	}
	
	/// <summary>
	/// Height is ignored, so at the default of 35 a player 30 units away horizontally lets the
	/// droid think and one 40 away does not. With no player found, the result is always false and
	/// the states skip their logic.
	/// </summary>
	public bool ShouldThink()
	{
		if(_player != null)
		{
			float distanceToPlayer = Vector3Util.DistanceXZ(_player.transform.position, _parentGO.transform.position);
			return distanceToPlayer < dontThinkIfDistanceToPlayerGreaterThan;
		}
		
		return false;
	}
    #endregion
}
