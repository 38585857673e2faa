/*
 * Holds the cheat codes, the codes each side may enter, and the shared set of enabled cheats.
 * Start builds a bright list for a Republic player and a dark list for any other team. CheckCheat
 * validates a code against the player's list, unlocks it on the player and SceneMasterFG, and
 * toggles it in the enabled set. Other components poll HasCheatEnabled, the berserker counter caps
 * how many instant kills that cheat grants, and ClearAllCheats undoes the player's cheats and
 * empties the set.
 */
using UnityEngine;
using System.Collections.Generic;

public class CheatMaster : MonoBehaviour 
{
    public const string REDSABER        = "REDSABER";
    public const string DUALSABER 		= "DUALSABER";
    public const string GREENSABER      = "GREENSABER";
    public const string DARKFORCE       = "DARKFORCE";
	public const string BIGHEADS        = "BIGHEADS";
    public const string MEGAFORCE       = "MEGAFORCE";
    public const string BERSERKER       = "BERSERKER";
    public const string TRIPLEJUMP      = "TRIPLEJUMP";
	public const string WINGS			= "WINGS";
	public const string REHEAL			= "REHEAL";
	public const string HELMET1			= "CLONEHELMET";
	public const string HELMET2			= "REDCLONEHELMET";
	
    public const string NEXT            = "NEXTNOW";
    public const string WIN             = "WINNOW";
    public const string LOSE            = "LOSENOW";
    public const string GOD             = "MASTERNOW";
    
    /// <summary>
    /// CanUseBerserkerCheat is true for counts 0 through 9, which allows ten kills per CheatMaster.
    /// </summary>
    const int MAX_BERSERKER_COUNT       = 10;

    /// <summary>
    /// Static, so every instance shares it and Start never resets it. Only ClearAllCheats empties
    /// it.
    /// </summary>
    static List<string> enabledCheats = new List<string>();
    
    /// <summary>
    /// Set in Start. BattleDroid and BigHeadCheat reach the cheat state through it.
    /// </summary>
    public static CheatMaster instance;

    public static event CheatHandler CheatUnlocked;

    List<string> brightCheats;
    List<string> darkCheats;

    Team team;
    int berserkerCounter;

    // Use this for initialization
    public void Start ()
    {
        instance = this;
        brightCheats = new List<string>();
        darkCheats   = new List<string>();
        
        brightCheats.Add( REDSABER  );
        brightCheats.Add( DUALSABER );
        brightCheats.Add( MEGAFORCE );
        brightCheats.Add( BIGHEADS );
        brightCheats.Add( TRIPLEJUMP );
        brightCheats.Add(WINGS);
        brightCheats.Add(REHEAL);
        brightCheats.Add(HELMET1);
        brightCheats.Add(HELMET2);

        // The dark list replaces REDSABER, DUALSABER and MEGAFORCE with GREENSABER, DARKFORCE and
        // BERSERKER. The other cheats appear in both lists.
        darkCheats.Add(GREENSABER);
        darkCheats.Add(DARKFORCE);
        darkCheats.Add(BERSERKER);
        darkCheats.Add( BIGHEADS );
        darkCheats.Add( TRIPLEJUMP );
        darkCheats.Add(WINGS);
        darkCheats.Add(REHEAL);
        darkCheats.Add(HELMET1);
        darkCheats.Add(HELMET2);

        // The four control codes are accepted on either side.
        brightCheats.Add( NEXT );
        brightCheats.Add( WIN );
        brightCheats.Add( LOSE );
        brightCheats.Add( GOD );

        darkCheats.Add( NEXT );
        darkCheats.Add( WIN );
        darkCheats.Add( LOSE );
        darkCheats.Add( GOD );
    }

    /// <summary>
    /// Needs Start to have filled the lists. Returns false when there is no Player-tagged object
    /// with a PlayerStateMaster, or when the code is not in that side's list.
    /// </summary>
    public bool CheckCheat( string cheat )
    {
        Debug.Log("CHEAT : " + cheat);

        GameObject playerGO     = GameObject.FindGameObjectWithTag( "Player" );
        if ( playerGO != null )
            {
            PlayerStateMaster stateMaster   = playerGO.GetComponent( typeof(PlayerStateMaster ) ) as PlayerStateMaster;   
            if ( stateMaster != null )
                {
                if ( stateMaster.team == Team.REPUBLIC )
                    {
                    if ( brightCheats.Contains( cheat ) )
                        {
                        stateMaster.UnlockCheat( cheat );

                        SceneMasterFG.UnlockCheat( cheat );
                        // Entering an accepted code again switches it back off, yet both
                        // UnlockCheat calls still run each time.
                        if ( enabledCheats.Contains( cheat ) )
                            {
                            enabledCheats.Remove( cheat );
                            }
                        else
                            {
                            enabledCheats.Add( cheat );
                            }

                        return true;
                        }
                    }
                else
                    {
                    if ( darkCheats.Contains( cheat ) )
                        {
                        stateMaster.UnlockCheat( cheat );

                        SceneMasterFG.UnlockCheat( cheat );
                        if ( enabledCheats.Contains( cheat ) )
                            {
                            enabledCheats.Remove( cheat );
                            }
                        else
                            {
                            enabledCheats.Add( cheat );
                            }

                        return true;
                        }
                    }
                }
            }


        return false;
        }


    public bool HasCheatEnabled( string cheat )
        {
        return enabledCheats.Contains( cheat );
        }

    public bool CanUseBerserkerCheat()
        {        
        return berserkerCounter < MAX_BERSERKER_COUNT;
        }
    
    public void UseBerserkerCheat()
        {
        berserkerCounter++;
        }


    /// <summary>
    /// Undoes only its side's saber or force cheats and REHEAL on the player. Emptying the set then
    /// makes HasCheatEnabled false for every cheat.
    /// </summary>
    public static void ClearAllCheats()
        {
        GameObject playerGO     = GameObject.FindGameObjectWithTag( "Player" );
        if ( playerGO != null )
            {
            PlayerStateMaster stateMaster   = playerGO.GetComponent( typeof(PlayerStateMaster ) ) as PlayerStateMaster;   

            if ( stateMaster != null )
                {
                if ( stateMaster.team == Team.REPUBLIC )
                    {                    
                    stateMaster.UndoCheat( REDSABER  );
                    stateMaster.UndoCheat( DUALSABER );
                    stateMaster.UndoCheat( REHEAL );
                    }
                else
                    {                    
                    stateMaster.UndoCheat( GREENSABER );
                    stateMaster.UndoCheat( DARKFORCE  );
                    stateMaster.UndoCheat( REHEAL );
                    }
                }
            }
        

        enabledCheats.Clear();
        }

	}
