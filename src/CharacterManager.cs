/*
 * Keeps per-team registries of characters: the Player-tagged object and every BattleDroid, sorted
 * by the team on their LegoCharacterProps. Awake stores the instance and Start fills the lists;
 * later arrivals come through AddCharacter. The static queries read through that instance to list
 * a team, list living enemies, test whether an object is an enemy and check whether a side is all
 * dead. IsDead consults whichever of BattleDroid or PlayerStateMaster an object carries.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterManager : MonoBehaviour 
	{
    /// <summary>
    /// Set by the most recent Awake. Every static method reads through it.
    /// </summary>
    static  CharacterManager                _instance;

            List<LegoCharacterProps>        _republicChrList    = new List<LegoCharacterProps>();
            List<LegoCharacterProps>        _separatistChrList  = new List<LegoCharacterProps>();


    void Awake()
        {
        _instance      = this;        
        }


	/// <summary>Start is called on the frame when a script is enabled just incase when any code attempts to enable this script.</summary>
    void Start () 
        {
        PopulateCharacterList();
        }

    
	/// <summary>Update is called every frame, if the MonoBehaviour is enabled.</summary>
    void Update () 
        {
        }


    /// <summary>Populates the character list.</summary>
    public void PopulateCharacterList()
        {
        // Clearing first means a repeat call rebuilds the lists instead of adding everyone again.
        _republicChrList.Clear();
        _separatistChrList.Clear();

        // Player Go
        GameObject playerGO = GameObject.FindGameObjectWithTag( "Player" );
        if ( playerGO != null )
            {
            addLegoCharacterProps(playerGO);
            }


        // StarWar enemies
        Object[]        droidGOArray  = FindObjectsOfType( typeof( BattleDroid ) );
        if ( droidGOArray != null )
            {
            foreach ( Object go in droidGOArray )
                {
                GameObject droidGo      = ((BattleDroid)go).gameObject;

                addLegoCharacterProps( droidGo );
                }
            }
        }


    /// <summary>
    /// Any team other than REPUBLIC goes to the separatist list. Objects without LegoCharacterProps
    /// are logged and skipped. Adding the same object twice lists it twice.
    /// </summary>
    void addLegoCharacterProps( GameObject go )
        {
        LegoCharacterProps lcp      = go.GetComponent( typeof( LegoCharacterProps ) ) as LegoCharacterProps;
        if ( lcp != null )
            {
            if ( lcp.team == Team.REPUBLIC )
                {
                _republicChrList.Add( lcp );
                }
            else
                {
                _separatistChrList.Add( lcp );
                }
            }
        else
            {
            Debug.LogError( string.Format("The go {0} is tagged as character but it does not has a LegoCharacterProps script attached.", go.name) );
            }
        }


    /// <summary> Gets all characters of the given team</summary>
    public static GameObject[] GetCharacterList( Team team )
        {
        // Returns a new array copied from the list, so changing it leaves the registry alone. Any
        // team other than REPUBLIC reads the separatist list.
        if ( team == Team.REPUBLIC )
            {
            GameObject[] goArray    = new GameObject[_instance._republicChrList.Count];
            for ( int i = 0; i < goArray.Length; i++ )
                {
                goArray[i]          = _instance._republicChrList[i].gameObject;
                }

            return goArray;
            }
        else
            {
            GameObject[] goArray    = new GameObject[_instance._separatistChrList.Count];
            for ( int i = 0; i < goArray.Length; i++ )
                {
                goArray[i]          = _instance._separatistChrList[i].gameObject;
                }

            return goArray;
            }
        }


    /// <summary>
    /// Makes two passes over the opposing side: one counts the living and one copies them. With
    /// three separatists and one dead, a REPUBLIC caller gets an array of two.
    /// </summary>
    public static GameObject[] GetEnemyList( Team enemyOfTeam )
        {
        GameObject[] enemyArray = null;
        int          count      = 0;

        if ( enemyOfTeam == Team.REPUBLIC )
            {
            enemyArray  = CharacterManager.GetCharacterList( Team.SEPARATIST );
            }
        else    
            {
            enemyArray  = CharacterManager.GetCharacterList( Team.REPUBLIC );
            }

        for ( int i = 0; i < enemyArray.Length; i++ )
            {
            if ( !IsDead(enemyArray[i]) )
                {
                count++;
                }
            }

        int j = 0;
        GameObject[] enemyArray2    = new GameObject[count];
        for ( int i = 0; i < enemyArray.Length; i++ )
            {
            if ( !IsDead(enemyArray[i]) )
                {
                enemyArray2[j++]    = enemyArray[i];
                }
            }

        return enemyArray2;
        }


    /// <summary>
    /// BattleDroid is checked before PlayerStateMaster. An object with neither counts as dead, so
    /// GetEnemyList drops it and AreAllDeath passes over it.
    /// </summary>
    public static bool IsDead( GameObject chrGO )
        {
        BattleDroid droid   = chrGO.GetComponent( typeof( BattleDroid ) ) as BattleDroid;
        if ( droid != null )
            {
            return droid.IsDead();            
            }
        else
            {
            PlayerStateMaster player   = chrGO.GetComponent( typeof( PlayerStateMaster ) ) as PlayerStateMaster;
            if ( player != null )
                {
                return player.IsDead();            
                }
            }

        return true;
        }


    /// <summary>
    /// Tests membership in the opposite team's list through the object's LegoCharacterProps. An
    /// unregistered object, or one without the component, gives false.
    /// </summary>
    public static bool IsAnEnemy( Team myTeam, GameObject myEnemy )
        {
        if ( myTeam == Team.REPUBLIC )
            {            
            LegoCharacterProps enemyChrProp = myEnemy.GetComponent( typeof( LegoCharacterProps ) ) as LegoCharacterProps;
            return _instance._separatistChrList.Contains( enemyChrProp );
            }
        else
            {
            LegoCharacterProps enemyChrProp = myEnemy.GetComponent( typeof( LegoCharacterProps ) ) as LegoCharacterProps;
            return _instance._republicChrList.Contains( enemyChrProp );
            }
        }


    /// <summary>This will be called during the AdaptToSceene, it allows to add a
    /// new character to the manager after the initial setup (the Start methos does not
    /// allow to add character after Character Manager that script was executed). </summary>
    /// <param name="go">GameObject to add into the manager (Must contains a LegoCharacterProps script).</param>
    public static void AddCharacter(GameObject go)
        {
        if ( _instance == null )
            {
            Debug.Log( "Warning trying to add a character but the CharacterManager is null." );
            return;
            }

        _instance.addLegoCharacterProps( go );
        }
    

    /// <summary>
    /// Returns false when no manager exists. A side with no characters counts as all dead and
    /// returns true.
    /// </summary>
    public static bool AreAllDeath( Team sideToCheck )
        {
        if ( _instance == null )
            {
            return false;
            }
        

        GameObject[] charArray      = GetCharacterList( sideToCheck );
        foreach( GameObject chrGO in charArray )
            {
            if ( !IsDead( chrGO ) )
                {
                return false;
                }
            }

        return true;
        }
	}
