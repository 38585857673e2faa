/*
 * Builds the lobby scene in code: a manager object, a 3D stage root and a GUI root, then each
 * lobby screen in turn. Every screen builder hangs its objects under one of the two roots. It
 * stores the pieces in the public fields of that screen's manager component, either directly or
 * through Wire, which looks a field up by a name built from a hero, station or number. Small shape
 * helpers layer on SceneKit's Gui call, each adding one thing: no clicks, clicks, a blank texture,
 * a localized text or a fade. Blanks then fills any Texture2D field still left null with a 32 by
 * 32 placeholder. The order of the calls in Build matters, as its own comment says.
 */
using System.Reflection;
using UnityEngine;
using static SceneKit;

public static partial class Scenes
{
	/// <summary>
	/// Builds the lobby's own objects before the heroes, so both sets end up in the same scene.
	/// </summary>
	static void BuildLobby()
	{
		LobbyScene.Build();
		// The persistent heroes, which the level start picks from.
		BuildCharacters();
	}
}

/// <summary>
/// The lobby: the 3D stations the camera flies between (menu hotspots, hero slots, the level
/// ships of the galaxy map) and the GUI tree of its screens, wired as the lobby's managers find them.
/// </summary>
public static class LobbyScene
{
	/// <summary>
	/// Order sets each hero's slot and panel position: index i puts the model at x = -3 + 2i and
	/// the info panel at x = 20 + 185i. Each name must match a public field on GuiCharSelManager
	/// exactly, and in lower case it is the prefix of that hero's label fields.
	/// </summary>
	static readonly string[] Heroes = { "Obiwan", "Anakin", "Asajj", "Dooku" };

	/// <summary>Camera stations, one per lobby section (AnimCameraPosition's XSource/XTarget fields).</summary>
	static readonly string[] Stations = { "Space", "CharacterSelection", "CharacterProfile", "LevelSelection",
		"LevelSelectionGrid", "LevelSelected", "Options", "OptionsZoomed", "Profile", "ProfileZoomed",
		"Obiwan", "Anakin", "Asajj", "Dooku", "GameWin" };

	/// <summary>Hotspot layer of the hero slots and level ships (GuiCharSelManager, GuiLevelGridManager).</summary>
	const int HotspotLayer = 27;

	// Built in the order the managers must update in: GuiMainMenuManager polls Picker3D on layer 0
	// before the hero and level screens ask for layer 27, so their layer is the one picked.
	public static void Build()
	{
		// The manager object carries LobbySceneManager, IntervalEx and BackEndDebugGUI. It is not
		// under either root, so it is not among the objects it disables.
		GameObject manager = Obj("LobbySceneManager", null, typeof(LobbySceneManager), typeof(IntervalEx), typeof(BackEndDebugGUI));
		GameObject stage = Obj("LobbyStage", null);
		GameObject gui = GuiTree("GUI", null);
		// Only the two roots are listed. Everything built below hangs under one of them, so
		// disabling these two covers the whole lobby except the manager itself.
		Get<LobbySceneManager>(manager).objsToDisable = new GameObject[] { stage, gui };

		// The camera path is built first because the main menu stores it, and the menu moves the
		// camera between the stations.
		AnimCameraPosition cameraAnim = BuildLobbyCamera(stage);
		BuildTooltip(gui);
		BuildCharacterName(gui);
		BuildMainMenu(gui, stage, cameraAnim);
		BuildCharacterSelection(gui, stage);
		BuildCharacterProfile(gui, stage);
		BuildLevelGrid(gui, stage);
		BuildLevelSelected(gui);
		BuildProfile(gui);
		BuildOptions(gui);
		BuildWinScreens(gui);
		BuildHelpPopup(gui);
		// The last child of the GUI root is the same connection popup that MenuScenes builds for
		// the splash and results scenes.
		MenuScenes.ConnectionPopup(gui);
	}

	// ---- 3D ----

	// The stations sit side by side in front of the hotspots, so every hotspot stays in view.
	static AnimCameraPosition BuildLobbyCamera(GameObject stage)
	{
		// Picker3D sits on the camera and uses that camera for its picks, so the hotspots are
		// picked from the lobby camera's view.
		GameObject cam = Obj("LobbyCamera", stage, typeof(Camera), typeof(Picker3D));
		cam.tag = "MainCamera";
		Get<Picker3D>(cam).cam = Get<Camera>(cam);
		AnimCameraPosition anim = Add<AnimCameraPosition>(Obj("CameraPath", stage));
		anim.CameraSource = cam.transform;
		anim.CameraTarget = Point("CameraTarget", stage, Vector3.zero);
		// Each station gets a Source point at z -10 and a Target point at z 0, spaced 0.25 apart
		// on x. For example, LevelSelection (i = 3) gets a source at (0.75, 0, -10) and a target
		// at (0.75, 0, 0). The last station, GameWin, ends at x 3.5.
		for (int i = 0; i < Stations.Length; i++)
		{
			// The field name is the station plus "Source" or "Target", for example "SpaceSource".
			// AnimCameraPosition needs a public field of each such name, or Wire fails.
			Wire(anim, Stations[i] + "Source", Point(Stations[i] + "Source", stage, new Vector3(i * 0.25f, 0, -10)));
			Wire(anim, Stations[i] + "Target", Point(Stations[i] + "Target", stage, new Vector3(i * 0.25f, 0, 0)));
		}
		return anim;
	}

	/// <summary>
	/// Returns the transform rather than the object, because the camera path and character target
	/// store transforms. Callers that need the object take .gameObject.
	/// </summary>
	static Transform Point(string name, GameObject parent, Vector3 position)
	{
		GameObject go = Obj(name, parent);
		go.transform.position = position;
		return go.transform;
	}

