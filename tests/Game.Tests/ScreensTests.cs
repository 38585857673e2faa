using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>
/// The splash with its crawl and connection check, and the two results scenes, as the Player
/// builds them: booted from the start scene and driven with typed clicks through the game's own
/// managers. The lobby and rooms they lead to are only recorded, not built.
/// </summary>
public class ScreensTests : IDisposable
{
	ScoreServer.Server _server;
	readonly List<string> _loaded = new List<string>();

	public void Dispose() { _server?.Stop(); }

	static BackEnd TheBackEnd { get { return (BackEnd)GameObject.Find("BackEnd").GetComponent(typeof(BackEnd)); } }

	static string Drawn { get { return string.Join("|", Engine.GuiRecord.Select(i => i.Text)); } }

	static GuiObject Gui(string name) { return (GuiObject)GameObject.Find(name).GetComponent(typeof(GuiObject)); }

	static bool Shown(string name) { return Gui(name).visible; }

	static void Click(string name) { Assert.True(Host.Click(name), "nothing to click: " + name + " in " + Drawn); }

	static void Until(Func<bool> done, float seconds = 20)
	{
		for (int i = 0; i < seconds / Engine.frameStep && !done(); i++)
			Host.Frames(1);
		Assert.True(done());
	}

	static int FreePort()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		try { return ((IPEndPoint)l.LocalEndpoint).Port; } finally { l.Stop(); }
	}

	static string SignIn(int port) { return "http://127.0.0.1:" + port + "/signin"; }

	/// <summary>The score server stand-in with user signed in (null: nobody).</summary>
	int Serve(string user, int port = 0)
	{
		port = port == 0 ? FreePort() : port;
		_server = new ScoreServer.Server();
		_server.Start(port, user, SignIn(port));
		return port;
	}

	/// <summary>
	/// The Player's boot, with the page in Deploy/ so that the config's bare title-image name
	/// resolves beside it. Scene loads are recorded; only this file's scenes are built.
	/// </summary>
	void Boot(int port)
	{
		Host.Boot(Host.DefaultSrc(port));
		Engine.SceneLoader = name =>
		{
			_loaded.Add(name);
			if (name == Scenes.SPLASH || name == Scenes.GAME_OVER || name == Scenes.MISSION_COMPLETE)
				Scenes.Load(name);
		};
	}

	/// <summary>Boots and runs the preloader to the splash (its trivia, when it came up, waits for Continue).</summary>
	void ToSplash(int port)
	{
		Boot(port);
		Host.Wait(12);
		Host.Click("ContinueButton");
		Until(() => Application.loadedLevelName == Scenes.SPLASH);
	}

	/// <summary>The splash: skip, hide, and the crawl's click.</summary>
	void ThroughTheCrawl(int port)
	{
		ToSplash(port);
		Host.Wait(1);
		Click("SplashButton");
		Host.Wait(1);
		Assert.Equal(1f, Gui("Message").color.a);
		Click("SplashButton");
		Host.Wait(3.5f);
		Assert.Equal(0f, Gui("SplashElements").color.a);
		Assert.Contains("Skip", Drawn);
		Click("CrawlButton");
		Host.Wait(1);
	}

	[Fact]
	public void Splash_LoggedIn_TheCrawlShowsTheTitleImage_ThenTheLobbyLoads()
	{
		Engine.Reset();
		ThroughTheCrawl(Serve("luke"));
		Renderer crawl = GameObject.Find("Crawl").renderer;
		Assert.Equal(512, crawl.material.mainTexture.height);
		Assert.Equal(1.5f, crawl.transform.localScale.z);
		Assert.True(TheBackEnd.IsLoggedIn);
		Assert.DoesNotContain("Log in", Drawn);

		Until(() => _loaded.Contains(Scenes.LOBBY));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void Splash_NotLoggedIn_LoginOpensThePortal_ContinueWithoutSavingGoesToTheLobby()
	{
		Engine.Reset();
		int port = Serve(null);
		ThroughTheCrawl(port);
		Assert.Contains("Log in to save your progress and your scores.", Drawn);
		Assert.False(TheBackEnd.IsLoggedIn);

		Click("Log in");
		Assert.Equal(new[] { SignIn(port) }, Engine.OpenedUrls);
		Click("Continue without saving");
		Assert.False(TheBackEnd.IsPersistingData());
		Until(() => _loaded.Contains(Scenes.LOBBY));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void Splash_ServerDown_OffersARetry_WhichGoesOnOnceTheServerAnswers()
	{
		Engine.Reset();
		int port = FreePort();
		ThroughTheCrawl(port);
		Assert.Contains("Could not connect to the server. Please try again.", Drawn);
		Host.Wait(5);
		Assert.DoesNotContain(Scenes.LOBBY, _loaded);

		Serve("luke", port);
		Click("Try again");
		Until(() => _loaded.Contains(Scenes.LOBBY));
		Assert.True(TheBackEnd.IsLoggedIn);
		Assert.Empty(Engine.Exceptions);
	}

	// ---- Results ----

	/// <summary>The crawl's BackEnd.Load, done while the splash shows.</summary>
	static void LogIn()
	{
		CommResult loaded = CommResult.IN_PROGRESS;
		TheBackEnd.Load((cr, msg) => loaded = cr);
		Until(() => loaded != CommResult.IN_PROGRESS);
		Assert.Equal(CommResult.DONE_OK, loaded);
	}

	/// <summary>
	/// A played level, ended by a typed cheat code: booted to the splash, the lobby as the crawl
	/// loads it, the lobby's part (the heroes, hero 1, the briefing's Start of level 1), the
	/// preloader, the first room with its objective acknowledged, then the pause menu's cheat field.
	/// </summary>
	string PlayLevel(int port, bool login, string cheat)
	{
		ToSplash(port);
		if (login)
			LogIn();
		Engine.SceneLoader += name => { if (name.StartsWith("room_")) Scenes.Load(name); };
		SceneMasterFG.LoadLobby();
		Until(() => Application.loadedLevelName == Scenes.LOBBY);
		Engine.BeginScene();
		Scenes.BuildCharacters();
		Engine.EndScene();
		PlayerSession.selectedCharacter = Characters.ANAKIN;
		PlayerSession.characterPrg[Characters.ANAKIN].levelProgress[0].levelScore = 1;
		SceneMasterFG.ShowLoadLevelPreloader(0);
		Host.Wait(14);
		Host.Click("ContinueButton");
		string room = Levels.RoomsRep[0][0].name;
		Until(() => Application.loadedLevelName == room);
		Host.Wait(2);
		Click("ObjectiveOk");
		Host.Wait(1);
		foreach (string typed in new[] { "press Pause 1", "release Pause", "click CheatsButton", "frames 1", "type " + cheat, "key Return" })
			Host.Execute(typed);
		return room;
	}

	/// <summary>
	/// The world as a level leaves it: booted to the splash (with afterLogin: logged in through
	/// BackEnd.Load as the crawl does, then afterLogin), hero 1 on level 1 with the hero's state master kept inactive, every crystal and
	/// enemy of the level taken (a gold run), two lives left, the outcome set as
	/// LoadMissionComplete/LoadGameOver set it; then the scene loads as the game loads it.
	/// </summary>
	void EndLevel(int port, bool won, System.Action afterLogin = null)
	{
		ToSplash(port);
		if (afterLogin != null)
		{
			LogIn();
			afterLogin();
		}
		PlayerSession.selectedCharacter = Characters.ANAKIN;
		PlayerSession.SetCurrentPlayingLevel(0);
		GameObject hero = new GameObject("Anakin");
		hero.active = false;
		UnityEngine.Object.DontDestroyOnLoad(hero);
		PlayerStateMaster psm = PlayerStateMaster.instance = (PlayerStateMaster)hero.AddComponent(typeof(PlayerStateMaster));
		psm.lives = 2;
		psm.team = Team.REPUBLIC;

		ScoreManager.Reset();
		foreach (Levels.LevelNameAndLayer room in Levels.RoomsRep[0])
		{
			for (int i = 0; i < room.totalNumberOfItems; i++)
				ScoreManager.AddSmallCrystal();
			for (int i = 0; i < room.totalNumberOfEnemies; i++)
				ScoreManager.AddBasicEnemy();
		}
		if (won)
			ScoreManager.SetBrickTaken();
		ScoreManager.SetLevelWon(won);
		LevelData.missionComplete = false;
		Application.LoadLevel(won ? Scenes.MISSION_COMPLETE : Scenes.GAME_OVER);
		Host.Frames(1);
	}

	static int Crystals { get { return ScoreManager.GetTotalItemsFinalScore(); } }

	[Fact]
	public void MissionComplete_NotLoggedIn_ScoresMedalAndHighScore_NextShowsTheUnlocks_ThenTheLobby()
	{
		Engine.Reset();
		EndLevel(FreePort(), won: true);
		GuiResultsWinManager m = GuiResultsWinManager.instance;
		Host.Wait(6);
		Assert.Equal("Mission 1", m.MissionTitle.text);
		Assert.Equal("x2", m.LifeScore.count.text);
		Assert.Equal("500", m.LifeScore.score.text);
		Assert.Equal(Crystals.ToString(), m.CrystalScore.score.text);
		Assert.Equal("20:00", m.TimeScore.count.text);
		Assert.Equal("100 %", m.AccuracyLabel.text);
		Assert.Equal("Gold", m.Achievement.texture.name);
		Assert.Equal((500 + Crystals + 1200).ToString(), m.TotalScoreLabel.text);
		Assert.Contains("New high score!", Drawn);
		Assert.True(Shown("NextButton"));

		Click("NextButton");
		Host.Wait(2);
		Assert.True(Shown("UnlocksPanel"));
		Assert.True(Shown("BrickUnlock"));
		Click("NextButton");
		Until(() => _loaded.Contains(Scenes.LOBBY));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void MissionComplete_LoggedIn_AfterAPlayedLevel_TheSaveChainStoresIt_ThenNextShows()
	{
		Engine.Reset();
		PlayLevel(Serve("luke"), true, CheatMaster.WIN);
		Until(() => Application.loadedLevelName == Scenes.MISSION_COMPLETE);
		Until(() => Shown("NextButton"));
		Host.Wait(6);
		Assert.DoesNotContain("Sending data...", Drawn);
		Assert.False(GuiConnectionPopup.instance.IsErrorPopupVisible());

		string state = null;
		LegoBackEnd.GetTokenAndGetState((cr, msg) => state = msg);
		Until(() => state != null);
		Assert.Contains("scr=\"" + ScoreManager.GetLevelTotalScore() + "\"", state);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void GameOver_NotLoggedIn_ShowsTheCrystals_RestartAndAbandonAppear_AbandonGoesToTheLobby()
	{
		Engine.Reset();
		EndLevel(FreePort(), won: false);
		GuiResultsLooseManager m = (GuiResultsLooseManager)UnityEngine.Object.FindObjectOfType(typeof(GuiResultsLooseManager));
		Host.Wait(4);
		Assert.Equal(Crystals.ToString(), m.CrystalScore.score.text);
		Assert.Contains("Mission failed", Drawn);
		Assert.True(Shown("GameOverRestart"));
		Assert.True(Shown("GameOverAbandon"));

		Click("GameOverAbandon");
		Until(() => _loaded.Contains(Scenes.LOBBY));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void GameOver_LoggedIn_ASessionEndedAtThePortalBringsTheLoginPopup_ContinueLetsThePlayerLeave()
	{
		Engine.Reset();
		int port = Serve("luke");
		EndLevel(port, won: false, afterLogin: () => { _server.Stop(); Serve(null, port); });
		Until(() => Drawn.Contains("Log in to save your progress and your scores."));
		Assert.False(TheBackEnd.IsLoggedIn);

		Host.Wait(1);
		Click("Continue without saving");
		Host.Wait(3);
		Assert.False(GuiConnectionPopup.instance.IsErrorPopupVisible());
		Assert.True(Shown("GameOverRestart"));
		Assert.True(Shown("GameOverAbandon"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void GameOver_AfterAPlayedLevel_RestartLoadsItsFirstRoomAgain()
	{
		Engine.Reset();
		string room = PlayLevel(FreePort(), false, CheatMaster.LOSE);
		Until(() => Application.loadedLevelName == Scenes.GAME_OVER);

		Host.Wait(4);
		Click("GameOverRestart");
		Until(() => Application.loadedLevelName == room);
		Assert.Equal(2, _loaded.Count(n => n == room));
		Assert.Empty(Engine.Exceptions);
	}
}
