using System;
using UnityEngine;
using static SceneKit;

/// <summary>
/// Builds the objects of each scene that the game loads by name, as the code finds and wires
/// them. Engine scenes are not written: only what the code needs to run is made here.
/// </summary>
public static partial class Scenes
{
	public const string SPLASH = "Splash";
	public const string LOBBY = "Lobby";
	public const string GAME_OVER = "GameOver";
	public const string MISSION_COMPLETE = "MissionComplete";

	/// <summary>
	/// The scene loader that Application.LoadLevel hands each scene name to.
	/// </summary>
	public static void Load(string name)
	{
		// A room's "Managers" carries more, so the room makes its own.
		if (!name.StartsWith("room_"))
			Managers(null);
		switch (name)
		{
		case SPLASH: BuildSplash(); break;
		case LOBBY: BuildLobby(); break;
		case GAME_OVER: BuildGameOver(); break;
		case MISSION_COMPLETE: BuildMissionComplete(); break;
		default:
			if (name.StartsWith("room_"))
				BuildRoom(name);
			else
				Debug.LogError("No scene named " + name);
			break;
		}
	}

	/// <summary>
	/// The scene's own "Managers", made first in each scene: DelayHack's Start gives it the
	/// scene's SoundList and SoundManager before the scene's other Starts ask for sounds, and a
	/// scene change ends them with all they play. No sound files: a blank clip for each sound,
	/// named as SoundManager looks them up.
	/// </summary>
	static GameObject Managers(GameObject parent, params Type[] components)
	{
		GameObject managers = Obj("Managers", parent, typeof(DelayHack));
		foreach (Type t in components)
			managers.AddComponent(t);
		string[] sounds = Enum.GetNames(typeof(SndId));
		DelayHack hack = Get<DelayHack>(managers);
		hack.soundClips = new AudioClip[sounds.Length];
		for (int i = 0; i < sounds.Length; i++)
			hack.soundClips[i] = new AudioClip { name = sounds[i] };
		return managers;
	}

	/// <summary>
	/// The scene the game starts in: its "Managers", and the persistent "SceneMaster" with the
	/// preloader and its trivia, the back end and the managers used from the start on.
	/// </summary>
	public static SceneMasterFG BuildStartup()
	{
		Managers(null);
		GameObject master = Obj("SceneMaster", null, typeof(SceneMasterFG), typeof(Interval));
		Obj("BackEnd", master, typeof(BackEnd));

		SceneMasterFG fg = Get<SceneMasterFG>(master);
		fg.splash = SPLASH;
		fg.lobby = LOBBY;
		fg.gameOver = GAME_OVER;
		fg.missionComplete = MISSION_COMPLETE;

		// The pause and tutorial GUIs find the camera they place their sounds at by this name when
		// they wake, which is in the lobby, so it is the persistent game camera.
		GameObject cam = Obj("ScrollCamera_V2", master, typeof(Camera), typeof(AudioListener), typeof(SmoothFollow));
		cam.tag = "MainCamera";
		fg.gameCamera = Get<Camera>(cam);
		SmoothFollow follow = Get<SmoothFollow>(cam);
		follow.mainCamera = fg.gameCamera;
		// Behind and above the hero as LocateCamera places it, pulled back by up to 3 for enemies
		// within 10.
		follow.distanceFromPlayer = new Vector3(0, 4.51f, 7.3f);
		follow.maxCombatRadius = 10;
		follow.maxZoomOut = 3;

		fg.preloaderObj = BuildPreloader(master);
		fg.mainGUI = BuildMainGuiPrefab(master);
		return fg;
	}

	static GameObject BuildPreloader(GameObject master)
	{
		GameObject root = GuiTree("Preloader", master);
		GuiPreloaderManager pm = Add<GuiPreloaderManager>(root);
		// The trivia plays its sounds at the main camera while the game camera is off.
		Obj("PreloaderCamera", root, typeof(Camera)).tag = "MainCamera";
		pm.defaultColor = Color.white;
		pm.overColor = Color.yellow;

		GuiTexture bar = Image("PreloaderBar", root, 225, 410, 0, 10);
		AnimPreloaderBarSize size = Add<AnimPreloaderBarSize>(bar.gameObject);
		size.fullSize = 300;
		Add<AnimPreloaderColor>(bar.gameObject).animDuration = 0.5f;

		GuiTexture r2 = Image("R2D2", root, 0, 420, 40, 40);
		AnimR2D2Size r2Size = Add<AnimR2D2Size>(r2.gameObject);
		r2Size.animPositionObj = Add<AnimR2D2Position>(r2.gameObject);

		GuiLabel fs = Label("FullscreenMessage", root, 225, 470, 300, 20, "");
		Localize(fs, StringConsts.FULLSCREEN_MSG);
		fs.color = new Color(1, 1, 1, 0);
		Add<AnimColorFromTo>(fs.gameObject).colorFrom = new Color(1, 1, 1, 0);

		GuiGroup cont = Gui<GuiGroup>("ContinueButton", root, 300, 330, 150, 30);
		Add<AnimColorFromTo>(cont.gameObject);
		Localize(Label("ContinueText", cont.gameObject, 0, 0, 150, 30, "Continue"), StringConsts.CONTINUE);
		pm.continueButton = cont;

		GameObject trivia = Obj("Trivia", root, typeof(GuiGroup), typeof(TriviaManager));
		GuiGroup group = Get<GuiGroup>(trivia);
		group.visible = true;
		group.color = Color.white;
		group.width = 750;
		group.height = 500;
		TriviaManager tm = Get<TriviaManager>(trivia);
		tm.defaultColor = Color.white;
		tm.overColor = Color.yellow;
		tm.correctColor = Color.green;
		tm.incorrectColor = Color.red;
		tm.defaultColorGlow = new Color(1, 1, 1, 0);
		tm.overColorGlow = Color.white;
		tm.correctColorGlow = Color.green;
		tm.incorrectColorGlow = Color.red;
		tm.mouseOver = new AudioClip { name = "mouseOver" };
		tm.triviaRight = new AudioClip { name = "triviaRight" };
		tm.triviaWrong = new AudioClip { name = "triviaWrong" };
		Label("Question", trivia, 100, 150, 550, 40, "");
		string[] letters = { "A", "B", "C" };
		for (int i = 0; i < 3; i++)
		{
			Label("Answer" + letters[i], trivia, 150, 200 + i * 40, 450, 30, "");
			Image("Glow" + letters[i], trivia, 140, 200 + i * 40, 470, 30).MouseEnabled = false;
		}
		return root;
	}
}