	/// <summary>A unit box collider on a layer, picked by Picker3D.</summary>
	static GameObject Hotspot(string name, GameObject parent, Vector3 position, int layer)
	{
		// The collider is the only component, so nothing draws a hotspot. Only its layer and
		// position decide which picker query finds it.
		GameObject go = Obj(name, parent, typeof(BoxCollider));
		go.transform.position = position;
		go.layer = layer;
		// Size is in local units, so a hotspot parented under a scaled object scales with it.
		Get<BoxCollider>(go).size = Vector3.one;
		return go;
	}

	static GameObject Rendered(string name, GameObject parent)
	{
		// A bare MeshRenderer with no mesh assigned here. The managers get an object to tint or
		// toggle.
		return Obj(name, parent, typeof(MeshRenderer));
	}

	/// <summary>Sets an inspector field the code names by a hero, a station or a number.</summary>
	static void Wire(object target, string field, object value)
	{
		// GetField without binding flags finds public fields only. If no public field has this
		// exact name, it returns null and SetValue then throws, so every name built by the callers
		// must match a field.
		target.GetType().GetField(field).SetValue(target, value);
	}

	/// <summary>Every unset Texture2D field gets a blank placeholder named after it.</summary>
	static void Blanks(object target)
	{
		// GetFields lists only public fields. A texture already set, for example by a caller
		// earlier, is kept; only the null ones get a 32 by 32 blank named after the field.
		foreach (FieldInfo f in target.GetType().GetFields())
			if (f.FieldType == typeof(Texture2D) && f.GetValue(target) == null)
				f.SetValue(target, Blank(f.Name, 32, 32));
	}

	// ---- GUI shapes ----

	/// <summary>A GUI element that takes no clicks.</summary>
	static T Still<T>(string name, GameObject parent, int x = 0, int y = 0, int w = 0, int h = 0) where T : GuiObject
	{
		T g = Gui<T>(name, parent, x, y, w, h);
		// Clicks are off by default. Hit and HitPic switch them back on for the few elements that
		// must answer the mouse.
		g.MouseEnabled = false;
		return g;
	}

	static T Hit<T>(string name, GameObject parent, int x, int y, int w, int h) where T : GuiObject
	{
		// Built through Still and then re-enabled, so Hit and Still elements differ only in
		// MouseEnabled.
		T g = Still<T>(name, parent, x, y, w, h);
		g.MouseEnabled = true;
		return g;
	}

	static GameObject Group(string name, GameObject parent)
	{
		// Returns the GameObject, not the GuiGroup. Callers that need the group component fetch it
		// with Get.
		return Still<GuiGroup>(name, parent).gameObject;
	}

	static GuiLabel Text(string name, GameObject parent, int x, int y, int w, int h)
	{
		return Still<GuiLabel>(name, parent, x, y, w, h);
	}

	static GuiLabel Say(GuiLabel label, StringConsts id)
	{
		// Localizes by id and hands the same label back, so a call can wrap Text(...) inline.
		Localize(label, id);
		return label;
	}

	static GuiTexture Pic(string name, GameObject parent, int x, int y, int w, int h)
	{
		GuiTexture t = Still<GuiTexture>(name, parent, x, y, w, h);
		// The blank is sized to the element. A 24 by 24 icon gets a 24 by 24 placeholder, unlike
		// the 32 by 32 ones from Blanks.
		t.texture = Blank(name, w, h);
		return t;
	}

	static GuiTexture HitPic(string name, GameObject parent, int x, int y, int w, int h)
	{
		GuiTexture t = Pic(name, parent, x, y, w, h);
		t.MouseEnabled = true;
		return t;
	}

	static AnimColorFromTo Fade(GuiObject g)
	{
		return Add<AnimColorFromTo>(g.gameObject);
	}

	static AnimPositionFromTo Slide(GuiObject g, int toY, float duration)
	{
		AnimPositionFromTo a = Add<AnimPositionFromTo>(g.gameObject);
		// Only y changes. x is taken from the element as placed, so the slide is purely vertical
		// from the element's built position to toY.
		a.positionFrom = new Vector3(g.x, g.y, 0);
		a.positionTo = new Vector3(g.x, toY, 0);
		// One duration serves both directions.
		a.positionToDuration = a.positionFromDuration = duration;
		return a;
	}

	/// <summary>GuiSpecialButton(Ext): a label, an icon with AnimSizeFromTo, and AnimColorFromTo on the button.</summary>
	static T Button<T>(string name, GameObject parent, int x, int y, StringConsts text) where T : GuiObjectContainer
	{
		// The button is a 100 by 24 hit area. The icon fills its left 24 by 24, and the label
		// starts at x 24.
		T b = Hit<T>(name, parent, x, y, 100, 24);
		Fade(b);
		Say(Text(name + "Text", b.gameObject, 24, 0, 100, 24), text);
		AnimSizeFromTo size = Add<AnimSizeFromTo>(Pic(name + "Icon", b.gameObject, 0, 0, 24, 24).gameObject);
		// Both ends are 1, so as built the size animation leaves the icon at its own size.
		size.scaleFrom = size.scaleTo = new Vector2(1, 1);
		size.scaleToDuration = size.scaleFromDuration = 0.2f;
		return b;
	}

