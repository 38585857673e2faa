/*
 * Runs a two-phase jump attack. While the player is airborne, it picks a thrust vector: it homes
 * on the nearest eligible droid, or uses a fixed local push if none is found. Once the controller
 * reports ground contact, it switches to the landing-strike cap, enables trails and damage rays,
 * and asks for idle when that clip ends. The thrust is written each physics tick into the shared
 * static direction. Grounding is read from the collision flags stored by the base Move(Vector3).
 * Start fills the ray array and stats that FixedUpdate uses.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AirAttack : BaseState {
  /// <summary>
  /// Marks that the landing phase has begun. It stops the airborne search and enables the
  /// end-of-clip check.
  /// </summary>
  private bool _doOnce;
  private bool _grounded;
  private Vector3 _thrustForce;
  private LightSaberRay[] _lightSaberRays;
  /// <summary>
  /// Set once a target is chosen, so the thrust keeps aiming at that droid for the rest of the jump
  /// instead of retargeting each tick. Cleared in Sleep.
  /// </summary>
  private bool _locked;
  private ComboStats _cs;
  
  public override void Awake () {
    base.Awake();
  }
 
  public override void Start () {
    _name = (int)global::Name.AIR_ATTACK;
    _gravityDriven = false;
    GetSabers();
    ActiveTrail(false);
    ComboAnimHack animHack = player.GetComponent(typeof(ComboAnimHack)) as ComboAnimHack;
    _actionMatcher.avatarAnimation["jumpAttackUp"].speed = animHack.airFallAttackSpeed;
    _actionMatcher.avatarAnimation["jumpAttackDown"].speed = animHack.airGroundAttackSpeed;
    Component[] rays = player.GetComponentsInChildren(typeof(LightSaberRay));
    if(rays != null) {
      _lightSaberRays = new LightSaberRay[rays.Length];
      for(int i = 0; i < rays.Length; i++) _lightSaberRays[i] = rays[i] as LightSaberRay;
    }
    _cs = player.GetComponent(typeof(ComboStats)) as ComboStats;
  }
  
  /// <summary>
  /// Empty, so the base request to swap to the falling state is ignored during the attack.
  /// </summary>
  public override void Falling() {}
  public override void Move(){}

  public override void Wake () {
    _doOnce = false;
    _actionMatcher.matchCaps.Add((Int64)Caps.JUMP_ATTACK_UP);
  }
  
  public override void Sleep () {
    base.Sleep();
    _actionMatcher.matchCaps.Clear();
    ActiveTrail(false);
    _doOnce = false;
    _locked = false;
  }
 
  public override void FixedUpdate () {
    // The flags come from the last Move(Vector3) call, so this reflects the previous tick's
    // movement.
    _grounded = ((_flags & CollisionFlags.Below) != 0);
    // DOWN STEP
    if(_grounded) {
      if(!_doOnce) {
        _doOnce = true;
        _actionMatcher.matchCaps.Remove((Int64)Caps.JUMP_ATTACK_UP);
        _actionMatcher.matchCaps.Add((Int64)Caps.JUMP_ATTACK_DOWN);
        
        ActiveTrail(true);
        SoundManager.PlaySound(player.transform.position, SndId.SND_LS_MOTION_2);
        _thrustForce = Vector3.zero;
      }
      // Repeats on every grounded tick, not only the first one.
      for(int i = 0; i < _lightSaberRays.Length; i++) {
        // Activate the lightsaber ray cast for every Lightsaber Ray
        _lightSaberRays[i].Enable(true);
        _lightSaberRays[i].currentDamage = _cs.airAttackDamage;
      }
    }
    // UP STEP
    else {
      if(!_doOnce) {
        /// THRUST ATTACK TO ENEMIES
        Collider[] colliders = Physics.OverlapSphere(player.transform.position, _fs.airAttackRadius); //INSANE CALL
        if(colliders != null) {
          if(!_locked) { // THE DROID CANNOT FORGIVE
            float bestDist = Mathf.Infinity;
            GameObject enemy = null;
            Vector3 dir = Vector3.zero;
            // SEARCH THE CLOSEST ENEMY, INSIDE DE CONE OF SIGHT
            foreach(Collider col in colliders) {
              // COMPONENT FILTER
              DroidStateMaster DSM = col.GetComponentInChildren(typeof(DroidStateMaster)) as DroidStateMaster;
              if(DSM != null){
                /// VECTORS AND COMPARE
                if(col.bounds.max.y < _controller.bounds.max.y) {
                  if(CharacterSight.IsEnemyInsideCone(player, col.gameObject, _fs.airAttackRadius, _fs.airAttackConeSight)) {
                    string state = DSM.GetState();
        
                    if(state != "Death" && state != "Stunned") {
                      float val = Vector3.Distance(col.transform.position, player.transform.position);
                      if(bestDist > val) {
                        bestDist = val;
                        enemy = col.gameObject;
                        // The horizontal offset is taken between centers and the vertical offset
                        // between tops. The combined extents are then removed along x and z so the
                        // thrust stops short of the droid. Example: offset (10, -2, 0) with
                        // extents summing to 1.5 normalizes to about (0.98, -0.2, 0), leaving x =
                        // 10 - 1.47 = 8.53.
                        dir.x = col.transform.position.x - player.transform.position.x;
                        dir.y = col.bounds.max.y - _controller.bounds.max.y;
                        dir.z = col.transform.position.z - player.transform.position.z;
                        float subs = col.bounds.extents.magnitude+_controller.bounds.extents.magnitude;
                        Vector3 norm = dir.normalized;
                        dir.x -= norm.x*subs;
                        dir.z -= norm.z*subs;
                      }
                    }
                  }
                }
                /// ELSE, DO NOTHING
              }
            }
            // NO ENEMIES FOUND
            if(enemy == null) {
              // With no target, the configured force is treated as local to the player and turned
              // into world space, so it follows the facing.
              _thrustForce = _fs.airAttackForce;
              _thrustForce =	player.transform.TransformDirection(_thrustForce);
            }
            else {
              // Only the direction of dir is kept; its length becomes airAttackSpeed.
              _thrustForce = dir.normalized * _fs.airAttackSpeed;
              _locked = true;
            }
          }
        }
        // NO ENEMIES TO ATTACK
        else { 
          _thrustForce = _fs.airAttackForce;
          _thrustForce =	player.transform.TransformDirection(_thrustForce);
        }
      }
    }
    if(_doOnce){
      // Reached only after landing, because _doOnce is set just in the grounded branch.
      float time = _actionMatcher.avatarAnimation["jumpAttackDown"].length;
      if(_actionMatcher.avatarAnimation["jumpAttackDown"].time > time) {
        SwapState((int)global::Name.IDLE);
      }
    }
    
    direction = _thrustForce;
  }
}
