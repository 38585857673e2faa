/*
 * Builds small droid rooms by hand and runs them frame by frame. Room opens a scene with the
 * floor, managers, path grid and a hero whose own logic is off, and Droid assembles a droid whose
 * state master has one child object per state. Each test then adds walls, way paths, pits or
 * turrets, closes the scene with Engine.EndScene and steps Engine.Frame, checking the state name
 * GetState returns, the clip the action matcher plays and what CombatHandler and ScoreManager
 * record. Every test begins with Engine.Reset, so nothing built in one test is seen by the next.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Droids in a room: idling, patrolling a way path, seeing the hero and chasing him round a wall
/// along an A* path, losing him and walking back, being stunned, dying and counting as a kill;
/// a turret shot down; freed allies following the hero in formation.
/// </summary>
public class DroidTests
{
	/// <summary>
	/// StateNames and StateTypes are parallel arrays: Droid pairs them by index, naming the child
	/// after StateNames[i] and giving it a StateTypes[i] component. Both must keep the same length
	/// and order. The names are the strings the tests pass as a first state and compare GetState
	/// against, spelled as they stand.
	/// </summary>
	static readonly string[] StateNames = { "Idle", "Patrol", "Combat", "Persuit", "BackToPatrol", "Hitted", "Stunned", "FollowFriend", "Death" };
	static readonly Type[] StateTypes = { typeof(DroidIdle), typeof(DroidPtrlBasic), typeof(DroidShootAtSight), typeof(DroidPersuit),
		typeof(DroidBackToPatrol), typeof(DroidHitted), typeof(DroidStun), typeof(DroidFollower), typeof(DroidDeath) };

	/// <summary>
	/// AddComponent here takes a Type and returns a Component, so the cast gives callers the
	/// concrete type without a second lookup.
	/// </summary>
	static T Add<T>(GameObject go) where T : Component
	{
		return (T)go.AddComponent(typeof(T));
	}

	/// <summary>
	/// The child sits at its parent's origin (local position zero), so its world position follows
	/// the parent's until a caller sets it.
	/// </summary>
	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	/// <summary>
	/// Level geometry: a box on layer 20.
	/// </summary>
	static GameObject Block(Vector3 center, Vector3 size)
	{
		GameObject go = new GameObject("Block");
		go.transform.position = center;
		Add<BoxCollider>(go).size = size;
		go.layer = 20;
		return go;
	}

	/// <summary>
	/// The stop check runs after each frame, not before the first, so done must turn true within
	/// the run. The cast truncates, so a fraction of a frame is dropped. With done always false,
	/// this simply runs the given time.
	/// </summary>
	static bool RunUntil(Func<bool> done, float seconds)
	{
		for (int i = 0; i < (int)(seconds / Engine.frameStep); i++)
		{
			Engine.Frame();
			if (done())
				return true;
		}
		return false;
	}

	static float DistanceXZ(GameObject a, Vector3 b)
	{
		// Height is ignored, so a droid's y, which differs from a target's, doesn't change the
		// result.
		return Vector3Util.DistanceXZ(a.transform.position, b);
	}

	/// <summary>
	/// After Engine.Reset, opens a scene with what a room holds for droids: a 40x40 floor, the managers they talk to,
	/// the "PathMap" grid over -10..10 and the hero (alive, taking no hits, his own logic off).
	/// The caller adds droids and walls, then calls Engine.EndScene.
	/// </summary>
	static GameObject Room(Vector3 heroPos)
	{
		// Kill counts start from zero, so the death tests can expect a total of exactly one.
		ScoreManager.Reset();
		Engine.BeginScene();
		// A 40x40 floor centred on the origin with its top face at y=0 (centre -0.5, height 1).
		Block(new Vector3(0, -0.5f, 0), new Vector3(40, 1, 40));

		GameObject managers = new GameObject("Managers");
		Add<CharacterManager>(managers);
		Add<CombatHandler>(managers);
		Add<CheatMaster>(managers);
		Add<DroidBrainMaster>(managers);
		GameObject shot = new GameObject("Shot");
		Engine.MakePrefab(shot);
		// A single prefab object fills both weapon slots.
		Add<WeaponFactory>(managers).shoots = new GameObject[] { shot, shot };
		Add<BulletManager>(managers);

		GameObject map = new GameObject("PathMap");
		Add<PathGrid>(map).posY = 5;
		// The corners are set in world space after parenting, so the grid spans x and z from -10
		// to 10.
		Child(map, "PointA").transform.position = new Vector3(-10, 0, -10);
		Child(map, "PointB").transform.position = new Vector3(10, 0, 10);

		GameObject hero = new GameObject("Hero");
		hero.tag = "Player";
		hero.transform.position = heroPos;
		Add<CharacterController>(hero);
		Add<LegoCharacterProps>(hero).team = Team.REPUBLIC;
		Add<MoveStats>(hero);
		PlayerStateMaster psm = Add<PlayerStateMaster>(hero);
		// With his state master disabled the hero neither moves nor acts; tests move him by
		// setting his position directly.
		psm.enabled = false;
		psm.lifeEnergy = 100;
		psm.hitted = true;
		return hero;
	}

	/// <summary>
	/// A droid as a room holds one: root with avatar, controller and action matcher, a rig with the
	/// bones the avatar looks for, and the state master with one child object per state.
	/// </summary>
	internal static DroidStateMaster Droid(string name, Vector3 pos, Team team, string firstState)
	{
		GameObject root = new GameObject(name);
		root.transform.position = pos;
		Add<CharacterController>(root);
		Add<LegoCharacterProps>(root).team = team;
		Add<BattleDroid>(root).weaponType = WeaponType.NONE;
		GameObject rig = Child(root, "Rig");
		// The Animation sits on the Rig child, while the matcher that drives it sits on the root.
		Add<ActionMatcher>(root).avatarAnimation = Add<Animation>(rig);
		foreach (string bone in new[] { "rightHandNull", "rightClavicle", "leftHip" })
			Child(rig, bone);

		// The state master lives on its own "Brain" child, so its parentGO is the root; Matcher
		// and Avatar reach the root's components through it.
		DroidStateMaster dsm = Add<DroidStateMaster>(Child(root, "Brain"));
		// The machine starts in the state of this name, which must be one of StateNames.
		dsm.DEFAULT = firstState;
		for (int i = 0; i < StateNames.Length; i++)
			Child(dsm.gameObject, StateNames[i]).AddComponent(StateTypes[i]);
		return dsm;
	}

	/// <summary>
	/// Nodes are children of the path in the order given; the back-to-patrol test expects the droid
	/// to come back at the first one.
	/// </summary>
	static WayPath Path(params Vector3[] nodes)
	{
		GameObject go = new GameObject("WayPath");
		WayPath path = Add<WayPath>(go);
		foreach (Vector3 p in nodes)
			Add<WayPathNode>(Child(go, "Node")).transform.position = p;
		return path;
	}

	static ActionMatcher Matcher(DroidStateMaster dsm)
	{
		return (ActionMatcher)dsm.parentGO.GetComponent(typeof(ActionMatcher));
	}

	internal static BattleDroid Avatar(DroidStateMaster dsm)
	{
		return (BattleDroid)dsm.parentGO.GetComponent(typeof(BattleDroid));
	}

	/// <summary>
	/// After one frame the droid idles on one of three idle clips; within 1.5 s it moves on to
	/// patrolling.
	/// </summary>
	[Fact]
	public void AnIdleDroidPlaysAnIdleClipThenPatrols()
	{
		Engine.Reset();
		Room(new Vector3(0, 1, -8));
		DroidStateMaster droid = Droid("Droid", new Vector3(0, 1, 8), Team.SEPARATIST, "Idle");
		Engine.EndScene();

		Engine.Frame();
		Assert.Equal("Idle", droid.GetState());
		Assert.Contains(Matcher(droid).currentAnimName, new[] { "idle01", "idle02", "idle03" });

		Assert.True(RunUntil(() => droid.GetState() == "Patrol", 1.5f));
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// The droid starts at the origin; 3 s later it stands on x=4 with z between 1 and 3, so it has
	/// reached the first node (4,0) and is running on to the second (4,4).
	/// </summary>
	[Fact]
	public void APatrollingDroidWalksItsWayPath()
	{
		Engine.Reset();
		Room(new Vector3(-8, 1, -8));
		DroidStateMaster droid = Droid("Droid", new Vector3(0, 1, 0), Team.SEPARATIST, "Patrol");
		droid.patrolWayPath = Path(new Vector3(4, 1, 0), new Vector3(4, 1, 4));
		Engine.EndScene();

		RunUntil(() => false, 3);
		Assert.Equal("Patrol", droid.GetState());
		Assert.InRange(droid.parentGO.transform.position.x, 3.8f, 4.2f);
		Assert.InRange(droid.parentGO.transform.position.z, 1f, 3f);
		Assert.Equal("run", Matcher(droid).currentAnimName);
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// The droid faces +z. At z=-5 the hero is behind it and at z=10 too far ahead; at z=7 one
	/// frame is enough, so its sight reaches somewhere between 7 and 10 units.
	/// </summary>
	[Fact]
	public void TheDroidSeesOnlyAHeroInFrontAndNear()
	{
		Engine.Reset();
		GameObject hero = Room(new Vector3(0, 1, -5));
		DroidStateMaster droid = Droid("Droid", new Vector3(0, 1, 0), Team.SEPARATIST, "Patrol");
		droid.debugIA = true;
		droid.gameObject.AddComponent(typeof(StateMachineDebugger));
		Engine.EndScene();
		StringWriter log = new StringWriter();
		TextWriter console = Engine.Output;
		// With debugIA and StateMachineDebugger on, state changes are written to Engine.Output;
		// the finally restores the writer even when an assertion fails.
		Engine.Output = log;
		try
		{
			// Behind the droid, then in front but beyond its sight.
			RunUntil(() => false, 0.5f);
			hero.transform.position = new Vector3(0, 1, 10);
			RunUntil(() => false, 0.5f);
			Assert.Equal("Patrol", droid.GetState());

			hero.transform.position = new Vector3(0, 1, 7);
			Engine.Frame();
			Assert.Equal("Persuit", droid.GetState());
			Assert.Contains("Droid [PATROL] Change to PERSUIT", log.ToString());
		}
		finally
		{
			Engine.Output = console;
		}
	}

	[Fact]
	public void TheDroidChasesTheHeroRoundAWallUntilItCanShoot()
	{
		Engine.Reset();
		Room(new Vector3(4, 1, 0));
		// Low enough to see over, too high to step on.
		Block(new Vector3(1, 0.45f, 0), new Vector3(1.2f, 0.9f, 7.6f));
		DroidStateMaster droid = Droid("Droid", new Vector3(-4, 1, 0), Team.SEPARATIST, "Patrol");
		// Turning the root toward the hero puts him in front, so the first frame already switches
		// to pursuit.
		droid.transform.parent.LookAt(new Vector3(4, 1, 0));
		Engine.EndScene();

		Engine.Frame();
		Assert.Equal("Persuit", droid.GetState());
		float widest = 0;
		Assert.True(RunUntil(() =>
		{
			widest = Math.Max(widest, Math.Abs(droid.parentGO.transform.position.z));
			return droid.GetState() == "Combat";
		}, 10));
		// Passing |z| 3.8, half the wall's 7.6 length, means the droid walked round an end; x
		// above 1.6 means it got past the far face.
		Assert.True(widest > 3.8f, "went round the wall's end");
		Assert.True(droid.parentGO.transform.position.x > 1.6f, "got past the wall");
		Assert.Contains(droid.parentGO, CombatHandler.instance.activeEnemies);
	}

	[Fact]
	public void AStarFindsNoPathAcrossAWallWithoutGaps()
	{
		Engine.Reset();
		Room(new Vector3(-8, 1, -8));
		// The wall runs the whole 40-unit floor, past the grid's -10..10, so the first call finds
		// no path and returns null; the second stays on one side, 6 units along z.
		Block(new Vector3(0, 1.5f, 0), new Vector3(1.2f, 3, 40));
		Engine.EndScene();
		Engine.Frame();

		Assert.Null(DroidBrainMaster.ResolvePath(new Vector3(-5, 1, 0), new Vector3(5, 1, 0), 100));
		Vector3[] path = DroidBrainMaster.ResolvePath(new Vector3(-5, 1, 0), new Vector3(-5, 1, 6), 100);
		Assert.InRange(path.Length, 4, 6);
		Assert.True(Vector3Util.DistanceXZ(path[path.Length - 1], new Vector3(-5, 1, 6)) < 1.5f);
	}

	[Fact]
	public void ALethalHitKillsTheDroidWhichCountsAsAKill()
	{
		Engine.Reset();
		GameObject hero = Room(new Vector3(0, 1, -15));
		// At z=-12 the droid stands 3 units in front of the hero at z=-15.
		DroidStateMaster droid = Droid("Droid", new Vector3(0, 1, -12), Team.SEPARATIST, "Combat");
		droid.droidType = DroidStateMaster.DroidType.Red;
		Engine.EndScene();
		Engine.Frame();
		Assert.Contains(droid.parentGO, CombatHandler.instance.activeEnemies);

		Avatar(droid).Hit(hero, 100);
		RunUntil(() => false, 1);
		Assert.Equal("Death", droid.GetState());
		Assert.Equal("death", Matcher(droid).currentAnimName);
		Assert.True(CharacterManager.IsDead(droid.parentGO));
		Assert.Equal(1, ScoreManager.GetTotalEnemiesKilledCount());
		Assert.DoesNotContain(droid.parentGO, CombatHandler.instance.activeEnemies);
		// Thrown back, away from the hero.
		Assert.True(droid.parentGO.transform.position.z > -11.5f);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ADroidFallenIntoAPitStaysDeadUnderFurtherHits()
	{
		Engine.Reset();
		GameObject hero = Room(new Vector3(0, 1, -15));
		DroidStateMaster droid = Droid("Droid", new Vector3(0, 1, -12), Team.SEPARATIST, "Combat");
		PitTrigger pit = (PitTrigger)new GameObject("Pit").AddComponent(typeof(PitTrigger));
		Engine.EndScene();
		Engine.Frame();

		// The trigger is called directly with the collider the droid's CharacterController gives
		// it.
		pit.OnTriggerEnter(droid.parentGO.collider);
		RunUntil(() => false, 0.5f);
		Assert.Equal("Death", droid.GetState());
		Avatar(droid).Hit(hero, 10);
		RunUntil(() => false, 0.5f);
		Assert.Equal("Death", droid.GetState());
		// After the fall, the 10-point hit leaves the energy at 100.
		Assert.Equal(100, Avatar(droid).GetEnergy());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AStunnedDroidFallsGetsUpAndFightsOn()
	{
		Engine.Reset();
		GameObject hero = Room(new Vector3(0, 1, -15));
		DroidStateMaster droid = Droid("Droid", new Vector3(0, 1, 0), Team.SEPARATIST, "Combat");
		Engine.EndScene();
		Engine.Frame();

		// The third argument true gives a stunning hit: the droid falls on the "death" clip, gets
		// up on "getUp" and goes back to combat, keeping 100 - 10 = 90 energy.
		Avatar(droid).Hit(hero, 10, true);
		Engine.Frame();
		Assert.Equal("Stunned", droid.GetState());
		Assert.Equal("death", Matcher(droid).currentAnimName);
		Assert.True(RunUntil(() => Matcher(droid).currentAnimName == "getUp", 1.2f));
		Assert.True(RunUntil(() => droid.GetState() == "Combat", 1.2f));
		Assert.Equal(90, Avatar(droid).GetEnergy());
	}

	[Fact]
	public void ADroidThatLostTheHeroWalksBackToItsPatrol()
	{
		Engine.Reset();
		Room(new Vector3(0, 1, -15));
		DroidStateMaster droid = Droid("Droid", new Vector3(-5, 1, -5), Team.SEPARATIST, "Combat");
		// With the hero 15 units away, the fighting droid gives up within 2.5 s and walks to the
		// path's first node, (4.5, 4.5).
		droid.patrolWayPath = Path(new Vector3(4.5f, 1, 4.5f), new Vector3(4.5f, 1, -2.5f));
		Engine.EndScene();

		Assert.True(RunUntil(() => droid.GetState() == "BackToPatrol", 2.5f));
		Assert.True(RunUntil(() => droid.GetState() == "Patrol", 10));
		Assert.True(DistanceXZ(droid.parentGO, new Vector3(4.5f, 1, 4.5f)) < 1.5f);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ADroidWithoutPatrolReturnsToWhereItStoodAndIdles()
	{
		Engine.Reset();
		Room(new Vector3(0, 1, -15));
		DroidStateMaster droid = Droid("Droid", new Vector3(-5, 1, -5), Team.SEPARATIST, "Combat");
		Engine.EndScene();
		Engine.Frame();
		// Moved after the first frame, the droid has to walk back the 14 or so units to (-5,-5),
		// where it stood at scene start.
		droid.parentGO.transform.position = new Vector3(5, 1, 3);

		Assert.True(RunUntil(() => droid.GetState() == "BackToPatrol", 2.5f));
		Assert.True(RunUntil(() => droid.GetState() == "Idle", 10));
		Assert.True(DistanceXZ(droid.parentGO, new Vector3(-5, 1, -5)) < 1.5f);
	}

	[Fact]
	public void ATurretShotTwiceGoesDown()
	{
		Engine.Reset();
		GameObject hero = Room(new Vector3(0, 1, 0));
		GameObject turret = new GameObject("Turret");
		TurretStateMaster tsm = Add<TurretStateMaster>(turret);
		// The target is a box collider on the Gun, two levels under the turret root.
		GameObject gun = Child(Child(turret, "Base"), "Gun");
		gun.transform.position = new Vector3(0, 1, 4);
		Add<BoxCollider>(gun);
		Engine.EndScene();
		Engine.Frame();

		BulletManager.Shoot(Team.REPUBLIC, hero.transform, gun.transform.position, 15, hero.transform);
		RunUntil(() => false, 1.5f);
		Assert.Equal(40, tsm.GetEnergy());

		BulletManager.Shoot(Team.REPUBLIC, hero.transform, gun.transform.position, 15, hero.transform);
		// The first 15-point shot leaves the turret 40 energy; the second destroys it, and the
		// null check relies on Unity's equality treating a destroyed component as null.
		Assert.True(RunUntil(() => tsm == null, 1.5f));
	}

	[Fact]
	public void FreedAlliesFollowTheHeroInFormation()
	{
		Engine.Reset();
		Room(new Vector3(0, 1, 0));
		GameObject roomManagers = new GameObject("RoomManagers");
		roomManagers.tag = "RoomManagers";
		// The group sits on an object tagged "RoomManagers", as a room holds it.
		NPCGroup group = Add<NPCGroup>(roomManagers);
		DroidStateMaster[] allies = {
			Droid("Trooper1", new Vector3(-6, 1, -6), Team.REPUBLIC, "Idle"),
			Droid("Trooper2", new Vector3(6, 1, -7), Team.REPUBLIC, "Idle") };
		Engine.EndScene();
		Engine.Frame();
		foreach (DroidStateMaster ally in allies)
		{
			// The type is set and the troopers are added only after the first frame, once the
			// scene has started.
			ally.npcType = DroidStateMaster.NPCType.Trooper;
			group.AddFollower(ally.parentGO);
		}

		// Both troopers must be within 1.5 units of their slots within 10 s.
		Assert.True(RunUntil(() => DistanceXZ(allies[0].parentGO, group.GetPositionInFormation(0)) < 1.5f
			&& DistanceXZ(allies[1].parentGO, group.GetPositionInFormation(1)) < 1.5f, 10));
		// Left and right, one row behind the hero who faces +z.
		Assert.Equal(new Vector3(-1.5f, 1, -2), group.GetPositionInFormation(0));
		Assert.Equal(new Vector3(1.5f, 1, -2), group.GetPositionInFormation(1));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void FreedTroopersPassTheHeroRoundTheRoomWithoutJamming()
	{
		Engine.Reset();
		// The 0.2 offsets keep the hero off the path cells' centres.
		GameObject hero = Room(new Vector3(0.2f, 1, 0.2f));
		GameObject roomManagers = new GameObject("RoomManagers");
		roomManagers.tag = "RoomManagers";
		NPCGroup group = Add<NPCGroup>(roomManagers);
		// In front of the hero, who faces +z: their ways to their places behind him run through his spot.
		DroidStateMaster[] allies = {
			Droid("Trooper1", new Vector3(0.5f, 1, 6.5f), Team.REPUBLIC, "Idle"),
			Droid("Trooper2", new Vector3(0.5f, 1, 8.5f), Team.REPUBLIC, "Idle") };
		Engine.EndScene();
		Engine.Frame();
		foreach (DroidStateMaster ally in allies)
		{
			ally.npcType = DroidStateMaster.NPCType.Trooper;
			group.AddFollower(ally.parentGO);
		}

		// Round the room, 0.3 off the path cells' centres so path nodes lie inside the hero's box off
		// the troopers' line; after each stop the hero turns about, so the squad has to pass him again.
		foreach (Vector3 stop in new[] { new Vector3(0.2f, 1, 0.2f), new Vector3(0.2f, 1, 0.2f), new Vector3(6.2f, 1, 4.2f), new Vector3(-4.8f, 1, -3.8f) })
		{
			hero.transform.position = stop;
			Assert.True(RunUntil(() => DistanceXZ(allies[0].parentGO, group.GetPositionInFormation(0)) < 1.5f
				&& DistanceXZ(allies[1].parentGO, group.GetPositionInFormation(1)) < 1.5f, 10));
			// Turning him about puts the slots behind him on the side where the squad stands, so
			// it has to pass him again; the first stop repeats his start for this reason.
			hero.transform.Rotate(0, 180, 0);
		}
		// The squad now stands in front of him: walking on through it for 3 s, he is not held up.
		CharacterController cc = (CharacterController)hero.GetComponent(typeof(CharacterController));
		Vector3 from = hero.transform.position;
		// At 3 units/s for 3 s he would cover 9 units; more than 8.5 means the troopers held him
		// back by less than 0.5. SimpleMove is needed as his own logic is off.
		for (int i = 0; i < 3 / Engine.frameStep; i++)
		{
			cc.SimpleMove(hero.transform.forward * 3);
			Engine.Frame();
		}
		Assert.True(DistanceXZ(hero, from) > 8.5f);
	}
}
