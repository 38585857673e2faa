/*
 * Runs a dash attack. The player is pushed along a stored direction at a fixed speed until it
 * covers the dash distance or stops advancing, passing through nearby droids. It then plays the
 * attack and end clips through matchCaps and asks for idle. Contact hits arrive through a static
 * DashCollide event and damage enemy droids. Colliders whose collisions were turned off are
 * restored in Sleep.
 */
using UnityEngine;
using System.Collections.Generic;

public class Dash : BaseState {
  private DashStats _ds;
  private Vector3 _initPos;
  private Vector3 _lastPos;
  public Vector3 dashDirection;
  private bool _startAttack;
  private string[] _animNames = new string[]{"dashAttack", "dashEnd"};
  private int[] _caps = new int[]{(int)Caps.DASH_ATTACK, (int)Caps.DASH_END};
  private int _currentAnim;
  private LegoCharacterProps _lcp;
  private List<Collider> ignoredColliders;
  private GameObject cannonbalHalo;
  private bool _startedMoving;
  
  public override void Awake() {
    base.Awake();
    _name = (int)global::Name.DASH_ATTACK;
    GetSabers();
    ActiveTrail(false);
    _ds = player.GetComponent(typeof(DashStats)) as DashStats;
    
    // The handler is attached in Awake, before Start sets _lcp, so OnCollide returns early while
    // _lcp is null.
    DashCollide.DashOnCollide += OnCollide;
  }

  public override void OnEnable() {
    ComboAnimHack animHack = player.GetComponent(typeof(ComboAnimHack)) as ComboAnimHack;
    
    _actionMatcher.avatarAnimation["dashStart"].speed = animHack.dashStartSpeed;
    _actionMatcher.avatarAnimation["dashAttack"].speed = animHack.dashAttackSpeed;
    _actionMatcher.avatarAnimation["dashEnd"].speed = animHack.dashEndSpeed;
    
    DashCollide col = player.GetComponentInChildren(typeof(DashCollide)) as DashCollide;
    if(col != null) {
      cannonbalHalo = col.gameObject;
      // The halo is the object carrying DashCollide, kept hidden until Wake shows it.
      if(cannonbalHalo != null)
        cannonbalHalo.SetActiveRecursively(false);
    }
  }
  
  public override void Start() {
 	_lcp = player.GetComponent(typeof(LegoCharacterProps)) as LegoCharacterProps;
    ignoredColliders = new List<Collider>();
  }

  public override void DoJump() {
    SwapState((int)global::Name.DASH_JUMP);
  }
  
  public override void Wake() {
    dashDirection = PlayerStateMaster.dashDirection;
    dashDirection.Normalize();
    _initPos = player.transform.position;
    _actionMatcher.matchCaps.Add((int)Caps.DASH_START);
    _startAttack = false;
    _currentAnim = 0;
    // A zero _lastPos lets the first tick pass the movement check unless the player is at the
    // origin.
    _lastPos = Vector3.zero;
    
    ignoredColliders.Clear();
    
    ActiveTrail(true);
    if(cannonbalHalo != null)
      cannonbalHalo.SetActiveRecursively(true);
    SoundManager.PlaySound(player.transform.position, SndId.SND_DASH_ATTACK) ;
    _startedMoving = false;
  }
  
  public override void Sleep() {
    base.Sleep();
    _actionMatcher.matchCaps.Clear();
    foreach(Collider c in ignoredColliders) {
      Physics.IgnoreCollision(c, _controller, false);
    }
    if(cannonbalHalo != null)
      cannonbalHalo.SetActiveRecursively(false);
    ActiveTrail(false);
  }
  
  public override void FixedUpdate() {
    // The second condition ends the push once position stops changing between ticks, for example
    // against a wall. _lastPos is only refreshed while moving.
    if(Vector3.Distance(_initPos, player.transform.position) <= _ds.dashDistance && _lastPos != player.transform.position) {
      _startedMoving = true;
      direction = dashDirection * _ds.dashSpeed;
      // CHEAP HIT FIX              
      Collider[] colliders = Physics.OverlapSphere(player.transform.position, 2f);
      foreach(Collider c in colliders) {
        if(c.name == "Battle Droid") {
          // Collisions with each listed collider stay off until Sleep turns them back on. The list
          // avoids duplicates.
          Physics.IgnoreCollision(c, _controller);
          if(!ignoredColliders.Contains(c)){
            ignoredColliders.Add(c);
          }
        }
      }
    }
    else {
      _startedMoving = false;
      // ANIM COMPLETE, CHANGE STATE
      if(!_startAttack) {
        _startAttack = true;
        // Entered once, when the push ends. Later ticks wait on the attack clip, then the end
        // clip. The shared direction keeps its last value until a clip finishes and clears it.
        _actionMatcher.matchCaps.Remove((int)Caps.DASH_START);
        _actionMatcher.matchCaps.Add((int)Caps.DASH_ATTACK);
      }
      else {
        float animLength = _actionMatcher.avatarAnimation[_animNames[_currentAnim]].length;
        float animTime = _actionMatcher.avatarAnimation[_animNames[_currentAnim]].time;
        if(animTime > animLength) {
          direction = Vector3.zero;
          // Example: index 0 is dashAttack. When it ends, the cap moves to DASH_END and the index
          // to 1. When dashEnd ends, idle is requested.
          if(_currentAnim < _animNames.Length - 1) {
            _actionMatcher.matchCaps.Remove(_caps[_currentAnim]);
            _actionMatcher.matchCaps.Add(_caps[++_currentAnim]);
          }
          else {   
            SwapState((int)global::Name.IDLE);
          }
        }
      }
    }
    
    Transform enemy;
    // Uses the fixed FightStats chance and runs on every tick of the state.
    if(BulletManager.HitBullets(_lcp.team, player.transform.position, player.transform.forward, _fs.shootReflectionAngle, 0.75f, _fs.shootReflectionHitProb, out enemy)) {
      player.transform.LookAt(enemy.position);
      // DELETE RARE ANGLE ROTATION
      player.transform.eulerAngles = new Vector3(0, player.transform.eulerAngles.y, 0);
      SoundManager.PlaySound(player.transform.position, SndId.SND_LS_HIT_LASER_1);
    }
  }
  
  public override void LateUpdate() {
    if(_startedMoving) {
      _lastPos = player.transform.position;
    }
  }
  public void OnCollide(Collider c) {
    if(player != c.gameObject) {
      if(_lcp == null) {
        return;
      }
      
      // Enemy status is judged by the player's team. Only objects with a BattleDroid component
      // take dashDamage.
      if(CharacterManager.IsAnEnemy(_lcp.team, c.gameObject)) {
        /// HACK TO ENABLE SABER AUDIO
        PlayerStateMaster.instance.HitToEnemy(c.gameObject);
        
        BattleDroid enemy = c.gameObject.GetComponent(typeof(BattleDroid)) as BattleDroid;
        if(enemy != null)
          enemy.Hit(player, _ds.dashDamage, true);
      }
    }
  }
}
