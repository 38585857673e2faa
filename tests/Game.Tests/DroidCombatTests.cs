using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Droids fighting: a droid's shots hitting the hero in a started level, the hero's swinging saber
/// sending a shot back into the droid, and a super droid shot down by an allied trooper.
/// </summary>
public class DroidCombatTests
{
	/// <summary>
	/// A droid in combat at an offset from the hero in the level's room, counted among the room's
	/// characters as the room start counts them.
	/// </summary>
	static DroidStateMaster Fighter(PlayerStateMaster hero, string name, Vector3 offset, Team team = Team.SEPARATIST)
	{
		Engine.BeginScene();
		DroidStateMaster droid = DroidTests.Droid(name, hero.transform.position + offset, team, "Combat");
		Engine.EndScene();
		((CharacterManager)GameObject.Find("Managers").GetComponent(typeof(CharacterManager))).PopulateCharacterList();
		Host.Frames(1);
		return droid;
	}

	static bool Until(Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds / Engine.frameStep && !done(); i++)
			Host.Frames(1);
		return done();
	}

	[Fact]
	public void ADroidInCombatShootsTheHero_EachHitTakesTheShotsDamageOffTheHudEnergy()
	{
		PlayerStateMaster hero = new LevelPlayTests().StartLevel();
		DroidStateMaster droid = Fighter(hero, "Battle Droid", new Vector3(4, 0, 0));
		GuiTexture energy = (GuiTexture)GameObject.Find("Energy").GetComponent(typeof(GuiTexture));

		// The first shot leaves at once and flies 3.5 units at 5 units/s.
		Assert.False(Until(() => hero.lifeEnergy < 100, 0.6f));
		Assert.True(Until(() => hero.lifeEnergy < 100, 0.3f));
		Assert.Equal(85, hero.lifeEnergy);
		Host.Wait(0.5f);
		Assert.Equal(170, energy.width);

		Host.Wait(3);
		Assert.Equal("Combat", droid.GetState());
		Assert.InRange(hero.lifeEnergy, 40, 70);
		Assert.Equal(0, (100 - hero.lifeEnergy) % 15);
		Assert.Equal(hero.lifeEnergy * 2, energy.width);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheSwingingSaberSendsAShotItFacesBackIntoTheDroid_AimedTrueWithTheReflectionUpgradeAtItsTop()
	{
		PlayerStateMaster hero = new LevelPlayTests().StartLevel();
		// This hero starts with the laser-reflection upgrade at its top level: 0.99 aims the shot
		// back within half a degree of the droid.
		Assert.Equal(2, PlayerSession.characterPrg[PlayerSession.selectedCharacter].laserRefHitUpgrades);
		DroidStateMaster droid = Fighter(hero, "Battle Droid", new Vector3(4, 0, 0));
		BattleDroid avatar = DroidTests.Avatar(droid);

		// Swinging with his back to the droid, the hero takes its first shot; facing it, he sends
		// the next one back, and it takes no energy.
		Engine.frameStep = 0.02f;
		int frame = 0;
		hero.transform.eulerAngles = new Vector3(0, -90, 0);
		Assert.True(Until(() => { Input.SetAxis("Attack", frame++ % 2); return hero.lifeEnergy < 100; }, 2));
		Assert.Equal(100, avatar.GetEnergy());
		hero.transform.eulerAngles = new Vector3(0, 90, 0);
		bool hit = Until(() => { Input.SetAxis("Attack", frame++ % 2); return avatar.GetEnergy() < 100; }, 4);
		Input.SetAxis("Attack", 0);
		Engine.frameStep = 0.05f;
		Assert.True(hit);
		// Shots take four times their damage on droids.
		Assert.Equal(100 - 4 * 15, avatar.GetEnergy());
		Assert.Equal("Hitted", droid.GetState());
		Assert.Equal(85, hero.lifeEnergy);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ASuperDroidTakesAnAlliedTroopersShotsAndFalls_CountingAsASuperEnemy()
	{
		PlayerStateMaster hero = new LevelPlayTests().StartLevel();
		// A super droid is a battle droid of the Super type.
		DroidStateMaster super = Fighter(hero, "Super Battle Droid", new Vector3(4, 0, 0));
		super.droidType = DroidStateMaster.DroidType.Super;
		DroidStateMaster trooper = Fighter(hero, "Trooper", new Vector3(4, 0, -4), Team.REPUBLIC);
		trooper.npcType = DroidStateMaster.NPCType.Trooper;
		BattleDroid avatar = DroidTests.Avatar(super);

		// The trooper's first shot flies 3.5 units at 5 units/s; the super droid shoots at the
		// hero, the first enemy on its list.
		Assert.True(Until(() => avatar.GetEnergy() < 100, 1));
		Assert.Equal(100 - 4 * 15, avatar.GetEnergy());
		Assert.Equal("Hitted", super.GetState());

		Assert.True(Until(() => super.GetState() == "Death", 1.5f));
		Assert.True(CharacterManager.IsDead(super.parentGO));
		Assert.Equal(100, DroidTests.Avatar(trooper).GetEnergy());
		Assert.Equal(1, ScoreManager.GetTotalEnemiesKilledCount());
		StringWriter log = new StringWriter();
		TextWriter output = Engine.Output;
		Engine.Output = log;
		ScoreManager.DumpScore();
		Engine.Output = output;
		Assert.Contains("Basic: 0 Blue: 0 Red: 0 Super: 1", log.ToString());
		Assert.Empty(Engine.Exceptions);
	}
}
