using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>
/// The game camera, the room transition wipes, the hidden debug panel and the older OnGUI screens.
/// Nothing is drawn, so each test reads the state the game code leaves.
/// </summary>
public class CameraAndDebugTests
{
	private static GameObject Obj(string name, GameObject parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	private static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
			Engine.Frame();
	}

	private static Engine.GuiItem Drawn(string text)
	{
		return Engine.GuiRecord.Find(i => i.Text == text);
	}

	[Fact]
	public void GameCamera_LeadsTheHeroStopsAtTheRoomEdgeAndPullsBackForEnemies()
	{
		Engine.Reset();
		Engine.BeginScene();
		Obj("Managers", null, typeof(CombatHandler));
		GameObject hero = Obj("Hero", null, typeof(CharacterController));
		hero.tag = "Player";
		((RoomLimit)Obj("RoomMin", null, typeof(RoomLimit)).GetComponent(typeof(RoomLimit))).type = RoomLimit.LimitType.Min;
		GameObject max = Obj("RoomMax", null, typeof(RoomLimit));
		max.transform.position = new Vector3(8, 0, 0);
		((RoomLimit)max.GetComponent(typeof(RoomLimit))).type = RoomLimit.LimitType.Max;
		GameObject camGo = Obj("GameCamera", null, typeof(Camera), typeof(SmoothFollow));
		SmoothFollow follow = (SmoothFollow)camGo.GetComponent(typeof(SmoothFollow));
		follow.mainCamera = camGo.camera;
		follow.distanceFromPlayer = new Vector3(0, 4.51f, 7.3f);
		follow.maxCombatRadius = 10;
		follow.maxZoomOut = 3;
		Engine.EndScene();
		CharacterController cc = (CharacterController)hero.collider;
		Transform cam = camGo.transform;

		Frames(2);
		Assert.Null(GameObject.Find("RoomMax"));
		Assert.Equal(new Vector3(0, 4.51f, -7.3f), cam.position);

		// Walking right at 5 units/s the camera runs ahead of the hero.
		for (int i = 0; i < 20; i++) { cc.Move(new Vector3(0.25f, 0, 0)); Engine.Frame(); }
		Assert.Equal(5f, hero.transform.position.x, 3);
		Assert.InRange(cam.position.x - 5f, 0.5f, 3f);
		// Past the room's right edge it stays where it was.
		for (int i = 0; i < 20; i++) { cc.Move(new Vector3(0.25f, 0, 0)); Engine.Frame(); }
		float edgeX = cam.position.x;
		Assert.True(edgeX <= 8f);
		for (int i = 0; i < 10; i++) { cc.Move(new Vector3(0.25f, 0, 0)); Engine.Frame(); }
		Assert.Equal(edgeX, cam.position.x);

		// An active enemy 5 units away pulls the camera back, capped at maxZoomOut; it returns once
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
		Camera tcam = (Camera)Obj("TransitionCamera", root, typeof(Camera)).GetComponent(typeof(Camera));
		TransitionPlane tp = (TransitionPlane)root.AddComponent(typeof(TransitionPlane));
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
		Assert.Equal(new Vector3(0, 0, 5), tp.plane.transform.localPosition);
		Frames(11);
		Assert.Equal(new[] { "in" }, calls);
		Assert.False(tcam.enabled);
		Assert.Equal(Vector3.zero, tp.plane.transform.localPosition);

		TransitionPlane.FadeOut(s => calls.Add("out"));
		Assert.Equal(0f, tp.plane.transform.rotation.eulerAngles.y, 2);
		Frames(25);
		Assert.Equal(new[] { "in", "out" }, calls);
		Assert.Equal(new Vector3(0, 0, -10), tp.plane.transform.localPosition);

		// The wipe over a snapshot: new room ready at once, slide after 4 s, gone 1.5 s later.
		GameObject camGo = Obj("GameCamera", null, typeof(Camera));
		StarWarsTransition sw = (StarWarsTransition)camGo.AddComponent(typeof(StarWarsTransition));
		sw.NewRoomReady += s => calls.Add("ready");
		sw.TransitionStarted += s => calls.Add("started");
		sw.TransitionFinished += s => calls.Add("finished");
		Engine.Frame();
		Assert.Equal("ready", calls[2]);
		Assert.NotNull(GameObject.Find("plane"));
		Frames(79);
		Assert.Equal(3, calls.Count);
		Frames(2);
		Assert.Equal("started", calls[3]);
		Frames(32);
		Assert.Equal(new[] { "in", "out", "ready", "started", "finished" }, calls);
		Assert.Null(GameObject.Find("plane"));
		Assert.Null(camGo.GetComponent(typeof(StarWarsTransition)));
		Assert.Empty(Engine.Exceptions);
	}

	private static int FreePort()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	private static void Click(Engine.GuiItem item)
	{
		Assert.NotNull(item);
		Input.SetMousePosition(new Vector3(item.Rect.x + item.Rect.width / 2, Screen.height - (item.Rect.y + item.Rect.height / 2), 0));
		Input.SetMouseButton(0, true);
		Engine.Frame();
		Input.SetMouseButton(0, false);
		Engine.Frame();
	}

	/// <summary>The button drawn on the same row as the label.</summary>
	private static Engine.GuiItem RowButton(string label, string button)
	{
		Engine.GuiItem row = Drawn(label);
		Assert.NotNull(row);
		return Engine.GuiRecord.Find(i => i.Kind == "Button" && i.Text == button && i.Rect.y == row.Rect.y);
	}

