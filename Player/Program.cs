using System;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// The start. Plays the web page's part: sets the start parameters, builds the first scene,
/// runs frames and turns typed commands into input, printing what the game shows.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Host.Start(args);
		Host.Run(Console.In);
		return 0;
	}
}

/// <summary>
/// The host's steps, shared by the Player and the tests.
/// </summary>
public static class Host
{
	public static int frameLimit = 2000;
	static int _frames;

	/// <summary>
	/// Folder of the data files that the game reads (Deploy/), found beside the solution.
	/// </summary>
	public static string DeployPath
	{
		get { return Path.Combine(Root(), "Deploy"); }
	}

	/// <summary>
	/// The folder holding Game.slnx: above the binaries, else above this source file (for builds
	/// whose output lies outside the tree).
	/// </summary>
	static string Root([CallerFilePath] string source = "")
	{
		foreach (string start in new string[] { AppContext.BaseDirectory, source })
		{
			for (string dir = start; dir != null; dir = Path.GetDirectoryName(dir))
				if (File.Exists(Path.Combine(dir, "Game.slnx")))
					return dir;
		}
		return Directory.GetCurrentDirectory();
	}

	/// <summary>
	/// The page's src value: the game in Deploy/, so that the file names the config gives resolve
	/// there, and its parameters, pointing at Deploy/ and at the score server on this machine.
	/// </summary>
	public static string DefaultSrc(int port)
	{
		string deploy = "file://" + DeployPath + "/";
		return deploy + "game.unity3d?config=" + deploy + "lsw-strings-en.xml"
			+ "&starWarText=" + deploy + "starwarstext-en.png"
			+ "&trivia=" + deploy + "starwars-trivia.xml"
			+ "&be=http://127.0.0.1:" + port + "/Info&retUrl="
			+ "&obiwanURL=obiwan.html&anakinURL=anakin.html&asajjURL=asajj.html&dookuURL=dooku.html";
	}

	/// <summary>
	/// Options: --src URL (the page's src value), --port N and --user NAME (the score server
	/// stand-in it starts), --frames N (frame limit).
	/// </summary>
	public static void Start(string[] args)
	{
		int port = 8642;
		string src = null;
		string user = null;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			switch (args[i])
			{
			case "--src": src = args[i + 1]; break;
			case "--port": port = int.Parse(args[i + 1]); break;
			case "--user": user = args[i + 1]; break;
			case "--frames": frameLimit = int.Parse(args[i + 1]); break;
			}
		}
		if (src == null)
			src = DefaultSrc(port);

