/*
 * Tests that add room mechanics to a level already started through LevelPlayTests.StartLevel and
 * check positions, life energy and states. Objects are added between Engine.BeginScene and
 * Engine.EndScene. The tests then move the hero with WalkTo or swing with AttackUntil, both built
 * on Until, which advances one Host frame at a time. AttackUntil sets Engine.frameStep to 0.02 and
 * afterwards sets it back to 0.05, so the waits that follow run at that frame. Every test ends by
 * checking that Engine recorded no exceptions.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The mechanics a room holds beside the hero, in a level started as the lobby starts it: floor
/// switches and doors, lasers, breakables, the destroy objectives.
/// </summary>
public class LevelMechanicsTests
{
	/// <summary>
	/// Casts the result of the non-generic AddComponent(Type) back to T, so a helper can set fields
	/// on the new component in one expression.
	/// </summary>
	static T Add<T>(GameObject go) where T : Component => (T)go.AddComponent(typeof(T));

	/// <summary>
	/// With a null parent the object stays at the scene root, and local then acts as its world
	/// position.
	/// </summary>
	static GameObject Child(GameObject parent, string name, Vector3 local)
	{
		GameObject go = new GameObject(name);
		// The parent is set before localPosition so the offset is measured from the parent: a
		// Marker at (0, 4, 0) under the Generator sits 4 above the hero's spot.
		go.transform.parent = parent != null ? parent.transform : null;
		go.transform.localPosition = local;
		return go;
	}

	/// <summary>
	/// Unity's parent setter keeps the world position, so the box stays where RoomKitForTests.Box
	/// placed it; a caller that wants an offset from the parent sets localPosition afterwards, as
	/// the laser beam does.
	/// </summary>
	static GameObject Box(string name, GameObject parent, Vector3 position, Vector3 size, bool trigger = true)
	{
		GameObject go = RoomKitForTests.Box(name, position, size, trigger);
		go.transform.parent = parent != null ? parent.transform : null;
		return go;
	}

	// A breakable on the layers the saber's rays test. The stand-in's blade stays upright in the
	// hand, so the slab stands over the hero, where the swung blade would reach it.
	static GameObject Slab(string name, GameObject parent, PlayerStateMaster hero, float y)
	{
		// Takes x from the hero's current position with z at 0, so it must be called after the
		// hero is placed; the false argument makes the box solid rather than a trigger.
		GameObject go = Box(name, parent, new Vector3(hero.transform.position.x, y, 0), new Vector3(2, 0.3f, 2), false);
		go.layer = 22;
		// The tests read renderer.enabled on this renderer to tell that the slab has broken.
		Add<MeshRenderer>(go);
		return go;
	}

	static BreakableObject Breakable(GameObject parent, PlayerStateMaster hero, float y, GameObject gem)
	{
		// The slab stands at height y over the hero.
		BreakableObject b = Add<BreakableObject>(Slab("Breakable", parent, hero, y));
		// One saber hit (10) breaks it.
		b.initialLifeEnery = 10;
		// The debris is made a prefab and set as the explosion in one expression; gem is what the
		// tests expect to appear on breaking, and the objectives pass null.
		Engine.MakePrefab(b.explosion = new GameObject("Debris"));
		b.gem = gem;
		return b;
	}

	/// <summary>
	/// Runs at most seconds / Engine.frameStep frames (5 s at 0.05 allows 100), then checks done
	/// once more, so a condition met on the last frame still counts.
	/// </summary>
	static bool Until(Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds / Engine.frameStep && !done(); i++)
			Host.Frames(1);
		return done();
	}

	static void WalkTo(PlayerStateMaster hero, float x)
	{
		// If the hero already stands at x, dir is -1 and the check below is 0 <= 0, so the walk
		// ends at once.
		float dir = x > hero.transform.position.x ? 1 : -1;
		Input.SetAxis("Horizontal", dir);
		// (x - position) * dir stays positive while the hero is short of x. From -20 to -10, dir
		// is 1 and 10 > 0 keeps him walking until he reaches or passes -10.
		Until(() => (x - hero.transform.position.x) * dir <= 0, 5);
		// The hero can end past x by up to one frame's movement, because the check runs only
		// between frames.
		LevelPlayTests.Run("release Horizontal", "frames 2");
	}

	// Swings the saber, combo after combo, until done or the time is up.
	static bool AttackUntil(Func<bool> done, float seconds)
	{
		// The saber's ray tests for 0.05 s after each press, in FixedUpdate: at the engine's fixed
		// step of 0.02 s that is two tests, at the stand-in's default frame of 0.05 s none.
		Engine.frameStep = 0.02f;
		int frame = 0;
		// frame++ % 2 sets Attack to 0 and 1 on alternate frames, so each 1 that follows a 0 reads
		// as a new press.
		bool ok = Until(() => { Input.SetAxis("Attack", frame++ % 2); return done(); }, seconds);
		// Attack is released and the step restored even when done never came true, so later waits
		// run at the default frame.
		Input.SetAxis("Attack", 0);
		Engine.frameStep = 0.05f;
		return ok;
	}

	// Under a parent, where its sounds play; raises one door by 1.6 with no delay.
	static DoorSwitchHub Hub(GameObject parent, GameObject door, int switches)
	{
		DoorSwitchHub hub = Add<DoorSwitchHub>(Child(parent, "DoorSwitchHub", Vector3.zero));
		hub.doorToOpen = new[] { door };
		hub.doorOpenDir = new[] { Vector3.up };
		// Both delay fields share one array holding a single 0, one entry for the one door.
		hub.doorOpenDelay = hub.closeDelayTime = new float[1];
		hub.activationSwitchsCount = switches;
		return hub;
	}

	/// <summary>
	/// A trigger box at the scene root, 1 wide and 4 deep around x, that the hero walks through.
	/// </summary>
	static T FloorSwitch<T>(float x) where T : Component => Add<T>(Box("FloorSwitch", null, new Vector3(x, 0.1f, 0), new Vector3(1, 0.4f, 4)));

	[Fact]
	public void FloorSwitches_OpenTheDoorPressedInOrder_OnlyForTheirTeam_AndTheResetSwitchClosesIt()
	{
		PlayerStateMaster hero = new LevelPlayTests().StartLevel();
		Engine.BeginScene();
		GameObject doors = new GameObject("Doors");
		// Both doors start at y 2; an open door reads 3.6, which is 2 plus the 1.6 the hub raises
		// it.
		GameObject door = Child(doors, "Door", new Vector3(-5, 2, 0)), teamDoor = Child(doors, "Door", new Vector3(0, 2, 0));
		DoorSwitchHub hub = Hub(doors, door, 2), teamHub = Hub(doors, teamDoor, 1);
		hub.switchActivationOrderIsImportant = true;
		// first (order 1) lies at -17 and second at -14, so walking right presses first before
		// second, the order the hub rejects; the walk back left presses them in the right order.
		DoorSwitchActivator first = FloorSwitch<DoorSwitchActivator>(-17), second = FloorSwitch<DoorSwitchActivator>(-14);
		first.switchHub = second.switchHub = hub;
		first.order = 1;
		// This hub acts only for SEPARATIST; the asserts expect teamDoor to stay at 2 while the
		// hero crosses its switch at -11.
		teamHub.activeOnlyForTeam = true;
		teamHub.activeOnlyFor = Team.SEPARATIST;
		FloorSwitch<DoorSwitchActivator>(-11).switchHub = teamHub;
		// The deactivator on the same hub lies past first, so only the last walk reaches it.
		DoorSwitchDeactivator reset = FloorSwitch<DoorSwitchDeactivator>(-24);
		Add<MeshRenderer>(reset.gameObject);
		reset.switchHub = hub;
		Engine.EndScene();

		// Switch 1 comes first on the way and counts only after switch 0.
		WalkTo(hero, -10);
		Host.Wait(2);
		// Index 0 is second, which keeps the default order; index 1 is first, pressed out of turn.
		Assert.True(hub.IsActive(0));
		Assert.False(hub.IsActive(1));
		Assert.Equal(2f, door.transform.position.y, 3);
		Assert.False(teamHub.IsActive(0));

		// Going back left crosses second again and then first, now in order, so 2.5 s later the
		// door is up by 1.6.
		WalkTo(hero, -17);
		Host.Wait(2.5f);
		Assert.Equal(3.6f, door.transform.position.y, 3);
		Assert.Equal(2f, teamDoor.transform.position.y, 3);

		// The reset switch at -24 brings the door back to its starting 2 within a second.
		WalkTo(hero, -24);
		Host.Wait(1);
		Assert.Equal(2f, door.transform.position.y, 3);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheLaserBarSweepsToAndFro_HurtingTheHeroEachTimeItCrossesHim()
	{
		PlayerStateMaster hero = new LevelPlayTests().StartLevel();
		Engine.BeginScene();
		GameObject bar = Child(null, "LaserBar", new Vector3(-14, 0, 0));
		Child(bar, "pntFrom", Vector3.zero);
		// The path ends lie at world x -14 (pntFrom) and -26 (pntTo).
		Child(bar, "pntTo", new Vector3(-12, 0, 0));
		GameObject beams = Child(bar, "laser_bar_lasers", Vector3.zero);
		// Children are added in the order top, middle, bottom, each coloured one before its white
		// one, so child 2 of beams is laser_color_middle.
		foreach (string height in new[] { "top", "middle", "bottom" })
		{
			Add<TileDecal>(Child(beams, "laser_color_" + height, Vector3.zero));
			Child(beams, "laser_white_" + height, Vector3.zero);
		}
		// The beam's trigger, three levels below the mover, as LaserCollider looks for it.
		GameObject beam = Box("Beam", beams.transform.GetChild(2).gameObject, Vector3.zero, new Vector3(0.3f, 2, 6));
		// Set after Box so the beam sits 0.8 above its parent rather than at Box's world
		// placement.
		beam.transform.localPosition = new Vector3(0, 0.8f, 0);
		Add<LaserCollider>(beam);
		LaserMover mover = Add<LaserMover>(bar);
		mover.laserObjs = new[] { beams };
		// One pass takes laserPathLong / speed = 12 / 6 = 2 s; touchDamage 20 is the drop the
		// asserts expect at each crossing.
		mover.laserPathLong = 12;
		mover.speed = 6;
		mover.touchDamage = 20;
		// A droid's body the beam crosses first: it hurts no one.
		Add<CharacterController>(Child(null, "Droid", new Vector3(-16, 1, 0)));
		Engine.EndScene();

		// One pass from -14 to -26 takes 2 s; the beam crosses the hero at -20 halfway.
		Host.Wait(0.8f);
		Assert.Equal(100, hero.lifeEnergy);
		// At 0.8 s the beam is near -18.8, short of the hero. At 1.5 s it is near -23 = -14 - 6 ×
		// 1.5, past him, and has hit once.
		Host.Wait(0.7f);
		Assert.Equal(80, hero.lifeEnergy);
		Assert.InRange(beam.transform.position.x, -24, -22);
		// Two more seconds take the beam to -26 and back to about -17, crossing -20 again on the
		// way back for a second hit.
		Host.Wait(2);
		Assert.Equal(60, hero.lifeEnergy);
		Assert.InRange(beam.transform.position.x, -18, -16);
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// Returns the beam so a test can watch it turn on and off.
	/// </summary>
	static GameObject LaserWall(string name, float x, float off)
	{
		GameObject root = Child(null, name, new Vector3(x, 0, 0));
		// The wall's trigger, two levels below the switch, as LaserWallCollider looks for it.
		GameObject beam = Box("WallBeam", Child(root, "wall", Vector3.zero), new Vector3(x, 1, 0), new Vector3(0.3f, 2, 6));
		Add<LaserWallCollider>(beam);
		LaserWallSwitch wall = Add<LaserWallSwitch>(root);
		wall.touchDamage = 10;
		// The switch's timer names are swapped: maxTurnedOnTime is how long it stays off.
		wall.maxTurnedOnTime = off;
		wall.maxFlickeringTime = 0.2f;
		// Given the swapped names, this is how long the wall stays on: 10 s, longer than the test
		// runs.
		wall.maxTurnedOffTime = 10;
		return beam;
	}

	[Fact]
	public void LaserWalls_HurtOnlyWhileOn_AndTheSmallColumnWallAlsoStuns()
	{
		PlayerStateMaster hero = new LevelPlayTests().StartLevel();
		Engine.BeginScene();
		// The first wall is off for 1.5 s and flickers for 0.2 s; the second has 0 s off, so it is
		// on from the start.
		GameObject beam = LaserWall("LaserWall", -17, 1.5f);
		LaserWall("Laser_column_small2", -11, 0);
		// A droid's body in the always-on wall, beside the hero's lane: it hurts no one.
		Add<CharacterController>(Child(null, "Droid", new Vector3(-11, 1, 2.2f)));
		Engine.EndScene();

		WalkTo(hero, -17);
		Host.Wait(0.5f);
		Assert.False(beam.active);
		Assert.Equal(100, hero.lifeEnergy);
		// The first wall comes on 1.7 s after the scene ends. The walk plus 0.5 s falls before
		// that, the walk plus 1.5 s after it, by which time one 10-point hit has landed and the
		// hero is idle.
		Host.Wait(1);
		Assert.True(beam.active);
		Assert.Equal(90, hero.lifeEnergy);
		Assert.Equal(PlayerStateMaster.IDLE, hero.currentState.Name);

		// Past the hit's one-second cooldown, on to the always-on wall.
		Host.Wait(0.5f);
		Input.SetAxis("Horizontal", 1);
		// Walking right from -17 reaches the wall at -11, which stuns. After 3 s he is idle again,
		// with a second hit taking him to 80.
		Assert.True(Until(() => hero.currentState.Name == PlayerStateMaster.STUN, 2));
		LevelPlayTests.Run("release Horizontal", "wait 3");
		Assert.Equal(80, hero.lifeEnergy);
		Assert.Equal(PlayerStateMaster.IDLE, hero.currentState.Name);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheSaberBreaksACrateThatDropsAGem_AndACellWhoseTrooperJoinsTheHerosSquad()
	{
		PlayerStateMaster hero = new LevelPlayTests().StartLevel();
		// The breakables go under the room found by its RoomRoot tag.
		GameObject room = GameObject.FindGameObjectWithTag("RoomRoot");
		Engine.BeginScene();
		GameObject gem = new GameObject("Gem");
		// The item box on the gem carries an empty fade list.
		Add<PickeableItem>(Box("Item", gem, Vector3.zero, Vector3.one)).objToFadeOnPick = new GameObject[0];
		GameObject trooper = new GameObject("Trooper");
		Add<CharacterController>(trooper);
		Add<LegoCharacterProps>(trooper).team = Team.REPUBLIC;
		Add<BattleDroid>(trooper).weaponType = WeaponType.NONE;
		// The trooper gets a rig with three named bones, and a Brain child holding one named child
		// per droid state.
		GameObject rig = Child(trooper, "Rig", Vector3.zero);
		Add<ActionMatcher>(trooper).avatarAnimation = Add<Animation>(rig);
		foreach (string bone in new[] { "rightHandNull", "rightClavicle", "leftHip" })
			Child(rig, bone, Vector3.zero);
		GameObject brain = Child(trooper, "Brain", Vector3.zero);
		Add<DroidStateMaster>(brain).npcType = DroidStateMaster.NPCType.Trooper;
		Type[] states = { typeof(DroidIdle), typeof(DroidPtrlBasic), typeof(DroidShootAtSight), typeof(DroidPersuit),
			typeof(DroidBackToPatrol), typeof(DroidHitted), typeof(DroidStun), typeof(DroidFollower), typeof(DroidDeath) };
		string[] names = { "Idle", "Patrol", "Combat", "Persuit", "BackToPatrol", "Hitted", "Stunned", "FollowFriend", "Death" };
		for (int i = 0; i < states.Length; i++)
			Child(brain, names[i], Vector3.zero).AddComponent(states[i]);
		// Both become prefabs, so breaking spawns copies; the trooper's copy is found below by
		// Unity's "(Clone)" name.
		Engine.MakePrefab(gem);
		Engine.MakePrefab(trooper);

		// Both slabs stand at 1.5 over the hero; the cell starts inactive, so the first swings can
		// only reach the crate.
		BreakableObject crate = Breakable(room, hero, 1.5f, gem), cell = Breakable(room, hero, 1.5f, trooper);
		cell.gameObject.active = false;
		Engine.EndScene();

		Assert.True(AttackUntil(() => ScoreManager.GetTotalItemsHudScore() == 2, 6));
		// When the crate breaks its renderer goes off, and 3.5 s later the object itself is
		// inactive.
		Assert.False(crate.renderer.enabled);
		Host.Wait(3.5f);
		Assert.False(crate.gameObject.active);

		// The cell is activated only now, which puts it in reach of the saber.
		cell.gameObject.active = true;
		Assert.True(AttackUntil(() => GameObject.Find("Trooper(Clone)") != null, 4));
		DroidStateMaster ally = (DroidStateMaster)GameObject.Find("Trooper(Clone)").GetComponentInChildren(typeof(DroidStateMaster));
		NPCGroup squad = (NPCGroup)GameObject.FindGameObjectWithTag("RoomManagers").GetComponent(typeof(NPCGroup));
		Assert.Equal(200, ally.pathFindingMaxDepth);
		// The spawned trooper's formation slot equals slot 0 of the room's NPCGroup, found by the
		// RoomManagers tag.
		Assert.Equal(squad.GetPositionInFormation(0), ally.GetPositionInFormation());
		Host.Wait(1);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void DestroyObjectives_BrokenPanelsOrPartsCompleteTheObjective_AndTheExitDoorOpens()
	{
		PlayerStateMaster hero = new LevelPlayTests().StartLevel();
		GameObject room = GameObject.FindGameObjectWithTag("RoomRoot");
		GameObject debris = new GameObject("Debris");
		// The debris prefab is made once and shared as the explosion of both objectives.
		Engine.MakePrefab(debris);
		Engine.BeginScene();
		GameObject exitDoors = Child(room, "ExitDoors", Vector3.zero);
		// The exit door starts at y 2; the asserts expect 3.6 once the objective is done.
		GameObject door = Child(exitDoors, "Door", new Vector3(30, 2, 0));
		ExitDoorSwitchHub exit = Add<ExitDoorSwitchHub>(Child(exitDoors, "ExitDoorSwitchHub", Vector3.zero));
		exit.doorToOpen = new[] { door };
		exit.doorOpenDir = new[] { Vector3.up };
		exit.doorOpenDelay = new float[1];

		ObjDestroy generator = Add<ObjDestroy>(Child(room, "Generator", hero.transform.position));
		generator.totalPanelCount = 2;
		generator.explosion = debris;
		generator.marker = new[] { Child(generator.gameObject, "Marker", new Vector3(0, 4, 0)) };
		generator.alsoDestroyThis = new BreakableObject[0];
		generator.tipAtDone = StringConsts.ACCOMPLISHED;
		// Two panels, matching totalPanelCount 2, are breakables under the generator at heights
		// 1.5 and 2, with no gem.
		Breakable(generator.gameObject, hero, 1.5f, null);
		Breakable(generator.gameObject, hero, 2, null);
		Engine.EndScene();

		Host.Wait(1);
		// Before any panel breaks, the exit door is still shut.
		Assert.Equal(2f, door.transform.position.y, 3);
		Assert.True(AttackUntil(() => generator.IsObjectiveDone(), 6));
		Assert.True(LevelData.objectiveComplete);
		Assert.False(generator.marker[0].active);
		Host.Wait(0.5f);
		Assert.Contains(Strings.Get(StringConsts.ACCOMPLISHED), Engine.GuiRecord.Select(i => i.Text));
		Host.Wait(2);
		Assert.Equal(3.6f, door.transform.position.y, 3);

		// The completion flag is cleared and 3 s pass before the second objective is built, so it
		// starts with no objective marked done.
		LevelData.objectiveComplete = false;
		Host.Wait(3);
		Engine.BeginScene();
		ObjDestroyMultiple reactor = Add<ObjDestroyMultiple>(Child(room, "Reactor", hero.transform.position));
		reactor.initialLifeEnery = 20;
		reactor.explosion = debris;
		reactor.marker = Child(reactor.gameObject, "Marker", new Vector3(0, 4, 0));
		reactor.tipAtDone = StringConsts.LETS_GO;
		// The parts are plain slabs that carry ObjDestroyBreakablePart instead of BreakableObject.
		reactor.parts = new[] { Slab("Part", reactor.gameObject, hero, 1.5f), Slab("Part", reactor.gameObject, hero, 2) };
		foreach (GameObject part in reactor.parts)
			Add<ObjDestroyBreakablePart>(part);
		Engine.EndScene();

		Assert.True(AttackUntil(() => reactor.IsObjectiveDone(), 6));
		// Once the objective is done every part's renderer is off, and 3.5 s later every part is
		// inactive.
		Assert.True(reactor.parts.All(p => !p.renderer.enabled));
		Assert.False(reactor.marker.active);
		Host.Wait(0.5f);
		Assert.Contains(Strings.Get(StringConsts.LETS_GO), Engine.GuiRecord.Select(i => i.Text));
		Host.Wait(3);
		Assert.True(reactor.parts.All(p => !p.active));
		Assert.Empty(Engine.Exceptions);
	}
}
