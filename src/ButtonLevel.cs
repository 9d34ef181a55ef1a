using UnityEngine;

public class ButtonLevel : MonoBehaviour
{
	private UIBtnLoadScene _UIButton;
	private SceneManager _sceneNames;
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

		GameObject sceneNamesObject = GameObject.Find(SceneManager.OBJECT_NAME);

		if (!sceneNamesObject)
		{
			Debug.LogWarning("SceneNames not defined in scene.");
			return;
		}

		_sceneNames = sceneNamesObject.GetComponent<SceneManager>();

		_subAreaNumber = _sceneNames.GetSubAreaNumber(Application.loadedLevelName);
		_levelName = _sceneNames.levelNames[_subAreaNumber];
		_UIButton.scene = _levelName;
	}
}
