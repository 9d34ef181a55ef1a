/*
 * Checks how level progress, settings and texts are kept across scene loads. Each test builds
 * scenes through Scene.Load, drives SceneManager, PanelResetConfirmation or TextXmlProxy, and
 * reads the results back through PlayerID, AudioManager and Purchase. The constructor resets the
 * engine's static state before every test, so progress stored by one test cannot leak into the
 * next.
 */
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
		// The builder captures the SceneManager so later calls act on this scene's instance.
		// Loading Level2 is expected to record it as the last scene, leave Level1 unlocked and
		// give Level1 a stars state.
		Scene.Load("Level2", () => m = Scene.Common());
		Assert.False(PlayerID.IsLocked("Level1"));
		Assert.True(PlayerID.HasStarsState("Level1"));
		Assert.Equal("Level2", PlayerID.GetLastScene());
		Assert.Equal(2u, m.GetCurrentLevelNumber());
		Assert.Equal("Supermarket", m.GetLevelAreaName("Level2"));
		Assert.Equal("Aisles", m.GetLevelLabel(2));

		// Loading the menu must leave the last scene at Level2, so menu scenes are not recorded as
		// the last scene.
		Scene.Load("MainMenu", () => m = Scene.Common());
		Assert.Equal("Level2", PlayerID.GetLastScene());

		m.UnlockFreeLevels();
		Assert.False(PlayerID.IsLocked("Level4"));
		Assert.False(PlayerID.HasLocked("Level5"));

		// Level3 gets a highscore and three stars first, so the lock below can be seen to wipe its
		// finished state too.
		PlayerID.SaveHighscore("Level3", 70);
		PlayerID.SaveStarsState("Level3", Score.StarsState.ThreeStars);
		// Locking every level after the first is expected to clear Level3's progress, keep Level1
		// open and point the last scene at the map scene.
		m.LockAllNonFirstLevels();
		Assert.True(PlayerID.IsLocked("Level3"));
		Assert.False(PlayerID.WasFinished("Level3"));
		Assert.False(PlayerID.IsLocked("Level1"));
		Assert.Equal(SceneManager.MAP_SCENE_NAME, PlayerID.GetLastScene());

		// ClearHighscores is expected to remove stars states as well as highscores.
		m.ClearHighscores();
		Assert.False(PlayerID.HasHighscore("Level3"));
		Assert.False(PlayerID.HasStarsState("Level1"));

		// Purchases are blocked and a sub-area is marked visited so the unlock and unvisit calls
		// can be checked to undo both.
		Purchase.SetBlocked(true);
		PlayerID.SetVisited("SubArea5", true);
		m.UnlockAllLevels();
		m.UnvisitAllSubAreas();
		Assert.False(PlayerID.IsLocked("Level5") || Purchase.IsBlocked() || PlayerID.WasVisited("SubArea5"));
	}

	[Fact]
	public void ProgressStore()
	{
		PanelResetConfirmation reset = null;
		Scene.Load("Level1", () =>
		{
			Scene.Common();
			reset = Scene.Add<PanelResetConfirmation>();
			// The reset panel is shown first so the test can check that answering yes hides it
			// again.
			reset.With<UIBistateInteractivePanel>().Reveal();
		});
		PlayerID.SaveHighscore("Level1", 80);
		PlayerID.SaveStarsState("Level1", Score.StarsState.TwoStars);
		PlayerID.SetLocked("Level2", false);
		PlayerID.SetVisited("SubArea1", true);
		PlayerID.SetIntroductionViewed(true);
		Assert.Equal(80, PlayerID.GetHighscore("Level1"));
		Assert.True(PlayerID.WasFinished("Level1"));
		Assert.False(PlayerID.IsLocked("Level2"));
		Assert.True(PlayerID.WasVisited("SubArea1"));
		Assert.True(PlayerID.WasIntroductionViewed());
		Assert.Equal("Level1", PlayerID.GetLastScene());

		// Audio settings and the purchase block are set just before the reset. The asserts expect
		// them to survive it while every progress key is removed.
		AudioManager.Instance.StoreMusicVolume(0.3f);
		AudioManager.Instance.StoreSoundFXVolume(0.6f);
		AudioManager.Instance.StoreSoundOn(false);
		Purchase.SetBlocked(true);
		reset.Yes();

		Assert.False(PlayerID.HasHighscore("Level1") || PlayerID.HasStarsState("Level1") || PlayerID.HasLocked("Level2"));
		Assert.False(PlayerID.HasVisited("SubArea1") || PlayerID.HasIntroductionViewed() || PlayerID.HasLastScene());
		Assert.Equal(0.3f, AudioManager.Instance.LoadMusicVolume());
		Assert.Equal(0.6f, AudioManager.Instance.LoadSoundFXVolume());
		Assert.False(AudioManager.Instance.LoadSoundOn());
		Assert.True(Purchase.IsBlocked());
		Assert.Equal(UIBistateInteractivePanel.STATE.OUT, reset.GetComponent<UIBistateInteractivePanel>().State);
	}

	[Fact]
	public void GameTexts()
	{
		Scene.Load("MainMenu");
		TextXmlProxy texts = TextXmlProxy.Instance;
		TextXmlProxy second = null;
		Scene.Load("Map", () => second = Scene.Add<TextXmlProxy>());
		// A Unity object converts to false when destroyed or null, so the duplicate proxy added by
		// the Map scene is expected to be gone while the first instance stays the singleton.
		Assert.False(second);
		Assert.Same(texts, TextXmlProxy.Instance);
		// These strings must match the Texts.txt file read by Scene.Common.
		Assert.Equal("The hotel lights went out. Find what the last guest left behind.", texts.GetSubAreaStory(1));
		Assert.StartsWith("You won the lab badge", texts.GetBackpackItemWinText(5));
		Assert.StartsWith("Fuse:", texts.GetItemText(4));
		Assert.StartsWith("Something strange", texts.GetIntroductionText(1));
		Assert.StartsWith("You found out", texts.GetConclusionText(1));
	}
}
