using System;
using System.Reflection;
using UnityEngine;
using static SceneKit;

/// <summary>
/// The level side of the game: each room scene, the in-level GUI ("MainGUI", a prefab the game
/// instantiates) and the persistent heroes ("Characters"), as the code finds and wires them.
/// Per-room content (droids, items, doors, lasers, switches) is level design and is not built.
/// </summary>
public static partial class Scenes
{
	public const string CHARACTERS = "Characters";

	/// <summary>
	/// What every room holds: the room root with one inactive group per side and layer (the exit
	/// to the next room in each), the floor on layer 20 under both spawn points with a wall and a
	/// camera limit marker at each end, the checkpoints, the managers and singletons the room code
	/// calls, the path grid and the ally squad.
	/// </summary>
	static void BuildRoom(string name)
	{
		GameObject room = Obj(name, null, typeof(SideActivator));
		room.tag = "RoomRoot";
		GameObject managers = Managers(room, typeof(CharacterManager), typeof(CombatHandler), typeof(CheatMaster),
			typeof(WeaponFactory), typeof(BulletManager), typeof(FXManager), typeof(ParticleManager));
		SideActivator sides = Get<SideActivator>(room);
		int layers = RoomKit.LayerCount(name);
		sides.republicSides = RoomKit.Sides("Republic", room, layers, RoomKit.EXIT_X);
		sides.separatistSides = RoomKit.Sides("Separatist", room, layers, -RoomKit.EXIT_X);

		RoomKit.Box("Floor", room, new Vector3(0, -0.5f, 0), new Vector3(2 * RoomKit.HALF_LENGTH, 1, 12), false).layer = 20;
		// At each floor end: a wall, and the marker of the camera's limit there.
		foreach (int side in new int[] { -1, 1 })
		{
			RoomKit.Box("Wall", room, new Vector3(side * (RoomKit.HALF_LENGTH + 0.5f), 5, 0), new Vector3(1, 10, 12), false);
			GameObject limit = Obj(side < 0 ? "RoomMin" : "RoomMax", room);
			limit.transform.position = new Vector3(side * RoomKit.HALF_LENGTH, 0, 0);
			Add<RoomLimit>(limit).type = side < 0 ? RoomLimit.LimitType.Min : RoomLimit.LimitType.Max;
		}
		RoomKit.Marker("EntitySpawnPointRepublic", room, new Vector3(-RoomKit.SPAWN_X, 1, 0));
		RoomKit.Marker("EntitySpawnPointSeparatist", room, new Vector3(RoomKit.SPAWN_X, 1, 0));

		GameObject checkpoints = Obj("Root Checkpoint", room, typeof(CheckpointMaster));
		foreach (float x in new float[] { -RoomKit.SPAWN_X, 0, RoomKit.SPAWN_X })
			Obj("Checkpoint", checkpoints, typeof(Checkpoint)).transform.position = new Vector3(x, 0.5f, 0);

		WeaponFactory weapons = Get<WeaponFactory>(managers);
		weapons.weapons = new GameObject[] { RoomKit.Prefab("Blaster"), RoomKit.Prefab("HandGun") };
		weapons.shoots = new GameObject[] { RoomKit.Prefab("RedShot"), RoomKit.Prefab("BlueShot") };
		FXManager fx = Get<FXManager>(managers);
		string[] effects = Enum.GetNames(typeof(FXID));
		fx._pool = new GameObject[effects.Length];
		for (int i = 0; i < effects.Length; i++)
			fx._pool[i] = RoomKit.Effect(effects[i]);
		ParticleManager particles = Get<ParticleManager>(managers);
		particles.sparks = RoomKit.Effect("Sparks");
		particles.smoke = RoomKit.Effect("Smoke");
		Add<ParticleEmitter>(particles.sparks);
		Add<ParticleEmitter>(particles.smoke);

		GameObject map = Obj("PathMap", room);
		PathGrid grid = Add<PathGrid>(map);
		grid.posY = 5;
		grid.drawCells = false;
		Obj("PointA", map).transform.position = new Vector3(-RoomKit.HALF_LENGTH, 0, -5);
		Obj("PointB", map).transform.position = new Vector3(RoomKit.HALF_LENGTH, 0, 5);

		Obj("RoomManagers", room, typeof(NPCGroup)).tag = "RoomManagers";
	}

