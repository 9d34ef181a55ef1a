using UnityEngine;
using Xunit;

public class ProgressTests
{
	public ProgressTests()
	{
		Engine.Reset();
	}

	[Fact]
	public void SceneBookkeeping()
	{
		SceneManager m = null;
		Scene.Load("Level2", () => m = Scene.Common());
		Assert.False(PlayerID.IsLocked("Level1"));
		Assert.True(PlayerID.HasStarsState("Level1"));
		Assert.Equal("Level2", PlayerID.GetLastScene());
		Assert.Equal(2u, m.GetCurrentLevelNumber());
		Assert.Equal("Supermarket", m.GetLevelAreaName("Level2"));
		Assert.Equal("Aisles", m.GetLevelLabel(2));

		Scene.Load("MainMenu", () => m = Scene.Common());
		Assert.Equal("Level2", PlayerID.GetLastScene());

		m.UnlockFreeLevels();
		Assert.False(PlayerID.IsLocked("Level4"));
		Assert.False(PlayerID.HasLocked("Level5"));

		PlayerID.SaveHighscore("Level3", 70);
		PlayerID.SaveStarsState("Level3", Score.StarsState.ThreeStars);
		m.LockAllNonFirstLevels();
		Assert.True(PlayerID.IsLocked("Level3"));
		Assert.False(PlayerID.WasFinished("Level3"));
		Assert.False(PlayerID.IsLocked("Level1"));
		Assert.Equal(SceneManager.MAP_SCENE_NAME, PlayerID.GetLastScene());

		m.ClearHighscores();
		Assert.False(PlayerID.HasHighscore("Level3"));
		Assert.False(PlayerID.HasStarsState("Level1"));
	}
}
