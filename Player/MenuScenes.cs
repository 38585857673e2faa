using UnityEngine;
using static SceneKit;

public static partial class Scenes
{
	static void BuildSplash() { MenuScenes.Splash(); }
	static void BuildGameOver() { MenuScenes.GameOver(); }
	static void BuildMissionComplete() { MenuScenes.MissionComplete(); }
}

/// <summary>
/// The splash (intro animation, crawl, connection check) and the two results scenes: the objects
/// their managers broadcast to, find and hold, with the clickable controls sized.
/// </summary>
public static class MenuScenes
{
	static readonly Color Clear = new Color(1, 1, 1, 0);

	// ---- Splash ----

	/// <summary>
	/// GuiSplashManager on the GUI root, so its broadcasts reach every element; each element
	/// answers its id with the Anim* parts named after it. The crawl ("ScrollText") waits inactive.
	/// </summary>
	public static void Splash()
	{
		GameObject gui = GuiTree("SplashGUI", null);
		// The scene's own camera: the connection popup plays its hover sound at the main camera.
		Obj("SplashCamera", gui, typeof(Camera), typeof(AudioListener)).tag = "MainCamera";
		GuiSplashManager splash = Add<GuiSplashManager>(gui);

		GuiGroup elements = Group("SplashElements", gui);
		Fade(elements, Color.white, Clear);
		GuiTexture logo = Art("Logo", elements, 225, 150, 300, 100);
		Grow(logo);
		Fade(logo, Clear, Color.white);
		Move(logo, 225, 40);
		Grow(Art("Characters", elements, 150, 180, 450, 250));
		Fade(Localize(Text("Message", elements, 250, 450, 250, 20), StringConsts.CLICK_TO_CONTINUE), Clear, Color.white);
		Fade(Art("Glow", elements, 150, 180, 450, 250), Clear, Color.white);
		Fade(Art("R2D2", elements, 30, 420, 40, 40), Clear, Color.white);
		Move(Art("3MLogo", elements, 760, 460, 60, 30), 680, 460);
		splash.continueButton = Gui<GuiObject>("SplashButton", gui, 0, 0, 750, 500);

		GuiGroup scroll = Group("ScrollText", gui);
		GuiTextScrollManager crawl = Add<GuiTextScrollManager>(scroll.gameObject);
		Fade(Localize(Text("SkipMessage", scroll.gameObject, 300, 470, 150, 20), StringConsts.SKIP), Clear, Color.white);
		crawl.continueButton = Gui<GuiObject>("CrawlButton", scroll.gameObject, 0, 0, 750, 500);
		Obj("Crawl", scroll.gameObject, typeof(MeshRenderer), typeof(StarWarsTextDynamicSetter));
		scroll.gameObject.SetActiveRecursively(false);
		splash.scrollText = scroll.gameObject;

		ConnectionPopup(gui);
	}

	// ---- Results ----

	/// <summary>A lost level: crystals, the high score note, Restart and Abandon.</summary>
	public static void GameOver()
	{
		GameObject gui = Results("GameOverGUI");
		GuiResultsLooseManager m = Add<GuiResultsLooseManager>(gui);
		m.defaultColor = Color.white;
		m.overColor = Color.yellow;
		m.BlackScreen = BlackScreen(gui);
		GuiGroup panel = Panel("ScorePanel", gui);
		m.ScorePanelAnim = Get<AnimIntermitence>(panel.gameObject);
		TeamColored(Localize(Text("MissionFailed", panel.gameObject, 250, 100, 250, 30), StringConsts.MISSION_FAILED));
		Localize(Text("LoosePhrase", panel.gameObject, 250, 140, 250, 20), StringConsts.LOOSE_PHRASE);
		m.CrystalScore = Score("CrystalScore", panel.gameObject, 200, StringConsts.CRYSTALS);
		m.NewHighscoreMsg = Blinking(Localize(Text("NewHighscore", gui, 300, 300, 150, 20), StringConsts.NEW_HIGHSCORE));
		m.restartButton = Button("GameOverRestart", gui, 200, StringConsts.RESTART_LEVEL);
		m.abandonButton = Button("GameOverAbandon", gui, 420, StringConsts.BACK);
		ConnectionPopup(gui);
	}

