/*
 * Holds one character's progress: bricks still to assign, seven skill upgrade counts and a record
 * for each of 15 levels. Each skill has a confirmed count and an NC count. The Inc methods spend a
 * brick into the NC count, the Dec methods refund only from it, and ConfirmSkills or CancelSkills
 * then keep or undo all NC counts together. The public skill properties report the sum, which the
 * Inc methods keep at MAX_UPGRADE_STEPS or below. GetXMLState writes these sums and the level
 * records as XML, SetAtts and SetLevelAtts read parsed attributes back, and rank and progress
 * values are derived from the level records.
 */
using UnityEngine;
using System;
using System.Collections;

public class CharacterProgress
{
	/// <summary>
	/// Decides the team (see GetTeam) and is written as the id attribute.
	/// </summary>
	private int			characterId;
	/// <summary>
	/// Upper bound that every Inc method checks against confirmed plus NC steps for one skill.
	/// </summary>
	private	const int		MAX_UPGRADE_STEPS = 2;
	
	/// <summary>
	/// Spent by each Inc and refunded by each Dec and by CancelSkills.
	/// </summary>
	public int		bricksToAssign;
	/// <summary>
	/// Fifteen entries indexed from zero; methods that take a level number subtract one.
	/// </summary>
	public LevelProgress[]	levelProgress;
	
	//////////////////////////
	// Player Skills
	//////////////////////////
	
	// LifeEnergy
	private int			_lifeEnergyUpgrades;
	/// <summary>
	/// The NC counters are the only part that Dec and CancelSkills can take back.
	/// </summary>
	private int			_lifeEnergyUpgradesNC;
	
	// Jump
	private int			_jumpUpgrades;
	private int			_jumpUpgradesNC;
	
	// Damage
	private int			_damageUpgrades;
	private int			_damageUpgradesNC;
	
	// LaserRefHit
	private int			_laserRefHitUpgrades;
	private int			_laserRefHitUpgradesNC;
	
	// forceDamage
	private int					_forceDamageUpgrades;
	private int					_forceDamageUpgradesNC;

	// forceHitRadious
	private int					_forceHitRadiusUpgrades;
	private int					_forceHitRadiusUpgradesNC;

	// forceChargeSpeed
	private int					_forceChargeSpeedUpgrades;
	private int					_forceChargeSpeedUpgradesNC;
	
	public CharacterProgress(int charId)
	{
		characterId = charId;
		
		// Only the life energy NC counter is set here; the other NC counters start at zero because
		// int fields default to zero.
		_lifeEnergyUpgrades = 0;
		_lifeEnergyUpgradesNC = 0;
		_jumpUpgrades = 0;
		_damageUpgrades = 0;
		_laserRefHitUpgrades = 0;
		_forceDamageUpgrades = 0;
		_forceHitRadiusUpgrades = 0;
		_forceChargeSpeedUpgrades = 0;
				
		Team team;
		// Same team rule as GetTeam; each level record is built for that team and its index.
		if (characterId == (int)CharacterList.JEDI || characterId == (int)CharacterList.OBI_WAN)
		{
			team = Team.REPUBLIC;
		}
		else
		{
			team = Team.SEPARATIST;
		}
		
		levelProgress = new LevelProgress[15];
		for (int i=0; i<levelProgress.Length; ++i)
		{
			levelProgress[i] = new LevelProgress(team, i);
		}
	}
	
	
	/////////////////////////////////////
	// lifeEnergyUpgrades
	/////////////////////////////////////
	public int lifeEnergyUpgrades
	{
		// Includes NC steps, so the value read or saved already counts unconfirmed upgrades.
		get	{return _lifeEnergyUpgrades + _lifeEnergyUpgradesNC;}
	}
	public bool CanLifeEnergyDec()
	{
		return _lifeEnergyUpgradesNC > 0;
	}
	public bool CanLifeEnergyInc()
	{
		// Example: confirmed 1, NC 0 and 3 bricks give true; after one LifeEnergyInc the sum is 2,
		// so it turns false although 2 bricks remain.
		return (_lifeEnergyUpgrades + _lifeEnergyUpgradesNC < MAX_UPGRADE_STEPS && bricksToAssign > 0);
	}
	public bool LifeEnergyDec()
	{
		// Only NC steps are undone; confirmed upgrades cannot be refunded.
		if (_lifeEnergyUpgradesNC > 0)
		{
			_lifeEnergyUpgradesNC --;
			bricksToAssign ++;
			return true;
		}
		return false;
	}		
	public bool LifeEnergyInc()
	{
		// Same test as CanLifeEnergyInc; on success, one brick moves into an NC step.
		if (_lifeEnergyUpgrades + _lifeEnergyUpgradesNC < MAX_UPGRADE_STEPS && bricksToAssign > 0)
		{
			_lifeEnergyUpgradesNC ++;
			bricksToAssign -= 1;
			return true;
		}
		return false;
	}		

