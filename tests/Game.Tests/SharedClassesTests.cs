using System;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// The shared classes (Strings, SoundManager, IntervalEx) through the game code that relies on
/// them.
/// </summary>
public class SharedClassesTests
{
	private static void RunSeconds(float seconds)
	{
		for (int i = 0; i < Mathf.Round(seconds / Engine.frameStep); i++)
			Engine.Frame();
	}

	/// <summary>Runs the boot loader as the editor does, on dataPath/../Deploy/lsw-strings-en.xml.</summary>
	private static bool LoadConfig(string dataPath)
	{
		Application.platform = RuntimePlatform.WindowsEditor;
		Application.dataPath = dataPath;
		ConfigLocalizationLoader.StartLoadFromWeb("lsw-strings-en.xml");
		for (int i = 0; i < 10 && !ConfigLocalizationLoader.IsDone(); i++)
			Engine.Frame();
		return ConfigLocalizationLoader.ParseLoadFromWeb();
	}

	[Fact]
	public void LocalizeTextReadsTheShippedDocumentInASceneRunOnItsOwn()
	{
		Engine.Reset();
		// A scene run on its own (no SceneMaster): LocalizeText loads the Deploy document itself.
		Strings.LoadFromStream(Encoding.UTF8.GetBytes("<root/>"));
		Application.dataPath = Path.GetDirectoryName(Host.DeployPath) + "/Assets";
		GameObject go = new GameObject("Title");
		GuiLabel label = (GuiLabel)go.AddComponent(typeof(GuiLabel));
		((LocalizeText)go.AddComponent(typeof(LocalizeText))).TextId = StringConsts.GAME_PAUSED;
		Engine.Frame();
		Assert.Equal("Game paused", label.text);
	}

	[Fact]
	public void BrokenStringsDocumentFailsTheBootParseSoItIsRetried()
	{
		Engine.Reset();
		DirectoryInfo dir = Directory.CreateTempSubdirectory();
		Directory.CreateDirectory(Path.Combine(dir.FullName, "Deploy"));
		File.WriteAllText(Path.Combine(dir.FullName, "Deploy", "lsw-strings-en.xml"), "<root><string id=\"YES\" value=\"Yes\"");
		try {
			Assert.False(LoadConfig(dir.FullName + "/Assets"));
			Assert.StartsWith("Strings Parsing", ConfigLocalizationLoader.GetErrorMsg());
		} finally {
			dir.Delete(true);
		}
	}

	[Fact]
	public void MusicFadeOutCallsBackAfterItsRealTimeSecondsAndNotBefore()
	{
		Engine.Reset();
		// With no SoundManager yet, the callback a scene change waits for comes at once.
		int calls = 0;
		SoundManager.FadeOutAll(1f, () => calls++);
		Assert.Equal(1, calls);

		GameObject managers = new GameObject("Managers");
		AudioClip clip = new AudioClip();
		clip.name = "SND_LOBBY_LOOP";
		((SoundList)managers.AddComponent(typeof(SoundList))).soundClips = new AudioClip[] { clip };
		managers.AddComponent(typeof(SoundManager));
		SoundManager.PlayMusic(SndId.SND_LOBBY_LOOP);
		Assert.Contains("SND_LOBBY_LOOP", Engine.AudioPlayed);
		Assert.True(SoundManager.IsPlayingMusic());

		// Paused game: game time stands still, real time goes on.
		Time.timeScale = 0f;
		SoundManager.FadeOutMusic(2f, () => calls++);
		RunSeconds(1.9f);
		Assert.Equal(1, calls);
		RunSeconds(0.2f);
		Assert.Equal(2, calls);
		Assert.False(SoundManager.IsPlayingMusic());
	}

	[Fact]
	public void IntervalExFiresWithItsParamAfterTheIntervalAndClearAllCancels()
	{
		Engine.Reset();
		new GameObject("Intervals").AddComponent(typeof(IntervalEx));
		Time.timeScale = 0f;
		int got = -1;
		IntervalEx.SetInterval(1f, (sender, n) => got = n, 7);
		RunSeconds(0.9f);
		Assert.Equal(-1, got);
		RunSeconds(0.2f);
		Assert.Equal(7, got);

		got = -1;
		IntervalEx.SetInterval(0.5f, (sender, n) => got = n);
		IntervalEx.ClearAll();
		RunSeconds(1f);
		Assert.Equal(-1, got);
	}
}
