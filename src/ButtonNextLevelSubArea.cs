/*
 * Points a scene-loading button at the sub-area after the current level, or at "Conclusion" with
 * the label "End" when the current level is the last. Start finds the button and the scene object
 * named "SceneManager", then picks the target. The button stays disabled while the next level is
 * locked, and EnableIfValid can switch it on later.
 */
using UnityEngine;

public class ButtonNextLevelSubArea : MonoBehaviour
{
	const string END_BUTTON_TEXT = "End";
	
	UIBtnLoadScene _UIButton;

	SceneManager _sceneManager;
	string _moveToSubAreaName;
	/// <summary>
	/// Cleared only when the next index lies past the sub-area list; then presses are swallowed and
	/// EnableIfValid does nothing.
	/// </summary>
	bool _isValidMoveTo = true;
	

	bool LoadReferences()
	{
		_UIButton = GetComponent<UIBtnLoadScene>();
		if (!_UIButton)
		{
			Debug.LogWarning("ButtonMoveSubArea not connected to UIBtnLoadScene.");
			return false;
		}
		
		GameObject sceneManagerGameObject = GameObject.Find("SceneManager");
		if (!sceneManagerGameObject)
		{
			Debug.LogWarning("SceneManager not defined in scene.");
			return false;
		}
		_sceneManager = sceneManagerGameObject.GetComponent<SceneManager>();
		
		return true;
	}
	
	bool SetupMoveToSubArea()
	{
		uint curLevelNumber = _sceneManager.GetCurrentLevelNumber();
		// The unsigned level number is widened to long before adding one. Example: with 5 sub-area
		// names and current level 4, the next index is 5, equal to the length, so the Conclusion
		// branch is taken.
		long moveLevelNumber = curLevelNumber + 1;
		if (moveLevelNumber == _sceneManager.levelSubAreaNames.Length)
		{
			_moveToSubAreaName = "Conclusion";
			_isValidMoveTo = true;
			
			_UIButton.Text = END_BUTTON_TEXT;
		}
		else if (moveLevelNumber > _sceneManager.levelSubAreaNames.Length)
		{
			_UIButton.controlIsEnabled = false;
			_isValidMoveTo = false;
			
			Debug.LogWarning("Direction is out of bound.");
			return false;
		}
		else
		{
			_moveToSubAreaName = _sceneManager.levelSubAreaNames[moveLevelNumber];
			
			string levelName = _sceneManager.levelNames[moveLevelNumber];
			// A level with no lock record is treated the same as a locked one, so the button is
			// disabled in both cases.
			if (!PlayerID.HasLocked(levelName) ||
				PlayerID.IsLocked(levelName))
			{
				_UIButton.controlIsEnabled = false;
			}
		}
		
		return true;
	}
	
	// Use this for initialization
	void Start ()
	{
		bool hasReferences = LoadReferences();
		if (!hasReferences)
		{
			return;
		}
		
		bool setup = SetupMoveToSubArea();
		if (!setup)
		{
			return;
		}
		
		_UIButton.AddInputDelegate(ButtonInputReaction);
		
		// Set after setup so the button loads either the chosen sub-area or the conclusion scene.
		_UIButton.scene = _moveToSubAreaName;
	}
	
	void ButtonInputReaction(ref POINTER_INFO ptr)
	{
		if (!_isValidMoveTo)
		{
			ptr.evt = POINTER_INFO.INPUT_EVENT.NO_CHANGE;	// avoid other reactions
		}
	}
	
	public void EnableIfValid()
	{
		if (_isValidMoveTo)
		{
			_UIButton.controlIsEnabled = true;
		}
	}
}