	/////////////////////////////////////
	// jumpUpgrades
	/////////////////////////////////////
	public int jumpUpgrades	
	{
		// Same pattern as life energy, and likewise for the five skills below: the sum is capped
		// at two through the Inc method, and only NC steps can be refunded.
		get	{return _jumpUpgrades + _jumpUpgradesNC;}
	}
	public bool CanJumpDec()
	{
		return _jumpUpgradesNC > 0;
	}
	public bool CanJumpInc()
	{
		return (_jumpUpgrades + _jumpUpgradesNC < MAX_UPGRADE_STEPS && bricksToAssign > 0);
	}
	public bool JumpDec()
	{
		if (_jumpUpgradesNC > 0)
		{
			_jumpUpgradesNC --;
			bricksToAssign ++;
			return true;
		}
		return false;
	}
	public bool JumpInc()
	{
		if (_jumpUpgrades + _jumpUpgradesNC < MAX_UPGRADE_STEPS && bricksToAssign > 0)
		{
			_jumpUpgradesNC ++;
			bricksToAssign -= 1;
			return true;
		}
		return false;
	}

	/////////////////////////////////////
	// damageUpgrades
	/////////////////////////////////////
	public int damageUpgrades	
	{
		get	{return _damageUpgrades + _damageUpgradesNC;}
	}
	public bool CanDamageDec()
	{
		return _damageUpgradesNC > 0;
	}
	public bool CanDamageInc()
	{
		return (_damageUpgrades + _damageUpgradesNC < MAX_UPGRADE_STEPS && bricksToAssign > 0);
	}
	public bool DamageDec()
	{
		if (_damageUpgradesNC > 0)
		{
			_damageUpgradesNC --;
			bricksToAssign ++;
			return true;
		}
		return false;
	}		
	public bool DamageInc()
	{
		if (_damageUpgrades + _damageUpgradesNC < MAX_UPGRADE_STEPS && bricksToAssign > 0)
		{
			_damageUpgradesNC ++;
			bricksToAssign -= 1;
			return true;
		}
		return false;
	}		

	/////////////////////////////////////
	// laserRefHitUpgrades
	/////////////////////////////////////
	public int laserRefHitUpgrades	
	{
		get	{return _laserRefHitUpgrades + _laserRefHitUpgradesNC;}
	}
	public bool CanLaserRefHitDec()
	{
		return _laserRefHitUpgradesNC > 0;
	}
	public bool CanLaserRefHitInc()
	{
		return (_laserRefHitUpgrades + _laserRefHitUpgradesNC < MAX_UPGRADE_STEPS && bricksToAssign > 0);
	}
	public bool LaserRefHitDec()
	{
		if (_laserRefHitUpgradesNC > 0)
		{
			_laserRefHitUpgradesNC --;
			bricksToAssign ++;
			return true;
		}
		return false;
	}		
	public bool LaserRefHitInc()
	{
		if (_laserRefHitUpgrades + _laserRefHitUpgradesNC < MAX_UPGRADE_STEPS && bricksToAssign > 0)
		{
			_laserRefHitUpgradesNC ++;
			bricksToAssign -= 1;
			return true;
		}
		return false;
	}		


