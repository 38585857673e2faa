using UnityEngine;
using Xunit;

/// <summary>
/// The hero's typed axis and the game camera in a room as the Player builds it.
/// </summary>
public class PlayerLevelTests
{
	[Fact]
	public void ATypedNegativeHorizontal_RunsTheHeroLeft()
	{
		PlayerStateMaster hero = new LevelPlayTests().StartLevel();
		LevelPlayTests.Run("press Horizontal -1", "wait 1");
		Assert.Equal(PlayerStateMaster.RUN, hero.currentState.Name);
		Assert.InRange(hero.transform.position.x, -27f, -24f);
		LevelPlayTests.Run("release Horizontal");
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheGameCamera_StandsBehindAndAboveTheHero_FollowsHim_AndStopsAtTheRoomEnd()
	{
		PlayerStateMaster hero = new LevelPlayTests().StartLevel();
		Transform cam = SceneMasterFG.Instance.gameCamera.transform;
		LevelPlayTests.Run("press Horizontal 1", "wait 2");
		Assert.InRange(cam.position.x - hero.transform.position.x, 0f, 3f);
		Assert.Equal(hero.transform.position.y + 4.51f, cam.position.y, 2);
		Assert.Equal(-7.3f, cam.position.z, 2);
		// Left into the end wall: the hero stops at it, the camera at the room's end.
		LevelPlayTests.Run("press Horizontal -1", "wait 6");
		Assert.InRange(hero.transform.position.x, -40f, -39f);
		Assert.InRange(cam.position.x, -40f, -38f);
		LevelPlayTests.Run("release Horizontal");
		Assert.Empty(Engine.Exceptions);
	}
}
