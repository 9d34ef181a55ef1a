/*
 * Points the attached scene-loading button at the level that owns the current scene. It finds the
 * SceneManager object by name, gets the loaded scene's sub-area index, and uses that index to pick
 * the level name.
 */
using UnityEngine;

public class ButtonLevel : MonoBehaviour
{
	private UIBtnLoadScene _UIButton;
	private SceneManager _sceneManager;
	private uint _subAreaNumber;
	private string _levelName;

	void Start()
	{
		_UIButton = GetComponent<UIBtnLoadScene>();

		if (!_UIButton)
		{
			Debug.LogWarning("ButtonLevel not connected to UIButton.");
			return;
		}

		GameObject sceneManagerObject = GameObject.Find(SceneManager.OBJECT_NAME);

		if (!sceneManagerObject)
		{
			Debug.LogWarning("SceneManager not defined in scene.");
			return;
		}

		_sceneManager = sceneManagerObject.GetComponent<SceneManager>();

		_subAreaNumber = _sceneManager.GetSubAreaNumber(Application.loadedLevelName);
		// The sub-area index is also used as the index into levelNames, so both arrays must line
		// up entry for entry.
		_levelName = _sceneManager.levelNames[_subAreaNumber];
		_UIButton.scene = _levelName;
	}
}