	/// <summary>
	/// The fade between rooms: a camera that shows a plane sliding across it. In "MainGUI", so
	/// that it wipes in before a room change and out after it, and each level starts with its own.
	/// </summary>
	static void BuildTransition(GameObject gui)
	{
		GameObject transition = Obj("TransitionPlane", gui);
		GameObject transitionCamera = Obj("TransitionCamera", transition, typeof(Camera));
		TransitionPlane plane = Add<TransitionPlane>(transition);
		plane.plane = Obj("Plane", transitionCamera, typeof(MeshRenderer));
		plane.fadeTime = 1;
		plane.fadeInFrom = new Vector3(-3, 0, 2);
		plane.fadeInTo = plane.fadeOutFrom = new Vector3(0, 0, 2);
		plane.fadeOutTo = new Vector3(3, 0, 2);
	}

	/// <summary>
	/// The "MainGUI" prefab: GuiMaster and Options on the persistent root, and one GUI tree per part (the fade
	/// from black at level start, the HUD, the pause menu, the tutorial, the HUD tooltip), so each
	/// part registers its elements again when it is shown, and the room transition. The mission
	/// objective popup is a prefab of its own that GuiMaster instantiates.
	/// </summary>
	static GameObject BuildMainGuiPrefab(GameObject master)
	{
		// Kept across room loads: the level start makes it in the lobby, and the lobby loads
		// destroy it by name.
		GameObject gui = Obj("MainGUI", null, typeof(DontDestroyOnLoad), typeof(Options), typeof(GuiMaster));
		GuiMaster gm = Get<GuiMaster>(gui);

		GameObject fade = GuiTree("FadeToBlack", gui);
		AnimFadeToBlack black = Add<AnimFadeToBlack>(RoomKit.Pic("Black", fade, 0, 0, 750, 500).gameObject);
		black.animDuration = 1;
		black.startColor = Color.black;
		black.endColor = new Color(0, 0, 0, 0);
		gm.fadeToBlack = fade;

		// The legacy how-to screen is never shown; it stays an empty, inactive placeholder.
		gm.howToPlay = Obj("HowToPlay", gui);
		gm.howToPlay.active = false;

		gm.topHud = RoomKit.Hud(gui);
		gm.pause = RoomKit.Pause(gui);
		gm.pupMissionObjective = RoomKit.ObjectivePopup();
		RoomKit.Tutorial(gui);
		RoomKit.Tooltip(gui);
		BuildTransition(gui);

		Engine.MakePrefab(gui);
		return gui;
	}

	/// <summary>
	/// The persistent heroes, each inactive until the level start activates the selected one.
	/// Made once: a lobby built again finds the first set.
	/// </summary>
	public static GameObject BuildCharacters()
	{
		GameObject existing = GameObject.Find(CHARACTERS);
		if (existing != null)
			return existing;
		GameObject root = Obj(CHARACTERS, null, typeof(CharacterActivator));
		CharacterActivator heroes = Get<CharacterActivator>(root);
		GameObject helmet = RoomKit.Prefab("CloneHelmet");
		GameObject redHelmet = RoomKit.Prefab("RedCloneHelmet");
		heroes.obiWan = RoomKit.Hero("ObiWan", root, Team.REPUBLIC, helmet, redHelmet);
		heroes.anakin = RoomKit.Hero("Anakin", root, Team.REPUBLIC, helmet, redHelmet);
		heroes.asajj = RoomKit.Hero("Asajj", root, Team.SEPARATIST, helmet, redHelmet);
		heroes.dooku = RoomKit.Hero("Dooku", root, Team.SEPARATIST, helmet, redHelmet);
		return root;
	}
}

/// <summary>
/// The shapes the room scenes, the in-level GUI and the heroes repeat.
/// </summary>
static class RoomKit
{
	public const float HALF_LENGTH = 40;
	public const float SPAWN_X = 20;
	public const float EXIT_X = 35;

	// ---- Room ----