	/////////////////////////////////////
	// forceDamageUpgrades
	/////////////////////////////////////
	public int forceDamageUpgrades	
	{
		get	{return _forceDamageUpgrades + _forceDamageUpgradesNC;}
	}
	public bool CanForceDamageDec()
	{
		return _forceDamageUpgradesNC > 0;
	}
	public bool CanForceDamageInc()
	{
		return (_forceDamageUpgrades + _forceDamageUpgradesNC < MAX_UPGRADE_STEPS && bricksToAssign > 0);
	}
	public bool ForceDamageDec()
	{
		if (_forceDamageUpgradesNC > 0)
		{
			_forceDamageUpgradesNC --;
			bricksToAssign ++;
			return true;
		}
		return false;
	}		
	public bool ForceDamageInc()
	{
		if (_forceDamageUpgrades + _forceDamageUpgradesNC < MAX_UPGRADE_STEPS && bricksToAssign > 0)
		{
			_forceDamageUpgradesNC ++;
			bricksToAssign -= 1;
			return true;
		}
		return false;
	}		

	/////////////////////////////////////
	// Mace's forceHitRadiusUpgrades
	/////////////////////////////////////
	public int forceHitRadiusUpgrades	
	{
		get	{return _forceHitRadiusUpgrades + _forceHitRadiusUpgradesNC;}
	}
	public bool CanForceHitRadiusDec()
	{
		return _forceHitRadiusUpgradesNC > 0;
	}
	public bool CanForceHitRadiusInc()
	{
		return (_forceHitRadiusUpgrades + _forceHitRadiusUpgradesNC < MAX_UPGRADE_STEPS && bricksToAssign > 0);
	}
	public bool ForceHitRadiusDec()
	{
		if (_forceHitRadiusUpgradesNC > 0)
		{
			_forceHitRadiusUpgradesNC --;
			bricksToAssign ++;
			return true;
		}
		return false;
	}		
	public bool ForceHitRadiusInc()
	{
		if (_forceHitRadiusUpgrades + _forceHitRadiusUpgradesNC < MAX_UPGRADE_STEPS && bricksToAssign > 0)
		{
			_forceHitRadiusUpgradesNC ++;
			bricksToAssign -= 1;
			return true;
		}
		return false;
	}		

	/////////////////////////////////////
	// Yoda's forceChargeSpeedUpgrades	
	/////////////////////////////////////
	public int forceChargeSpeedUpgrades	
	{
		get	{return _forceChargeSpeedUpgrades + _forceChargeSpeedUpgradesNC;}
	}
	
	public bool CanForceChargeSpeedDec()
	{
		return _forceChargeSpeedUpgradesNC > 0;
	}
	
	public bool CanForceChargeSpeedInc()
	{
		return (_forceChargeSpeedUpgrades + _forceChargeSpeedUpgradesNC < MAX_UPGRADE_STEPS && bricksToAssign > 0);
	}
	
	public bool ForceChargeSpeedDec()
	{
		if (_forceChargeSpeedUpgradesNC > 0)
		{
			_forceChargeSpeedUpgradesNC --;
			bricksToAssign ++;
			return true;
		}
		return false;
	}		
	
	public bool ForceChargeSpeedInc()
	{
		if (_forceChargeSpeedUpgrades + _forceChargeSpeedUpgradesNC < MAX_UPGRADE_STEPS && bricksToAssign > 0)
		{
			_forceChargeSpeedUpgradesNC ++;
			bricksToAssign -= 1;
			return true;
		}
		return false;
	}		

	/////////////////////////////////////
	// Miscelaneous
	/////////////////////////////////////
	public void ConfirmSkills()
	{
		// Folds NC steps into the confirmed counts; the bricks were already spent by the Inc
		// calls, so bricksToAssign stays as it is.
		_lifeEnergyUpgrades += _lifeEnergyUpgradesNC;
		_jumpUpgrades += _jumpUpgradesNC;
		_damageUpgrades += _damageUpgradesNC;
		_laserRefHitUpgrades += _laserRefHitUpgradesNC;
		_forceDamageUpgrades += _forceDamageUpgradesNC;
		_forceHitRadiusUpgrades += _forceHitRadiusUpgradesNC;
		_forceChargeSpeedUpgrades += _forceChargeSpeedUpgradesNC;
		
		_lifeEnergyUpgradesNC = 0;
		_jumpUpgradesNC = 0;
		_damageUpgradesNC = 0;
		_laserRefHitUpgradesNC = 0;
		_forceDamageUpgradesNC = 0;
		_forceHitRadiusUpgradesNC = 0;
		_forceChargeSpeedUpgradesNC = 0;
	}
	
