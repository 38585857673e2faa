using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The music and loops as each scene of the Player plays them through its own SoundManager: the
/// lobby's music and its audio options, and a level's music under the pause menu and after it.
/// </summary>
public class SoundTests
{
	static AudioSource[] Playing()
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Where(s => s.isPlaying).ToArray();
	}

	static void Until(Func<bool> done)
	{
		for (int i = 0; i < 15 / Engine.frameStep && !done(); i++)
			Host.Frames(1);
		Assert.True(done());
	}

	/// <summary>Boots and, once the start scene is done, loads the lobby as the splash does.</summary>
	static void EnterLobby()
	{
		Engine.Reset();
		Host.Boot(Host.DefaultSrc(1));
		Until(() => SceneMasterFG.Instance != null && !SceneMasterFG.Instance.gameCamera.enabled);
		SceneMasterFG.LoadLobby();
		Until(() => Application.loadedLevelName == Scenes.LOBBY);
	}

	[Fact]
	public void TheLobbyMusicFadesInOverTwoSecondsToTheMusicVolume()
	{
		SoundManager.MasterVolume = 1f;
		SoundManager.MusicVolume = 0.8f;
		EnterLobby();
		Until(SoundManager.IsPlayingMusic);
		AudioSource music = Playing().Single();
		Assert.True(music.loop);
		Assert.True(music.volume < 0.1f);
		Host.Wait(1);
		Assert.InRange(music.volume, 0.3f, 0.5f);
		Host.Wait(1.1f);
		Assert.Equal(0.8f, music.volume, 2);
	}

	[Fact]
	public void TheOptionsMusicSliderChangesThePlayingMusicsVolumeAtOnce()
	{
		SoundManager.MasterVolume = SoundManager.MusicVolume = 1f;
		EnterLobby();
		Host.Wait(3.2f);
		foreach (string name in new[] { "AnakinHotspot", "NextButton", "ForwardArrow", "OptionsHotspot" }) {
			Assert.True(Host.Click(name));
			Host.Wait(2);
		}
		AudioSource music = Playing().Single();
		Assert.Equal(1f, music.volume, 2);
		Assert.True(Host.Click("MusicSlider"));
		Host.Frames(1);
		Assert.Equal(0.5f, music.volume, 2);
	}

	[Fact]
	public void PausingALevelPausesItsMusicAndBackground_ResumingResumesThem()
	{
		new LevelPlayTests().StartLevel();
		AudioSource[] playing = Playing();
		Assert.Equal(2, playing.Length);
		Options.OnPause = true;
		Assert.Empty(Playing());
		Assert.False(SoundManager.IsPlayingMusic());
		Engine.AudioPlayed.Clear();
		Options.OnPause = false;
		Assert.Equal(playing, Playing());
		// Resumed where they were, not started again.
		Assert.Empty(Engine.AudioPlayed);
	}

	[Fact]
	public void LeavingALevelForTheLobbyByThePauseMenuEndsTheRoomsLoop()
	{
		new LevelPlayTests().StartLevel();
		Engine.SceneLoader = Scenes.Load;
		LevelPlayTests.Run("press Pause 1", "release Pause", "click MainMenuButton", "frames 1", "click MainMenuYes");
		Until(() => Application.loadedLevelName == Scenes.LOBBY && SoundManager.IsPlayingMusic());
		Assert.Equal(new[] { "SND_LOBBY_LOOP" }, Playing().Select(s => s.clip.name));
	}
}