	/// <summary>
	/// One more than the highest side layer any level gives this room.
	/// </summary>
	public static int LayerCount(string room)
	{
		int count = 1;
		foreach (Levels.LevelNameAndLayer[][] table in new[] { Levels.RoomsRep, Levels.RoomsSep })
			foreach (Levels.LevelNameAndLayer[] level in table)
				foreach (Levels.LevelNameAndLayer r in level)
					if (r.name == room)
						count = Math.Max(count, r.layer + 1);
		return count;
	}

	/// <summary>
	/// The inactive groups of one side, one per layer, each with the exit at exitX: a trigger to
	/// the next room, which is also the room's objective (reach it).
	/// </summary>
	public static GameObject[] Sides(string side, GameObject room, int count, float exitX)
	{
		GameObject[] groups = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			groups[i] = Obj(side + i, room);
			GameObject exit = Box("Exit", groups[i], new Vector3(exitX, 1, 0), new Vector3(2, 4, 12), true);
			Add<TeleportToNextRoom>(exit);
			exit.tag = "Objective";
			groups[i].active = false;
		}
		return groups;
	}

	public static GameObject Box(string name, GameObject parent, Vector3 position, Vector3 size, bool trigger)
	{
		GameObject go = Obj(name, parent);
		go.transform.position = position;
		BoxCollider box = Add<BoxCollider>(go);
		box.size = size;
		box.isTrigger = trigger;
		return go;
	}

	/// <summary>
	/// A spawn point: the game hides its renderer once the hero stands on it.
	/// </summary>
	public static GameObject Marker(string name, GameObject parent, Vector3 position)
	{
		GameObject go = Obj(name, parent, typeof(MeshRenderer));
		go.transform.position = position;
		return go;
	}

	public static GameObject Prefab(string name)
	{
		GameObject go = Obj(name, null);
		Engine.MakePrefab(go);
		return go;
	}

	/// <summary>
	/// An effect prefab: a renderer whose tint the force charge fades in.
	/// </summary>
	public static GameObject Effect(string name)
	{
		GameObject go = Obj(name, null);
		Obj("Mesh", go, typeof(MeshRenderer));
		Engine.MakePrefab(go);
		return go;
	}

	// ---- Hero ----

	/// <summary>
	/// A hero as the player states use him: controller, stats, dash key combos, avatar clips on a
	/// model (tagged "Character" for the big-heads cheat), a body mesh that flashes when hit, a
	/// saber in each hand (the left one shows with DUALSABER), the dash halo and the helmets.
	/// </summary>
	public static GameObject Hero(string name, GameObject parent, Team team, GameObject helmet, GameObject redHelmet)
	{
		GameObject hero = Obj(name, parent, typeof(CharacterController));
		hero.tag = "Player";
		MoveStats move = Add<MoveStats>(hero);
		move.runSpeed = 6;
		move.airSpeed = 6;
		move.jumpSpeed = 5;
		move.jumpBreak = 0.5f;
		move.gravity = new Vector3(0, -15, 0);
		FightStats fight = Add<FightStats>(hero);
		fight.shootReflectionAngle = 60;
		fight.shootReflectionHitProb = 0.7f;
		// With no droid below, the air attack thrusts down and forward by this.
		fight.airAttackForce = new Vector3(0, -15, 2);
		Add<ForceStats>(hero);
		Add<UpgradeStats>(hero);
		DashStats dash = Add<DashStats>(hero);
		dash.dashSpeed = 15;
		dash.dashDistance = 6;
		dash.dashDamage = 50;
		Add<ComboAnimHack>(hero);
		ComboStats combo = Add<ComboStats>(hero);
		combo.comboCooldown = 0.3f;
		combo.attackCooldown = 0.5f;
		combo.firstComboOdds = 34;
		combo.secondComboOdds = 33;
		combo.thirdComboOdds = 33;
		combo.lastAttackSpeed = 3;
		combo.airAttackDamage = 50;
		Add<LegoCharacterProps>(hero).team = team;
		Add<KeyComboMaster>(hero);
		// Ids 0-3 dash left, right, back and forward: a double tap of the arrow key.
		string[] keys = { "left", "right", "up", "down" };
		for (int i = 0; i < keys.Length; i++)
		{
			KeyCombo kc = Add<KeyCombo>(hero);
			kc.ID = i;
			kc.comboKeys = new string[] { keys[i], keys[i] };
		}
		HelmetCheat helmets = Add<HelmetCheat>(hero);
		helmets.helmet = helmet;
		helmets.helmet2 = redHelmet;
		Add<PlayerAvatar>(hero);

		GameObject model = Obj("Model", hero, typeof(Animation));
		model.tag = "Character";
		GameObject head = Obj("Head", model);
		helmets.headBone = head.transform;
		Add<BigHeadCheat>(model).headBone = new GameObject[] { head };
		Obj("root", model, typeof(SkinnedMeshRenderer));
		Add<ActionMatcher>(hero).avatarAnimation = Get<Animation>(model);
		// The sabers come before the state master, so both build their blades before it hides
		// the left one.
		fight.saber1 = Saber(hero, "rightHandNull");
		fight.saber2 = Saber(hero, "leftHandNull");
		Box("DashHalo", hero, Vector3.zero, new Vector3(2, 2, 2), true).AddComponent(typeof(DashCollide));

		PlayerStateMaster psm = Add<PlayerStateMaster>(hero);
		psm.lives = 3;
		psm.maxSaberTimer = 3;
		psm.hittedCooldown = 1;
		psm.hittedSwitch = 0.1f;
		psm.hittedBodyColor = Color.red;
		psm.hittedWigColor = Color.red;

		hero.active = false;
		return hero;
	}

	/// <summary>
	/// Hand / holder / hilt / blade: the states read the hand's name three levels above the blade
	/// and switch the holder on and off; the blade's light takes the saber colour.
	/// </summary>
	static GameObject Saber(GameObject hero, string hand)
	{
		GameObject blade = Obj("Saber", Obj("Hilt", Obj("Holder", Obj(hand, hero))), typeof(LightSaberRay));
		Lightsaber saber = Add<Lightsaber>(blade);
		saber.saberLight = Add<Light>(Obj("SaberLight", blade));
		saber.thickness = 0.05f;
		saber.saberMaterials = new Material[Enum.GetValues(typeof(SaberMaterials)).Length];
		for (int i = 0; i < saber.saberMaterials.Length; i++)
			saber.saberMaterials[i] = new Material(Shader.Find("Saber"));
		return blade;
	}

	// ---- GUI shapes ----

	/// <summary>
	/// A GUI element with a style object in each GUIStyle field; only buttons take clicks.
	/// </summary>
	public static T El<T>(string name, GameObject parent, int x, int y, int w, int h, bool click = false) where T : GuiObject
	{
		T g = Gui<T>(name, parent, x, y, w, h);
		g.MouseEnabled = click;
		foreach (FieldInfo f in typeof(T).GetFields())
			if (f.FieldType == typeof(GUIStyle))
				f.SetValue(g, new GUIStyle());
		return g;
	}

	public static GuiLabel Text(string name, GameObject parent, int x, int y, int w, StringConsts id)
	{
		GuiLabel l = El<GuiLabel>(name, parent, x, y, w, 24);
		Localize(l, id);
		return l;
	}

	public static GuiLabel Button(string name, GameObject parent, int y, StringConsts id)
	{
		GuiLabel b = Text(name, parent, 0, y, 250, id);
		b.MouseEnabled = true;
		return b;
	}

	public static GuiGroup Group(string name, GameObject parent, int x, int y, int w, int h, bool visible = true)
	{
		GuiGroup g = El<GuiGroup>(name, parent, x, y, w, h);
		g.visible = visible;
		return g;
	}

	public static GuiTexture Pic(string name, GameObject parent, int x, int y, int w, int h)
	{
		GuiTexture t = El<GuiTexture>(name, parent, x, y, w, h);
		t.texture = Blank(name, w, h);
		return t;
	}

	static AnimColorFromTo Fade(GameObject go)
	{
		AnimColorFromTo a = Add<AnimColorFromTo>(go);
		a.colorFrom = new Color(1, 1, 1, 0);
		return a;
	}

	// ---- In-level GUI ----

	/// <summary>
	/// The HUD sliding in from the top: avatar, energy bar, lives, the crystal counter shown on
	/// pickups and the level timer shown at the start.
	/// </summary>
	public static GameObject Hud(GameObject gui)
	{
		GameObject root = GuiTree("TopHud", gui);
		GuiHudManager hud = Add<GuiHudManager>(root);
		AnimTopHudPosition slide = Add<AnimTopHudPosition>(root);
		slide.hiddenPosition = new Vector2(0, -120);
		hud.animTopHudPosition = slide;
		foreach (FieldInfo f in typeof(GuiHudManager).GetFields())
			if (f.FieldType == typeof(Texture2D))
				f.SetValue(hud, Blank(f.Name, 60, 60));

		hud.avatarIcon = Pic("Avatar", root, 10, 10, 60, 60);
		hud.animAvatarSize = Add<AnimAvatarSize>(hud.avatarIcon.gameObject);
		hud.animAvatarShake = Add<AnimAvatarShake>(hud.avatarIcon.gameObject);

		GuiHudEnergyBar bar = El<GuiHudEnergyBar>("EnergyBar", root, 80, 20, 200, 16);
		bar.energyBack0 = Pic("EnergyBack0", bar.gameObject, 0, 0, 200, 16);
		bar.energyBack1 = Pic("EnergyBack1", bar.gameObject, 0, 0, 230, 16);
		bar.energyBack2 = Pic("EnergyBack2", bar.gameObject, 0, 0, 260, 16);
		bar.arrows1 = Pic("Arrows1", bar.gameObject, 200, 0, 16, 16);
		bar.arrows2 = Pic("Arrows2", bar.gameObject, 230, 0, 16, 16);
		GuiTexture energy = Pic("Energy", bar.gameObject, 0, 0, 200, 16);
		bar.animEnergyColor = Add<AnimEnergyColor>(energy.gameObject);
		bar.animEnergyBarSize = Add<AnimEnergyBarSize>(energy.gameObject);
		bar.animEnergyBarSize.fullSize = 200;
		bar.animEnergyBarSize.alertSize = 50;
		hud.energyBar = bar;

		GuiLabel lives = El<GuiLabel>("LivesCounter", root, 80, 40, 40, 20);
		hud.animLivesColor = Add<AnimLivesColor>(lives.gameObject);
		hud.animLivesShake = Add<AnimLivesShake>(lives.gameObject);

		GuiGroup items = Group("Items", root, 600, -40, 140, 30);
		hud.animItemsPosition = Add<AnimItemsPosition>(items.gameObject);
		hud.animItemsPosition.shownPosition = new Vector2(600, 10);
		hud.animItemsPosition.hiddenPosition = new Vector2(600, -40);
		GuiAnimatedTexture icon = El<GuiAnimatedTexture>("ItemsIcon", items.gameObject, 0, 0, 30, 30);
		icon.texture = Blank("ItemsIcon", 30, 30);
		icon.playOnStart = false;
		hud.animItemsIconColor = Add<AnimItemsIconColor>(icon.gameObject);
		GuiLabel counter = El<GuiLabel>("ItemsCounter", items.gameObject, 35, 5, 100, 20);
		hud.animItemsColor = Add<AnimItemsColor>(counter.gameObject);

		GuiGroup time = Group("Time", root, 320, -40, 110, 30);
		hud.animTimePosition = Add<AnimPositionFromTo>(time.gameObject);
		hud.animTimePosition.positionFrom = new Vector3(320, -40, 0);
		hud.animTimePosition.positionTo = new Vector3(320, 10, 0);
		hud.animTimePosition.positionToDuration = hud.animTimePosition.positionFromDuration = 0.5f;
		hud.timerCounter = El<GuiLabel>("Timer", time.gameObject, 0, 0, 110, 24);
		return root;
	}

	/// <summary>
	/// The pause menu: backdrop, title and mission, paused time, the main panel's buttons and the
	/// panels they open (confirmations, volume sliders, controls with the full-screen key hint,
	/// the cheat code field), all hidden until paused.
	/// </summary>
	public static GameObject Pause(GameObject gui)
	{
		GameObject root = GuiTree("Pause", gui);
		GuiPauseManager pm = Add<GuiPauseManager>(root);
		pm.Black = Pic("PauseBlack", root, 0, 0, 750, 500);
		pm.Title = Text("Title", root, 275, 30, 200, StringConsts.GAME_PAUSED);
		GameObject mission = Group("Mission", root, 200, 70, 350, 50).gameObject;
		pm.MissionNum = El<GuiLabel>("MissionNum", mission, 0, 0, 350, 24);
		pm.MissionTitle = El<GuiLabel>("MissionTitle", mission, 0, 25, 350, 24);
		pm.timePaused = Group("TimePaused", root, 620, 20, 110, 30);
		pm.timeCounter = El<GuiLabel>("TimeCounter", pm.timePaused.gameObject, 0, 0, 110, 24);

		GameObject main = Group("MainPanel", root, 250, 150, 250, 260).gameObject;
		pm.mainPanel = Get<GuiGroup>(main);
		pm.resumeButton = Button("ResumeButton", main, 0, StringConsts.RESUME_GAME);
		pm.restartButton = Button("RestartButton", main, 40, StringConsts.RESTART_LEVEL);
		pm.optionsButton = Button("OptionsButton", main, 80, StringConsts.AUDIO_OPTIONS);
		pm.controlsButton = Button("ControlsButton", main, 120, StringConsts.CONTROLS);
		pm.cheatsButton = Button("CheatsButton", main, 160, StringConsts.INSERT_CHEATCODE);
		pm.goToMMButton = Button("MainMenuButton", main, 200, StringConsts.GO_TO_MM);

		GameObject restart = Group("RestartConfirm", root, 250, 150, 250, 120).gameObject;
		pm.confirmPanel = Get<GuiGroup>(restart);
		Text("RestartQuestion", restart, 0, 0, 250, StringConsts.RESTART_CONFIRM_TEXT);
		pm.confirmYesButton = Button("RestartYes", restart, 40, StringConsts.YES);
		pm.confirmNoButton = Button("RestartNo", restart, 80, StringConsts.NO);

		GameObject toMenu = Group("MainMenuConfirm", root, 250, 150, 250, 120).gameObject;
		pm.confirmGoToMMPanel = Get<GuiGroup>(toMenu);
		Text("MainMenuQuestion", toMenu, 0, 0, 250, StringConsts.GO_TO_MM_CONFIRM_TEXT);
		pm.confirmGoToMMYesButton = Button("MainMenuYes", toMenu, 40, StringConsts.YES);
		pm.confirmGoToMMNoButton = Button("MainMenuNo", toMenu, 80, StringConsts.NO);

		GameObject options = Group("OptionsPanel", root, 250, 150, 250, 240).gameObject;
		pm.optionsPanel = Get<GuiGroup>(options);
		pm.masterSlider = Slider("MasterVolume", options, 0, StringConsts.MASTER_VOLUME);
		pm.musicSlider = Slider("MusicVolume", options, 60, StringConsts.MUSIC_VOLUME);
		pm.fxSlider = Slider("FxVolume", options, 120, StringConsts.FX_VOLUME);
		pm.optionsBackButton = Button("OptionsBack", options, 200, StringConsts.BACK);

		// The pause menu finds the full-screen hint by the path Controls/Bottom/FSKey.
		GameObject controls = Group("Controls", root, 150, 60, 450, 380).gameObject;
		pm.controlsPanel = Get<GuiGroup>(controls);
		StringConsts[] help = { StringConsts.JUMP, StringConsts.ATTACK, StringConsts.JUMP_ATTACK_TEXT,
			StringConsts.FORCE_TEXT, StringConsts.DASH_ATTACK_TEXT };
		for (int i = 0; i < help.Length; i++)
			Text("Help" + i, controls, 0, i * 30, 450, help[i]);
		GameObject bottom = Group("Bottom", controls, 0, 300, 450, 80).gameObject;
		Text("FSKeyText", Group("FSKey", bottom, 0, 0, 450, 30).gameObject, 0, 0, 450, StringConsts.FULLSCREEN_MSG);
		pm.controlsBackButton = Button("ControlsBack", bottom, 40, StringConsts.BACK);

		GameObject cheats = Group("CheatsPanel", root, 250, 420, 250, 70).gameObject;
		pm.cheatsPanel = Get<GuiGroup>(cheats);
		pm.cheatInputField = El<GuiTextField>("CheatCode", cheats, 0, 0, 180, 24, true);
		pm.cheatInputField.text = "";
		pm.cheatInputField.OnlyUppercase = true;
		pm.cheatInputField.MaxLength = 20;
		GuiLabel ok = El<GuiLabel>("CheatOk", cheats, 190, 0, 60, 24, true);
		ok.text = "OK";
		pm.cheatsInputButton = ok;
		pm.cheatsMessage = El<GuiLabel>("CheatMessage", cheats, 0, 30, 250, 24);

		foreach (GuiObject panel in new GuiObject[] { pm.mainPanel, pm.confirmPanel, pm.confirmGoToMMPanel,
			pm.optionsPanel, pm.controlsPanel, pm.cheatsPanel, pm.timePaused, pm.Black, pm.Title })
			panel.visible = false;
		return root;
	}

	static GuiHorizontalSlider Slider(string name, GameObject parent, int y, StringConsts title)
	{
		Text(name + "Title", parent, 0, y, 250, title);
		return El<GuiHorizontalSlider>(name, parent, 0, y + 26, 250, 20, true);
	}

	/// <summary>
	/// The mission objective popup (a prefab GuiMaster instantiates): shadow, contents with the
	/// objective and an OK button with its label and icon.
	/// </summary>
	public static GameObject ObjectivePopup()
	{
		GameObject popup = GuiTree("MissionObjective", null);
		Add<GuiPopup>(popup);
		TeamColorSet team = Add<TeamColorSet>(popup);
		team.republicColor = team.separatistColor = Color.white;
		Fade(Pic("BackShadow", popup, 175, 140, 400, 220).gameObject);
		GameObject contents = Group("Contents", popup, 175, 140, 400, 220).gameObject;
		Fade(contents);
		Text("ObjectiveTitle", contents, 20, 20, 360, StringConsts.MISSION_OBJECTIVE);
		Text("ObjectiveText", contents, 20, 60, 360, StringConsts.MISSION_DESCRIPTION);
		GuiSpecialButton ok = El<GuiSpecialButton>("ObjectiveOk", contents, 150, 170, 100, 30, true);
		Add<AnimColorFromTo>(ok.gameObject);
		Text("ObjectiveOkText", ok.gameObject, 30, 0, 70, StringConsts.LETS_GO);
		AnimSizeFromTo size = Add<AnimSizeFromTo>(Pic("ObjectiveOkIcon", ok.gameObject, 0, 0, 30, 30).gameObject);
		size.scaleFrom = size.scaleTo = new Vector2(1, 1);
		Get<GuiPopup>(popup).okButton = ok;
		Engine.MakePrefab(popup);
		return popup;
	}

	/// <summary>
	/// The controls tutorial shown at the first levels, closed by its Continue button.
	/// </summary>
	public static void Tutorial(GameObject gui)
	{
		// GuiParameters first, so the tree is set up before the container it draws wakes.
		GameObject root = Obj("Tutorial", gui, typeof(GuiParameters));
		GuiTutorial tutorial = Add<GuiTutorial>(root);
		tutorial.width = 750;
		tutorial.height = 500;
		tutorial.color = Color.white;
		Fade(root);
		StringConsts[] help = { StringConsts.JUMP, StringConsts.ATTACK, StringConsts.JUMP_ATTACK_TEXT,
			StringConsts.FORCE_TEXT, StringConsts.DASH_ATTACK_TEXT };
		for (int i = 0; i < help.Length; i++)
			Text("TutorialHelp" + i, root, 150, 100 + i * 40, 450, help[i]);
		tutorial.continueButton = Text("TutorialContinue", root, 300, 420, 150, StringConsts.CONTINUE);
		tutorial.continueButton.MouseEnabled = true;
		tutorial.defaultColor = Color.white;
		tutorial.overColor = Color.yellow;
	}

	/// <summary>
	/// The HUD tooltip that tips and objectives slide down with a text.
	/// </summary>
	public static void Tooltip(GameObject gui)
	{
		GameObject root = Obj("HudTooltip", gui, typeof(GuiParameters));
		GuiHudTooltip tooltip = Add<GuiHudTooltip>(root);
		tooltip.x = 200;
		tooltip.width = 350;
		tooltip.color = Color.white;
		AnimPositionFromTo slide = Add<AnimPositionFromTo>(root);
		slide.positionFrom = new Vector3(200, -100, 0);
		slide.positionTo = new Vector3(200, 10, 0);
		slide.positionToDuration = slide.positionFromDuration = 0.3f;
		El<GuiLabel>("TooltipText", root, 20, 10, 310, 24);
	}
}