	public void CancelSkills()
	{
		// Refunds one brick per NC step across all seven skills; for example, 1 jump and 2 damage
		// NC steps return 3 bricks.
		bricksToAssign += _lifeEnergyUpgradesNC + 
							_jumpUpgradesNC + 
							_damageUpgradesNC + 
							_laserRefHitUpgradesNC +
							_forceDamageUpgradesNC +
							_forceHitRadiusUpgradesNC +
							_forceChargeSpeedUpgradesNC;
		_lifeEnergyUpgradesNC = 0;
		_jumpUpgradesNC = 0;
		_damageUpgradesNC = 0;
		_laserRefHitUpgradesNC = 0;
		_forceDamageUpgradesNC = 0;
		_forceHitRadiusUpgradesNC = 0;
		_forceChargeSpeedUpgradesNC = 0;
	}		
	
	public bool AreThereSkillsToConfirm()
	{
		// True when any skill has an NC step waiting for ConfirmSkills or CancelSkills.
		return _lifeEnergyUpgradesNC + 
				_jumpUpgradesNC + 
				_damageUpgradesNC + 
				_laserRefHitUpgradesNC +
				_forceDamageUpgradesNC +
				_forceHitRadiusUpgradesNC +
				_forceChargeSpeedUpgradesNC > 0;
	}
	
	/// <summary>
	/// Sets only the four confirmed base counts; the three force counts and all NC counts keep
	/// their values.
	/// </summary>
	public void SetDefaultSkills(int le, int jump, int dmg, int lrh)
	{
		_lifeEnergyUpgrades = le;
		_jumpUpgrades = jump;
		_damageUpgrades = dmg;
		_laserRefHitUpgrades = lrh;
	}
	public Team GetTeam()
	{
		Team team;
		// Only the JEDI and OBI_WAN ids are REPUBLIC; every other id is SEPARATIST.
		if (characterId == (int)CharacterList.JEDI || characterId == (int)CharacterList.OBI_WAN)
		{
			team = Team.REPUBLIC;
		}
		else
		{
			team = Team.SEPARATIST;
		}
		return team;
	}
	public bool WonLevel(int levelNum)
	{
		// Level numbers run from 1 to 15, so 1 maps to index 0; values outside that range index
		// outside the array.
		int levelIndex = levelNum - 1;
		return levelProgress[levelIndex].won;
	}
	public int GetWonLevelCount()
	{
		int wonLevels = 0;
		// Counts won flags over all 15 records.
		for (int i=0; i<15; i++)
		{
			if (levelProgress[i].won)
			{
				wonLevels++;
			}
		}
		return wonLevels;
	}
	public bool WonLevels(int minLevel, int maxLevel)
	{
		// Both bounds are inclusive level numbers: WonLevels(1,3) checks indexes 0, 1 and 2. A
		// range with min greater than max returns true.
		for (int i=minLevel; i <= maxLevel; i++)
		{
			if (!levelProgress[i-1].won)
			{
				return false;
			}
		}
		return true;
	}
	public void SetLevelWon(int levelNum)
	{
		int levelIndex = levelNum - 1;
		levelProgress[levelIndex].won = true;
	}
	public bool WonCurrentRelease()
	{
		// This method and JustWonAllTheGame both look only at level 15 and its first-time win.
		return levelProgress[14].WonForFirstTime();
	}
	public bool JustWonAllTheGame()
	{
		return levelProgress[14].WonForFirstTime();
	}
	public string GetRankName()
	{
		// Checked from the highest rank down, so only the highest qualifying level counts: a
		// character who won levels 1, 3 and 5 but not 7 gets SENTINEL. Only levels 1, 3, 5, 7, 9
		// and 13 affect the result.
		if (WonLevel(13))
		{
			return Strings.Get(StringConsts.MASTER);
		}
		if (WonLevel(9))
		{
			return Strings.Get(StringConsts.CHAMPION);
		}
		if (WonLevel(7))
		{
			return Strings.Get(StringConsts.KNIGHT);
		}		
		if (WonLevel(5))
		{
			return Strings.Get(StringConsts.SENTINEL);
		}		
		if (WonLevel(3))
		{
			return Strings.Get(StringConsts.GUARDIAN);
		}		
		if (WonLevel(1))
		{
			return Strings.Get(StringConsts.WARRIOR);
		}
		return Strings.Get(StringConsts.INITIATE);
	}
	
