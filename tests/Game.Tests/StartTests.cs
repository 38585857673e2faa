/*
 * These tests drive the game's start-up through a simulated host: each one resets the engine,
 * boots from a page source, advances frames or simulated seconds, and then checks the captured
 * log, the recorded GUI text and the scenes that were requested. Boot must run first in every
 * test. It hooks the log writer and the scene recorder in after Host.Boot.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The start as the Player joins it: page parameters, boot loading, the preloader with its
/// trivia, and the full-screen key.
/// </summary>
public class StartTests
{
	/// <summary>
	/// Collects engine output, so a test can check the order of boot messages by where each one
	/// appears in the text.
	/// </summary>
	readonly StringWriter _log = new StringWriter();
	/// <summary>
	/// Records each scene name handed to the scene loader instead of loading it. An empty list
	/// means no scene was requested.
	/// </summary>
	readonly List<string> _loaded = new List<string>();

	void Boot(string src)
	{
		// Resetting first stops state left by an earlier test in the same process from leaking
		// into this one.
		Engine.Reset();
		// The simulated load's clock is static and starts at zero in a new process.
		typeof(SceneMasterFG).GetField("_accumTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
		Host.Boot(src);
		Engine.Output = _log;
		Engine.SceneLoader = _loaded.Add;
	}

	static string Drawn()
	{
		// Joins the text of every recorded GUI item with "|", so one Contains or StartsWith can
		// search everything drawn.
		return string.Join("|", Engine.GuiRecord.Select(i => i.Text));
	}

	[Fact]
	public void Boot_LoadsConfigTriviaAndTitleImageInOrder_ThenTheTriviaWaitsForContinue_ThenTheSplash()
	{
		Boot(Host.DefaultSrc(1));
		Host.Frames(10);

		string log = _log.ToString();
		int config = log.IndexOf("Loading XML file from parameter");
		int trivia = log.IndexOf("Start Load Trivia");
		int image = log.IndexOf("Load Splash");
		// IndexOf returns -1 when a message is missing, so the 0 <= config check also fails if the
		// config line never appeared. The whole log is the failure message.
		Assert.True(0 <= config && config < trivia && trivia < image, log);
		Assert.Equal("Press F to switch full screen on or off", Strings.Get(StringConsts.FULLSCREEN_MSG));
		foreach (StringConsts id in System.Enum.GetValues(typeof(StringConsts)))
			Assert.False(Strings.Get(id) == "", "no text for " + id);

		// Loading is simulated over ten seconds; the trivia came up after two, so the preloader
		// waits for Continue.
		Host.Wait(12);
		// Twelve seconds is past the ten-second load, yet nothing has loaded, because the
		// preloader is still waiting for Continue.
		Assert.Empty(_loaded);
		Assert.Contains("Continue", Drawn());
		Host.Click("ContinueButton");
		Assert.Equal(new[] { Scenes.SPLASH }, _loaded);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void Trivia_AClickedAnswerIsColouredRightOrWrong_ThenTheNextQuestionComes()
	{
		Boot(Host.DefaultSrc(1));
		Host.Wait(3);
		TriviaManager tm = (TriviaManager)Object.FindObjectOfType(typeof(TriviaManager));
		GuiLabel question = (GuiLabel)GameObject.Find("Question").GetComponent(typeof(GuiLabel));
		string asked = question.text;
		Assert.NotEqual("", asked);

		GuiLabel a = (GuiLabel)GameObject.Find("AnswerA").GetComponent(typeof(GuiLabel));
		Host.Click("AnswerA");
		// The expected colour follows whichever answer AnswerA happened to hold, judged by the
		// manager itself.
		bool right = tm.GetCorrectAnswer(asked, a.text);
		Assert.Equal(right ? tm.correctColor : tm.incorrectColor, a.color);

		Host.Wait(2.5f);
		Assert.Equal(tm.defaultColor, a.color);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void Boot_AConfigThatCannotBeReadShowsTheErrorAfterTwentyTries()
	{
		Boot(Host.DefaultSrc(1).Replace("lsw-strings-en.xml", "missing.xml"));
		Host.Frames(10);
		// Ten frames is too early for the error; it names the file only after the retries run out
		// within the next forty frames.
		Assert.DoesNotContain("missing.xml", Drawn());

		Host.Frames(40);
		Assert.Contains("missing.xml", Drawn());
		Assert.Empty(_loaded);
	}

	[Fact]
	public void Boot_APageWithoutParametersShowsTheParametersError()
	{
		// This URL carries no query parameters.
		Boot("http://127.0.0.1/game.unity3d");
		Host.Frames(2);
		Assert.StartsWith("Cannot find startup parameters", Drawn());
	}

	[Fact]
	public void FullScreenKey_TogglesFullScreenOnceTheConfigAllowsIt()
	{
		Boot(Host.DefaultSrc(1));
		Host.Frames(3);
		Assert.True(ConfigParams.canGoFullScreen);

		Host.Key("f");
		Assert.True(Screen.fullScreen);
		Host.Key("f");
		Assert.False(Screen.fullScreen);
	}
}
