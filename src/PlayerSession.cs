/*
 * Holds the player's per-character, per-level progress in static state and turns a finished level
 * into stored results and unlock notices. LevelProgress derives accuracy, medal and points from
 * the level's room totals. Its CommitScore merges the latest run from ScoreManager, credits the
 * grid, and compares level, rank and character availability before and after marking the level
 * won. LevelUnLockRules decides availability from the selected character's wins, and PlayerSession
 * owns the character array, the unlock flags and the XML save format. Clear must run first,
 * because it creates the progress objects and the flag array that the other code indexes into.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Xml;
public class LevelProgress {
	public const int GOLD_MULTIPLIER = 3;
	public const int SILVER_MULTIPLIER = 2;
	public const int BRONZE_MULTIPLIER = 1;

	/// <summary>
	/// Set by CommitScore on a first winning commit and consumed by WonForFirstTime, which clears
	/// it when read.
	/// </summary>
	private bool wonForFirstTime;
	private Team team;
	/// <summary>
	/// Index into the Levels tables (RoomsRep, RoomsSep, LevelMultiplier); CommitScore reports this
	/// value plus one as the level number.
	/// </summary>
	private int levelIdx;

	public bool won; 
	public int levelScore;
	public bool brickTaken;
	public int itemsCollected;
	public int enemiesKilled;
	
	public LevelProgress(Team t, int lvlIdx)
	{
		team		= t;
		levelIdx	= lvlIdx;
		wonForFirstTime = false;
	}
	
	/// <summary>
	/// A level that is not won gives NONE. Otherwise the mean of item and enemy accuracy picks the
	/// medal: items 1.0 and enemies 0.5 average 0.75, which is SILVER, while 0.5 and 0.5 give
	/// BRONZE.
	/// </summary>
	public AchievementType GetAchievementType()
	{
		if(!won)
			return AchievementType.NONE;
		
		float acc = GetAccuracy();
		
		if(acc >= .95f)
			return AchievementType.GOLD;
		else if(acc >= .70f)
			return AchievementType.SILVER;
		else
			return AchievementType.BRONZE;
	}
	
	/// <summary>
	/// Applies the same thresholds to an accuracy supplied by the caller, still gated on this
	/// level's won flag.
	/// </summary>
	public AchievementType GetAchievementType(float acc)
	{
		if(!won)
			return AchievementType.NONE;
		
		if(acc >= .95f)
			return AchievementType.GOLD;
		else if(acc >= .70f)
			return AchievementType.SILVER;
		else
			return AchievementType.BRONZE;
	}
	
	/// <summary>
	/// Total items is the sum over the level's rooms, taken from RoomsRep when the team is REPUBLIC
	/// and from RoomsSep for any other team. For example, two rooms with 4 and 6 items and 5
	/// collected give 0.5.
	/// </summary>
	public float GetItemsAccuracy()
	{
		if(team == Team.REPUBLIC)
		{
			int totalItems = 0;
			for(int i = 0; i < Levels.RoomsRep[levelIdx].Length; i++)
				totalItems += Levels.RoomsRep[levelIdx][i].totalNumberOfItems;
			
			return (float)itemsCollected / (float)totalItems;
		}
		else
		{
			int totalItems = 0;
			for(int i = 0; i < Levels.RoomsSep[levelIdx].Length; i++)
				totalItems += Levels.RoomsSep[levelIdx][i].totalNumberOfItems;
			
			return (float)itemsCollected / (float)totalItems;
		}
	}
	
	/// <summary>
	/// Works on a hypothetical count: it reads the same room totals but leaves itemsCollected
	/// untouched.
	/// </summary>
	public float GetItemsAccuracy(int itemsC)
	{
		if(team == Team.REPUBLIC)
		{
			int totalItems = 0;
			for(int i = 0; i < Levels.RoomsRep[levelIdx].Length; i++)
				totalItems += Levels.RoomsRep[levelIdx][i].totalNumberOfItems;
			
			return (float)itemsC / (float)totalItems;
		}
		else
		{
			int totalItems = 0;
			for(int i = 0; i < Levels.RoomsSep[levelIdx].Length; i++)
				totalItems += Levels.RoomsSep[levelIdx][i].totalNumberOfItems;
			
			return (float)itemsC / (float)totalItems;
		}
	}	
	
	/// <summary>
	/// Sums totalNumberOfEnemies over the rooms in the same way as for items.
	/// </summary>
	public float GetEnemiesAccuracy()
	{
		if(team == Team.REPUBLIC)
		{
			int totalEnimies = 0;
			for(int i = 0; i < Levels.RoomsRep[levelIdx].Length; i++)
				totalEnimies += Levels.RoomsRep[levelIdx][i].totalNumberOfEnemies;
			
			return (float)enemiesKilled / (float)totalEnimies;
		}
		else
		{
			int totalEnimies = 0;
			for(int i = 0; i < Levels.RoomsSep[levelIdx].Length; i++)
				totalEnimies += Levels.RoomsSep[levelIdx][i].totalNumberOfEnemies;
			
			return (float)enemiesKilled / (float)totalEnimies;
		}		
	}	
	
	public float GetEnemiesAccuracy(int enemiesK)
	{
		if(team == Team.REPUBLIC)
		{
			int totalEnimies = 0;
			for(int i = 0; i < Levels.RoomsRep[levelIdx].Length; i++)
				totalEnimies += Levels.RoomsRep[levelIdx][i].totalNumberOfEnemies;
			
			return (float)enemiesK / (float)totalEnimies;
		}
		else
		{
			int totalEnimies = 0;
			for(int i = 0; i < Levels.RoomsSep[levelIdx].Length; i++)
				totalEnimies += Levels.RoomsSep[levelIdx][i].totalNumberOfEnemies;
			
			return (float)enemiesK / (float)totalEnimies;
		}		
	}	
	
	/// <summary>
	/// Averages the two ratios with equal weight; passing counts lets a caller score a run that has
	/// not been committed.
	/// </summary>
	public float GetAccuracy(int itemsC, int enemiesK)
    {
		return (GetItemsAccuracy(itemsC) + GetEnemiesAccuracy(enemiesK)) / 2;   
    }
	
	public float GetAccuracy()
    {
		return (GetItemsAccuracy() + GetEnemiesAccuracy()) / 2;   
    }
	
	/// <summary>
	/// A level that is not won falls to the default branch and still yields the bronze multiplier,
	/// whereas GetSideScorePoints gives 0 for it.
	/// </summary>
	public float GetMultiplier()
	{
		switch(GetAchievementType())
		{
			case AchievementType.GOLD:
				return GOLD_MULTIPLIER;
			
			case AchievementType.SILVER:
				return SILVER_MULTIPLIER;
			
			case AchievementType.BRONZE:
				return BRONZE_MULTIPLIER;
			
			default:
				return BRONZE_MULTIPLIER;
		}
	}
	
	public float GetMultiplier(AchievementType at)
	{
		switch(at)
		{
			case AchievementType.GOLD:
				return GOLD_MULTIPLIER;
			
			case AchievementType.SILVER:
				return SILVER_MULTIPLIER;
			
			case AchievementType.BRONZE:
				return BRONZE_MULTIPLIER;
			
			default:
				return BRONZE_MULTIPLIER;
		}
	}

	/// <summary>
	/// The medal multiplier times the level's weight; for example, SILVER on a level weighted 5
	/// gives 10.
	/// </summary>
	public float GetSideScorePoints ()
	{
		switch(GetAchievementType())
		{
			case AchievementType.GOLD:
				return GOLD_MULTIPLIER * Levels.LevelMultiplier[levelIdx];
			
			case AchievementType.SILVER:
				return SILVER_MULTIPLIER * Levels.LevelMultiplier[levelIdx];
			
			case AchievementType.BRONZE:
				return BRONZE_MULTIPLIER * Levels.LevelMultiplier[levelIdx];
			
			default:
				return 0;
		}
	}

	/// <summary>
	/// Expects ScoreManager to hold the totals of the run that just finished. Only a strictly
	/// higher score replaces levelScore, together with the item and enemy counts, so the stored
	/// accuracy and medal describe the best-scoring run; an equal score clears the high-score flag.
	/// Every won commit, not only the first, adds one point to the grid for this level's team.
	/// </summary>
	public void CommitScore()
	{
		Debug.Log ("[Lvl Progress] Commit Score");

		int recentScore = ScoreManager.GetLevelTotalScore();
		
		Debug.Log(string.Format("Score - Saved: {0} Recent: {1}", levelScore, recentScore));
		
		if(recentScore > levelScore)
		{
			PlayerSession.SetUnlockFlag(UnlockFlag.NEW_HIGH_SCORE);
			
			// New high score!
			levelScore = recentScore;
			
			itemsCollected   = ScoreManager.GetTotalItemsCount();
			enemiesKilled    = ScoreManager.GetTotalEnemiesKilledCount();

			Debug.Log ("[Lvl Progress] New highscore!");
		}
		else
		{
			PlayerSession.ClearUnlockFlag(UnlockFlag.NEW_HIGH_SCORE);
		}

		if (ScoreManager.WasLevelWon())
		{
			// The brick counts once per level, so later wins with the brick taken add nothing to
			// bricksToAssign. The bonus goes to the currently selected character.
			if(ScoreManager.GetBrickTaken() && !brickTaken)
			{
				// Keep track to this event to make his data persistent
				brickTaken = true;
				PlayerSession.characterPrg[PlayerSession.selectedCharacter].bricksToAssign++;
				
				PlayerSession.SetUnlockFlag(UnlockFlag.GOLD_BRICK_TAKEN);
				
				Debug.Log("Platinum Brick Taken");
			}
			
			//------------------------ GRID ----------------------------
			
			if (team == Team.REPUBLIC)
				Grid.LightSideWon(levelIdx);
			else
				Grid.DarkSideWon(levelIdx);
			
			
			// won still holds its previous value here, which is what separates a first win from a
			// repeat.
			if(!won)
			{
				wonForFirstTime = true;
				
				Debug.Log(string.Format("[Lvl Progress] The level was won for the first time! {0}", levelIdx + 1));
			}
			else
			{
				wonForFirstTime = false;
			}
			
			// Check Levels Unlock
			bool[] oldLevelStatus = new bool[PlayerSession.MAX_LEVEL];
			// The before-snapshots of levels, rank and characters are taken while won still holds
			// its old value. The after-snapshots are taken after won is set, so any difference
			// between them is credited to this win.
			for(int i = 0; i < PlayerSession.MAX_LEVEL; i++)
				oldLevelStatus[i] = LevelUnLockRules.GetLevelStatus(i+1) == LevelStatus.AVAILABLE;
			
			// Check Member Races Unlock
			string oldRamkName   = PlayerSession.characterPrg[PlayerSession.selectedCharacter].GetRankName();
			string oldPrefixName = PlayerSession.characterPrg[PlayerSession.selectedCharacter].GetRankPrefix();
			
			// Check Characters Unlocks
			bool[] oldCharStatus = new bool[PlayerSession.NUM_CHARS];
			for(int i = 0; i < PlayerSession.NUM_CHARS; i++)
				oldCharStatus[i]     = PlayerSession.IsCharacterAvailable(i);
			
			won = true;
			
			//----------------------------
			// Levels Unlocking detection
			//----------------------------
			bool[] curLevelStatus = new bool[PlayerSession.MAX_LEVEL];
			for(int i = 0; i < PlayerSession.MAX_LEVEL; i++)
				curLevelStatus[i] = LevelUnLockRules.GetLevelStatus(i+1) == LevelStatus.AVAILABLE;
			
			int unlockedLevelsCount = 0;
			// Level numbers are 1-based (i+1). The first changed level in ascending order becomes
			// the last level unlocked: if levels 5 and 6 both change, SetLastLevelUnlock gets 5
			// and the list built below is {5, 6}.
			for(int i = 0; i < PlayerSession.MAX_LEVEL; i++)
			{
				if(curLevelStatus[i] != oldLevelStatus[i])
				{
					if(unlockedLevelsCount == 0)
					{
						// Keep track to the last level unlocked
						PlayerSession.SetLastLevelUnlock(i+1);
						PlayerSession.SetUnlockFlag(UnlockFlag.LEVEL_UNLOCKED);
					}
					
					unlockedLevelsCount++;
				}
			}
			
			// A second pass fills an array sized by the count from the first pass.
			if(unlockedLevelsCount > 0)
			{
				int unlockedLvlIdx = 0;
				int[] unlockedLevels = new int[unlockedLevelsCount];
				for(int i = 0; i < PlayerSession.MAX_LEVEL; i++)
				{
					if(curLevelStatus[i] != oldLevelStatus[i])
					{
						unlockedLevels[unlockedLvlIdx++] = i+1;
						Debug.Log(string.Format("[Lvl Progress] New level unlock!: {0}", i+1));
					}
				}
				
				// Keep track to the last levels unlocked
				PlayerSession.SetLastLevelsUnlock(unlockedLevels);
			}
			//----------------------------
			
			//----------------------------
			// Ranks Unlocking detection
			//----------------------------
			string newRamkName   = PlayerSession.characterPrg[PlayerSession.selectedCharacter].GetRankName();
			string newPrefixName = PlayerSession.characterPrg[PlayerSession.selectedCharacter].GetRankPrefix();
			// A change in either the rank name or the prefix counts as a rank update.
			if((newRamkName != oldRamkName) || (newPrefixName != oldPrefixName))
			{
				PlayerSession.SetUnlockFlag(UnlockFlag.RANK_UPDATED);
				Debug.Log("[Lvl Progress] Rank updated!");
			}
			//----------------------------
			
			//----------------------------
			// Characters Unlocking detection
			//----------------------------
			bool[] curCharStatus    = new bool[PlayerSession.NUM_CHARS];
			for(int i = 0; i < PlayerSession.NUM_CHARS; i++)
				curCharStatus[i]     = PlayerSession.IsCharacterAvailable(i);
			
			// Each changed character overwrites the recorded one, so when several change at once
			// the highest index is kept; the flag is set in every case.
			for(int i = 0; i < PlayerSession.NUM_CHARS; i++)
			{
				if(curCharStatus[i] != oldCharStatus[i])
				{
					// Keep track to the last character unlocked
					PlayerSession.SetLastCharacterUnlock(i);
					PlayerSession.SetUnlockFlag(UnlockFlag.CHAR_UNLOCKED);
					Debug.Log ("[Lvl Progress] Char unlocked!");
				}
			}
		}
	}
	//----------------------------
	

	public string	GetXMLState()
	{
		// Writes booleans as 0 or 1 in the attributes id, won, scr, bt, ic and ek. SetAtts reads
		// back all of these except id.
		return string.Format("<lvl " +
				    "id=\"{0}\" "   +
				    "won=\"{1}\" "  +
					"scr=\"{2}\" " + 
					"bt=\"{3}\" "  + 
					"ic=\"{4}\" "  + 
					"ek=\"{5}\"/>",
					levelIdx, (won?1:0), levelScore, (brickTaken?1:0), itemsCollected, enemiesKilled);
	}

	/// <summary>
	/// A missing key gives null from the Hashtable, and Convert.ToInt32 turns null into 0, so
	/// absent attributes load as false or 0. Text that is not a number throws FormatException.
	/// </summary>
	public void SetAtts (Hashtable atts)
	{
		won				= Convert.ToInt32(atts["won"]) == 0 ? false : true;
		levelScore		= Convert.ToInt32(atts["scr"]);
		brickTaken		= Convert.ToInt32(atts["bt"]) == 0 ? false : true;
		itemsCollected	= Convert.ToInt32(atts["ic"]);
		enemiesKilled	= Convert.ToInt32(atts["ek"]);
	}
	
	/// <summary>
	/// Read-once: each call clears the flag, so a second call returns false until another
	/// first-time win is committed.
	/// </summary>
	public bool WonForFirstTime ()
	{
		bool ret = wonForFirstTime;
		wonForFirstTime = false;
		return ret;
	}
}

public class LevelUnLockRules {
	// 1  - Ambush at Galidraan -- CIS
	// 2  - Pirate Stronghold -- CIS
	// 3  - Trap at Ord Puur -- REP AND CIS
	// 4  - Seize the Federation Battle Cruiser -- REP AND CIS
	// 5  - Assault Aboard the Invisible Hand -- REP AND CIS
	// 6  - Assault the Separatist Base -- REP AND CIS
	// 7  - Raid the Signal Station -- REP
	// 8  - Rescue Shaak -- REP
	// 9  - Seize the Republic General Ship -- REP AND CIS
	// 10 - Assault on Polis Massa -- REP AND CIS
	// 11 - Terror on Coruscant -- REP AND CIS
	// 12 - Ambush at Raxus -- REP AND CIS
	// 13 - Gunship Battle at Geonosis -- REP AND CIS
	// 14 - The Bombardment of Boz Pity -- REP AND CIS
	// 15 - Rescue Count Dooku -- REP AND CIS

	private static bool[] _debugLevelUnLock = new bool[PlayerSession.MAX_LEVEL];
	
	/// <summary>
	/// Clears every manual override; Clear calls this when the session resets.
	/// </summary>
	public static void Init()
	{
		for(int i = 0; i < _debugLevelUnLock.Length; i++)
			_debugLevelUnLock[i] = false;
	}
	
	// Characters are linked to levels, this function hardcode
	// which level will be unlocked after complete specific levels
	public static LevelStatus GetLevelStatus(int levelNum)
	{
		// levelNum is 1-based and must be in 1..MAX_LEVEL because of the override lookup below.
		// With no selected character, every level is locked, and an override set by UnlockLevel
		// takes precedence over the rules. Otherwise levels 1 and 2 are open, each later pair
		// (3-4, 5-6, up to 13-14) opens once WonLevel holds for both levels of the pair before it,
		// and level 15 needs 13 and 14.
		if(PlayerSession.selectedCharacter == -1)
			return LevelStatus.LOCKED;
		
		if(_debugLevelUnLock[levelNum - 1])
			return LevelStatus.AVAILABLE;
		
		switch(levelNum)
		{
			// Ambush at Galidraan
			case 1:
				return LevelStatus.AVAILABLE;

			// Pirate Stronghold
			case 2:
				return LevelStatus.AVAILABLE;
			
			// Trap at Ord Puur
			case 3:
				if(PlayerSession.characterPrg[PlayerSession.selectedCharacter].WonLevel(1) &&
				   PlayerSession.characterPrg[PlayerSession.selectedCharacter].WonLevel(2))
					return LevelStatus.AVAILABLE;
				else
					return LevelStatus.LOCKED;
			
			// Seize the Federation Battle Cruiser
			case 4:
				if(PlayerSession.characterPrg[PlayerSession.selectedCharacter].WonLevel(1) &&
				   PlayerSession.characterPrg[PlayerSession.selectedCharacter].WonLevel(2))
					return LevelStatus.AVAILABLE;
				else
					return LevelStatus.LOCKED;
			
			// Assault Aboard the Invisible Hand
			case 5:
				if(PlayerSession.characterPrg[PlayerSession.selectedCharacter].WonLevel(3) &&
				   PlayerSession.characterPrg[PlayerSession.selectedCharacter].WonLevel(4))
					return LevelStatus.AVAILABLE;
				else
					return LevelStatus.LOCKED;
			
			// Assault the Separatist Base
			case 6:
				if(PlayerSession.characterPrg[PlayerSession.selectedCharacter].WonLevel(3) &&
				   PlayerSession.characterPrg[PlayerSession.selectedCharacter].WonLevel(4))
					return LevelStatus.AVAILABLE;
				else
					return LevelStatus.LOCKED;
			
			// Raid the Signal Station
			case 7:
				if(PlayerSession.characterPrg[PlayerSession.selectedCharacter].WonLevel(5) &&
				   PlayerSession.characterPrg[PlayerSession.selectedCharacter].WonLevel(6))
					return LevelStatus.AVAILABLE;
				else
					return LevelStatus.LOCKED;
			
			// Rescue Shaak
			case 8:
				if(PlayerSession.characterPrg[PlayerSession.selectedCharacter].WonLevel(5) &&
				   PlayerSession.characterPrg[PlayerSession.selectedCharacter].WonLevel(6))
					return LevelStatus.AVAILABLE;
				else
					return LevelStatus.LOCKED;
			
			// Seize the Republic General Ship
			case 9:
				if(PlayerSession.characterPrg[PlayerSession.selectedCharacter].WonLevel(7) &&
				   PlayerSession.characterPrg[PlayerSession.selectedCharacter].WonLevel(8))
					return LevelStatus.AVAILABLE;
				else
					return LevelStatus.LOCKED;
			
			// Assault on Polis Massa
			case 10:
				if(PlayerSession.characterPrg[PlayerSession.selectedCharacter].WonLevel(7) &&
				   PlayerSession.characterPrg[PlayerSession.selectedCharacter].WonLevel(8))
					return LevelStatus.AVAILABLE;
				else
					return LevelStatus.LOCKED;

			// Terror on Coruscant
			case 11:
				if(PlayerSession.characterPrg[PlayerSession.selectedCharacter].WonLevel(9) &&
				   PlayerSession.characterPrg[PlayerSession.selectedCharacter].WonLevel(10))
					return LevelStatus.AVAILABLE;
				else
					return LevelStatus.LOCKED;
			
			// Ambush at Raxus
			case 12:
				if(PlayerSession.characterPrg[PlayerSession.selectedCharacter].WonLevel(9) &&
				   PlayerSession.characterPrg[PlayerSession.selectedCharacter].WonLevel(10))
					return LevelStatus.AVAILABLE;
				else
					return LevelStatus.LOCKED;
			
			// Gunship Battle at Geonosis
			case 13:
				if(PlayerSession.characterPrg[PlayerSession.selectedCharacter].WonLevel(11) &&
				   PlayerSession.characterPrg[PlayerSession.selectedCharacter].WonLevel(12))
					return LevelStatus.AVAILABLE;
				else
					return LevelStatus.LOCKED;
			
			// The Bombardment of Boz Pity
			case 14:
				if(PlayerSession.characterPrg[PlayerSession.selectedCharacter].WonLevel(11) &&
				   PlayerSession.characterPrg[PlayerSession.selectedCharacter].WonLevel(12))
					return LevelStatus.AVAILABLE;
				else
					return LevelStatus.LOCKED;
			
			// Rescue Count Dooku
			case 15:
				if(PlayerSession.characterPrg[PlayerSession.selectedCharacter].WonLevel(13) &&
				   PlayerSession.characterPrg[PlayerSession.selectedCharacter].WonLevel(14))
					return LevelStatus.AVAILABLE;
				else
					return LevelStatus.LOCKED;
			
			default:
				return LevelStatus.LOCKED;
		}
	}
	
	/// <summary>
	/// Removes only the override; the level can still become available through the win rules.
	/// </summary>
	public static void LockLevel(int levelNum)
	{
		_debugLevelUnLock[levelNum - 1] = false;
	}
	
	public static void UnlockLevel(int levelNum)
	{
		_debugLevelUnLock[levelNum - 1] = true;
	}
}

public class UnlockFlag
{
	/// <summary>
	/// Each value indexes PlayerSession's flag array, so it must be below TOTAL_NB_UNLOCKS, which
	/// sizes that array. NONE is outside that range and cannot be passed to SetUnlockFlag.
	/// </summary>
	public const int NONE                    = -1;
	
	
	public const int NEW_HIGH_SCORE          = 0;
	public const int GOLD_BRICK_TAKEN        = 1;
	public const int CHAR_UNLOCKED           = 2;
	public const int LEVEL_UNLOCKED          = 3;
	public const int RANK_UPDATED            = 4;
	
	public const int TOTAL_NB_UNLOCKS        = 5;
}

public class PlayerSession
{
	/// <summary>
	/// Starts at 1, but Clear sets it to -1, which GetLevelStatus and GetCharacterJustWon treat as
	/// no selection.
	/// </summary>
	public static int selectedCharacter = 1;
	/// <summary>
	/// Slots stay null until Clear fills them; IsLoaded checks slot 0 for that.
	/// </summary>
	public static CharacterProgress[] characterPrg = new CharacterProgress[NUM_CHARS];
	public static int currentPlayingLevel;
	/// <summary>
	/// Null until Clear runs, so setting or reading a flag before then throws.
	/// </summary>
	private static bool[] unlockFlags; 
	private static int lastCharUnlocked;
	private static int lastLevelUnlocked;
	
	private static int[] lastLevelsUnlocked;
	
	public const int NUM_CHARS = 4;
	public const int MAX_LEVEL = 15;
	
	private static int _curCharId;
	
	/// <summary>
	/// Resets the selection, unlock tracking and level overrides, then builds fresh progress for
	/// every character and applies each one's starting skill values. ParseXMLData writes into these
	/// objects, so Clear must run before a save is loaded.
	/// </summary>
	public static void Clear()
	{
		selectedCharacter = -1;
		
		lastCharUnlocked  = -1;
		lastLevelUnlocked = 0;
		
		unlockFlags = new bool[UnlockFlag.TOTAL_NB_UNLOCKS];
		
		for(int i = 0; i < unlockFlags.Length; i++)
			unlockFlags[i] = false;
		
		LevelUnLockRules.Init();

		for(int i = 0; i < NUM_CHARS; i++)
		{
			characterPrg[i] = new CharacterProgress(i);
		}
		
		// setting some defaults
		characterPrg[(int)CharacterType.OBI_WAN].SetDefaultSkills(InitPointsValues.ZERO,
															      InitPointsValues.NORMAL,
															      InitPointsValues.ZERO,
															      InitPointsValues.INCR);
		
		characterPrg[(int)CharacterType.YODA].SetDefaultSkills(InitPointsValues.MORE,
															   InitPointsValues.NORMAL,
															   InitPointsValues.ZERO,
															   InitPointsValues.ZERO);
		
		characterPrg[(int)CharacterType.CAPTAIN_REX].SetDefaultSkills(InitPointsValues.NORMAL,
															          InitPointsValues.NORMAL,
															          InitPointsValues.ZERO,
															          InitPointsValues.INCR/2);
		
		characterPrg[(int)CharacterType.GENERAL_GRIEVOUS].SetDefaultSkills(InitPointsValues.NORMAL,
															               InitPointsValues.NORMAL,
															               InitPointsValues.INCR/2,
															               InitPointsValues.ZERO);
	}
	
	public static bool IsLoaded()
	{
		return characterPrg[0] != null;
	}
	
	private enum ParseStatus
	{
		NONE = 0,
		CHAR_PRG,
		LVL_PRG
	}
    /// <summary>
    /// Concatenates each character's own XML inside a single playerPrg root; the entries must
    /// exist, so call this after Clear.
    /// </summary>
    public static string GetXMLState()
	{
		string ret = "<playerPrg>";
		
		for(int i = 0; i < characterPrg.Length; i++)
		{
    		ret += characterPrg[i].GetXMLState();
		}
		
		ret += "</playerPrg>";
		
		return ret;
	}
	
    /// <summary>
    /// Rebuilds progress from the format written by GetXMLState, updating the objects that Clear
    /// created. A null string is logged and leaves those objects unchanged.
    /// </summary>
    public static void ParseXMLData(string xmlData)
    {
		_curCharId = -1;
		
		if(xmlData == null)
		{
			Debug.Log ("No info in the player session");
			return;
		}
		
		System.IO.TextReader tr = new System.IO.StringReader(xmlData);
        XmlTextReader reader = new XmlTextReader(tr);
		// With no resolver, external entities and DTDs referenced by the data are not fetched.
		reader.XmlResolver = null;
		
		Hashtable attributes = new Hashtable();
		
        while (reader.Read())
        {
			string elementName = reader.Name;
			
            switch(reader.NodeType)
            {
            	case XmlNodeType.Element: // The node is an element.
					// The table is cleared only for elements that carry attributes, so an element
					// without any still sees the previous element's values.
					if (reader.HasAttributes)
					{
						// Empty the hash table
						attributes.Clear();
						
						for (int i = 0; i < reader.AttributeCount; i++)
						{
							reader.MoveToAttribute(i);
							attributes.Add(reader.Name, reader.Value);
						}
					}
					switch(elementName)
					{
						case "playerPrg":
							break;
				
						case "charPrg":
							// A charPrg element sets the character that the following lvl elements
							// belong to, and starting from -1 means lvl elements before any
							// charPrg are ignored. An out-of-range id is logged, and the lvl
							// elements after it are skipped as well; an id that is not a number
							// throws FormatException.
							_curCharId = Convert.ToInt32(attributes["id"]);
							
							if(_curCharId >= 0 && _curCharId < characterPrg.Length)
								characterPrg[_curCharId].SetAtts (attributes);
							else
								Debug.Log(string.Format("Error Parsing the PlayerSession XML Data: " +
									                    "CharId is not valid ({0})", _curCharId));
							break;
						
						case "lvl":
							if(_curCharId >= 0 && _curCharId < characterPrg.Length)
								characterPrg[_curCharId].SetLevelAtts (attributes);
							
							break;
					}
					
					break;
				case XmlNodeType.EndElement:
					break;
            }
        }
		
		reader.Close();
		tr.Close();
    }
	
	/// <summary>
	/// Two character ids map to REPUBLIC; every other value, including -1, maps to SEPARATIST.
	/// </summary>
	public static Team GetSelectedCharacterTeam()
	{
		if(selectedCharacter == (int)CharacterType.OBI_WAN ||
		   selectedCharacter == (int)CharacterType.YODA)
			return Team.REPUBLIC;
		else
			return Team.SEPARATIST;
	}
	
	public static Team GetCharacterTeam(int charNum)
	{
		if(charNum == (int)CharacterType.OBI_WAN ||
		   charNum == (int)CharacterType.YODA)
			return Team.REPUBLIC;
		else
			return Team.SEPARATIST;
	}
	
	/// <summary>
	/// Two characters are available unconditionally. Each of the other two depends on WonLevels(1,
	/// 7) for its paired character's progress, and any other id is unavailable.
	/// </summary>
	public static bool IsCharacterAvailable(int charNum)
	{
		// Obi-Wan and Captain Rex
		if(charNum == (int)CharacterType.OBI_WAN ||
		   charNum == (int)CharacterType.CAPTAIN_REX)
			return true;
		
		// Yoda
		if(charNum == (int)CharacterType.YODA)
		{
			CharacterProgress chr = characterPrg[(int)CharacterType.OBI_WAN];
			return chr.WonLevels(1, 7);
		}
		
		// General Grievous
		if(charNum == (int)CharacterType.GENERAL_GRIEVOUS)
		{
			CharacterProgress chr = characterPrg[(int)CharacterType.CAPTAIN_REX];
			return chr.WonLevels(1, 7);
		}
		
		return false;
	}
	
	/// <summary>
	/// CommitLevelScore uses the stored value directly as the levelProgress index.
	/// </summary>
	public static void SetCurrentPlayingLevel(int levelNum)
	{
		currentPlayingLevel = levelNum;
	}
	
	public static int GetCurrentPlayingLevel()
	{
		return currentPlayingLevel;
	}
	
	/// <summary>
	/// Requires a selected character (not -1) and a valid currentPlayingLevel index.
	/// </summary>
	public static void CommitLevelScore()
	{
		characterPrg[selectedCharacter].levelProgress[currentPlayingLevel].CommitScore();
	}
	
	public static void SetUnlockFlag(int flag)
	{
		unlockFlags[flag] = true;
	}
	
	public static void ClearUnlockFlag(int flag)
	{
		unlockFlags[flag] = false;
	}
	
	/// <summary>
	/// Works in two passes: it counts the set flags from GOLD_BRICK_TAKEN upward, then copies their
	/// values in ascending order and clears them, so each unlock is returned only once. With
	/// GOLD_BRICK_TAKEN and LEVEL_UNLOCKED set, the result is {1, 3}; with no flags set, it is
	/// null. NEW_HIGH_SCORE is skipped and left as it is for IsThereANewHighscore.
	/// </summary>
	public static int[] GetUnlockArray()
	{
		int arrSize = 0;
		for(int i = UnlockFlag.GOLD_BRICK_TAKEN; i < unlockFlags.Length; i++)
			if(unlockFlags[i]) arrSize++;
		
		if(arrSize == 0)
			return null;
			
		int[] unlockedArray = new int[arrSize];
		int unlockDetect = 0;
		
		for(int i = UnlockFlag.GOLD_BRICK_TAKEN; i < unlockFlags.Length; i++)
		{
			// Detect and store the unlocked values
			if(unlockFlags[i])
			{
				unlockedArray[unlockDetect++] = i;
				
				// Clear the flag
				unlockFlags[i] = false;
			}	
		}
		
		return unlockedArray;
	}
	
	public static bool IsThereANewHighscore()
	{
		return unlockFlags[UnlockFlag.NEW_HIGH_SCORE];
	}

	public static int GetLastCharacterUnlock()
	{
		return lastCharUnlocked;
	}
	
	public static void SetLastCharacterUnlock(int charNum)
	{
		lastCharUnlocked = charNum;
	}
	
	/// <summary>
	/// After Clear this is 0, meaning no level has been recorded.
	/// </summary>
	public static int GetLastLevelUnlock()
	{
		return lastLevelUnlocked;
	}
	
	public static int[] GetLastLevelsUnlock()
	{
		return lastLevelsUnlocked;
	}
	
	public static void SetLastLevelUnlock(int lvlNum)
	{
		lastLevelUnlocked = lvlNum;
	}
	
	/// <summary>
	/// Copies the values, so later changes to the caller's array do not reach the stored list.
	/// </summary>
	public static void SetLastLevelsUnlock(int[] lvlsNum)
	{
		lastLevelsUnlocked = new int[lvlsNum.Length];
		
		for(int i = 0; i < lvlsNum.Length; i++)
			lastLevelsUnlocked[i] = lvlsNum[i];
	}
	
	/// <summary>
	/// Sums the stored best score of each level across all characters; each levelProgress array
	/// must hold at least MAX_LEVEL entries.
	/// </summary>
	public static int GetTotalScore()
	{
		int totalScore = 0;
		for(int cIdx = 0; cIdx < NUM_CHARS; cIdx++)
			for(int i = 0; i < MAX_LEVEL; i++)
				totalScore += characterPrg[cIdx].levelProgress[i].levelScore;

		return totalScore;
	}

	/// <summary>
	/// A plain mean over the characters: 1.0, 0.5, 0 and 0 give 0.375.
	/// </summary>
	public static float GetTotalProgress()
	{
		float curTotalProgress = 0;
		for(int cIdx = 0; cIdx < NUM_CHARS; cIdx++)
			curTotalProgress += characterPrg [cIdx].r2d2Progress;
		
		return curTotalProgress / (float)NUM_CHARS;
	}
	
	/// <summary>
	/// GetAchievementType gives NONE for levels that are not won, so only won levels are counted,
	/// using the counts stored with their best score.
	/// </summary>
	public static int GetGoldAchievements()
	{
		int achievements = 0;
		for(int cIdx = 0; cIdx < NUM_CHARS; cIdx++)
			for(int i = 0; i < MAX_LEVEL; i++)
				if(characterPrg[cIdx].levelProgress[i].GetAchievementType() == AchievementType.GOLD)
					achievements++;

		return achievements;		
	}
	
	public static int GetSilverAchievements()
	{
		int achievements = 0;
		for(int cIdx = 0; cIdx < NUM_CHARS; cIdx++)
			for(int i = 0; i < MAX_LEVEL; i++)
				if(characterPrg[cIdx].levelProgress[i].GetAchievementType() == AchievementType.SILVER)
					achievements++;

		return achievements;		
	}
	
	public static int GetBronzeAchievements()
	{
		int achievements = 0;
		for(int cIdx = 0; cIdx < NUM_CHARS; cIdx++)
			for(int i = 0; i < MAX_LEVEL; i++)
				if(characterPrg[cIdx].levelProgress[i].won && 
				   characterPrg[cIdx].levelProgress[i].GetAchievementType() == AchievementType.BRONZE)
					achievements++;

		return achievements;		
	}
	
	/// <summary>
	/// The -1 check keeps the array from being indexed when no character is selected.
	/// </summary>
	public static int GetCharacterJustWon()
	{
		if(selectedCharacter != -1 &&
		   characterPrg[selectedCharacter].JustWonAllTheGame())
			return selectedCharacter;
		else
			return -1;
	}
}