	static GuiRankIcon RankIcon(string name, GameObject parent, int x, int y)
	{
		GuiRankIcon r = Still<GuiRankIcon>(name, parent, x, y, 60, 30);
		// Laid out left to right inside the 60 by 30 box: left laurel at 0, rank icon at 20, right
		// laurel at 40, each 20 wide.
		r.Icon = Pic(name + "Rank", r.gameObject, 20, 0, 20, 30);
		r.LeftLaurel = Pic(name + "Left", r.gameObject, 0, 0, 20, 30);
		r.RightLaurel = Pic(name + "Right", r.gameObject, 40, 0, 20, 30);
		// Runs after the three GuiTexture parts are set; it touches only the Texture2D fields
		// still null.
		Blanks(r);
		return r;
	}

	/// <summary>The R2 progress bar; a click on it opens the hero's data page once completed.</summary>
	static GuiR2Progress R2Progress(string name, GameObject parent, int x, int y)
	{
		GuiR2Progress p = Hit<GuiR2Progress>(name, parent, x, y, 130, 16);
		// The bar starts 12 wide. The icon and blueprint overlap at x 130, the end of the 130-wide
		// hit area, and the arrow sits after them at 146.
		p.ProgressBar = Pic(name + "Bar", p.gameObject, 0, 0, 12, 16);
		p.ProgressIcon = Pic(name + "Icon", p.gameObject, 130, 0, 16, 16);
		p.BluePrint = Pic(name + "Blueprint", p.gameObject, 130, 0, 16, 16);
		// Only the arrow gets a color animation, and that animation is what the progress component
		// keeps.
		p.arrowAnim = Fade(Pic(name + "Arrow", p.gameObject, 146, 0, 16, 16));
		return p;
	}

	/// <summary>The animated panel of a popup: size, black backdrop, shadow and content; returns the content.</summary>
	static GameObject PopupPanel(string name, GameObject popup, out AnimSizeFromTo size, out AnimColorFromTo black,
		out AnimColorFromTo shadow, out AnimColorFromTo content)
	{
		// Output parameters let a caller write the four animations straight into its own fields,
		// as BuildHelpPopup does.
		GameObject panel = Group(name + "Panel", popup);
		size = Add<AnimSizeFromTo>(panel);
		size.scaleFrom = size.scaleTo = new Vector2(1, 1);
		size.scaleToDuration = size.scaleFromDuration = 0.2f;
		// The backdrop covers the whole 750 by 500 area. The shadow is centered on it: 175 + 400/2
		// = 375 and 140 + 220/2 = 250.
		black = Fade(Pic(name + "Black", panel, 0, 0, 750, 500));
		shadow = Fade(Pic(name + "Shadow", panel, 175, 140, 400, 220));
		content = Fade(Still<GuiGroup>(name + "Content", panel));
		return content.gameObject;
	}

	// ---- Screens ----

	static void BuildTooltip(GameObject gui)
	{
		GuiTooltip tip = Still<GuiTooltip>("Tooltip", gui, 0, 0, 200, 20);
		// Given a depth of -10, the same depth as the connection popup. The help popup uses -5.
		tip.depth = -10;
		// Laid out as the saved scene holds it (the editor draws the GUI): the tooltip measures its
		// text against the label's drawn width before it is first drawn.
		Text("TooltipText", tip.gameObject, 0, 0, 200, 20).finalRect = new Rect(0, 0, 200, 20);
	}

	// The hero badge at the top: a click opens the hero's profile (GuiCharacterName).
	static void BuildCharacterName(GameObject gui)
	{
		GuiCharacterName badge = Hit<GuiCharacterName>("CharacterName", gui, 300, 10, 150, 30);
		// The badge's background, icon and texts are all children of the 150 by 30 clickable
		// badge. The edit note at y 30 hangs just below the badge's own height.
		badge.BgObject = Still<GuiBox>("CharacterNameBg", badge.gameObject, 0, 0, 150, 30);
		badge.CharacterIcon = Pic("CharacterNameIcon", badge.gameObject, 0, 0, 30, 30);
		badge.CharacterName = Text("CharacterNameText", badge.gameObject, 35, 0, 110, 16);
		badge.TextObject = Say(Text("CharacterNameCaption", badge.gameObject, 35, 16, 110, 14), StringConsts.CHARACTER_PROFILE);
		badge.EditMsg = Say(Text("CharacterNameEdit", badge.gameObject, 35, 30, 110, 14), StringConsts.EDIT_CHANGE);
		badge.colorFromTo = Fade(badge);
		badge.republicColor = Color.cyan;
		badge.separatistColor = Color.red;
		badge.overColor = Color.yellow;
		// Runs last, after every GuiTexture and label field is set, so only Texture2D fields never
		// assigned get placeholders.
		Blanks(badge);
	}

	static void BuildMainMenu(GameObject gui, GameObject stage, AnimCameraPosition cameraAnim)
	{
		GameObject group = Group("MainMenu", gui);
		GuiMainMenuManager m = Add<GuiMainMenuManager>(group);
		// Group returns the object, so the manager's group component is fetched back from it here.
		m.MainMenuGroup = Get<GuiGroup>(group);
		m.cameraAnim = cameraAnim;
		m.backArrowButton = HitPic("BackArrow", group, 10, 230, 40, 40);
		m.forwardArrowButton = HitPic("ForwardArrow", group, 700, 230, 40, 40);
		m.overColor = Color.yellow;
		// The three menu hotspots are on layer 0, 3 units apart on x. This is the layer the main
		// menu polls, unlike the layer 27 used by the hero and level hotspots.
		m.LevelGridHotspot = Hotspot("LevelGridHotspot", stage, new Vector3(-3, 0, 0), 0);
		m.ProfileHotspot = Hotspot("ProfileHotspot", stage, new Vector3(0, 0, 0), 0);
		m.OptionsHotspot = Hotspot("OptionsHotspot", stage, new Vector3(3, 0, 0), 0);
		m.ProyectedLight = Rendered("ProyectedLight", stage);
		m.ProyLightOverColor = Color.cyan;
		// Each screen is a renderer carrying a TeamMainColorSet, and the manager keeps that
		// component, not the renderer.
		m.profileScreenColor = Add<TeamMainColorSet>(Rendered("ProfileScreen", stage));
		m.optionsScreenColor = Add<TeamMainColorSet>(Rendered("OptionsScreen", stage));
		m.HolographicBoard1 = Add<holographic_board>(Rendered("HolographicBoard1", stage));
		m.HolographicBoard2 = Add<holographic_board>(Rendered("HolographicBoard2", stage));
		// The three menu entries share one layout. Each is a fading group with its title at (300,
		// 40), so they overlap, as three states of one spot.
		m.MenuLevelSelection = MenuSelection("MenuLevelSelection", group, StringConsts.LEVEL_SELECTION);
		m.MenuProfile = MenuSelection("MenuProfile", group, StringConsts.MY_PROFILE);
		m.MenuOptions = MenuSelection("MenuOptions", group, StringConsts.OPTIONS);
	}