	/// <summary>
	/// A won level: lives, crystals and time, accuracy and multiplier (the "second line"), the total,
	/// the medal, then the unlocks panel; Next leads from one to the other and on to the lobby.
	/// </summary>
	public static void MissionComplete()
	{
		GameObject gui = Results("MissionCompleteGUI");
		GuiResultsWinManager m = Add<GuiResultsWinManager>(gui);
		m.BlackScreen = BlackScreen(gui);

		GuiGroup panel = Panel("ScorePanel", gui);
		m.ScorePanelAnim = Get<AnimIntermitence>(panel.gameObject);
		m.MissionTitle = TeamColored(Text("MissionNumber", panel.gameObject, 250, 60, 250, 30));
		m.LifeScore = Score("LifeScore", panel.gameObject, 110, StringConsts.LIFE);
		m.CrystalScore = Score("CrystalScore", panel.gameObject, 140, StringConsts.CRYSTALS);
		m.TimeScore = Score("TimeScore", panel.gameObject, 170, StringConsts.TIME_BONUS);
		GuiGroup second = Panel("SecondLine", panel.gameObject);
		m.AccuracyLabel = Text("AccuracyLabel", Group("Accuracy", second.gameObject), 200, 210, 100, 20);
		m.MultiplierLabel = Text("MultiplierLabel", Group("Multiplier", second.gameObject), 350, 210, 100, 20);
		m.Achievement = Art("Medal", second.gameObject, 500, 200, 40, 40);
		m.Bronce = Blank("Bronze", 40, 40);
		m.Silver = Blank("Silver", 40, 40);
		m.Gold = Blank("Gold", 40, 40);
		m.TotalScoreLabel = Text("TotalScoreLabel", Panel("TotalScore", panel.gameObject).gameObject, 300, 250, 150, 30);
		m.NewHighscoreMsg = Blinking(Localize(Text("NewHighscore", panel.gameObject, 300, 290, 150, 20), StringConsts.NEW_HIGHSCORE));

		GuiGroup unlocks = Panel("UnlocksPanel", gui);
		unlocks.width = 750;
		unlocks.height = 400;
		m.UpgradesPanelAnim = Get<AnimIntermitence>(unlocks.gameObject);
		m.CongratsTitle = Localize(Text("CongratsTitle", unlocks.gameObject, 250, 42, 250, 30), StringConsts.CONGRATULATIONS);
		m.brickUnlock = Unlock<GuiGroup>("BrickUnlock", unlocks);
		Localize(Text("BrickText", m.brickUnlock.gameObject, 0, 0, 250, 20), StringConsts.PLATINUM_BRICK_DESC);
		GuiCharacterUnlock hero = m.characterUnlock = Unlock<GuiCharacterUnlock>("CharacterUnlock", unlocks);
		hero.FirstName = Text("FirstName", hero.gameObject, 60, 0, 150, 20);
		hero.LastName = Text("LastName", hero.gameObject, 60, 20, 150, 20);
		hero.CharacterIcon = Art("CharacterIcon", hero.gameObject, 0, 0, 50, 50);
		hero.ObiwanIcon = Blank("ObiwanIcon", 50, 50);
		hero.DookuIcon = Blank("DookuIcon", 50, 50);
		GuiLevelUnlock level = m.levelUnlock = Unlock<GuiLevelUnlock>("LevelUnlock", unlocks);
		level.Text1 = Text("LevelText", level.gameObject, 0, 0, 250, 20);
		level.MissionLabel = Text("MissionLabel", level.gameObject, 0, 20, 250, 20);
		GuiRankUnlock rank = m.rankUnlock = Unlock<GuiRankUnlock>("RankUnlock", unlocks);
		rank.RankPrefix = Text("RankPrefix", rank.gameObject, 60, 0, 150, 20);
		rank.RankName = Text("RankName", rank.gameObject, 60, 20, 150, 20);
		rank.RankIcon = Gui<GuiRankIcon>("RankIcon", rank.gameObject, 0, 0, 50, 50);
		rank.RankIcon.MouseEnabled = false;
		rank.RankIcon.Icon = Art("Icon", rank.RankIcon.gameObject, 10, 0, 30, 50);
		rank.RankIcon.LeftLaurel = Art("LeftLaurel", rank.RankIcon.gameObject, 0, 0, 10, 50);
		rank.RankIcon.RightLaurel = Art("RightLaurel", rank.RankIcon.gameObject, 40, 0, 10, 50);
		foreach (System.Reflection.FieldInfo f in typeof(GuiRankIcon).GetFields())
			if (f.FieldType == typeof(Texture2D))
				f.SetValue(rank.RankIcon, Blank(f.Name, 30, 50));

		// GuiSpecialButton: its label and icon are found as children; the icon grows on hover.
		GuiSpecialButton next = m.NextButton = Gui<GuiSpecialButton>("NextButton", gui, 330, 440, 100, 30);
		next.marginX = 30;
		Add<AnimColorFromTo>(next.gameObject).colorTo = Color.yellow;
		Blinking(next);
		Localize(Text("NextText", next.gameObject, 30, 0, 70, 30), StringConsts.NEXT);
		Grow(Art("NextIcon", next.gameObject, 0, 0, 30, 30), 1, 1.2f);
		ConnectionPopup(gui);
	}