	public string GetRankPrefix()
	{
		int GoldLevelCount = 0;
		for (int i=0; i<15; i++)
		{
			if (levelProgress[i].GetAchievementType() == AchievementType.GOLD)
			{
				GoldLevelCount ++;
			}
		}
		// 13 or more gold levels give GRAND, 6 to 12 give HIGH, and fewer than 6 give LORD.
		if (GoldLevelCount >= 13)
		{
			return Strings.Get(StringConsts.GRAND);
		}
		else if (GoldLevelCount >= 6)
		{
			return Strings.Get(StringConsts.HIGH);			
		}
		return Strings.Get(StringConsts.LORD);
	}

	public float r2d2Progress
	{
		get
		{
			// Fraction of the 15 levels won, from 0 to 1; for example, 6 won levels give 0.4.
			return (GetWonLevelCount() / 15.0f);
		}
	}
	
	public string GetXMLState()
	{
		// The upgrade attributes come from the summing properties, so NC steps are saved as if
		// they were confirmed. bricksToAssign already excludes them, so a reload keeps the totals
		// consistent.
		string str = String.Format("<charPrg id=\"{0}\" br=\"{1}\" " + 
											"lu=\"{2}\" ju=\"{3}\" du=\"{4}\" " +
											"lrhu=\"{5}\" fdu=\"{6}\" fhru=\"{7}\" fcsu=\"{8}\">",
									characterId, 
									bricksToAssign,
									lifeEnergyUpgrades,
									jumpUpgrades,
									damageUpgrades,
									laserRefHitUpgrades,
									forceDamageUpgrades,
									forceHitRadiusUpgrades,
									forceChargeSpeedUpgrades);
		
		// Each level appends its own XML inside the charPrg element.
		for (int i=0; i<levelProgress.Length; ++i)
		{
			str += levelProgress[i].GetXMLState();
		}
		
		str += "</charPrg>";
		
		return str;
	}

	public void SetAtts(System.Collections.Hashtable atts)
	{
		// Values go into the confirmed counts only, and NC counts are left as they are. A missing
		// key gives null from the Hashtable, which Convert.ToInt32 turns into 0.
		bricksToAssign = System.Convert.ToInt32(atts["br"]);
		_lifeEnergyUpgrades = System.Convert.ToInt32(atts["lu"]);
		_jumpUpgrades = System.Convert.ToInt32(atts["ju"]);
		_damageUpgrades = System.Convert.ToInt32(atts["du"]);
		_laserRefHitUpgrades = System.Convert.ToInt32(atts["lrhu"]);
		_forceDamageUpgrades = System.Convert.ToInt32(atts["fdu"]);
		_forceHitRadiusUpgrades = System.Convert.ToInt32(atts["fhru"]);
		_forceChargeSpeedUpgrades = System.Convert.ToInt32(atts["fcsu"]);
	}

	public void SetLevelAtts(System.Collections.Hashtable atts)
	{
		// Here id is the zero-based array index, unlike the level numbers used elsewhere; ids
		// outside 0 to 14 are ignored.
		int id = System.Convert.ToInt32(atts["id"]);
		if (id >= 0 && id < levelProgress.Length)
		{
			levelProgress[id].SetAtts(atts);
		}
	}
	
}
