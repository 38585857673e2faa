/*
 * Runs a three-hit ground saber combo. Wake picks one of three combos by weighted roll, taking the
 * running variant when a movement axis is held. Attack queues the next hit when pressed near the
 * end of the current clip. LateUpdate starts the queued hit, or, with none queued, switches to the
 * hit's recovery cap and later hands over to idle or run. FixedUpdate turns input and an eased
 * per-hit speed into the shared direction and sets ray damage. Which clip plays is steered by
 * adding and removing caps in the action matcher's matchCaps.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Combo : BaseState {
	private ComboStats _cs;
  private LegoCharacterProps _lcp;
  
  private SndId[] _soundA = new SndId[] 
    {SndId.SND_SABER_A1, SndId.SND_SABER_B1, SndId.SND_SABER_C1};
  private SndId[] _soundB = new SndId[] 
    {SndId.SND_SABER_A2, SndId.SND_SABER_B2, SndId.SND_SABER_C2};
  private SndId[] _soundC = new SndId[] 
    {SndId.SND_SABER_A3, SndId.SND_SABER_B3, SndId.SND_SABER_C3};
  
  /// <summary>
  /// Each combo lists the caps for hits one to three. The "neg" array holds each hit's recovery cap
  /// at the same index, used when no follow-up is queued.
  /// </summary>
  private int[] _comboA = new int[] {(int)Caps.COMBO_1_1, (int)Caps.COMBO_1_2, (int)Caps.COMBO_1_3};
  private int[] _negComboA = new int[] {(int)Caps.COMBO_1_1B, (int)Caps.COMBO_1_2B, (int)Caps.COMBO_1_3B};
  
  private int[] _comboB = new int[] {(int)Caps.COMBO_2_1, (int)Caps.COMBO_2_2, (int)Caps.COMBO_2_3};
  private int[] _negComboB = new int[] {(int)Caps.COMBO_2_1B, (int)Caps.COMBO_2_2B, (int)Caps.COMBO_2_3B};
  
  private int[] _comboC = new int[] {(int)Caps.COMBO_3_1, (int)Caps.COMBO_3_2, (int)Caps.COMBO_3_3};
  private int[] _negComboC = new int[] {(int)Caps.COMBO_3_1B, (int)Caps.COMBO_3_2B, (int)Caps.COMBO_3_3B};

  /// <summary>
  /// Run variants sit three entries after their standing combo in _combos and _negCombos, so index
  /// plus or minus three switches between them. Their third entry reuses the standing third cap.
  /// </summary>
  private int[] _comboARun = new int[] {(int)Caps.COMBO_1_1_RUN, (int)Caps.COMBO_1_2_RUN, (int)Caps.COMBO_1_3};
  private int[] _negComboARun = new int[] {(int)Caps.COMBO_1_1B_RUN, (int)Caps.COMBO_1_2B_RUN, (int)Caps.COMBO_1_3B};
   
  private int[] _comboBRun = new int[] {(int)Caps.COMBO_2_1_RUN, (int)Caps.COMBO_2_2_RUN, (int)Caps.COMBO_2_3};
  private int[] _negComboBRun = new int[] {(int)Caps.COMBO_2_1B_RUN, (int)Caps.COMBO_2_2B_RUN, (int)Caps.COMBO_2_3B};
    
  private int[] _comboCRun = new int[] {(int)Caps.COMBO_3_1_RUN, (int)Caps.COMBO_3_2_RUN, (int)Caps.COMBO_3_3};
  private int[] _negComboCRun = new int[] {(int)Caps.COMBO_3_1B_RUN, (int)Caps.COMBO_3_2B_RUN, (int)Caps.COMBO_3_3B};
  
  private LightSaberRay[] _lightSaberRays;

	private int[] _caps, _negCaps;
  /// <summary>
  /// _currentCap is the index of the newest queued hit, _lastCap is the hit cap currently in
  /// matchCaps, and _finalCap is the chosen combo's third cap.
  /// </summary>
  private int _currentCap, _lastCap, _finalCap;
  private float[] _speed;
	/// <summary>
	/// Counts hits actually started, starting at 1. It trails _currentCap by one once a hit is
	/// queued, which limits queuing to one hit ahead.
	/// </summary>
	private int _currentAttack;
  private Queue _attackOrder;
  private float step;
  
  private bool _attacking;
  private float speedX, speedZ;

  private int[] _currentCaps;
  private List<int[]> _combos;
  private List<int[]> _negCombos;
  
  private int _currentCombo;
  private bool _moving;
  
  private float _easeSpeed;
  private float[] _damage;
  
  private UpgradeStats _upgradeStats;
  
  public override void Awake () {
    base.Awake();
  }
  
  public override void Start () {
    GetSabers();
    ActiveTrail(_attacking);
    _lcp = player.GetComponent(typeof(LegoCharacterProps)) as LegoCharacterProps;

    _name = (int)global::Name.COMBO;
  
    _attackOrder = new Queue();
    
    _combos = new List<int[]>();
    _combos.Add(_comboA);
    _combos.Add(_comboB);
    _combos.Add(_comboC);
    _combos.Add(_comboARun);
    _combos.Add(_comboBRun);
    _combos.Add(_comboCRun);
    
    _negCombos = new List<int[]>();
    _negCombos.Add(_negComboA);
    _negCombos.Add(_negComboB);
    _negCombos.Add(_negComboC);
    _negCombos.Add(_negComboARun);
    _negCombos.Add(_negComboBRun);
    _negCombos.Add(_negComboCRun);
    
    _cs = player.GetComponent(typeof(ComboStats)) as ComboStats;
    // Per-hit base speed, indexed like _currentCap. A zero entry leaves speed untouched in
    // FixedUpdate.
    _speed = new float[3];
    _speed[0] = _cs.comboSpeed1;
    _speed[1] = _cs.comboSpeed2;
    _speed[2] = _cs.comboSpeed3;
    
    _attacking = false;
    _easeSpeed = 0;
    
    Component[] rays = player.GetComponentsInChildren(typeof(LightSaberRay));
    if(rays != null) {
      _lightSaberRays = new LightSaberRay[rays.Length];
      for(int i = 0; i < rays.Length; i++) _lightSaberRays[i] = rays[i] as LightSaberRay;
    }
    
    _damage = new float[3];
    _upgradeStats = player.GetComponent(typeof(UpgradeStats)) as UpgradeStats;
  }

  public override void OnEnable() {
    ComboAnimHack animHack = player.GetComponent(typeof(ComboAnimHack)) as ComboAnimHack;

    _actionMatcher.avatarAnimation["combo01_1a"].speed = animHack.attackSpeedA_1;
    _actionMatcher.avatarAnimation["combo01_2a"].speed = animHack.attackSpeedA_2;
    _actionMatcher.avatarAnimation["combo01_3a"].speed = animHack.attackSpeedA_3;
    
    _actionMatcher.avatarAnimation["combo01_1b"].speed = animHack.backSpeedA_1;
    _actionMatcher.avatarAnimation["combo01_2b"].speed = animHack.backSpeedA_2;
    _actionMatcher.avatarAnimation["combo01_3b"].speed = animHack.backSpeedA_3;
    
    _actionMatcher.avatarAnimation["combo02_1a"].speed = animHack.attackSpeedB_1;
    _actionMatcher.avatarAnimation["combo02_2a"].speed = animHack.attackSpeedB_2;
    _actionMatcher.avatarAnimation["combo02_3a"].speed = animHack.attackSpeedB_3;
    
    _actionMatcher.avatarAnimation["combo02_1b"].speed = animHack.backSpeedB_1;
    _actionMatcher.avatarAnimation["combo02_2b"].speed = animHack.backSpeedB_2;
    _actionMatcher.avatarAnimation["combo02_3b"].speed = animHack.backSpeedB_3;
    
    _actionMatcher.avatarAnimation["combo03_1a"].speed = animHack.attackSpeedC_1;
    _actionMatcher.avatarAnimation["combo03_2a"].speed = animHack.attackSpeedC_2;
    _actionMatcher.avatarAnimation["combo03_3a"].speed = animHack.attackSpeedC_3;
    
    _actionMatcher.avatarAnimation["combo03_1b"].speed = animHack.backSpeedC_1;
    _actionMatcher.avatarAnimation["combo03_2b"].speed = animHack.backSpeedC_2;
    _actionMatcher.avatarAnimation["combo03_3b"].speed = animHack.backSpeedC_3;
    
    // Only the first two hits get run clip speeds, matching the run cap arrays, whose third entry
    // is the standing third cap.
    _actionMatcher.avatarAnimation["combo01_1aRun"].speed = animHack.attackSpeedA_1;
    _actionMatcher.avatarAnimation["combo01_2aRun"].speed = animHack.attackSpeedA_2;
    
    _actionMatcher.avatarAnimation["combo01_1bRun"].speed = animHack.backSpeedA_1;
    _actionMatcher.avatarAnimation["combo01_2bRun"].speed = animHack.backSpeedA_2;
    
    _actionMatcher.avatarAnimation["combo02_1aRun"].speed = animHack.attackSpeedB_1;
    _actionMatcher.avatarAnimation["combo02_2aRun"].speed = animHack.attackSpeedB_2;
    
    _actionMatcher.avatarAnimation["combo02_1bRun"].speed = animHack.backSpeedB_1;
    _actionMatcher.avatarAnimation["combo02_2bRun"].speed = animHack.backSpeedB_2;
    
    _actionMatcher.avatarAnimation["combo03_1aRun"].speed = animHack.attackSpeedC_1;
    _actionMatcher.avatarAnimation["combo03_2aRun"].speed = animHack.attackSpeedC_2;
    
    _actionMatcher.avatarAnimation["combo03_1bRun"].speed = animHack.backSpeedC_1;
    _actionMatcher.avatarAnimation["combo03_2bRun"].speed = animHack.backSpeedC_2;
  }
  
  public override void DashAttack() {
    SwapState((int)global::Name.DASH_ATTACK);
  }
	
  public override void Wake () {
    // Rolls only when the odds total at most 100; otherwise _caps keeps its previous value, and on
    // the first wake it is still null.
    if(_cs.firstComboOdds + _cs.secondComboOdds + _cs.thirdComboOdds <= 100) {
      // Example with odds 50, 30 and 20: a roll of 42 picks combo A, 65 picks B, and 90 picks C.
      // Each becomes index 3 to 5 when a movement axis is nonzero. If the odds total less than 100
      // and the roll lands above that total, _currentCombo keeps its earlier value.
      float val = UnityEngine.Random.Range(0f, 99.99f);
      if(val < _cs.firstComboOdds) {
        if(Input.GetAxisRaw("Horizontal") == 0.0f && Input.GetAxisRaw("Vertical") == 0.0f) {
          _currentCombo = 0;
        }
        else {
          _currentCombo = 3;
        }
      }
      else if(val < _cs.firstComboOdds + _cs.secondComboOdds) {
        if(Input.GetAxisRaw("Horizontal") == 0.0f && Input.GetAxisRaw("Vertical") == 0.0f) {
          _currentCombo = 1;
        }
        else {
          _currentCombo = 4;
        }
      }
      else if(val < _cs.firstComboOdds + _cs.secondComboOdds + _cs.thirdComboOdds) {
        if(Input.GetAxisRaw("Horizontal") == 0.0f && Input.GetAxisRaw("Vertical") == 0.0f) {
          _currentCombo = 2;
        }
        else {
          _currentCombo = 5;
        }
      }

      // Records whether the combo began running; Attack compares this with the current input to
      // decide whether to switch variants.
      _moving = !(_currentCombo < 3);

      _caps = _combos[_currentCombo];
      _negCaps = _negCombos[_currentCombo];
      _finalCap = _combos[_currentCombo][2];
      _lastCap = _combos[_currentCombo][0];
    }
    _currentCap = 0;
		_currentAttack = 1;
    _easeSpeed = 0;
    _attackOrder.Clear();
    
    _actionMatcher.matchCaps.Add(_caps[0]);
    _attacking = true;
    ActiveTrail(_attacking);
    step = _cs.lastAttackSpeed;
    // PLAY RANDOM SOUND
    int num = UnityEngine.Random.Range(0, 3);
    SoundManager.PlaySound(player.transform.position, _soundA[num]);
    
    if(_damage != null) {
      if(PlayerSession.IsLoaded()) {
        // Each hit's damage is read from the upgrade tables, indexed by the selected character's
        // damage upgrade count.
        _damage[0] = _upgradeStats.firstHitDamage[PlayerSession.characterPrg[PlayerSession.selectedCharacter].damageUpgrades];
        _damage[1] = _upgradeStats.secondHitDamage[PlayerSession.characterPrg[PlayerSession.selectedCharacter].damageUpgrades];
        _damage[2] = _upgradeStats.thirdHitDamage[PlayerSession.characterPrg[PlayerSession.selectedCharacter].damageUpgrades];
      }
      else {
        _damage[0] = 50;
        _damage[1] = 50;
        _damage[2] = 100;
      }
    }
  }
	
  public override void Sleep () {
    base.Sleep ();
    _actionMatcher.matchCaps.Clear();
    _attacking = false;
    ActiveTrail(_attacking);
    // _lastCap equals the third cap only after the third hit was dequeued, so only a finished
    // combo sets the cooldown. Because run variants share the third cap, a variant switch
    // mid-combo still matches.
    if(_lastCap == _finalCap) {
      cooldown = _cs.comboCooldown;
    }
  }
  
  public override void Move() {
    // Applies only during the third hit. speed is set before step shrinks, so with step 1.0
    // successive calls give 1.0, 0.9, 0.8 and so on. A negative leftover is reset to zero on the
    // next call.
    if(_currentCap == 2) {
      speed = step;
      //ESTO ES PARA RALENTIZAR EL ULTIMO ATTAKE, PA IR MAS FLUIDO
      if(step > 0) {
        step -= 0.1f;
      }
      else {
        step = 0;
      }
    }
  }
  
  public override void Attack () {
		// A press counts only inside the last attackCooldown seconds of the clip, before the
		// recovery cap is active, and before the third hit is queued. From _currentCap 0 and
		// _currentAttack 1, one press queues hit 1 and raises _currentCap to 1. Further presses
		// are ignored until LateUpdate starts that hit and raises _currentAttack to 2.
		float animLength = _actionMatcher.avatarAnimation[_actionMatcher.currentAnimName].length;
    float animTime = _actionMatcher.avatarAnimation[_actionMatcher.currentAnimName].time;
		// IF WE ARE NEAR THE END OF THE CURRENT ATTACK
		if(animTime > animLength - _cs.attackCooldown) {
		
			// IMPORTANT
			// IF IT IS A NEW COMBO ATTACK, IT MUST BE DIFFERENT
			if(!_actionMatcher.matchCaps.Contains(_negCaps[_currentCap])) {
				// IF WE ARE NOT IN THE LAST CAP
				if(_currentCap < _caps.Length - 1) {
					// IF WE ARE FAST PRESSING THE KEY, WE ONLY NEED A NEW COMBO
					if(_currentCap != _currentAttack) {
            // IF WE ARE NOT MOVING
            if(Input.GetAxisRaw("Horizontal") == 0 && Input.GetAxisRaw("Vertical") == 0) {
              // IF WE WERE MOVING (RUNNING) BEFORE COMBO
              if(_moving) {
                // _moving is true here, so _currentCombo is 3 to 5 and subtracting three stays in
                // range. _moving and _currentCombo are not updated.
                _caps = _combos[_currentCombo - 3];
                _negCaps = _negCombos[_currentCombo - 3];
                // The pre-increment moves _currentCap to the queued hit, so FixedUpdate's damage
                // and speed lookups use it from now on.
                _attackOrder.Enqueue(_caps[++_currentCap]);
              }
              else {
                _attackOrder.Enqueue(_caps[++_currentCap]);
              }
            }
            // IF WE ARE MOVING
            else {
              // IF WE WERE NOT MOVING BEFORE COMBO
              if(!_moving) {
                // _moving is false here, so _currentCombo is 0 to 2 and adding three stays in
                // range.
                _caps = _combos[_currentCombo + 3];
                _negCaps = _negCombos[_currentCombo + 3];
                _attackOrder.Enqueue(_caps[++_currentCap]);
              }
              else {
                _attackOrder.Enqueue(_caps[++_currentCap]);
              }
            }
					}
				}
			}
		}
	}

  public override void FixedUpdate () {
    // SET THE DAMMAGE OF EACH LIGHTSABER
    for(int i = 0; i < _lightSaberRays.Length; i++) {
      // Example: a hit damage of 50 with a multiplier of 2 gives each ray 100.
      _lightSaberRays[i].currentDamage = _damage[_currentCap]*PlayerStateMaster.damageMultiplier;
    }
    // IF THE ANIMATION HAVE SPEED VALUES, DECELERATE IN RUN
    if(_speed[_currentCap] != 0) {
      // _easeSpeed closes a fixed fraction of the gap to the hit's speed each tick, so speed
      // decays from full toward zero. With speed 6 and fraction 0.25, ease 1.5 gives speed 4.5,
      // then ease 2.625 gives 3.375.
      _easeSpeed += (_speed[_currentCap] - _easeSpeed)*_cs.runAttackEaseSpeed;
      speed = _speed[_currentCap] - _easeSpeed;
    }
    
    // SET THE COMBO DIRECTION
    float dirY = direction.y;
	  direction.y = 0;
    direction.x = Input.GetAxisRaw("Horizontal");
    direction.z = Input.GetAxisRaw("Vertical");
    // Zero input normalizes to the zero vector, so with no input held there is no horizontal
    // motion whatever the speed.
    direction.Normalize();
    direction *= speed ;
    direction.y = dirY;
  }
    
  public override void LateUpdate () {
    float animLength = _actionMatcher.avatarAnimation[_actionMatcher.currentAnimName].length;
    float animTime = _actionMatcher.avatarAnimation[_actionMatcher.currentAnimName].time;
    // IF ANIMATION END
    if(animTime > animLength) {
      // IF THERE ARE STEPS COMMING
      if(_attackOrder.Count > 0) {
        // SET CAP
        int tmp = (int)_attackOrder.Peek();
        _actionMatcher.matchCaps.Add((int)_attackOrder.Dequeue());
        
        _actionMatcher.matchCaps.Remove(_lastCap);
        _lastCap = tmp;
        _currentAttack++;
        // PLAY A SOUND
        if(_currentCap == 2) {
          // The third hit enables every ray and keeps _easeSpeed. Earlier hits reset easing so the
          // speed ramp restarts.
          thirdComboStrike();
          int num = UnityEngine.Random.Range(0, 3);
          SoundManager.PlaySound(player.transform.position, _soundC[num]);
        }
        else {
          _easeSpeed = 0;
          int num = UnityEngine.Random.Range(0, 3);
          SoundManager.PlaySound(player.transform.position, _soundB[num]);
        }
        _attacking = true;
      }
      // THERE IS NO ATTACK, NEXT STATE
      else {
        // Ending takes two stages. The first clip to finish with nothing queued switches to the
        // recovery cap. When the recovery clip also finishes, idle is requested if the controller
        // has no horizontal velocity, otherwise run.
        if(_actionMatcher.matchCaps.Contains(_negCaps[_currentCap])) {
          if(_controller.velocity.x == 0 && _controller.velocity.z == 0) SwapState((int)global::Name.IDLE);
          else SwapState((int)global::Name.RUN);
        }
        else {
          _attacking = false;
          _actionMatcher.matchCaps.Remove(_lastCap);
          _actionMatcher.matchCaps.Add(_negCaps[_currentCap]);
        }
      }
    }
    
    //
    // CONTROL DE LA DEVIACION DEL RAYCAST AL RECIBIR UN RAY
    // ACORDE AL TIEMPO DEL COMBO Y NO DEL ESTADO
    //
    ActiveTrail(_attacking);
    if(_attacking) {
      // Default chance when no player session is loaded. Otherwise the chance comes from the
      // selected character's reflection upgrade table.
      float prob = 0.99f;
      if(PlayerSession.IsLoaded()) {
        prob = _upgradeStats.laserHitReflection[PlayerSession.characterPrg[PlayerSession.selectedCharacter].laserRefHitUpgrades];
      }
      Transform enemy;
      
      // Deflection is tried only while a hit is active. On success, the player turns toward the
      // transform returned through enemy.
      if(BulletManager.HitBullets(_lcp.team, player.transform.position, player.transform.forward, _fs.shootReflectionAngle, 0.75f, prob, out enemy)) {
        player.transform.LookAt(enemy.position);
        // DELETE RARE ANGLE ROTATION
        player.transform.eulerAngles = new Vector3(0, player.transform.eulerAngles.y, 0);
        //PLAY SOUND
        if(UnityEngine.Random.value <= 0.5f) {
          SoundManager.PlaySound(player.transform.position, SndId.SND_LS_HIT_LASER_1);
        }
        else {
          SoundManager.PlaySound(player.transform.position, SndId.SND_LS_HIT_LASER_3);
        }
      }
    }
  }
  
	private void thirdComboStrike() {
    // Activate the lightsaber ray cast for every Lightsaber Ray
    for(int i = 0; i < _lightSaberRays.Length; i++) {
      _lightSaberRays[i].Enable(true);
    }
  }
}
