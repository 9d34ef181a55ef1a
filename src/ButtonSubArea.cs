/*
 * Sets up a numbered level button. subAreaNumber indexes both SceneManager's sub-area names and
 * its level names, the label shows that number, and the button loads the sub-area scene. The
 * button is disabled unless the level is unlocked, and a star sprite shows the saved stars state.
 */
using UnityEngine;

public class ButtonSubArea : MonoBehaviour
{
	public int subAreaNumber;
	public PackedSprite scoreStars;
	
	UIBtnLoadScene _UIButton;
	
	SceneManager _sceneManager;
	string _subAreaName;

	bool SetupScoreStars(string levelName)
	{
		if (!scoreStars)
		{
			Debug.LogWarning("ButtonSubArea does not have the score stars field defined.");
			return false;
		}

		if (PlayerID.HasStarsState(levelName) &&
			PlayerID.HasLocked(levelName) &&
			!PlayerID.IsLocked(levelName))
		{
			// The stars state's integer value is used directly as the animation index, so the
			// sprite's animations must follow the StarsState order.
			scoreStars.PlayAnim((int) PlayerID.GetStarsState(levelName));
		}
		else
		{
			// Also used for levels with no lock record or still locked, so stars earned earlier
			// are not shown.
			scoreStars.PlayAnim((int) Score.StarsState.NoStars);
		}

		return true;
	}

	bool SetupSceneManagerReference()
	{
		GameObject sceneManagerGameObject = GameObject.Find("SceneManager");
		
		if (!sceneManagerGameObject)
		{
			Debug.LogWarning("SceneManager not defined in scene.");
			return false;
		}
		
		_sceneManager = sceneManagerGameObject.GetComponent<SceneManager>();

		return true;
	}
	
	// Use this for initialization
	void Start ()
	{
		_UIButton = GetComponent<UIBtnLoadScene>();
		if (!_UIButton)
		{
			Debug.LogWarning(this.GetType().Name + " missing component.");
			return;
		}
		
		bool hasReferenceToSceneManager = SetupSceneManagerReference();
		if (!hasReferenceToSceneManager)
		{
			return;
		}
		
		_subAreaName = _sceneManager.levelSubAreaNames[ subAreaNumber ];
		
		_UIButton.Text = "" + subAreaNumber;
		
		int levelNumber = subAreaNumber;
		string levelName = _sceneManager.levelNames[levelNumber];
		if (!PlayerID.HasLocked(levelName) ||
			PlayerID.IsLocked(levelName))
		{
			_UIButton.controlIsEnabled = false;
		}

		// A false result only means the stars sprite is missing; the scene target is set
		// regardless.
		SetupScoreStars(levelName);
			
		_UIButton.scene = _subAreaName;
	}
}
