/*
 * Base class for player states. Each state receives Unity-style callbacks and input events, and
 * writes its desired velocity into a static direction shared by all states. It requests
 * transitions through SwapState, which the owner reads back via MustSwap and SwapTo. Awake needs
 * player assigned first, and GetSabers must run before ActiveTrail, which iterates the list
 * GetSabers builds.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseState {
  public BaseState _lastState;
  
  protected ActionMatcher _actionMatcher;
  protected SoundManager _soundManager;
  protected CharacterController _controller;
  
  public GameObject player;
  public float cooldown;
  public float speed;
  /// <summary>
  /// Static, so every state instance reads and writes the same vector, and each state's Awake
  /// resets it to zero.
  /// </summary>
  public static Vector3 direction;
  public bool lookForward;
  
  protected bool _gravityDriven, _mustSwap;
  protected int _swapTo, _name;
  protected CollisionFlags _flags;
  protected Vector3 _gravity;
  private List<MeshRenderer> mr;
  protected List<Lightsaber> _saberFX;
  protected FightStats _fs;

  public bool GravityDriven { get { return _gravityDriven; } }
  public bool MustSwap { get { return _mustSwap; } }
  public int SwapTo { get { return _swapTo; } }
  public int Name { get { return _name; } }

  public BaseState LastState { set { _lastState = value; } }
	
  // EVENT HANDLE FUNCTIONS
  public virtual void Wake(){}
  public virtual void Sleep () {
    _mustSwap = false;
    // -1 means no target state is pending.
    _swapTo = -1;
  }
  
  public virtual void Move() {}
  /// <summary>
  /// Scales by frame time and keeps the returned collision flags for subclasses, such as the
  /// grounded check in the air attack.
  /// </summary>
  public virtual void Move(Vector3 force) {
   _flags = _controller.Move(force * Time.deltaTime);
  }
  
  // FUNCTIONS TO USE INTO HANDLE FUNCTIONS
  public virtual void SwapState(int nextState) {
    // The first request wins: later calls are ignored until Sleep clears _mustSwap. For example, a
    // request for IDLE followed by one for FALLING leaves _swapTo at IDLE.
    if(!_mustSwap) {
      _mustSwap = true;
      _swapTo = nextState;
    }
  }
  
  public virtual void ApplyGravity() {
    // Overwrites rather than adds, so the vertical speed is the constant gravity value and does
    // not accumulate over ticks.
    direction.y = _gravity.y;
  }
  
  // IDLE FUNCTIONS - INPUTS
  public virtual void Taunt() {
    SwapState((int)global::Name.TAUNT);
  }
  public virtual void Stunned() {
    SwapState((int)global::Name.STUNNED);
  }    
  public virtual void Hoving() {
    SwapState((int)global::Name.HOVING);
  }    
  public virtual void Idle() {
    SwapState((int)global::Name.IDLE);
  }
  
  // ATTACK FUNCTIONS - INPUTS
  public virtual void DashAttack() {}
  public virtual void Attack() {}

  // HITTED FUNCTIONS - INPUTS
  public virtual void DoJump(){}
  public virtual void OnGround(){}
  public virtual void Hitted(){}
  public virtual void Force(){}

  public virtual void Falling() {
    SwapState((int)global::Name.FALLING);
  }
  public virtual void Death() {
    SwapState((int)global::Name.DEATH);
  }
  
	public virtual void GetSabers() {
    _saberFX = new List<Lightsaber>();
    Component[] sabers = player.GetComponentsInChildren(typeof(Lightsaber));
    for(int i = 0; i < sabers.Length; i++) {
      Lightsaber saber = (Lightsaber)sabers[i];
      _saberFX.Add(saber);
    }
    _fs = player.GetComponent(typeof(FightStats)) as FightStats;
  }
  
  public void ActiveTrail(bool active) {
    foreach(Lightsaber saber in _saberFX) {
      // Disabled sabers are skipped and keep their current trail setting.
      if(saber.enabled) {
        saber.generateTrail = active;
      }
    }
  }
  
  ////////////////////////////////////////////////
  /// UNITY FUNCTIONS
  ///////////////////////////////////////////////
  
  public virtual void Start () {}
  public virtual void Awake () {
    _controller = player.GetComponent(typeof(CharacterController)) as CharacterController;
    _actionMatcher = player.GetComponent(typeof(ActionMatcher)) as ActionMatcher;
    _soundManager = Object.FindObjectOfType(typeof(SoundManager)) as SoundManager;
    
    direction = Vector3.zero;
    // Subclasses that control vertical motion themselves clear this flag after calling base.Awake.
    _gravityDriven = true;
    
    MoveStats controllerStats = player.GetComponent(typeof(MoveStats)) as MoveStats;
    _gravity = controllerStats.gravity;
    
    // LIST OF MESHES  
    mr = new List<MeshRenderer>();
    
    Component[] different = player.GetComponentsInChildren(typeof(MeshRenderer));
    for(int i = 0; i < different.Length; i++) {
      MeshRenderer renderer = (MeshRenderer)different[i];
      mr.Add(renderer);
    }
    
    lookForward = true;
  }
  public virtual void FixedUpdate () {}
  public virtual void Update () {}
  public virtual void LateUpdate () {}
  public virtual void OnEnable () {}
}
