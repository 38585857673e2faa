/*
 * Runs the player character as a state machine and handles its input, health, lightsabers, music
 * and cheats. Awake builds one instance of each state, in the same order as the numeric constants,
 * and starts in Idle. Each FixedUpdate reads input unless inputLocked is set, lets the current
 * state act, then calls RefreshStates. RefreshStates counts down cooldowns and performs pending
 * swaps through SwapStates, which sleeps the old state, records it as LastState and wakes the new
 * one. The object publishes itself in the static instance. Level flow runs OnLevelStart, then the
 * tutorial or OnTutorialClose, then DoTaunt and ReadyToPlay, whose delayed invokes show the HUD
 * and unlock input.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

// Main Player script, handles input and most actions
public class PlayerStateMaster : MonoBehaviour, IDamageable
{
    /// <summary>
    /// State ids compared against BaseState.Name in SwapStates and HandleInput; Awake adds the
    /// state objects in this same numeric order.
    /// </summary>
    public const int IDLE 		= 0;
    public const int RUN 		= 1;
    public const int JUMP 	 	= 2;
    public const int COMBO 	  	= 3;
    public const int STUN 		= 4;
    /// <summary>
    /// Set when the player enters the "PitTrigger" collider and cleared in OnLevelStart; being
    /// static, it can be read without the instance.
    /// </summary>
    public static bool pitFall;
    public const int DEATH	   	= 5;
    public const int RESPAWN	= 6;
    public const int FALL 		= 7;
    public const int AIR_ATTACK = 8;
    public const int WINK 		= 9;
    public const int DASH 		= 10;
    public const int FORCE 		= 11;
    public const int HOVER 		= 12;

    /// <summary>
    /// Minimum real-time gap, in seconds, between two starts of the combat music in FixedUpdate.
    /// </summary>
    public const float ENGAGE_COMBAT_SOUND_MIN_INTERVAL = 30.0f; //sec

    /// <summary>
    /// Number of REHEAL cheats that take effect before UndoCheat("REHEAL") resets _reHealCounter.
    /// </summary>
    private const int MAX_REHEAL_NUM = 3;
    /// <summary>
    /// Seconds of Update time accumulated before Update tries to start exploration music.
    /// </summary>
    private const float BCK_MUSIC_INTERVAL = 60.0f;
    
    public BaseState currentState; 	// current state class
    List<BaseState> states; 		// all playable states (Idle, Run, Jump)
    CharacterController _controller;		//character controller

    //seconds ago since last input
    private float lastAttackInput; 
    /// <summary>
    /// Raw Jump and Attack axis values from the previous HandleInput call; a press counts only when
    /// the last value was 0 and the current one differs, so holding a button fires once.
    /// </summary>
    private float lastJumpInput;
    /// <summary>
    /// Real-time stamps of the latest new Jump and Attack presses; when both fall within 0.1 s of
    /// the current time, HandleInput starts Force.
    /// </summary>
    private float lastJumpTime;
    private float lastAttackTime;
    /// <summary>
    /// True from the start of Force until Jump or Attack is released; while it is set, HandleInput
    /// skips move, jump, attack and dash input.
    /// </summary>
    private bool _doingForce;
    
    [HideInInspector]
    public int lifeEnergy;
    /// <summary>
    /// Zero until ReadyToPlay sets it from the upgrade table or to 100; Hit clamps lifeEnergy to at
    /// most this value.
    /// </summary>
    private int _maxEnergy;
    public int lives;
    /// <summary>
    /// Inspector value of lives captured in Awake; ReadyToPlay restores lives to it.
    /// </summary>
    private int _maxLives;
    
    private SkinnedMeshRenderer _body;			//player's body mesh
    private MeshRenderer _wig;			//player's wig mesh
    
    [HideInInspector]
    public bool hitted;
    /// <summary>
    /// Seconds the hit flash lasts, counted down in Hitted and restored from _cooldownMax when the
    /// flash ends.
    /// </summary>
    public float hittedCooldown;
    /// <summary>
    /// Seconds between body and wig color toggles during the hit flash, restored from _switchMax
    /// after each toggle.
    /// </summary>
    public float hittedSwitch;
    /// <summary>
    /// Inspector start values for the two hit timers, captured in Start.
    /// </summary>
    private float _cooldownMax;
    private float _switchMax;
    
    /// <summary>
    /// Filled in Start; HandleInput indexes entries 0 and 1 directly.
    /// </summary>
    private List<Lightsaber> _saberFX;		//piece of code responsible of the lightsaber effect
        
    // Determines if the lightsaber is on or off
    private bool turnSabers;
    /// <summary>
    /// Each attack or dash resets turnTimer to this; once turnTimer drops below zero, HandleInput
    /// plays the off sound and turns the sabers off.
    /// </summary>
    public float maxSaberTimer;			//after this amount of time, the lightsaber is turned off
    private float turnTimer;			
    
    /// <summary>
    /// Set true by OnControllerColliderHit and cleared by HandleInput after two steps with no
    /// collision flags.
    /// </summary>
    bool _grounded;		// is player on the ground?
    /// <summary>
    /// Steps since the last controller contact; reset to 0 on every contact.
    /// </summary>
    private float _airCount;		//how many frames has been in the air
    
    // Used to toggle wig color on hit
    private Color _baseWigColor;
    /// <summary>
    /// Flips on each toggle in Hitted; true means the hit colors are showing.
    /// </summary>
    private bool _hittedOnce;
    
    // Team property
    public Team team;
    
    // Used to toggle body color on hit
    public Color hittedBodyColor;
    public Color hittedWigColor;

    // Starts at true, on first Idle true, reset to false when on main menu
    public bool inputLocked;
    
    // Fun
    public GameObject starsFun;
    
    //The direction that make the character dash
    public static Vector3 dashDirection;
	
	// Singleton: play state class accessed everywhere globally
	public static PlayerStateMaster instance;

	//engage combat checker, if theere are activeEnemies, engageCombat is true
	private	bool engageCombat = false;

    /// <summary>
    /// Set by Hit when the source is named "Laser_column_small2"; HandleInput consumes it once and
    /// calls Stunned.
    /// </summary>
    private bool _stunned;

	// Lightsaber rays to pass states to muzzle
	private LightSaberRay[] _lightSaberRays;

	//lightsaber material
	private SaberMaterials currentMaterial;
	
	
	// *************** CHEATS ****************
	public int sableCount = 1;
	/// <summary>
	/// Set to 2 by the DARKFORCE cheat and back to 1 by UndoCheat or OnLevelStart.
	/// </summary>
	public static int damageMultiplier = 1;
	
	// Last time played engage combat sound 
	public float _lastEngageCombatSoundPlayed;
	
	// Level up points
	private UpgradeStats _upgradeStats;
	
	// Key combo to atack
	private KeyComboMaster _keyComboMaster;
	
	// Cheat reheal
	private int _reHealCounter;
	
	// Music timer
	private float _triggerMusicAccumTime;
	/// <summary>
	/// Normally BCK_MUSIC_INTERVAL; Update lowers it to 5 s when music is already playing, so a
	/// later reset of the accumulator in ReadyToPlay leads to a sooner retry.
	/// </summary>
	private float _nextMusicInterval;
	
	/// <summary>
	/// Works only after Awake or OnEnable has set instance.
	/// </summary>
	public static void SetInputLock(bool val)
	{
		instance.inputLocked = val;
	}
	
	// Setup initial states, references
	public void Awake()
	{
		// Idle is added first because currentState below takes element 0.
		states = new List<BaseState>();
		
		// First make sure all of our playable states are in the list
		states.Add(new Idle());
		states.Add(new Run());
		states.Add(new Jump());
		states.Add(new Combo());
		states.Add(new Stun());
		states.Add(new Death());
		states.Add(new Respawn());
		states.Add(new Fall());
		states.Add(new AirAttack());
		states.Add(new Wink());
		states.Add(new Dash());
		states.Add(new Force());
		states.Add(new Hover());
		
		currentState = states[0];	// start from idle
		
		// Now initialize them and get needed components
		foreach (BaseState s in states)
		{
			// Each state gets the owning GameObject before its own Awake runs, so it can look up
			// components there.
			s.player = gameObject;
			s.Awake();
			
			_controller = gameObject.GetComponent(typeof(CharacterController)) as CharacterController;
		}
		
		// Team comes from the character props component when present, otherwise it keeps the
		// inspector value; it selects which exploration music plays.
		LegoCharacterProps script = gameObject.GetComponent(typeof(LegoCharacterProps)) as LegoCharacterProps;
        if (script != null)
        {
            team = script.team;
        }

        // HandleInput later enables only the rays whose GameObject is active when Attack is
        // pressed.
        Component[] ar = gameObject.GetComponentsInChildren(typeof(LightSaberRay));
        if (ar != null)
        {
            _lightSaberRays = new LightSaberRay[ar.Length];
            for (int x = 0; x < ar.Length; x++)
            {
                _lightSaberRays[x] = ar[x] as LightSaberRay;
            }
        }
        
        // Keep reference for quick read, most triggers call for state re-assignation
        instance = this;
        _maxLives = lives;
        _upgradeStats = GetComponent(typeof(UpgradeStats)) as UpgradeStats;
        _keyComboMaster = GetComponentInChildren(typeof(KeyComboMaster)) as KeyComboMaster;
        
        // Input stays locked until ShowTime or OnRoomStart clears it.
        inputLocked = true;
        
        _lastEngageCombatSoundPlayed = 0f;
        
        _doingForce = false;
        
        if (starsFun != null)
        	starsFun.SetActiveRecursively(false);
        
        _nextMusicInterval = BCK_MUSIC_INTERVAL;
	}
	
	// Extra states setup
	public void Start()
	{
		// Start runs after every Awake, so each state's Start can use what the Awake passes set
		// up.
		foreach (BaseState s in states)
			s.Start();
		
		// Setup hitted variables
		_cooldownMax = hittedCooldown;
		_switchMax = hittedSwitch;

        // Find body mesh for hitted property
        Component[] ar = gameObject.GetComponentsInChildren(typeof(Renderer));
        // Renderers are matched by name: "root" gives the body and either of the two wig names
        // gives the wig; `as` leaves a field null when the renderer type differs, and Hitted
        // checks the wig for null.
        foreach (Renderer rend in ar)
        {
            if (rend.name == "root")
                _body = rend as SkinnedMeshRenderer;

            if (rend.name == "anakinWig" || rend.name == "obiwanWig")
            {
                _wig = rend as MeshRenderer;

                // The original wig color is saved so Hitted can restore it after the flash.
                if (_wig != null && _wig.material.HasProperty("_Color"))
                    _baseWigColor = _wig.material.color;
            }
        }

        _saberFX = new List<Lightsaber>();
        // Every saber is collected, and currentMaterial ends as the default of the last one found.
        // With sableCount 1, a saber whose third ancestor is "leftHandNull" has its grandparent
        // deactivated, leaving one visible blade.
        foreach (Lightsaber saber in gameObject.GetComponentsInChildren(typeof(Lightsaber)) )
        {
        	currentMaterial = saber.defaultMaterial;
            _saberFX.Add(saber);
            if( sableCount == 1 && saber.gameObject.transform.parent.parent.parent.gameObject.name == "leftHandNull" ) {
            	saber.gameObject.transform.parent.parent.gameObject.SetActiveRecursively(false);
            }
        }
        
        // Sabers start on with a full timer.
        turnSabers = true;
        turnTimer = maxSaberTimer;

        _airCount = 0;
	}
	
	// Items, input, and overall body handling
	public void FixedUpdate()
    {
    	// Handle input
    	if (!inputLocked)
        	HandleInput();	
        
        // Current state may be doing stuff
        currentState.FixedUpdate();
        
        // Lower state cooldown time and change states when needed
        RefreshStates();
        
        // Combat music starts once per engagement. engageCombat stays true until no enemies
        // remain, and a new start also needs 30 real seconds since the last one. Example: enemies
        // appear at t=10 and music plays; they are gone at 20, clearing the flag; enemies at 35
        // start nothing until t reaches 40, provided enemies are still active then.
        float count = CombatHandler.instance.activeEnemies.Count;
        if (count > 0)
        {
        	// Check last time we played engage combat.
        	if (!engageCombat && (Time.realtimeSinceStartup - _lastEngageCombatSoundPlayed) >= ENGAGE_COMBAT_SOUND_MIN_INTERVAL)
        	{
        		if (!SoundManager.IsPlayingMusic())
        			SoundManager.PlayMusic(SndId.SND_MUSIC_COMBAT_V3LM, true);
				else
				{
					// When other music is playing, it fades out over 1 s and the startMusicCombat
					// callback starts the combat loop.
					SoundManager.FadeOutMusic(1.0f, startMusicCombat);
				}
				
				_lastEngageCombatSoundPlayed = Time.realtimeSinceStartup;
				engageCombat = true;
        	}
        }
        else if (engageCombat)
        {
        	engageCombat = false;
        }
    }
    
    private void startMusicCombat()
    {
    	SoundManager.PlayMusic(SndId.SND_MUSIC_COMBAT_V3LM, true);
    }
    
    
	/// <summary>
	/// Only states with lookForward set turn the body toward its horizontal velocity.
	/// </summary>
	public void Update ()
	{
		//Make the character look his direction
		if (currentState.lookForward)
            LookForward();
		
		// Current state may be doing stuff
		currentState.Update();
		ScoreManager.UpdateTimer();
		
		// The accumulator is not reset while music keeps playing, so once past the interval the
		// check repeats every frame. When silence is found, team music starts and a fresh 60 s
		// count begins.
		_triggerMusicAccumTime += Time.deltaTime;
		
		if (_triggerMusicAccumTime > _nextMusicInterval)
		{			
			if (!SoundManager.IsPlayingMusic())
			{
				if (team == Team.REPUBLIC)
					SoundManager.PlayMusic(SndId.SND_MUSIC_EXPLORATION_BRIGHT_SIDE_V2);
				else
					SoundManager.PlayMusic(SndId.SND_MUSIC_EXPLORATION_DARK_SIDE);

				_triggerMusicAccumTime = 0.0f;
				_nextMusicInterval = BCK_MUSIC_INTERVAL;
			}	
			else
			{
				_nextMusicInterval = 5.0f;
			}
		}
	}
	
	public void LateUpdate()
	{
		// Current state may be doing stuff
		currentState.LateUpdate();
	}
	
	// If on is disabled, we go back to Idle
	public void OnEnable()
	{
		// The current state is sent to Idle before every state's own OnEnable.
		currentState.Idle();
		
		foreach (BaseState s in states)
			s.OnEnable();

		// The first OnEnable runs before Start has filled _saberFX, so this saber pass happens
		// only on later enables; it reapplies the one-saber hiding rule.
		if (_saberFX != null)
		{	
	        foreach (Lightsaber saber in gameObject.GetComponentsInChildren(typeof(Lightsaber)) )
	        {
	        	if(SceneMasterFG.IsFirstRoom()) {
		            currentMaterial = saber.defaultMaterial;
		        }
	            
	            if(sableCount == 1 && saber.gameObject.transform.parent.parent.parent.gameObject.name == "leftHandNull") {
	            		saber.gameObject.transform.parent.parent.gameObject.SetActiveRecursively(false);
	            }
	        }
        }
        
        // Recover materials
		Component[] ar = gameObject.GetComponentsInChildren(typeof (RecoverMaterial));
		// Each RecoverMaterial under the player restores its material now.
		if(ar != null){
			for (int x = 0; x < ar.Length; x++) {
                RecoverMaterial rm = ar[x] as RecoverMaterial;
				rm.RecoverNow ();
            }
		}
		
		EnableStarsFun(false);

		// Reassigned so the object being enabled is the one reached through instance.
		instance = this;
	}
	
	/// <summary>
	/// Locks input and then resets the player; ShowTime, invoked 2 s later by ReadyToPlay, unlocks
	/// it again.
	/// </summary>
	public void DoTaunt()
	{
		inputLocked = true;
		
		ReadyToPlay();
	}
	
	/// <summary>
	/// Cheats are keyed by string, and unknown strings do nothing. Color cheats affect only sabers
	/// whose GameObject is active and store the color in currentMaterial, so a later DUALSABER
	/// paints the revealed saber the same way.
	/// </summary>
	public void UnlockCheat(string type){
		if(type == "REDSABER"){
			foreach(Lightsaber saber in _saberFX){
				if(saber.gameObject.active){
					currentMaterial = SaberMaterials.RED;
					saber.SetSaberMaterial(currentMaterial);
				} 
			}
		}else if (type == "DUALSABER"){
			// Reactivates every saber holder, including the hidden left one, and applies the
			// current material.
			sableCount = 2;
			
			foreach(Lightsaber saber in _saberFX){
				saber.gameObject.transform.parent.parent.gameObject.SetActiveRecursively(true);
				saber.SetSaberMaterial(currentMaterial);
            }
		}else if(type == "GREENSABER"){
			foreach(Lightsaber saber in _saberFX){
				if(saber.gameObject.active){
					currentMaterial = SaberMaterials.GREEN;
					saber.SetSaberMaterial(currentMaterial);
				} 
			}
		}else if(type == "DARKFORCE"){
			damageMultiplier = 2;
		}else if(type == "BIGHEADS")
		{
			
			// Each call toggles the flag on every "Character" object, so a second unlock turns big
			// heads off; UndoCheat has no branch for this cheat.
			GameObject[] players = GameObject.FindGameObjectsWithTag("Character");
			
			foreach(GameObject player in players){
				BigHeadCheat bigHead = player.GetComponentInChildren(typeof(BigHeadCheat)) as BigHeadCheat;
				
				if(bigHead != null)
				{
					bigHead.isCheatEnabled = !bigHead.isCheatEnabled;
				}
			}
		}else if (type == "REHEAL"){
			// At most MAX_REHEAL_NUM refills, each to the full maximum and pushed to the HUD.
			if( _reHealCounter < MAX_REHEAL_NUM ) {
				lifeEnergy = _maxEnergy;
				GuiMaster.instance.TopHud.energyTo(lifeEnergy);
				_reHealCounter++;
			}
		}else if ( type == "CLONEHELMET" || type == "REDCLONEHELMET" ) {
			HelmetCheat helmetCh = gameObject.GetComponent(typeof(HelmetCheat)) as HelmetCheat;
			if(helmetCh != null) {
				if( type == "CLONEHELMET" )
					helmetCh.EnableHelmet1();
				else
					helmetCh.EnableHelmet2();				
			}
		}
	}
	
	/// <summary>
	/// The color branches set currentMaterial to a fixed material on active sabers. DUALSABER only
	/// resets the count, so the second saber stays visible until the next OnEnable hides it.
	/// </summary>
	public void UndoCheat(string type){
		if(type == "REDSABER"){	
			foreach(Lightsaber saber in _saberFX){
				if(saber.gameObject.active){
					currentMaterial = SaberMaterials.BLUE;
					saber.SetSaberMaterial(currentMaterial);
				} 
			}
		}else if (type == "DUALSABER"){
			sableCount = 1;
		}else if(type == "GREENSABER"){
			foreach(Lightsaber saber in _saberFX){
				if(saber.gameObject.active){
					currentMaterial = SaberMaterials.RED;
					saber.SetSaberMaterial(currentMaterial);
				} 
			}
		}else if(type == "DARKFORCE"){
			damageMultiplier = 1;
		}else if (type == "REHEAL"){
			_reHealCounter = 0;
		}
	}
	
	// Handles sabers particle systems and turning off
	// Handle keyboard/joystick buttons for combat and jumping
	void HandleInput()
	{
		// One fixed step of input, in this order: combo keys, saber visuals, grounding and
		// gravity, force, move, jump, attack and dash, stun, death or hit flash, directional move,
		// mission end, input bookkeeping, force reset, saber timer.
		bool left = false;
		bool right = false;
		bool backward = false;
		bool forward = false;

		// Combo slots 0 to 3 are read as left, right, backward and forward dash keys.
		left = _keyComboMaster.GetCombo(0);
		right = _keyComboMaster.GetCombo(1);
		backward = _keyComboMaster.GetCombo(2);
		forward = _keyComboMaster.GetCombo(3);
		
		//if turnOn is true, then make particle emit
		if(turnSabers)
		{			
			if (_saberFX[0] != null)
			{
				_saberFX[0].turnSaber = true;
				if (_saberFX[0].saberLight != null)
				{
					_saberFX[0].saberLight.enabled = true;
				}
			}
			if ((_saberFX.Count > 1) && (_saberFX[1] != null))
			{
				_saberFX[1].turnSaber = true;
				if (_saberFX[1].saberLight != null)
				{
					_saberFX[1].saberLight.enabled = true;
				}
			}
		}
		else
		{
			if (_saberFX[0] != null)
			{
				_saberFX[0].turnSaber = false;
				if (_saberFX[0].saberLight != null)
				{
					_saberFX[0].saberLight.enabled = false;
				}
			}
			if ((_saberFX.Count > 1) && (_saberFX[1] != null))
			{
				_saberFX[1].turnSaber = false;
				if(_saberFX[1].saberLight != null)
				{
					_saberFX[1].saberLight.enabled = false;
				}
			}
		}

		//airCount
        if (_controller.collisionFlags == CollisionFlags.None)
        {
            // Two steps without contact are needed before leaving the ground, so a single frame of
            // lost contact does not trigger Falling.
            _airCount++;
            if (_airCount >= 2)
                _grounded = false;
        }
        
        //turn on buttons only if player is not in the air
        if (currentState.GravityDriven)
            currentState.ApplyGravity();
		
        if (!_grounded)
			currentState.Falling();
        else
        	currentState.OnGround();
        
        // The press times are written at the end of this method, so Force fires on the step after
        // both presses. It is blocked in Fall, Jump, Death, Respawn and Hover, and while a Force
        // is already active.
        if( (Time.realtimeSinceStartup - lastAttackTime < 0.1f) && (Time.realtimeSinceStartup - lastJumpTime < 0.1f) && !_doingForce &&
        	currentState.Name != FALL && currentState.Name != JUMP && currentState.Name != DEATH && currentState.Name != RESPAWN && currentState.Name != HOVER ) {
        	currentState.Force();
        	_doingForce = true;
        }
        
        //If isn't trying to jump or attack, then the player's move
        if (!_doingForce)
        {
        	//move if want to
            if (Input.GetAxisRaw("Horizontal") != 0 || Input.GetAxisRaw("Vertical") != 0)
                currentState.Move();

            //jump if pressed only right now and not pressed attack button
            if ((lastJumpInput == 0f) && (lastJumpInput != Input.GetAxisRaw("Jump")) && (Input.GetAxis("Attack") == 0))
                currentState.DoJump();

            // attack if pressed beam
            if ((lastAttackInput == 0f) && (lastAttackInput != Input.GetAxisRaw("Attack")) && (Input.GetAxis("Jump") == 0))
            {   
                // On a new Attack press without Jump held, the active rays are enabled, the saber
                // timer is refilled and the on sound plays only if the sabers were off.
                for(int i = 0; i < _lightSaberRays.Length; ++i) {
                	if( _lightSaberRays[i].gameObject.active ) {
                	 	_lightSaberRays[i].Enable();
                	}
                }
                turnTimer = maxSaberTimer;
                
                if (!turnSabers)
                	SoundManager.PlaySound(Vector3.zero, SndId.SND_SABER_ON);
                	
                turnSabers = true;
                currentState.Attack();
            }
            
            //Has granted skill dash?
           	if( PlayerSession.IsLoaded() )
           	{
	            //If dash attack
	            if (left || right || forward || backward)
	            {
		            // Left and right set x to -1 and 1, forward and backward set z to -1 and 1;
		            // left wins over right and forward over backward. Example: left+forward gives
		            // (-1, 0, -1).
		            dashDirection = Vector3.zero;
		            
		            if(left)
	            	{
	            		dashDirection.x = -1;
	            	}
	            	else if(right)
	            	{
	            		dashDirection.x = 1;
	            	}
	            	
		            if(forward)
	            	{
	            		dashDirection.z = -1;
	            	}
	            	else if(backward)
	            	{
	            		dashDirection.z = 1;
	            	}
	            	
	            	turnTimer = maxSaberTimer;
	                
	                if (!turnSabers)
	                	SoundManager.PlaySound(Vector3.zero, SndId.SND_SABER_ON);
	                	
	                turnSabers = true;
			    	
		            currentState.DashAttack();
	            }
           	}else 
           	{
           		if (left || right || forward || backward)
	            {
		            // Same dash handling as the loaded-session branch.
		            dashDirection = Vector3.zero;
		            
		            if(left)
	            	{
	            		dashDirection.x = -1;
	            	}
	            	else if(right)
	            	{
	            		dashDirection.x = 1;
	            	}
	            	
		            if(forward)
	            	{
	            		dashDirection.z = -1;
	            	}
	            	else if(backward)
	            	{
	            		dashDirection.z = 1;
	            	}
	            	
	            	turnTimer = maxSaberTimer;
	                
	                if (!turnSabers)
	                	SoundManager.PlaySound(Vector3.zero, SndId.SND_SABER_ON);
	                	
	                turnSabers = true;
			    	
		            currentState.DashAttack();
	            } 
           	}
        }
        
        //If stunt
        if (_stunned)
        {
        	// The stun is cleared before Stunned is called, so one hit stuns once.
        	_stunned = false;
        	currentState.Stunned();
        }
                    
        //dead status
        if (currentState.Name == RESPAWN && lives >= 0)
        	Refill();
        
        // Zero energy triggers Death once; otherwise an active hit flash advances one step.
        if (currentState.Name != DEATH && lifeEnergy == 0)
            currentState.Death();
        else
        {
            if (hitted)
                Hitted();
        }
        
        // The state receives the shared BaseState.direction on every step, after all input
        // handling.
        currentState.Move(BaseState.direction);
        
        if(LevelData.missionComplete)
        {
            // The flag is cleared before the mission complete scene loads, so the load is
            // requested only once.
            LevelData.missionComplete = false;
            Options.optionsEnabled = false;
            GuiMaster.instance.SetActiveTopHud(false);
            SceneMasterFG.LoadMissionComplete();
        }
        
        // A press is new when the axis is nonzero and differs from the previous step's value.
        if(Input.GetAxisRaw("Jump") != 0 && Input.GetAxisRaw("Jump") != lastJumpInput)
        	lastJumpTime = Time.realtimeSinceStartup;
        
        if(Input.GetAxisRaw("Attack") != 0 && Input.GetAxisRaw("Attack") != lastAttackInput)
        	lastAttackTime = Time.realtimeSinceStartup;
        
        //keep last input for buttons, to know if it was released
        lastAttackInput = Input.GetAxisRaw("Attack");
        lastJumpInput = Input.GetAxisRaw("Jump");
        
        //Reset force
        if((Input.GetAxis("Jump") == 0 || Input.GetAxis("Attack") == 0) && _doingForce) {
        	// Releasing either button ends Force; the player returns to IDLE unless dead or
        	// respawning.
        	if(currentState.Name != DEATH && currentState.Name != RESPAWN)
        		SwapStates(IDLE);
        	_doingForce = false;
        }
        
        //lightsaber turn
        turnTimer -= Time.deltaTime;
        // The timer is clamped at 0, and the off sound plays only on the transition from on to
        // off.
        if (turnTimer < 0)
        {
            turnTimer = 0;
            
            if (turnSabers)
            	SoundManager.PlaySound(Vector3.zero, SndId.SND_SABER_OFF);
            	
            turnSabers = false;
        }	
	}
	
	public float GetMaxEnergy(){
		// Returns the integer maximum as a float.
		return _maxEnergy;
	}
	
	public void HudHack()
	{
		// Invoked 0.5 s after ReadyToPlay to fill the HUD with lives, energy and item score.
		if (GuiMaster.instance != null && GuiMaster.instance.TopHud != null)
		{
			GuiMaster.instance.TopHud.hudInit(lives, lifeEnergy, ScoreManager.GetTotalItemsHudScore());
	        GuiMaster.instance.TopHud.showHud();
		}
	}
	
    public void ShowTime()
    {
        // Invoked 2 s after ReadyToPlay; besides showing the timer, it ends the input lock.
        if (GuiMaster.instance != null)
        {
            GuiMaster.instance.TopHud.showTime();
        }
        
        inputLocked = false;
    }

	public void OnLevelStart()
	{
		// Resets mission flags, HUD and cheat damage, then forces IDLE both through the state and
		// through SwapStates. SwapStates leaves the state unchanged if Idle still has cooldown.
		Debug.Log("OnLevelStart");
        LevelData.missionComplete = false;
        LevelData.objectiveComplete = false;
		
		if (GuiMaster.instance != null)
		{
			GuiMaster.instance.TopHud.hideTime();
			GuiMaster.instance.TopHud.hideHud();
		}
		pitFall = false;
		damageMultiplier = 1;

		//Setup position
		currentState.SwapState(IDLE);
        SwapStates(IDLE);
        _controller.Move(Vector3.zero);
        
        //Tutorial only when there is no score yet in the first levels
        if(PlayerSession.characterPrg != null && PlayerSession.characterPrg[1] != null)
        {
        	// The tutorial shows only when character entries 1 and 2 both have zero score on
        	// levels 0 and 1; either path reaches OnTutorialClose and so DoTaunt.
        	if(PlayerSession.characterPrg[1].levelProgress[0].levelScore == 0 && PlayerSession.characterPrg[1].levelProgress[1].levelScore == 0 &&
        	   PlayerSession.characterPrg[2].levelProgress[0].levelScore == 0 && PlayerSession.characterPrg[2].levelProgress[1].levelScore == 0 )
        	{
        		GuiTutorial.instance.showTutorial(OnTutorialClose);
        	} else {
        		OnTutorialClose();
        	}        	
        	
        	hidePlatinumBrick();
	        
        }
        
        playBackgroundMusic();
        
	}

    // We only want to play taunt
    public void PreventStillDying()
    {
        // Refills energy and locks input so the player cannot act during the taunt.
        lifeEnergy = _maxEnergy;
        inputLocked = true;
    }
    
    // *************** PRIVATE METHODS ****************

    private void playBackgroundMusic()
    {
        // Levels whose name contains "_sp" get the ship loop; all others get the planet loop.
        if (Application.loadedLevelName.Contains("_sp"))
            SoundManager.PlayBackground(SndId.SND_SHIP_INTERIOR_LOOP);
        else
            SoundManager.PlayBackground(SndId.SND_PLANET_INTERIOR_LOOP);
    }
    
    // After short (or not) Tutorial page, make play ready to play
    public void OnTutorialClose()
    {
    	// Used as the tutorial close callback as well as being called directly.
    	DoTaunt();
    	ScoreManager.PauseTimer(false);
    }
	
	public void OnRoomStart()
	{
		Debug.Log("OnRoomStart");
		// Room entry unlocks input at once, with no taunt or reset.
		inputLocked = false;
		hidePlatinumBrick();
		playBackgroundMusic();
	}
	
	private void hidePlatinumBrick()
	{
		// Hides the scene's "platinum_brick" when the selected character already took it on the
		// current level.
		if( PlayerSession.characterPrg[PlayerSession.selectedCharacter].levelProgress[PlayerSession.currentPlayingLevel].brickTaken )
		{
			GameObject p = GameObject.Find("platinum_brick");
			if( p != null )
				p.SetActiveRecursively( false );
		}
	}
	
	// Resurrect and reload values for GUI
	private void ReadyToPlay()
	{	
		// lifeEnergy is set here and again after _maxEnergy is recomputed below, so it ends at the
		// new maximum.
		lives = _maxLives;
        lifeEnergy = _maxEnergy;

        if (currentState != null)
            currentState.Taunt();

        //Start proper music
        if (team == Team.REPUBLIC)
            SoundManager.PlayMusic(SndId.SND_MUSIC_EXPLORATION_BRIGHT_SIDE_V2);
        else
			SoundManager.PlayMusic(SndId.SND_MUSIC_EXPLORATION_DARK_SIDE);
		
		_triggerMusicAccumTime = 0.0f;
		
        Options.optionsEnabled = true;

        // The maximum comes from the upgrade table, indexed by the character's count of life
        // upgrades, or is 100 without a session.
        if (PlayerSession.IsLoaded())
        	_maxEnergy = _upgradeStats.lifeEnergy[PlayerSession.characterPrg[PlayerSession.selectedCharacter].lifeEnergyUpgrades];
        else
        	_maxEnergy = 100;
        
        lifeEnergy = _maxEnergy;
        // HUD fill at 0.5 s, then timer display and input unlock at 2 s.
        Invoke("HudHack", 0.5f);
        Invoke("ShowTime", 2);
	}
	
	// Update state needed attributes based on DeltaTime
	public void RefreshStates()
	{
		// Every state with positive cooldown is counted down; a state whose cooldown has run out
		// and has MustSwap set requests its SwapTo. Several requests in one pass each replace
		// currentState, so the last accepted one remains.
		foreach (BaseState s in states)
		{	
			if (s.cooldown > 0f)
				s.cooldown -= Time.deltaTime;
			
			else if (s.MustSwap)
				SwapStates(s.SwapTo);
		}
	}
	
	// Swap current state and everything needed
	private void SwapStates(int nextState)
	{
		// The target is found by Name. If it still has cooldown, the swap is refused and the
		// current state keeps running. Swapping to the current state sleeps and wakes it, with
		// itself as LastState.
		BaseState hit = null;
		
		foreach (BaseState s in states)
		{
			if (s.Name == nextState)
			{
				// Let current state finish first
				if (s.cooldown > 0f)
					return;
				
				// Start a new lap in the state
				hit = s;
				break;
			}
		}
		
		// Make current state sleep
		currentState.Sleep();
		
		//Save as last state
		BaseState aux = currentState;

		currentState = hit;	// save new state
		currentState.LastState = aux;
		currentState.Wake();	// wake sleeping state
	}
	
	void LookForward()
	{
		try
		{
            Vector3 rotation;
            // Rotation happens only with horizontal velocity, which keeps LookRotation away from a
            // zero vector; lerping 0.2 of the way each frame smooths the turn.
            if (_controller.velocity.x != 0 || _controller.velocity.z != 0)
            {
                rotation = _controller.velocity;
                rotation.y = 0;
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(rotation), 0.2f);
            }
		}
		catch
		{
		}
	}
	
	// Toggles wig and body colors, decrements cooldown
	public void Hitted ()
	{
		// Example: switch 0.1 and cooldown 1 make the colors alternate about every 0.1 s for one
		// second; when the flash ends, the body is set to white and the wig to its saved color.
		hittedCooldown -= Time.deltaTime;
		hittedSwitch -= Time.deltaTime;
		
		if (hittedSwitch <= 0)
		{
			_hittedOnce = !_hittedOnce;
			
			if (_body.material.HasProperty("_Color"))
				_body.material.color = !_hittedOnce ? Color.white : hittedBodyColor;
			
			if ((_wig != null) && _wig.material.HasProperty("_Color"))
                _wig.material.color = !_hittedOnce ? _baseWigColor : hittedWigColor;

			hittedSwitch = _switchMax;
		}
		
		if (hittedCooldown <= 0)
		{
			hitted = false;
			hittedCooldown = _cooldownMax;
			
			if (_body.material.HasProperty("_Color"))
				_body.material.color = Color.white;
			
			if ((_wig != null) && _wig.material.HasProperty("_Color"))
				_wig.material.color = _baseWigColor;
		}
	}
	
	public void Refill ()
	{
		// Called by HandleInput while in RESPAWN with lives at 0 or more.
		lifeEnergy = _maxEnergy;
        if (GuiMaster.instance != null && GuiMaster.instance.TopHud != null)
        {
            GuiMaster.instance.TopHud.energyTo(lifeEnergy);
        }
	}
	
	// Be hit, dude
	public void Hit (GameObject goFrom, float damage)
	{	
		// Hits are ignored while the flash runs, which gives hittedCooldown seconds of immunity.
		// Damage is converted with Convert.ToInt32, which rounds halves to even. Example: energy
		// 30 and damage 45.6 give 30-46 clamped to 0, so no flash starts and HandleInput calls
		// Death on its next step.
		if (!hitted)
		{
			if (!ConfigParams.godMode)
			{
				//send the player hit
                lifeEnergy = Mathf.Clamp(lifeEnergy - Convert.ToInt32(damage), 0, _maxEnergy);
                if (GuiMaster.instance != null && GuiMaster.instance.TopHud != null)
                {
                    GuiMaster.instance.TopHud.energyTo(lifeEnergy);
                    GuiMaster.instance.TopHud.shakeAvatar();
                }
			}
					
			// still alive
			if (lifeEnergy > 0)
			{
				hitted = true;
				
				if (goFrom.name == "Laser_column_small2")
					_stunned = true;
				
				SoundManager.PlaySound(gameObject.transform.position, SndId.SND_LASER_HIT_HUMAN);
			}
		}
	}	
	
	// get total energy
	public int GetEnergy(){
		return lifeEnergy;
	}
	
	//Hit on melee/force to the enemy
	public void HitToEnemy(GameObject go)
	{
		// Faces the target while keeping only the yaw, so the body never tilts.
		gameObject.transform.LookAt(go.transform.position);
		gameObject.transform.eulerAngles = new Vector3(0, gameObject.transform.eulerAngles.y, 0);
	}
	
	public void OnControllerColliderHit(ControllerColliderHit hit)
	{
		// Pushes any rigidbody along the move direction with force 10; any contact grounds the
		// player.
		if (hit.rigidbody != null)
			hit.rigidbody.AddForce(hit.moveDirection * 10f);
		
		_airCount = 0;
		_grounded = true;
	}
	
	// Fell into a pit
    public void OnTriggerEnter(Collider trigger)
    {
        if (trigger.gameObject.name == "PitTrigger")
        {
            SoundManager.PlaySound(gameObject.transform.position, SndId.SND_AVATAR_FALLS);
            // Death is entered immediately, and RefreshStates processes pending swaps without
            // waiting for the next FixedUpdate.
            pitFall = true;
            currentState.Death();
            RefreshStates();
        }
    }
    
    public void OnTriggerExit(Collider trigger)
    {
    	// Leaving an elevator hole trigger notifies Hover, only while hovering.
    	if (trigger.gameObject.GetComponent(typeof(SuperGravitationalFloorHoleElevator)) != null)
    		if(currentState.Name == HOVER)
    			((Hover)currentState).TriggerExit();
    }
	
	public bool IsDead()
	{
		// True only at exactly zero energy, which Hit's clamp guarantees for lethal damage.
		return lifeEnergy == 0;
	}
	
	// Light sabers, star wars fun
	public void EnableStarsFun(bool val)
	{
		if (starsFun != null)
		{
			// Enabling also forces the first child MeshRenderer back on.
			starsFun.SetActiveRecursively(val);
			
			if (val)
			{
				MeshRenderer ms = starsFun.GetComponentInChildren(typeof(MeshRenderer)) as MeshRenderer;
				if (ms != null)
					ms.enabled = true;
			}
		}
	}
	
	public List<BaseState> States
	{
		// Exposes the live state list itself, not a copy.
		get { return states; }
	}
	
	//Level start handler
	public static event LevelStartHandler OnLevelStarted;
}
