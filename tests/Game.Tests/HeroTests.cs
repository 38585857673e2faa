using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The hero in a room: its avatar's clips keyed to the caps its states set, moving and jumping;
/// and the saber and HUD tooltip parts written with it.
/// </summary>
public class HeroTests
{
	static T Add<T>(GameObject go) where T : Component
	{
		return (T)go.AddComponent(typeof(T));
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	static GameObject Box(string name, Vector3 pos, Vector3 size, bool trigger)
	{
		GameObject go = new GameObject(name);
		go.transform.position = pos;
		BoxCollider box = Add<BoxCollider>(go);
		box.size = size;
		box.isTrigger = trigger;
		return go;
	}

	static void Frames(float seconds)
	{
		for (int i = 0; i < (int)(seconds / Engine.frameStep); i++)
			Engine.Frame();
	}

	/// <summary>
	/// Runs frames until done or the time is up, and returns the clips the hero played, in order
	/// (appended to clips when given).
	/// </summary>
	static List<string> PlayUntil(PlayerStateMaster hero, Func<bool> done, float seconds, List<string> clips = null)
	{
		ActionMatcher matcher = (ActionMatcher)hero.GetComponent(typeof(ActionMatcher));
		clips = clips ?? new List<string>();
		for (int i = 0; i < (int)(seconds / Engine.frameStep) && !done(); i++)
		{
			Engine.Frame();
			if (clips.Count == 0 || clips[clips.Count - 1] != matcher.currentAnimName)
				clips.Add(matcher.currentAnimName);
		}
		return clips;
	}

	/// <summary>
	/// A room as the game holds it: the level floor on layer 20, three checkpoints, the follow
	/// camera and the managers the hero talks to; and Anakin from the heroes the Player builds for
	/// the lobby, placed and activated as the level start does. The hero then taunts as at level
	/// start and gets control.
	/// </summary>
	static PlayerStateMaster StartLevel()
	{
		Engine.Reset();
		PlayerSession.Clear();
		PlayerSession.selectedCharacter = Characters.ANAKIN;
		PlayerStateMaster.pitFall = false;
		LevelData.missionComplete = false;
		ConfigParams.godMode = false;
		Engine.BeginScene();

		Box("Floor", new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200), false).layer = 20;
		GameObject checkpoints = new GameObject("Root Checkpoint");
		Add<CheckpointMaster>(checkpoints);
		foreach (float x in new float[] { -10f, 10f, 30f })
		{
			Add<Checkpoint>(Child(checkpoints, "Checkpoint")).transform.position = new Vector3(x, 0.5f, 0);
		}
		GameObject managers = new GameObject("Managers");
		Add<CombatHandler>(managers);
		Add<CheatMaster>(managers);
		GameObject shot = new GameObject("Shot");
		Engine.MakePrefab(shot);
		Add<WeaponFactory>(managers).shoots = new GameObject[] { shot, shot };
		Add<BulletManager>(managers);

		// No room limits: the follow camera keeps its x.
		SmoothFollow.roomMin = Vector3.zero;
		SmoothFollow.roomMax = Vector3.zero;
		GameObject cam = new GameObject("ScrollCamera_V2");
		cam.transform.position = new Vector3(0, 5, -7);
		Add<SmoothFollow>(cam).mainCamera = Add<Camera>(cam);

		GameObject hero = ((CharacterActivator)Scenes.BuildCharacters().GetComponent(typeof(CharacterActivator))).anakin;
		PlayerStateMaster psm = (PlayerStateMaster)hero.GetComponent(typeof(PlayerStateMaster));
		Engine.EndScene();

		// Once the room has started, the level start places the hero and activates him.
		Engine.Frame();
		hero.transform.position = new Vector3(0, 1.1f, 0);
		hero.SetActiveRecursively(true);
		Engine.Frame();
		psm.DoTaunt();
		PlayUntil(psm, () => !psm.inputLocked, 3);
		Frames(0.5f);
		Assert.Equal(PlayerStateMaster.IDLE, psm.currentState.Name);
		return psm;
	}

	[Fact]
	public void EachActionCapPlaysItsOwnClipAndNoCapPlaysIdle()
	{
		Engine.Reset();
		Engine.BeginScene();
		GameObject hero = new GameObject("Hero");
		Add<CharacterController>(hero);
		Add<PlayerAvatar>(hero);
		ActionMatcher matcher = Add<ActionMatcher>(hero);
		matcher.avatarAnimation = Add<Animation>(hero);
		Engine.EndScene();

		List<long> caps = new List<long>();
		foreach (ACTION a in Enum.GetValues(typeof(ACTION)))
			caps.Add((long)a);
		foreach (FieldInfo f in typeof(Caps).GetFields(BindingFlags.Public | BindingFlags.Static))
			caps.Add(Convert.ToInt64(f.GetValue(null)));

		HashSet<string> clips = new HashSet<string>();
		foreach (long cap in caps)
		{
			Assert.InRange(cap, 0, 63);
			matcher.matchCaps.Clear();
			matcher.matchCaps.Add(cap);
			Engine.Frame();
			Assert.True(clips.Add(matcher.currentAnimName), "cap " + cap + " replays " + matcher.currentAnimName);
			Assert.True(matcher.avatarAnimation[matcher.currentAnimName].enabled);
		}
		Assert.Equal(46, clips.Count);
		Assert.DoesNotContain("idle", clips);

		matcher.matchCaps.Clear();
		Engine.Frame();
		Assert.Equal("idle", matcher.currentAnimName);
	}