	static GuiMenuSelection MenuSelection(string name, GameObject parent, StringConsts title)
	{
		GuiMenuSelection s = Still<GuiMenuSelection>(name, parent);
		Fade(s);
		Say(Text(name + "Title", s.gameObject, 300, 40, 150, 20), title);
		return s;
	}

	// Four hero slots: a model, a slot with its lights and a hotspot, particles and an info panel.
	static void BuildCharacterSelection(GameObject gui, GameObject stage)
	{
		GameObject screen = Group("CharacterSelection", gui);
		GuiCharSelManager cs = Add<GuiCharSelManager>(screen);
		GameObject contents = Group("Contents", screen);
		// The fade sits on the Contents group, so all four info panels fade together.
		Fade(Get<GuiGroup>(contents));
		cs.Lights = Obj("CharacterLights", stage);
		// A bare point above and in front of the slots, stored as an object.
		cs.characterTarget = Point("CharacterTarget", stage, new Vector3(0, 1.5f, -2)).gameObject;
		for (int i = 0; i < Heroes.Length; i++)
		{
			// The GameObject field takes the hero name as written, while the label fields use the
			// lower-case form. For example, "Asajj" wires "asajjFirstName", "asajjRank" and so on.
			string hero = Heroes[i], field = hero.ToLowerInvariant();
			Vector3 at = new Vector3(-3 + 2 * i, 3, 0);
			Wire(cs, hero, Point(hero + "Model", stage, at).gameObject);
			CharacterSlot slot = Add<CharacterSlot>(Obj(hero + "Slot", stage));
			// The hotspot is placed at the model's position and parented to the slot, on layer 27
			// so the selection screen's picks find it.
			slot.hotspot = Hotspot(hero + "Hotspot", slot.gameObject, at, HotspotLayer);
			slot.light1 = Rendered(hero + "Light1", slot.gameObject);
			slot.light2 = Rendered(hero + "Light2", slot.gameObject);
			Wire(cs, "slot" + hero, slot);
			Wire(cs, "particles" + hero, Add<ParticleEmitter>(Obj(hero + "Particles", stage)));

			// Panels are 185 apart and about 180 wide. Hero 3 (Dooku) starts at x 575, so its last
			// names field ends at 575 + 90 + 90 = 755.
			int x = 20 + i * 185;
			GameObject info = Group(hero + "Info", contents);
			GameObject names = Group(hero + "Names", info);
			Wire(cs, field + "FirstName", Text(hero + "FirstName", names, x, 370, 90, 20));
			Wire(cs, field + "LastName", Text(hero + "LastName", names, x + 90, 370, 90, 20));
			Wire(cs, field + "Rank", Text(hero + "Rank", info, x, 390, 180, 20));
			Wire(cs, field + "RankIcon", RankIcon(hero + "RankIcon", info, x, 410));
			Wire(cs, field + "Progress", R2Progress(hero + "Progress", info, x, 450));
		}
		// Only Obiwan and Dooku get lock objects. Anakin and Asajj have none.
		cs.lockObiwan = Obj("ObiwanLock", stage);
		cs.lockDooku = Obj("DookuLock", stage);
	}

	static void BuildCharacterProfile(GameObject gui, GameObject stage)
	{
		GameObject screen = Group("CharacterProfile", gui);
		GuiCharProfile p = Add<GuiCharProfile>(screen);
		GameObject c = Group("ProfileContents", screen);
		// The screen keeps the contents fade, so every profile control below fades as one group.
		p.contentsAnim = Fade(Get<GuiGroup>(c));
		p.spotLight = Obj("ProfileSpotLight", stage);
		p.SwapButton = Button<GuiSpecialButtonExt>("SwapButton", c, 20, 460, StringConsts.CHARACTER_SELECTION);
		p.ConfirmButton = Button<GuiSpecialButtonExt>("ConfirmButton", c, 330, 460, StringConsts.SKILL_CONFIRM);
		p.NextButton = Button<GuiSpecialButtonExt>("NextButton", c, 620, 460, StringConsts.NEXT);
		// A flat grey is the only disabled color set, and it is used for the confirm button.
		p.ConfirmDisabledColor = new Color(0.5f, 0.5f, 0.5f);
		p.UpgradeContainer = Hit<GuiGroup>("Upgrades", c, 560, 60, 150, 30);
		// The counter is a child of the clickable upgrades area, so a click on the counter lands
		// in the container.
		p.UpgradeCounter = Text("UpgradeCounter", p.UpgradeContainer.gameObject, 0, 0, 150, 30);
		p.FirstNameLabel = Text("ProfileFirstName", c, 40, 20, 150, 20);
		p.LastNameLabel = Text("ProfileLastName", c, 190, 20, 150, 20);
		p.RankLabel = Text("ProfileRank", c, 40, 40, 300, 20);
		p.rankIcon = RankIcon("ProfileRankIcon", c, 350, 20);
		p.progressBar = R2Progress("ProfileProgress", c, 40, 70);
		// Wires skill1 to skill7. GuiCharProfile needs public fields with exactly those names.
		for (int n = 1; n <= 7; n++)
			Wire(p, "skill" + n, Skill(n, c));
	}