	/// <summary>
	/// A results GUI tree with the scene's own camera: the game camera is off after a level, and the
	/// win screen plays its sounds at the main camera.
	/// </summary>
	static GameObject Results(string name)
	{
		GameObject gui = GuiTree(name, null);
		Obj("ResultsCamera", gui, typeof(Camera), typeof(AudioListener)).tag = "MainCamera";
		return gui;
	}

	static GuiObject BlackScreen(GameObject gui)
	{
		GuiTexture black = Art("BlackScreen", gui, 0, 0, 750, 500);
		black.depth = 10;
		Fade(black, Clear, Color.black);
		return black;
	}

	/// <summary>A GuiLevelScore row: title, count, score and the aim mark that grows in.</summary>
	static GuiLevelScore Score(string name, GameObject parent, int y, StringConsts title)
	{
		GuiLevelScore s = Gui<GuiLevelScore>(name, parent, 0, y, 0, 0);
		s.MouseEnabled = false;
		s.colorAnim = Fade(s, Clear, Color.white);
		s.title = Localize(Text(name + "Title", s.gameObject, 200, 0, 150, 20), title);
		s.count = Text(name + "Count", s.gameObject, 360, 0, 60, 20);
		s.score = Text(name + "Points", s.gameObject, 430, 0, 80, 20);
		s.aim = Art(name + "Aim", s.gameObject, 520, 0, 20, 20);
		s.aimSizeAnim = Grow(s.aim);
		return s;
	}

	static GuiGroup Button(string name, GameObject parent, int x, StringConsts text)
	{
		GuiGroup b = Gui<GuiGroup>(name, parent, x, 440, 130, 30);
		Blinking(b);
		Localize(Text(name + "Text", b.gameObject, 0, 0, 130, 30), text);
		return b;
	}

	static T Unlock<T>(string name, GuiGroup panel) where T : GuiObject
	{
		T u = Gui<T>(name, panel.gameObject, 0, 0, 250, 60);
		u.MouseEnabled = false;
		Blinking(u);
		return u;
	}

	// ---- Connection popup (these three scenes and the lobby) ----

