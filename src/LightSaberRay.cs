/*
 * Finds what a saber swing hits during a short window opened by Enable. For autoDisableTimeSecs
 * after each Enable, FixedUpdate casts line segments along the blade and damages the first droid,
 * turret or breakable object it finds, then turns the player to face it. If no segment hits
 * anything, it falls back to enemies inside a view cone. _hitSomething limits each swing to one
 * damaging hit; later frames only keep facing the nearest enemy. LateUpdate stores the blade base
 * so the next physics step can sweep from the current tip back to it.
 */
using UnityEngine;

public class LightSaberRay : MonoBehaviour {
    /// <summary>
    /// Passed as the layer mask to every Linecast in FixedUpdate.
    /// </summary>
    private const int PLAYER_EFFECTIVE_HIT_MASK = 20971520;

    private float _accumTime;
    /// <summary>
    /// Length of the hit window after each Enable call.
    /// </summary>
    public float autoDisableTimeSecs = 0.05f;
    public bool drawDebugLine = false;	
	
    private bool _enabled = false;
    private bool _hitSomething = false;
    
    private bool _isComboAttack = false;
    
    /// <summary>
    /// Damage handed to DroidBrainMaster.Attack and to turrets; breakables use a fixed 10 instead.
    /// </summary>
    public float currentDamage;
        
    private Vector3 rayBasePos;
    private Vector3 rayEndPos;

    /// <summary>
    /// Vector3.zero means no earlier position; Enable seeds it and disabling clears it.
    /// </summary>
    private Vector3 lastRayBasePos = Vector3.zero;

    private GameObject _player;
    private Team _team;
        
    //Inicializa la nave player
    void Start () 
    {
        // The team comes from the player's LegoCharacterProps and goes into every DroidBrainMaster
        // call.
        _player = GameObject.FindGameObjectWithTag("Player");
        if (_player != null)
        {
            LegoCharacterProps props = (LegoCharacterProps)_player.GetComponent(typeof(LegoCharacterProps));
            _team = props.team;
        }
    }	