	[Fact]
	public void TheStickRunsTheHeroAndLettingGoStopsHim()
	{
		PlayerStateMaster hero = StartLevel();
		ActionMatcher matcher = (ActionMatcher)hero.GetComponent(typeof(ActionMatcher));

		Input.SetAxis("Horizontal", 1);
		Frames(1);
		Assert.Equal(PlayerStateMaster.RUN, hero.currentState.Name);
		Assert.Equal("run", matcher.currentAnimName);
		Assert.InRange(hero.transform.position.x, 5f, 6.5f);

		Input.SetAxis("Horizontal", 0);
		Frames(0.3f);
		Assert.Equal(PlayerStateMaster.IDLE, hero.currentState.Name);
		Assert.Equal("idle", matcher.currentAnimName);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void JumpRisesFallsAndLandsInIdle()
	{
		PlayerStateMaster hero = StartLevel();
		float ground = hero.transform.position.y;

		Input.SetButton("Jump", true);
		List<string> clips = PlayUntil(hero, () => hero.transform.position.y > ground + 5, 1);
		Assert.Equal(PlayerStateMaster.JUMP, hero.currentState.Name);
		Input.SetButton("Jump", false);
		PlayUntil(hero, () => hero.currentState.Name == PlayerStateMaster.IDLE, 5, clips);
		Engine.Frame();

		Assert.Equal(new[] { "jump", "fall" }, clips.GetRange(0, 2).ToArray());
		Assert.Equal(PlayerStateMaster.IDLE, hero.currentState.Name);
		Assert.Equal("idle", ((ActionMatcher)hero.GetComponent(typeof(ActionMatcher))).currentAnimName);
		Assert.InRange(hero.transform.position.y, ground - 0.1f, ground + 0.1f);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void JumpingAgainInTheAirIsADoubleJump()
	{
		PlayerStateMaster hero = StartLevel();
		float ground = hero.transform.position.y;

		Input.SetButton("Jump", true);
		PlayUntil(hero, () => hero.transform.position.y > ground + 5, 1);
		Input.SetButton("Jump", false);
		Engine.Frame();
		Input.SetButton("Jump", true);
		List<string> clips = PlayUntil(hero, () => hero.transform.position.y > ground + 7, 1);

		Assert.Equal(PlayerStateMaster.JUMP, hero.currentState.Name);
		Assert.Contains("doubleJump", clips);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheSaberBuildsItsBladeAndHalosAndTheyGoOutWithIt()
	{
		PlayerStateMaster hero = StartLevel();
		Lightsaber saber = (Lightsaber)hero.GetComponentInChildren(typeof(Lightsaber));

		// 9 trail samples of 6 points, plus the 4 points of the two end caps.
		Mesh blade = saber.lightsaberFilter.mesh;
		Assert.Equal(58, blade.vertices.Length);
		Assert.All(blade.triangles, i => Assert.InRange(i, 0, 57));
		Component[] halos = saber.GetComponentsInChildren(typeof(HaloGenerator));
		Assert.Equal(saber.haloCount * 2, halos.Length);

		// Once the saber timer (3 s) runs out the blade retracts, and blade and halos go dark.
		Frames(4.5f);
		Assert.False(saber.renderer.enabled);
		Assert.All(halos, h => Assert.False(h.renderer.enabled));

		Input.SetButton("Attack", true);
		Frames(0.2f);
		Assert.True(saber.renderer.enabled);
		Assert.All(halos, h => Assert.True(h.renderer.enabled));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void HudTooltipGrowsToFitItsText()
	{
		Engine.Reset();
		Engine.BeginScene();
		GameObject go = new GameObject("Tooltip");
		Add<AnimPositionFromTo>(go);
		GuiHudTooltip tooltip = Add<GuiHudTooltip>(go);
		GuiLabel label = Add<GuiLabel>(Child(go, "Text"));
		label.GUIStyle = new GUIStyle();
		label.finalRect = new Rect(0, 0, 200, 20);
		Engine.EndScene();

		tooltip.setText(new string('a', 60));

		// 480 px of text on a 200 px label: 3 lines of 16 px plus 5 each, and the 44 px frame.
		Assert.Equal(3 * (16 + 5) + 44, tooltip.height);
	}
}
