using UnityEngine;

public class ButtonMoveSubArea : MonoBehaviour
{
	////////////////////////////////////////////////////////////
	///////////	CONFIGURATION VARIABLES             ///////////
	////////////////////////////////////////////////////////////
	
	/// MoveToSubArea direction
	public enum DIRECTION { Backward = -1, Forward = 1 };
	public DIRECTION direction = DIRECTION.Forward;
	
	/// Button control
	private UIBtnLoadScene _UIButton;
	
	/// Scene manager reference
	private SceneManager _sceneManager;
	
	/// MoveToSubArea name
	private string _moveToSubAreaName;
	
	////////////////////////////////////////////////////////////
	///////////		METHODS			                    ///////////
	////////////////////////////////////////////////////////////
	
	private bool LoadReferences()
	{
		// Get UIButton reference
		_UIButton = this.GetComponent<UIBtnLoadScene>();
		if (!_UIButton) {
			Debug.LogWarning(this.GetType().Name + " is missing component.");
			return false;
		}
		
		// Get SceneManager reference
		GameObject sceneManager = GameObject.Find("SceneManager");
		if (!sceneManager) {
			Debug.LogWarning("SceneManager not defined in scene.");
			return false;
		} else _sceneManager = sceneManager.GetComponent<SceneManager>();
		
		return true;
	}

	/// <summary>
	/// Destination is the current number plus direction, e.g. sub area 3 going Backward gives 2.
	/// Returns false only for an out-of-range destination, which leaves the button's scene
	/// unassigned.
	/// </summary>
	private bool SetupMoveToSubArea()
	{
		/// SOURCE
		uint sourceSubArea = _sceneManager.GetCurrentSubAreaNumber();
				
		/// DESTINATION LEVEL
		long destinationSubAreaNumber = (int) sourceSubArea + (int) direction;
		
		/// Check if the direction is to a valid levelsubarea
		if (destinationSubAreaNumber == 0
		||  destinationSubAreaNumber == _sceneManager.levelSubAreaNames.Length)
		{	
			// Number 0 and number Length only disable the button. Length is caught here before it
			// could index past the arrays. levelNames is indexed in parallel with
			// levelSubAreaNames.
			_UIButton.controlIsEnabled = false;
		}
		else
		{
			if (destinationSubAreaNumber < 0
			||  destinationSubAreaNumber > _sceneManager.levelSubAreaNames.Length)
			{
				_UIButton.controlIsEnabled = false;
				Debug.LogWarning("Direction is out of bound.");
				return false;
			}		
		
			/// Fetch the SubArea by its name
			_moveToSubAreaName = _sceneManager.levelSubAreaNames[destinationSubAreaNumber];
			
			/// Fetch the Level of its name
			string levelName = _sceneManager.levelNames[destinationSubAreaNumber];
			
			/// Checks if the level was already visited
			if (!PlayerID.HasLocked(levelName) ||PlayerID.IsLocked(levelName))
			{
				// Enabled only when the level has a stored lock state that is unlocked.
				_UIButton.controlIsEnabled = false;
			}
		}
		
		return true;
	}
	
	private void Start()
	{
		/// Load some references
		bool success = LoadReferences();
		if (!success) return;
		
		// Uses both references found by LoadReferences, so it must run after it.
		success = SetupMoveToSubArea();
		if (!success) return;
		
		_UIButton.scene = _moveToSubAreaName;
	}
}
