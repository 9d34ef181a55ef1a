using System.Collections.Generic;
using UnityEngine;

// This script is used to manage the game scenes that are connected to collider areas of the game.
// Main menu, map and others scenes are not handled by this script.

// A scene can be a sub area of a level or a level containing only one sub-area.
// The purpose of this script is to save information about the scenes connected to the collider areas

// It defines the order of a sub-area or level as it is placed in the build settings
// Since levels only have one sub-area the order of the sub-area is the same as the order of the level
// SubAreas can be differentiated from levels by a priori knowledge of the order of the sub-areas (created by the game's level design)
// All non level scenes have an order with value 0.

// Scenes are usually identified by their respective name, but they can also be identified by their order.

// Scenes identified by number or name can be mixed because an inverse operation is often required to go from one form to the other.

// The last scene can be retrieved, in case soft or hard reset of the game is required,  so that the game will return to the last played sub-area.
// The last scene may also point to the main menu or the map, for example, after a soft or hard reset of the game.

// The level highscores are saved for each level

[ExecuteInEditMode]
public class SceneManager : MonoBehaviour
{
	public const string TAG = "SceneManager";
	public const string OBJECT_NAME = "SceneManager";

	public const string MAIN_MENU_SCENE_NAME = "MainMenu";
	public const string MAP_SCENE_NAME = "Map";
	public const string CREDITS_SCENE_NAME = "Credits";
	public const string COLLIDER_WORLD_SCENE_NAME = "ColliderWorld";
	public const string INTRODUCTION_SCENE_NAME = "Introduction";
	public const string CONCLUSION_SCENE_NAME = "Conclusion";

	public const int FIRST_LEVEL_INDEX = 1;
	public const int LAST_FREE_LEVEL_INDEX = 4;

	public enum Area
	{
		dummy,
		Hotel,
		Supermarket,
		Tunnel,
		PowerPlant,
		CERNLabs,
	}

	public string[] levelSubAreaNames;
	public string[] levelNames;
	public Area[] levelAreas;
	public string[] levelLabels; // next to the level buttons shown in the map

	private Dictionary<string, uint> _levelSubAreaNumbers = new Dictionary<string, uint>();
	private Dictionary<string, uint> _levelNumbers = new Dictionary<string, uint>();

	private static string[] AREA_NAMES = { "dummy", "Hotel", "Supermarket", "Tunnels", "Power Plant", "CERN Labs" };

	public int LevelNumber
	{
		get
		{
			// Index 0 is not a game level, so the count excludes it.
			return levelNames.Length - 1;
		}
	}

	/// <summary>
	/// levelNames is indexed with the sub-area loop counter, so it must be at least as long as
	/// levelSubAreaNames. For a repeated name, the first (lowest) index is kept. For example, level
	/// names "x","A","A","B" map A to 1.
	/// </summary>
	private void SetupDictionaries()
	{
		for (uint i = 0; i < levelSubAreaNames.Length; ++i)
		{
			if (!_levelSubAreaNumbers.ContainsKey(levelSubAreaNames[i]))
			{
				_levelSubAreaNumbers.Add(levelSubAreaNames[i], i);
			}

			if (!_levelNumbers.ContainsKey(levelNames[i]))
			{
				_levelNumbers.Add(levelNames[i], i);
			}
		}
	}

	/// <summary>
	/// [ExecuteInEditMode] means this also runs in the editor, which writes to PlayerPrefs there
	/// too.
	/// </summary>
	void Awake()
	{
		SetupDictionaries();

		// Unlock level 1

		string levelName = levelNames[FIRST_LEVEL_INDEX];
		// The first level is always unlocked. Its stars are seeded with NoStars only when absent,
		// so an earned rating is kept.
		PlayerID.SetLocked(levelName, false);

		if (!PlayerID.HasStarsState(levelName))
		{
			PlayerID.SaveStarsState(levelName, Score.StarsState.NoStars);
		}
	}
		
	// Save last scene
	void OnLevelWasLoaded()
	{
		// The isPlaying check stops edit-mode loads from overwriting the saved scene. Map is
		// deliberately saved, but menus, credits and story scenes are not.
		if (Application.isPlaying && Application.loadedLevelName != MAIN_MENU_SCENE_NAME &&
		    Application.loadedLevelName != CREDITS_SCENE_NAME && Application.loadedLevelName != COLLIDER_WORLD_SCENE_NAME
		    && Application.loadedLevelName != CONCLUSION_SCENE_NAME && Application.loadedLevelName != INTRODUCTION_SCENE_NAME)
		{
			PlayerID.SaveLastScene(Application.loadedLevelName);
		}
	}

