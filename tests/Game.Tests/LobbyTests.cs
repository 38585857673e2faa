/*
 * End-to-end tests of the lobby menus, most booting the game through Host and clicking named
 * objects. EnterLobby fixes the order of setup: reset a static load timer, optionally start a
 * ScoreServer on a free port, boot, apply the player state, load from the back end, run a caller
 * hook, then load the lobby and wait out its intro. Call turns a callback-based back end request
 * into a wait on the _result field. Two tests never enter the lobby and check the unlock and rank
 * rules directly on PlayerSession. Dispose stops any server a test started.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The lobby as the Player builds it: booted from the start scene and joined as the splash joins
/// it (SceneMasterFG.LoadLobby), then driven with typed clicks through the lobby's own managers.
/// </summary>
public class LobbyTests : IDisposable
{
	/// <summary>
	/// Set only when a test passes a user to EnterLobby; Dispose stops it then.
	/// </summary>
	private ScoreServer.Server _server;
	/// <summary>
	/// Written by Call's callback and polled by its wait.
	/// </summary>
	private CommResult _result;

	public void Dispose() => _server?.Stop();

	private static int Section => GuiMainMenuManager.GetCurrentSection();

	private static BackEnd TheBackEnd => (BackEnd)GameObject.Find("BackEnd").GetComponent(typeof(BackEnd));

	/// <summary>
	/// Reads a GuiLabel's text by object name; a missing object throws instead of failing an
	/// assertion.
	/// </summary>
	private static string Label(string name) => ((GuiLabel)GameObject.Find(name).GetComponent(typeof(GuiLabel))).text;

	/// <summary>
	/// A failed click fails the test, with the name in the message.
	/// </summary>
	private static void Click(string name) => Assert.True(Host.Click(name), "nothing to click: " + name);

	/// <summary>Clicks each in turn, letting the lobby's moves and fades finish after each.</summary>
	private static void Go(params string[] names)
	{
		foreach (string name in names) { Click(name); Host.Wait(2); }
	}

	/// <summary>
	/// Defaults to 15 s; unlike the level tests' helper, it asserts the condition instead of
	/// returning it.
	/// </summary>
	private static void Until(Func<bool> done, float seconds = 15)
	{
		for (int i = 0; i < seconds / Engine.frameStep && !done(); i++)
			Host.Frames(1);
		Assert.True(done());
	}

	/// <summary>Starts a back end call and runs frames until its callback comes.</summary>
	private void Call(System.Action<LegoBackEndCallbackStr> op)
	{
		// Reset before each call so that a result left by an earlier call cannot end the wait at
		// once; anything other than DONE_OK fails, and no answer within 15 s fails too.
		_result = CommResult.IN_PROGRESS;
		op((cr, msg) => _result = cr);
		Until(() => _result != CommResult.IN_PROGRESS);
		Assert.Equal(CommResult.DONE_OK, _result);
	}

	/// <summary>Boots; when the splash is next, sets the player state as the splash's BackEnd.Load leaves
	/// it (with user: from the score server), then loads the lobby and runs its intro.</summary>
	private void EnterLobby(string state = null, string user = null, System.Action before = null)
	{
		// A game static that Engine.Reset leaves: the simulated load time starts at 0 as in a fresh start.
		typeof(SceneMasterFG).GetField("_accumTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
		// A port is taken even without a user, so the boot source always names one; nothing
		// listens on it unless a server starts.
		int port = FreePort();
		if (user != null)
			(_server = new ScoreServer.Server()).Start(port, user, "");
		Host.Boot(Host.DefaultSrc(port));
		// Waits until SceneMasterFG exists with its game camera disabled.
		Until(() => SceneMasterFG.Instance != null && !SceneMasterFG.Instance.gameCamera.enabled);
		// Without a user the state is parsed straight into PlayerSession. With a user it is saved
		// to the server and then read back by BackEnd.Load below; a user with no state only loads.
		if (state != null && user == null)
			PlayerSession.ParseXMLData(state);
		else if (state != null)
			Call(cb => LegoBackEnd.GetTokenAndSaveState(state, cb));
		if (user != null)
			Call(cb => TheBackEnd.Load(cb));
		// Runs after the session is filled and before the lobby loads, so it can change the
		// session or post scores that the lobby will show.
		before?.Invoke();
		SceneMasterFG.LoadLobby();
		Until(() => Application.loadedLevelName == Scenes.LOBBY);
		// 3.2 s covers the lobby's intro before the first click.
		Host.Wait(3.2f);
	}

	private static int FreePort()
	{
		// Port 0 lets the system pick a free port; the listener stops at once, so the port is only
		// likely to still be free when used.
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		try { return ((IPEndPoint)l.LocalEndpoint).Port; }
		finally { l.Stop(); }
	}

	/// <summary>Player state XML: Anakin's bricks and each hero's won levels (1-based, gold accuracy, score 100×level).</summary>
	private static string State(int bricks, params int[][] wonByHero) => "<playerPrg>" + string.Concat(wonByHero.Select((won, c) =>
		$"<charPrg id=\"{c}\" br=\"{(c == Characters.ANAKIN ? bricks : 0)}\">" + string.Concat(won.Select(l =>
		$"<lvl id=\"{l - 1}\" won=\"1\" scr=\"{100 * l}\" ic=\"9999\" ek=\"9999\"/>")) + "</charPrg>")) + "</playerPrg>";

	private static readonly int[] None = new int[0];

	[Fact]
	public void Navigation_ArrowsAndHotspotsMoveTheCameraBetweenSections()
	{
		Engine.Reset();
		EnterLobby();
		Assert.Equal(GuiMainMenuManager.CHARACTER_SELECTION, Section);
		// Each pair is a click and the section it should lead to, checked once the click has
		// settled.
		foreach (var (click, section) in new[] { ("AnakinHotspot", GuiMainMenuManager.CHARACTER_PROFILE),
			("NextButton", GuiMainMenuManager.LEVEL_SELECTION), ("ForwardArrow", GuiMainMenuManager.OPTIONS),
			("BackArrow", GuiMainMenuManager.LEVEL_SELECTION), ("LevelGridHotspot", GuiMainMenuManager.LEVEL_SELECTION_GRID) })
		{
			Go(click);
			Assert.Equal(section, Section);
		}
		// At the end the main camera sits on the grid's source object.
		Assert.True(Vector3.Distance(GameObject.Find("LevelSelectionGridSource").transform.position, Camera.main.transform.position) < 0.001f);
	}

	[Fact]
	public void CharacterSelect_OnlyAvailableHeroesCanBePicked()
	{
		Engine.Reset();
		EnterLobby();
		// In a fresh session Obiwan shows a lock and no model, so his hotspot leaves the selection
		// at -1 and the section unchanged.
		Assert.NotNull(GameObject.Find("ObiwanLock"));
		Assert.Null(GameObject.Find("ObiwanModel"));
		Go("ObiwanHotspot");
		Assert.Equal(-1, PlayerSession.selectedCharacter);
		Assert.Equal(GuiMainMenuManager.CHARACTER_SELECTION, Section);
		Go("AsajjHotspot");
		Assert.Equal(Characters.ASAJJ, PlayerSession.selectedCharacter);
		Assert.Equal(GuiMainMenuManager.CHARACTER_PROFILE, Section);
		Assert.Equal(GameObject.Find("CharacterTarget").transform.position, GameObject.Find("AsajjModel").transform.position);
	}

	[Fact]
	public void Skills_PlusMinusConfirmSpendBricksAndSwapCancels()
	{
		Engine.Reset();
		EnterLobby(State(2, None, None));
		Go("AnakinHotspot");
		CharacterProgress anakin = PlayerSession.characterPrg[Characters.ANAKIN];
		// With 2 bricks the third plus finds none left, so upgrades stop at 2.
		Click("Skill1Plus");
		Click("Skill1Plus");
		Click("Skill1Plus");
		Assert.Equal(0, anakin.bricksToAssign);
		Assert.Equal(2, anakin.lifeEnergyUpgrades);
		// Minus returns one brick before Confirm, leaving 1 upgrade and 1 brick; Confirm then
		// disables itself because nothing is pending.
		Click("Skill1Minus");
		Click("ConfirmButton");
		Assert.Equal(1, anakin.lifeEnergyUpgrades);
		Assert.Equal("1", GuiCharProfile.instance.UpgradeCounter.text);
		Assert.False(GuiCharProfile.instance.ConfirmButton.MouseEnabled);
		// This plus spends the remaining brick; leaving through Swap undoes the unconfirmed spend.
		Click("Skill2Plus");
		Assert.Equal(1, anakin.jumpUpgrades);
		Go("SwapButton");
		Assert.Equal(0, anakin.jumpUpgrades);
		Assert.Equal(1, anakin.bricksToAssign);
		Assert.Equal(GuiMainMenuManager.CHARACTER_SELECTION, Section);
	}

	[Fact]
	public void Skills_ConfirmSavesTheStateWhenLoggedIn()
	{
		Engine.Reset();
		EnterLobby(State(1, None, None), "tester");
		Go("AnakinHotspot");
		Click("Skill3Plus");
		Click("ConfirmButton");
		// Once the popup closes, the session is cleared and reloaded, so the upgrade and the spent
		// brick are read back from the server.
		Until(() => GuiCharProfile.instance.hotspotEnabled && !GuiConnectionPopup.instance.sendingPopup.visible);
		PlayerSession.Clear();
		Call(cb => TheBackEnd.Load(cb));
		Assert.Equal(1, PlayerSession.characterPrg[Characters.ANAKIN].damageUpgrades);
		Assert.Equal(0, PlayerSession.characterPrg[Characters.ANAKIN].bricksToAssign);
	}

	[Fact]
	public void LevelGrid_ShowsLockedAndAvailableLevels_AndHelpOpensAndCloses()
	{
		Engine.Reset();
		EnterLobby(State(0, None, new[] { 1, 2 }));
		Go("AnakinHotspot", "NextButton", "LevelGridHotspot");
		GridLevel[] levels = GuiLevelGridManager.instance.GridLevels;
		// Grid entries are 0-based: levels[3] is level 4, open after wins 1 and 2, and levels[4]
		// is level 5, still locked, as the Level5Locked text shows.
		Assert.Equal((int)LevelStatus.AVAILABLE, levels[3].levelStatus);
		Assert.Equal((int)LevelStatus.LOCKED, levels[4].levelStatus);
		Assert.Contains(Engine.GuiRecord, i => i.Text == "Level5Locked");
		Assert.DoesNotContain(Engine.GuiRecord, i => i.Text == "Level4Locked");
		// Without a login there is no DarkSideScore panel.
		Assert.Null(GameObject.Find("GUI/GUILevelGrid/Contents/DarkSideScore"));
		GuiObject help = (GuiObject)GuiHelpPopup.instance.animSize.GetComponent(typeof(GuiObject));
		Go("HelpButton");
		Assert.True(help.visible);
		Go("HelpClose");
		Assert.False(help.visible);
		// Closing help re-enables the help button.
		Assert.True(GuiLevelGridManager.instance.HelpButton.MouseEnabled);
	}

	[Fact]
	public void LevelGrid_LoggedInShowsMedalsTeamScoresAndTimeLeft()
	{
		Engine.Reset();
		EnterLobby(State(0, None, new[] { 1 }), "tester");
		Go("AnakinHotspot", "NextButton", "LevelGridHotspot");
		GridLevel[] levels = GuiLevelGridManager.instance.GridLevels;
		// Level 1 was won with State's full counts, so its gold icon shows; level 2 was not won.
		Assert.True(levels[0].iconGold.visible);
		Assert.False(levels[1].iconGold.visible);
		Assert.NotNull(GameObject.Find("GUI/GUILevelGrid/Contents/DarkSideScore"));
		Assert.Equal("50%", GuiLevelGridManager.instance.LsGlobalPerc.text);
		Assert.StartsWith("6 ", GuiLevelGridManager.instance.RoundDays.text);
		Assert.Equal("23", GuiLevelGridManager.instance.RoundHours.text);
	}

	[Fact]
	public void Briefing_StartHandsTheLevelToTheLoader()
	{
		Engine.Reset();
		EnterLobby();
		// Level2Hotspot selects mission 2, shown with its title and no medal.
		Go("AnakinHotspot", "NextButton", "LevelGridHotspot", "Level2Hotspot");
		Assert.Equal(GuiMainMenuManager.LEVEL_SELECTED, Section);
		Assert.Equal(2, GuiLevelSelected.selectedMission);
		Assert.Equal(Strings.Get(StringConsts.MISSION_TITLE_LIGHT2), GuiLevelSelected.instance.MissionObjective.text);
		Assert.True(GuiLevelSelected.instance.NoAchievement.visible);
		Click("StartButton");
		// Seven seconds after Start the lobby GUI is gone and the side to play is REPUBLIC.
		Host.Wait(7);
		Assert.Equal(Team.REPUBLIC, SceneMasterFG.Instance.playOnSide);
		Assert.Null(GameObject.Find("GUI"));
	}

	[Fact]
	public void Profile_ShowsStatsAndLeaderboardPages()
	{
		Engine.Reset();
		EnterLobby(State(0, None, new[] { 1, 2 }), "tester", () =>
		{
			// Posts twelve scores, 1000 + lvl for lvl 0 to 11, with the first argument cycling 0
			// to 3.
			for (int lvl = 0; lvl < 12; lvl++)
				Call(cb => LegoBackEnd.GetTokenAndSaveScore(lvl % 4, lvl, 1000 + lvl, cb));
		});
		Go("AnakinHotspot", "NextButton", "ForwardArrow");
		Assert.Equal(GuiMainMenuManager.PROFILE, Section);
		Go("ProfileHotspot");
		Assert.Equal("TESTER", GuiProfileManager.instance.UserName.text);
		// 300 is the 100 + 200 that State gives the two won levels.
		Assert.Equal("300", GuiProfileManager.instance.TotalScore.text);
		Assert.Equal(16, GuiProfileManager.instance.GameProgressBar.width);
		Go("LeaderboardTab");
		// One row for the player: the sum of the best on each level (1000 + ... + 1011).
		Assert.Equal("tester", Label("Score1User"));
		Assert.Equal("12066", Label("Score1Points"));
		Go("P2");
		Assert.Equal("11", Label("Score1Position"));
		Assert.Equal("0", Label("Score2Points"));
		Go("LBDropDown", "Option3");
		// 3015 is 1001 + 1005 + 1009, the three scores posted with lvl % 4 == 1.
		Assert.Equal("3015", Label("Score1Points"));
		Assert.Equal("0", Label("Score4Points"));
	}

	[Fact]
	public void Options_SlidersSetTheVolumes()
	{
		Engine.Reset();
		EnterLobby();
		Go("AnakinHotspot", "NextButton", "ForwardArrow", "OptionsHotspot");
		Assert.Equal(GuiMainMenuManager.OPTIONS_ZOOMED, Section);
		Click("MasterSlider");
		Click("FxSlider");
		Assert.Equal(0.5f, SoundManager.MasterVolume, 2);
		Assert.Equal(0.5f, SoundManager.FxVolume, 2);
		Go("OptionsBackButton");
		Assert.Equal(GuiMainMenuManager.OPTIONS, Section);
	}

	[Fact]
	public void WinScreens_CreditsAndGameWinLeadToTheHeroDataPage()
	{
		Engine.Reset();
		int[] all = Enumerable.Range(1, Levels.LEVEL_COUNT).ToArray();
		// Four heroes have every level won. The hook sets the private wonForFirstTime on Anakin's
		// level 14, after which the lobby opens on ANAKIN_WIN instead of character selection.
		EnterLobby(State(0, all, all, all, all), null, () =>
		{
			// As the results screen's commit leaves Anakin's first win of the last mission.
			PlayerSession.selectedCharacter = Characters.ANAKIN;
			typeof(LevelProgress).GetField("wonForFirstTime", BindingFlags.NonPublic | BindingFlags.Instance)
				.SetValue(PlayerSession.characterPrg[Characters.ANAKIN].levelProgress[14], true);
		});
		Assert.Equal(GuiMainMenuManager.ANAKIN_WIN, Section);
		// The win sequence runs character win, credits, game win, then back to selection, with 20
		// s allowed for each of the last two steps.
		Until(() => GuiCharacterWin.instance.visible);
		Until(() => GuiCredits.instance.visible);
		Until(() => GuiGameWin.instance.visible, 20);
		Until(() => Section == GuiMainMenuManager.CHARACTER_SELECTION, 20);
		Host.Wait(1.5f);
		Go("AnakinProgress");
		Assert.Contains("anakin.html", Engine.OpenedUrls);
	}

	[Fact]
	public void UnlockRules_LevelsOpenInPairsAndHeroesAfterSevenWins()
	{
		Engine.Reset();
		PlayerSession.Clear();
		// With no hero selected, level 1 reads LOCKED; once Anakin is selected, level 2 is open
		// with no wins.
		Assert.Equal(LevelStatus.LOCKED, LevelUnLockRules.GetLevelStatus(1));
		PlayerSession.selectedCharacter = Characters.ANAKIN;
		CharacterProgress anakin = PlayerSession.characterPrg[Characters.ANAKIN];
		Assert.Equal(LevelStatus.AVAILABLE, LevelUnLockRules.GetLevelStatus(2));
		anakin.SetLevelWon(1);
		Assert.Equal(LevelStatus.LOCKED, LevelUnLockRules.GetLevelStatus(3));
		anakin.SetLevelWon(2);
		Assert.Equal(LevelStatus.AVAILABLE, LevelUnLockRules.GetLevelStatus(4));
		Assert.Equal(LevelStatus.LOCKED, LevelUnLockRules.GetLevelStatus(5));
		Assert.True(PlayerSession.IsCharacterAvailable(Characters.ASAJJ));
		Assert.False(PlayerSession.IsCharacterAvailable(Characters.OBIWAN));
		// Wins 3 to 7 bring Anakin to seven, which makes Obiwan available but not Dooku.
		for (int lvl = 3; lvl <= 7; lvl++)
			anakin.SetLevelWon(lvl);
		Assert.True(PlayerSession.IsCharacterAvailable(Characters.OBIWAN));
		Assert.False(PlayerSession.IsCharacterAvailable(Characters.DOOKU));
	}

	[Fact]
	public void RanksAndMedals_FollowWonLevelsGoldsAndAccuracy()
	{
		Engine.Reset();
		// Rank names are compared through Strings, so the English strings file is loaded first.
		Strings.LoadFromFile(Path.Combine(Host.DeployPath, "lsw-strings-en.xml"));
		PlayerSession.Clear();
		CharacterProgress c = PlayerSession.characterPrg[Characters.ANAKIN];
		Assert.Equal(Strings.Get(StringConsts.INITIATE), c.GetRankName());
		int[] won = { 1, 3, 5, 7, 9, 13 };
		StringConsts[] ranks = { StringConsts.WARRIOR, StringConsts.GUARDIAN, StringConsts.SENTINEL,
			StringConsts.KNIGHT, StringConsts.CHAMPION, StringConsts.MASTER };
		// Each win moves the rank up one name: 1 win Warrior, then one step per win up to Master
		// at 6.
		for (int i = 0; i < won.Length; i++)
		{
			c.SetLevelWon(won[i]);
			Assert.Equal(Strings.Get(ranks[i]), c.GetRankName());
		}
		Assert.Equal(Strings.Get(StringConsts.LORD), c.GetRankPrefix());
		// Levels 0 to i are given full item and enemy counts one at a time; the prefix moves up to
		// HIGH from i = 5 and to GRAND at i = 12.
		for (int i = 0; i < 13; i++)
		{
			LevelProgress lp = c.levelProgress[i];
			lp.won = true;
			lp.itemsCollected = lp.enemiesKilled = 9999;
			Assert.Equal(Strings.Get(i < 5 ? StringConsts.LORD : i < 12 ? StringConsts.HIGH : StringConsts.GRAND), c.GetRankPrefix());
		}
		LevelProgress last = c.levelProgress[14];
		// An unwon level gets NONE even at full accuracy. Once won, 0.95 gives gold, 0.94 and 0.70
		// silver, 0.69 bronze.
		Assert.Equal(AchievementType.NONE, last.GetAchievementType(1f));
		last.won = true;
		Assert.Equal(AchievementType.GOLD, last.GetAchievementType(0.95f));
		Assert.Equal(AchievementType.SILVER, last.GetAchievementType(0.94f));
		Assert.Equal(AchievementType.SILVER, last.GetAchievementType(0.70f));
		Assert.Equal(AchievementType.BRONZE, last.GetAchievementType(0.69f));
	}

	[Fact]
	public void ProfileOpenedFromOptions_ThenBack_TheLevelGridHotspotOpensTheGrid()
	{
		Engine.Reset();
		EnterLobby(null, "tester");
		// Back from the hero's profile to Options, then My profile zoomed and back.
		Go("AnakinHotspot", "NextButton", "BackArrow", "BackArrow", "ProfileHotspot", "ProfileBackButton");
		// After the zoomed profile closes, the section is PROFILE, and the grid hotspot still
		// opens the grid from there.
		Assert.Equal(GuiMainMenuManager.PROFILE, Section);
		Go("LevelGridHotspot");
		Assert.Equal(GuiMainMenuManager.LEVEL_SELECTION_GRID, Section);
	}
}
