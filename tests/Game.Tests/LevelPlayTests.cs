/*
 * Plays levels through the whole game, driven from outside as a player would. Begin resets the
 * engine, boots it, sends scene loads through a loader that records every name and builds only
 * rooms, builds the heroes, picks one and starts the level through the preloader; StartLevel then
 * clicks the objective popup away. Tests steer with Input axes or with Run's command strings, and
 * read results from the hero's state master, ScoreManager, the list of loaded scenes and the
 * joined text of what the GUI last drew. Static settings such as god mode, cheats and the session
 * are reset in Begin, as they outlive a test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Level play as the Player joins it: a level started as the lobby's briefing starts it, the
/// first room with the hero on its spawn point, the HUD, the pause menu and its cheat codes,
/// death and game over, the exit to the next room and mission complete; and, placed beside the
/// hero as a room would hold them, pickups, objectives and level mechanics.
/// </summary>
public class LevelPlayTests
{
	/// <summary>
	/// Engine output goes here from Begin on instead of the console.
	/// </summary>
	readonly StringWriter _log = new StringWriter();
	/// <summary>
	/// Every scene name the loader is asked for, in order; tests compare the whole list or read its
	/// last entry as the current scene.
	/// </summary>
	readonly List<string> _loaded = new List<string>();

	/// <summary>
	/// Boots the game, builds the heroes as the lobby does, selects a hero and starts the level as
	/// the briefing's Start does; returns once the first room is in place.
	/// </summary>
	PlayerStateMaster Begin(int level, int hero, bool tutorial)
	{
		Engine.Reset();
		Host.Boot(Host.DefaultSrc(1));
		Engine.Output = _log;
		// Rooms are built; the other scenes (splash, lobby, results) are only noted.
		Engine.SceneLoader = name =>
		{
			// Names are recorded before the room check, so splash, lobby, game over and mission
			// complete appear here even though they are not built.
			_loaded.Add(name);
			if (name.StartsWith("room_"))
				Scenes.Load(name);
		};
		// Scenes are taken as streamed already, so none waits on the preloader's bar.
		SceneMasterFG.Instance.simulateLevelLoading = false;
		// Static, so a setting left by an earlier test would let hits take no energy; the cheat
		// test turns it on only through the GOD code.
		ConfigParams.godMode = false;
		Host.Wait(2);
		Engine.BeginScene();
		Scenes.BuildCharacters();
		Engine.EndScene();
		PlayerSession.Clear();
		// The index picks the hero: 1 gives Anakin, whom the level start test finds by name.
		PlayerSession.selectedCharacter = hero;
		if (!tutorial)
			PlayerSession.characterPrg[Characters.ANAKIN].levelProgress[0].levelScore = 1;
		// Cheats are static too; clearing them keeps codes typed in one test from staying on in
		// the next.
		CheatMaster.ClearAllCheats();
		SceneMasterFG.ShowLoadLevelPreloader(level);
		// The lobby music fades out over 2 s first.
		Host.Wait(2.5f);
		// The hero spawned into the first room, not an object built here.
		return PlayerStateMaster.instance;
	}

	/// <summary>
	/// A level started, its objective popup acknowledged and the hero in control.
	/// </summary>
	internal PlayerStateMaster StartLevel(int level = 0, int hero = 1)
	{
		PlayerStateMaster psm = Begin(level, hero, false);
		// The popup comes 1 s after the room, and takes clicks half a second later.
		Host.Wait(2);
		// Click returns false when nothing of that name takes the click, so a popup that never
		// came fails here.
		Assert.True(Host.Click("ObjectiveOk"));
		// Three more seconds for the popup to close and control to pass to the hero.
		Host.Wait(3);
		Assert.False(psm.inputLocked);
		return psm;
	}

	static string Drawn()
	{
		// Texts are joined with "|", so a value between two bars, as "|3|", matches a whole label
		// and not a part of a longer one.
		return string.Join("|", Engine.GuiRecord.Select(i => i.Text));
	}

	internal static void Run(params string[] commands)
	{
		// Commands run in order, each in full before the next: "press", "release", "key", "type",
		// "click", "frames" and "wait" as the tests use them.
		foreach (string c in commands)
			Host.Execute(c);
	}

	/// <summary>
	/// Runs frames until done or the time is up; returns the hero's states on the way, in order.
	/// </summary>
	static List<int> PlayUntil(PlayerStateMaster hero, Func<bool> done, float seconds)
	{
		// The list starts with the current state and grows only when the state changes, so it
		// holds the distinct states in the order they came. done is checked after each frame; the
		// float bound runs up to the next whole frame count.
		List<int> states = new List<int> { hero.currentState.Name };
		for (int i = 0; i < seconds / Engine.frameStep; i++)
		{
			Host.Frames(1);
			if (states[states.Count - 1] != hero.currentState.Name)
				states.Add(hero.currentState.Name);
			if (done())
				break;
		}
		return states;
	}

	void Cheat(string code)
	{
		// After a wrong code the field stays open and takes the next one.
		if (!GuiPauseManager.instance.cheatsPanel.visible)
			Run("click CheatsButton", "frames 1");
		// Return submits the typed code.
		Run("type " + code, "key Return");
	}

	[Fact]
	public void LevelStart_TheFirstRoomHasTheHeroOnItsSpawnPoint_ThenTheTutorialTheObjectiveAndTheHud()
	{
		PlayerStateMaster hero = Begin(0, 1, true);

		// Only two loads: the splash, then the level's first room.
		Assert.Equal(new[] { Scenes.SPLASH, Levels.RoomsRep[0][0].name }, _loaded);
		Assert.Equal("Anakin", hero.name);
		Assert.Equal(-20f, hero.transform.position.x, 3);
		Assert.InRange(hero.transform.position.y, 1f, 1.1f);
		Assert.Contains(Strings.Get(StringConsts.FORCE_TEXT), Drawn());
		Assert.True(Host.Click(Strings.Get(StringConsts.CONTINUE)));
		Host.Wait(1);
		Assert.DoesNotContain(Strings.Get(StringConsts.FORCE_TEXT), Drawn());
		Assert.Contains(Strings.Get(StringConsts.MISSION_OBJECTIVE), Drawn());
		Assert.True(Host.Click("ObjectiveOk"));
		Host.Wait(3);

		Assert.False(hero.inputLocked);
		Assert.True(Options.optionsEnabled);
		Assert.DoesNotContain(Strings.Get(StringConsts.MISSION_OBJECTIVE), Drawn());
		// The timer counts down from 20:00, so a few seconds in it reads 19:5x; "|3|" is the lives
		// count.
		Assert.Contains("|3|", Drawn());
		Assert.Matches("19:5[0-9]", Drawn());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void Attacking_OnTheBeatChainsTheThreeHitsOfOneCombo()
	{
		PlayerStateMaster hero = StartLevel();
		ActionMatcher matcher = (ActionMatcher)hero.GetComponent(typeof(ActionMatcher));
		List<string> clips = new List<string>();
		// Attack goes down every other frame for at most 60 frames, and each new clip name ending
		// in "a" is kept once; a fourth would stop the loop early and fail the count.
		for (int i = 0; i < 60 && clips.Count < 4; i++)
		{
			Input.SetAxis("Attack", i % 2 == 0 ? 1 : 0);
			Host.Frames(1);
			if (matcher.currentAnimName.EndsWith("a") && !clips.Contains(matcher.currentAnimName))
				clips.Add(matcher.currentAnimName);
		}
		Input.SetAxis("Attack", 0);

		Assert.Equal(3, clips.Count);
		// The first 7 characters of the first clip name the combo; all three hits must share them.
		string chain = clips[0].Substring(0, 7);
		Assert.Equal(new[] { chain + "_1a", chain + "_2a", chain + "_3a" }, clips);
		PlayUntil(hero, () => hero.currentState.Name == PlayerStateMaster.IDLE, 5);
		Assert.Equal(PlayerStateMaster.IDLE, hero.currentState.Name);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void JumpAndAttackTogetherIsTheForce_AttackInTheAirIsTheAirAttack_ADoubleTappedArrowDashes()
	{
		PlayerStateMaster hero = StartLevel();

		// Both buttons go down on the same frame (typed presses come a frame apart).
		Input.SetAxis("Jump", 1);
		Input.SetAxis("Attack", 1);
		List<int> states = PlayUntil(hero, () => false, 3);
		Run("release Jump", "release Attack");
		Assert.Equal(new[] { PlayerStateMaster.IDLE, PlayerStateMaster.FORCE, PlayerStateMaster.IDLE }, states);

		// Jump is pressed first and attack three frames later, so the hero is airborne: the air
		// attack, not the Force.
		Run("press Jump 1", "release Jump", "frames 3", "press Attack 1", "release Attack");
		states = PlayUntil(hero, () => hero.currentState.Name == PlayerStateMaster.IDLE, 5);
		Assert.Equal(new[] { PlayerStateMaster.AIR_ATTACK, PlayerStateMaster.IDLE }, states);

		float x = hero.transform.position.x;
		// Holding left while tapping left twice dashes; he must end more than 6 units left of
		// where he stood.
		Run("press Horizontal -1", "key left", "key left", "release Horizontal");
		states = PlayUntil(hero, () => hero.currentState.Name == PlayerStateMaster.IDLE, 5);
		Assert.Equal(new[] { PlayerStateMaster.DASH, PlayerStateMaster.IDLE }, states);
		Assert.True(hero.transform.position.x < x - 6);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void Damage_ShowsOnTheHud_PitsCostALifeEach_AndWithNoLivesLeftTheGameIsOver()
	{
		PlayerStateMaster hero = StartLevel();
		// The floor serves only as the object the hit comes from.
		GameObject pit = GameObject.Find("Floor");

		hero.Hit(pit, 40);
		Host.Wait(1);
		Assert.Equal(60, hero.lifeEnergy);
		// The HUD bar is 2 px per energy point: 60 energy gives 120.
		Assert.Equal(120, ((GuiTexture)GameObject.Find("Energy").GetComponent(typeof(GuiTexture))).width);

		RoomKitForTests.Box("PitTrigger", new Vector3(-10, 1, 0), new Vector3(2, 4, 12));
		foreach (string lives in new[] { "2", "1", "0" })
		{
			hero.transform.position = new Vector3(-10, 1.1f, 0);
			List<int> states = PlayUntil(hero, () => hero.currentState.Name == PlayerStateMaster.IDLE, 8);
			Assert.Equal(new[] { PlayerStateMaster.IDLE, PlayerStateMaster.RESPAWN, PlayerStateMaster.IDLE }, states);
			Assert.Equal(-20f, hero.transform.position.x, 2);
			Assert.Equal(100, hero.lifeEnergy);
			Assert.Contains("|" + lives + "|", Drawn());
		}
		// With no lives left, the fourth fall ends the game instead of respawning.
		hero.transform.position = new Vector3(-10, 1.1f, 0);
		Host.Wait(2);

		Assert.Equal(Scenes.GAME_OVER, _loaded.Last());
		Assert.False(hero.gameObject.active);
		Assert.False(ScoreManager.WasLevelWon());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void PauseMenu_ResumesSetsVolumesShowsTheControlsRestartsAndLeavesForTheLobby_AfterConfirming()
	{
		PlayerStateMaster hero = StartLevel();
		Run("press Pause 1", "release Pause");
		// Pausing stops time (scale 0) and resuming restores 1.
		Assert.Equal(0, Time.timeScale);
		Assert.Contains(Strings.Get(StringConsts.GAME_PAUSED), Drawn());
		Assert.True(Host.Click("ResumeButton"));
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain(Strings.Get(StringConsts.GAME_PAUSED), Drawn());

		// A panel opened by a click is drawn from the next frame on.
		Run("press Pause 1", "release Pause", "click OptionsButton", "frames 1");
		Run("click MusicVolume", "click OptionsBack", "frames 1");
		Assert.Equal(0.5f, SoundManager.MusicVolume, 2);
		Run("click ControlsButton", "frames 1");
		Assert.DoesNotContain(Strings.Get(StringConsts.GAME_PAUSED), Drawn());
		Assert.Contains(Strings.Get(StringConsts.FULLSCREEN_MSG), Drawn());
		Run("click ControlsBack", "frames 1");
		Assert.Contains(Strings.Get(StringConsts.GAME_PAUSED), Drawn());

		// Declining the restart keeps the pause menu up.
		Run("click RestartButton", "frames 1", "click RestartNo", "frames 1");
		Assert.Contains(Strings.Get(StringConsts.RESUME_GAME), Drawn());
		// Moved away first, so the check that he is back at x=-20 shows the restart placed him
		// again.
		hero.transform.position = new Vector3(10, 1.1f, 0);
		Run("click RestartButton", "frames 1", "click RestartYes", "wait 3");
		// The first room is loaded twice: at level start and on restart.
		Assert.Equal(new[] { Scenes.SPLASH, "room_8_sp", "room_8_sp" }, _loaded);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(-20f, hero.transform.position.x, 2);
		Assert.False(hero.inputLocked);

		// Leaving takes a confirmation: No keeps the game, Yes goes to the lobby.
		Run("press Pause 1", "release Pause", "click MainMenuButton", "frames 1", "click MainMenuNo", "frames 1",
			"click MainMenuButton", "frames 1", "click MainMenuYes");
		Assert.Equal(Scenes.LOBBY, _loaded.Last());
		Assert.Equal(SceneMasterFG.StartLobbyOn.GRID, SceneMasterFG.Instance.GetLobbyStartSection());
		Assert.Null(GameObject.Find("MainGUI"));
		Assert.False(hero.gameObject.active);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void CheatCodes_OnlyTheHerosTeamsCodesWork_EachTypedAgainTogglesOff_AndTheyTakeEffect()
	{
		PlayerStateMaster hero = StartLevel(0, 2);
		// Hero 2 starts on the other side of the room, at x=20.
		Assert.Equal(20f, hero.transform.position.x, 2);
		Run("press Pause 1", "release Pause");

		// An unknown code and REDSABER are both refused for this hero.
		foreach (string wrong in new[] { "NOSUCHCODE", CheatMaster.REDSABER })
		{
			Cheat(wrong);
			Assert.Contains(Strings.Get(StringConsts.CHEATCODE_WRONG), Drawn());
			Host.Wait(2);
		}
		Cheat(CheatMaster.TRIPLEJUMP);
		Assert.Contains(Strings.Get(StringConsts.CHEATCODE_ACTIVATED), Drawn());
		Assert.True(CheatMaster.instance.HasCheatEnabled(CheatMaster.TRIPLEJUMP));
		Host.Wait(2);
		// Typing an active code again turns it off.
		Cheat(CheatMaster.TRIPLEJUMP);
		Assert.False(CheatMaster.instance.HasCheatEnabled(CheatMaster.TRIPLEJUMP));
		Host.Wait(2);

		hero.lifeEnergy = 10;
		// REHEAL raises both the maximum and the current energy to 115.
		Cheat(CheatMaster.REHEAL);
		Assert.Equal(115, hero.GetMaxEnergy());
		Assert.Equal(115, hero.lifeEnergy);
		Host.Wait(2);
		Cheat(CheatMaster.GOD);
		Host.Wait(2);
		// With GOD on, a 50-point hit takes nothing.
		hero.Hit(hero.gameObject, 50);
		Assert.Equal(115, hero.lifeEnergy);

		Cheat(CheatMaster.LOSE);
		Host.Wait(2);
		Assert.Equal(Scenes.GAME_OVER, _loaded.Last());
		// Losing the game clears the cheats.
		Assert.False(CheatMaster.instance.HasCheatEnabled(CheatMaster.REHEAL));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheExitLeadsToTheNextRoom_AndInTheLastRoomToMissionComplete()
	{
		PlayerStateMaster hero = StartLevel(1);
		Run("press Pause 1", "release Pause");
		// NEXT moves to the level's second room, where the hero starts at x=-20 with 3 lives.
		Cheat(CheatMaster.NEXT);
		Host.Wait(3);
		Assert.Equal(Levels.RoomsRep[1][1].name, _loaded.Last());
		Assert.Equal(-20f, hero.transform.position.x, 2);
		Assert.Equal(1, Time.timeScale);
		Assert.False(hero.inputLocked);
		Assert.Contains("|3|", Drawn());

		// Placed near the room's right end; running right for a second reaches the exit.
		hero.transform.position = new Vector3(30, 1.1f, 0);
		Run("press Horizontal 1", "wait 1", "release Horizontal", "wait 2");

		Assert.Equal(Scenes.MISSION_COMPLETE, _loaded.Last());
		Assert.True(ScoreManager.WasLevelWon());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void Pickups_CountOnTheHud_TheScoreTotalsWonAndLost_TheTimerStopsInPause_TheChargerRefills()
	{
		PlayerStateMaster hero = StartLevel();
		foreach (float x in new[] { -18f, -16f, -14f })
		{
			GameObject holder = new GameObject("Crystal");
			PickeableItem item = (PickeableItem)RoomKitForTests.Box("Item", new Vector3(x, 1, 0), Vector3.one).AddComponent(typeof(PickeableItem));
			item.transform.parent = holder.transform;
			// The two items left of x=-15 are simple and the third super: 2 * 2 + 5 = 9 on the
			// HUD, shown as "0009".
			item.itemType = x < -15 ? PickeableItem.ItemType.ITM_SIMPLE : PickeableItem.ItemType.ITM_SUPER;
			item.objToFadeOnPick = new GameObject[0];
		}
		Run("press Horizontal 1", "wait 1", "release Horizontal", "wait 1");

		Assert.Equal(2 * 2 + 5, ScoreManager.GetTotalItemsHudScore());
		Assert.Contains("|0009|", Drawn());
		Assert.Null(GameObject.Find("Item"));
		float left = ScoreManager.GetSecondsLeft();
		// From 1200 seconds, a few seconds of play leave between 1190 and 1198.
		Assert.InRange(left, 1190, 1198);
		Assert.Equal(9 * Score.CRYSTAL_SCORE, ScoreManager.GetLevelTotalScore());
		ScoreManager.SetLevelWon(true);
		// Winning adds 3 lives' worth and the whole seconds left to the crystals' score.
		Assert.Equal(3 * Score.LIFE_VALUE + 9 * Score.CRYSTAL_SCORE + (int)left, ScoreManager.GetLevelTotalScore());
		Run("press Pause 1", "release Pause", "wait 2");
		// The frame that presses Pause still counts; the two seconds after it don't.
		Assert.InRange(ScoreManager.GetSecondsLeft(), left - Engine.frameStep - 0.01f, left);
		Run("click ResumeButton");

		// The charger stands 3 units ahead of the hero, wide enough (12 in z) that walking right
		// enters it.
		GameObject charger = RoomKitForTests.Box("Charger", new Vector3(hero.transform.position.x + 3, 1, 0), new Vector3(2, 4, 12));
		EnergyCharger ec = (EnergyCharger)charger.AddComponent(typeof(EnergyCharger));
		ec.chargerOn = new GameObject("On");
		ec.chargerOff = new GameObject("Off");
		ec.marker = new GameObject("Marker");
		ec.energyChargerProg = (EnergyChargerProgress)charger.AddComponent(typeof(EnergyChargerProgress));
		// Down to 40 energy, he walks in and is refilled to 100, and the charger is switched off.
		hero.Hit(charger, 60);
		Run("wait 1.5", "press Horizontal 1", "frames 10", "release Horizontal", "wait 2");
		Assert.Equal(100, hero.lifeEnergy);
		Assert.False(ec.chargerOn.active);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void Objectives_TheForceBuildsTheDevice_ThePointIsReached_NoEnemiesAreLeft()
	{
		PlayerStateMaster hero = StartLevel();
		// This room's objective is a device to build instead of reaching the exit.
		GameObject.Find("Exit").tag = "Untagged";
		GameObject device = new GameObject("Device");
		device.transform.position = new Vector3(-17, 1, 0);
		device.tag = "Objective";
		device.AddComponent(typeof(Animation));
		ObjBuild build = (ObjBuild)device.AddComponent(typeof(ObjBuild));
		build.animName = "build";
		build.rotators = new Object_rotator[0];
		build.tipAtDone = StringConsts.LETS_GO;
		// Two frames for the build objective to find the device; only then does it report ready.
		Host.Frames(2);
		Assert.True(build.IsReadyForBuilding());

		Input.SetAxis("Jump", 1);
		Input.SetAxis("Attack", 1);
		// Jump and Attack on the same frame use the Force, which builds the device; the run stops
		// once it is built.
		List<int> states = PlayUntil(hero, () => build.IsBuilt(), 4);
		Run("release Jump", "release Attack");
		Assert.Equal(new[] { PlayerStateMaster.IDLE, PlayerStateMaster.FORCE }, states);
		Assert.True(build.IsObjectiveDone());
		Assert.True(LevelData.objectiveComplete);
		Host.Wait(0.5f);
		Assert.Contains(Strings.Get(StringConsts.LETS_GO), Drawn());

		GameObject point = new GameObject("EntityGotoLocation");
		point.transform.position = new Vector3(-10, 0, 0);
		Mesh disc = new Mesh();
		// A triangle one unit across around the point, 7 units right of the spawn.
		disc.vertices = new[] { new Vector3(1, 0, 0), new Vector3(-1, 0, 0), new Vector3(0, 0, 1) };
		((MeshFilter)point.AddComponent(typeof(MeshFilter))).mesh = disc;
		ObjGotoPoint gotoPoint = (ObjGotoPoint)new GameObject("GotoObjective").AddComponent(typeof(ObjGotoPoint));
		Host.Frames(1);
		Assert.False(gotoPoint.IsObjectiveDone());
		Run("press Horizontal 1", "wait 1.5", "release Horizontal");
		Assert.True(gotoPoint.IsObjectiveDone());

		// Cleared so the kill-all objective has to set completion itself.
		LevelData.objectiveComplete = false;
		ObjDestroyAllEnemies killAll = (ObjDestroyAllEnemies)new GameObject("KillAll").AddComponent(typeof(ObjDestroyAllEnemies));
		killAll.sideToCheckDeathOfNPC = Team.SEPARATIST;
		Host.Wait(1.5f);
		// With no Separatist in the room, the objective is done within 1.5 s.
		Assert.True(killAll.IsObjectiveDone());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ATipShowsOnItsTriggerOnce_TheHoverLiftHoldsTheHeroUpUntilHeLeavesIt()
	{
		PlayerStateMaster hero = StartLevel();
		TipTrigger tip = (TipTrigger)RoomKitForTests.Box("Tip", new Vector3(-17, 1, 0), new Vector3(1, 4, 12)).AddComponent(typeof(TipTrigger));
		tip.strToTrigger = StringConsts.JUMP_ATTACK_TEXT;
		// Shown for 2 s: there 0.5 s after the hero walks in, gone 2.5 s later.
		tip.duration = 2;
		// The lift spans x -13..-11 and y 0..8.
		RoomKitForTests.Box("Lift", new Vector3(-12, 4, 0), new Vector3(2, 8, 12)).AddComponent(typeof(SuperGravitationalFloorHoleElevator));

		Run("press Horizontal 1", "wait 0.6", "release Horizontal", "wait 0.5");
		Assert.Contains(Strings.Get(StringConsts.JUMP_ATTACK_TEXT), Drawn());
		Run("wait 2.5");
		Assert.DoesNotContain(Strings.Get(StringConsts.JUMP_ATTACK_TEXT), Drawn());

		Run("press Horizontal 1", "wait 0.7", "release Horizontal", "wait 3");
		Assert.Equal(PlayerStateMaster.HOVER, hero.currentState.Name);
		// Held in the lift between heights 5 and 8.
		Assert.InRange(hero.transform.position.y, 5, 8);
		Input.SetAxis("Horizontal", 1);
		List<int> states = PlayUntil(hero, () => hero.transform.position.y < 1.2f, 5);
		Run("release Horizontal", "wait 0.5");
		Assert.Equal(new[] { PlayerStateMaster.HOVER, PlayerStateMaster.FALL }, states.Take(2));
		Assert.Equal(PlayerStateMaster.IDLE, hero.currentState.Name);
		// Past x=-11, the lift's right edge, so he came down outside it.
		Assert.True(hero.transform.position.x > -11);
		Assert.Empty(Engine.Exceptions);
	}
}

/// <summary>
/// Per-room content placed beside the hero, as a room would hold it.
/// </summary>
static class RoomKitForTests
{
	/// <summary>
	/// A trigger unless told otherwise, so the hero walks into it rather than against it.
	/// </summary>
	public static GameObject Box(string name, Vector3 position, Vector3 size, bool trigger = true)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		BoxCollider box = (BoxCollider)go.AddComponent(typeof(BoxCollider));
		box.size = size;
		box.isTrigger = trigger;
		return go;
	}
}
