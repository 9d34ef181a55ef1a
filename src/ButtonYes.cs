/*
 * On Start, points the attached scene-loading button at a sub-area: it reads the current level
 * number from the SceneManager object and uses that number to index levelSubAreaNames.
 */
using UnityEngine;

public class ButtonYes : MonoBehaviour 
{
	UIBtnLoadScene _UIButton;
	
	// Use this for initialization
	void Start () 
	{
		_UIButton = GetComponent<UIBtnLoadScene>();
		if (!_UIButton)
		{
			Debug.LogWarning(GetType().Name + " not connected to UIBtnLoadScene.");
			return;
		}
		
		GameObject gObject = GameObject.Find("SceneManager");
		if (!gObject)
		{
			Debug.LogWarning("SceneManager not defined in scene.");
			return;
		}
		
		SceneManager sceneManager = gObject.GetComponent<SceneManager>();
		uint levelNumber = sceneManager.GetCurrentLevelNumber();
		string levelName = sceneManager.levelSubAreaNames[levelNumber];
		_UIButton.scene = levelName;
	}	
}