	/// <summary>One skill row "SkillN": minus, two bricks, plus, and a hotspot for the tooltip.</summary>
	static GuiSkill Skill(int n, GameObject parent)
	{
		string name = "Skill" + n;
		// Rows are 45 apart from y 105 (n = 1) to 375 (n = 7).
		GuiSkill s = Still<GuiSkill>(name, parent, 40, 60 + 45 * n, 400, 30);
		s.republicColor = Color.cyan;
		s.separatistColor = Color.red;
		s.Icon = Pic(name + "Icon", s.gameObject, 0, 0, 24, 24);
		s.TextObject = Text(name + "Text", s.gameObject, 30, 0, 180, 24);
		// A 210-wide invisible button over the icon and text, which the tooltip uses. The minus,
		// bricks and plus follow at 220, 250, 280 and 310.
		s.Hotspot = Hit<GuiButton>(name + "Hotspot", s.gameObject, 0, 0, 210, 24);
		s.ButtonMinus = HitPic(name + "Minus", s.gameObject, 220, 0, 24, 24);
		s.Brick1 = Pic(name + "Brick1", s.gameObject, 250, 0, 24, 24);
		s.Brick2 = Pic(name + "Brick2", s.gameObject, 280, 0, 24, 24);
		// Each brick gets its own fade, separate from the row.
		Fade(s.Brick1);
		Fade(s.Brick2);
		s.ButtonPlus = HitPic(name + "Plus", s.gameObject, 310, 0, 24, 24);
		return s;
	}

	// The galaxy map at "GUI/GUILevelGrid/Contents/...": team scores, round time and 15 level ships.
	static void BuildLevelGrid(GameObject gui, GameObject stage)
	{
		GameObject screen = Group("GUILevelGrid", gui);
		// The tag lets other code find the grid object by tag rather than by reference.
		screen.tag = "GridGameObject";
		GuiLevelGridManager g = Add<GuiLevelGridManager>(screen);
		GameObject c = Group("Contents", screen);
		g.ContentsAnim = Fade(Get<GuiGroup>(c));
		GameObject ds = Group("DarkSideScore", c), ls = Group("LightSideScore", c);
		// Dark side figures sit on the right at x 600 and light side figures on the left at 20.
		// Each figure is wrapped in its own clickable group.
		g.DsGlobalScore = Text("DsGlobalScore", Hit<GuiGroup>("DsScoreGroup", ds, 600, 20, 130, 20).gameObject, 0, 0, 130, 20);
		g.DsGlobalPerc = Text("DsGlobalPerc", Hit<GuiGroup>("DsPercGroup", ds, 600, 40, 130, 20).gameObject, 0, 0, 130, 20);
		g.LsGlobalScore = Text("LsGlobalScore", Hit<GuiGroup>("LsScoreGroup", ls, 20, 20, 130, 20).gameObject, 0, 0, 130, 20);
		g.LsGlobalPerc = Text("LsGlobalPerc", Hit<GuiGroup>("LsPercGroup", ls, 20, 40, 130, 20).gameObject, 0, 0, 130, 20);
		// Under the hero badge (y 10 to 40), which would take its clicks.
		GameObject clock = Group("RoundClock", Hit<GuiGroup>("RoundTime", Group("RoundInfo", c), 300, 50, 150, 20).gameObject);
		// The three clock fields fill the 150-wide time box: days 0 to 70, hours 70 to 110,
		// minutes 110 to 150.
		g.RoundDays = Text("RoundDays", clock, 0, 0, 70, 20);
		g.RoundHours = Text("RoundHours", clock, 70, 0, 40, 20);
		g.RoundMins = Text("RoundMins", clock, 110, 0, 40, 20);
		g.BackButton = Button<GuiSpecialButton>("GridBackButton", c, 20, 460, StringConsts.BACK);
		g.HelpButton = Button<GuiSpecialButtonExt>("HelpButton", c, 620, 460, StringConsts.BT_HELP);
		g.HelpIndicatorAnim = Fade(Pic("HelpIndicator", c, 620, 430, 20, 20));
		GameObject shadows = Rendered("GridLevelShadows", stage);
		// The shadows renderer is tagged for lookup, and its animation component is also stored on
		// the manager.
		shadows.tag = "GridLevelShadows";
		g.AnimGridLevelShadows = Add<AnimGridLevelShadows>(shadows);
		g.LevelContainer = Group("GridLevels", c);
		// One card per level, so the grid's size follows Levels.LEVEL_COUNT. The five-column
		// layout is in GridLevelCard.
		for (int n = 1; n <= Levels.LEVEL_COUNT; n++)
			GridLevelCard(n, g.LevelContainer);
	}

	/// <summary>
	/// Each entry must match a public field on GridLevel. The first four characters are dropped to
	/// name the picture, so "iconGold" on level 2 gives "Level2Gold".
	/// </summary>
	static readonly string[] LevelIcons = { "iconBronce", "iconSilver", "iconGold", "iconDarkSide", "iconLightSide", "iconLocked", "iconComingSoon" };