	private static void TypeCode()
	{
		foreach (string key in new[] { "d", "B", "g", "5" })
		{
			Input.TypeText(key);
			Engine.Frame();
		}
		Engine.Frame();
	}

	[Fact]
	public void DebugPanel_OpensOnItsCode_AddsBricksAndLocksUnlocksAndWinsLevels()
	{
		Engine.Reset();
		Host.Boot(Host.DefaultSrc(FreePort()));
		for (int i = 0; i < 600 && !(SceneMasterFG.Instance != null && !SceneMasterFG.Instance.gameCamera.enabled); i++)
			Engine.Frame();
		SceneMasterFG.LoadLobby();
		for (int i = 0; i < 600 && Application.loadedLevelName != Scenes.LOBBY; i++)
			Engine.Frame();
		Host.Wait(3.2f);
		Host.Click("AnakinHotspot");
		Host.Wait(1);
		CharacterProgress anakin = PlayerSession.characterPrg[Characters.ANAKIN];
		GridLevel level3 = GuiLevelGridManager.instance.GridLevels[2];

		// A wrong key restarts the sequence.
		Input.TypeText("d");
		Engine.Frame();
		Input.TypeText("x");
		Engine.Frame();
		TypeCode();
		Assert.NotNull(Drawn("Game: " + ConfigParams.GameVersion + " StrXml: " + ConfigParams.XmlVersion));
		Assert.Equal(new Rect(10, 98, 50, 22), Drawn("Brick!").Rect);

		int bricks = anakin.bricksToAssign;
		Click(Drawn("Brick!"));
		Assert.Equal(bricks + 1, anakin.bricksToAssign);

		Click(RowButton("L3 L", "Unlck"));
		Assert.Equal(LevelStatus.AVAILABLE, LevelUnLockRules.GetLevelStatus(3));
		Assert.Equal((int)LevelStatus.AVAILABLE, level3.levelStatus);
		Click(RowButton("L3 UL", "Lck"));
		Assert.Equal(LevelStatus.LOCKED, LevelUnLockRules.GetLevelStatus(3));
		Assert.Equal((int)LevelStatus.LOCKED, level3.levelStatus);

		Click(RowButton("L1 UL", "W"));
		Click(RowButton("L2 UL", "W"));
		Assert.True(anakin.levelProgress[1].won);
		Assert.Equal(LevelStatus.AVAILABLE, LevelUnLockRules.GetLevelStatus(3));
		Click(RowButton("L2 UL", "L"));
		Assert.False(anakin.levelProgress[1].won);

		TypeCode();
		Assert.Null(Drawn("Brick!"));
		Assert.Empty(Engine.Exceptions);
	}

	private static void PressSpace()
	{
		Input.SetKey(KeyCode.Space, true);
		Engine.Frame();
		Input.SetKey(KeyCode.Space, false);
		Engine.Frame();
	}

	private static void ShowScreen<T>(string name, string field, string textureName) where T : Component
	{
		T c = (T)Obj(name, null, typeof(T)).GetComponent(typeof(T));
		typeof(T).GetField(field).SetValue(c, new Texture2D(4, 4) { name = textureName });
	}

	[Fact]
	public void OlderScreens_DrawFullScreenAndSpaceGoesToTheLobby()
	{
		Engine.Reset();
		List<string> loaded = new List<string>();
		Engine.SceneLoader = name =>
		{
			loaded.Add(name);
			switch (name)
			{
			case "Splash": ShowScreen<Splash>(name, "splashTexture", "splash"); break;
			case "GameOver": ShowScreen<GameOver>(name, "gameOverTexture", "over"); break;
			case "MissionComplete": ShowScreen<MissionComplete>(name, "missionCompleteTexture", "complete"); break;
			case "Loader":
				ShowScreen<Preloader>(name, "preloadTexture", "loading");
				((Preloader)GameObject.Find(name).GetComponent(typeof(Preloader))).loadingBar = new Texture2D(4, 4) { name = "bar" };
				break;
			}
		};
		Engine.BeginScene();
		GameObject master = Obj("SceneMaster", null, typeof(SceneMasterFG), typeof(SceneMaster));
		SceneMasterFG fg = (SceneMasterFG)master.GetComponent(typeof(SceneMasterFG));
		fg.splash = "Splash";
		fg.lobby = "Lobby";
		fg.simulateLevelLoading = false;
		fg.preloaderObj = Obj("Preloader", master);
		SceneMaster old = (SceneMaster)master.GetComponent(typeof(SceneMaster));
		old.loader = "Loader";
		old.level = "room_1";
		old.gameOver = "GameOver";
		old.missionComplete = "MissionComplete";
		Engine.EndScene();

		// Without page parameters the start scene goes straight to the splash.
		Frames(2);
		Assert.Equal(new Rect(0, 0, 750, 500), Drawn("splash").Rect);
		PressSpace();
		Assert.Equal(new[] { "Splash", "Lobby" }, loaded);

		foreach (string[] s in new[] { new[] { old.gameOver, "over" }, new[] { old.missionComplete, "complete" } })
		{
			Application.LoadLevel(s[0]);
			Frames(2);
			Assert.Equal(new Rect(0, 0, 750, 500), Drawn(s[1]).Rect);
			PressSpace();
			Assert.Equal("Lobby", loaded[loaded.Count - 1]);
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