    //Verifica si el ataque "toco" alguna nave o torreta
	void FixedUpdate () 
    {
        if (!_enabled)
            return;
            
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the window is counted in
        // physics steps.
        _accumTime += Time.deltaTime;
        if(_accumTime >= autoDisableTimeSecs)
        {
            _enabled = false;
            lastRayBasePos = Vector3.zero;
            return;
        }
        
        // If the player was missing at Start, each step tries to find it again and skips detection
        // until it exists.
        if (_player == null)
        {
            // tries to recover the player instance
            _player = GameObject.FindGameObjectWithTag("Player");
            if (_player != null)
            {
                LegoCharacterProps props = (LegoCharacterProps)_player.GetComponent(typeof(LegoCharacterProps));
                _team = props.team;
            }
            else
            {
                return; // no player found, nothing else to do for now
            }
        }
                        
        // Blade points in world space: base 0.05 and tip 2.4 units up the local y axis; the wide
        // segment is this pair lowered by 0.2 world units.
        rayBasePos      = gameObject.transform.TransformPoint( new Vector3(0, 0.05f, 0) );
        rayEndPos       = gameObject.transform.TransformPoint( new Vector3(0, 2.4f, 0) );
        Vector3 wideBaseStart = rayBasePos  - new Vector3(0, 0.2f, 0);
        Vector3 wideBaseEnd   = rayEndPos   - new Vector3(0, 0.2f, 0);
        
        // Base and tip are then recomputed with a 1.4-unit tip, so the main segments use 1.4 while
        // the wide segment keeps the 2.4 tip.
        this.rayBasePos     = gameObject.transform.TransformPoint( new Vector3(0, 0.05f, 0) );
        this.rayEndPos      = gameObject.transform.TransformPoint( new Vector3(0, 1.4f, 0) );
        
        if(drawDebugLine)
        {
         Debug.DrawLine(rayBasePos, rayEndPos, Color.red);
            Debug.DrawLine(wideBaseStart, wideBaseEnd, Color.red);
            Debug.DrawLine(rayEndPos, this.lastRayBasePos);
        }
            
        if(_hitSomething == false)
        {
            RaycastHit hitRay;

            // The casts are tried in order and the first one that hits wins; casting each way also
            // catches a collider the segment starts inside, and the last segment sweeps from the
            // tip to the previous base to cover fast swings.
            if( Physics.Linecast( rayBasePos, rayEndPos, out hitRay, PLAYER_EFFECTIVE_HIT_MASK ) || 
                Physics.Linecast( rayEndPos, rayBasePos, out hitRay, PLAYER_EFFECTIVE_HIT_MASK ) ||
                Physics.Linecast( wideBaseStart, wideBaseEnd, out hitRay, PLAYER_EFFECTIVE_HIT_MASK) ||
                Physics.Linecast( rayEndPos, this.lastRayBasePos, out hitRay, PLAYER_EFFECTIVE_HIT_MASK) )
            {
              //Chequeo si se pego a un global droid
              BattleDroid enemy = (BattleDroid) hitRay.collider.gameObject.GetComponent(typeof(BattleDroid));
              if (enemy != null)
              {   
                    // A droid hit goes through DroidBrainMaster.Attack with the player and team,
                    // not through the droid that was hit.
                    DroidBrainMaster.Attack(_player, _team, currentDamage, _isComboAttack);
                 
                    _hitSomething = true;
                    
                    _player.transform.LookAt(hitRay.collider.transform.position);
                    // LookAt may tilt the player; zeroing x and z keeps only the turn around the
                    // vertical axis.
                    _player.transform.eulerAngles = new Vector3(0, _player.transform.eulerAngles.y, 0);

              }
              else
              {
                  //Chequeo si se pego a una Turret
                  if(hitRay.collider.gameObject.transform.parent != null &&
                     hitRay.collider.gameObject.transform.parent.parent != null &&
                     hitRay.collider.gameObject.transform.parent.parent.GetComponent(typeof(TurretStateMaster)) != null)
                  {
                      // Turrets are found two parents above the hit collider, and that grandparent
                      // is the object passed to Hit.
                      TurretStateMaster turret = (TurretStateMaster) hitRay.collider.gameObject.transform.parent.parent.GetComponent(typeof(TurretStateMaster));
                      turret.Hit(hitRay.collider.gameObject.transform.parent.parent.gameObject, currentDamage);
                       
                      _player.transform.LookAt(hitRay.collider.transform.position);
                      _player.transform.eulerAngles = new Vector3(0, _player.transform.eulerAngles.y, 0);
                      _hitSomething = true;
                  }
                  else
                  {
                      BreakableObject breakable = (BreakableObject) hitRay.collider.gameObject.GetComponent(typeof(BreakableObject));
                      if (breakable != null)
                      {
                          // Breakables take a fixed 10 damage whatever currentDamage is.
                          breakable.HitObject(10);
                                
                          _hitSomething = true;
                                
                          _player.transform.LookAt(hitRay.collider.transform.position);
                          _player.transform.eulerAngles = new Vector3(0, _player.transform.eulerAngles.y, 0);
                      }
                      else
                      {
                          ObjDestroyBreakablePart breakable2 = (ObjDestroyBreakablePart) hitRay.collider.gameObject.GetComponent(typeof(ObjDestroyBreakablePart));
                          if (breakable2 != null)
                          {
                              breakable2.HitObject(10);
                                  
                              _hitSomething = true;                                
                              _player.transform.LookAt(hitRay.collider.transform.position);
                              _player.transform.eulerAngles = new Vector3(0, _player.transform.eulerAngles.y, 0);
                          }
                          else
                          {
                              // Check combo
                              float closestDistance;
                              // The hit collider was none of the known targets, so the nearest
                              // enemy within 2 units is attacked; _hitSomething is set only when
                              // Attack returns true, so a failed attempt can be retried on the
                              // next step.
                              GameObject closestEnemy = DroidBrainMaster.GetClosestEnemy(_player, _team, out closestDistance);
                              if (closestEnemy != null && closestDistance < 2.0f)
                              {
                                  if(DroidBrainMaster.Attack(_player, _team, currentDamage, _isComboAttack))
                                      _hitSomething = true;
                                  
                                  _player.transform.LookAt(closestEnemy.transform.position);
                                  _player.transform.eulerAngles = new Vector3(0, _player.transform.eulerAngles.y, 0);
                              }
                          }
                      }
                  }
              }
            }
            else
            {
                //LATERALES
                GameObject[] enemies = CharacterManager.GetEnemyList(PlayerStateMaster.instance.team);
                // No segment hit anything: the first enemy inside the cone is attacked and the
                // loop stops, using the team from PlayerStateMaster.instance for the list.
                for (int i = 0; i < enemies.Length; ++i)
                {
                    if (CharacterSight.IsEnemyInsideCone(_player, enemies[i], 0.5f, 180))
                    {
                        DroidBrainMaster.Attack(_player, _team, currentDamage, _isComboAttack);
                      _hitSomething = true;
                      _player.transform.LookAt(enemies[i].transform.position);
                      _player.transform.eulerAngles = new Vector3(0, _player.transform.eulerAngles.y, 0);
                      break;
                    }
                }
            }
        }
        else
        {
            //Hace que el enemigo este mirando a la nave player
            float closestDistance;
            // After a hit, the rest of the window keeps the player facing the nearest enemy within
            // 3 units without dealing more damage.
            GameObject closestEnemy = DroidBrainMaster.GetClosestEnemy(_player, _team, out closestDistance);
            if (closestEnemy != null && closestDistance < 3.0f)
            {
                _player.transform.LookAt(closestEnemy.transform.position);
                _player.transform.eulerAngles = new Vector3(0, _player.transform.eulerAngles.y, 0);
            }
        }
    }
    
    //Actualiza valores de UPDATE a LATE_UPDATE
    void LateUpdate()
    {
        // Runs after the physics steps of the frame, so the next FixedUpdate's sweep segment
        // reaches back to the base from the latest step.
        lastRayBasePos = rayBasePos;        
    }

	 public void Enable()
    {
        Enable(false);
    }
 
    public void Enable(bool hitIsCombo)
    {
        // Restarts the window and allows a new hit; seeding lastRayBasePos with the current base
        // keeps the first sweep segment from reaching to the origin.
        _accumTime = 0;
        _enabled = true;
        _hitSomething = false;
        rayBasePos = gameObject.transform.TransformPoint( new Vector3(0, 0.05f, 0) );
        lastRayBasePos = rayBasePos;
        
        _isComboAttack = hitIsCombo;
    }
}