	/// <summary>Level "LevelN": a ship with its hotspot (layer 27) and the card's icons and tips.</summary>
	static void GridLevelCard(int n, GameObject levels)
	{
		string name = "Level" + n;
		// Five cards to a row. For n = 7: col = 6 % 5 = 1 and row = 6 / 5 = 1, so the GUI card
		// sits at (180, 190).
		int col = (n - 1) % 5, row = (n - 1) / 5;
		GridLevel l = Add<GridLevel>(Still<GuiGroup>(name, levels, 40 + 140 * col, 90 + 100 * row, 130, 90).gameObject);
		// The ship's rest position uses the same column and row. For n = 7 it is (-4 + 2, -1.5 -
		// 1.3, 0) = (-2, -2.8, 0); both ends are equal, so it starts at rest.
		l.positionTo = l.positionFrom = new Vector3(-4 + 2 * col, -1.5f - 1.3f * row, 0);
		l.positionSelected = new Vector3(0, 0, -3);
		l.sizeSelected = Vector3.one;
		l.positionToDuration = l.positionFromDuration = 0.5f;
		// The hotspot is at zero under the card object, on layer 27 like the hero slots.
		l.hotspot = Hotspot(name + "Hotspot", l.gameObject, Vector3.zero, HotspotLayer);
		l.objectGo = Rendered(name + "Ship", l.gameObject);
		// Each card makes two new materials of its own from shaders found by name, so cards share
		// no material.
		l.realMaterial = new Material(Shader.Find("Diffuse"));
		l.proyectedMaterial = new Material(Shader.Find("Projected"));

		// The icons, number and tips go two groups deep, under GuiContainer/LevelContainer of each
		// card.
		GameObject card = Group("LevelContainer", Group("GuiContainer", l.gameObject));
		for (int i = 0; i < LevelIcons.Length; i++)
			Wire(l, LevelIcons[i], Pic(name + LevelIcons[i].Substring(4), card, 100, 20 * i % 80, 16, 16));
		GridMissionNum num = Still<GridMissionNum>("MissionNum", card, 0, 0, 30, 20);
		num.textObject = Text(name + "Num", num.gameObject, 0, 0, 30, 20);
		num.NewObj = Say(Text(name + "New", num.gameObject, 30, 0, 40, 20), StringConsts.NEW);

		GameObject tip = Group("Tip", card);
		// All three tips are built at the same place (0, 40) by LevelTip. Only their text labels
		// go to the card.
		l.tipAvailableLabel = LevelTip<GuiLevelTip>("TipAvailable", tip).TextObject;
		l.tipNALabel = LevelTip<GuiLevelTip>("TipNA", tip).TextObject;
		GuiLevelTipExt won = LevelTip<GuiLevelTipExt>("TipConquered", tip);
		l.tipConqueredLabel = won.TextObject;
		won.republicColor = Color.cyan;
		won.separatistColor = Color.red;
		won.neutralColor = Color.white;
		// Inside the 130-wide conquered tip, dark side takes 0 to 60 and light side 60 to 120 on
		// the second line. Each side has a shade box laid over its points group.
		l.darkSidePoints = Still<GuiGroup>("DarkSide", won.gameObject, 0, 20, 60, 20);
		won.DarkScore = Text("DarkScore", l.darkSidePoints.gameObject, 0, 0, 60, 20);
		l.darkSideShade = Still<GuiBox>("DsShade", won.gameObject, 0, 20, 60, 20);
		l.lightSidePoints = Still<GuiGroup>("LightScore", won.gameObject, 60, 20, 60, 20);
		won.LightScore = Text("LightScoreText", l.lightSidePoints.gameObject, 0, 0, 60, 20);
		l.lightSideShade = Still<GuiBox>("LsShade", won.gameObject, 60, 20, 60, 20);
	}

	static T LevelTip<T>(string name, GameObject parent) where T : GuiLevelTip
	{
		// Every tip is 130 by 20, with a background and a text of the same size stacked on it.
		T tip = Still<T>(name, parent, 0, 40, 130, 20);
		tip.BgObject = Still<GuiBox>(name + "Bg", tip.gameObject, 0, 0, 130, 20);
		tip.TextObject = Text(name + "Text", tip.gameObject, 0, 0, 130, 20);
		return tip;
	}

	// The mission briefing: texts, medal, high score and team shares, Start and Back.
	static void BuildLevelSelected(GameObject gui)
	{
		GameObject screen = Group("GUILevelSelected", gui);
		GuiLevelSelected s = Add<GuiLevelSelected>(screen);
		GameObject c = Group("BriefContents", screen);
		s.ContentsAnim = Fade(Get<GuiGroup>(c));
		s.BackButton = Button<GuiSpecialButton>("BriefBackButton", c, 20, 460, StringConsts.BACK);
		s.StartButton = Button<GuiSpecialButton>("StartButton", c, 620, 460, StringConsts.START);
		s.MissionTitle = Text("MissionTitle", c, 250, 20, 300, 20);
		s.MissionObjective = Text("MissionObjective", c, 250, 50, 450, 20);
		s.MissionBrief = Text("MissionBrief", c, 250, 80, 450, 120);
		s.MissionImage = Still<GuiObjectiveImage>("MissionImage", c, 40, 50, 180, 120);
		// The picture is a child of the objective image component, which holds it in its image
		// field.
		s.MissionImage.image = Pic("MissionImagePicture", s.MissionImage.gameObject, 0, 0, 180, 120);
		// Applied to the image component, so its own Texture2D fields also get placeholders.
		Blanks(s.MissionImage);
		s.CharacterIcon = Pic("BriefCharacterIcon", c, 40, 300, 40, 40);
		s.CharacterName = Text("BriefCharacterName", c, 90, 300, 150, 20);
		s.HighScore = Text("BriefHighScore", c, 90, 320, 150, 20);
		// All four medals are placed at (40, 360), one over the other.
		s.NoAchievement = Medal("NoAchievement", c, StringConsts.NO_MISSION_ACHIEVEMENT);
		s.BronceAchievement = Medal("BronzeAchievement", c, StringConsts.BRONCE_MISSION_ACHIEVEMENT);
		s.SilverAchievement = Medal("SilverAchievement", c, StringConsts.SILVER_MISSION_ACHIEVEMENT);
		s.GoldAchievement = Medal("GoldAchievement", c, StringConsts.GOLD_MISSION_ACHIEVEMENT);
		s.darkSideScore = Still<GuiGroup>("BriefDarkSide", c, 600, 300, 100, 20);
		s.DsPerc = Text("DsPerc", s.darkSideScore.gameObject, 0, 0, 100, 20);
		s.lightSideScore = Still<GuiGroup>("BriefLightSide", c, 600, 320, 100, 20);
		s.LsPerc = Text("LsPerc", s.lightSideScore.gameObject, 0, 0, 100, 20);
		// Runs after every field above, so it fills only the screen's Texture2D fields still
		// unset.
		Blanks(s);
	}