		ScoreServerLauncher.EnsureRunning(src, user);
		// The engine's fixed step: the hero reads input and a saber swing hits in FixedUpdate,
		// whose short windows a longer frame would skip.
		Engine.frameStep = 0.02f;
		Boot(src);
	}

	/// <summary>
	/// Sets the page's parameters, registers the scene loader and builds the start scene.
	/// </summary>
	public static void Boot(string src)
	{
		Engine.Output = Console.Out;
		Application.platform = RuntimePlatform.WindowsWebPlayer;
		Application.dataPath = Path.Combine(Path.GetDirectoryName(DeployPath), "Data");
		Application.srcValue = src;
		Engine.SceneLoader = Scenes.Load;
		_frames = 0;
		Engine.BeginScene();
		Scenes.BuildStartup();
		Engine.EndScene();
	}

	public static void Run(TextReader input)
	{
		string line;
		while ((line = input.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			Console.WriteLine("> " + line);
			if (!Execute(line))
			{
				Engine.Quit();
				return;
			}
		}
		// With no more input the game runs on until its frame limit.
		while (_frames < frameLimit)
			Frames(1);
		Engine.Quit();
	}

	/// <summary>
	/// Runs one typed command; false for quit.
	/// </summary>
	public static bool Execute(string line)
	{
		string[] words = line.Split(new char[] {' '}, 2);
		string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
		switch (words[0])
		{
		case "frames": Frames(int.Parse(arg)); break;
		case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
		case "click": Click(arg); break;
		case "key": Key(arg); break;
		case "press":
			// "press Jump+Attack" presses several on the same frame.
			string[] axis = arg.Split(' ');
			float value = axis.Length > 1 ? float.Parse(axis[1], CultureInfo.InvariantCulture) : 1f;
			foreach (string name in axis[0].Split('+'))
			{
				Input.SetAxis(name, value);
				Input.SetButton(name, value != 0);
			}
			Frames(1);
			break;
		case "release":
			foreach (string name in arg.Split('+'))
			{
				Input.SetAxis(name, 0);
				Input.SetButton(name, false);
			}
			Frames(1);
			break;
		case "type":
			Input.TypeText(arg);
			Frames(1);
			break;
		case "show": Show(Console.Out); break;
		case "quit": return false;
		default: Console.WriteLine("unknown command: " + words[0]); break;
		}
		return true;
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.Frame();
			_frames++;
		}
	}

	public static void Wait(float seconds)
	{
		Frames(Math.Max(1, (int)Math.Ceiling(seconds / Engine.frameStep)));
	}

	public static void Key(string name)
	{
		Input.SetKey(name.ToLowerInvariant(), true);
		Frames(1);
		Input.SetKey(name.ToLowerInvariant(), false);
		Frames(1);
	}

	/// <summary>
	/// Clicks a GUI control by its object's name or its drawn text, else a 3D object by name
	/// where the main camera shows it.
	/// </summary>
	public static bool Click(string name)
	{
		Vector3 screen;
		if (!Locate(name, out screen))
		{
			Console.WriteLine("nothing to click: " + name);
			return false;
		}
		Input.SetMousePosition(screen);
		Frames(1);
		Input.SetMouseButton(0, true);
		Frames(1);
		Input.SetMouseButton(0, false);
		// One more frame, so that what the click opened is drawn.
		Frames(2);
		return true;
	}

	static bool Locate(string name, out Vector3 screen)
	{
		screen = Vector3.zero;
		foreach (GuiObject g in UnityEngine.Object.FindObjectsOfType(typeof(GuiObject)))
		{
			if (g.name == name && Shown(g) && g.finalRect.width > 0)
			{
				screen = ToScreen(g.finalRect);
				return true;
			}
		}
		foreach (Engine.GuiItem item in Engine.GuiRecord)
		{
			if (item.Text == name)
			{
				screen = ToScreen(item.Rect);
				return true;
			}
		}
		GameObject go = GameObject.Find(name);
		if (go != null && go.collider != null && Camera.main != null)
		{
			screen = Camera.main.WorldToScreenPoint(go.collider.bounds.center);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Visible with every GUI element above it.
	/// </summary>
	static bool Shown(GuiObject g)
	{
		for (Transform t = g.transform; t != null; t = t.parent)
		{
			GuiObject o = (GuiObject)t.GetComponent(typeof(GuiObject));
			if (o != null && !o.visible)
				return false;
		}
		return true;
	}

	static Vector3 ToScreen(Rect r)
	{
		return new Vector3(r.x + r.width / 2, Screen.height - (r.y + r.height / 2), 0);
	}

	/// <summary>
	/// Prints what the GUI drew on the last frame, the sounds played since the last show and those
	/// playing, and the camera's and the hero's places.
	/// </summary>
	public static void Show(TextWriter output)
	{
		output.WriteLine("scene: " + Application.loadedLevelName);
		output.WriteLine("sounds: " + string.Join(", ", Engine.AudioPlayed));
		Engine.AudioPlayed.Clear();
		// The sources playing on (music, background, loops), with the volume each plays at.
		output.Write("playing:");
		foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)))
			if (source.isPlaying)
				output.Write(string.Format(CultureInfo.InvariantCulture, " {0} at {1:0.00}{2};", source.clip.name, source.volume, source.loop ? " looped" : ""));
		output.WriteLine();
		// The 3D view: where the main camera stands, and the hero the game finds as the player.
		if (Camera.main != null)
			output.WriteLine("camera: " + Camera.main.transform.position);
		GameObject hero = GameObject.FindWithTag("Player");
		PlayerStateMaster state = hero != null ? (PlayerStateMaster)hero.GetComponent(typeof(PlayerStateMaster)) : null;
		if (state != null)
			output.WriteLine("hero: " + hero.name + " at " + hero.transform.position + ", " + state.currentState.GetType().Name);
		foreach (Engine.GuiItem item in Engine.GuiRecord)
		{
			output.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0,-9} \"{1}\" at ({2:0},{3:0}) {4:0}x{5:0}",
				item.Kind, item.Text, item.Rect.x, item.Rect.y, item.Rect.width, item.Rect.height));
		}
	}
}