	/// <summary>
	/// "ConnectionPopup": the animated panel (size, black backdrop, shadow, content with the text and
	/// two buttons) and the waiting and sending notes, on top of the scene's other controls.
	/// </summary>
	public static GuiConnectionPopup ConnectionPopup(GameObject gui)
	{
		GuiConnectionPopup p = Gui<GuiConnectionPopup>("ConnectionPopup", gui, 0, 0, 0, 0);
		p.MouseEnabled = false;
		p.depth = -10;
		p.defaultColor = Color.white;
		p.overColor = Color.yellow;
		GuiGroup panel = Group("ConnectionPanel", p.gameObject);
		p.animSize = Grow(panel);
		p.animBlackColor = Fade(Art("ConnectionBlack", panel.gameObject, 0, 0, 750, 500), Clear, new Color(0, 0, 0, 0.6f));
		p.animShadowColor = Fade(Art("ConnectionShadow", panel.gameObject, 175, 140, 400, 220), Clear, Color.white);
		GuiGroup content = Group("ConnectionContent", panel.gameObject);
		p.animContentColor = Fade(content, Clear, Color.white);
		p.popupText = Text("ConnectionText", content.gameObject, 200, 160, 350, 100);
		p.bt1 = Gui<GuiGroup>("ConnectionButton1", content.gameObject, 210, 300, 150, 30);
		p.bt1Text = Text("ConnectionButton1Text", p.bt1.gameObject, 0, 0, 150, 30);
		p.bt2 = Gui<GuiGroup>("ConnectionButton2", content.gameObject, 390, 300, 150, 30);
		p.bt2Text = Text("ConnectionButton2Text", p.bt2.gameObject, 0, 0, 150, 30);
		p.waitingPopup = Localize(Text("ConnectionWaiting", p.gameObject, 300, 250, 150, 20), StringConsts.WAITING_FOR_LOGIN);
		p.sendingPopup = Localize(Text("ConnectionSending", p.gameObject, 300, 250, 150, 20), StringConsts.SENDING_DATA);
		return p;
	}

	// ---- Shapes ----

	/// <summary>A GUI element that takes no clicks.</summary>
	static T Still<T>(string name, GameObject parent, int x, int y, int w, int h) where T : GuiObject
	{
		T g = Gui<T>(name, parent, x, y, w, h);
		g.MouseEnabled = false;
		return g;
	}

	static GuiGroup Group(string name, GameObject parent)
	{
		return Still<GuiGroup>(name, parent, 0, 0, 0, 0);
	}

	/// <summary>A group that blinks in when its manager says so.</summary>
	static GuiGroup Panel(string name, GameObject parent)
	{
		return Blinking(Group(name, parent));
	}

	static GuiTexture Art(string name, GameObject parent, int x, int y, int w, int h)
	{
		GuiTexture t = Image(name, parent, x, y, w, h);
		t.MouseEnabled = false;
		return t;
	}

	static GuiTexture Art(string name, GuiObject parent, int x, int y, int w, int h)
	{
		return Art(name, parent.gameObject, x, y, w, h);
	}

	/// <summary>A label with a style, as a scene's label holds one (GuiSpecialButton measures it).</summary>
	static GuiLabel Text(string name, GameObject parent, int x, int y, int w, int h)
	{
		GuiLabel l = Still<GuiLabel>(name, parent, x, y, w, h);
		l.GUIStyle = new GUIStyle();
		return l;
	}

	static GuiLabel Text(string name, GuiObject parent, int x, int y, int w, int h)
	{
		return Text(name, parent.gameObject, x, y, w, h);
	}

	static GuiLabel Localize(GuiLabel l, StringConsts id)
	{
		SceneKit.Localize(l, id);
		return l;
	}

	static GuiLabel TeamColored(GuiLabel l)
	{
		TeamColorSet t = Add<TeamColorSet>(l.gameObject);
		t.republicColor = Color.white;
		t.separatistColor = Color.red;
		return l;
	}

	static AnimColorFromTo Fade(GuiObject g, Color from, Color to)
	{
		AnimColorFromTo a = Add<AnimColorFromTo>(g.gameObject);
		a.colorFrom = from;
		a.colorTo = to;
		return a;
	}

	/// <summary>Grows from half (or from) to full (or to) size in a second.</summary>
	static AnimSizeFromTo Grow(GuiObject g, float from = 0.5f, float to = 1)
	{
		AnimSizeFromTo a = Add<AnimSizeFromTo>(g.gameObject);
		a.scaleFrom = new Vector2(from, from);
		a.scaleTo = new Vector2(to, to);
		a.scaleToDuration = a.scaleFromDuration = 1;
		return a;
	}

	static AnimPositionFromTo Move(GuiObject g, int x, int y)
	{
		AnimPositionFromTo a = Add<AnimPositionFromTo>(g.gameObject);
		a.positionFrom = new Vector3(g.x, g.y, 0);
		a.positionTo = new Vector3(x, y, 0);
		a.positionToDuration = a.positionFromDuration = 1;
		return a;
	}

	static T Blinking<T>(T g) where T : GuiObject
	{
		Add<AnimIntermitence>(g.gameObject);
		return g;
	}
}