	static GuiGroup Medal(string name, GameObject parent, StringConsts text)
	{
		GuiGroup g = Still<GuiGroup>(name, parent, 40, 360, 300, 20);
		Say(Text(name + "Text", g.gameObject, 0, 0, 300, 20), text);
		return g;
	}

	// The player's profile: stats and the leaderboard tabs.
	static void BuildProfile(GameObject gui)
	{
		GameObject screen = Group("GUIProfile", gui);
		GuiProfileManager p = Add<GuiProfileManager>(screen);
		// The background is a direct child of the screen, outside the contents, so it fades
		// separately from the contents.
		p.backgroundAnim = Fade(Pic("ProfileBackground", screen, 100, 50, 550, 400));
		GameObject c = Group("ProfileScreenContents", screen);
		p.contentsAnim = Fade(Get<GuiGroup>(c));
		p.republicColor = Color.cyan;
		p.separatistColor = Color.red;
		p.overColor = Color.white;
		p.defaultColor = Color.yellow;
		p.StatsButton = Say(Hit<GuiLabel>("StatsTab", c, 120, 60, 150, 20), StringConsts.MY_STATS);
		p.LeaderboardButton = Say(Hit<GuiLabel>("LeaderboardTab", c, 300, 60, 150, 20), StringConsts.LEADERBOARD);
		// The arrow slides between the two tabs' x positions, 120 (stats) and 300 (leaderboard),
		// at the same y of 80 just under them.
		p.arrowAnim = Add<AnimPositionFromTo>(Pic("ProfileTabArrow", c, 120, 80, 20, 10).gameObject);
		p.arrowAnim.positionFrom = new Vector3(120, 80, 0);
		p.arrowAnim.positionTo = new Vector3(300, 80, 0);
		p.arrowAnim.positionToDuration = p.arrowAnim.positionFromDuration = 0.3f;
		p.BackButton = Button<GuiSpecialButton>("ProfileBackButton", c, 20, 460, StringConsts.BACK);
		GameObject stats = Group("StatsSection", c);
		p.StatsSection = Get<GuiGroup>(stats);
		p.UserName = Text("UserName", stats, 130, 110, 300, 20);
		p.TotalScore = Text("TotalScore", stats, 130, 140, 300, 20);
		// Built 0 wide, so the bar starts empty.
		p.GameProgressBar = Pic("GameProgressBar", stats, 130, 170, 0, 10);
		p.GoldAchieves = Text("GoldAchieves", stats, 130, 200, 100, 20);
		p.SilverAchieves = Text("SilverAchieves", stats, 230, 200, 100, 20);
		p.BronceAchieves = Text("BronzeAchieves", stats, 330, 200, 100, 20);
		// The leaderboard section is a sibling of the stats section under the same contents group.
		p.LeaderboardSection = BuildLeaderboard(c);
	}

	// Rows ScoreN, page buttons PN and the drop-down's OptionN, found by their names.
	static GuiObject BuildLeaderboard(GameObject parent)
	{
		GuiGroup section = Still<GuiGroup>("LeaderboardSection", parent);
		GuiLeaderboardManager lb = Add<GuiLeaderboardManager>(section.gameObject);
		lb.republicColor = Color.cyan;
		lb.separatistColor = Color.red;
		lb.yellowColor = Color.yellow;
		lb.Loading = Say(Text("LeaderboardLoading", section.gameObject, 300, 250, 150, 20), StringConsts.RETRIEVING_DATA);
		for (int n = 1; n <= 10; n++)
		{
			// Ten rows, 22 apart, from y 132 to 330. Each row holds position, user and points side
			// by side across its 300 width.
			GuiLeaderboardScore row = Still<GuiLeaderboardScore>("Score" + n, section.gameObject, 130, 110 + 22 * n, 300, 20);
			row.position = Text("Score" + n + "Position", row.gameObject, 0, 0, 40, 20);
			row.username = Text("Score" + n + "User", row.gameObject, 40, 0, 180, 20);
			row.score = Text("Score" + n + "Points", row.gameObject, 220, 0, 80, 20);
		}
		lb.pageButtonsGO = Still<GuiGroup>("Pages", section.gameObject);
		for (int n = 1; n <= 5; n++)
			Hit<GuiLabel>("P" + n, lb.pageButtonsGO.gameObject, 200 + 30 * n, 380, 20, 20).text = n.ToString();

		GuiDropDown dd = Hit<GuiDropDown>("LBDropDown", section.gameObject, 450, 100, 200, 22);
		dd.BgObj = Still<GuiBox>("LBDropDownBg", dd.gameObject, 0, 0, 200, 22);
		dd.Title = Text("LBDropDownTitle", dd.gameObject, 0, 0, 180, 22);
		dd.IconObj = Pic("LBDropDownIcon", dd.gameObject, 180, 0, 20, 22);
		dd.OptionsObj = Still<GuiGroup>("LBOptions", dd.gameObject);
		dd.overColor = Color.white;
		dd.defaultColor = Color.yellow;
		for (int n = 1; n <= 20; n++)
			Hit<GuiLabel>("Option" + n, dd.OptionsObj.gameObject, 0, 8 + 14 * n, 200, 14);
		lb.LBDropDown = dd;
		return section;
	}

