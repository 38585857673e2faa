/*
 * Sets up a battle droid. On Start it hangs weapon models on the hand bones of its animated rig,
 * records fire, hand and hit points, finds the DroidStateMaster among its children and builds the
 * animation actions it exposes through IAvatar. Damage comes in through Hit, either directly or
 * from a DashSphere trigger. Hit lowers the life energy and passes death or hit reactions to the
 * state master, which may refuse a hit. The getters hold values only after Start has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class  BattleDroid : MonoBehaviour , IAvatar , IDamageable
	{
    /// <summary>
    /// Clip names in the order the ANM_ constants index them: ANM_DEATH 0 is "death" and
    /// ANM_RECOIL_2 10 is "recoilCodyLeft". Reordering entries changes which clip each action
    /// plays.
    /// </summary>
    public string[] animNames = new string[] {
        "death",
        "getUp",
        "hit",
        "idle01",
        "idle02",
        "idle03",
        "recoil",
        "run",
        "stand",
        "walk",
		"recoilCodyLeft"
    };    
    /// <summary>
    /// Filled in Start with eleven shared actions, plus a twelfth for a handgun. GetActionCount and
    /// GetAction read it, so they rely on Start having run.
    /// </summary>
    public  List<Action>    actionList;
    public  WeaponType      weaponType;
            /// <summary>
            /// The weapon model from WeaponFactory, parented to the right hand bone by
            /// attachWeapon.
            /// </summary>
            GameObject      weapon;

            Transform       _weaponFirePoint;
            Transform       _weaponHandPoint;
            Transform       _weaponFirePoint2;
            Transform       _hitPoint1;
            Transform       _hitPoint2;

            /// <summary>
            /// Found among the children during Start. Hit hands deaths and hit reactions to it, and
            /// the hit sound plays at its parentGO position.
            /// </summary>
            DroidStateMaster _stateMaster;

    /// <summary>
    /// Copied into _lifeEnergy in Start. Hit clamps energy to 0–100, so 150 becomes 100 after a
    /// 20-damage hit.
    /// </summary>
    public  int             	initialLifeEnery = 100;
            int             	_lifeEnergy;



            /// <summary>
            /// Capability ids for the actions' capsOn and capsOff arrays. They are numbered apart
            /// from the ANM_ clip indices: CAP_HIT is 0 while ANM_HIT is 2.
            /// </summary>
            public const int CAP_HIT              = 0;
            public const int CAP_GETUP            = 1;
            public const int CAP_DEATH            = 2;
            public const int CAP_SHOOT            = 3;
            public const int CAP_IDLE_1           = 4;
            public const int CAP_IDLE_2           = 5;
            public const int CAP_IDLE_3           = 6;
            public const int CAP_MOVE_BACKWARD    = 7;
            public const int CAP_SHOOT_2          = 8;

            public const int ANM_DEATH            = 0;
            public const int ANM_GETUP            = 1;
            public const int ANM_HIT              = 2;
            public const int ANM_IDLE_1           = 3;
            public const int ANM_IDLE_2           = 4;
            public const int ANM_IDLE_3           = 5;
            public const int ANM_RECOIL           = 6;
            public const int ANM_RUN              = 7;
            public const int ANM_STAND            = 8;
            public const int ANM_WALK             = 9;
            public const int ANM_RECOIL_2         = 10;

    public int GetActionCount()
        {
        return actionList.Count;
        }

    public Action GetAction(int idx)
        {
        return actionList[idx];
        }


    /// <summary>
    /// The weapon is attached first. Then the state master is found and the energy reset, and only
    /// after that are the actions built.
    /// </summary>
    public void Start()
        {
        attachWeapon();        
        _stateMaster = gameObject.GetComponentInChildren(typeof(DroidStateMaster)) as DroidStateMaster;
        _lifeEnergy = initialLifeEnery;
        
        
        actionList  = new List<Action>();        
        
        
        // Each block below makes a fresh Action, gives it one capsOn array and one capsOff array
        // of CAP_ ids, and appends it. The order of appending sets the index GetAction uses.
        Action action;


		action 				= new Action();
		action.name 		= animNames[ANM_IDLE_1];
		action.animName 	= animNames[ANM_IDLE_1];
		action.capsOn.Add(new long[]{CAP_IDLE_1});
		action.capsOff.Add(new long[]{});
		action.wrapMode 	= WrapMode.Loop;
		actionList.Add(action);
		

 		//----idle2----
		action 				= new Action();
		action.name 		= animNames[ANM_IDLE_2];
		action.animName 	= animNames[ANM_IDLE_2];
		action.capsOn.Add(new long[]{CAP_IDLE_2});
		action.capsOff.Add(new long[]{});
		action.wrapMode 	= WrapMode.Loop;
		actionList.Add(action);
		
	
		//----idle3----
		action 				= new Action();
		action.name 		= animNames[ANM_IDLE_3];
		action.animName 	= animNames[ANM_IDLE_3];
		action.capsOn.Add(new long[]{CAP_IDLE_3});
		action.capsOff.Add(new long[]{});
		action.wrapMode 	= WrapMode.Loop;
		actionList.Add(action);
		
	
		//----stand----
		action 				= new Action();
		// Stand, walk and run have no capsOn entry and split speed into adjacent bands: stand
		// 0–0.2, walk 0.2–1.2 and run 1.2–5.
		action.name 		= animNames[ANM_STAND];
		action.animName 	= animNames[ANM_STAND];
		action.capsOff.Add(new long[]{CAP_HIT, CAP_GETUP, CAP_DEATH, CAP_SHOOT, CAP_SHOOT_2, CAP_MOVE_BACKWARD});
		action.wrapMode 	= WrapMode.Loop;
		action.speedMin 	= 0f;
		action.speedMax 	= 0.2f;
		actionList.Add(action);
		
	
		//----walk----
		action 				= new Action();
		action.name 		= animNames[ANM_WALK];
		action.animName 	= animNames[ANM_WALK];
		action.capsOff.Add(new long[]{CAP_HIT, CAP_GETUP, CAP_DEATH, CAP_SHOOT});
		action.wrapMode 	= WrapMode.Loop;
		action.speedMin 	= 0.2f;
		action.speedMax 	= 1.2f;
		actionList.Add(action);
		

		//----walk backward----
		action 				= new Action();
		// This action has its own name because it reuses the walk clip. It plays that clip in
		// reverse at 1.5 speed, needs CAP_MOVE_BACKWARD, and has a band of 0–1.2 that overlaps
		// stand and walk.
		action.name 		= "WALK_BACK";
		action.animName 	= animNames[ANM_WALK];
		action.capsOn.Add(new long[]{CAP_MOVE_BACKWARD});		
		action.capsOff.Add(new long[]{CAP_HIT, CAP_GETUP, CAP_DEATH, CAP_SHOOT});
		action.wrapMode 	= WrapMode.Loop;
		action.speedMin 	= 0.0f;
		action.speedMax 	= 1.2f;
		action.playInReverse = true;
		action.playSpeed	= 1.5f;
		actionList.Add(action);
		

		//----run----
		action 				= new Action();		
		action.name 		= animNames[ANM_RUN];
		action.animName 	= animNames[ANM_RUN];
		action.capsOff.Add(new long[]{CAP_HIT, CAP_GETUP, CAP_DEATH, CAP_SHOOT});
		action.wrapMode 	= WrapMode.Loop;
		action.speedMin 	= 1.2f;
		action.speedMax 	= 5f;
		actionList.Add(action);
		

		//----recoil----
		action 				= new Action();
		action.name 		= animNames[ANM_RECOIL];
		action.animName 	= animNames[ANM_RECOIL];
		action.capsOn.Add(new long[]{CAP_SHOOT});
		action.capsOff.Add(new long[]{});
		// Recoil plays once. Hit, getup and death use ClampForever, so they hold their last frame
		// instead of looping.
		action.wrapMode 	= WrapMode.Once;
		action.speedMin 	= 0f;
		action.speedMax 	= 5f;
		actionList.Add(action);
		

		//----hit----
		action 				= new Action();
		action.name 		= animNames[ANM_HIT];
		action.animName 	= animNames[ANM_HIT];
		action.capsOn.Add(new long[]{CAP_HIT});
		action.capsOff.Add(new long[]{});
		action.wrapMode 	= WrapMode.ClampForever;
		action.speedMin 	= 0f;
		action.speedMax 	= 5f;
		actionList.Add(action);
		

		//----stand up ----
		action 				= new Action();
		action.name 		= animNames[ANM_GETUP];
		action.animName 	= animNames[ANM_GETUP];
		action.capsOn.Add(new long[]{CAP_GETUP});
		action.capsOff.Add(new long[]{});
		action.wrapMode 	= WrapMode.ClampForever;
		action.speedMin 	= 0f;
		action.speedMax 	= 5f;
		actionList.Add(action);
		

		//----death----
		action 				= new Action();
		action.name 		= animNames[ANM_DEATH];
		action.animName 	= animNames[ANM_DEATH];
		action.capsOn.Add(new long[]{CAP_DEATH});
		action.capsOff.Add(new long[]{});
		action.wrapMode 	= WrapMode.ClampForever;
		action.speedMin 	= 0f;
		action.speedMax 	= 5f;
		actionList.Add(action);
		

        // Only handgun droids get the second recoil, tied to CAP_SHOOT_2. No speed band is set for
        // it here.
        if ( weaponType == WeaponType.HANDGUN )
            {
            //----recoil 2 ----
            action              = new Action();
            action.name         = animNames[ANM_RECOIL_2];
            action.animName     = animNames[ANM_RECOIL_2];
            action.capsOn.Add(new long[]{CAP_SHOOT_2});
            action.capsOff.Add(new long[]{});
            action.wrapMode     = WrapMode.Once;            
            actionList.Add(action);
            }
        }


    /// <summary>
    /// The rig is the GameObject of the first Animation component among the children. Without one,
    /// this returns before any weapon is created, and every point stays null.
    /// </summary>
    void attachWeapon( )
        {
        GameObject parentGO     = null;

        Component[] animsArray = gameObject.GetComponentsInChildren( typeof( UnityEngine.Animation ) );
        if ( animsArray.Length > 0 )
            {
            parentGO = animsArray[0].gameObject;
            }

        if ( parentGO == null )
            {
            return;
            }


        weapon          = WeaponFactory.CreateWeapon( weaponType );

        GameObject          weapon2     = null;
        // Bone names are compared case-insensitively. rightClavicle becomes hit point 1 and
        // leftHip becomes hit point 2.
        Component[]         goArray     = parentGO.GetComponentsInChildren( typeof( Transform ) );
        foreach ( Transform go in goArray )
            {
            if ( weaponType == WeaponType.HANDGUN   &&    string.Compare(go.name, "leftHandNull", true) == 0 ) 
                {
                weapon2   = Instantiate(weapon) as GameObject;
                weapon2.transform.parent        = go.transform;
                weapon2.transform.localPosition = Vector3.zero;
                weapon2.transform.localEulerAngles = Vector3.zero;
                }

            if ( string.Compare(go.name, "rightHandNull", true) == 0 ) 
                {
                if ( weapon != null )
                {
                    weapon.transform.parent         = go.transform;
                    weapon.transform.localPosition  = Vector3.zero;
                    weapon.transform.localEulerAngles = Vector3.zero;
                }

                // With no weapon, the right hand bone serves as both the fire point and the hand
                // point.
                if ( weaponType == WeaponType.NONE ) 
                    {
                    _weaponFirePoint    = go.transform;
                    _weaponHandPoint    = go.transform;
                    }
                }
            else if ( string.Compare(go.name, "rightClavicle", true) == 0 ) 
                {
                _hitPoint1              = go.transform;
                }
            else if ( string.Compare(go.name, "leftHip", true) == 0 ) 
                {
                _hitPoint2              = go.transform;
                }
            }


        // The weapon's own hpFireBlaster and hpHandBlaster children set the fire point and hand
        // point, replacing the bone fallback.
        if ( weapon != null )
            {
            Component[] weaponGoArray   = weapon.GetComponentsInChildren( typeof( Transform ) );
            foreach ( Transform go in weaponGoArray )
                {
                if ( string.Compare(go.name, "hpFireBlaster", true) == 0 ) 
                    {
                    _weaponFirePoint    = go.transform;
                    }
                else if ( string.Compare(go.name, "hpHandBlaster", true) == 0 ) 
                    {
                    _weaponHandPoint    = go.transform;
                    }
                }


            // This relies on weapon2 having been created at a leftHandNull bone. Its hpFireBlaster
            // becomes the point that GetWeaponFirePoint2 returns.
            if ( weaponType == WeaponType.HANDGUN )
                {
                Component[] weaponGoArray2  = weapon2.GetComponentsInChildren( typeof( Transform ) );

                foreach ( Transform go in weaponGoArray2 )
                    {
                    if ( string.Compare(go.name, "hpFireBlaster", true) == 0 ) 
                        {
                        _weaponFirePoint2    = go.transform;
                        }
                    }
                }
            }
        }

    public Transform GetWeaponFirePoint()
        {
        return _weaponFirePoint;
        }

    public Transform GetWeaponFirePoint2()
        {
        return _weaponFirePoint2;
        }


    public Transform GetWeaponHandPoint()
        {
        return _weaponHandPoint;
        }

	public void Hit( GameObject from, float damage )
		{
		Hit( from, damage, false );
		}

	/// <summary>
	/// The sound plays on every call. Once energy is already 0, everything else is skipped.
	/// </summary>
	public void Hit( GameObject from, float damage, bool stun )
        {
        SoundManager.PlaySound(_stateMaster.parentGO.transform.position, SndId.SND_LS_HIT_DROID);

		if ( _lifeEnergy > 0 )
            {
			int oldEnergy = _lifeEnergy;
            // Damage is rounded by Convert.ToInt32, where halves go to the even neighbour, and
            // then clamped to 0–100. For example, 100 energy minus 20 gives 80, and 30 minus 45
            // gives 0, which calls Die.
            _lifeEnergy = Mathf.Clamp( _lifeEnergy - System.Convert.ToInt32(damage), 0, 100 );
            if ( _lifeEnergy == 0 )
                {
                _stateMaster.Die();
                }
            else
            {
                // While CheatMaster allows it, the BERSERKER cheat makes each non-lethal hit kill
                // outright and counts one use. After that, hits go through the normal path.
                if( CheatMaster.instance.HasCheatEnabled( CheatMaster.BERSERKER ) )
                {
                    if( CheatMaster.instance.CanUseBerserkerCheat() )
                    {
                        _stateMaster.Die();
                        CheatMaster.instance.UseBerserkerCheat();
                    }
                    else
                    {
                        // If the state master refuses the hit, the old energy is restored. A
                        // refused 20-damage hit on 80 energy therefore leaves 80.
                        if ( _stateMaster.Hit(from, damage, stun) == false )
                        {
                            _lifeEnergy = oldEnergy;
                        }
                    }
                    
                }
                else
                {
                    if ( _stateMaster.Hit(from, damage, stun) == false )
                    {
                        _lifeEnergy = oldEnergy;
                    }
                }                    
            }
            }
        }
        
    public int GetEnergy()
        {
        return _lifeEnergy;
        }


    /// <summary>
    /// Any collider named DashSphere deals 20 damage with stun and is passed as the source.
    /// </summary>
    void OnTriggerEnter(Collider c)
        {
        if ( c.gameObject.name == "DashSphere" ) 
            {
            Hit( c.gameObject, 20, true );
            }
        }

    
    public Transform GetHitPoint1()
        {
        return _hitPoint1;
        }

    public Transform GetHitPoint2()
        {
        return _hitPoint2;
        }
    
    public bool IsDead()
        {
        return _lifeEnergy == 0;
        }

    public DroidStateMaster GetStateMaster()
        {
        return _stateMaster;
        }
    }
