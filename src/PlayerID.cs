/*
 * Stores player progress in PlayerPrefs: the last scene, per-level highscores, star states and
 * locked flags, and per-sub-area visited flags. Each key is a fixed name followed by the level or
 * sub-area name, and the private Key access helpers put _playerName in front of it. The
 * introduction flag skips that prefix. ResetPlayer wipes all prefs but keeps the audio settings
 * and the purchase block flag.
 */
using UnityEngine;

public class PlayerID : MonoBehaviour
{
	private const string LAST_SCENE_NAME = "LastScene";
	private const string HIGHSCORE_NAME = "HighestScore";
	private const string STARS_STATE_NAME = "StarsState";
	private const string LOCKED_NAME = "Locked";
	private const string VISITED_NAME = "Visited";
	private const string INTRODUCTION_NAME = "Introduction";

	/// <summary>
	/// Prefix for every key written by the Key access helpers. Nothing here assigns it again, so
	/// all saved progress shares this one prefix.
	/// </summary>
	private static string _playerName = "DefaultPlayerName";

	// Saving last scene

	public static void SaveLastScene(string lastSceneName)
	{
		SaveString(LAST_SCENE_NAME, lastSceneName);
	}

	public static string GetLastScene()
	{
		return LoadString(LAST_SCENE_NAME);
	}
	
	public static bool HasLastScene()
	{
		return HasKey(LAST_SCENE_NAME);
	}

	// Saving highscore

	public static void SaveHighscore(string levelName, int score)
	{
		// For example, levelName "Level1" is stored under the key
		// DefaultPlayerNameHighestScoreLevel1.
		SaveInt(HIGHSCORE_NAME + levelName, score);
	}

	public static int GetHighscore(string levelName)
	{
		return LoadInt(HIGHSCORE_NAME + levelName);
	}

	public static bool HasHighscore(string levelName)
	{
		return HasKey(HIGHSCORE_NAME + levelName);
	}

	public static void ClearHighscore(string levelName)
	{
		ClearKey(HIGHSCORE_NAME + levelName);
	}

	// Saving Wash Your Hands stars state

	public static void SaveStarsState(string levelName, Score.StarsState starsState)
	{
		// The enum is stored as its integer value, so reordering the Score.StarsState members
		// would change what saved values mean.
		SaveInt(STARS_STATE_NAME + levelName, (int)starsState);
	}
	
	public static Score.StarsState GetStarsState(string levelName)
	{
		return (Score.StarsState)LoadInt(STARS_STATE_NAME + levelName);
	}
	
	public static bool HasStarsState(string levelName)
	{
		return HasKey(STARS_STATE_NAME + levelName);
	}
	
	public static void ClearStarsState(string levelName)
	{
		ClearKey(STARS_STATE_NAME + levelName);
	}
	
	public static bool WasFinished(string levelName)
	{	
		// HasStarsState is checked first because LoadInt returns PlayerPrefs' default of 0 for a
		// missing key, and that 0 would be read as a saved state.
		return HasStarsState(levelName) && GetStarsState(levelName) != Score.StarsState.NoStars;
	}

	// Saving locked state

	public static void SetLocked(string levelName, bool locked)
	{
		SaveInt(LOCKED_NAME + levelName, locked ? 1 : 0);
	}
	
	public static bool IsLocked(string levelName)
	{
		// Only a stored 1 counts as locked; a missing key reads as 0, so an unsaved level reports
		// unlocked.
		return (1 == LoadInt(LOCKED_NAME + levelName));
	}

	public static bool HasLocked(string levelName)
	{
		return HasKey(LOCKED_NAME + levelName);
	}
	
	public static void ClearLocked(string levelName)
	{
		ClearKey(LOCKED_NAME + levelName);
	}

	// Visited state

	public static void SetVisited(string subAreaName, bool visited)
	{
		SaveInt(VISITED_NAME + subAreaName, visited ? 1 : 0);
	}
	
	public static bool WasVisited(string subAreaName)
	{
		return (1 == LoadInt(VISITED_NAME + subAreaName));
	}
	
	public static bool HasVisited(string subAreaName)
	{
		return HasKey(VISITED_NAME + subAreaName);
	}
	
	public static void ClearVisited(string subAreaName)
	{
		ClearKey(VISITED_NAME + subAreaName);
	}

	public static void SetIntroductionViewed(bool viewed)
	{
		// Written without _playerName, so the prefixed helpers never touch this key, but
		// ResetPlayer's DeleteAll still removes it.
		PlayerPrefs.SetInt(INTRODUCTION_NAME, viewed ? 1 : 0);
	}

	public static bool WasIntroductionViewed()
	{
		return (1 == PlayerPrefs.GetInt(INTRODUCTION_NAME));
	}

	public static bool HasIntroductionViewed()
	{
		return PlayerPrefs.HasKey(INTRODUCTION_NAME);
	}

	// Key access

	private static void SaveString(string Key, string Value)
	{
		PlayerPrefs.SetString(_playerName + Key, Value);
	}
	
	private static string LoadString(string Key)
	{
		return PlayerPrefs.GetString(_playerName + Key);
	}
	
	private static void SaveInt(string Key, int Value)
	{
		PlayerPrefs.SetInt(_playerName + Key, Value);
	}
	
	private static int LoadInt(string Key)
	{
		return PlayerPrefs.GetInt(_playerName + Key);
	}
	
	private static bool HasKey(string Key)
	{
		return PlayerPrefs.HasKey(_playerName + Key);
	}
	
	private static void ClearKey(string Key)
	{
		PlayerPrefs.DeleteKey(_playerName + Key);
	}

	public static void ResetPlayer()
	{
		// Audio settings are read before DeleteAll and written back after it, so a reset keeps
		// them.
		float musicVolume = AudioManager.Instance.LoadMusicVolume();
		float soundFXVolume = AudioManager.Instance.LoadSoundFXVolume();
		bool soundOn = AudioManager.Instance.LoadSoundOn();

		if (Purchase.HasBlocked())
		{
			// The blocked flag is copied only if it exists. Otherwise it stays absent after the
			// wipe instead of being saved as 0.
			bool blocked = Purchase.IsBlocked();

			PlayerPrefs.DeleteAll();

			Purchase.SetBlocked(blocked);
		}
		else
		{
			PlayerPrefs.DeleteAll();
		}

		AudioManager.Instance.StoreMusicVolume(musicVolume);
		AudioManager.Instance.StoreSoundFXVolume(soundFXVolume);
		AudioManager.Instance.StoreSoundOn(soundOn);
	}
}
