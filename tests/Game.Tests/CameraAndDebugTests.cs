using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static SceneKit;

/// <summary>
/// The game camera, the room transition wipes, the hidden debug panel and the older OnGUI screens.
/// Nothing is drawn, so each test reads the state the game code leaves.
/// </summary>
public class CameraAndDebugTests
{
	private static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }

	private static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.001f, "expected " + expected + " got " + actual);

	private static Engine.GuiItem Drawn(string text) => Engine.GuiRecord.Find(i => i.Text == text);

	[Fact]
	public void GameCamera_LeadsTheHeroStopsAtTheRoomEdgeAndPullsBackForEnemies()
	{
		Engine.Reset();
		Engine.BeginScene();
		Obj("Managers", null, typeof(CombatHandler));
		GameObject hero = Obj("Hero", null, typeof(CharacterController));
		hero.tag = "Player";
		Add<RoomLimit>(Obj("RoomMin", null)).type = RoomLimit.LimitType.Min;
		Add<RoomLimit>(Obj("RoomMax", null)).type = RoomLimit.LimitType.Max;
		GameObject.Find("RoomMax").transform.position = new Vector3(8, 0, 0);
		GameObject camGo = Obj("GameCamera", null, typeof(Camera));
		SmoothFollow follow = Add<SmoothFollow>(camGo);
		follow.mainCamera = camGo.camera;
		follow.distanceFromPlayer = new Vector3(0, 4.51f, 7.3f);
		follow.maxCombatRadius = 10;
		follow.maxZoomOut = 3;
		Engine.EndScene();
		CharacterController cc = (CharacterController)hero.collider;
		Transform cam = camGo.transform;
		System.Action<int> walk = n => { for (int i = 0; i < n; i++) { cc.Move(new Vector3(0.25f, 0, 0)); Engine.Frame(); } };

		Frames(2);
		Assert.Null(GameObject.Find("RoomMax"));
		Near(new Vector3(0, 4.51f, -7.3f), cam.position);
		// Walking right at 5 units/s the camera runs ahead of the hero; past the room's right edge
		// it stays where it was.
		walk(20);
		Assert.Equal(5f, hero.transform.position.x, 3);
		Assert.InRange(cam.position.x - 5f, 0.5f, 3f);
		walk(20);
		float edgeX = cam.position.x;
		Assert.True(edgeX <= 8f);
		walk(10);
		Assert.Equal(edgeX, cam.position.x);

		// An active enemy 5 units away pulls the camera back, up to maxZoomOut; it comes back when
		// the fight is over.
		cc.Move(Vector3.zero);
		GameObject droid = Obj("Droid", null);
		droid.transform.position = hero.transform.position + new Vector3(0, 0, 5);
		CombatHandler.instance.activeEnemies.Add(droid);
		Frames(200);
		Assert.Equal(-7.3f - 3f, cam.position.z, 2);
		Assert.Equal(4.51f, cam.position.y, 3);
		CombatHandler.instance.activeEnemies.Clear();
		Frames(300);
		Assert.Equal(-7.3f, cam.position.z, 2);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void Transitions_SlideToTheirEndAndCallBackOnce()
	{
		Engine.Reset();
		Engine.BeginScene();
		GameObject root = Obj("Transition", null);
		Camera tcam = Add<Camera>(Obj("TransitionCamera", root));
		TransitionPlane tp = Add<TransitionPlane>(root);
		tp.plane = Obj("Plane", root);
		tp.fadeTime = 1;
		tp.fadeInFrom = new Vector3(0, 0, 10);
		tp.fadeOutTo = new Vector3(0, 0, -10);
		Engine.EndScene();
		Engine.Frame();
		Assert.False(tcam.enabled);

		List<string> calls = new List<string>();
		TransitionPlane.FadeIn(s => calls.Add("in"));
		Assert.True(tcam.enabled);
		Assert.Equal(180f, tp.plane.transform.rotation.eulerAngles.y, 2);
		Frames(10);
		Near(new Vector3(0, 0, 5), tp.plane.transform.localPosition);
		Frames(11);
		Assert.Equal(new[] { "in" }, calls);
		Assert.False(tcam.enabled);
		Near(Vector3.zero, tp.plane.transform.localPosition);
		TransitionPlane.FadeOut(s => calls.Add("out"));
		Assert.Equal(0f, tp.plane.transform.rotation.eulerAngles.y, 2);
		Frames(25);
		Assert.Equal(new[] { "in", "out" }, calls);
		Near(new Vector3(0, 0, -10), tp.plane.transform.localPosition);

		// The wipe over a snapshot: new room ready at once, slide after 4 s, gone 1.5 s later.
		GameObject camGo = Obj("GameCamera", null, typeof(Camera));
		StarWarsTransition sw = Add<StarWarsTransition>(camGo);
		sw.NewRoomReady += s => calls.Add("ready");
		sw.TransitionStarted += s => calls.Add("started");
		sw.TransitionFinished += s => calls.Add("finished");
		Frames(80);
		Assert.Equal(new[] { "in", "out", "ready" }, calls);
		Assert.NotNull(GameObject.Find("plane"));
		Frames(2);
		Assert.Equal("started", calls[3]);
		Frames(32);
		Assert.Equal(new[] { "in", "out", "ready", "started", "finished" }, calls);
		Assert.Null(GameObject.Find("plane"));
		Assert.Null(camGo.GetComponent(typeof(StarWarsTransition)));
		Assert.Empty(Engine.Exceptions);
	}

	private static void Click(Engine.GuiItem item)
	{
		Assert.NotNull(item);
		Input.SetMousePosition(new Vector3(item.Rect.x + item.Rect.width / 2, Screen.height - (item.Rect.y + item.Rect.height / 2), 0));
		Input.SetMouseButton(0, true);
		Engine.Frame();
		Input.SetMouseButton(0, false);
		Frames(2);
	}

	/// <summary>The button drawn on the same row as the label.</summary>
	private static Engine.GuiItem RowButton(string label, string button) =>
		Engine.GuiRecord.Find(i => i.Kind == "Button" && i.Text == button && i.Rect.y == Drawn(label).Rect.y);

	/// <summary>Types one key a frame, as a player would.</summary>
	private static void Type(params string[] keys) { foreach (string key in keys) { Input.TypeText(key); Engine.Frame(); } Engine.Frame(); }

	[Fact]
	public void DebugPanel_OpensOnItsCode_AddsBricksAndLocksUnlocksAndWinsLevels()
	{
		Engine.Reset();
		Host.Boot(Host.DefaultSrc(1));
		// Once the start files are read the game camera is off and the splash would send the player on.
		for (int i = 0; i < 600 && SceneMasterFG.Instance.gameCamera.enabled; i++) Engine.Frame();
		SceneMasterFG.LoadLobby();
		for (int i = 0; i < 600 && Application.loadedLevelName != Scenes.LOBBY; i++) Engine.Frame();
		Host.Wait(3.2f);
		Host.Click("AnakinHotspot");
		Host.Wait(1);
		CharacterProgress anakin = PlayerSession.characterPrg[Characters.ANAKIN];
		GridLevel level3 = GuiLevelGridManager.instance.GridLevels[2];

		// A wrong key restarts the sequence; the code is matched ignoring case.
		Type("d", "b", "x", "g", "5");
		Assert.Null(Drawn("Brick!"));
		Type("d", "B", "g", "5");
		Assert.NotNull(Drawn("Game: " + ConfigParams.GameVersion + " StrXml: " + ConfigParams.XmlVersion));
		Assert.Equal(new Rect(10, 98, 50, 22), Drawn("Brick!").Rect);

		int bricks = anakin.bricksToAssign;
		Click(Drawn("Brick!"));
		Assert.Equal(bricks + 1, anakin.bricksToAssign);
		// Unlock and lock again level 3; the galaxy map card follows.
		Click(RowButton("L3 L", "Unlck"));
		Assert.Equal(LevelStatus.AVAILABLE, LevelUnLockRules.GetLevelStatus(3));
		Assert.Equal((int)LevelStatus.AVAILABLE, level3.levelStatus);
		Click(RowButton("L3 UL", "Lck"));
		Assert.Equal(LevelStatus.LOCKED, LevelUnLockRules.GetLevelStatus(3));
		Assert.Equal((int)LevelStatus.LOCKED, level3.levelStatus);
		// Wins on levels 1 and 2 open level 3 by the rules; L takes a win back.
		Click(RowButton("L1 UL", "W"));
		Click(RowButton("L2 UL", "W"));
		Assert.True(anakin.levelProgress[1].won);
		Assert.Equal((int)LevelStatus.AVAILABLE, level3.levelStatus);
		Click(RowButton("L2 UL", "L"));
		Assert.False(anakin.levelProgress[1].won);

		Type("d", "b", "g", "5");
		Assert.Null(Drawn("Brick!"));
		Assert.Empty(Engine.Exceptions);
	}

	private static Texture2D Tex(string name) => new Texture2D(4, 4) { name = name };

	[Fact]
	public void OlderScreens_DrawFullScreenAndSpaceGoesToTheLobby()
	{
		Engine.Reset();
		System.Action pressSpace = () => { Input.SetKey(KeyCode.Space, true); Engine.Frame(); Input.SetKey(KeyCode.Space, false); Engine.Frame(); };
		List<string> loaded = new List<string>();
		Engine.SceneLoader = name =>
		{
			loaded.Add(name);
			switch (name)
			{
			case "Splash": Add<Splash>(Obj(name, null)).splashTexture = Tex("splash"); break;
			case "GameOver": Add<GameOver>(Obj(name, null)).gameOverTexture = Tex("over"); break;
			case "MissionComplete": Add<MissionComplete>(Obj(name, null)).missionCompleteTexture = Tex("complete"); break;
			case "Loader": Preloader p = Add<Preloader>(Obj(name, null)); p.preloadTexture = Tex("loading"); p.loadingBar = Tex("bar"); break;
			}
		};
		Engine.BeginScene();
		GameObject master = Obj("SceneMaster", null);
		SceneMasterFG fg = Add<SceneMasterFG>(master);
		fg.splash = "Splash";
		fg.lobby = "Lobby";
		fg.simulateLevelLoading = false;
		fg.preloaderObj = Obj("Preloader", master);
		SceneMaster old = Add<SceneMaster>(master);
		old.loader = "Loader";
		old.gameOver = "GameOver";
		old.missionComplete = "MissionComplete";
		Engine.EndScene();

		// The preloader hands over to the splash once the start files are read.
		Engine.Frame();
		SceneMasterFG.ShowSplash();
		Frames(2);
		Assert.Equal(new Rect(0, 0, 750, 500), Drawn("splash").Rect);
		pressSpace();
		foreach (string[] s in new[] { new[] { old.gameOver, "over" }, new[] { old.missionComplete, "complete" } })
		{
			Application.LoadLevel(s[0]);
			Frames(2);
			Assert.Equal(new Rect(0, 0, 750, 500), Drawn(s[1]).Rect);
			pressSpace();
		}
		Assert.Equal(new[] { "Splash", "Lobby", "GameOver", "Lobby", "MissionComplete", "Lobby" }, loaded);

		// The preloader shows the level's stream progress (all streamed) as a full 100 px bar.
		Application.LoadLevel(old.loader);
		Frames(2);
		Assert.NotNull(Drawn("loading"));
		Assert.Equal(new Rect(325, 375, 100, 10), Drawn("bar").Rect);
		Assert.Same(old, SceneMaster.instance);
		Assert.Empty(Engine.Exceptions);
	}
}