	static void BuildOptions(GameObject gui)
	{
		GameObject screen = Group("GUIOptions", gui);
		GuiOptionsManager o = Add<GuiOptionsManager>(screen);
		o.backgroundAnim = Fade(Pic("OptionsBackground", screen, 150, 80, 450, 300));
		GameObject c = Group("OptionsContents", screen);
		o.contentsAnim = Fade(Get<GuiGroup>(c));
		o.republicColor = Color.cyan;
		o.separatistColor = Color.red;
		Say(Text("OptionsTitle", c, 300, 100, 150, 20), StringConsts.AUDIO_OPTIONS);
		// The three sliders are 50 apart at y 150, 200 and 250. Each title sits at x 180 and its
		// slider at x 350.
		o.masterSlider = Slider("MasterSlider", c, 150, StringConsts.MASTER_VOLUME);
		o.musicSlider = Slider("MusicSlider", c, 200, StringConsts.MUSIC_VOLUME);
		o.fxSlider = Slider("FxSlider", c, 250, StringConsts.FX_VOLUME);
		o.BackButton = Button<GuiSpecialButton>("OptionsBackButton", c, 20, 460, StringConsts.BACK);
	}

	static GuiHorizontalSlider Slider(string name, GameObject parent, int y, StringConsts title)
	{
		Say(Text(name + "Title", parent, 180, y, 150, 20), title);
		// The slider itself is built without clicks.
		return Still<GuiHorizontalSlider>(name, parent, 350, y, 200, 20);
	}

	// A hero's win (GuiCharacterWin), the credits (GuiCredits) and the whole game's win (GuiGameWin).
	static void BuildWinScreens(GameObject gui)
	{
		GuiCharacterWin win = Still<GuiCharacterWin>("CharacterWin", gui);
		// The congratulations text starts above the 750 by 500 area at y -40 and slides down to
		// 100. The body text starts below it at 520 and rises to 300; both take 0.5 s.
		win.congratsAnim = Slide(Say(Text("WinCongratulations", win.gameObject, 250, -40, 250, 30), StringConsts.CONGRATULATIONS), 100, 0.5f);
		win.textAnim = Slide(Say(Text("WinText", win.gameObject, 200, 520, 350, 60), StringConsts.YOU_HAVE_RECEIVED_SIGNAL), 300, 0.5f);

		GuiCredits credits = Still<GuiCredits>("Credits", gui);
		credits.animBlack = Fade(Pic("CreditsBlack", credits.gameObject, 0, 0, 750, 500));
		// The credits text rises from 500 to -200 over 5 s, across the whole area.
		credits.animCredits = Slide(Say(Text("CreditsText", credits.gameObject, 250, 500, 250, 200), StringConsts.JUNE_2009), -200, 5f);
		credits.animLogos = Fade(Pic("CreditsLogos", credits.gameObject, 275, 200, 200, 100));

		GuiGameWin game = Still<GuiGameWin>("GameWin", gui);
		game.titleAnim = Slide(Say(Text("GameWinTitle", game.gameObject, 250, -40, 250, 30), StringConsts.CONGRATULATIONS), 60, 0.5f);
		game.textAnim = Slide(Say(Text("GameWinText", game.gameObject, 200, 520, 350, 60), StringConsts.ACCOMPLISHED), 120, 0.5f);
		for (int n = 1; n <= 4; n++)
		{
			// Icons sit at x 240, 380, 520 and 660 and slide up from y 250 to 200.
			GuiTexture icon = Pic("GameWinIcon" + n, game.gameObject, 100 + 140 * n, 250, 60, 60);
			// Only the fades are wired, to animColorIcon1 to animColorIcon4. The slide is added to
			// the icon but not stored.
			Wire(game, "animColorIcon" + n, Fade(icon));
			Slide(icon, 200, 0.5f);
		}
	}

	static void BuildHelpPopup(GameObject gui)
	{
		GuiHelpPopup help = Still<GuiHelpPopup>("HelpPopup", gui);
		// Gets a depth of -5, the value between the tooltip and connection popup at -10 and the
		// default.
		help.depth = -5;
		// The popup's four animation fields are filled straight through the output parameters.
		GameObject c = PopupPanel("Help", help.gameObject, out help.animSize, out help.animBlackColor,
			out help.animShadowColor, out help.animContentColor);
		Say(Text("HelpTitle", c, 200, 150, 350, 20), StringConsts.GRID_HELP_TITLE);
		Say(Text("HelpText", c, 200, 180, 350, 120), StringConsts.GRID_HELP_TEXT);
		// The close button is made with Gui directly, not Still or Hit, so this code leaves its
		// click setting as Gui creates it.
		help.bt1 = Gui<GuiGroup>("HelpClose", c, 320, 320, 110, 30);
		Say(Text("HelpCloseText", help.bt1.gameObject, 0, 0, 110, 30), StringConsts.BACK);
		help.defaultColor = Color.white;
		help.overColor = Color.yellow;
	}
}
