/*
 * Fills a sub-area panel's area label, level label and score stars for the current sub-area at
 * start. Start checks the inspector references, finds the SceneManager object by name, and uses
 * the current sub-area number as the index into levelNames. The level name from that index drives
 * the star state and the area name, while the number itself gives the level label. A failed check
 * logs a warning and returns before any label is set.
 */
using UnityEngine;

public class PanelSubArea : MonoBehaviour
{
	////////////////////////////////////////////////////////////
	///////////	CONFIGURATION VARIABLES             ///////////
	////////////////////////////////////////////////////////////
	
	/// AREA Label
	public SpriteText areaLabel;
	
	/// LEVEL Label
	public SpriteText levelLabel;
	
	/// Score stars
	public PackedSprite scoreStars;
	
	/// SceneManager reference
	private SceneManager _sceneManager;
	
	////////////////////////////////////////////////////////////
	///////////		METHODS					   ///////////
	////////////////////////////////////////////////////////////

	
	private void SetupScoreStars(string levelName)
	{		
		// Earned stars show only when a stars state is stored and the level's lock flag exists and
		// is unlocked; otherwise the no-stars animation plays.
		if (PlayerID.HasStarsState(levelName) && PlayerID.HasLocked(levelName) && !PlayerID.IsLocked(levelName))
		{
			// The stars enum value doubles as the animation index.
			scoreStars.PlayAnim((int) PlayerID.GetStarsState(levelName));
		}
		else
		{
			scoreStars.PlayAnim((int) Score.StarsState.NoStars);
		}
	}
	
	
	
	private bool SetupSceneManagerReference()
	{
		// Get SceneManager reference
		GameObject sceneManager = GameObject.Find("SceneManager");
		if (!sceneManager) {
			Debug.LogWarning("SceneManager not defined in scene.");
			return false;
		} else _sceneManager = sceneManager.GetComponent<SceneManager>();
		
		return true;
	}
	
	
	
	private void Start()
	{
		/// Load some references
		if (!areaLabel || !levelLabel || !scoreStars) 
		{
			Debug.LogWarning(this.GetType().Name + " is missing a reference.");
			return;
		}
		
		bool success = SetupSceneManagerReference();
		if (!success) return;
		
		/// Try get LevelSubAreaNumber
		uint subAreaNumber = _sceneManager.GetCurrentSubAreaNumber();
		// The sub-area number is used directly as the level index.
		uint levelNumber = subAreaNumber;	
		string levelName = _sceneManager.levelNames[levelNumber];
		
		
		/// Setup ScoreStars
		SetupScoreStars(levelName);
		
		/// Setup AreaSubName
		areaLabel.Text = _sceneManager.GetLevelAreaName(levelName);
		
		/// Setup LevelSubName
		levelLabel.Text = _sceneManager.GetLevelLabel(levelNumber);
	}
}
