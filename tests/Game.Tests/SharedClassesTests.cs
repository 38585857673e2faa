using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// The shared helpers (Strings, SoundManager, IntervalEx, PseudoRandom, Vector2Util, Vector3Util,
/// Layers) through the game code that relies on them.
/// </summary>
public class SharedClassesTests
{
	/// <summary>The repository root: the folder holding Game.slnx above the test binaries, or else
	/// above this source file (for builds with an artifacts path outside the tree).</summary>
	private static string Root([CallerFilePath] string source = "")
	{
		foreach (string start in new string[] { AppContext.BaseDirectory, source }) {
			for (string dir = start; dir != null; dir = Path.GetDirectoryName(dir))
				if (File.Exists(Path.Combine(dir, "Game.slnx")))
					return dir;
		}
		throw new DirectoryNotFoundException("Game.slnx");
	}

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
	public void LocalizeTextAndTheBootLoaderReadTheShippedDocument()
	{
		Engine.Reset();
		// A scene run on its own (no SceneMaster): LocalizeText loads the Deploy document itself.
		Strings.LoadFromStream(Encoding.UTF8.GetBytes("<root/>"));
		Application.dataPath = Root() + "/Assets";
		GameObject go = new GameObject("Title");
		GuiLabel label = (GuiLabel)go.AddComponent(typeof(GuiLabel));
		((LocalizeText)go.AddComponent(typeof(LocalizeText))).TextId = StringConsts.GAME_PAUSED;
		Engine.Frame();
		Assert.Equal("Game paused", label.text);

		// The boot loader hands the same bytes to Strings and ConfigParams.
		Assert.True(LoadConfig(Root() + "/Assets"), ConfigLocalizationLoader.GetErrorMsg());
		Assert.Equal("starwarstext-en.png", ConfigParams.starWarsTextPath);
		foreach (StringConsts id in Enum.GetValues(typeof(StringConsts)))
			Assert.False(Strings.Get(id) == "", "no text for " + id);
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

	[Fact]
	public void SightConeAcceptsHalfTheConeOnEitherSideAndIgnoresHeight()
	{
		Engine.Reset();
		GameObject eye = new GameObject("Eye");
		GameObject target = new GameObject("Target");
		foreach (float side in new float[] { 1f, -1f }) {
			// 8 units away on the ground, 20 units up: inside a radius of 10 only on XZ.
			target.transform.position = new Vector3(side * 8f * Mathf.Sin(40f * Mathf.Deg2Rad), 20f, 8f * Mathf.Cos(40f * Mathf.Deg2Rad));
			Assert.True(CharacterSight.IsEnemyInsideCone(eye, target, 10f, 90f));
			Assert.False(CharacterSight.IsEnemyInsideCone(eye, target, 10f, 70f));
		}
	}

	[Fact]
	public void RotateYMatchesTheYawThatDrawConeGivesIt()
	{
		Engine.Reset();
		GameObject go = new GameObject("Eye");
		go.transform.eulerAngles = new Vector3(0f, 30f, 0f);
		// DrawCone turns +X by yaw - 90 and negates z; that must be the facing.
		Vector3 v = Vector3Util.RotateY(new Vector3(1f, 0f, 0f), 30f - 90f);
		Assert.True(new Vector3(v.x, v.y, -v.z) == go.transform.forward);
	}

	[Fact]
	public void RandomSpreadOnYStaysWithinItsAngle()
	{
		Engine.Reset();
		Vector3 dir = new Vector3(0f, 0f, 4f);
		Assert.True(Vector3Util.ApplyRandonOnAngleY(dir, 45, 0f) == dir);
		for (int i = 0; i < 200; i++) {
			Vector3 v = Vector3Util.ApplyRandonOnAngleY(dir, 45, 0.5f);
			float degrees = Mathf.Atan2(v.x, v.z) * 180f / Mathf.PI;
			Assert.InRange(degrees, -22.5f, 22.5f);
			Assert.Equal(4f, v.magnitude, 3);
		}
	}

	[Fact]
	public void GetNextIntGivesEveryValueBelowMaxAndNoOther()
	{
		Engine.Reset();
		bool[] seen = new bool[3];
		for (int i = 0; i < 300; i++)
			seen[PseudoRandom.GetNextInt(3)] = true;
		Assert.DoesNotContain(false, seen);
	}

	[Fact]
	public void GetAllExceptClearsOnlyTheMaskBits()
	{
		Engine.Reset();
		// CharacterSight's ray looks through every layer but 28.
		int layers = Layers.GetAllExcept(1 << 28);
		Assert.Equal(0, layers & (1 << 28));
		Assert.Equal(~0, layers | (1 << 28));
	}
}