	/// <summary>
	/// These throw KeyNotFoundException for an unknown name, so check IsSubAreaName or IsLevelName
	/// first.
	/// </summary>
	public uint GetSubAreaNumber(string subAreaName)
	{
		return _levelSubAreaNumbers[subAreaName];
	}

	public uint GetLevelNumber(string levelName)
	{
		return _levelNumbers[levelName];
	}

	public uint GetCurrentSubAreaNumber()
	{
		return GetSubAreaNumber(Application.loadedLevelName);
	}

	public uint GetCurrentLevelNumber()
	{
		return GetLevelNumber(Application.loadedLevelName);
	}

	public bool IsSubAreaName(string sceneName)
	{
		return _levelSubAreaNumbers.ContainsKey(sceneName);
	}

	public bool IsLevelName(string sceneName)
	{
		return _levelNumbers.ContainsKey(sceneName);
	}

	/// <summary>
	/// Both return the loaded scene name, because every scene handled here is itself a sub-area.
	/// </summary>
	public static string CurrentSubAreaName()
	{
		return Application.loadedLevelName;
	}

	public static string CurrentLevelName()
	{
		return Application.loadedLevelName;
	}

	// Starting from 1 because first Sub-area is not a game level
	public void ClearHighscores()
	{
		for (uint i = FIRST_LEVEL_INDEX; i < levelNames.Length; ++i)
		{
			string levelName = levelNames[i];
			if (PlayerID.HasHighscore(levelName))
			{
				PlayerID.ClearHighscore(levelName);
			}

			if (PlayerID.HasStarsState(levelName))
			{
				PlayerID.ClearStarsState(levelName);
			}
		}
	}

	// Starting from 1 because first Sub-area is not a game level
	public void UnlockAllLevels()
	{
		for (uint i = FIRST_LEVEL_INDEX; i < levelNames.Length; ++i)
		{
			string levelName = levelNames[i];
			PlayerID.SetLocked(levelName, false);

			if (!PlayerID.HasStarsState(levelName))
			{
				PlayerID.SaveStarsState(levelName, Score.StarsState.NoStars);
			}
		}

		Purchase.SetBlocked(false);
	}

	// Starting from 1 because first Sub-area is not a game level
	public void UnlockFreeLevels()
	{
		// The bound is inclusive, so indexes 1 to 4 are unlocked and levelNames needs at least 5
		// entries.
		for (uint i = FIRST_LEVEL_INDEX; i <= LAST_FREE_LEVEL_INDEX; ++i)
		{
			string levelName = levelNames[i];
			PlayerID.SetLocked(levelName, false);

			if (!PlayerID.HasStarsState(levelName))
			{
				PlayerID.SaveStarsState(levelName, Score.StarsState.NoStars);
			}
		}
	}

	// First level is unlocked by default
	public void LockAllNonFirstLevels()
	{
		// Unlike the unlock methods, this overwrites stars with NoStars. Earned ratings on the
		// locked levels are lost.
		for (uint i = FIRST_LEVEL_INDEX + 1; i < levelNames.Length; ++i)
		{
			string levelName = levelNames[i];

			PlayerID.SetLocked(levelName, true);
			PlayerID.SaveStarsState(levelName, Score.StarsState.NoStars);
		}

		ResetLastScene();
	}

	// Starting from 1 because first Sub-area is not a game level
	public void UnvisitAllSubAreas()
	{
		// Stores 0 rather than deleting the key, so HasVisited stays true and WasVisited becomes
		// false. Either way the story shows again.
		for (uint i = FIRST_LEVEL_INDEX; i < levelSubAreaNames.Length; ++i)
		{
			string subAreaName = levelSubAreaNames[i];
			PlayerID.SetVisited(subAreaName, false);
		}
	}

	public static void ResetLastScene()
	{
		PlayerID.SaveLastScene(MAP_SCENE_NAME);
	}

	/// <summary>
	/// levelAreas is indexed by level number. AREA_NAMES must follow the Area enum order, and its
	/// entries are display text that can differ from the enum names.
	/// </summary>
	public string GetLevelAreaName(string levelName)
	{
		uint levelNumber = GetLevelNumber(levelName);
		Area area = levelAreas[levelNumber];

		return AREA_NAMES[(uint)area];
	}

	public string GetAreaName(Area area)
	{
		return AREA_NAMES[(uint)area];
	}

	public string GetLevelLabel(uint levelNumber)
	{
		return levelLabels[levelNumber];
	}
}
